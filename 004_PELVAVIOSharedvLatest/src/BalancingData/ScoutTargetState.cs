/*
 * Scout target states, running from Hidden at 0 to Completed at 4.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum ScoutTargetState
	{
		Hidden,
		Locked,
		Unlocked,
		Scouted,
		Completed
	}
}
