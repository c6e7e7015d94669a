using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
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

        public void ResetAllOfflineRequirements()
        {
            OfflineRequirements.Clear();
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
