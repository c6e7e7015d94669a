/*
 * Gives a basic inventory item's balancing row through IInventoryItemBalancingData rather than
 * IBalancingData directly; tags 1 to 6 carry the name, InventoryItemType, asset and localization
 * base ids, a sort priority and a public flag.
 */
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class BasicItemBalancingData : IInventoryItemBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public InventoryItemType ItemType { get; set; }

        [ProtoMember(3)]
        public string AssetBaseId { get; set; }

        [ProtoMember(4)]
        public string LocaBaseId { get; set; }

        [ProtoMember(5)]
        public int SortPriority { get; set; }

        [ProtoMember(6)]
        public bool IsPublic { get; set; }
    }
}
