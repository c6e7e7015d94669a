/*
 * Base balancing record for a loot table: entries, table type, container item, an override level,
 * per-level scaling and an equipment-source override. Five subclasses are registered for
 * protobuf-net inheritance, so a serialized instance keeps its concrete type.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    /// <summary>
    /// Subtype tags 10 to 14 share one number space with member tags 1 to 8, so a new member or
    /// subtype needs a number neither uses.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(10, typeof(EggLootBalancingData))]
    [ProtoInclude(11, typeof(ChestLootBalancingData))]
    [ProtoInclude(12, typeof(CoinLootBalancingData))]
    [ProtoInclude(13, typeof(GachaLootBalancingData))]
    [ProtoInclude(14, typeof(CombatLootBalancingData))]
    public class LootBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public List<LootTableEntry> Content { get; set; }

        [ProtoMember(3)]
        public LootTableType Type { get; set; }

        [ProtoMember(4)]
        public string ContainerItemId { get; set; }

        [ProtoMember(5)]
        public int OverrideLevel { get; set; }

        [ProtoMember(6)]
        public float ScalingPercentPerLevel { get; set; }

        [ProtoMember(7)]
        public LootTableScalingType LootTableScalingType { get; set; }

        [ProtoMember(8)]
        public EquipmentSource OverrideEquipmentSource { get; set; }
    }
}
