using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using PELVAVIO.Shared.vLatest.Generic;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    /// <summary>
    /// This class is just a data class that holds important game balancing values. 
    /// refer to member variables for info on what is used for what.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public  class PigBalancingData : IBalancingData
    {
        #region Serialized members



        private string m_nameId;
        private string m_locaId;
        private float m_baseHealth;
        private int m_initialTurnCounterDelta;
        private float m_baseDamage;
        private string m_characterAssetId;
        private float m_pushModifier;
        private string m_activeSkill;
        private int m_power;
        private PigTypeEnum m_spawnType;
        private CharacterSizeType m_sizeType;
        private int m_collectionId;
        private int m_sortPriority;
        private string m_attackGroupId;
        private string m_pigCategoryLocaId;

        /// <summary>
        /// Member numbers jump (1-4, 7-9, 12, 13, 16-20, 27-33); numbers not used here must not be
        /// reused for other fields, or older stored data would be read into the wrong member.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public string NameId { get => m_nameId; set => m_nameId = value; }
        /// <summary>
        /// Key that gets used to reference used localizations.
        /// Can reference: DisplayName
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public string LocaId { get => m_locaId; set => m_locaId = value; }

        /// <summary>
        /// Amount of damage needed to reduce the health points of a pig to 0.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public float BaseHealth { get => m_baseHealth; set => m_baseHealth = value; }

        /// <summary>
        /// How many actions does the player acquire when getting this pig in hand.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        public int InitialTurnCounterDelta { get => m_initialTurnCounterDelta; set => m_initialTurnCounterDelta = value; }
        /// <summary>
        /// The amount of damage a pig will deal to the player when attacking.
        /// </summary>
        [ProtoBuf.ProtoMember(7)]
        public float BaseDamage { get => m_baseDamage; set => m_baseDamage = value; }
        /// <summary>
        /// AssetId of the Character that will be loaded into the world when the pig is added to a hotspot.
        /// </summary>
        [ProtoBuf.ProtoMember(8)]
        public string CharacterAssetId { get => m_characterAssetId; set => m_characterAssetId = value; }
        
        /// <summary>
        /// Used to modify the amount of tiles the pig will be moved when being in the team and receiving a push.
        /// </summary>
        [ProtoBuf.ProtoMember(9)]
        public float PushModifier { get => m_pushModifier; set => m_pushModifier = value; }
        /// <summary>
        /// Starts empty so a pig with no loot serialises and iterates without null checks.
        /// </summary>
        [ProtoBuf.ProtoMember(12)]
        public List<LootDropTable> LootTables { get { return m_lootTables; } set { m_lootTables = value; } }
        /// <summary>
        /// Multiple Skills that the pig has that are directly applied to the player using the pig outside of battle.
        /// Will be queued when the pig is teamed and triggered via effect triggers.
        /// </summary>
        [ProtoBuf.ProtoMember(13)]
        public List<string> PassiveSkill { get { return m_passiveSkills; } set { m_passiveSkills = value; } }


        /// <summary>
        /// A pig's ActiveSkill will be added to the list of skills when it is used in a battle.
        /// </summary>
        [ProtoBuf.ProtoMember(16)]
        public string ActiveSkill { get => m_activeSkill; set => m_activeSkill = value; }
        /// <summary>
        /// Used to modify the SkillEffects.
        /// Power of Skill = Pigs Power * Skill Power 
        /// </summary>
        [ProtoBuf.ProtoMember(17)]
        public int Power { get => m_power; set => m_power = value; }
        /// <summary>
        /// Defines where a pig might spawn.
        /// </summary>
        [ProtoBuf.ProtoMember(18)]
        public List<int> AllowedRegions { get { return m_allowedRegions; } set { m_allowedRegions = value; } }
        /// <summary>
        /// Requirements that must be fulfilled in order to spawn in a Session that wants to spawn this pig.
        /// </summary>
        [ProtoBuf.ProtoMember(19)]
        public List<Requirement> SpawnRequirements { get { return m_spawnRequirements; } set { m_spawnRequirements = value; } }
        /// <summary>
        /// Defines if this Pig spawns in all types of sessions equally, is more likely to appear in EventSessions or combat rarer situations.
        /// </summary>
        [ProtoBuf.ProtoMember(20)]
        public PigTypeEnum SpawnType { get => m_spawnType; set => m_spawnType = value; }
        
        /// <summary>
        /// Free-form tag strings; duplicates are not prevented by this class.
        /// </summary>
        [ProtoBuf.ProtoMember(27)]
        public List<string> Tags { get { return m_tagList; } set { m_tagList = value; } }

        /// <summary>
        /// Defines if this Pig has a big or small size, so we can move it certain amounts of spaces when using specific skills on it..
        /// </summary>
        [ProtoBuf.ProtoMember(28)]
        public CharacterSizeType SizeType { get => m_sizeType; set => m_sizeType = value; }


        /// <summary>
        /// Plain integers with no range enforced here.
        /// </summary>
        [ProtoBuf.ProtoMember(29)]
        public int CollectionId { get => m_collectionId; set => m_collectionId = value; }

        [ProtoBuf.ProtoMember(30)]
        public int SortPriority { get => m_sortPriority; set => m_sortPriority = value; }

        /// <summary>
        /// The group id refers to a GroupInformation BalancingData Entry. It determines the space & position this pig occupies in combat.
        /// </summary>
        [ProtoBuf.ProtoMember(31)]
        public string AttackGroupId { get => m_attackGroupId; set => m_attackGroupId = value; }

        /// <summary>
        /// Key that gets used to reference the given localization for the pigCategory mainly used in the inventory or to show the pigtype.
        /// </summary>
        [ProtoBuf.ProtoMember(32)]
        public string PigCategoryLocaID { get => m_pigCategoryLocaId; set => m_pigCategoryLocaId = value; }
        /// <summary>
        /// Defines how the pig does train defeat/ wild swing reactions when being hit by sufficient strength.
        /// </summary>
        [ProtoBuf.ProtoMember(33)]
        public List<ReactionStrategy> ReactionStrategies { get { return m_reactionStrategies; } set { m_reactionStrategies = value; } }

        #endregion

        #region Serialized Object managing functions

        /// <summary>
        /// Each Deserialize helper returns a new list; the caller must assign it to the matching
        /// property.
        /// </summary>
        public List<LootDropTable> DeserializeLootTablesFromString(string serialized)
        {
            return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }
        /// <summary>
        /// Uses the same requirement parser as the session setup data, so the text format is
        /// shared.
        /// </summary>
        public List<Requirement> DeserializeSpawnRequirementsFromString(string serialized)
        {
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }

        /// <summary>
        /// Parses the text form of ReactionStrategies.
        /// </summary>
        public List<ReactionStrategy> DeserializeReactionStrategiesFromString(string serialized)
        {
            return ReactionStrategySerializerHelper.DeserializeReactionStrategiesFromString(serialized);
        }
        #endregion

        /// <summary>
        /// Collections start empty so a freshly built or partly stored pig never exposes null
        /// lists.
        /// </summary>
        private List<LootDropTable> m_lootTables = new List<LootDropTable>();
        private List<string> m_passiveSkills = new List<string>();
        private List<string> m_tagList = new List<string>();
        private List<int> m_allowedRegions = new List<int>();
        private List<Requirement> m_spawnRequirements = new List<Requirement>();
        private List<ReactionStrategy> m_reactionStrategies = new List<ReactionStrategy>();
    }
}
