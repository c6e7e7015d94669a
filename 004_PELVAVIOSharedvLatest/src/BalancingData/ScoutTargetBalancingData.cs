/*
 * Balancing record for a scout target marker: prefab, icon and state, separate loot tables for
 * combat and for collecting, open requirements and filters, the mission template type, a lifetime,
 * a spawn weight, a forced spawn position and spawn position tags.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class ScoutTargetBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string MarkerPrefab { get; set; }

        [ProtoMember(3)]
        public ScoutTargetState MarkerState { get; set; }

        [ProtoMember(4)]
        public List<LootDropTable> LootTableCombat { get; set; }

        [ProtoMember(5)]
        public List<LootDropTable> LootTableCollect { get; set; }

        /// <summary>
        /// Persistent is an int, not a bool; this type gives its values no meaning.
        /// </summary>
        [ProtoMember(6)]
        public int Persistent { get; set; }

        [ProtoMember(7)]
        public List<Requirement> OpenRequirements { get; set; }

        [ProtoMember(8)]
        public MissionTemplateType MissionType { get; set; }

        /// <summary>
        /// Whole seconds; for example 3600 is one hour.
        /// </summary>
        [ProtoMember(9)]
        public int LifeTimeInSeconds { get; set; }

        [ProtoMember(10)]
        public string ForcedSpawnPosition { get; set; }

        [ProtoMember(11)]
        public List<string> OpenFilters { get; set; }

        [ProtoMember(12)]
        public float Weight { get; set; }

        [ProtoMember(13)]
        public string MarkerIconAssetID { get; set; }

        [ProtoMember(14)]
        public List<string> SpawnPositionTags { get; set; }
    }
}
