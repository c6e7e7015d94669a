/*
 * Holds session slot state as a protobuf-net contract that is also marked Serializable: spawn
 * rules keyed by an integer, each holding a list of loot drop tables, plus the balancing ids of
 * session slots already used.
 */
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [System.Serializable]
    [ProtoContract]
    public class SessionSlotsSharedDataObject
    {
        /// <summary>
        /// Starts as an empty dictionary, so a new instance can be filled without a null check,
        /// while the used-id list below has no initializer and starts null.
        /// </summary>
        private Dictionary<int, List<LootDropTable>> m_spawnRules = new Dictionary<int, List<LootDropTable>>();

        [ProtoMember(1)]
        public Dictionary<int, List<LootDropTable>> SpawnRules
        {
            get { return m_spawnRules; }
            set { m_spawnRules = value; }
        }

        private List<string> m_usedSessionSlotBalancingIds;

        [ProtoMember(2)]
        public List<string> UsedSessionSlotBalancingIds
        {
            get { return m_usedSessionSlotBalancingIds; }
            set { m_usedSessionSlotBalancingIds = value; }
        }
    }
}
