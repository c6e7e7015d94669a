/*
 * Build kinds: Test is 0 and the default, Live is 1.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum BuildType
	{
		Test,
		Live
	}
}
