/*
 * Balancing data shared by inventory items: localization and asset base ids, item type and sort
 * priority, in a contract marked for protobuf.
 */
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces
{
    [ProtoContract]
    public interface IInventoryItemBalancingData : IBalancingData
    {
        string LocaBaseId { get; set; }
        string AssetBaseId { get; set; }
        InventoryItemType ItemType { get; set; }
        int SortPriority { get; set; }
    }
}
