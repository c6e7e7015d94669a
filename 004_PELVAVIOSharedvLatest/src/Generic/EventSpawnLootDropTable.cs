/*
 * Describes a loot drop as an event spawn object type, a name id and an integer amount, as
 * protobuf fields 1 to 3.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class EventSpawnLootDropTable
    {
        [ProtoMember(1)]
        public EventSpawnObjectType SpawnObjectType { get; set; }

        [ProtoMember(2)]
        public string NameId { get; set; }

        [ProtoMember(3)]
        public int Amount { get; set; }
    }
}
