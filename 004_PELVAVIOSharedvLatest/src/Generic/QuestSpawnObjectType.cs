/*
 * Enumerates the kinds of quest and spawn objects; with no explicit values, members are numbered
 * from 0 in the order they are declared.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public enum QuestSpawnObjectType
    {
        QuestItemPerBattle,
        QuestKillPig,
        QuestKillPigWithTag,
        QuestCombatTable,
        SpawnHotspot,
        SpawnMapItem,
        ScoutMarkerSpawnWeight,
        QuestRegion,
        HotspotUniqueQuestDrop,
    }
}
