using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    ///<summary>
    /// The player as client and server rules see them: the saved PlayerSharedDataObject and the
    /// game data wrapped around its parts (inventory, quest log, payment history, social
    /// environment, scout targets, adventures). The Set* methods also put the part's data into
    /// Data, so Data stays what is saved and sent.
    ///</summary>
    public class PlayerSharedGameData
    {
        private const string PlayerRankItem = "item_levelable_player_rank";
        private const string PlayerProgressItem = "item_levelable_player_progress";

        private FriendSharedGameData m_playerAsFriendData;

        public PlayerSharedDataObject Data { get; private set; }
        public InventorySharedGameData Inventory { get; private set; }
        public QuestLogSharedGameData QuestLog { get; private set; }
        public PaymentHistorySharedGameData PaymentHistory { get; private set; }
        public SocialEnvironmentSharedGameData SocialEnvironment { get; private set; }

        public List<ScoutTargetSharedGameData> ScoutTargets { get; private set; }
        public List<AdventureMissionSharedGameData> Adventures { get; private set; }

        /// <summary>Zone the player was last placed in (SetCurrentZoneAndRegion).</summary>
        public int CurrentZoneIndex { get; private set; }

        /// <summary>Index of the region that holds CurrentZoneIndex.</summary>
        public int RegionIndex { get; private set; }

        /// <summary>How many sessions the player has started; the client counts them.</summary>
        public int SessionCount { get; set; }

        /// <summary>
        /// Values the client collects while offline (e.g. during a combat) and the
        /// OfflineRequirement requirement checks, by name.
        /// </summary>
        public Dictionary<string, int> OfflineRequirements { get; private set; }

        private readonly Dictionary<DialogTrigger, List<string>> m_dialogRegistry = new Dictionary<DialogTrigger, List<string>>();

        /// <summary>
        /// Dialogs waiting to be shown, per trigger, in the order they were registered
        /// (RegisterDialog); SpawnNextDialog takes them out one at a time. A trigger whose list
        /// is empty has nothing left to show.
        /// </summary>
        public Dictionary<DialogTrigger, List<string>> DialogRegistry
        {
            get { return m_dialogRegistry; }
        }

        /// <summary>
        /// The flocker the dialog being shown presents (presenter "cached_flocker"); the client
        /// sets it before such a dialog and clears it afterwards.
        /// </summary>
        public FlockerSharedGameData CachedDialogFlocker { get; set; }

        /// <summary>
        /// Queues a dialog behind those already waiting for the trigger; an empty id is ignored.
        /// </summary>
        public void RegisterDialog(DialogTrigger trigger, string dialogId)
        {
            if (string.IsNullOrEmpty(dialogId))
            {
                return;
            }
            List<string> queued;
            if (!m_dialogRegistry.TryGetValue(trigger, out queued))
            {
                queued = new List<string>();
                m_dialogRegistry.Add(trigger, queued);
            }
            queued.Add(dialogId);
        }

        /// <summary>
        /// Takes the oldest dialog waiting for the trigger out of the queue and returns it, or null
        /// when none is waiting.
        /// </summary>
        public string SpawnNextDialog(DialogTrigger trigger)
        {
            List<string> queued;
            if (!m_dialogRegistry.TryGetValue(trigger, out queued) || queued.Count == 0)
            {
                return null;
            }
            string next = queued[0];
            queued.RemoveAt(0);
            return next;
        }

        public PlayerSharedGameData()
        {
            ScoutTargets = new List<ScoutTargetSharedGameData>();
            Adventures = new List<AdventureMissionSharedGameData>();
            OfflineRequirements = new Dictionary<string, int>();
        }

        public PlayerSharedGameData SetInstancedData(PlayerSharedDataObject instance)
        {
            Data = instance;
            return this;
        }

        public PlayerSharedGameData SetInventory(InventorySharedGameData inventory)
        {
            Inventory = inventory;
            Data.Inventory = inventory.Data;
            return this;
        }

        public PlayerSharedGameData SetQuestLog(QuestLogSharedGameData questLog)
        {
            QuestLog = questLog;
            Data.QuestLog = questLog.Data;
            return this;
        }

        public PlayerSharedGameData SetPaymentHistory(PaymentHistorySharedGameData paymentHistory)
        {
            PaymentHistory = paymentHistory;
            Data.PaymentHistory = paymentHistory.Data;
            return this;
        }

        public PlayerSharedGameData SetSocialEnvironment(SocialEnvironmentSharedGameData socialEnvironment)
        {
            SocialEnvironment = socialEnvironment;
            Data.SocialEnvironment = socialEnvironment.Data;
            return this;
        }

        /// <summary>
        /// Unique ids of the flockers in the player's team, in slot order.
        /// </summary>
        public List<int> SelectedFlockerList
        {
            get { return Data.SelectedFlockers; }
            set { Data.SelectedFlockers = value; }
        }

        #region Scout targets

        /// <summary>
        /// Wraps every scout target of Data, with its hotspots, replacing ScoutTargets.
        /// </summary>
        public PlayerSharedGameData SetScoutTargetsFromInstancedData(IBalancingDataProvider<ScoutTargetBalancingData> scoutTargetBalancingDataProvider, IBalancingDataProvider<ScoutTargetHotspotBalancingData> scoutTargetHotspotBalancingDataProvider)
        {
            if (Data.ScoutTargetDataObjectList == null)
            {
                Data.ScoutTargetDataObjectList = new List<ScoutTargetSharedDataObject>();
            }
            ScoutTargets = new List<ScoutTargetSharedGameData>();
            foreach (ScoutTargetSharedDataObject scoutTarget in Data.ScoutTargetDataObjectList)
            {
                ScoutTargets.Add(new ScoutTargetSharedGameData(scoutTarget, scoutTargetBalancingDataProvider)
                    .SetHotspotsFromInstancedData(scoutTargetHotspotBalancingDataProvider));
            }
            return this;
        }

        /// <summary>
        /// Adds the scout target, replacing one with the same UniqueId.
        /// </summary>
        public void AddScoutTarget(ScoutTargetSharedGameData scoutTarget)
        {
            RemoveScoutTarget(scoutTarget);
            if (Data.ScoutTargetDataObjectList == null)
            {
                Data.ScoutTargetDataObjectList = new List<ScoutTargetSharedDataObject>();
            }
            ScoutTargets.Add(scoutTarget);
            Data.ScoutTargetDataObjectList.Add(scoutTarget.Data);
        }

        /// <summary>
        /// Removes the scout target with the same UniqueId, from ScoutTargets and from Data.
        /// </summary>
        public void RemoveScoutTarget(ScoutTargetSharedGameData scoutTarget)
        {
            int uniqueId = scoutTarget.Data.UniqueId;
            ScoutTargets.RemoveAll(s => s.Data.UniqueId == uniqueId);
            if (Data.ScoutTargetDataObjectList != null)
            {
                Data.ScoutTargetDataObjectList.RemoveAll(s => s.UniqueId == uniqueId);
            }
        }

        public ScoutTargetSharedGameData GetScoutTargetByUniqueId(int uniqueId)
        {
            return ScoutTargets.Find(s => s.Data.UniqueId == uniqueId);
        }

        #endregion

        /// <summary>
        /// Wraps every running adventure of Data, replacing Adventures; adventures whose balancing
        /// is unknown are logged and left out.
        /// </summary>
        public PlayerSharedGameData SetAdventuresFromInstancedData(IBalancingDataProvider<AdventureMissionBalancingData> adventureMissionBalancingDataProvider, ILogger logger)
        {
            if (Data.Adventures == null)
            {
                Data.Adventures = new List<AdventureMissionSharedDataObject>();
            }
            Adventures = new List<AdventureMissionSharedGameData>();
            foreach (AdventureMissionSharedDataObject adventure in Data.Adventures)
            {
                AdventureMissionBalancingData balancing;
                if (!adventureMissionBalancingDataProvider.TryGetBalancingData(adventure.NameId, out balancing))
                {
                    logger.Error(GetType(), "No balancing for adventure " + adventure.NameId);
                    continue;
                }
                Adventures.Add(new AdventureMissionSharedGameData(adventure, adventureMissionBalancingDataProvider));
            }
            return this;
        }

        /// <summary>
        /// Places the player in a zone; the region is the one whose ContainedZones holds it (0 when
        /// none does).
        /// </summary>
        public void SetCurrentZoneAndRegion(int zoneIndex, IBalancingDataProvider<RegionBalancingData> regionBalancingDataProvider)
        {
            CurrentZoneIndex = zoneIndex;
            RegionIndex = 0;
            foreach (RegionBalancingData region in regionBalancingDataProvider.GetBalancingDataList())
            {
                if (region.ContainedZones != null && region.ContainedZones.Contains(zoneIndex))
                {
                    RegionIndex = region.RegionIndex;
                    break;
                }
            }
        }

        /// <summary>
        /// The player's rank: the level of the rank item (0 without it).
        /// </summary>
        public int GetLevel(IInventoryService inventoryService)
        {
            return GetItemLevel(inventoryService, PlayerRankItem);
        }

        /// <summary>
        /// The player's story progression: the level of the progress item (0 without it).
        /// </summary>
        public int GetProgressionLevel(IInventoryService inventoryService)
        {
            return GetItemLevel(inventoryService, PlayerProgressItem);
        }

        private int GetItemLevel(IInventoryService inventoryService, string itemName)
        {
            IInventoryItemSharedGameData item;
            if (Inventory == null || !inventoryService.TryGetItemGameData(Inventory, itemName, out item))
            {
                return 0;
            }
            return item.ItemData.Level;
        }

        /// <summary>
        /// The summed power of the flockers in the team; ids the inventory lacks count nothing.
        /// </summary>
        public int GetTeamPower(IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, GlobalGamePlayValues globalGamePlayValues)
        {
            float teamPower = 0;
            if (SelectedFlockerList == null)
            {
                return 0;
            }
            foreach (int uniqueId in SelectedFlockerList)
            {
                FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(Inventory, uniqueId);
                if (flocker != null)
                {
                    teamPower += flocker.GetFlockerPowerValue(combatValueProgressionBalancingDataProvider, globalGamePlayValues);
                }
            }
            return (int)teamPower;
        }

        /// <summary>
        /// The flocker whose evolution is running (Data.CurrentEvolutionProgressFlockerId), or null.
        /// </summary>
        public FlockerSharedGameData GetFlockerInEvolutionProgress()
        {
            return FlockerSharedGameData.GetFlockerByUniqueId(Inventory, Data.CurrentEvolutionProgressFlockerId);
        }

        public bool IsFlockerInEvolution(FlockerSharedGameData flocker)
        {
            return flocker != null && Data.CurrentEvolutionProgressFlockerId != 0 && flocker.Data.UniqueId == Data.CurrentEvolutionProgressFlockerId;
        }

        /// <summary>
        /// An evolution runs while a flocker id is stored for it (Data.CurrentEvolutionProgressFlockerId).
        /// </summary>
        public bool IsEvolutionInProgress()
        {
            return Data.CurrentEvolutionProgressFlockerId != 0;
        }

        /// <summary>
        /// Leader skills work once the skill lock item ("item_unlock_lock_skills") is gone, the same
        /// lock that holds back the combat skills.
        /// </summary>
        public bool IsLeaderSkillUnlocked(IInventoryService inventoryService)
        {
            return inventoryService.GetItemValue(Inventory, "item_unlock_lock_skills") <= 0;
        }

        /// <summary>
        /// The hard currency price of finishing the running evolution at once ("evolution_instant_cost",
        /// 0 when not set).
        /// </summary>
        public Requirement GetFlockerInstantEvolveCost(GlobalGamePlayValues globalGamePlayValues, PlayerSharedGameData player)
        {
            int cost;
            globalGamePlayValues.TryGetInt("evolution_instant_cost", out cost);
            return new Requirement { RequirementType = RequirementType.PayItem, NameId = "item_currency_hard", Value = cost };
        }

        /// <summary>
        /// What evolving the flocker of a started evolution quest needs without paying: the quest
        /// (Data.CurrentEvolutionProgressQuestId) gone from the log, as claiming it removes it.
        /// </summary>
        public Requirement GetFlockerEvolveUnlockedRequirement(GlobalGamePlayValues globalGamePlayValues)
        {
            return new Requirement { RequirementType = RequirementType.NotHaveQuest, NameId = Data.CurrentEvolutionProgressQuestId };
        }

        /// <summary>
        /// The factor on the experience a fusion gives: 1, plus the percent of every unlocked
        /// FlockerXpBonus perk ("bonusAdditive", each listed in appliedPerks), times 1 + "ShinyMultiplierExp"
        /// for a shiny-experience source and 1 + "SameBirdTypeMultiplierExp" for a source of the target's bird type.
        /// </summary>
        public float GetFlockerXpModifier(IRequirementService requirementService, IBalancingDataProvider<PerkBalancingData> perkBalancingDataProvider, ref List<AppliedPerkInfo> appliedPerks, GlobalGamePlayValues globalGamePlayValues, bool isShinyExp, bool isSameBirdType)
        {
            float modifier = 1f;
            foreach (PerkBalancingData perk in perkBalancingDataProvider.GetBalancingDataList())
            {
                string bonusText;
                int bonus;
                if (perk.PerkType != PerkType.FlockerXpBonus || perk.PerkParameters == null || !perk.PerkParameters.TryGetValue("bonusAdditive", out bonusText) || !int.TryParse(bonusText, out bonus))
                {
                    continue;
                }
                if (!requirementService.CheckGenericRequirements(this, perk.UnlockRequirements))
                {
                    continue;
                }
                modifier += bonus / 100f;
                appliedPerks.Add(new AppliedPerkInfo { NameId = perk.NameId, Value = bonus });
            }

            float multiplier;
            if (isShinyExp && globalGamePlayValues.TryGetFloat("ShinyMultiplierExp", out multiplier))
            {
                modifier *= 1f + multiplier;
            }
            if (isSameBirdType && globalGamePlayValues.TryGetFloat("SameBirdTypeMultiplierExp", out multiplier))
            {
                modifier *= 1f + multiplier;
            }
            return modifier;
        }

        /// <summary>
        /// How many flockers the team may hold: the value of "item_unlock_flocker_slots".
        /// </summary>
        public int GetUnlockedFlockerSlots(IInventoryService inventoryService)
        {
            return inventoryService.GetItemValue(Inventory, "item_unlock_flocker_slots");
        }

        public bool IsClanFeatureUnlocked(IInventoryService inventoryService)
        {
            return inventoryService.GetItemValue(Inventory, "item_unlock_clans") > 0;
        }

        /// <summary>
        /// The age the player must have stated to use the clan features.
        /// </summary>
        public const int AgeGateMinimumAge = 13;

        /// <summary>
        /// Passes once the stated age reaches AgeGateMinimumAge (a HasPlayerAge requirement).
        /// </summary>
        public bool CanPassAgeGate(IRequirementService requirementService)
        {
            return requirementService.CheckGenericRequirements(this, new List<Requirement> { new Requirement { RequirementType = RequirementType.HasPlayerAge, Value = AgeGateMinimumAge } });
        }

        /// <summary>
        /// The player has stated an age; 0 means the question was never answered.
        /// </summary>
        public bool IsAgeGateCheckAlreadyDone()
        {
            return Data.PlayerInputAge > 0;
        }

        /// <summary>
        /// The daily bonus can be claimed while no claim timer runs.
        /// </summary>
        public bool IsDailyLoginBonusClaimable(IInventoryService inventoryService)
        {
            TimerSharedGameData claimTimer;
            return !inventoryService.TryGetTimerGameData(Inventory, "timer_dailylogin_claim_counter", "", out claimTimer) || claimTimer.IsFinished(Inventory);
        }

        /// <summary>
        /// A missed day can be claimed with an ad while the calendar has days left and no ad claim
        /// timer runs.
        /// </summary>
        public bool IsDailyLoginBonusClaimableWithAd(IInventoryService inventoryService, DailyLoginSharedDataObject calendar)
        {
            if (calendar == null || calendar.DailyLoot == null || calendar.Progression >= calendar.DailyLoot.Count)
            {
                return false;
            }
            TimerSharedGameData adTimer;
            return !inventoryService.TryGetTimerGameData(Inventory, "timer_dailylogin_claim_videoad_counter", "", out adTimer) || adTimer.IsFinished(Inventory);
        }

        /// <summary>
        /// The price of reviving the team ("revive_cost"); empty when not set.
        /// </summary>
        public List<Requirement> GetReviveRequirements(IInventoryService inventoryService, GlobalGamePlayValues globalGamePlayValues)
        {
            List<Requirement> requirements;
            return globalGamePlayValues.TryGetRequirements("revive_cost", out requirements) ? requirements : new List<Requirement>();
        }

        /// <summary>
        /// The price of a new set of arena opponents ("arena_change_opponents_cost"); empty when
        /// not set, which makes the change free.
        /// </summary>
        public List<Requirement> GetArenaChangeOpponentRequirements(IInventoryService inventoryService, GlobalGamePlayValues globalGamePlayValues, ILogger logger = null)
        {
            List<Requirement> requirements;
            return globalGamePlayValues.TryGetRequirements("arena_change_opponents_cost", out requirements) ? requirements : new List<Requirement>();
        }

        /// <summary>
        /// The highest zone index any region contains.
        /// </summary>
        public int GetMaximumUnlockedZoneIndex(IInventoryService inventoryService, IBalancingDataProvider<RegionBalancingData> regionBalancingDataProvider)
        {
            int maxZoneIndex = 0;
            foreach (RegionBalancingData region in regionBalancingDataProvider.GetBalancingDataList())
            {
                if (region.ContainedZones != null)
                {
                    foreach (int zoneIndex in region.ContainedZones)
                    {
                        maxZoneIndex = Math.Max(maxZoneIndex, zoneIndex);
                    }
                }
            }
            return maxZoneIndex;
        }

        /// <summary>
        /// The timer that runs the adventure: one of its duration timers, keyed by the adventure's
        /// unique id; null when none runs.
        /// </summary>
        public TimerSharedGameData GetRunningAdventureTimer(AdventureMissionSharedGameData adventure, IInventoryService inventoryService)
        {
            if (adventure.BalancingData == null || adventure.BalancingData.Durations == null)
            {
                return null;
            }
            foreach (string timerName in adventure.BalancingData.Durations)
            {
                TimerSharedGameData timer;
                if (inventoryService.TryGetTimerGameData(Inventory, timerName, adventure.Data.UniqueId.ToString(), out timer))
                {
                    return timer;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the actions while the three change objects record what they change in the
        /// inventory, the quest log and the social environment; returns the actions' result.
        /// </summary>
        public bool ObservePlayerChanges(InventoryChangesSharedDataObject inventoryChanges, QuestChangesSharedDataObject questChanges, SocialChangesSharedDataObject socialChanges, Func<bool> playerModifyingActions, ILogger logger)
        {
            return inventoryChanges.ObserveInventoryChanges(
                () => questChanges.ObserveQuestChanges(
                    () => socialChanges.ObserveSocialChanges(playerModifyingActions, SocialEnvironment, logger),
                    QuestLog, logger),
                Inventory, logger);
        }

        /// <summary>
        /// Starts the session's offline values empty.
        /// </summary>
        public PlayerSharedGameData SetOfflineRequirements()
        {
            OfflineRequirements = new Dictionary<string, int>();
            return this;
        }

        public void ResetAllOfflineRequirements()
        {
            OfflineRequirements.Clear();
        }

        /// <summary>
        /// Sets the value an OfflineRequirement check reads under this name.
        /// </summary>
        public void AddOfflineRequirement(string name, int value)
        {
            OfflineRequirements[name] = value;
        }

        #region Public view

        /// <summary>
        /// What other players see of this player, built from the current data.
        /// </summary>
        public PublicPlayerSharedDataObject PublicPlayer
        {
            get
            {
                return new PublicPlayerSharedDataObject
                {
                    SocialId = SocialEnvironment.Data.SocialId,
                    SocialPlayerName = SocialEnvironment.Data.SocialPlayerName,
                    ExternalSocialId = SocialEnvironment.Data.ExternalSocialId,
                    InternalAvatarName = SocialEnvironment.Data.InternalAvatarName,
                    SelectedAvatarFrame = SocialEnvironment.Data.SelectedAvatarFrame,
                    ClanID = SocialEnvironment.Data.CurrentClanId,
                    Banner = SocialEnvironment.Data.Banner,
                    CountryFlagAssetId = Data.CountryFlagAssetId,
                    LastProfilesaveTime = Data.LastProfilesaveTime,
                    SelectedFlockers = Data.SelectedFlockers,
                    PublicInventory = Data.Inventory
                };
            }
        }

        /// <summary>
        /// This player shown as a friend (e.g. in avatar displays). Built once from PublicPlayer
        /// and the inventory, and kept until ResetFriendData.
        /// </summary>
        public FriendSharedGameData PlayerAsFriendData
        {
            get
            {
                if (m_playerAsFriendData == null)
                {
                    m_playerAsFriendData = new FriendSharedGameData(PublicPlayer).SetInventory(Inventory);
                }
                return m_playerAsFriendData;
            }
        }

        /// <summary>
        /// Drops the kept PlayerAsFriendData, so it is built again from the current data.
        /// </summary>
        public void ResetFriendData()
        {
            m_playerAsFriendData = null;
        }

        #endregion
    }
}
