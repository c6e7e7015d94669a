/*
 * A protobuf-net contract for one entry that names an item together with an integer probability
 * and a minimum and maximum rank, under tags 1 to 4.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class ScoutMarkerContentEntry
    {
        [ProtoMember(1)]
        public string ItemID { get; set; }

        [ProtoMember(2)]
        public int Probability { get; set; }

        [ProtoMember(3)]
        public int MinRank { get; set; }

        [ProtoMember(4)]
        public int MaxRank { get; set; }
    }
}
