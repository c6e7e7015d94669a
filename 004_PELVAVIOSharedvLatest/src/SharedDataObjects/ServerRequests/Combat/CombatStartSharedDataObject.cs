/*
 * Carries the outcome of a combat start request as a protobuf message: the chosen flockers,
 * difficulty, error state, the wave to fight, pre-rolled and dropped loot, dialog ids, battle
 * statistics, and the inventory, quest and social change sets that come with it.
 * ApplyChangesOnPlayer folds those change sets into a PlayerSharedGameData, then removes the
 * hotspot named by HotspotIdToRemove from non-story scout targets. ServerLogicErrorToRestResult
 * turns the Error value into the REST result for the response. Every collection member except
 * BonusClanEgg starts as an empty container, so a new object can be filled without first assigning
 * one.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
    /// <summary>
    /// The ProtoMember numbers 1 to 27 below are the wire tags; renumbering or reusing one would
    /// make data written with the old numbers deserialize into the wrong members, so any new member
    /// needs a fresh number.
    /// </summary>
    [ProtoContract]
    public class CombatStartSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// Starts as an empty list so ids can be added straight away; the setter replaces the whole
        /// list.
        /// </summary>
        private List<int> m_flockerUniqueIds = new List<int>();
        [ProtoMember(1)]
        public List<int> FlockerUniqueIds
        {
            get => m_flockerUniqueIds;
            set => m_flockerUniqueIds = value;
        }

        private int m_difficultyLevel;
        [ProtoMember(2)]
        public int DifficultyLevel
        {
            get => m_difficultyLevel;
            set => m_difficultyLevel = value;
        }

        /// <summary>
        /// Read by ServerLogicErrorToRestResult to choose the REST result; a value outside the six
        /// cases handled there makes that method throw.
        /// </summary>
        private CombatStartError m_combatStartError;
        [ProtoMember(3)]
        public CombatStartError Error
        {
            get => m_combatStartError;
            set => m_combatStartError = value;
        }

        private string m_errorText;
        [ProtoMember(4)]
        public string ErrorText
        {
            get => m_errorText;
            set => m_errorText = value;
        }

        private string m_missionBalancingId;
        [ProtoMember(5)]
        public string MissionBalancingId
        {
            get => m_missionBalancingId;
            set => m_missionBalancingId = value;
        }

        private InventoryChangesSharedDataObject m_inventoryChanges;
        [ProtoMember(6)]
        public InventoryChangesSharedDataObject InventoryChanges
        {
            get => m_inventoryChanges;
            set => m_inventoryChanges = value;
        }

        private QuestChangesSharedDataObject m_questChanges;
        [ProtoMember(7)]
        public QuestChangesSharedDataObject QuestChanges
        {
            get => m_questChanges;
            set => m_questChanges = value;
        }
        
        private SocialChangesSharedDataObject m_socialChanges;
        [ProtoMember(8)]
        public SocialChangesSharedDataObject SocialChanges
        {
            get => m_socialChanges;
            set => m_socialChanges = value;
        }

        private WaveSharedDataObject m_wave;
        [ProtoMember(9)]
        public WaveSharedDataObject Wave
        {
            get => m_wave;
            set => m_wave = value;
        }

        /// <summary>
        /// Compared with each hotspot's Data.UniqueId in ApplyChangesOnPlayer; a match is removed
        /// only when neither the hotspot nor its scout target is a story mission.
        /// </summary>
        private int m_hotspotIdToRemove;
        [ProtoMember(10)]
        public int HotspotIdToRemove
        {
            get => m_hotspotIdToRemove;
            set => m_hotspotIdToRemove = value;
        }

        private List<CombatParticipantSharedDataObject> m_defeatedParticipants = new List<CombatParticipantSharedDataObject>();
        [ProtoMember(11)]
        public List<CombatParticipantSharedDataObject> DefeatedParticipants
        {
            get => m_defeatedParticipants;
            set => m_defeatedParticipants = value;
        }

        private string m_waveCombatMapNameID;
        [ProtoMember(12)]
        public string WaveCombatMapNameID
        {
            get => m_waveCombatMapNameID;
            set => m_waveCombatMapNameID = value;
        }

        private List<LootDropResult> m_collectedChestLoot = new List<LootDropResult>();
        [ProtoMember(13)]
        public List<LootDropResult> CollectedChestLoot
        {
            get => m_collectedChestLoot;
            set => m_collectedChestLoot = value;
        }

        /// <summary>
        /// Maps each string key to a list of loot containers and starts as an empty dictionary
        /// rather than null.
        /// </summary>
        private Dictionary<string, List<LootDropContainer>> m_preRolledLoot = new Dictionary<string, List<LootDropContainer>>();
        [ProtoMember(14)]
        public Dictionary<string, List<LootDropContainer>> PreRolledLoot
        {
            get => m_preRolledLoot;
            set => m_preRolledLoot = value;
        }
        
        /// <summary>
        /// Backed by m_flockerCombatMapName and exposed as CombatMapName under tag 15, separate
        /// from WaveCombatMapNameID at tag 12.
        /// </summary>
        private string m_flockerCombatMapName;
        [ProtoMember(15)]
        public string CombatMapName
        {
            get => m_flockerCombatMapName;
            set => m_flockerCombatMapName = value;
        }

        private List<LootDropResult> m_additionalDroppedLoot = new List<LootDropResult>();
        [ProtoMember(16)]
        public List<LootDropResult> AdditionalDroppedLoot
        {
            get => m_additionalDroppedLoot;
            set => m_additionalDroppedLoot = value;
        }

        private string m_startDialogId;
        [ProtoMember(17)]
        public string StartDialogId
        {
            get => m_startDialogId;
            set => m_startDialogId = value;
        }

        private string m_endDialogId;
        [ProtoMember(18)]
        public string EndDialogId
        {
            get => m_endDialogId;
            set => m_endDialogId = value;
        }
        
        private string m_lastHitDialogId;
        [ProtoMember(19)]
        public string LastHitDialogId
        {
            get => m_lastHitDialogId;
            set => m_lastHitDialogId = value;
        }

        /// <summary>
        /// Unlike the other list members here, this one has no initializer, so it stays null until
        /// assigned.
        /// </summary>
        private List<LootDropResult> m_bonusClanEgg;
        [ProtoMember(20)]
        public List<LootDropResult> BonusClanEgg
        {
            get => m_bonusClanEgg;
            set => m_bonusClanEgg = value;
        }
        
        /// <summary>
        /// Maps each PerkApplicationType to a list of perk ids; starts as an empty dictionary.
        /// </summary>
        private Dictionary<PerkApplicationType, List<string>> m_appliedPassivePerks = new Dictionary<PerkApplicationType, List<string>>();
        [ProtoMember(21)]
        public Dictionary<PerkApplicationType, List<string>> AppliedPassivePerks
        {
            get => m_appliedPassivePerks;
            set => m_appliedPassivePerks = value;
        }

        private float m_battleDuration;
        [ProtoMember(22)]
        public float BattleDuration
        {
            get => m_battleDuration;
            set => m_battleDuration = value;
        }

        private int m_turnCount;
        [ProtoMember(23)]
        public int TurnCount
        {
            get => m_turnCount;
            set => m_turnCount = value;
        }

        private float m_healthLeftAfterBattle;
        [ProtoMember(24)]
        public float HealthLeftAfterBattle
        {
            get => m_healthLeftAfterBattle;
            set => m_healthLeftAfterBattle = value;
        }

        private int m_wavesLeft;
        [ProtoMember(25)]
        public int WavesLeft
        {
            get => m_wavesLeft;
            set => m_wavesLeft = value;
        }
        
        private List<LootDropResult> m_forwardedDroppedLoot = new List<LootDropResult>();
        [ProtoMember(26)]
        public List<LootDropResult> ForwardedDroppedLoot
        {
            get => m_forwardedDroppedLoot;
            set => m_forwardedDroppedLoot = value;
        }
        
        private bool m_autoBattleUsed;
        [ProtoMember(27)]
        public bool AutoBattleUsed
        {
            get => m_autoBattleUsed;
            set => m_autoBattleUsed = value;
        }

        /// <summary>
        /// Applies the inventory, quest and social change sets to the player's matching
        /// sub-objects, then walks every scout target to remove hotspots whose unique id equals
        /// HotspotIdToRemove. All three change sets are dereferenced without a null check, so each
        /// must be set before this is called.
        /// </summary>
        public void ApplyChangesOnPlayer(
            PlayerSharedGameData player,
            IInventoryService inventoryService,
            ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider,
            ILogger logger)
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            // Each scout target and each hotspot visited is logged, so the log shows what was
            // checked even when nothing is removed.
            foreach (ScoutTargetSharedGameData scoutTarget in player.ScoutTargets)
            {
                logger.Log(GetType(), "Check Scout Target: " + scoutTarget.BalancingData.NameId + " with unique id " + scoutTarget.Data.UniqueId + " and " + scoutTarget.ScoutTargetHotspots.Count + " hotspots");

                // Counting down from the last index keeps the indices of hotspots not yet visited
                // stable if RemoveScoutTargetHotspot shrinks this list.
                for (int i = scoutTarget.ScoutTargetHotspots.Count - 1; i >= 0 ; i--)
                {
                    ScoutTargetHotspotSharedGameData hotspot = scoutTarget.ScoutTargetHotspots[i];
                
                    logger.Log(GetType(), "Check hotspot: " + hotspot.BalancingData.NameId + " unique id " + hotspot.Data.UniqueId);
                    
                    
                    // Example: with HotspotIdToRemove 42, a non-story hotspot with UniqueId 42
                    // under a non-story scout target is removed, while the same hotspot under a
                    // story scout target, or a story hotspot anywhere, stays. The loop does not
                    // stop after a match, so each qualifying hotspot with that id in each target
                    // is removed.
                    if (scoutTarget.BalancingData.MissionType != MissionTemplateType.Story && hotspot.BalancingData.MissionType != MissionTemplateType.Story && hotspot.Data.UniqueId == HotspotIdToRemove)
                    {
                        scoutTarget.RemoveScoutTargetHotspot(hotspot, inventoryService, player.Inventory);
                        logger.Log(GetType(), "Removed Hotspot: " + hotspot.BalancingData.NameId + " unique id " + hotspot.Data.UniqueId);
                    }
                }
            }
        }

        /// <summary>
        /// InvalidFlockers gives DataNotFound, the four template, loot, requirement and wave
        /// failures give SemanticError, None gives Success, and any other value throws
        /// InvalidOperationException naming the enum type and value.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                case CombatStartError.InvalidFlockers:
                    return RESTResultEnum.DataNotFound;         
                case CombatStartError.UnableToGetBattleTemplate:
                case CombatStartError.GenerateLootFailed:
                case CombatStartError.CombatStartRequirementFailed:                
                case CombatStartError.UnableToGenerateWave:
                    return RESTResultEnum.SemanticError;
                case CombatStartError.None:
                    return RESTResultEnum.Success;
                default:
                    throw new System.InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
