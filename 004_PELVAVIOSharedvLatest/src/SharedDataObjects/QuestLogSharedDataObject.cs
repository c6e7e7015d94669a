using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class QuestLogSharedDataObject
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public List<QuestSharedDataObject> Quests { get; set; } = new List<QuestSharedDataObject>();

        [ProtoMember(3)]
        public int LastMaxUniqueId { get; set; }
    }
}
