/*
 * A protobuf-net contract that names an item by both its name id and its unique id, together with
 * an amount.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class ItemRemoveInfo
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int UniqueId { get; set; }

        [ProtoMember(3)]
        public int Amount { get; set; }
    }
}
