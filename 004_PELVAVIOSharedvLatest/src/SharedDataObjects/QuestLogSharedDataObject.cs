using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class QuestLogSharedDataObject
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public List<QuestSharedDataObject> Quests { get; set; }

        [ProtoMember(3)]
        public int LastMaxUniqueId { get; set; }
    }
}
