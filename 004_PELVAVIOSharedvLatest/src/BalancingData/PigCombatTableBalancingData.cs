/*
 * Balancing record for one pig combat table: a roll priority and weight, slot needs per character
 * size, a power cap, drop requirements, candidate pigs as loot drop tables, tags, tags to remove
 * once rolled, and the region numbers it is valid in.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class PigCombatTableBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public CombatTableType CombatTableType { get; set; }

        [ProtoMember(3)]
        public int RollPriority { get; set; }

        [ProtoMember(4)]
        public Dictionary<CharacterSizeType, int> SlotRequirements { get; set; }

        [ProtoMember(5)]
        public int MaxPowerRequirement { get; set; }

        [ProtoMember(6)]
        public List<Requirement> GenericDropRequirements { get; set; }

        [ProtoMember(7)]
        public float Weight { get; set; }

        [ProtoMember(8)]
        public LootTableType LootTableType { get; set; }

        [ProtoMember(9)]
        public List<LootDropTable> PossiblePigs { get; set; }

        [ProtoMember(10)]
        public List<string> Tags { get; set; }

        [ProtoMember(11)]
        public List<string> RemoveAfterRolledTags { get; set; }

        /// <summary>
        /// Regions are plain ints here; this type does not check them against any
        /// RegionBalancingData.RegionIndex.
        /// </summary>
        [ProtoMember(12)]
        public List<int> ValidRegions { get; set; }
    }
}
