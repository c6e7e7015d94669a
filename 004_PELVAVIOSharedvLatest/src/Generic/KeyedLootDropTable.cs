/*
 * A protobuf-net contract for one keyed loot table entry, which LootDropSerializerHelper fills
 * from "keyId,nameId,amount" text.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class KeyedLootDropTable
    {
        [ProtoMember(1)]
        public int KeyId { get; set; }

        [ProtoMember(2)]
        public string NameId { get; set; }

        [ProtoMember(3)]
        public int Amount { get; set; }
    }
}
