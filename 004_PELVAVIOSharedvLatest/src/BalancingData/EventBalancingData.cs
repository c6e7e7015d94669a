/*
 * Holds an event's balancing row: objective and score archetypes, maximum counts for each spawn
 * object type, spawn loot tables, primary and secondary loot tables per rank, localization and
 * asset base ids, ranking sizes, an objective count, clan quests keyed by string, a player
 * threshold and a content tag.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class EventBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public EventObjectiveArchetype EventObjectiveArchetype { get; set; }

        [ProtoMember(3)]
        public EventScoreArchetype EventScoreArchetype { get; set; }

        /// <summary>
        /// Keyed by EventSpawnObjectType, so each spawn type has at most one maximum count.
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<EventSpawnObjectType, int> EventSpawnMaximumCounts { get; set; }

        /// <summary>
        /// Tag 5 is not assigned in this class, and any new member needs a tag that no other member
        /// uses.
        /// </summary>
        [ProtoMember(6)]
        public List<EventSpawnLootDropTable> EventSpawnLootDropTables { get; set; }

        [ProtoMember(7)]
        public List<KeyedLootDropTable> PrimaryEventLootTablesPerRank { get; set; }

        [ProtoMember(8)]
        public List<KeyedLootDropTable> SecondaryEventLootTablesPerRank { get; set; }

        [ProtoMember(9)]
        public string LocaBaseId { get; set; }

        [ProtoMember(10)]
        public string AssetBaseId { get; set; }

        [ProtoMember(11)]
        public int OwnRankingMaxMembers { get; set; }

        [ProtoMember(12)]
        public int OtherRankingMaxMembers { get; set; }

        [ProtoMember(13)]
        public int AmountOfEventPointObjectives { get; set; }

        [ProtoMember(14)]
        public Dictionary<string, int> ClanQuests { get; set; }

        [ProtoMember(15)]
        public int PlayersNeededForTaskCompletions { get; set; }

        [ProtoMember(16)]
        public string EventContentTag { get; set; }
    }
}
