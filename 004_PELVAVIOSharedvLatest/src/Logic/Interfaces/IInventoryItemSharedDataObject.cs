/*
 * Protobuf-marked contract for an item's data object: name id, value, level and a new flag.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces
{
    [ProtoContract]
    public interface IInventoryItemSharedDataObject
    {
        string NameId { get; set; }
        int Value { get; set; }
        int Level { get; set; }
        bool IsNew { get; set; }
    }
}
