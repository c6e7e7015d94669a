/*
 * Pig categories; Hidden is fixed at 999, so BossPig follows as 1000.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum PigTypeEnum
	{
		All,
		PvP,
		PvE,
		Hidden = 999,
		BossPig,
	}

}
