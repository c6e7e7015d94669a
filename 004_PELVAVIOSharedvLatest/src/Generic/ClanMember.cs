/*
 * Holds a clan member's social id, clan title and two XP counters, written as protobuf fields 1 to
 * 4.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class ClanMember
    {
        [ProtoMember(1)]
        public string SocialId { get; set; }

        [ProtoMember(2)]
        public ClanTitle Title { get; set; }

        [ProtoMember(3)]
        public int XPThisLevel { get; set; }

        [ProtoMember(4)]
        public int XPLastLevel { get; set; }
    }
}
