/*
 * Builds, loads and edits player state on the server: brand-new players, fallback opponents,
 * players reloaded from stored data, and requests that change names, avatars, social ids, team
 * selection and age or fetch the server time. Every balancing provider is fetched once in the
 * constructor, and the conditional inventories triggered for existing players are picked out there
 * for UpdateAndRepairExistingPlayer. The creation paths assemble a player from the same parts
 * (inventory, quest log, payment history, social environment, scout targets and adventures). The
 * brand-new and fallback paths then grant starting loot and pick up to five flockers as the
 * default team. Request handlers mostly act on context.Player, reach inventory, quest and
 * requirement logic through the ServerLogic instance, and answer through a callback.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using System.Linq;
using Chimera.Library.Components.DotNet.Interfaces;

namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// Server logic for player related logic
    /// </summary>
    public class ServerLogicPlayer
    {
        /// <summary>
        /// the server
        /// </summary>
        private ServerLogic m_serverLogic;

        /// <summary>
        /// Randomise
        /// </summary>
        private readonly Random m_random;

        /// <summary>
        /// The inventory system for inventory interactions
        /// </summary>
        private readonly IInventoryService m_inventoryService;

        /// <summary>
        /// The loot table service
        /// </summary>
        private ILootService m_lootService;

        /// <summary>
        /// internal timing
        /// </summary>
        private ITimingService m_timingService;

        /// <summary>
        /// gameplay globals
        /// </summary>
        private GlobalGamePlayValues m_globalGamePlayValues;

        /// <summary>
        /// inventory balancing
        /// </summary>
        private IBalancingDataProvider<InventoryBalancingData> m_inventoryProvider;

        /// <summary>
        /// inventory item balancing
        /// </summary>
        private IBalancingDataProvider<IInventoryItemBalancingData> m_inventoryItemProvider;

        /// <summary>
        /// basic item balancing
        /// </summary>
        private IBalancingDataProvider<BasicItemBalancingData> m_basicItemProvider;

        /// <summary>
        ///container item balancing
        ///          
        /// </summary>
        private IBalancingDataProvider<ContainerItemBalancingData> m_containerItemProvider;

        /// <summary>
        ///flocker item balancing
        ///
        /// </summary>
        IBalancingDataProvider<FlockerBalancingData> m_flockerProvider;

        /// <summary>
        /// flocker inventory item balancing
        /// </summary>
        private IBalancingDataProvider<FlockerPartItemBalancingData> m_flockerPartBalancing;

        /// <summary>
        /// balancing on quest (names only)
        /// </summary>
        private IBalancingDataProvider<QuestItemBalancingData> m_questItemProvider;

        /// <summary>
        /// balancing on the scoutbalancingtargethotspot
        /// </summary>
        private IBalancingDataProvider<ScoutTargetHotspotBalancingData> m_scoutTargetHotspotBalancingData;

        /// <summary>
        /// Scout balancing target
        /// </summary>
        private IBalancingDataProvider<ScoutTargetBalancingData> m_scoutTargetBalancing;

        /// <summary>
        /// questlog balancing
        /// </summary>
        private IBalancingDataProvider<QuestLogBalancingData> m_questLogProvider;

        /// <summary>
        /// quest balancing
        /// </summary>
        private IBalancingDataProvider<QuestBalancingData> m_questProvider;

        /// <summary>
        /// trigger balancing
        /// </summary>
        private IBalancingDataProvider<TaskBalancingData> m_questTriggerProvider;

        /// <summary>
        /// private adventure balancing
        /// </summary>
        private IBalancingDataProvider<AdventureMissionBalancingData> m_adventureMissionBalancingData;

        /// <summary>
        /// Provider for message balancing data
        /// </summary>
        private readonly IBalancingDataProvider<MailboxMessageBalancingData> m_messageBalancingDataProvider;

        /// <summary>
        /// social balancing data
        /// </summary>
        private readonly IBalancingDataProvider<SocialEnvironmentBalancingData> m_socialEnvironmentProvider;

        /// <summary>
        /// conditional drop balancing
        /// </summary>
        private readonly IBalancingDataProvider<ConditionalInventoryBalancingData> m_conditionalInventoryProvider;

        /// <summary>
        /// internal logger
        /// </summary>
        private readonly ILogger m_logger;

        /// <summary>
        /// requirement service
        /// </summary>
        private IRequirementService m_requirementService;

        /// <summary>
        /// Conditional inventory balancings whose trigger is StartWithExistingPlayer, collected
        /// once by the constructor so that UpdateAndRepairExistingPlayer can hand them to
        /// ApplyConditionalInventoryChanges without rescanning the provider on each call.
        /// </summary>
        private List<ConditionalInventoryBalancingData> m_startWithExistingPlayerConditionalInventoryBalancing = new List<ConditionalInventoryBalancingData>();

        /// <summary>
        /// Constructor that injects variables
        /// </summary>
        /// <param name="serverLogic"></param>
        /// <param name="random"></param>
        /// <param name="inventoryService"></param>
        /// <param name="lootService"></param>
        /// <param name="timingService"></param>
        /// <param name="requirementService"></param>
        /// <param name="globalGamePlayValues"></param>
        /// <param name="balancing"></param>
        /// <param name="logger"></param>
        public ServerLogicPlayer(ServerLogic serverLogic, Random random, IInventoryService inventoryService, ILootService lootService, ITimingService timingService, IRequirementService requirementService, GlobalGamePlayValues globalGamePlayValues, IBalancingDataService balancing, ILogger logger)
        {
            // The collaborators are stored as given, and each balancing provider below is looked
            // up once here and then reused by every method of this class.
            m_serverLogic = serverLogic;
            m_random = random;
            m_inventoryService = inventoryService;
            m_lootService = lootService;
            m_timingService = timingService;
            m_requirementService = requirementService;
            m_globalGamePlayValues = globalGamePlayValues;
            m_inventoryProvider = balancing.GetBalancingDataProvider<InventoryBalancingData>();
            m_inventoryItemProvider = balancing.GetBalancingDataProvider<IInventoryItemBalancingData>();
            m_basicItemProvider = balancing.GetBalancingDataProvider<BasicItemBalancingData>();
            m_containerItemProvider = balancing.GetBalancingDataProvider<ContainerItemBalancingData>();
            m_flockerProvider = balancing.GetBalancingDataProvider<FlockerBalancingData>();
            m_flockerPartBalancing = balancing.GetBalancingDataProvider<FlockerPartItemBalancingData>();
            m_questItemProvider = balancing.GetBalancingDataProvider<QuestItemBalancingData>();
            m_scoutTargetHotspotBalancingData = balancing.GetBalancingDataProvider<ScoutTargetHotspotBalancingData>();
            m_scoutTargetBalancing = balancing.GetBalancingDataProvider<ScoutTargetBalancingData>();
            m_questLogProvider = balancing.GetBalancingDataProvider<QuestLogBalancingData>();
            m_questProvider = balancing.GetBalancingDataProvider<QuestBalancingData>();
            m_questTriggerProvider = balancing.GetBalancingDataProvider<TaskBalancingData>();
            m_adventureMissionBalancingData = balancing.GetBalancingDataProvider<AdventureMissionBalancingData>();
            m_messageBalancingDataProvider = balancing.GetBalancingDataProvider<MailboxMessageBalancingData>();
            m_socialEnvironmentProvider = balancing.GetBalancingDataProvider<SocialEnvironmentBalancingData>();
            m_conditionalInventoryProvider = balancing.GetBalancingDataProvider<ConditionalInventoryBalancingData>();
            m_logger = logger;
            // Collect the conditional inventories applied to existing players at startup
            m_startWithExistingPlayerConditionalInventoryBalancing.Clear();
            foreach (ConditionalInventoryBalancingData condInventory in m_conditionalInventoryProvider.GetBalancingDataList())
            {
                // Entries with any other trigger are left out; if the provider has no matching
                // entries the collection stays empty, and UpdateAndRepairExistingPlayer then
                // passes an empty list.
                if (condInventory.Trigger == ConditionalLootTableDropTrigger.StartWithExistingPlayer)
                {
                    m_startWithExistingPlayerConditionalInventoryBalancing.Add(condInventory);
                }
            }
        }

        #region player lifecycle

        /// <summary>
        /// Create a new player
        /// </summary>
        /// <param name="context">the context of the current call</param>
        /// <param name="sharedAccountId">the id to bind the account to</param>
        /// <param name="timeZoneOffset">the timeZoneOffset</param>
        public void CreateNewPlayer(IServerContext context, string sharedAccountId, float timeZoneOffset, Action<PlayerSharedDataObject> callback)
        {
            string playerInventory;
            // The start inventory name comes from the global gameplay value under this key; when
            // the key is absent, the built-in default name is used instead.
            if (!m_globalGamePlayValues.TryGetString("start_inventory", out playerInventory))
            {
                playerInventory = "player_start_inventory";
            }
            // The inventory object is created from the balancing entry for that name and bound to
            // the inventory service before it is attached to the player.
            InventorySharedGameData inventoryFromBalancing = new InventorySharedGameData(playerInventory, m_inventoryProvider).SetInventoryService(m_inventoryService);

            PlayerSharedGameData playerGameData = new PlayerSharedGameData();
            // The instanced data starts with an empty inventory data object and the account id;
            // SetInventory below then attaches the balancing-built inventory.
            playerGameData.SetInstancedData(new PlayerSharedDataObject
            {
                Inventory = new InventorySharedDataObject(),
                SharedAccountId = sharedAccountId
            });

            // context.Player must be set before the quest, loot and reward calls below, because
            // they receive only the context and not the player object.
            context.Player = playerGameData;
            playerGameData.SetInventory(inventoryFromBalancing);
            // The time zone offset is written onto the inventory data before the timers are set
            // from that same data.
            inventoryFromBalancing.Data.TimeZoneOffset = timeZoneOffset;
            playerGameData.Inventory.SetTimersFromInstance(inventoryFromBalancing.Data, m_timingService);
            QuestLogSharedGameData questlog = new QuestLogSharedGameData("player_start_questlog", m_questLogProvider);
            // backup fill quest log
            questlog.FillQuestLog(questlog.Data, m_questProvider, m_questTriggerProvider);
            playerGameData.SetQuestLog(questlog);

            PaymentHistorySharedGameData paymentHistory = new PaymentHistorySharedGameData();
            playerGameData.SetPaymentHistory(paymentHistory);

            // Add achievement quests
            m_serverLogic.ServerLogicQuests.AddAchievementQuests(context, false); //#E-21601
            // Achievement quests are added with false here and with true in
            // UpdateAndRepairExistingPlayer; both run only after the quest log has been attached,
            // and quest spawning follows.
            m_serverLogic.ServerLogicQuests.SpawnQuests(context);

            SocialEnvironmentSharedGameData social = new SocialEnvironmentSharedGameData("player_start_socialenvironment", m_socialEnvironmentProvider);
            social.FillMessages(social.Data, m_messageBalancingDataProvider); // call to load via balancing
            playerGameData.SetSocialEnvironment(social);
            social.Data.SocialId = sharedAccountId; // our own id of course
            // The guest name uses a separate generator seeded from the current millisecond;
            // Next(1000, 9999) excludes the upper bound, so the suffix lies in 1000..9998, giving
            // names from Guest1000 to Guest9998.
            Random rn = new Random(DateTime.UtcNow.Millisecond);
            var numb = rn.Next(1000, 9999);
            social.Data.SocialPlayerName = "Guest" + numb; // default name
            // The avatar starts as the initial avatar asset named by the social environment
            // balancing.
            social.Data.InternalAvatarName = social.BalancingData.InitialAvatarAsset;
            // Starting loot is generated from the inventory balancing's default content at its
            // initializing level and rewarded with the player_creation reason; it runs before the
            // team selection below, so flockers granted here can be picked.
            m_serverLogic.ServerLogicInventory.RewardLoot(context, m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, inventoryFromBalancing.BalancingData.DefaultInventoryContent, inventoryFromBalancing.BalancingData.InitializingLevel, playerGameData), "player_creation");


            // Setup scout targets
            playerGameData.SetScoutTargetsFromInstancedData(m_scoutTargetBalancing, m_scoutTargetHotspotBalancingData);

            // Setup adventures
            playerGameData.SetAdventuresFromInstancedData(m_adventureMissionBalancingData, m_logger);

            // Select the first as defense
            if (playerGameData.SelectedFlockerList == null)
                playerGameData.SelectedFlockerList = new List<int>();

            // The default team takes the unique ids of the first flocker items in inventory order
            // and stops after five; with fewer flockers all of them are taken, and with none the
            // list stays empty. Each item is cast to FlockerSharedGameData and read without a null
            // check, so every entry here is expected to be of that type.
            var flockers = playerGameData.Inventory.Items[InventoryItemType.Flocker];
            var i = 0;
            foreach (var v in flockers)
            {
                var cast = v as FlockerSharedGameData;
                playerGameData.SelectedFlockerList.Add(cast.Data.UniqueId);
                i++;
                if (i >= 5)
                    break;
            }

            // The callback gets the underlying PlayerSharedDataObject, not the
            // PlayerSharedGameData wrapper that UpdateAndRepairExistingPlayer hands back.
            callback(playerGameData.Data);
        }

        /// <summary>
        /// Set selected flocker team 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="flockerList"></param>
        /// <param name="callback"></param>
        public void SetSelectedFlockerTeam(IServerContext context, List<int> flockerList, Action<GenericSharedDataObject> callback)
        {
            // The unlocked flocker slot count, worked out from the player's inventory by the
            // inventory service, is the upper bound for the team size.
            int unlocked = context.Player.GetUnlockedFlockerSlots(m_inventoryService); // should not go higher as what we have

            // only flockers that are part of the player's own inventory can be selected
            var ownedFlockers = flockerList.Where(id => FlockerSharedGameData.GetFlockerByUniqueId(context.Player.Inventory, id) != null).ToList();

            // Ids the player does not own are dropped first, keeping the client's order, and the
            // rest is cut to the unlocked slot count. Example: with 3 unlocked and a request of
            // [7, 99, 8, 9] where 99 is not owned, the team becomes [7, 8, 9]; with 2 unlocked it
            // becomes [7, 8]. A slot count of zero or less yields an empty team, and an id sent
            // twice passes the filter twice.
            var shortened = Math.Min(unlocked, ownedFlockers.Count);
            context.Player.SelectedFlockerList = ownedFlockers.Take(shortened).ToList();

            // The callback is optional here; a null callback skips the reply, but the team is
            // still replaced.
            if (callback != null)
            {
                callback(new GenericSharedDataObject());
            }
        }


        /// <summary>
        /// update and repair an existing player
        /// </summary>
        /// <param name="context">the context of the current call</param>
        /// <param name="timeZoneOffset">the timeZoneOffset</param>
        public void UpdateAndRepairExistingPlayer(IServerContext context, float timeZoneOffset, Action<PlayerSharedGameData> callback)
        {
            // Conditional inventory changes for existing players run first, before the tutorial
            // repair, the achievement quests and the team-slot check below.
            m_serverLogic.ServerLogicInventory.ApplyConditionalInventoryChanges(context, m_startWithExistingPlayerConditionalInventoryBalancing, m_requirementService, m_lootService, m_inventoryService);

            m_serverLogic.ServerLogicTutorial.FinishTutorialsNotResolvedCorrectlyWhileGameplay(context);

            // Add achievement quests
            m_serverLogic.ServerLogicQuests.AddAchievementQuests(context, true); //#E-21601

            // The scout target session slot state is reset on every call: the list of available
            // slots is emptied and the applied setup name is cleared.
            context.Player.Data.CurrentAvailableScoutTargetSessionSlots.Clear();
            context.Player.Data.AppliedSessionSlotSetup = string.Empty;

            // #E-48444 flockerslots to default
            RepairTeamSlotsAtStartup(context);

            // The callback receives the PlayerSharedGameData wrapper itself, with all repairs
            // above already applied.
            callback(context.Player);
        }


        /// <summary>
        /// Repair selecte team level at startup
        /// </summary>
        /// <param name="context"></param>
        private void RepairTeamSlotsAtStartup(IServerContext context)
        {
            // A player without a selected list is left untouched; this method never creates one.
            if (context.Player.SelectedFlockerList == null)
                return;

            int unlocked = context.Player.GetUnlockedFlockerSlots(m_inventoryService);// should not go higher as what we have

            // The team keeps its order and is cut to the unlocked slot count. Example: five
            // selected with three unlocked slots keeps the first three, while two selected with
            // four unlocked keeps both.
            var shortened = Math.Min(unlocked, context.Player.SelectedFlockerList.Count);
            context.Player.SelectedFlockerList = context.Player.SelectedFlockerList.Take(shortened).ToList();
        }


        /// <summary>
        /// Set a specific external social id
        /// </summary>
        /// <param name="context"></param>
        /// <param name="externalSocialId"></param>
        /// <param name="callback"></param>
        public void SetExternalSocialId(IServerContext context, string externalSocialId, Action<SetExternalSocialIdSharedDataObject> callback)
        {
            // The result echoes the requested id back to the caller.
            SetExternalSocialIdSharedDataObject serverResult = new SetExternalSocialIdSharedDataObject();
            serverResult.ExternalSocialId = externalSocialId;
            var inputPlayer = context.Player;

            // The id is written before and outside the observed block below, so only the quest
            // work runs inside it.
            inputPlayer.SocialEnvironment.Data.ExternalSocialId = externalSocialId;

            // ObservePlayerChanges gets the result's inventory, quest and social change
            // collections along with a delegate that does the quest work and returns true.
            inputPlayer.ObservePlayerChanges(serverResult.InventoryChanges, serverResult.QuestChanges, serverResult.SocialChanges, () =>
            {
                // A LoginOnExternalSocialService trigger with a fixed service name as its target
                // is registered on the quest log, and then the quest log status is rechecked.
                m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.LoginOnExternalSocialService, "facebook"));
                // Trigger a recheck of quest status
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

                return true;
            }, m_logger);

            callback(serverResult);
        }

        /// <summary>
        /// Fetches the current servert ime
        /// </summary>
        /// <param name="context"></param>
        /// <param name="callback"></param>
        public void FetchServerTime(IServerContext context, Action<FetchServerTimeSharedDataObject> callback)
        {
            FetchServerTimeSharedDataObject serverResult = new FetchServerTimeSharedDataObject();
            // The context is not read; the timestamp comes straight from the timing service.
            serverResult.CurrentTimeStamp = m_timingService.GetCurrentTimestamp();
            callback(serverResult);
        }

        /// <summary>
        /// Set player name
        /// </summary>
        /// <param name="context">server context</param>
        /// <param name="playerName">playerName</param>
        /// <param name="callback">callback</param>
        public void SetSocialPlayerName(IServerContext context, string playerName, Action<SetPlayerNameSharedDataObject> callback)
        {
            var result = new SetPlayerNameSharedDataObject();
            // Error starts as None and is replaced only on the two early exits below.
            result.Error = SetPlayerNameError.None;

            var inputPlayer = context.Player;
            bool useHardCurrency = false;

            // A rename token count of zero switches the request to paying with hard currency; any
            // positive count makes the rename free and consumes one token instead.
            if (m_inventoryService.GetItemValue(inputPlayer.Inventory, GlobalGamePlayValues.ITEM_RENAME_TOKEN) == 0)
            {
                // user has to consume HC
                useHardCurrency = true;
            }

            List<LootDropTable> drops = new List<LootDropTable>();
            if (useHardCurrency)
            {
                // Get cost        
                if (!m_globalGamePlayValues.TryGetLootTable(GlobalGamePlayValues.SERVER_PARAMETERS_RENAME_COST, out drops))
                {
                    // Without the rename cost loot table in the global values, the request ends
                    // here with MissingBalancing before any player data is changed.
                    result.Error = SetPlayerNameError.MissingBalancing;
                    callback(result);
                    return;
                }

                // check the hard currency consumption
                if (m_inventoryService.GetItemValue(inputPlayer.Inventory, drops[0].NameId) < drops[0].Amount)
                {
                    // Only the first entry of the cost table is checked here and charged later.
                    // Example: a cost of 50 against a balance of 30 ends with NotEnoughCurrency
                    // and nothing removed.
                    result.Error = SetPlayerNameError.NotEnoughCurrency;
                    callback(result);
                    return;
                }
            }

            // All changes happen inside the observed delegate; drops is captured from the outer
            // scope, so on the paid path it still holds the cost table read above.
            inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                if (!useHardCurrency)
                {
                    // remove the ticket.
                    m_serverLogic.ServerLogicInventory.RemoveItem(context, GlobalGamePlayValues.ITEM_RENAME_TOKEN, 1, "playerTriggeredRename");


                    // this is a free name change - set the daily change to true
                    if (m_inventoryService.GetItemValue(context.Player.Inventory, GlobalGamePlayValues.ITEM_DAILY_RENAME_AVAILABLE) == 0)
                    {
                        // The daily rename flag item is added only when the player holds none of
                        // it, so this path adds a single unit and never stacks it.
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1, GlobalGamePlayValues.ITEM_DAILY_RENAME_AVAILABLE, 1, "changedName");
                    }
                }
                else
                {
                    // remove the amount
                    m_serverLogic.ServerLogicInventory.RemoveItem(context, drops[0].NameId, drops[0].Amount, "playerTriggeredRename");
                }


                // set the new name.
                inputPlayer.SocialEnvironment.Data.SocialPlayerName = playerName;
                // The new name is copied into the result so the caller sees the stored value.
                result.PlayerName = playerName;

                // The ChangeName trigger carries the new name as its target value, and the quest
                // status is rechecked right after it.
                m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.ChangeName, playerName)); //#E-20898

                // Trigger a recheck of quest status
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

                return true;
            }, m_logger);

            // The callback runs after the observed delegate has finished, or never reaches this
            // line on an early exit, which replies on its own.
            callback(result);
        }

        #endregion

        #region helper functions
        /// <summary>
        /// Create a new game state event
        /// </summary>
        /// <param name="context">the context of the current call</param>
        public PlayerSharedGameData CreateNewPlayerGameData(IServerContext context, string sharedAccountId, float timezoneOffset, string playerSocialName = "", string defaultInventory = "player_start_inventory", string defaultQuestLog = "player_start_questlog", string playerStartSocialEnvironment = "player_start_socialenvironment")
        {
            // Unlike CreateNewPlayer, this path fills the inventory dictionary from its data right
            // after creation and takes the inventory, quest log and social environment names as
            // parameters, defaulting to the same start names.
            InventorySharedGameData inventoryGameData = new InventorySharedGameData(defaultInventory, m_inventoryProvider).SetInventoryService(m_inventoryService);
            inventoryGameData.FillDictionary(inventoryGameData.Data);
            inventoryGameData.Data.TimeZoneOffset = timezoneOffset;

            PlayerSharedGameData playerGameData = new PlayerSharedGameData();
            playerGameData.SetInstancedData(new PlayerSharedDataObject
            {
                Inventory = new InventorySharedDataObject(),
                SharedAccountId = sharedAccountId
            });

            // context.Player is set before the loot call below, which receives only the context.
            context.Player = playerGameData;

            playerGameData.SetInventory(inventoryGameData);

            playerGameData.Inventory.SetTimersFromInstance(inventoryGameData.Data, m_timingService);
            // The profile save time is stamped with the current server timestamp at creation.
            playerGameData.Data.LastProfilesaveTime = m_timingService.GetCurrentTimestamp();
            QuestLogSharedGameData questlog = new QuestLogSharedGameData(defaultQuestLog, m_questLogProvider);
            questlog.FillQuestLog(questlog.Data, m_questProvider, m_questTriggerProvider);
            playerGameData.SetQuestLog(questlog);

            PaymentHistorySharedGameData paymentHistory = new PaymentHistorySharedGameData();
            playerGameData.SetPaymentHistory(paymentHistory);


            SocialEnvironmentSharedGameData social = new SocialEnvironmentSharedGameData(playerStartSocialEnvironment, m_socialEnvironmentProvider);
            // The social environment is seeded entirely from balancing: ids and name come from the
            // initial friend fields rather than from sharedAccountId, and the country flag is
            // cleared.
            social.Data.SocialId = social.BalancingData.InitialFriendSocialId;
            social.Data.ExternalSocialId = social.BalancingData.InitialFriendExternalSocialId;
            social.Data.SocialPlayerName = social.BalancingData.InitialPlayerName;
            social.Data.CountyFlagAssetId = string.Empty;
            social.Data.InternalAvatarName = social.BalancingData.InitialAvatarAsset;
            social.FillMessages(social.Data, m_messageBalancingDataProvider); // call to load via balancing
            playerGameData.SetSocialEnvironment(social);

            // Setup scout targets
            playerGameData.SetScoutTargetsFromInstancedData(m_scoutTargetBalancing, m_scoutTargetHotspotBalancingData);

            // Setup adventures
            playerGameData.SetAdventuresFromInstancedData(m_adventureMissionBalancingData, m_logger);

            // Starting loot is granted after the scout targets and adventures are set up and
            // before the team is chosen, so flockers granted here can be selected.
            m_serverLogic.ServerLogicInventory.RewardLoot(context, m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, inventoryGameData.BalancingData.DefaultInventoryContent, inventoryGameData.BalancingData.InitializingLevel, playerGameData), "player_creation");

            // Select the first as defense
            playerGameData.SelectedFlockerList = new List<int>();
            // Same rule as CreateNewPlayer: up to the first five flocker items, in inventory
            // order, go onto a freshly created list.
            var flockers = playerGameData.Inventory.Items[InventoryItemType.Flocker];
            var i = 0;
            foreach (var v in flockers)
            {
                var cast = v as FlockerSharedGameData;
                playerGameData.SelectedFlockerList.Add(cast.Data.UniqueId);
                i++;
                if (i >= 5)
                    break;
            }

            // No achievement quests are added or spawned here; the assembled player is returned
            // and also stays in context.Player.
            return playerGameData;
        }


        /// <summary>
        /// Create a fallback player for an explicit player such as a boss
        /// </summary>
        /// <param name="inputPlayer"></param>
        /// <param name="socialId"></param>
        /// <returns></returns>
        public PlayerSharedGameData CreateFallbackPlayerForExplicitPlayer(PlayerSharedGameData inputPlayer, int progressLevelDifference, string socialId)
        {
            // lookup and use social environment balancing if possible
            var socialEnvironmentBalancings = m_socialEnvironmentProvider.GetBalancingDataList();

            // With no social environment balancing at all, null is returned and the caller has to
            // handle that.
            if (socialEnvironmentBalancings.Count == 0)
                return null; // no fallback possible

            // The balancing whose initial friend social id equals socialId is chosen; when none
            // matches, selectedSocialEnv is null and the player gets no social environment below.
            var selectedSocialEnv = socialEnvironmentBalancings.FirstOrDefault(s => s.InitialFriendSocialId == socialId);

            var hasStartupInventory = selectedSocialEnv != null && !string.IsNullOrEmpty(selectedSocialEnv.LinkedStartupInventory);

            // A matched environment with a linked startup inventory supplies its own inventory;
            // otherwise the base fallback inventory name is used and flockers are later cloned
            // from inputPlayer's team.
            string fallbackInventoryToUse = hasStartupInventory ? selectedSocialEnv.LinkedStartupInventory : "fallback_player_base_inventory";
            InventorySharedGameData inventoryGameData = new InventorySharedGameData(fallbackInventoryToUse, m_inventoryProvider).SetInventoryService(m_inventoryService);
            inventoryGameData.FillDictionary(inventoryGameData.Data);
            // The fallback player always uses a time zone offset of 0.
            inventoryGameData.Data.TimeZoneOffset = 0;

            PlayerSharedGameData playerGameData = new PlayerSharedGameData();
            playerGameData.SetInstancedData(new PlayerSharedDataObject
            {
                Inventory = new InventorySharedDataObject(),
                SharedAccountId = "fallback_player"
            });

            playerGameData.SetInventory(inventoryGameData);

            playerGameData.Inventory.SetTimersFromInstance(inventoryGameData.Data, m_timingService);
            playerGameData.Data.LastProfilesaveTime = m_timingService.GetCurrentTimestamp();

            QuestLogSharedGameData questlog = new QuestLogSharedGameData("player_start_questlog", m_questLogProvider);
            questlog.FillQuestLog(questlog.Data, m_questProvider, m_questTriggerProvider);
            playerGameData.SetQuestLog(questlog);

            PaymentHistorySharedGameData paymentHistory = new PaymentHistorySharedGameData();
            playerGameData.SetPaymentHistory(paymentHistory);
            // A ServerContextNullImpl carries this player through the loot and item calls, so no
            // caller context or its player is replaced.
            IServerContext serverContext = new ServerContextNullImpl();
            serverContext.Player = playerGameData;

            if (selectedSocialEnv != null)
            {
                SocialEnvironmentSharedGameData social = new SocialEnvironmentSharedGameData(selectedSocialEnv.NameId, m_socialEnvironmentProvider);
                social.Data.SocialId = social.BalancingData.InitialFriendSocialId;
                social.Data.ExternalSocialId = social.BalancingData.InitialFriendExternalSocialId;
                social.Data.SocialPlayerName = social.BalancingData.InitialPlayerName;
                // The country flag is the only social value copied from inputPlayer; everything
                // else comes from the matched balancing.
                social.Data.CountyFlagAssetId = inputPlayer.SocialEnvironment.Data.CountyFlagAssetId;
                social.Data.InternalAvatarName = social.BalancingData.InitialAvatarAsset;
                social.Data.Source = AvatarSource.Internal; // we do not mind changing the values as we work on a copy only
                social.FillMessages(social.Data, m_messageBalancingDataProvider); // call to load via balancing
                playerGameData.SetSocialEnvironment(social);
            }

            // Setup scout targets
            playerGameData.SetScoutTargetsFromInstancedData(m_scoutTargetBalancing, m_scoutTargetHotspotBalancingData);

            // Setup adventures
            playerGameData.SetAdventuresFromInstancedData(m_adventureMissionBalancingData, m_logger);

            // we start with some inventory - we can reliably use the one from the inventoryGameData
            m_serverLogic.ServerLogicInventory.RewardLoot(serverContext, m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(serverContext, inventoryGameData.BalancingData.DefaultInventoryContent, hasStartupInventory ? inventoryGameData.BalancingData.InitializingLevel : (inputPlayer.GetLevel(m_inventoryService) + progressLevelDifference), playerGameData), "player_creation");

            // The loot above used the balancing's initializing level when a startup inventory
            // exists, otherwise the input player's level plus progressLevelDifference. Example:
            // level 12 with a difference of -2 generates at level 10. Without a startup inventory,
            // the input player's team is mirrored next.
            if (!hasStartupInventory)
            {
                // now clone flockers
                foreach (var selectedFlockerId in inputPlayer.SelectedFlockerList)
                {
                    // Selected ids that no longer match a flocker in the input player's inventory
                    // are skipped.
                    var flocker = FlockerSharedGameData.GetFlockerByUniqueId(inputPlayer.Inventory, selectedFlockerId);
                    if (flocker == null)
                        continue;

                    // Candidates are all flocker balancings with the same evolution state and
                    // rarity stars as the input flocker; if none match, that team member is
                    // skipped.
                    var flockerBals = m_flockerProvider.GetBalancingDataList().Where(fl => fl.EvolutionState == flocker.BalancingData.EvolutionState && fl.RarityStars == flocker.BalancingData.RarityStars).ToList();

                    if (flockerBals.Count <= 0)
                        continue;

                    // Next(0, Count) picks an index from 0 to Count - 1, so any candidate can be
                    // chosen, including the original's own species.
                    var sFlocker = flockerBals[m_random.Next(0, flockerBals.Count)];

                    // The level is the original's level plus progressLevelDifference, capped at
                    // the flocker's max level and raised to at least 1. Examples: level 20 with
                    // difference 3 and max 22 gives 22; level 2 with difference -5 gives -3, then
                    // 1.
                    int levelRestriction = Math.Max(1, Math.Min(flocker.Level + progressLevelDifference, flocker.GetFlockerMaxLevel(m_globalGamePlayValues, null)));
                    // Each clone is added once through the null context, tagged with the
                    // FallbackPlayer equipment source and no extra properties.
                    m_serverLogic.ServerLogicInventory.AddItem(
                    serverContext,
                    levelRestriction, // game play values could restrict higher levels, but we ensure minimum a level 1
                    sFlocker.NameId,
                    1,
                    new Dictionary<string, string>(),
                    EquipmentSource.FallbackPlayer);
                }
            }

            // Select the first five as defense
            playerGameData.SelectedFlockerList = new List<int>();
            // Team selection looks at the first five flocker entries; a failed cast is skipped but
            // still counts toward the five, so the team can hold fewer than five.
            var flockers = playerGameData.Inventory.Items[InventoryItemType.Flocker];
            var i = 0;
            foreach (var v in flockers)
            {
                var cast = v as FlockerSharedGameData;
                if (cast != null)
                {
                    playerGameData.SelectedFlockerList.Add(cast.Data.UniqueId);
                }

                i++;
                if (i >= 5)
                    break;
            }

            // The fallback player is returned without being stored in any caller context.
            return playerGameData;
        }

        /// <summary>
        /// Create PLayerGameData from instance
        /// </summary>
        /// <param name="sharedDataObject"></param>
        /// <returns></returns>
        public PlayerSharedGameData CreatePlayerGameDataFromInstance(PlayerSharedDataObject sharedDataObject)
        {
            // Every section (inventory, quest log, payment history, social environment) is taken
            // from sharedDataObject, so nothing is granted, rewarded or selected here and no
            // context is touched.
            InventorySharedGameData inventoryGameData = new InventorySharedGameData(sharedDataObject.Inventory, m_inventoryProvider).SetInventoryService(m_inventoryService);
            inventoryGameData.FillDictionary(sharedDataObject.Inventory);

            PlayerSharedGameData playerGameData = new PlayerSharedGameData();
            playerGameData.SetInstancedData(sharedDataObject);

            playerGameData.SetInventory(inventoryGameData);

            playerGameData.Inventory.SetTimersFromInstance(inventoryGameData.Data, m_timingService);

            QuestLogSharedGameData questlog = new QuestLogSharedGameData(sharedDataObject.QuestLog, m_questLogProvider);
            questlog.FillQuestLog(questlog.Data, m_questProvider, m_questTriggerProvider);
            playerGameData.SetQuestLog(questlog);

            PaymentHistorySharedGameData paymentHistory = new PaymentHistorySharedGameData(sharedDataObject.PaymentHistory);
            playerGameData.SetPaymentHistory(paymentHistory);

            SocialEnvironmentSharedGameData social = new SocialEnvironmentSharedGameData(sharedDataObject.SocialEnvironment, m_socialEnvironmentProvider);
            social.FillMessages(social.Data, m_messageBalancingDataProvider); // call to load via balancing
            playerGameData.SetSocialEnvironment(social);

            // Setup scout targets
            playerGameData.SetScoutTargetsFromInstancedData(m_scoutTargetBalancing, m_scoutTargetHotspotBalancingData);

            // Setup adventures
            playerGameData.SetAdventuresFromInstancedData(m_adventureMissionBalancingData, m_logger);

            // The rebuilt player is returned as is; loot, quests and team selection are left
            // exactly as stored.
            return playerGameData;
        }

        /// <summary>
        /// Set the current avatar for our player
        /// </summary>
        /// <param name="context"></param>
        /// <param name="source"></param>
        /// <param name="internalAvatar"></param>
        /// <param name="externalAvatar"></param>
        /// <param name="frameSprite"></param>
        /// <param name="callback"></param>
        public void SetPlayerAvatar(IServerContext context, AvatarSource source, string internalAvatar, string externalAvatar, string frameSprite, Action<SetPlayerAvatarSharedDataObject> callback)
        {
            SetPlayerAvatarSharedDataObject serverResult = new SetPlayerAvatarSharedDataObject();
            // Error stays None on every path; this handler has no failure exit.
            serverResult.Error = GenericSharedError.None;
            var inputPlayer = context.Player;

            // Set selected frame
            inputPlayer.SocialEnvironment.Data.SelectedAvatarFrame = frameSprite;
            // The frame is written through the social environment wrapper and through the player
            // data's social environment object, and echoed in the result.
            inputPlayer.Data.SocialEnvironment.SelectedAvatarFrame = frameSprite;
            serverResult.SelectedFrameSprite = frameSprite;

            //Set the source
            if (source == AvatarSource.External)
            {
                // External avatar - we store this on our external social id and set the avatar source to that one
                inputPlayer.SocialEnvironment.Data.Source = AvatarSource.External;
                // The external avatar value is stored in ExternalSocialId, so choosing an external
                // avatar overwrites any id set by SetExternalSocialId.
                inputPlayer.SocialEnvironment.Data.ExternalSocialId = externalAvatar;
                serverResult.Source = AvatarSource.External;
                serverResult.ExternalSource = externalAvatar;
            }
            else
            {
                // Internal avatar
                inputPlayer.SocialEnvironment.Data.Source = AvatarSource.Internal;
                // Any source other than External is treated as internal.
                inputPlayer.SocialEnvironment.Data.InternalAvatarName = internalAvatar;
                serverResult.Source = AvatarSource.Internal;
                serverResult.InternalSource = internalAvatar;
            }

            // The frame and avatar were set before this observed block; inside it only the daily
            // edit flag and the quest trigger are handled.
            inputPlayer.ObservePlayerChanges(serverResult.InventoryChanges, serverResult.QuestChanges, serverResult.SocialChanges, () =>
            {
                // this is a free avatar change - set the daily change to true
                if (m_inventoryService.GetItemValue(context.Player.Inventory, "item_daily_edit_profile_picture") == 0)
                {
                    // The daily profile-picture flag is added as a single unit only when the
                    // player holds none, using the same reason string as the rename path.
                    m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_daily_edit_profile_picture", 1, "changedName");
                }

                // lets quest log know that we changed
                m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.EditProfilePicture, internalAvatar + "|" + externalAvatar));

                // The trigger registered above joins the internal and external names with a pipe,
                // such as a1|x9; unlike the rename and social id handlers, no quest status recheck
                // follows.
                return true;
            }, m_logger);

            // The callback always runs, after the observed delegate finishes.
            callback(serverResult);
        }

        /// <summary>
        /// Set the player age
        /// </summary>
        /// <param name="context"></param>
        /// <param name="age"></param>
        /// <param name="callback"></param>
        public void SetPlayerAge(IServerContext context, int age, Action<GenericSharedDataObject> callback)
        {
            // The age is stored exactly as received, and an empty result object is returned.
            context.Player.Data.PlayerInputAge = age;
            callback(new GenericSharedDataObject());
        }
        #endregion
    }
}
