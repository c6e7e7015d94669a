/*
 * Handles a player's server-side event requests: joining the running event, fetching and clearing
 * clan event quests, submitting leaderboard scores, fetching competitors, finishing an event with
 * rewards, and spawning or collecting event collectibles. Each public request builds a result
 * object, checks the player's event environment and answers through the passed callback. Player
 * mutations run inside ObservePlayerChanges lambdas, so they are recorded into the result's
 * inventory, quest and social change objects. State shared across requests lives in the event
 * environment's Data: the joined event id, the event id the quests belong to, and the own and
 * other leaderboard group ids. Finishing a ranked event chains competitor fetch, score fetch,
 * reward and cleanup through nested callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// Holds no per-request state; every handler reads and writes the player reached through the
    /// passed IServerContext, so one instance can serve many requests.
    /// </summary>
    public class ServerLogicEvent
    {
        /// <summary>
        /// Gives access to the quest, inventory and requirements sub-logic (ServerLogicQuests,
        /// ServerLogicInventory, ServerLogicRequirements), which perform quest creation, item
        /// changes and loot generation for this class.
        /// </summary>
        private readonly ServerLogic m_serverLogic;
        private readonly ILogger m_logger;
        private readonly ITimingService m_timingService;

        private readonly IInventoryService m_inventoryService;
        /// <summary>
        /// These four providers are resolved once in the constructor and then passed to the event
        /// environment helpers and quest constructors on each request.
        /// </summary>
        private readonly IBalancingDataProvider<EventBalancingData> m_eventProvider;
        private readonly IBalancingDataProvider<EventSetupBalancingData> m_eventSetupProvider;
        private readonly IBalancingDataProvider<QuestBalancingData> m_questProvider;
        private readonly IBalancingDataProvider<TaskBalancingData> m_taskProvider;

        /// <summary>
        /// Only stores the services and pulls the four typed balancing providers out of the
        /// balancing service; no player data is touched here.
        /// </summary>
        public ServerLogicEvent(ServerLogic serverLogic, ILogger logger, ITimingService timingService, IInventoryService inventoryService, IBalancingDataService balancing)
        {
            m_serverLogic = serverLogic;
            m_logger = logger;
            m_timingService = timingService;
            m_inventoryService = inventoryService;
            m_eventProvider = balancing.GetBalancingDataProvider<EventBalancingData>();
            m_eventSetupProvider = balancing.GetBalancingDataProvider<EventSetupBalancingData>();
            m_questProvider = balancing.GetBalancingDataProvider<QuestBalancingData>();
            m_taskProvider = balancing.GetBalancingDataProvider<TaskBalancingData>();
        }


        /// <summary>
        /// Rejects in a fixed order: the player already joined an event, no event is running, or
        /// the requested setup name is not the current event. On success the player's current event
        /// score is pushed to the leaderboard before the joined id is recorded, and the result
        /// carries the new joined id.
        /// </summary>
        public void JoinEvent(IServerContext context, string eventSetupBalancingData, Action<JoinEventSharedDataObject> callback)
        {
            var result = new JoinEventSharedDataObject();
            var eventEnvironment = context.Player.SocialEnvironment.EventEnvironment;

            if (eventEnvironment.HasJoinedEvent())
            {
                result.Error = JoinEventRequestError.AlreadyJoinedEvent;
                // The result echoes the event the player is already in, so the caller can learn
                // which event it actually is.
                result.JoinedEventSetupNameId = eventEnvironment.Data.JoinedEventSetupNameId;
                m_logger.Error(GetType(), "Cannot Join Event: " + eventSetupBalancingData + " because player already joined event: " + eventEnvironment.Data.JoinedEventSetupNameId);    
                callback(result);
                return;
            }

            if (!eventEnvironment.IsEventRunning(m_eventSetupProvider, m_timingService, m_inventoryService, context.Player.Inventory))
            {
                result.Error = JoinEventRequestError.EventNotRunning;
                result.JoinedEventSetupNameId = "";
                m_logger.Error(GetType(), "Cannot Join Event: " + eventSetupBalancingData + " because there is no event in running state!");
                callback(result);
                return;
            }

            // The requested name must equal the NameId of the event returned here; any other name
            // is answered with EventNotExisting and nothing changes.
            var currentRunningEvent = eventEnvironment.GetCurrentOrNextEvent(m_eventSetupProvider, m_timingService);

            if (currentRunningEvent.NameId != eventSetupBalancingData)
            {
                result.Error = JoinEventRequestError.EventNotExisting;
                result.JoinedEventSetupNameId = "";
                m_logger.Error(GetType(), "Cannot Join Event: " + eventSetupBalancingData + " because the current event is not the running event!");
                callback(result);
                return;
            }

            // The reward and score rules come from the event balancing named by the setup's
            // EventBalancingNameId, not from the setup itself.
            var eventBalancing = m_eventProvider.GetBalancingData(currentRunningEvent.EventBalancingNameId);

            //Give eventcore relative to player progress.
            int itemOldValue = m_inventoryService.GetItemValue(context.Player.Inventory, "item_points_eventscore", currentRunningEvent.NameId);
            // Arguments land as itemOldValue = 0 and added = current score, so the player board
            // receives the full current total; for ClanRankings the clan board is also given that
            // full value as its increment. Example: holding 120 event points, both submissions
            // carry 120.
            SubmitEventScore(context, 0, itemOldValue, eventBalancing, currentRunningEvent, context.Player);


            // The joined id is written inside the observed block, so the change travels back to
            // the client in the result's change objects.
            context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                context.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId = currentRunningEvent.NameId;
                result.JoinedEventSetupNameId = context.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId;
                return true;
            }, m_logger);

            callback(result);
        }

        /// <summary>
        /// Refreshes the event state, then picks one of three paths: no event or no clan quests
        /// clears the quest association and removes clan task quests; quests already fetched for
        /// this event returns an error with the existing id; otherwise the association is set to
        /// this event and the quest log is refilled from the event's ClanQuests.
        /// </summary>
        public void FetchEventTasksFromRunningEvent(IServerContext context, Action<FetchEventTasksFromRunningEventSharedDataObject> callback)
        {
            var result = new FetchEventTasksFromRunningEventSharedDataObject();
            var eventEnvironment = context.Player.SocialEnvironment.EventEnvironment;

            // UpdateCurrentEventStateSetup yields the event state together with the setup and
            // balancing used below; the state is recomputed on each request rather than cached
            // here.
            var currentEventStateSetup = context.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupProvider, m_eventProvider, m_inventoryService,
                context.Player.Inventory, m_timingService, m_logger);
            //Player is not in Event anymore!
            if (currentEventStateSetup.m_EventState == EventState.NoEvent ||
                currentEventStateSetup.m_EventBalanicng.ClanQuests == null ||
                currentEventStateSetup.m_EventBalanicng.ClanQuests.Count == 0)
            {
                // Both the stored association and the result id are emptied so the client and
                // server agree the player holds quests for no event.
                context.Player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId = "";
                result.EventQuestsAssociatedEventId = "";

                context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
                {
                    CleanUpEventQuests(context.Player, result);
                    return true;
                }, m_logger);
                callback(result);
                return;
            }

            //Already fetched Event Tasks!
            if (eventEnvironment.HasFetchedClanEventTasks(currentEventStateSetup.m_EventSetup.NameId))
            {
                // The AlreadyJoinedEvent code is reused for "quests already fetched"; no quest
                // changes are made on this path.
                result.Error = JoinEventRequestError.AlreadyJoinedEvent;
                result.EventQuestsAssociatedEventId = eventEnvironment.Data.CurrentEventQuestsAssociatedEventId;
                m_logger.Error(GetType(), "Already fetched Quests for event: " + currentEventStateSetup.m_EventSetup.NameId);
                callback(result);
                return;
            }


            context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                //Remove Old event Quests if state still exists.
                context.Player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId = currentEventStateSetup.m_EventSetup.NameId;
                // The association is set before quests are replaced, so the stored id always names
                // the event whose quests are about to be added.
                result.EventQuestsAssociatedEventId = context.Player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId;

                // Removes every ClanTask quest, including those left from an earlier event, so
                // quests from two events never coexist.
                CleanUpEventQuests(context.Player, result);
                //add the new quests of the new event!
                foreach (var taskId in currentEventStateSetup.m_EventBalanicng.ClanQuests.Keys)
                {
                    // Only the keys of ClanQuests are used; each key is a quest name id turned
                    // into a new quest with the quest and task providers.
                    m_serverLogic.ServerLogicQuests.AddNewQuest(context, new QuestSharedGameData(taskId, m_questProvider, m_taskProvider));
                }
                return true;
            }, m_logger);

            callback(result);
        }

        /// <summary>
        /// Fails with EventNotExisting when no quest association is stored. When the player is
        /// joined (running or finished) and has fetched tasks for this event, the quests are kept
        /// and the joined event id is returned. In any other case the association is cleared and
        /// all ClanTask quests are removed.
        /// </summary>
        public void CleanupEventTasks(IServerContext context, Action<FetchEventTasksFromRunningEventSharedDataObject> callback)
        {
            var result = new FetchEventTasksFromRunningEventSharedDataObject();
            var eventEnvironment = context.Player.SocialEnvironment.EventEnvironment;
            var currentEventStateSetup = eventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupProvider, m_eventProvider, m_inventoryService, context.Player.Inventory, m_timingService, m_logger);

            if (string.IsNullOrEmpty(eventEnvironment.Data.CurrentEventQuestsAssociatedEventId))
            {
                result.Error = JoinEventRequestError.EventNotExisting;
                callback(result);
                return;
            }

            // Both conditions must hold to keep the quests; a joined player who never fetched
            // tasks, or a player not joined at all, falls through to the cleanup below.
            if ((currentEventStateSetup.m_EventState == EventState.JoinedRunning || currentEventStateSetup.m_EventState == EventState.JoinedFinished) && eventEnvironment.HasFetchedClanEventTasks(currentEventStateSetup.m_EventSetup.NameId))
            {
                // Here the result carries the joined event id, not the stored quest association
                // id.
                result.EventQuestsAssociatedEventId = eventEnvironment.Data.JoinedEventSetupNameId;
                callback(result);
                return;
            }
            context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                context.Player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId = "";
                result.EventQuestsAssociatedEventId = context.Player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId;

                CleanUpEventQuests(context.Player, result);
                return true;
            }, m_logger);

            callback(result);
        }

        /// <summary>
        /// Walks the quest log backwards so removing an entry does not shift the indexes still to
        /// be visited. Only ClanTask quests are removed and their name ids appended to
        /// EventQuestsToRemove. Example: quests [A clan, B, C clan] are visited C, B, A, leaving
        /// [B] and reporting [C, A].
        /// </summary>
        private void CleanUpEventQuests(PlayerSharedGameData player, FetchEventTasksFromRunningEventSharedDataObject result)
        {
            for (int i = player.QuestLog.Quests.Count-1; i >= 0 ; i--)
            {
                var quest = player.QuestLog.Quests[i];
                if (quest.BalancingData.QuestType != QuestType.ClanTask)
                    continue;
                player.QuestLog.RemoveQuestFromLog(quest);
                result.EventQuestsToRemove.Add(quest.BalancingData.NameId);
            }
        }

        /// <summary>
        /// The player board always receives an absolute total (itemOldValue + added), while the
        /// clan board receives only the increment added. Collection and PLAYER_CLAN_COLLECTION
        /// submit nothing, and an archetype outside the listed cases throws.
        /// </summary>
        public void SubmitEventScore(IServerContext context, int itemOldValue, int added, EventBalancingData eventBalancingData, EventSetupBalancingData eventSetupBalancingData, PlayerSharedGameData player)
        {
            switch (eventBalancingData.EventScoreArchetype)
            {
                case EventScoreArchetype.PlayerRankings:
                    context.SubmitEventPlayerRankingLeaderboardScoreCallbackRequest(eventSetupBalancingData.NameId, player.SocialEnvironment.Data.SocialId, itemOldValue + added, SubmitEventScoreCallback);
                    break;
                case EventScoreArchetype.ClanRankings:
                    context.SubmitEventPlayerRankingLeaderboardScoreCallbackRequest(eventSetupBalancingData.NameId, player.SocialEnvironment.Data.SocialId, itemOldValue + added, SubmitEventScoreCallback);
                    // The clan submission needs both the clan feature unlocked and clan
                    // membership; these checks read context.Player while the ids come from the
                    // player argument.
                    if (context.Player.IsClanFeatureUnlocked(m_inventoryService) && 
                        context.Player.SocialEnvironment.IsInClan())
                    {
                        // Only added is sent, so the clan board accumulates contributions from
                        // members. Example: old 40, added 10 gives 50 on the player board but 10
                        // on the clan board.
                        context.SubmitEventClanRankingLeaderboardScoreCallbackRequest(eventSetupBalancingData.NameId, player.SocialEnvironment.Data.CurrentClanId, added, SubmitEventScoreCallback);
                    }
                    break;
                case EventScoreArchetype.Collection:
                    break;
                case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                    break;
                default:
                    // An archetype value not handled above throws ArgumentOutOfRangeException
                    // instead of silently skipping the submission.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Shared completion handler for both leaderboard submissions; it only logs failures and
        /// ignores the returned score.
        /// </summary>
        private void SubmitEventScoreCallback(LeagueRequestError error, string errorText, long score)
        {
            if (error != LeagueRequestError.None)
            {
                m_logger.Error(GetType(), "Failed to submit event score: " + errorText);
            }
        }

        /// <summary>
        /// Requires both setup and balancing for the player's current event, else answers
        /// InvalidLeaderboardId. PlayerRankings fetches the player's own group; ClanRankings
        /// fetches the own group and the clan group together; Collection answers at once with an
        /// empty result. Results continue in the OnFetchRegular handlers, which store group ids and
        /// fetch scores.
        /// </summary>
        public void FetchEventCompetitorsRequest(IServerContext context, List<string> ownCompetitorIds, List<string> otherCompetitorIds, string eventSetupBalancingData, Action<FetchEventCompetitorsSharedDataObject> callback, bool triggeredForced)
        {
            var result = new FetchEventCompetitorsSharedDataObject();
            var player = context.Player;

            EventSetupBalancingData currentJoinedEvent = null;
            EventBalancingData eventBalancing = null;

            // The lookups short-circuit, so balancing is only looked up when the setup was found;
            // both out values are used by the continuation lambdas.
            if (!context.Player.SocialEnvironment.EventEnvironment.TryGetCurrentEventSetup(out currentJoinedEvent, m_eventSetupProvider)
                || !context.Player.SocialEnvironment.EventEnvironment.TryGetCurrentEventBalancing(out eventBalancing, m_eventSetupProvider, m_eventProvider))
            {
                result.Error = FetchCompetitorRequestError.InvalidLeaderboardId;
                m_logger.Error(GetType(), "Cannot Finish joined Event because does not exist in balancing!");
                callback(result);
                return;
            }
            
            // Balancing caps how many members are fetched per group: OwnRankingMaxMembers for the
            // player group, OtherRankingMaxMembers for the clan group.
            var finalFetchAmount = eventBalancing.OwnRankingMaxMembers;
            var finalOtherFetchAmount = eventBalancing.OtherRankingMaxMembers;
            switch (eventBalancing.EventScoreArchetype)
            { 
                case EventScoreArchetype.PlayerRankings:
                    // The stored EventOwnGroupId is passed back to the leaderboard, and the lambda
                    // captures context, event, balancing, result and triggeredForced so the chain
                    // can continue after the asynchronous reply.
                    context.FetchEventPlayerRankingsCompetitorsCallbackRequest(player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId, eventSetupBalancingData, player.SocialEnvironment.Data.SocialId, finalFetchAmount, (id, error, text, members) => OnFetchRegularCompetitorsForPlayerRankings(id, error, text, members, context, currentJoinedEvent, eventBalancing, result, triggeredForced, callback));
                    break;
                case EventScoreArchetype.ClanRankings:
                    context.FetchEventPlayerAndClanRankingsCompetitorsCallbackRequest(player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId, player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId, eventSetupBalancingData, player.SocialEnvironment.Data.SocialId, finalFetchAmount, finalOtherFetchAmount, (id, clanId, error, text, members, clans) => OnFetchRegularCompetitorsForClanRankings(id, clanId, error, text, members, clans, context, currentJoinedEvent, eventBalancing, result, triggeredForced, callback));
                    break;
                case EventScoreArchetype.Collection:
                    callback(result);
                    break;
                case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Refuses while the joined event is still running (EventNotOver) and when its setup or
        /// balancing is missing (EventNotExisting). Ranked archetypes fetch competitors and then
        /// final scores before rewarding; Collection rewards straight from the player's inventory
        /// score. Rewarded paths end in SuccesfulFinishEventAndReturn, which clears the joined
        /// event.
        /// </summary>
        public void FinishEvent(IServerContext context, string eventSetupBalancingData, Action<FinishEventSharedDataObject> callback)
        {
            var result = new FinishEventSharedDataObject();
            if (!context.Player.SocialEnvironment.EventEnvironment.IsJoinedEventOver(m_eventSetupProvider, m_timingService))
            {
                result.Error = FinishEventRequestError.EventNotOver;
                result.JoinedEventSetupNameId = context.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId;
                m_logger.Error(GetType(), "Cannot Finish joined Event because it is still running!");
                callback(result);
                return;
            }

            EventSetupBalancingData currentJoinedEvent = null;
            EventBalancingData eventBalancing = null;

            if (!context.Player.SocialEnvironment.EventEnvironment.TryGetCurrentEventSetup(out currentJoinedEvent, m_eventSetupProvider)
             || !context.Player.SocialEnvironment.EventEnvironment.TryGetCurrentEventBalancing(out eventBalancing, m_eventSetupProvider, m_eventProvider))
            {
                // OwnRank is set to 0 explicitly so the client sees no placement on this failure.
                result.OwnRank = 0;
                result.Error = FinishEventRequestError.EventNotExisting;
                m_logger.Error(GetType(), "Cannot Finish joined Event because does not exist in balancing!");
                callback(result);
                return;
            }
            switch (eventBalancing.EventScoreArchetype)
            {
                case EventScoreArchetype.PlayerRankings:
                    // The true argument marks this as the final fetch; the continuation receives a
                    // FinishEventSharedDataObject rather than the competitor result.
                    context.FetchEventPlayerRankingsCompetitorsCallbackRequest(context.Player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId, eventSetupBalancingData, context.Player.SocialEnvironment.Data.SocialId, eventBalancing.OwnRankingMaxMembers, (mappedGroupId, errorIn, errorText, groupMembers) => OnFetchResultCompetitorsForPlayerRankings(mappedGroupId, errorIn, errorText, groupMembers, context, currentJoinedEvent, eventBalancing, result, true, callback));
                    break;
                case EventScoreArchetype.ClanRankings:
                    // Unlike the player-only path, the clan path has no fallback for a missing
                    // group; any fetch error fails the finish.
                    context.FetchEventPlayerAndClanRankingsCompetitorsCallbackRequest(context.Player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId, context.Player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId, eventSetupBalancingData, context.Player.SocialEnvironment.Data.SocialId, eventBalancing.OwnRankingMaxMembers, eventBalancing.OtherRankingMaxMembers,  (mappedGroupId, clanGroupId, errorIn, errorText, groupMembers, clans) => OnFetchResultCompetitorsForClanRankings(mappedGroupId, clanGroupId, errorIn, errorText, groupMembers, clans, context, currentJoinedEvent, eventBalancing, result, true, callback));
                    break;
                case EventScoreArchetype.Collection:
                    // Collection events skip the leaderboard entirely; the score comes from the
                    // inventory item.
                    FinishCollectionEvent(context, currentJoinedEvent, eventBalancing, result, callback);
                    break;
                case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Reads the player's item_points_eventscore for this event as the score; ownRank 0 is
        /// passed, but RewardEvent's Collection branch derives its tier from the score, not from
        /// the rank. Rewards are granted inside an observed block before cleanup.
        /// </summary>
        private void FinishCollectionEvent(IServerContext context, EventSetupBalancingData currentJoinedEvent, EventBalancingData eventBalancing, FinishEventSharedDataObject resultDataObject, Action<FinishEventSharedDataObject> callback)
        {
            var player = context.Player;
            int ownRank = 0;
            long ownScore = m_inventoryService.GetItemValue(context.Player.Inventory, "item_points_eventscore", currentJoinedEvent.NameId);

            player.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges, resultDataObject.SocialChanges, () =>
            {
                RewardEvent(context, eventBalancing, ownRank, ownScore, 0, 0, resultDataObject);
                return true;
            }, m_logger);
            SuccesfulFinishEventAndReturn(context, resultDataObject, callback);
        }

        /// <summary>
        /// Refreshes event state to get the balancing, then in one observed block clears the joined
        /// id, quest association and group ids, removes the event's clan quests and despawns every
        /// held collectible. The callback fires only after these changes are recorded.
        /// </summary>
        private void SuccesfulFinishEventAndReturn(IServerContext context, FinishEventSharedDataObject result, Action<FinishEventSharedDataObject> callback)
        {
            var eventState = context.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupProvider, m_eventProvider, m_inventoryService,
                context.Player.Inventory, m_timingService, m_logger);

            context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                // Must run before the joined id is cleared on the next lines, otherwise
                // ResolvedEventSetupNameId would be empty.
                result.ResolvedEventSetupNameId = context.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId;
                result.JoinedEventSetupNameId = "";
                context.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId = "";
                context.Player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId = "";
                result.CurrentEventQuestsAssociatedEventId = "";
                ResetGroupIds(context.Player.SocialEnvironment.EventEnvironment, result);
                // Quests are removed by the ClanQuests keys of the balancing, and each key is
                // reported in EventQuestsToRemove whether or not the player held it.
                if (eventState.m_EventBalanicng.ClanQuests != null)
                {
                    foreach (var questKey  in eventState.m_EventBalanicng.ClanQuests.Keys)
                    {
                        context.Player.QuestLog.RemoveQuestFromLog(questKey);
                        result.EventQuestsToRemove.Add(questKey);
                    }
                }
                
                // Each battle, town or island collectible is removed in the full amount the player
                // holds, so none outlive the event.
                foreach(var itemToRemove in eventState.m_EventBalanicng.EventSpawnLootDropTables)
                {
                    if(itemToRemove.SpawnObjectType == EventSpawnObjectType.BattleCollectibles || itemToRemove.SpawnObjectType == EventSpawnObjectType.TownCollectibles || itemToRemove.SpawnObjectType == EventSpawnObjectType.IslandCollectibles)
                    {
                        m_serverLogic.ServerLogicInventory.RemoveItem(context,
                            itemToRemove.NameId, m_inventoryService.GetItemValue(context.Player.Inventory, itemToRemove.NameId), "collectible despawn", "");
                    }
                }
                return true;
            }, m_logger);
            callback(result);
        }

        /// <summary>
        /// Both group ids are cleared on the player and mirrored into the result, so the next event
        /// starts with no leaderboard group and the client drops its stored ids.
        /// </summary>
        private void ResetGroupIds(EventEnvironmentSharedGameData eventEnvironmentSharedGameData, FinishEventSharedDataObject result)
        {
            eventEnvironmentSharedGameData.Data.EventOtherGroupId = "";
            eventEnvironmentSharedGameData.Data.EventOwnGroupId = "";
            result.OtherGroupId = eventEnvironmentSharedGameData.Data.EventOtherGroupId;
            result.OwnGroupId = eventEnvironmentSharedGameData.Data.EventOwnGroupId;
        }

        /// <summary>
        /// Turns a placement into loot: picks rank tables, generates drops through
        /// GenerateAndExecuteLoot, then grants own and other drops in one RewardLoot call tagged
        /// EventReward. PlayerRankings uses primary tables for yourRank; ClanRankings adds
        /// secondary tables for otherRank; Collection maps yourScore to a tier through secondary
        /// tables and rewards primary tables of that tier.
        /// </summary>
        private void RewardEvent(IServerContext context, EventBalancingData eventBalancing, int yourRank, long yourScore, int otherRank, long otherScore, FinishEventSharedDataObject result)
        {
            var primaryLootTablesPerRank = eventBalancing.PrimaryEventLootTablesPerRank;
            var secondaryLootTablesPerRank = eventBalancing.SecondaryEventLootTablesPerRank;

            var rewardLootTables = new List<LootDropTable>();

            switch (eventBalancing.EventScoreArchetype)
            {
                case EventScoreArchetype.PlayerRankings:
                    // Rank 0 means the player was not found on the board, so no tables are picked
                    // and OwnRank is left as is.
                    if (yourRank == 0) //dont give loot for 0 rank! safety first
                        break;
                    foreach (var rankTable in primaryLootTablesPerRank)
                    {
                        // Every primary entry whose KeyId equals the rank is used. Example: rank 3
                        // with entries keyed 1, 2, 3, 3 adds both rank-3 entries with their Amount
                        // and NameId.
                        if(rankTable.KeyId != yourRank)
                            continue;
                        rewardLootTables.Add(new LootDropTable() {Amount = rankTable.Amount, NameId = rankTable.NameId});
                    }
                    result.OwnRank = yourRank;
                    // Generated drops are stored on the result first; they are granted to the
                    // inventory only by the RewardLoot call at the end.
                    result.OwnRawDrops = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, rewardLootTables, 1, context.Player);
                    break;
                case EventScoreArchetype.ClanRankings:
                    if (yourRank > 0)
                    {
                        foreach (var rankTable in primaryLootTablesPerRank)
                        {
                            if (rankTable.KeyId != yourRank)
                                continue;
                            rewardLootTables.Add(new LootDropTable() { Amount = rankTable.Amount, NameId = rankTable.NameId });
                        }
                        result.OwnRank = yourRank;
                        result.OwnRawDrops = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, rewardLootTables, 1, context.Player);
                        // Cleared so the clan reward pass below does not regenerate the player's
                        // own rank tables.
                        rewardLootTables.Clear();
                    }
                    // otherRank is the clan's rank; a clan not found on the clan board stays at 0
                    // and earns nothing.
                    if (otherRank > 0)
                    {
                        foreach (var rankTable in secondaryLootTablesPerRank)
                        {
                            if (rankTable.KeyId != otherRank)
                                continue;
                            rewardLootTables.Add(new LootDropTable() { Amount = rankTable.Amount, NameId = rankTable.NameId });
                        }
                        result.OtherRank = otherRank;
                        result.OtherRawDrops = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, rewardLootTables, 1, context.Player);
                    }
                    break;
                case EventScoreArchetype.Collection:
                    // Secondary entries act as score thresholds read in list order: each whose
                    // Amount is at most the score sets keyId, and the first above the score stops
                    // the walk. Example: (1,100), (2,250), (3,500) with score 300 give keyId 2;
                    // score 50 gives keyId 0.
                    int keyId = 0;

                    foreach (var rankTable in secondaryLootTablesPerRank)
                    {
                        if (yourScore >= rankTable.Amount)
                            keyId = rankTable.KeyId;
                        else
                            break;
                    }

                    // The tier found above selects primary entries by KeyId, the same way a rank
                    // does in the ranked archetypes.
                    foreach (var rankTable in primaryLootTablesPerRank)
                    {
                        if (rankTable.KeyId != keyId)
                            continue;
                        rewardLootTables.Add(new LootDropTable() { Amount = rankTable.Amount, NameId = rankTable.NameId });
                    }

                    // For Collection the reported OwnRank is the reached tier, not a leaderboard
                    // position.
                    result.OwnRank = keyId;
                    result.OwnRawDrops = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, rewardLootTables, 1, context.Player);
                    break;
                case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Nothing is granted when no drops were generated.
            if (result.OwnRawDrops.Count <= 0 && result.OtherRawDrops.Count <= 0)
                return; 
            // Own drops come first, then other drops, so both reward sets are granted together
            // under the same EventReward reason.
            var loot = new List<LootDropResult>(result.OwnRawDrops);
            loot.AddRange(result.OtherRawDrops);
            m_serverLogic.ServerLogicInventory.RewardLoot(context, loot, new Dictionary<string, string>() { { "AddReason", "EventReward" } }, EquipmentSource.NoValue, "");
        }

        /// <summary>
        /// On a fetch error the callback gets the result without an Error code; the failure is only
        /// logged. On success the mapped group id is stored on the player and result, and the group
        /// members' scores are fetched; the player-only path passes null clan scores and an empty
        /// clan group id.
        /// </summary>
        private void OnFetchRegularCompetitorsForPlayerRankings(string mappedGroupId, LeagueRequestError errorIn, string errorText, List<string> groupMembers, IServerContext context, EventSetupBalancingData currentJoinedEvent, EventBalancingData eventBalancing, FetchEventCompetitorsSharedDataObject resultDataObject, bool triggeredForced, Action<FetchEventCompetitorsSharedDataObject> callback)
        {
            var player = context.Player;
            if (errorIn != LeagueRequestError.None)
            {
                m_logger.Error(GetType(), "Fetch Competitors failed with error: " + errorIn);
                callback(resultDataObject);
                return;
            }
            // Storing the mapped id makes later competitor fetches and FinishEvent ask for the
            // same group.
            player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId = mappedGroupId;
            resultDataObject.OwnGroupId = mappedGroupId;
            context.FetchEventPlayerRankingScoresCallbackRequest(currentJoinedEvent.NameId, groupMembers,
                (error, text, scores) => OnFetchedRegularScores(context, currentJoinedEvent, eventBalancing, resultDataObject, scores, null, error, mappedGroupId, "", text, triggeredForced, callback));
        }
        /// <summary>
        /// Clan variant of the handler above: stores both the player group and clan group ids, then
        /// fetches player and clan scores together before continuing in OnFetchedRegularScores.
        /// </summary>
        private void OnFetchRegularCompetitorsForClanRankings(string mappedGroupId, string mappedClanGroupId,  LeagueRequestError errorIn, string errorText, List<string> members, List<string> clans, IServerContext context, EventSetupBalancingData currentJoinedEvent, EventBalancingData eventBalancing, FetchEventCompetitorsSharedDataObject resultDataObject, bool triggeredForced, Action<FetchEventCompetitorsSharedDataObject> callback)
        {
            var player = context.Player;
            if (errorIn != LeagueRequestError.None)
            {
                m_logger.Error(GetType(), "Fetch Competitors failed with error: " + errorIn);
                callback(resultDataObject);
                return;
            }
            player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId = mappedGroupId;
            player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId = mappedClanGroupId;
            resultDataObject.OwnGroupId = mappedGroupId;
            resultDataObject.OtherGroupId = mappedClanGroupId;
            context.FetchEventPlayerAndClanRankingScoresCallbackRequest(currentJoinedEvent.NameId, members, clans,
            (error, text, scores, clanScores) => OnFetchedRegularScores(context, currentJoinedEvent, eventBalancing, resultDataObject, scores, clanScores, error, mappedGroupId, mappedClanGroupId, text, triggeredForced, callback));
        }


        /// <summary>
        /// Besides normal errors, InvalidGroupId and NotJoinedLeague are answered by building a
        /// one-entry board from the player's inventory score and continuing as a success. Other
        /// errors fail with EventFetchCompetitorsFailed and echo the joined id. On success the
        /// group id is stored and final scores are fetched.
        /// </summary>
        private void OnFetchResultCompetitorsForPlayerRankings(string mappedGroupId, LeagueRequestError errorIn, string errorText, List<string> groupMembers, IServerContext context, EventSetupBalancingData currentJoinedEvent, EventBalancingData eventBalancing, FinishEventSharedDataObject resultDataObject, bool final, Action<FinishEventSharedDataObject> callback)
        {
            var player = context.Player;

            //Hack: special case for event that started after the player logged in
            if (errorIn == LeagueRequestError.InvalidGroupId || errorIn == LeagueRequestError.NotJoinedLeague)
            {
                m_logger.Error(GetType(), "Fetch Competitors skipped with error: " + errorIn);

                // The synthetic entry ranks the player at OwnRankingMaxMembers, i.e. last place of
                // a full group. Example: with OwnRankingMaxMembers 50, the rank-50 primary tables
                // are used for the reward.
                OnFetchedFinalScores(context, currentJoinedEvent, eventBalancing, resultDataObject, new LeaderboardScores()
                {
                    LeaderBoardEntries = new List<LeaderBoardScore>()
                    {
                        new LeaderBoardScore()
                        {
                            Points = m_inventoryService.GetItemValue(player.Inventory, "item_points_eventscore", currentJoinedEvent.NameId),
                            Rank = eventBalancing.OwnRankingMaxMembers,
                            UniqueId = player.SocialEnvironment.Data.SocialId
                        }
                    }
                },
                    LeagueRequestError.None, "", callback);
                return;
            }

            // Any other error stops the finish; the joined id is kept and echoed, so the player
            // can retry later.
            if (errorIn != LeagueRequestError.None)
            {
                resultDataObject.JoinedEventSetupNameId = context.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId;
                resultDataObject.Error = FinishEventRequestError.EventFetchCompetitorsFailed;
                resultDataObject.ErrorText = errorText;
                m_logger.Error(GetType(), "Fetch Competitors failed with error: " + errorIn);

                callback(resultDataObject);
                return;
            }
            // Only after a successful fetch is the group id stored and the score request issued.
            player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId = mappedGroupId;
            resultDataObject.OwnGroupId = mappedGroupId;
            context.FetchEventPlayerRankingScoresCallbackRequest(currentJoinedEvent.NameId, groupMembers,
                (error, text, scores) => OnFetchedFinalScores(context, currentJoinedEvent, eventBalancing, resultDataObject, scores, error, text, callback));
        }
        /// <summary>
        /// Finishing path for clan rankings: any error fails with EventFetchCompetitorsFailed, with
        /// no synthetic fallback. On success both group ids are stored and player and clan scores
        /// are fetched for reward calculation.
        /// </summary>
        private void OnFetchResultCompetitorsForClanRankings(string mappedGroupId, string mappedClanGroupId, LeagueRequestError errorIn, string errorText, List<string> members, List<string> clans, IServerContext context, EventSetupBalancingData currentJoinedEvent, EventBalancingData eventBalancing, FinishEventSharedDataObject resultDataObject, bool triggeredForced, Action<FinishEventSharedDataObject> callback)
        {
            var player = context.Player;
            if (errorIn != LeagueRequestError.None)
            {
                resultDataObject.JoinedEventSetupNameId = context.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId;
                resultDataObject.Error = FinishEventRequestError.EventFetchCompetitorsFailed;
                resultDataObject.ErrorText = errorText;
                m_logger.Error(GetType(), "Fetch Competitors failed with error: " + errorIn);
                callback(resultDataObject);
                return;
            }
            player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId = mappedGroupId;
            player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId = mappedClanGroupId;
            resultDataObject.OwnGroupId = mappedGroupId;
            resultDataObject.OtherGroupId = mappedClanGroupId;
            context.FetchEventPlayerAndClanRankingScoresCallbackRequest(currentJoinedEvent.NameId, members, clans,
            (error, text, scores, clanScores) => OnFetchedFinalClanRankingScores(context, currentJoinedEvent, eventBalancing, resultDataObject, scores, clanScores, error, text, callback));
        }

        /// <summary>
        /// Fills members and group ids for display. A score error sets UnableToFetchScores. When
        /// triggeredForced is set, the competitor update timer is restarted at the current
        /// timestamp.
        /// </summary>
        private void OnFetchedRegularScores(IServerContext context, EventSetupBalancingData currentJoinedEvent, EventBalancingData eventBalancing, FetchEventCompetitorsSharedDataObject resultDataObject, LeaderboardScores scores, LeaderboardScores otherScores, LeagueRequestError error, string ownGroupId, string otherGroupId, string errorText, bool triggeredForced, Action<FetchEventCompetitorsSharedDataObject> callback)
        {
            if (error != LeagueRequestError.None)
            {
                resultDataObject.Error = FetchCompetitorRequestError.UnableToFetchScores;
                resultDataObject.ErrorText = errorText;
                m_logger.Error(GetType(), "Fetch Regular Scores failed with error: " + error);
                callback(resultDataObject);
                return;
            }
            resultDataObject.OwnGroupMembers = scores;
            resultDataObject.OwnGroupId = ownGroupId;
            resultDataObject.OtherGroupMembers = otherScores;
            resultDataObject.OtherGroupId = otherGroupId;

            if (triggeredForced)
            {
                // Fresh quest and social change objects are passed, so only the inventory changes
                // from the timer reset reach the result.
                context.Player.ObservePlayerChanges(resultDataObject.InventoryChanges, new QuestChangesSharedDataObject(), new SocialChangesSharedDataObject(), () =>
                {
                    // Restarting the competitors timer at now delays the next scheduled competitor
                    // update by a full interval.
                    m_inventoryService.AddOrUpdateTimer(context.Player.Inventory, ServerLogicManagedFrequentUpdate.TIMER_UPDATE_EVENT_COMPETITORS_ID, m_timingService.GetCurrentTimestamp());
                    return true;
                }, m_logger);
            }
            callback(resultDataObject);
        }

        /// <summary>
        /// On a score error it fails with EventFetchCompetitorsScoresFailed and keeps the joined
        /// id. Otherwise it scans the board for the player's SocialId to get rank and score,
        /// rewards, and finishes the event.
        /// </summary>
        private void OnFetchedFinalScores(IServerContext context, EventSetupBalancingData currentJoinedEvent, EventBalancingData eventBalancing, FinishEventSharedDataObject resultDataObject, LeaderboardScores scores, LeagueRequestError error, string errorText, Action<FinishEventSharedDataObject> callback)
        {
            if (error != LeagueRequestError.None)
            {
                resultDataObject.JoinedEventSetupNameId = context.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId;
                resultDataObject.Error = FinishEventRequestError.EventFetchCompetitorsScoresFailed;
                resultDataObject.ErrorText = errorText;
                m_logger.Error(GetType(), "Fetch Final Scores failed with error: " + error);
                callback(resultDataObject);
                return;
            }
            
            var player = context.Player;
            int ownRank = 0;
            long ownScore = 0;
            resultDataObject.OwnGroupMembers = scores;
            // If the player is absent, rank stays 0 and PlayerRankings grants nothing; if the id
            // appears more than once, the last entry wins.
            foreach (var entry in scores.LeaderBoardEntries)
            {
                if (entry.UniqueId == player.SocialEnvironment.Data.SocialId)
                {
                    ownRank = entry.Rank;
                    ownScore = entry.Points;
                }
            }
            // Rewards run in their own observed block before SuccesfulFinishEventAndReturn clears
            // the event, so both sets of changes reach the result.
            player.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges, resultDataObject.SocialChanges, () =>
            {
                RewardEvent(context, eventBalancing, ownRank, ownScore, 0, 0, resultDataObject);
                return true;
            }, m_logger);
            SuccesfulFinishEventAndReturn(context, resultDataObject, callback);
        }
        /// <summary>
        /// Clan counterpart of OnFetchedFinalScores: also scans the clan board for the player's
        /// CurrentClanId and passes that rank and score as the other placement to RewardEvent.
        /// </summary>
        private void OnFetchedFinalClanRankingScores(IServerContext context, EventSetupBalancingData currentJoinedEvent, EventBalancingData eventBalancing, FinishEventSharedDataObject resultDataObject, LeaderboardScores scores, LeaderboardScores clanScores, LeagueRequestError error, string errorText, Action<FinishEventSharedDataObject> callback)
        {
            if (error != LeagueRequestError.None)
            {
                resultDataObject.JoinedEventSetupNameId = context.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId;
                resultDataObject.Error = FinishEventRequestError.EventFetchCompetitorsScoresFailed;
                resultDataObject.ErrorText = errorText;
                m_logger.Error(GetType(), "Fetch Final Scores failed with error: " + error);
                callback(resultDataObject);
                return;
            }
            
            var player = context.Player;
            int ownRank = 0;
            long ownScore = 0;
            int ownClanRank = 0;
            long ownClanScore = 0;
            resultDataObject.OwnGroupMembers = scores;
            resultDataObject.OtherGroupMembers = clanScores;
            foreach (var entry in scores.LeaderBoardEntries)
            {
                if (entry.UniqueId == player.SocialEnvironment.Data.SocialId)
                {
                    ownRank = entry.Rank;
                    ownScore = entry.Points;
                }
            }
            // A null clan board is tolerated; the clan rank then stays 0 and no secondary rewards
            // are given.
            if (clanScores != null)
            {
                foreach (var entry in clanScores.LeaderBoardEntries)
                {
                    if (entry.UniqueId == player.SocialEnvironment.Data.CurrentClanId)
                    {
                        ownClanRank = entry.Rank;
                        ownClanScore = entry.Points;
                    }
                }
            }
            player.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges, resultDataObject.SocialChanges, () =>
            {
                RewardEvent(context, eventBalancing, ownRank, ownScore, ownClanRank, ownClanScore, resultDataObject);
                return true;
            }, m_logger);
            SuccesfulFinishEventAndReturn(context, resultDataObject, callback);
        }

        /// <summary>
        /// Only allowed while the player is joined (running or finished). The first spawn table of
        /// the requested type whose item the player holds decides the collectible and its point
        /// value. One collectible is removed and that many event points are added. Example: a table
        /// with Amount 5 and 3 held leaves 2 held and adds 5 points.
        /// </summary>
        public void CollectEventItem(IServerContext context, EventSpawnObjectType collectableType , Action<CollectEventItemSharedDataObject> callback )
        {
            var player = context.Player;
            var result = new CollectEventItemSharedDataObject();

            var eventEnvironment = context.Player.SocialEnvironment.EventEnvironment;
            var eventState = context.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupProvider, m_eventProvider, m_inventoryService,
                        context.Player.Inventory, m_timingService, m_logger, true);
            var eventBalancing = eventState.m_EventBalanicng;

            // Players not joined to an event cannot convert collectibles into points, even if they
            // still hold some.
            if ((eventState.m_EventState != EventState.JoinedRunning && eventState.m_EventState != EventState.JoinedFinished))
            {
                result.Error = CollectEventItemRequestError.NoEventRunning;
                callback(result);
                return;
            }

            var eventItem = eventEnvironment.GetCurrentOrNextEvent(m_eventSetupProvider, m_timingService);

            bool containsKey = false;
            int pointValue = 0;
            string collectibleItemString = null;
            // Tables of other spawn types and collectibles not held are skipped; the loop stops at
            // the first usable table, so table order decides which item is consumed.
            foreach (var lootTable in eventBalancing.EventSpawnLootDropTables)
            {
                if (lootTable.SpawnObjectType != collectableType)
                    continue;
                if (m_inventoryService.GetItemValue(context.Player.Inventory, lootTable.NameId) < 1)
                    continue;
                containsKey = true;
                pointValue = lootTable.Amount;
                collectibleItemString = lootTable.NameId;
                break;
            }

            if (!containsKey)
            {
                result.Error = CollectEventItemRequestError.NoItemsToCollect;
                callback(result);
                return;
            }
            
            context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
                {
                    m_serverLogic.ServerLogicInventory.RemoveItem(context, collectibleItemString, 1, "collected", "");
                    // The table's Amount is the number of points granted per collectible
                    // collected.
                    m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_points_eventscore", pointValue, "foundCollectible", EquipmentSource.NoValue, "");

                    return true; 
                }, m_logger);
            callback(result);
        }
        /// <summary>
        /// With no running event, held collectibles are despawned and NoEventRunning is returned.
        /// Otherwise four inventory timers (town and island, spawn and despawn) count finished
        /// cycles; that many collectibles are added or removed, capped by the event's maximum
        /// counts, and each timer start moves forward by the consumed cycles.
        /// </summary>
        public void SpawnEventItems(IServerContext context, Action<SpawnEventItemsSharedDataObject> callback)
        {
            var player = context.Player;
            var result = new SpawnEventItemsSharedDataObject();
            var eventEnvironment = context.Player.SocialEnvironment.EventEnvironment;
            var currentStateSetup = context.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupProvider, m_eventProvider, m_inventoryService,
                            player.Inventory, m_timingService, m_logger);

            // The balancing from the refreshed state is still used here to know which collectible
            // items to remove.
            if (!eventEnvironment.IsEventRunning(m_eventSetupProvider, m_timingService, m_inventoryService, player.Inventory))
            {
                result.Error = SpawnEventItemsRequestError.NoEventRunning;
                player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
                    {
                        foreach (var itemToRemove in currentStateSetup.m_EventBalanicng.EventSpawnLootDropTables)
                        {
                            if (itemToRemove.SpawnObjectType == EventSpawnObjectType.BattleCollectibles || itemToRemove.SpawnObjectType == EventSpawnObjectType.TownCollectibles || itemToRemove.SpawnObjectType == EventSpawnObjectType.IslandCollectibles)
                            {
                                m_serverLogic.ServerLogicInventory.RemoveItem(context,
                                    itemToRemove.NameId, m_inventoryService.GetItemValue(context.Player.Inventory, itemToRemove.NameId), "collectible despawn", "");
                            }
                        }
                        return true; }, m_logger);
                callback(result);
                return; 
            }

            // The event timer's start timestamp seeds any missing spawn timers; without a timer no
            // spawning is computed.
            var currentTimer = eventEnvironment.EventStateSetup.m_EventTimer;
            if (currentTimer == null)
            {
                result.Error = SpawnEventItemsRequestError.NoEventRunning;
                callback(result);
                return;
            }
            // An empty id remains when the balancing has no table of that type; if several match,
            // the last one wins.
            string townCollectibleItemId = "";
            string islandCollectibleItemId = "";
            foreach (var lootDrop in currentStateSetup.m_EventBalanicng.EventSpawnLootDropTables)
            {
                if (lootDrop.SpawnObjectType == EventSpawnObjectType.TownCollectibles)
                {
                    townCollectibleItemId = lootDrop.NameId;
                }
                else if (lootDrop.SpawnObjectType == EventSpawnObjectType.IslandCollectibles)
                {
                    islandCollectibleItemId = lootDrop.NameId;
                }
            }

            var townTimerName = "timer_event_collectible_town";
            var islandTimerName = "timer_event_collectible_island";


            // A type spawns only if EventSpawnMaximumCounts has an entry for it; that entry is
            // also the cap on held items.
            bool spawnTownItems = eventEnvironment.EventStateSetup.m_EventBalanicng.EventSpawnMaximumCounts.ContainsKey(EventSpawnObjectType.TownCollectibles);
            bool spawnIslandItems = eventEnvironment.EventStateSetup.m_EventBalanicng.EventSpawnMaximumCounts.ContainsKey(EventSpawnObjectType.IslandCollectibles);

            TimerSharedGameData oldTownSpawn = null;
            // Missing timers are created starting at the event start, so the first request counts
            // every cycle elapsed since the event began.
            if (!m_inventoryService.TryGetTimerGameData(context.Player.Inventory, townTimerName + "_spawn", "", out oldTownSpawn))
            {
                oldTownSpawn = m_inventoryService.AddOrUpdateTimer(player.Inventory, townTimerName + "_spawn", eventEnvironment.EventStateSetup.m_EventTimer.Data.StartTimeStamp);
            }
            TimerSharedGameData oldTownDespawn = null;
            if (!m_inventoryService.TryGetTimerGameData(context.Player.Inventory, townTimerName + "_despawn", "", out oldTownDespawn))
            {
                oldTownDespawn = m_inventoryService.AddOrUpdateTimer(player.Inventory, townTimerName + "_despawn", eventEnvironment.EventStateSetup.m_EventTimer.Data.StartTimeStamp);
            }
            TimerSharedGameData oldIslandSpawn = null;
            if (!m_inventoryService.TryGetTimerGameData(context.Player.Inventory, islandTimerName + "_spawn", "", out oldIslandSpawn))
            {
                oldIslandSpawn = m_inventoryService.AddOrUpdateTimer(player.Inventory, islandTimerName + "_spawn", eventEnvironment.EventStateSetup.m_EventTimer.Data.StartTimeStamp);
            }
            TimerSharedGameData oldIslandDespawn = null;
            if (!m_inventoryService.TryGetTimerGameData(context.Player.Inventory, islandTimerName + "_despawn", "", out oldIslandDespawn))
            {
                oldIslandDespawn = m_inventoryService.AddOrUpdateTimer(player.Inventory, islandTimerName + "_despawn", eventEnvironment.EventStateSetup.m_EventTimer.Data.StartTimeStamp);
            }
            

            //Time based Events!
            if (spawnTownItems)
            {
                // Counts are set only for types that spawn; GetTimesFinished gives the number of
                // completed cycles used below.
                result.TownItemsToAdd = oldTownSpawn.GetTimesFinished(player.Inventory);
                result.TownItemsToRemove = oldTownDespawn.GetTimesFinished(player.Inventory);
            }
            if (spawnIslandItems)
            {
                result.IslandItemsToAdd = oldIslandSpawn.GetTimesFinished(player.Inventory);
                result.IslandItemsToRemove = oldIslandDespawn.GetTimesFinished(player.Inventory);
            }

            // Each start advances by whole consumed cycles only, keeping partial progress.
            // Example: start 1000, duration 600, two finished cycles give a new start of 2200, so
            // a later check counts the next cycle from 2200.
            var newTownSpawnStartTime = oldTownSpawn.Data.StartTimeStamp + (long)result.TownItemsToAdd * oldTownSpawn.DurationInSeconds;
            var newTownDespawnStartTime = oldTownDespawn.Data.StartTimeStamp + (long)result.TownItemsToRemove * oldTownDespawn.DurationInSeconds;

            var newIslandSpawnStartTime = oldIslandSpawn.Data.StartTimeStamp + (long)result.IslandItemsToAdd * oldIslandSpawn.DurationInSeconds;
            var newIslandDespawnStartTime = oldIslandDespawn.Data.StartTimeStamp + (long)result.IslandItemsToRemove * oldIslandDespawn.DurationInSeconds;


            var eventData = eventEnvironment.EventStateSetup.m_EventBalanicng;

            int townMax = 0;
            int islandMax = 0;

            if (spawnTownItems)
                townMax = eventData.EventSpawnMaximumCounts[EventSpawnObjectType.TownCollectibles];
            if (spawnIslandItems)
                islandMax = eventData.EventSpawnMaximumCounts[EventSpawnObjectType.IslandCollectibles];

            // All four timers are rewritten in one observed block, even for types that do not
            // spawn.
            player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                m_inventoryService.AddOrUpdateTimer(player.Inventory, townTimerName + "_spawn", newTownSpawnStartTime);
                m_inventoryService.AddOrUpdateTimer(player.Inventory, townTimerName + "_despawn", newTownDespawnStartTime);
                m_inventoryService.AddOrUpdateTimer(player.Inventory, islandTimerName + "_spawn", newIslandSpawnStartTime);
                m_inventoryService.AddOrUpdateTimer(player.Inventory, islandTimerName + "_despawn", newIslandDespawnStartTime);
                if (spawnTownItems)
                {
                    var oldTownCollectibleCount = m_inventoryService.GetItemValue(context.Player.Inventory, townCollectibleItemId);
                    // Despawn runs first and never removes more than held; the count is read
                    // again, and spawning fills only up to the cap. Example: cap 5, held 4, remove
                    // 1, add 3 leaves 3, then adds min(3, 2) = 2 for 5.
                    m_serverLogic.ServerLogicInventory.RemoveItem(context, townCollectibleItemId, Math.Min(result.TownItemsToRemove, oldTownCollectibleCount), "collectible despawn", "");
                    oldTownCollectibleCount = m_inventoryService.GetItemValue(context.Player.Inventory, townCollectibleItemId);
                    m_serverLogic.ServerLogicInventory.AddItem(context, 1, townCollectibleItemId, Math.Min(result.TownItemsToAdd, townMax - oldTownCollectibleCount), "collectibles spawn", EquipmentSource.NoValue, "");
                }
                if (spawnIslandItems)
                {
                    var oldIslandCollectibleCount = m_inventoryService.GetItemValue(context.Player.Inventory, islandCollectibleItemId);
                    // Same despawn-then-spawn order as the town branch, using the island cap and
                    // island cycle counts.
                    m_serverLogic.ServerLogicInventory.RemoveItem(context, islandCollectibleItemId, Math.Min(result.IslandItemsToRemove, oldIslandCollectibleCount), "collectible despawn", "");
                    oldIslandCollectibleCount = m_inventoryService.GetItemValue(context.Player.Inventory, islandCollectibleItemId);
                    m_serverLogic.ServerLogicInventory.AddItem(context, 1, islandCollectibleItemId, Math.Min(result.IslandItemsToAdd, islandMax - oldIslandCollectibleCount), "collectibles spawn", EquipmentSource.NoValue, "");
                }

                return true;
            }, m_logger);
            callback(result);
        }
    }
}
