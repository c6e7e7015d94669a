/*
 * Protobuf contract for the progress of one clan event task: the ids of players who resolved it, a
 * completion count, and a map from int keys to the player id lists of past completions.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.Clan
{

    [ProtoContract]
    public class ClanEventTaskState
    {
        [ProtoMember(1)]
        public string EventTaskId { get; set;}
        [ProtoMember(2)]
        public List<string> ResolvedPlayerIds 
        {
            get { return m_resolvedPlayerIds; }
            set { m_resolvedPlayerIds = value; }   
        }
        [ProtoMember(3)]
        public int CompletionCount { get; set;}
        [ProtoMember(4)]
        public Dictionary<int, List<string>> PastCompletionPlayerIds 
        {
            get { return m_pastCompletionPlayerIds; }
            set { m_pastCompletionPlayerIds = value; }   
        }
        
        /// <summary>
        /// Both collections start empty, so deserializing without entries yields empty collections
        /// rather than null.
        /// </summary>
        private Dictionary<int, List<string>> m_pastCompletionPlayerIds = 
            new Dictionary<int, List<string>>();
        
        private List<string> m_resolvedPlayerIds = new List<string>();
    }
}
