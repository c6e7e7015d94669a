/*
 * A protobuf-net contract for one leaderboard row: an integer rank, a string unique id and a long
 * point total.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class LeaderBoardScore
    {
        [ProtoMember(1)]
        public int Rank { get; set; }

        [ProtoMember(2)]
        public string UniqueId { get; set; }

        [ProtoMember(3)]
        public long Points { get; set; }
    }
}
