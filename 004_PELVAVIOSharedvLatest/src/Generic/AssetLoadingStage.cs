/*
 * Asset loading stages: BuiltIn first, then two additional passes, then OnDemand.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
	public enum AssetLoadingStage
	{
		BuiltIn,
		AdditionalFirstPass,
		AdditionalSecondPass,
		OnDemand
	}
}
