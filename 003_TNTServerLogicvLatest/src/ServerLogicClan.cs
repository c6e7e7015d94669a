/*
 * Handles clan requests for the server: creating, editing, joining, leaving, kicking, role
 * changes, perk activation, and fetching or ranking clans. Most handlers check their preconditions
 * in a fixed order and stop at the first failure, setting an error on a fresh result object and
 * passing it to the callback. On success they change the clan data object the caller passed in and
 * the player's social data (CurrentClanId and Banner), then hand the result back. Item, timer and
 * quest side effects on the player mostly run inside lambdas given to ObservePlayerChanges along
 * with the result's change lists, and are delegated to ServerLogic's quest, inventory and shop
 * parts. Clan perks live on the clan as PerkItems and PerkTimers matched by index, and are copied
 * onto or stripped from the player's inventory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using System.Diagnostics.CodeAnalysis;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// Keeps no clan state between calls: every clan is passed in by the caller as
    /// ClanSharedGameData and changed in place, so saving it is left to whoever supplied it.
    /// </summary>
    public class ServerLogicClan
    {
        #region PRIVATE VARIABLES

        /// <summary>
        /// Gives access to the quest, inventory and shop logic that grants items, removes items,
        /// buys offers and fires quest triggers for the player in the request context.
        /// </summary>
        private ServerLogic m_serverLogic;
        private readonly IInventoryService m_inventoryService;
        private ILootService m_lootService;
        private ITimingService m_timingService;
        private readonly IShopService m_shopService;
        private IRequirementService m_requirementService;
        private GlobalGamePlayValues m_globalGamePlayValues;
        private IBalancingDataProvider<InventoryBalancingData> m_inventoryProvider;
        private IBalancingDataProvider<IInventoryItemBalancingData> m_inventoryItemProvider;
        private IBalancingDataProvider<BasicItemBalancingData> m_basicItemProvider;
        private IBalancingDataProvider<ContainerItemBalancingData> m_containerItemProvider;
        private IBalancingDataProvider<FlockerBalancingData> m_flockerProvider;
        private IBalancingDataProvider<FlockerPartItemBalancingData> m_flockerPartBalancing;
        private IBalancingDataProvider<QuestItemBalancingData> m_questItemProvider;
        private IBalancingDataProvider<QuestLogBalancingData> m_questLogProvider;
        private IBalancingDataProvider<QuestBalancingData> m_questProvider;
        private IBalancingDataProvider<TaskBalancingData> m_questTriggerProvider;
        private IBalancingDataProvider<MailboxMessageBalancingData> m_messageBalancingDataProvider;
        private IBalancingDataProvider<OfferBalancingData> m_offerBalancingDataProvider;
        private readonly IBalancingDataProvider<TimerBalancingData> m_timerBalancingDataProvider;
        private readonly IBalancingDataProvider<EventBalancingData> m_eventBalancingDataProvider;
        private readonly IBalancingDataProvider<EventSetupBalancingData> m_eventSetupBalancingDataProvider;

        private readonly ILogger m_logger;
        #endregion
        
        #region CONSTRUCTORS
        /// <summary>
        /// Stores the services and looks up each balancing provider once from the balancing
        /// service, so later calls reuse these provider references.
        /// </summary>
        public ServerLogicClan(ServerLogic serverLogic, IInventoryService inventoryService,
            ILootService lootService, ITimingService timingService,
            IShopService shopService, IRequirementService requirementService, 
            GlobalGamePlayValues globalGamePlayValues, IBalancingDataService balancing,
            ILogger logger)
        {
            m_serverLogic = serverLogic;
            m_inventoryService = inventoryService;
            m_lootService = lootService;
            m_timingService = timingService;
            m_shopService = shopService;
            m_requirementService = requirementService;
            m_globalGamePlayValues = globalGamePlayValues;
            m_inventoryProvider = balancing.GetBalancingDataProvider<InventoryBalancingData>();
            m_inventoryItemProvider = balancing.GetBalancingDataProvider<IInventoryItemBalancingData>();
            m_basicItemProvider = balancing.GetBalancingDataProvider<BasicItemBalancingData>();
            m_containerItemProvider = balancing.GetBalancingDataProvider<ContainerItemBalancingData>();
            m_flockerProvider = balancing.GetBalancingDataProvider<FlockerBalancingData>();
            m_flockerPartBalancing = balancing.GetBalancingDataProvider<FlockerPartItemBalancingData>();
            m_questItemProvider = balancing.GetBalancingDataProvider<QuestItemBalancingData>();
            m_offerBalancingDataProvider = balancing.GetBalancingDataProvider<OfferBalancingData>();
            m_questLogProvider = balancing.GetBalancingDataProvider<QuestLogBalancingData>();
            m_questProvider = balancing.GetBalancingDataProvider<QuestBalancingData>();
            m_questTriggerProvider = balancing.GetBalancingDataProvider<TaskBalancingData>();
            m_messageBalancingDataProvider = balancing.GetBalancingDataProvider<MailboxMessageBalancingData>();
            m_timerBalancingDataProvider = balancing.GetBalancingDataProvider<TimerBalancingData>();
            m_eventBalancingDataProvider = balancing.GetBalancingDataProvider<EventBalancingData>();
            m_eventSetupBalancingDataProvider = balancing.GetBalancingDataProvider<EventSetupBalancingData>();
            m_logger = logger;
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// The caller must work out whether the name is taken and pick the new clan's id
        /// (alreadyExists, nextUniqueId); this method only checks the flag and copies the id in.
        /// </summary>
        public void CreateNewClan(IServerContext context, string clanName, string clanDesc,
            ClanJoinType joinType, int joinLevelRequirement, bool alreadyExists,
            string nextUniqueId, ClanBanner banner, Action<CreateClanSharedDataObject> callback)
        {
            var result = new CreateClanSharedDataObject();
            // The checks run in order: duplicate name, then clan feature unlocked, then not
            // already in a clan. Only the first failure is reported, and nothing is changed before
            // a check fails.
            if (alreadyExists)
            {
                result.Error = CreateClanRequestError.SameNameExists;
                callback(result);
                return;
            }
            if (!context.Player.IsClanFeatureUnlocked(m_inventoryService))
            {
                result.Error = CreateClanRequestError.NotUnlockedClanCreation;
                callback(result);
                return;
            }
            if (context.Player.SocialEnvironment.IsInClan())
            {
                result.Error = CreateClanRequestError.AlreadyInClan;
                callback(result);
                return;
            }

            // The new clan object exists only in memory here; it reaches the caller only through
            // result.ClanData.
            var newClan = new ClanSharedDataObject();
            newClan.Banner = banner;
            newClan.UniqueId = nextUniqueId;
            
            // The creator is the only member and gets the Leader title, which LeaveClan and
            // ChangeClanMemberRole later treat as the top rank.
            newClan.ClanMembers = new List<ClanMember>
            {
                new ClanMember {SocialId = context.Player.SocialEnvironment.Data.SocialId, Title = ClanTitle.Leader},
            };
            // The creation time comes from the timing service, not the system clock, so it matches
            // the time base used for perk timers elsewhere.
            newClan.ClanCreationTimeStamp = m_timingService.GetCurrentTimestamp();
            newClan.JoinType = joinType;
            newClan.JoinLevel = joinLevelRequirement;
            newClan.Name = clanName;
            newClan.Description = clanDesc;
            newClan.Level = 1;
            // With one member the average level is just the creator's current level, for example
            // 12 for a level 12 creator.
            newClan.AverageLevel = context.Player.GetLevel(m_inventoryService);
            // The player's social data is pointed at the new clan and its banner right away, so
            // later IsInClan checks in this class see the player as a member.
            context.Player.SocialEnvironment.Data.CurrentClanId = newClan.UniqueId;
            context.Player.SocialEnvironment.Data.Banner = newClan.Banner;
            result.ClanData = newClan;
            // The quest triggers and the daily item grant run in the lambda given to
            // ObservePlayerChanges together with the result's change lists, rather than directly
            // on the player.
            context.Player.ObservePlayerChanges(result.InventoryChanges,
                result.QuestChanges, result.SocialChanges,
                () =>
                {
                    // Creating a clan fires both the JoinClan and the CreateClan triggers, so
                    // quests counting clan joins advance for the creator too.
                    m_serverLogic.ServerLogicQuests.RegisterServerTrigger(
                        context.Player.QuestLog, new QuestTriggerSetup(TargetType.JoinClan, string.Empty));
                    m_serverLogic.ServerLogicQuests.RegisterServerTrigger(
                        context.Player.QuestLog, new QuestTriggerSetup(TargetType.CreateClan, string.Empty));

                    //Join clan daily
                    if (m_inventoryService.GetItemValue(context.Player.Inventory, "item_daily_join_clan", "") 
                            == 0)
                    {
                        // The daily join item is granted only while the player holds none of it
                        // (value 0), so joining or creating again while it is held grants nothing
                        // more.
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_daily_join_clan", 1, "joinedclan",
                            EquipmentSource.NoValue, "");
                    }
                    m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                    return true;
                }, m_logger);
            // Called after ObservePlayerChanges has returned, so the lambda's work has already run
            // by the time the result goes out.
            callback(result);
        }
        
        /// <summary>
        /// Changes the passed clan's banner, join type, join level and description in place and
        /// returns the same data object as the result.
        /// </summary>
        public void EditClanData(IServerContext context, string newClanDesc, 
            ClanBanner newClanBanner, ClanJoinType newClanJoinType, int newClanJoinLevel,
            ClanSharedGameData currentClan, Action<EditClanSharedDataObject> callback)
        {
            var result = new EditClanSharedDataObject();
            // A null clan and a player whose social data says they are in no clan are both
            // reported as NoClan.
            if (currentClan == null || !context.Player.SocialEnvironment.IsInClan())
            {
                result.Error = EditClanRequestError.NoClan;
                callback(result);
                return;
            }
            
            if (!context.Player.IsClanFeatureUnlocked(m_inventoryService))
            {
                result.Error = EditClanRequestError.NotUnlockedClanCreation;
                callback(result);
                return;
            }

            // The join level must be at least 1; for example 0 or -3 is rejected with
            // InvalidLevelRange, and there is no upper limit check here.
            if (newClanJoinLevel < 1)
            {
                result.Error = EditClanRequestError.InvalidLevelRange;
                callback(result);
                return;
            }
            
            // Whether the requester's social id may edit is decided by the clan's
            // HasRoleForEditing; the new values are written only after this passes.
            if (!currentClan.HasRoleForEditing(context.Player.SocialEnvironment.Data.SocialId))
            {
                result.Error = EditClanRequestError.NotRoleToEdit;
                callback(result);
                return;
            }
            
            // All four fields are overwritten together; a caller that wants to keep a value must
            // send the current one back.
            currentClan.Data.Banner = newClanBanner;
            currentClan.Data.JoinType = newClanJoinType;
            currentClan.Data.JoinLevel = newClanJoinLevel;
            currentClan.Data.Description = newClanDesc;
            result.ClanData = currentClan.Data;
            callback(result);
        }
        
        /// <summary>
        /// Public entry for the clan event task update: it checks membership, then runs the private
        /// overload of the same name under ObservePlayerChanges so its quest and clan changes go
        /// into the result.
        /// </summary>
        public void UpdateClanEventTasks(IServerContext context, ClanSharedGameData currentClan, Action<FetchClanSharedDataObject> callback)
        {
            var result = new FetchClanSharedDataObject();
            result.Error = ClanRequestError.None;
            if (currentClan == null ||
                !context.Player.SocialEnvironment.IsInClan())
            {
                result.Error = ClanRequestError.NoClan;
                callback(result);
                return;
            }
            var inputPlayer = context.Player;
            result.ClanData = currentClan.Data;
            // Refreshes the quest log status after the event tasks are processed, so quests that
            // were reset or rewarded are taken into account.
            inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
                () =>
                {
                    UpdateClanEventTasks(context, currentClan, inputPlayer);
                    m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                    return true;
                }, m_logger);
            callback(result);
        }
        /// <summary>
        /// Sends the player's clan data back and brings the player's perk state into line with it:
        /// the scout bonus perk, the scout maximum, and the item and timer of each clan perk.
        /// </summary>
        public void FetchPlayerClanData(IServerContext context, ClanSharedGameData currentClan, Action<FetchClanSharedDataObject> callback)
        {
            var result = new FetchClanSharedDataObject();
            result.Error = ClanRequestError.None;
            // When the clan is missing or the player is not in one, the player's clan id and
            // banner are cleared, so stale membership data does not linger on the player.
            if (currentClan == null ||
                !context.Player.SocialEnvironment.IsInClan())
            {
                result.Error = ClanRequestError.NoClan;
                context.Player.SocialEnvironment.Data.CurrentClanId = "";
                context.Player.SocialEnvironment.Data.Banner = null;
                callback(result);
                return;
            }

            var inputPlayer = context.Player;
            // InitPerks must run before IsPerkActive or ApplyPerkChanges below, since both read
            // the clan's perk state that it sets up.
            currentClan.InitPerks(m_timingService, m_inventoryService);
            // The player's banner is copied from the clan each time, so banner edits made by clan
            // leaders reach members when they fetch.
            context.Player.SocialEnvironment.Data.Banner = currentClan.Data.Banner;
            result.ClanData = currentClan.Data;
            //Make sure MemberLevel is up to date
            currentClan.Data.ClanMemberLevels[context.Player.SocialEnvironment.Data.SocialId]
                = context.Player.GetLevel(m_inventoryService);
            
            // The perk handling below runs in the lambda given to ObservePlayerChanges with the
            // result's change lists.
            inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
                () =>
                {
                    // IsPerkActive sets reductionFraction through its out parameter; that value is
                    // cast to int and used as the duration of the extra scout timer.
                    float reductionFraction = 0f;
                    if (currentClan.IsPerkActive("timer_clan_perk_scout_bonus", out reductionFraction,
                        null, m_timingService, m_inventoryService))
                    {
                        TimerSharedGameData timerData = null;
                        bool rewarded = false;
                        // With no extra scout timer yet, one is started at the current time with
                        // the perk's duration and a scout is granted. An existing timer grants
                        // again only once it has finished, which limits the bonus scout to one per
                        // timer cycle.
                        if (!m_inventoryService.TryGetTimerGameData(inputPlayer.Inventory, 
                            "timer_perk_extra_scout", "", out timerData))
                        {
                            m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, "timer_perk_extra_scout",
                                m_timingService.GetCurrentTimestamp(), "");
                            m_inventoryService.UpdateTimerDuration(inputPlayer.Inventory, "timer_perk_extra_scout",
                                (int)reductionFraction, "");
                            rewarded = true;
                        }
                        else
                        {
                            if (timerData.IsFinished(inputPlayer.Inventory))
                            {
                                m_inventoryService.UpdateTimerDuration(inputPlayer.Inventory, "timer_perk_extra_scout",
                                    (int)reductionFraction, "");
                                rewarded = true;
                            }
                        }

                        // With the perk active the scout maximum is the base value plus one. The
                        // base comes from the global value ScoutAmountMaximumBase, or 3 when it is
                        // not set, which gives 4.
                        int max = 0;
                        if (!m_globalGamePlayValues.TryGetInt("ScoutAmountMaximumBase", out max))
                        {
                            max = 3;
                        }
                        ++max;
                        // The gap between the current maximum and the target is closed by adding
                        // or removing item_currency_scout_maximum. For example, current 3 and
                        // target 4 adds 1, while current 5 and target 4 removes 1.
                        int cur = m_inventoryService.GetItemMaximumAmount(context.Player.Inventory, "item_currency_scout");
                        if (cur < max)
                        {
                            m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_currency_scout_maximum",
                                max - cur, "clanbonusscout", EquipmentSource.NoValue, "");
                        }
                        else if(cur > max)
                        {
                            m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_currency_scout_maximum",
                                cur - max, "clanbonusscout", "");
                        }

                        // The bonus scout is added after the maximum has been raised, so the extra
                        // unit fits under the raised limit.
                        if (rewarded)
                        {
                            m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_currency_scout",
                                1, "clanbonusscout", EquipmentSource.NoValue, "");
                        }
                    }
                    else
                    {
                        // Without the perk the maximum goes back to the base value alone (3 by
                        // default), with the same add or remove step as in the active branch.
                        int max = 0;
                        int cur = m_inventoryService.GetItemMaximumAmount(context.Player.Inventory, "item_currency_scout");
                        if (!m_globalGamePlayValues.TryGetInt("ScoutAmountMaximumBase", out max))
                        {
                            max = 3;
                        }
                        if (cur < max)
                        {
                            m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_currency_scout_maximum",
                                max - cur, "clanbonusscout", EquipmentSource.NoValue, "");
                        }
                        else if (cur > max)
                        {
                            m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_currency_scout_maximum",
                                cur - max, "clanbonusscout", "");
                        }
                        // Scouts above the restored maximum are taken away. For example, holding 4
                        // scouts with a maximum of 3 removes 1, which undoes the bonus when the
                        // perk ends.
                        int scoutAmount = m_inventoryService.GetItemValue(inputPlayer.Inventory, "item_currency_scout", "");
                        if (scoutAmount > max)
                        {
                            m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_currency_scout",
                                scoutAmount - max, "clanbonusscout", "");
                        }
                    }

                    // Runs after the scout handling in both branches, so every clan perk's item
                    // and timer is also brought into line on each fetch.
                    ApplyPerkChanges(context, currentClan, inputPlayer);
                    m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

                    return true;
                }, m_logger);
            callback(result);
        }
        #endregion
        
        #region PRIVATE METHODS
        
        /// <summary>
        /// Scores the current clan event for this player. Each of the player's finished clan quests
        /// is rewarded and reset so it can be done again, and a task counts as one clan completion
        /// once enough distinct players have finished it.
        /// </summary>
        private void UpdateClanEventTasks(IServerContext context, ClanSharedGameData currentClan, 
            PlayerSharedGameData inputPlayer)
        {
            //Add the clan point score from the quests
            EventStateSetup setup = context.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(
                m_eventSetupBalancingDataProvider, m_eventBalancingDataProvider, m_inventoryService,
                context.Player.Inventory, m_timingService, m_logger, false);
            // Only events in the JoinedRunning or Teasing state that define at least one clan
            // quest are processed; anything else leaves the clan untouched.
            if ((setup.m_EventState == EventState.JoinedRunning
                || setup.m_EventState == EventState.Teasing)
                && setup.m_EventBalanicng.ClanQuests != null && setup.m_EventBalanicng.ClanQuests.Count > 0)
            {
                // The task table holds only the current event: when the event's id is missing,
                // every older entry is cleared and one fresh state with an empty resolver list is
                // created per clan quest id.
                if (!currentClan.Data.FinishedClanTask.ContainsKey(setup.m_EventSetup.NameId))
                {
                    //Initialize FinishedClanTask
                    currentClan.Data.FinishedClanTask.Clear();
                    currentClan.Data.FinishedClanTask.Add(setup.m_EventSetup.NameId, new List<ClanEventTaskState>());
                    foreach (var taskId in setup.m_EventBalanicng.ClanQuests.Keys)
                    {
                        currentClan.Data.FinishedClanTask[setup.m_EventSetup.NameId].Add(new ClanEventTaskState()
                        {
                            EventTaskId = taskId,
                            ResolvedPlayerIds = new List<string>()
                        });
                    }
                }

                //UPDATING CLAN EVENTS START HERE
                foreach (var clanEventTaskState in currentClan.Data.FinishedClanTask[setup.m_EventSetup.NameId])
                {
                    //Check if Task is done
                    var questGameData = context.Player.QuestLog.GetQuestGameDataByName(clanEventTaskState.EventTaskId);
                    // Lists the task resets to report to the quest log as changed tasks, one per
                    // task of the quest.
                    List<TaskSharedDataObject> listTasks = new List<TaskSharedDataObject>();
                    // Quests the player has not finished yet are skipped, so their progress
                    // carries over to the next call.
                    if (!questGameData.IsQuestFinished())
                        continue;

                    // The player is rewarded first, and only then is the quest set back to
                    // Accepted so it can be repeated.
                    m_serverLogic.ServerLogicQuests.ConfirmAndRewardQuest(context, questGameData);
                    questGameData.Data.Status = QuestStatusType.Accepted;

                    foreach (var questTrigger in questGameData.Tasks)
                    {
                        questTrigger.Data.Status = TaskDoneState.Progressing;
                        // The reported TriggersDone is the negative of the progress being thrown
                        // away; for example, 5 done triggers are reported as -5 and then set to 0.
                        listTasks.Add(new TaskSharedDataObject()
                        {
                            NameId = questTrigger.Data.NameId,
                            Status = questTrigger.Data.Status,
                            TriggersDone = -questTrigger.Data.TriggersDone
                        });
                        questTrigger.Data.TriggersDone = 0;
                    }

                    // Raising the change with Accepted and the reset task list lets observers see
                    // the quest reopen with zero progress.
                    context.Player.QuestLog.RaiseQuestChanged(QuestStatusType.Accepted, questGameData, listTasks);

                    //Mark this player as having completed the task
                    if (!clanEventTaskState.ResolvedPlayerIds.Contains(inputPlayer.SocialEnvironment.Data.SocialId))
                        clanEventTaskState.ResolvedPlayerIds.Add(inputPlayer.SocialEnvironment.Data.SocialId);

                    //Not every player completed it
                    if (clanEventTaskState.ResolvedPlayerIds.Count < setup.m_EventBalanicng.PlayersNeededForTaskCompletions)
                        continue;

                    //Every player finished the clan quest

                    //Update PastCompletionPlayerIds and CompletionCount
                    clanEventTaskState.PastCompletionPlayerIds[clanEventTaskState.CompletionCount] =
                        clanEventTaskState.ResolvedPlayerIds;
                    // Ids counted so far are stored under the completion number and a new empty
                    // list starts the next round. For example, with 3 players needed, the third
                    // distinct player's finish stores those 3 ids under key 0 and raises
                    // CompletionCount to 1.
                    clanEventTaskState.ResolvedPlayerIds = new List<string>();
                    ++clanEventTaskState.CompletionCount;

                    //Add points for done tasks
                    if (currentClan.Data.ClanEventPoints.ContainsKey(setup.m_EventSetup.NameId))
                    {
                        // Each completed round adds the quest's point value from ClanQuests to the
                        // clan's total for this event; for example, a quest worth 50 completed
                        // twice gives 100. The first completion creates the entry.
                        currentClan.Data.ClanEventPoints[setup.m_EventSetup.NameId] +=
                            setup.m_EventBalanicng.ClanQuests[clanEventTaskState.EventTaskId];
                    }
                    else
                    {
                        currentClan.Data.ClanEventPoints.Add(setup.m_EventSetup.NameId,
                            setup.m_EventBalanicng.ClanQuests[clanEventTaskState.EventTaskId]);
                    }
                }
                //UPDATING CLAN EVENTS END HERE
            }
        }
        private void SubmitClanScoreCallback(LeagueRequestError error, string errorText, long score)
        {
        }
        
        /// <summary>
        /// Mirrors the clan's perks onto this player. PerkItems and PerkTimers are read at the same
        /// index, so the two lists must stay in step.
        /// </summary>
        private void ApplyPerkChanges(IServerContext context, ClanSharedGameData currentClan,
            PlayerSharedGameData inputPlayer)
        {
            for (var i = 0; i < currentClan.PerkItems.Count; ++i)
            {
                var perkItem = currentClan.PerkItems[i];
                IInventoryItemSharedGameData ownedItem = null;
                m_inventoryService.TryGetItemGameData(
                    inputPlayer.Inventory, perkItem.ItemBalancing.NameId, out ownedItem);
                // A clan timer that is still running means the perk is active; a finished timer
                // means it has run out.
                var timer = currentClan.PerkTimers[i];
                // The clan timer's start timestamp is copied into the player's inventory, so the
                // player's timer ends at the same time as the clan's.
                if (!currentClan.PerkTimers[i].IsFinished(null))
                {
                    m_inventoryService.AddOrUpdateTimer(
                        inputPlayer.Inventory, timer.Balancing.NameId, timer.Data.StartTimeStamp, "");
                    // The owned amount is moved to the perk's value by adding the difference; for
                    // example, owning 1 of a perk valued 3 adds 2. Matching amounts add nothing.
                    if (ownedItem != null && ownedItem.ItemValue != perkItem.ItemValue)
                    {
                        m_serverLogic.ServerLogicInventory.AddItem(
                            context, 1, perkItem.ItemBalancing.NameId,
                            perkItem.ItemValue - ownedItem.ItemValue,
                            new Dictionary<string, string>(), EquipmentSource.NoValue, "");
                    }
                    else if (ownedItem == null)
                    {
                        // A player who owns none of the perk item gets the full perk value.
                        m_serverLogic.ServerLogicInventory.AddItem(
                            context, 1, perkItem.ItemBalancing.NameId,
                            perkItem.ItemValue, new Dictionary<string, string>(), EquipmentSource.NoValue, "");
                    }
                }
                else
                {
                    // When the perk has run out, the player's copy of the timer is removed along
                    // with the whole owned amount of the perk item.
                    m_inventoryService.RemoveTimer(
                        inputPlayer.Inventory, timer.Balancing.NameId, "");
                    if (ownedItem != null)
                    {
                        m_serverLogic.ServerLogicInventory.RemoveItem(
                            context, perkItem.ItemBalancing.NameId,
                            ownedItem.ItemValue, new Dictionary<string, string>(), "");
                    }
                }
            }
        }

        /// <summary>
        /// Strips every clan perk from the player: timers whose id starts with timer_clan_perk, and
        /// Unlock type items whose id starts with item_clan_perk.
        /// </summary>
        private void ClearClanPerks(IServerContext context, PlayerSharedGameData inputPlayer)
        {
            // Matches are collected first and removed in a second loop, so the timer and item
            // collections are not changed while they are being enumerated.
            var clanTimers = new List<TimerSharedGameData>();
            foreach (var timerD in inputPlayer.Inventory.UniqueTimers.Values)
            {
                var timer = timerD;
                if (timer.Balancing.NameId.StartsWith("timer_clan_perk"))
                {
                    clanTimers.Add(timer);
                }
            }
            foreach (var timer in clanTimers)
            {
                m_inventoryService.RemoveTimer(inputPlayer.Inventory, timer.Balancing.NameId, "");
            }
            var clanItems = new List<IInventoryItemSharedGameData>();
            // Only the Unlock item category is searched; perk items kept in other categories are
            // not touched.
            foreach (var itemD in inputPlayer.Inventory.Items[InventoryItemType.Unlock])
            {
                var item = itemD;
                if (item.ItemBalancing.NameId.StartsWith("item_clan_perk"))
                {
                    clanItems.Add(item);
                }
            }
            foreach (var item in clanItems)
            {
                m_serverLogic.ServerLogicInventory.RemoveItem(context, item.ItemBalancing.NameId,
                    item.ItemValue, "", "");
            }
        }

        /// <summary>
        /// Removes the player from the clan. Leaders can leave only as the last member, and in that
        /// case the clan is deleted as well.
        /// </summary>
        public void LeaveClan(IServerContext context, ClanSharedGameData currentClan,
            Action<LeaveClanSharedDataObject> callback)
        {
            var result = new LeaveClanSharedDataObject();
            // As in FetchPlayerClanData, a missing clan or a player not in one also clears the
            // player's clan id and banner before reporting IsNotInClan.
            if (!context.Player.SocialEnvironment.IsInClan() || currentClan == null)
            {
                result.Error = LeaveClanRequestError.IsNotInClan;
                context.Player.SocialEnvironment.Data.CurrentClanId = "";
                context.Player.SocialEnvironment.Data.Banner = null;
                callback(result);
                return;
            }
            //Check if the player is the clan leader, if so he cant leave
            if (currentClan.IsClanLeaderAndNotLastMember(context.Player.SocialEnvironment.Data.SocialId))
            {
                result.Error = LeaveClanRequestError.IsClanLeader;
                callback(result);
                return;
            }
            //If the player is the last clan member, delete the clan
            var clanSharedGameData = currentClan;
            // This must be checked before the member is removed, because afterwards the player is
            // no longer in the member list for IsClanLeaderAndLastMember to find.
            var removeClan = currentClan.IsClanLeaderAndLastMember(context.Player.SocialEnvironment.Data.SocialId);
            //Remove player from clan
            for (var i = clanSharedGameData.Data.ClanMembers.Count - 1; i >= 0; i--)
            {
                // The member list is walked backwards so that RemoveAt does not shift entries not
                // yet checked; every entry with the player's social id is removed.
                var clanMember = clanSharedGameData.Data.ClanMembers[i];
                if (clanMember.SocialId != context.Player.SocialEnvironment.Data.SocialId) continue;
                clanSharedGameData.Data.ClanMembers.RemoveAt(i);
            }
            context.Player.SocialEnvironment.Data.CurrentClanId = "";
            context.Player.SocialEnvironment.Data.Banner = null;
            
            // IsFull is recomputed after the removal, so a clan that was full can take members
            // again.
            currentClan.Data.IsFull = currentClan.HasReachedMaxMembers(m_globalGamePlayValues);
            currentClan.Data.ClanMemberLevels.Remove(context.Player.SocialEnvironment.Data.SocialId);
            // The departing player's level entry is removed first, so the new average covers only
            // the remaining members.
            RecalculateAverageClanLevel(currentClan);
            if (removeClan)
            {
                // The clan removal finishes on its own; a failure is only logged by clan name, and
                // the caller's callback below does not wait for it or see its outcome.
                context.RemoveClan(currentClan.Data.UniqueId, delegate(RemoveClanRequestError error, string text)
                {
                    if(error != RemoveClanRequestError.None)
                    {
                        m_logger.Error(GetType(), "Remove empty clan "+clanSharedGameData.Data.Name+" failed!");
                    }
                });
            }
            callback(result);
        }

        /// <summary>
        /// Sets AverageLevel to the rounded mean of ClanMemberLevels. Math.Round rounds halves to
        /// even, so levels 10 and 11 (mean 10.5) give 10, and 10, 11 and 12 give 11.
        /// </summary>
        private static void RecalculateAverageClanLevel(ClanSharedGameData currentClan)
        {
            //Calculate new clan level here
            var result = 0;
            foreach (var memberLevel in currentClan.Data.ClanMemberLevels.Values)
            {
                result += memberLevel;
            }
            // A sum of 0, as for an empty level table, leaves AverageLevel unchanged, which also
            // avoids dividing by a count of zero.
            if (result > 0)
            {
                currentClan.Data.AverageLevel = (int) Math.Round(
                    result / (double) currentClan.Data.ClanMemberLevels.Values.Count);
            }
        }

        /// <summary>
        /// Joins the clan and returns the full result object. Perk cleanup, the scout perk timer,
        /// quest triggers and the daily item run inside ObservePlayerChanges so their changes reach
        /// the result.
        /// </summary>
        public void JoinClan(IServerContext context, ClanSharedGameData clanToJoin,
            ClanJoinType clanJoinType, Action<JoinClanSharedDataObject> callback)
        {
            var result = new JoinClanSharedDataObject();
            if (clanToJoin == null)
            {
                result.Error = JoinClanRequestError.NoValidClan;
                callback(result);
                return;
            }
            if (context.Player.SocialEnvironment.IsInClan())
            {
                result.Error = JoinClanRequestError.AlreadyJoined;
                callback(result);
                return;
            }
            // Join types are compared by enum value: the requested type must not be greater than
            // the clan's own JoinType, or WrongJoinType is returned.
            if (clanJoinType > clanToJoin.Data.JoinType)
            {
                result.Error = JoinClanRequestError.WrongJoinType;
                callback(result);
                return;
            }

            // The full check runs before the level requirement, so a full clan reports
            // ClanAlreadyFull even to players who also miss the level.
            if (clanToJoin.HasReachedMaxMembers(m_globalGamePlayValues))
            {
                result.Error = JoinClanRequestError.ClanAlreadyFull;
                callback(result);
                return;
            }
            //Check clan join requirements
            if (!m_requirementService.CheckGenericRequirements(context.Player, 
                new List<Requirement> { clanToJoin.GetJoinLevelRequirement() }))
            {
                result.Error = JoinClanRequestError.JoinRequirementFailed;
                callback(result);
                return;
            }
            // A player already listed in this clan's members is rejected, even though their own
            // social data says they are in no clan.
            if (clanToJoin.IsMember(context.Player.SocialEnvironment.Data.SocialId))
            {
                result.Error = JoinClanRequestError.MemberInOtherClan;
                callback(result);
                return;
            }
            //Join succeeded
            clanToJoin.Data.ClanMembers.Add(new ClanMember
            {
                SocialId = context.Player.SocialEnvironment.Data.SocialId,
                Title = ClanTitle.Member
            });
            // Unlike in LeaveClan, IsFull is recomputed after adding the member, so the join that
            // fills the last place marks the clan full.
            clanToJoin.Data.IsFull = clanToJoin.HasReachedMaxMembers(m_globalGamePlayValues);
            //Make sure MemberLevel is up to date
            clanToJoin.Data.ClanMemberLevels[context.Player.SocialEnvironment.Data.SocialId]
                = context.Player.GetLevel(m_inventoryService);
            RecalculateAverageClanLevel(clanToJoin);
            context.Player.SocialEnvironment.Data.CurrentClanId = clanToJoin.Data.UniqueId;
            context.Player.SocialEnvironment.Data.Banner = clanToJoin.Data.Banner;
            result.ClanData = clanToJoin.Data;
            // The player's clan id and banner are already set at this point, so the quest update
            // inside the lambda sees the player as a member.
            context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
                () =>
                {
                    // Perks left over from an earlier clan are cleared before anything from this
                    // clan is granted.
                    ClearClanPerks(context, context.Player);
                    float reductionFraction = 0f;
                    // With this clan's scout bonus active, the extra scout timer is started now.
                    // No scout is granted here; FetchPlayerClanData grants it later once it finds
                    // the timer.
                    if (clanToJoin.IsPerkActive("timer_clan_perk_scout_bonus", out reductionFraction,
                        null, m_timingService, m_inventoryService))
                    {
                        m_inventoryService.AddOrUpdateTimer(context.Player.Inventory, "timer_perk_extra_scout",
                            m_timingService.GetCurrentTimestamp(), "");
                        m_inventoryService.UpdateTimerDuration(context.Player.Inventory, "timer_perk_extra_scout",
                            (int)reductionFraction, "");
                    }
                    m_serverLogic.ServerLogicQuests.RegisterServerTrigger(
                        context.Player.QuestLog, new QuestTriggerSetup(TargetType.JoinClan, string.Empty));

                    //Join clan daily
                    if (m_inventoryService.GetItemValue(context.Player.Inventory, "item_daily_join_clan", "")
                        == 0)
                    {
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_daily_join_clan", 1, "joinedclan",
                            EquipmentSource.NoValue, "");
                    }
                    m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

                    return true;
                }, m_logger);
            callback(result);
        }
        
        /// <summary>
        /// Same checks and membership changes as the other JoinClan overload, but reports only an
        /// error code. Cleanup, the trigger and the daily item run directly rather than under
        /// ObservePlayerChanges, and neither the scout perk timer nor the quest log status update
        /// is handled here.
        /// </summary>
        public void JoinClan(IServerContext context, ClanSharedGameData clanToJoin,
            ClanJoinType clanJoinType, Action<JoinClanRequestError, string> callback)
        {
            var error = JoinClanRequestError.None;
            if (clanToJoin == null)
            {
                error = JoinClanRequestError.NoValidClan;
                callback(error, "");
                return;
            }
            if (context.Player.SocialEnvironment.IsInClan())
            {
                error = JoinClanRequestError.AlreadyJoined;
                callback(error, "");
                return;
            }
            if (clanJoinType > clanToJoin.Data.JoinType)
            {
                error = JoinClanRequestError.WrongJoinType;
                callback(error, "");
                return;
            }
            if (clanToJoin.HasReachedMaxMembers(m_globalGamePlayValues))
            {
                error = JoinClanRequestError.ClanAlreadyFull;
                callback(error, "");
                return;
            }
            //Check clan join requirements
            var requirement = new List<Requirement>
            {
                clanToJoin.GetJoinLevelRequirement()
            };
            // The same level requirement as in the other overload, built from the clan's join
            // level and checked against the player.
            if (!m_requirementService.CheckGenericRequirements(context.Player, requirement))
            {
                error = JoinClanRequestError.JoinRequirementFailed;
                callback(error, "");
                return;
            }
            if (clanToJoin.IsMember(context.Player.SocialEnvironment.Data.SocialId))
            {
                error = JoinClanRequestError.MemberInOtherClan;
                callback(error, "");
                return;
            }
            //Join succeeded
            clanToJoin.Data.ClanMembers.Add(new ClanMember
            {
                SocialId = context.Player.SocialEnvironment.Data.SocialId,
                Title = ClanTitle.Member
            });
            clanToJoin.Data.IsFull = clanToJoin.HasReachedMaxMembers(m_globalGamePlayValues);
            //Make sure MemberLevel is up to date
            clanToJoin.Data.ClanMemberLevels[context.Player.SocialEnvironment.Data.SocialId]
                = context.Player.GetLevel(m_inventoryService);
            RecalculateAverageClanLevel(clanToJoin);
            context.Player.SocialEnvironment.Data.CurrentClanId = clanToJoin.Data.UniqueId;
            context.Player.SocialEnvironment.Data.Banner = clanToJoin.Data.Banner;
            //Make sure we cleaned up perks
            ClearClanPerks(context, context.Player);
            //Join score registry
            m_serverLogic.ServerLogicQuests.RegisterServerTrigger(
                context.Player.QuestLog, new QuestTriggerSetup(TargetType.JoinClan, string.Empty));
            //Join clan daily
            if (m_inventoryService.GetItemValue(context.Player.Inventory, "item_daily_join_clan", "")
                == 0)
            {
                m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_daily_join_clan", 1, "joinedclan",
                    EquipmentSource.NoValue, "");
            }

            // The text argument is always empty on every path of this overload.
            callback(error, "");
        }
        
        /// <summary>
        /// Removes a member when the requester outranks them. Only the member list changes here,
        /// not ClanMemberLevels, the average, IsFull or the kicked player's own social data.
        /// </summary>
        public void KickMemberFromClan(IServerContext context, ClanSharedGameData currentClan,
            string memberIdToKick, Action<EditClanSharedDataObject> callback)
        {
            var result = new EditClanSharedDataObject();
            if (currentClan == null || !context.Player.SocialEnvironment.IsInClan())
            {
                result.Error = EditClanRequestError.NoClan;
                callback(result);
                return;
            }
            result.ClanData = currentClan.Data;
            if (!context.Player.IsClanFeatureUnlocked(m_inventoryService))
            {
                result.Error = EditClanRequestError.NotUnlockedClanCreation;
                callback(result);
                return;
            }
            ClanMember memberToKick = null;
            ClanMember clanRequestPlayer = null;
            // A single pass finds both the target and the requester. Because of the else-if, a
            // player trying to kick themselves is found only as the target and gets
            // NotMemberInClan.
            foreach (var clanMember in currentClan.Data.ClanMembers)
            {
                if (clanMember.SocialId == memberIdToKick)
                {
                    memberToKick = clanMember;
                }
                else if (clanMember.SocialId == context.Player.SocialEnvironment.Data.SocialId)
                {
                    clanRequestPlayer = clanMember;
                }
            }

            if (memberToKick == null)
            {
                result.Error = EditClanRequestError.MemberToEditNotInClan;
                callback(result);
                return;
            }
            if (clanRequestPlayer == null)
            {
                result.Error = EditClanRequestError.NotMemberInClan;
                callback(result);
                return;
            }
            
            // Titles are compared by their integer values, and the requester's must be strictly
            // higher; members with the same title cannot kick each other.
            if ((int)clanRequestPlayer.Title <= (int)memberToKick.Title)
            {
                result.Error = EditClanRequestError.NotRoleToChangeOtherRole;
                callback(result);
                return;
            }
            
            // Remove deletes the first matching ClanMember object, which is the one found in the
            // loop above.
            currentClan.Data.ClanMembers.Remove(memberToKick);
            callback(result);
        }

        /// <summary>
        /// Changes another member's title, with extra handling when a Leader or CoLeader hands over
        /// their own rank. The checks treat higher ClanTitle values as higher rank.
        /// </summary>
        public void ChangeClanMemberRole(IServerContext context, ClanSharedGameData currentClan,
            string memberSocialId, ClanTitle newMemberRole, Action<EditClanSharedDataObject> callback)
        {
            var result = new EditClanSharedDataObject();
            if (currentClan == null || !context.Player.SocialEnvironment.IsInClan())
            {
                result.Error = EditClanRequestError.NoClan;
                callback(result);
                return;
            }
            result.ClanData = currentClan.Data;
            if (!context.Player.IsClanFeatureUnlocked(m_inventoryService))
            {
                result.Error = EditClanRequestError.NotUnlockedClanCreation;
                callback(result);
                return;
            }
            ClanMember memberToChange = null;
            ClanMember clanRequestPlayer = null;
            foreach (var clanMember in currentClan.Data.ClanMembers)
            {
                if (clanMember.SocialId == memberSocialId)
                {
                    memberToChange = clanMember;
                }
                else if (clanMember.SocialId == context.Player.SocialEnvironment.Data.SocialId)
                {
                    clanRequestPlayer = clanMember;
                }
            }

            if (memberToChange == null)
            {
                result.Error = EditClanRequestError.MemberToEditNotInClan;
                callback(result);
                return;
            }
            if (clanRequestPlayer == null)
            {
                result.Error = EditClanRequestError.NotMemberInClan;
                callback(result);
                return;
            }
            
            // The request is refused when the requester is Officer or lower, when a CoLeader tries
            // to give a role above CoLeader, or when the target's rank is not below the
            // requester's.
            if (clanRequestPlayer.Title <= ClanTitle.Officer ||
                clanRequestPlayer.Title == ClanTitle.CoLeader && newMemberRole > ClanTitle.CoLeader ||
                (int)clanRequestPlayer.Title <= (int)memberToChange.Title)
            {
                result.Error = EditClanRequestError.NotRoleToChangeOtherRole;
                callback(result);
                return;
            }
            
            // Handing over leadership demotes the old leader: to CoLeader when the clan has none
            // yet, otherwise to Officer, so the clan keeps a single Leader.
            if (clanRequestPlayer.Title == ClanTitle.Leader &&
                newMemberRole == ClanTitle.Leader)
            {
                ClanMember clanAdmin1 = null;
                foreach (var clanMember in currentClan.Data.ClanMembers)
                {
                    if (clanMember.Title == ClanTitle.CoLeader)
                    {
                        clanAdmin1 = clanMember;
                        break;
                    }
                }

                // The demotion is written before the target's new title below, so the CoLeader
                // search above sees the titles as they were before this change.
                if (clanAdmin1 == null)
                {
                    //No admin 1, former leader becomes admin 1
                    clanRequestPlayer.Title = ClanTitle.CoLeader;
                }
                else
                {
                    //We have admin 1, former leader becomes admin 2
                    clanRequestPlayer.Title = ClanTitle.Officer;
                }
            }else if (clanRequestPlayer.Title == ClanTitle.CoLeader &&
                     newMemberRole == ClanTitle.CoLeader)
            {
                //Downgrade himself, ADMIN 2
                clanRequestPlayer.Title = ClanTitle.Officer;
            }
            else if (clanRequestPlayer.Title == ClanTitle.Leader &&
                     newMemberRole == ClanTitle.CoLeader)
            {
                //Transfer Admin 1 to someone, the current admin 1 is downgraded
                ClanMember clanAdmin1 = null;
                foreach (var clanMember in currentClan.Data.ClanMembers)
                {
                    if (clanMember.Title == ClanTitle.CoLeader)
                    {
                        clanAdmin1 = clanMember;
                        break;
                    }
                }

                // When the Leader names a new CoLeader, the existing CoLeader (if any) drops to
                // Officer, which keeps at most one CoLeader per such handover.
                if (clanAdmin1 != null)
                {
                    //We have admin 1, downgrade to admin 2
                    clanAdmin1.Title = ClanTitle.Officer;
                }
            }
            
            // This runs for every accepted change, including the handover cases, after any
            // demotion of the requester or of the old CoLeader.
            memberToChange.Title = newMemberRole;
            callback(result);
        }

        /// <summary>
        /// Starts a clan perk on behalf of the whole clan. The requester pays through the perk's
        /// shop offer, the clan's perk timer is restarted, and the perk is then copied onto the
        /// requester.
        /// </summary>
        public void ActivateClanPerk(IServerContext context, ClanSharedGameData currentClan,
            string perkItemId, Action<ActivateClanPerkSharedDataObject> callback)
        {
            var result = new ActivateClanPerkSharedDataObject();
            if (currentClan == null)
            {
                result.Error = ActivateClanPerkRequestError.NoClan;
                callback(result);
                return;
            }
            if (!context.Player.SocialEnvironment.IsInClan())
            {
                result.Error = ActivateClanPerkRequestError.NoClan;
                callback(result);
                return;
            }

            // InitPerks fills PerkItems and PerkTimers, which the search below depends on.
            currentClan.InitPerks(m_timingService, m_inventoryService);

            var found = false;
            TimerSharedGameData timer = null;
            IInventoryItemSharedGameData perkItem = null;
            // The perk is found by its item NameId, and its timer is the entry at the same index
            // when PerkTimers has that many entries.
            for (var i = 0; i < currentClan.PerkItems.Count; ++i)
            {
                perkItem = currentClan.PerkItems[i];
                if (perkItem.ItemBalancing.NameId != perkItemId) continue;
                found = true;
                if (currentClan.PerkTimers.Count > i)
                {
                    timer = currentClan.PerkTimers[i];
                }
                break;
            }

            result.ClanData = currentClan.Data;
            
            // A perk item with no matching timer is also reported as PerkNotAvailable.
            if (!found || timer == null)
            {
                result.Error = ActivateClanPerkRequestError.PerkNotAvailable;
                callback(result);
                return;
            }
            
            // A timer that has not finished means the perk is still running for the clan, so it
            // cannot be bought again until it expires.
            if (!timer.IsFinished(null))
            {
                result.Error = ActivateClanPerkRequestError.PerkAlreadyActive;
                callback(result);
                return;
            }

            //Activate perk
            var offerPartId = "offer_" + perkItemId;
            var offer = m_offerBalancingDataProvider.GetBalancingData(offerPartId);
            if (offer == null)
            {
                result.Error = ActivateClanPerkRequestError.PerkNotAvailable;
                callback(result);
                return;
            }

            var clanOffers = new List<OfferBalancingData>();
            clanOffers.Add(offer);
            
            // Any failed buy requirement on the offer is reported as NotEnoughCurrency, whatever
            // the requirement actually was.
            if (!m_requirementService.CheckGenericRequirements(context.Player, offer.BuyRequirements))
            {
                result.Error = ActivateClanPerkRequestError.NotEnoughCurrency;
                callback(result);
                return;
            }

            var inputPlayer = context.Player;
            
            // The clan timer is restarted and tagged with the requester's social id before the
            // purchase runs, so ApplyPerkChanges inside the lambda sees the perk as running.
            timer.Data.StartTimeStamp = m_timingService.GetCurrentTimestamp();
            timer.Data.UniqueId = inputPlayer.SocialEnvironment.Data.SocialId;
            inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
                () =>
                {
                    // Buying the offer charges the player; then ApplyPerkChanges gives this player
                    // the perk item and timer. Other members receive it when they next fetch clan
                    // data.
                    m_serverLogic.ServerLogicShop.BuyShopOffers(context, clanOffers, "activated perk");
                    ApplyPerkChanges(context, currentClan, inputPlayer);
                    m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                    
                    m_serverLogic.ServerLogicQuests.RegisterServerTrigger(
                        inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.ActivateClanPerk, perkItem.Name));

                    return true;
                }, m_logger);
            callback(result);
        }
        
        /// <summary>
        /// The result object is created up front and filled later in ContinueFetchSpecificClans,
        /// once the context's fetch calls back.
        /// </summary>
        public void FetchSpecificClans(IServerContext context, List<string> clanIds, Action<FetchSpecificClansSharedDataObject> callback)
        {
            var result = new FetchSpecificClansSharedDataObject();
            context.FetchSpecificClans(clanIds, delegate (FetchClanRequestError error, string text, List<ClanSharedDataObject> clans)
            {
                ContinueFetchSpecificClans(context, error, text, clans, result, callback);
            });
        }

        /// <summary>
        /// TopRanked asks for the overall top clans, and YourRank asks for clans ranked near the
        /// player's clan. fetchAmount is passed on to the context unchanged.
        /// </summary>
        public void FetchRankedClans(IServerContext context, ClanRankingFetchMethod fetchMethod, int fetchAmount,
            Action<FetchRankedPublicClansSharedDataObject> callback)
        {
            var result = new FetchRankedPublicClansSharedDataObject();

            switch (fetchMethod)
            {
                case ClanRankingFetchMethod.TopRanked:
                    context.FetchTopRankedClans(fetchAmount, delegate (FetchClanRequestError error, string text, List<ClanRankEntry> clans)
                    {
                        ContinueFetchRankedClans(context, error, text, clans, result, callback);
                    });
                    break;
                case ClanRankingFetchMethod.YourRank:
                    // A player in no clan gets an empty ranking list with no error, without any
                    // query being made.
                    if (context.Player.SocialEnvironment.IsInClan())
                    {
                        context.FetchRankedClansRelativeToClan(context.Player.SocialEnvironment.Data.CurrentClanId, fetchAmount, delegate (FetchClanRequestError error, string text, List<ClanRankEntry> clans)
                        {
                            ContinueFetchRankedClans(context, error, text, clans, result, callback);
                        });
                    }
                    else
                    {
                        result.ClanRankEntries = new List<ClanRankEntry>();
                        callback(result);
                    }
                    break;
                default:
                    // Any other fetch method throws, and in that case the callback is never
                    // called.
                    throw new ArgumentOutOfRangeException("fetchMethod");
            }
        }

        /// <summary>
        /// On error only the error code is copied, and ClanRankEntries is left unset; the error
        /// text is not passed on.
        /// </summary>
        private void ContinueFetchRankedClans(IServerContext context, FetchClanRequestError error, string text, List<ClanRankEntry> rankedClans, FetchRankedPublicClansSharedDataObject result, Action<FetchRankedPublicClansSharedDataObject> callback)
        {
            if (error != FetchClanRequestError.None)
            {
                result.Error = error;
                callback(result);
                return;
            }
            result.ClanRankEntries = rankedClans;
            callback(result);
        }

        /// <summary>
        /// Same pattern for full clan data: the error is copied on failure, otherwise the fetched
        /// list is stored in ClanDatas.
        /// </summary>
        private void ContinueFetchSpecificClans(IServerContext context, FetchClanRequestError error, string text, List<ClanSharedDataObject> clans, FetchSpecificClansSharedDataObject result, Action<FetchSpecificClansSharedDataObject> callback)
        {
            if (error != FetchClanRequestError.None)
            {
                result.Error = error;
                callback(result);
                return;
            }
            result.ClanDatas = clans;
            callback(result);
        }

        /// <summary>
        /// Fetches the public view of the given clans; the reply is finished by
        /// ContinueFetchSpecificPublicClans.
        /// </summary>
        public void FetchSpecificPublicClans(IServerContext context, List<string> clanIds, Action<FetchSpecificPublicClansSharedDataObject> callback)
        {
            var result = new FetchSpecificPublicClansSharedDataObject();
            context.FetchSpecificPublicClans(clanIds, delegate (FetchClanRequestError error, string text, List<PublicClanSharedDataObject> clans)
            {
                ContinueFetchSpecificPublicClans(context, error, text, clans, result, callback);
            });
        }

        /// <summary>
        /// The filter rule and filter text are passed unchanged to the context's search, which
        /// returns public clan views.
        /// </summary>
        public void FetchSpecificPublicClansFiltered(IServerContext context, ClanSearchFilterRule searchFilterRule, string filter, Action<FetchSpecificPublicClansSharedDataObject> callback)
        {
            var result = new FetchSpecificPublicClansSharedDataObject();
            context.FetchSpecificPublicClansFiltered(searchFilterRule, filter, delegate (FetchClanRequestError error, string text, List<PublicClanSharedDataObject> clans)
            {
                ContinueFetchSpecificPublicClans(context, error, text, clans, result, callback);
            });
        }

        /// <summary>
        /// The recommendation strategy name comes from the global value clan_recommended_strategy,
        /// falling back to default when it is not set.
        /// </summary>
        public void GetRecommendedClans(IServerContext context, Action<FetchSpecificPublicClansSharedDataObject> callback)
        {
            var result = new FetchSpecificPublicClansSharedDataObject();
            var strategy = "";
            if (!m_globalGamePlayValues.TryGetString("clan_recommended_strategy", out strategy))
            {
                strategy = "default";
            }
            
            context.GetRecommendedClans(strategy, delegate (FetchClanRequestError error, string text, List<PublicClanSharedDataObject> clans)
            {
                ContinueFetchSpecificPublicClans(context, error, text, clans, result, callback);
            });
        }

        /// <summary>
        /// Shared continuation for the public clan fetches and recommendations: it copies the error
        /// on failure, otherwise stores the list in PublicClanDatas.
        /// </summary>
        private void ContinueFetchSpecificPublicClans(IServerContext context, FetchClanRequestError error, string text, List<PublicClanSharedDataObject> clans, FetchSpecificPublicClansSharedDataObject result, Action<FetchSpecificPublicClansSharedDataObject> callback)
        {
            if (error != FetchClanRequestError.None)
            {
                result.Error = error;
                callback(result);
                return;
            }
            result.PublicClanDatas = clans;
            callback(result);
            return;
        }

        /// <summary>
        /// Refreshes the stored member levels from each member's public data, then recomputes the
        /// clan average and calls onDone. The error argument of the lookup is not checked.
        /// </summary>
        public void UpdateClanAveragePlayerLevel(ClanSharedGameData clanSharedData, IServerContext context,
            Action onDone)
        {
            // Public data is requested for every social id in the member list, but only ids
            // already in ClanMemberLevels are updated below.
            context.GetFriendPublicDatasCallbackRequest(
                clanSharedData.Data.ClanMembers.ConvertAll(cm => cm.SocialId),
                (error, text, objects) =>
                {
                    //Update clan member current levels
                    foreach (var clanMember in new Dictionary<string, int>(clanSharedData.Data.ClanMemberLevels))
                    {
                        // Members with no matching public data keep their old stored level.
                        var clanMemberSharedDataObject = objects.Find(p => p.SocialId == clanMember.Key);
                        if(clanMemberSharedDataObject != null)
                            clanSharedData.Data.ClanMemberLevels[clanMember.Key] = clanMemberSharedDataObject.Level;
                    }
                    // The average is recomputed only after all the levels have been updated, and
                    // onDone runs after that.
                    RecalculateAverageClanLevel(clanSharedData);
                    onDone();
                });
        }
        #endregion
    }
}
