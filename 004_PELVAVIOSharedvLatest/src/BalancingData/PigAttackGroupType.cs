/*
 * How pig attacks are grouped; Individual is 0 and the default.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum PigAttackGroupType
	{
		Individual,
		TypeCombined,
		AllCombined,
	}
}
