/*
 * Holds the balancing values for one scout-target session slot as a protobuf contract: an id, a
 * list of spawn-rule drop tables, a list of alternative drop tables, and two string-to-int maps
 * for per-session minimum and maximum counts. Both drop-table lists can be filled from text
 * through the deserialize methods, which pass the string straight to LootTableSerializerHelper, so
 * both lists share one text format. Nothing here ties the minimum map to the maximum map or to the
 * rule lists.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    /// <summary>
    /// This class is just a data class that holds important game balancing values. 
    /// refer to member variables for info on what is used for what.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ScoutTargetSessionSlotBalancingData : IBalancingData
    {
        #region Serialized members



        private string m_nameId;

        

        /// <summary>
        /// The ProtoMember numbers are the wire tags, so renumbering any of them makes previously
        /// serialized data land in the wrong members.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public string NameId { get => m_nameId; set => m_nameId = value; }
        /// <summary>
        /// Hotspotspawnrules that shall be spawned on the hotspot.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public List<LootDropTable> SpawnRules { get { return m_hotspotSpawnRules; } set { m_hotspotSpawnRules = value; } }
        /// <summary>
        /// Nothing in this class requires a key here to also appear in MaxSpawnRulesPerSession, or
        /// its value to be at most the maximum's.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public Dictionary<string, int> MinSpawnRulesPerSession
        {
            get { return m_minSpawnRulesPerSession; }
            set { m_minSpawnRulesPerSession = value; }
        }
        [ProtoBuf.ProtoMember(4)]
        public Dictionary<string, int> MaxSpawnRulesPerSession
        {
            get { return m_maxSpawnRulesPerSession; }
            set { m_maxSpawnRulesPerSession = value; }
        }
        [ProtoBuf.ProtoMember(5)]
        public List<LootDropTable> SpawnRuleAlternatives { get { return m_hotspotSpawnRuleAlternatives; } set { m_hotspotSpawnRuleAlternatives = value; } }

        #endregion

        #region Serialized Object managing functions


        public List<LootDropTable> DeserializeSpawnRulesFromString(string serialized)
        {
            return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }

        public List<LootDropTable> DeserializeSpawnRuleAlternativesFromString(string serialized)
        {
            return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }

        #endregion

        /// <summary>
        /// Every backing collection starts empty, so a freshly built instance returns empty rather
        /// than null collections unless a setter assigns null.
        /// </summary>
        private List<LootDropTable> m_hotspotSpawnRules = new List<LootDropTable>();
        private Dictionary<string, int> m_minSpawnRulesPerSession = new Dictionary<string, int>();
        private Dictionary<string, int> m_maxSpawnRulesPerSession = new Dictionary<string, int>();
        private List<Requirement> m_slotRequirements = new List<Requirement>();
        private List<LootDropTable> m_hotspotSpawnRuleAlternatives = new List<LootDropTable>();
    }
}
