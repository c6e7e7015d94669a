/*
 * Holds three integer ids for a clan banner's icon, pattern and border, serialized as protobuf
 * fields 1 to 3.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class ClanBanner
    {
        [ProtoMember(1)]
        public int IconID { get; set; }

        [ProtoMember(2)]
        public int PatternID { get; set; }

        [ProtoMember(3)]
        public int BorderID { get; set; }
    }
}
