using System;
using System.Collections.Generic;
using System.Dynamic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    /// <summary>
    /// Data container holding balancing data for quests
    /// </summary>
    [ProtoContract]
    public class QuestBalancingData : IBalancingData
    {
        #region Properties
        /// <summary>
        /// Unique balancing identifier of this quest
        /// </summary>
        [ProtoMember(1)]
        public string NameId { get; set; }

        /// <summary>
        /// Localization identifier of quest shown in info box
        /// </summary>
        [ProtoMember(2)]
        public string LocaId { get; set; }

        /// <summary>
        /// Matrix asset to load for initial mission scene
        /// </summary>
        [ProtoMember(3)]
        public string AssetId { get; set; }

        /// <summary>
        /// Possibility of occurrence while selecting quest from loot table with others
        /// </summary>
        [ProtoMember(4)]
        public int SpawnWeight { get; set; }

        /// <summary>
        /// List of Requirement conditions required to check if this quest is available to spawn or not
        /// NOTE: If not satisfied, quest either spawn another one or doesn't spawn.
        /// </summary>
        [ProtoMember(5)]
        public List<Requirement> SpawnRequirements { get; set; } = null;

        /// <summary>
        /// List of Loot Tables to be used on Quest spawn.
        /// </summary>
        [ProtoMember(6)]
        public List<LootDropTable> SpawnLootDropTables { get; set; } = null;

        /// <summary>
        /// List of Requirement conditions required to check if this quest is satisfied for completion
        /// </summary>
        [ProtoMember(7)]
        public List<Requirement> CompletionRequirements { get; set; }
        
        /// <summary>
        /// Quest commands which will be executed on final quest action, e.g. complete.
        /// It will be used only if there are no QuestTasks defined per team!
        /// </summary>
        [ProtoMember(8)]
        public List<string> QuestTasks { get; set; } = null;

        /// <summary>
        /// Type of quest. Used for quest limits.
        /// </summary>
        [ProtoMember(9)]
        public QuestType QuestType { get; set; }

        /// <summary>
        /// Indicates if quest cannot be spawned by quest log, but can only be queued via script
        /// </summary>
        [ProtoMember(10)]
        public bool NotSpawnable { get; set; } = false;

        /// <summary>
        /// If not null then this quest spawns new quest after completion of this one
        /// </summary>
        [ProtoMember(11)]
        public String FollowupId { get; set; } = null;

        /// <summary>
        /// Main Loot Table containing all rewards what will be given at this quest completion
        /// </summary>
        [ProtoMember(12)]
        public List<LootDropTable> Loot { get; set; } = null;

        /// <summary>
        /// Set optional filters for scout markers info displayed in quest item
        /// </summary>
        [ProtoMember(13)]
        public ScoutMarkerFilterType ScoutMarkerFiltersType { get; set; }

        /// <summary>
        /// Set of filters that will be applied for scout markers info displayed in quest item
        /// </summary>
        [ProtoMember(14)]
        public List<String> ScoutMarkerFilters { get; set; } = null;

        /// <summary>
        /// Identifiers of all dialogs available for the quest. They trigger event resulting special quest action like
        /// select end, pause etc.
        /// </summary>
        [ProtoMember(15)]
        public Dictionary<DialogTrigger, String> DialogTriggers
        {
            // The getter returns the backing field, which starts as an empty dictionary. A quest
            // without triggers therefore reads as empty rather than null, unless the setter is
            // given null.
            get
            {
                return m_dialogTriggers;
            }

            set
            {
                // The incoming dictionary is stored without copying it, so later changes to that
                // dictionary are visible through this property.
                m_dialogTriggers = value;
            }
        }

        /// <summary>
        /// NameId of NPC who should hand over the quest
        /// </summary>
        [ProtoMember(16)]
        public String PresenterId { get; set; }

        /// <summary>
        /// If any value greater than 0 - quest log should check if any quests with the same GroupId are already spawned.
        /// 0 - DEFAULT. Quest is unique and spawn of two or more won't be merged or collected in same container.
        /// </summary>
        [ProtoMember(17)]
        public int GroupId { get; set; }

        /// <summary>
        /// If set - no random selection of scout targets will be performed and only specified
        /// </summary>
        [ProtoMember(18)]
        public List<String> ForcedScoutTargets { get; set; } = null;

        /// <summary>
        /// Defines whether quest should show total of according counters instead of done/quota on ui.
        /// Doesn't have an effect for quests with over 99 goal.
        /// </summary>
        [ProtoMember(19)]
        public bool ShowTotal { get; set; } = false;
        #endregion


        #region Private Members
        // dialog triggers are identifiers of all dialogs available for the quest
        private Dictionary<DialogTrigger, String> m_dialogTriggers = new Dictionary<DialogTrigger, String>();
        #endregion


        #region Public Methods

        // not serialized
        public List<LootDropTable> DeserializeLootFromString(string serialized)
        {
            // Loot and SpawnLootDropTables are parsed by the same helper, so both texts must use
            // the same loot table format.
            return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }

        // not serialized
        public List<LootDropTable> DeserializeSpawnLootDropTablesFromString(string serialized)
        {
            // This is the same parse as DeserializeLootFromString; it is kept separate to name the
            // target property.
            return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }

        // not serialized
        public List<Requirement> DeserializeSpawnRequirementsFromString(string serialized)
        {
            // Spawn, completion and scout marker requirements all go through one helper, so they
            // share a single text format.
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }

        // not serialized
        public List<Requirement> DeserializeCompletionRequirementsFromString(string serialized)
        {
            // The parsed list is meant for CompletionRequirements. It is not stored here, so the
            // caller has to assign it.
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }

        // not serialized
        public List<Requirement> DeserializeScoutMarkerRequirementsFromString(string serialized)
        {
            // No property on this class holds the result, so it has to be kept by the caller.
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }

      #endregion
    }
}
