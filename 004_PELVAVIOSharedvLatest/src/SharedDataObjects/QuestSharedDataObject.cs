using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// Lists start empty, as in the other data objects, so a fresh instance or a message without
    /// entries gives an empty list rather than null.
    /// </summary>
    [ProtoContract]
    public class QuestSharedDataObject
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int UniqueId { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        [ProtoMember(4)]
        public QuestStatusType Status { get; set; }

        [ProtoMember(5)]
        public List<TaskSharedDataObject> Tasks { get; set; } = new List<TaskSharedDataObject>();

        [ProtoMember(6)]
        public List<LootDropResult> Loot { get; set; } = new List<LootDropResult>();
    }
}
