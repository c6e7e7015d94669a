/*
 * Combat table kinds; Hidden is 0 and the default.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum CombatTableType
	{
		Hidden,
		Random,
		PvP,
		EventBased,
		QuestBased,
		Dungeon
	}
}
