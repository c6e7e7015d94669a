using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class ContainerItemSharedDataObject : IInventoryItemSharedDataObject
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int Level { get; set; }

        [ProtoMember(3)]
        public int Value { get; set; }

        [ProtoMember(4)]
        public bool IsNew { get; set; }

        [ProtoMember(5)]
        public List<IInventoryItemSharedDataObject> Content { get; set; } = new List<IInventoryItemSharedDataObject>();

        [ProtoMember(6)]
        public ShinyType ShinyType { get; set; }
    }
}
