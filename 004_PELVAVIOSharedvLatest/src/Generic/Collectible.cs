/*
 * A protobuf-net contract that carries one collectible's item, zone, position index and despawn
 * time. The ProtoMember numbers are its wire tags, so they must stay unchanged.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class Collectible
    {
        [ProtoMember(1)]
        public int PositionIndex { get; set; }

        [ProtoMember(2)]
        public long Despawntime { get; set; }

        [ProtoMember(3)]
        public string ItemNameId { get; set; }

        [ProtoMember(4)]
        public int ZoneId { get; set; }
    }
}
