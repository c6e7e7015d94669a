/*
 * Timer length classes, from Short at 0 to VeryLong at 3.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum TimerDuration
	{
		Short,
		Medium,
		Long,
		VeryLong
	}
}
