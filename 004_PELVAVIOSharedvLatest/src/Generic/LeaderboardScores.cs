/*
 * A protobuf-net message that groups LeaderBoardScore rows under a level name and keeps the rows
 * in the order of the list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class LeaderboardScores
    {
        [ProtoMember(1)]
        public string LevelName { get; set; }

        [ProtoMember(2)]
        public List<LeaderBoardScore> LeaderBoardEntries { get; set; }
    }
}
