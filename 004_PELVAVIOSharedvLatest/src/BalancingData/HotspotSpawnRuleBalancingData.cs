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
    public class HotspotSpawnRuleBalancingData : IBalancingData
    {
        #region Serialized members



        private string m_nameId;
        private ScoutTargetSpawnContentType m_spawnContentType;
        private HotspotSpawnRuleType m_spawnRuleType;

        


        /// <summary>
        /// Member numbers 1 to 4 are the stored layout; renumbering breaks reading existing data.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public string NameId { get => m_nameId; set => m_nameId = value; }

        /// <summary>
        /// Used to assign an archetypeId to a given object at the given spawnpoint.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public ScoutTargetSpawnContentType SpawnContentType { get => m_spawnContentType; set => m_spawnContentType = value; }

        /// <summary>
        /// How will this spawnrule place its spawnpoints.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public HotspotSpawnRuleType SpawnRuleType { get => m_spawnRuleType; set => m_spawnRuleType = value; }
        /// <summary>
        /// Starts as an empty list so a rule without templates yields no entries rather than null.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        public List<LootDropTable> LootTableTemplates { get { return m_lootTableTemplates; } set { m_lootTableTemplates = value; } }


        #endregion



        #region Serialized Object managing functions

        /// <summary>
        /// Returns a new list; LootTableTemplates keeps its old value until assigned.
        /// </summary>
        public List<LootDropTable> DeserializeLootTableTemplatesFromString(string serialized)
        {
            return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }

        #endregion

        private List<LootDropTable> m_lootTableTemplates = new List<LootDropTable>();
    }
}
