/*
 * Records one task's progress as a protobuf-net contract: its name id, the count of triggers done,
 * its done state and the loot attached to it. Only field storage happens here; no method checks or
 * advances progress.
 */
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class TaskSharedDataObject
    {
        private string m_nameId;

        [ProtoMember(1)]
        public string NameId
        {
            get { return m_nameId; }
            set { m_nameId = value; }
        }

        private int m_triggersDone;

        [ProtoMember(2)]
        public int TriggersDone
        {
            get { return m_triggersDone; }
            set { m_triggersDone = value; }
        }

        private TaskDoneState m_status;

        [ProtoMember(3)]
        public TaskDoneState Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        /// <summary>
        /// Starts as an empty list, so callers can add loot to a new instance directly; the setter
        /// can still replace it with null.
        /// </summary>
        private List<LootDropResult> m_loot = new List<LootDropResult>();

        [ProtoMember(4)]
        public List<LootDropResult> Loot
        {
            get { return m_loot; }
            set { m_loot = value; }
        }
    }
}
