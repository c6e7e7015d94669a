/*
 * Holds one level row for a levelable item under tags 1 to 7: the item id, the level, the points
 * for that level, loot drop tables for passing it, a basic skip cost and a PvP pig level. A nested
 * static class supplies a known LevelableItemId constant.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class GenericLevelProgressionBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string LevelableItemId { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        [ProtoMember(4)]
        public int PointsForLevel { get; set; }

        [ProtoMember(5)]
        public List<LootDropTable> LevelPassedDropTables { get; set; }

        [ProtoMember(6)]
        public int BasicSkipCost { get; set; }

        [ProtoMember(7)]
        public int PvPPigLevel { get; set; }

        /// <summary>
        /// Levelable item ids whose level rows the client looks up by name.
        /// </summary>
        public static class LevelableItemIdsContainer
        {
            /// <summary>
            /// Because this is a const, its value is compiled into every caller, so changing it
            /// means rebuilding those callers.
            /// </summary>
            public const string LevelableItemId_ClanSharedLevel = "clan_shared_level";
        }
    }
}
