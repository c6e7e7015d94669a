/*
 * A protobuf-net contract that reports a league level change: the new level, the kind of change as
 * a LeagueLevelChangeType, and a rank.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class LeagueLevelChange
    {
        [ProtoMember(1)]
        public int NewLevel { get; set; }

        [ProtoMember(2)]
        public LeagueLevelChangeType LevelChangeType { get; set; }

        [ProtoMember(3)]
        public int Rank { get; set; }
    }
}
