/*
 * A protobuf-net contract that pairs a loot table name id with an amount;
 * LootTableSerializerHelper builds it from text.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class LootDropTable
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int Amount { get; set; }
    }
}
