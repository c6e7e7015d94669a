/*
 * Mission template kinds, with None as 0 and the default. Values are implicit, from Combat at 1 to
 * PUZZLE at 25, so a member inserted mid-list shifts every later number.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    public enum MissionTemplateType
    {
        None,
        Combat,
        Collect,
        AutoCollect,
        Npc,
        Story,
        Wave,
        PvP,
        CoOp,
        EncounterSocial,
        Arena,
        CollectVideo,
        Adventure,
        Event,
        EventCollectible,
        EventCollectHotspot,
        SideStory,
        Dungeon,
        CoOpLeague,
        Tutorial,
        SubMission,
        MissionPool,
        WorldBoss,
        PathFindingOnly,
        SteamEvent,
        PUZZLE,
    }
}
