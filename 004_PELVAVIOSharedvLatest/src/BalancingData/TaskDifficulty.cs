/*
 * Task difficulties; Any is 0, then Normal, Hard and Insane.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum TaskDifficulty
	{
		Any,
		Normal,
		Hard,
		Insane
	}
}
