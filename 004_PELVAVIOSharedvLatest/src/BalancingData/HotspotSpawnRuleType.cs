/*
 * Rules for how a hotspot spawns; Basic is the zero default and Nothing comes last.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{

    public enum HotspotSpawnRuleType
    {
        Basic,
        RegionBased,
        QuestBased,
        RegionQuestBased,
        EventBased,
        RegionEventBased,
        FromScoutTarget,
        AdReward,
        Adventure,
        Alternative,
        Nothing,
    }

}
