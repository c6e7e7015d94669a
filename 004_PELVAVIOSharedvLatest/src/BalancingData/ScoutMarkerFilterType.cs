/*
 * Scout marker filter modes; None is 0, then Additive and Overwrite.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum ScoutMarkerFilterType
	{
		None,
		Additive,
		Overwrite
	}
}
