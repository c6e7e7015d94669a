/*
 * Pairs an unsigned rank number with a public clan data object, as protobuf fields 1 and 2.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class ClanRankEntry
    {
        [ProtoMember(1)]
        public uint ClanRank { get; set; }

        [ProtoMember(2)]
        public PublicClanSharedDataObject Clan { get; set; }
    }
}
