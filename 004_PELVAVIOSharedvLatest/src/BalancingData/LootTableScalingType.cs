/*
 * How loot tables scale: None (0), LevelBased or Fixed.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum LootTableScalingType
	{
		None,
		LevelBased,
		Fixed
	}
}
