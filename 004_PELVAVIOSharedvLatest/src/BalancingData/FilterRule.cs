/*
 * Comparison rules a filter applies; Equal is 0 and ContainAny is 7.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum FilterRule
	{
		Equal,
		NotEqual,
		Contain,
		NotContain,
		ContainParts,
		NotContainParts,
		Always,
        ContainAny,
	}
}
