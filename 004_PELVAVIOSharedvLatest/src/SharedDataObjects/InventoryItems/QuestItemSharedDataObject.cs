/*
 * Protobuf-net contract for a quest item, with the same fields and tags as the other simple
 * IInventoryItemSharedDataObject types.
 */
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems
{
    [ProtoContract]
    public class QuestItemSharedDataObject : IInventoryItemSharedDataObject
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int Level { get; set; }

        [ProtoMember(3)]
        public int Value { get; set; }

        [ProtoMember(4)]
        public bool IsNew { get; set; }
    }
}
