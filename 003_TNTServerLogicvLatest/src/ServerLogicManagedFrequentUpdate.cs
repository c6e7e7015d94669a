/*
 * Runs a fixed, ordered chain of periodic player-refresh jobs one at a time and hands one merged
 * result to the caller's callback. ExecuteManagedFrequentUpdate builds a
 * ManagedFrequentUpdateJobManager that holds the inputs, the job list and a current index.
 * ExecuteManagedFrequentUpdateJob then either skips the current job because its inventory cooldown
 * timer is still running or dispatches it to a Start method. Each Start method finishes at once
 * (skipped, or local work only) or issues a server request; the matching On...Finished handler
 * records errors, applies player changes, restarts the job's timer and calls
 * FinishManagedFrequentUpdateJob. That method stores the job's outcome, advances the index, and
 * either starts the next job or calls MergeChangesAndResolveTimers, which combines all results,
 * sets the next-update timer and invokes the callback. Earlier jobs fill id lists in the manager
 * that the friend and clan jobs read later, so the job order matters.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// Has only readonly injected services. All per-run state lives in the
    /// ManagedFrequentUpdateJobManager passed along the chain, and each
    /// ExecuteManagedFrequentUpdate call creates its own manager.
    /// </summary>
    public class ServerLogicManagedFrequentUpdate
    {
        /// <summary>
        /// Entry point to the per-area server logic (map, messages, shop, league, event, clan)
        /// whose requests the jobs start.
        /// </summary>
        private readonly ServerLogic m_serverLogic;
        private readonly ILogger m_logger;
        /// <summary>
        /// Supplies the current timestamp that every timer written here uses as its start.
        /// </summary>
        private readonly ITimingService m_timingService;
        /// <summary>
        /// Reads and writes the player's inventory timers, both the ones that gate each job and the
        /// next-update timer.
        /// </summary>
        private readonly IInventoryService m_inventoryService;


        /// <summary>
        /// Ids of inventory timers. A job's cooldown timer is looked up by its id before the job
        /// runs, and restarted by the result handler after it ran.
        /// </summary>
        public static readonly string TIMER_UPDATE_SCOUT_TARGETS_ID = "timer_update_scouttargets";
        public static readonly string TIMER_UPDATE_SCOUTS_ID = "timer_update_scouts";
        public static readonly string TIMER_FETCH_MESSAGES_ID = "timer_update_fetchmessages";
        public static readonly string TIMER_UPDATE_SPECIALOFFERS_ID = "timer_update_specialoffers";
        public static readonly string TIMER_UPDATE_EVENT_COMPETITORS_ID = "timer_update_eventcompetitors";
        public static readonly string TIMER_UPDATE_LEAGUE_COMPETITORS_ID = "timer_update_leaguecompetitors";
        public static readonly string TIMER_UPDATE_EVENT_COLLECTIBLES_ID = "timer_update_event_collectibles";
        public static readonly string TIMER_UPDATE_ACCEPTED_FRIENDS_ID = "timer_update_acceptedfriends";
        /// <summary>
        /// Written only by MergeChangesAndResolveTimers, once at the end of each run.
        /// </summary>
        public static readonly string TIMER_NEXT_FREQUENT_UPDATE_ID = "timer_update_frequent";

        public ServerLogicManagedFrequentUpdate(ServerLogic serverLogic, ILogger logger, ITimingService timingService, IInventoryService inventoryService)
        {
            m_serverLogic = serverLogic;
            m_logger = logger;
            m_timingService = timingService;
            m_inventoryService = inventoryService;
        }

        /// <summary>
        /// Starts one run. The inputs are copied into a new job manager, and its job list is then
        /// filled in a fixed order. Jobs listed in ignoreTimerFrequentUpdateJobs run even when
        /// their cooldown timer has not finished. MergeChangesAndResolveTimers calls callback with
        /// the merged result after the last job has a finish state.
        /// </summary>
        public void ExecuteManagedFrequentUpdate(IServerContext context, /* Input */
            List<FrequentUpdateJob> ignoreTimerFrequentUpdateJobs,
            bool refreshNews,
            string eventSetupBalancing,
            List<string> ownCompetitors,
            List<string> otherCompetiors,
            string leagueSetupId,
            string leagueIdentifier,
            List<string> leagueCompetitors, Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            // This manager is the per-run state handed to every later step: the request inputs,
            // the job list, m_CurrentJobIndex, and the friend and clan id lists that some jobs
            // fill for later jobs.
            var frequentUpdateJobStateObject = new ManagedFrequentUpdateJobManager
            {
                m_EventSetupBalancing = eventSetupBalancing,
                m_LeagueCompetitors = leagueCompetitors,
                m_LeagueIdentifier = leagueIdentifier,
                m_LeagueSetupId = leagueSetupId,
                m_OtherCompetiors = otherCompetiors,
                m_OwnCompetitors = ownCompetitors,
                m_RefreshNews = refreshNews,
                m_IgnoreTimerFrequentUpdateJobs = ignoreTimerFrequentUpdateJobs
            };

            // Order is significant because jobs run by list index. UpdateFriends and UpdateClans
            // must come after FetchMessages, the two competitor jobs and UpdateAcceptedFriends,
            // which collect the ids they fetch. The boolean argument is true only for the two
            // scout jobs.
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.SpawnScoutTargets, TIMER_UPDATE_SCOUT_TARGETS_ID, true));
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.UpdateScouts, TIMER_UPDATE_SCOUTS_ID, true));
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.FetchMessages, TIMER_FETCH_MESSAGES_ID, false));
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.UpdateSpecialOfferEnvironment, TIMER_UPDATE_SPECIALOFFERS_ID, false));
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.FetchEventCompetitors, TIMER_UPDATE_EVENT_COMPETITORS_ID, false));
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.UpdateEventCollectibles, TIMER_UPDATE_EVENT_COLLECTIBLES_ID, false));
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.FetchLeagueCompetitors, TIMER_UPDATE_LEAGUE_COMPETITORS_ID, false));
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.UpdateAcceptedFriends, TIMER_UPDATE_ACCEPTED_FRIENDS_ID, false));
            // UpdateFriends and UpdateClans get an empty timer id. They are therefore never
            // skipped for a running cooldown, and RefreshTimer leaves them alone. Instead, each
            // one skips itself when no ids were collected for it.
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.UpdateFriends, "", false));
            frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Add(new ManagedFrequentUpdateJobStateObject(FrequentUpdateJob.UpdateClans, "", false));

            // The chain advances through callbacks: each finished job calls back into
            // ExecuteManagedFrequentUpdateJob. Whether the whole chain has run when this call
            // returns depends on whether the server requests complete synchronously.
            ExecuteManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, callback);
        }


        /// <summary>
        /// Runs the job at m_CurrentJobIndex or skips it for cooldown. Any exception here,
        /// including one thrown by the dispatched Start method, marks the job FinishedFailed so the
        /// chain still moves on to the next job.
        /// </summary>
        private void ExecuteManagedFrequentUpdateJob(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                //Skip because of unecessary, skip because timer is not finished, dont skip because important:
                var currentFrequentUpdateJob = frequentUpdateJobStateObject.m_FrequentUpdateJobStates[frequentUpdateJobStateObject.m_CurrentJobIndex];
                // A job is skipped only when all four conditions hold: it is not in the ignore
                // list, it has a timer id, that timer exists in the inventory, and it has not
                // finished. For example, FetchMessages with an unfinished message timer is
                // skipped. The same job runs if the caller listed it in the ignore list, and a job
                // whose timer was never created runs as well.
                if (!frequentUpdateJobStateObject.m_IgnoreTimerFrequentUpdateJobs.Contains(currentFrequentUpdateJob.m_Job)
                    && !string.IsNullOrEmpty(currentFrequentUpdateJob.m_TimerId)
                    && m_inventoryService.TryGetTimerGameData(context.Player.Inventory, currentFrequentUpdateJob.m_TimerId, "", out var jobTimer)
                    && !jobTimer.IsFinished(context.Player.Inventory))
                {
                    // A cooldown skip stores no data object. It therefore adds nothing to the
                    // merged result, is not flagged for applying, and leaves its timer as it was.
                    FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                        ManagedFrequentUpdateJobFinishState.FinishedCooldownRunning, callback);
                    return;
                }

                StartExecuteCurrentJob(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
            }
            catch (Exception e)
            {
                // Only the job at the current index is failed here. Its data object is null, so
                // nothing from it is merged.
                m_logger.Fatal("ExecuteManagedFrequentUpdateJob had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                    ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
        }

        /// <summary>
        /// Maps each job kind to its Start method. Every case must lead to exactly one
        /// FinishManagedFrequentUpdateJob call, since only that call advances the chain.
        /// </summary>
        private void StartExecuteCurrentJob(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            switch (currentFrequentUpdateJob.m_Job)
            {
                case FrequentUpdateJob.SpawnScoutTargets:
                    StartSpawnScoutTargetsRequest(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                case FrequentUpdateJob.UpdateScouts:
                    StartUpdateScoutsRequest(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                case FrequentUpdateJob.FetchMessages:
                    StartFetchMessagesRequest(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                case FrequentUpdateJob.UpdateSpecialOfferEnvironment:
                    StartUpdateSpecialOfferEnvironment(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                case FrequentUpdateJob.FetchEventCompetitors:
                    StartFetchEventCompetitorsRequest(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                case FrequentUpdateJob.UpdateEventCollectibles:
                    StartUpdateEventCollectibles(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                case FrequentUpdateJob.FetchLeagueCompetitors:
                    StartFetchLeagueCompetitorsRequest(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                case FrequentUpdateJob.UpdateAcceptedFriends:
                    StartUpdateAcceptedFriendsRequest(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                case FrequentUpdateJob.UpdateFriends:
                    StartUpdateFriendsRequest(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                case FrequentUpdateJob.UpdateClans:
                    StartUpdateClansRequest(context, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                    break;
                default:
                    // A job value without a case throws here, and the caller's catch turns it into
                    // FinishedFailed for that job.
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// The result arrives in OnUpdateScoutsFinished, which picks the finish state and may
        /// derive the scouts cooldown from a timer named in the response.
        /// </summary>
        private void StartUpdateScoutsRequest(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject,
            ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob, Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            m_serverLogic.ServerLogicMap.UpdateScouts(context, (o) =>
            {
                OnUpdateScoutsFinished(context, o, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
            }, false);
        }

        /// <summary>
        /// Makes no server request. It queues every accepted friend id for the later UpdateFriends
        /// job and finishes as FinishedApplied in the same call. The empty GenericSharedDataObject
        /// supplies change containers to ObservePlayerChanges for the timer restart. It is also
        /// stored as this job's data, so MergeChangesAndResolveTimers merges it.
        /// </summary>
        private void StartUpdateAcceptedFriendsRequest(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            // A plain AddRange with no duplicate check, unlike CollectCompetitorsFriendIds. Ids
            // queued earlier by FetchMessages or the competitor jobs stay in the list alongside
            // these.
            frequentUpdateJobStateObject.m_UpdatePublicPlayerDatasToFetch.AddRange(context.Player.SocialEnvironment.Data.AcceptedFriendIds);
            var genericSharedDataObject = new GenericSharedDataObject();
            context.Player.ObservePlayerChanges(genericSharedDataObject.InventoryChanges, genericSharedDataObject.QuestChanges,
                genericSharedDataObject.SocialChanges,
                () =>
                {
                    RefreshTimer(currentFrequentUpdateJob, context.Player);
                    return true;
                }, m_logger);

            FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, genericSharedDataObject,
                ManagedFrequentUpdateJobFinishState.FinishedApplied, callback);
        }

        /// <summary>
        /// Fetches public data for every id collected so far in m_UpdatePublicPlayerDatasToFetch.
        /// With an empty list no request is made and the job is FinishedSkipped. An earlier job
        /// that was skipped for cooldown or ended with a network error contributes no ids.
        /// </summary>
        private void StartUpdateFriendsRequest(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            if (frequentUpdateJobStateObject.m_UpdatePublicPlayerDatasToFetch.Count <= 0)
            {
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                    ManagedFrequentUpdateJobFinishState.FinishedSkipped, callback);
                return;
            }

            // Nothing in this class clears the friend id list after this request. It lives only as
            // long as this run's manager.
            m_serverLogic.ServerLogicMessages
                .GetSpecificFriends(context, frequentUpdateJobStateObject.m_UpdatePublicPlayerDatasToFetch, o => { OnFetchFriendsFinished(context, o, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback); });
        }

        /// <summary>
        /// Same pattern for clans. Only CollectCompetitorsClanIds fills m_ClanPublicDatasToFetch,
        /// from the event competitors' other group. So when no event is joined, or when that job
        /// was skipped or hit a network error, this job is FinishedSkipped.
        /// </summary>
        private void StartUpdateClansRequest(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob, Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            if (frequentUpdateJobStateObject.m_ClanPublicDatasToFetch.Count <= 0)
            {
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null, ManagedFrequentUpdateJobFinishState.FinishedSkipped, callback);
                return;
            }
            m_serverLogic.ServerLogicClan.FetchSpecificPublicClans(context, frequentUpdateJobStateObject.m_ClanPublicDatasToFetch, o =>
            {
                OnFetchClansFinished(context, o, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
            });
        }

        /// <summary>
        /// The result arrives in OnSpawnScoutTargetsFinished, which bases the scout targets
        /// cooldown on the player's respawn timer when one exists.
        /// </summary>
        private void StartSpawnScoutTargetsRequest(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject,
            ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            m_serverLogic.ServerLogicMap.SpawnScoutTargets(context, o =>
            {
                OnSpawnScoutTargetsFinished(context, o, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
            }, false);
        }

        /// <summary>
        /// m_RefreshNews from the caller is passed to the shop request unchanged.
        /// </summary>
        private void StartUpdateSpecialOfferEnvironment(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            m_serverLogic.ServerLogicShop.UpdateSpecialOfferEnvironment(context, frequentUpdateJobStateObject.m_RefreshNews, o =>
            {
                OnUpdateSpecialOfferEnvironmentFinished(context, o, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
            }, false);
        }

        /// <summary>
        /// Besides the shared handling, OnFetchMessagesFinished also queues newly added friend ids
        /// for UpdateFriends.
        /// </summary>
        private void StartFetchMessagesRequest(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            m_serverLogic.ServerLogicMessages.FetchMessages(context, o =>
            {
                OnFetchMessagesFinished(context, o, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
            }, false);
        }

        /// <summary>
        /// Skipped without a request when the player has not joined a league; otherwise the
        /// caller's m_LeagueCompetitors list goes with the request. A skipped job keeps its timer
        /// untouched, because RefreshTimer runs only in the result handlers.
        /// </summary>
        private void StartFetchLeagueCompetitorsRequest(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            if (!context.Player.SocialEnvironment.LeagueEnvironment.HasJoinedLeague())
            {
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                    ManagedFrequentUpdateJobFinishState.FinishedSkipped, callback);
                return;
            }

            m_serverLogic.ServerLogicLeague.GetCompetitorsRequest(context, frequentUpdateJobStateObject.m_LeagueCompetitors, o =>
            {
                OnFetchLeagueCompetiorsFinished(context, o, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
            }, false);
            return;
        }

        /// <summary>
        /// Needs a joined event. It sends the caller's own and other competitor lists and the event
        /// setup balancing value. The result feeds both id lists: own group members go to friends
        /// and other group members go to clans.
        /// </summary>
        private void StartFetchEventCompetitorsRequest(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            var player = context.Player;
            if (!player.SocialEnvironment.EventEnvironment.HasJoinedEvent())
            {
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                    ManagedFrequentUpdateJobFinishState.FinishedSkipped, callback);
                return;
            }

            m_serverLogic.ServerLogicEvent.FetchEventCompetitorsRequest(context, frequentUpdateJobStateObject.m_OwnCompetitors, frequentUpdateJobStateObject.m_OtherCompetiors,
                frequentUpdateJobStateObject.m_EventSetupBalancing, o =>
                {
                    OnFetchEventCompetiorsFinished(context, o, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
                }, false);
        }

        /// <summary>
        /// Also gated on a joined event, so with no event both event jobs finish as FinishedSkipped
        /// and neither timer is restarted.
        /// </summary>
        private void StartUpdateEventCollectibles(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            var player = context.Player;
            if (!player.SocialEnvironment.EventEnvironment.HasJoinedEvent())
            {
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                    ManagedFrequentUpdateJobFinishState.FinishedSkipped, callback);
                return;
            }

            m_serverLogic.ServerLogicEvent.SpawnEventItems(context, o =>
            {
                OnUpdateEventCollectiblesFinished(context, o, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback);
            });
        }

        /// <summary>
        /// This handler shows the shape every result handler shares. It returns early on a network
        /// error, and otherwise stores any request error's enum name in m_Error. It then applies
        /// changes and restarts the cooldown timer inside ObservePlayerChanges, and finally
        /// finishes as applied or failed. A request error still applies the response's changes;
        /// only the finish state differs.
        /// </summary>
        private void OnUpdateScoutsFinished(IServerContext context, /* Output */ UpdateScoutsSharedDataObject updateScoutsSharedDataObject,
            ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                // When this returns true, the job has already been finished and the index
                // advanced, so returning at once is required. Continuing would finish the next job
                // in this one's place.
                if (GetAndHandleServerError(context, updateScoutsSharedDataObject, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback))
                {
                    return;
                }

                if (updateScoutsSharedDataObject.Error != UpdateScoutsError.None)
                {
                    currentFrequentUpdateJob.m_Error = updateScoutsSharedDataObject.Error.ToString();
                }

                context.Player.ObservePlayerChanges(updateScoutsSharedDataObject.InventoryChanges,
                    updateScoutsSharedDataObject.QuestChanges, updateScoutsSharedDataObject.SocialChanges, () =>
                    {
                        // If the response names a scout update timer that exists, the scouts
                        // cooldown restarts now with that timer's full duration plus one second,
                        // e.g. 300 s becomes 301 s. Otherwise it is restarted with duration 0
                        // through RefreshTimer.
                        if (!string.IsNullOrEmpty(updateScoutsSharedDataObject.ScoutUpdateTimerId)
                            && m_inventoryService.TryGetTimerGameData(context.Player.Inventory, updateScoutsSharedDataObject.ScoutUpdateTimerId, "", out var timer))
                        {
                            var newTimerSharedGameData = m_inventoryService.AddOrUpdateTimer(context.Player.Inventory, TIMER_UPDATE_SCOUTS_ID, m_timingService.GetCurrentTimestamp(), "");
                            newTimerSharedGameData.SetDuration(timer.DurationInSeconds + 1);
                        }
                        else
                        {
                            RefreshTimer(currentFrequentUpdateJob, context.Player);
                        }
                        return true;
                    }, m_logger);

                // FinishedApplied only for UpdateScoutsError.None. The data object is stored
                // either way, so its changes are merged even when the state is FinishedFailed.
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, updateScoutsSharedDataObject,
                    updateScoutsSharedDataObject.Error == UpdateScoutsError.None
                        ? ManagedFrequentUpdateJobFinishState.FinishedApplied
                        : ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
            catch (Exception e)
            {
                // The data object is replaced by null here, so nothing from this response reaches
                // the merged result.
                m_logger.Fatal("OnUpdateScoutsFinished had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null, ManagedFrequentUpdateJobFinishState.FinishedFailed,
                    callback);
            }
        }


        private void OnFetchMessagesFinished(IServerContext context, /* Output */ ReadMessageSharedDataObject readMessageSharedDataObject,
            ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                if (GetAndHandleServerError(context, readMessageSharedDataObject, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback))
                {
                    return;
                }

                if (readMessageSharedDataObject.Error != GenericSharedError.None)
                {
                    currentFrequentUpdateJob.m_Error = readMessageSharedDataObject.Error.ToString();
                }

                context.Player.ObservePlayerChanges(readMessageSharedDataObject.InventoryChanges,
                    readMessageSharedDataObject.QuestChanges, readMessageSharedDataObject.SocialChanges, () =>
                    {
                        RefreshTimer(currentFrequentUpdateJob, context.Player);
                        return true;
                    }, m_logger);

                // Ids are appended after the changes are observed, only when the response lists
                // any, and without a duplicate check.
                if (readMessageSharedDataObject.SocialChanges.AddedFriendIds != null)
                {
                    frequentUpdateJobStateObject.m_UpdatePublicPlayerDatasToFetch.AddRange(readMessageSharedDataObject.SocialChanges.AddedFriendIds);
                }

                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, readMessageSharedDataObject,
                    readMessageSharedDataObject.Error == GenericSharedError.None
                        ? ManagedFrequentUpdateJobFinishState.FinishedApplied
                        : ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
            catch (Exception e)
            {
                m_logger.Fatal("OnFetchMessagesFinished had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null, ManagedFrequentUpdateJobFinishState.FinishedFailed,
                    callback);
            }
        }


        /// <summary>
        /// No extra handling beyond the shared handler pattern. Any GenericSharedError other than
        /// None yields FinishedFailed with the data still stored.
        /// </summary>
        private void OnUpdateSpecialOfferEnvironmentFinished(IServerContext context, /* Output */ GenericSharedDataObject genericSharedDataObject,
            ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                if (GetAndHandleServerError(context, genericSharedDataObject, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback))
                {
                    return;
                }

                if (genericSharedDataObject.Error != GenericSharedError.None)
                {
                    currentFrequentUpdateJob.m_Error = genericSharedDataObject.Error.ToString();
                }

                context.Player.ObservePlayerChanges(genericSharedDataObject.InventoryChanges,
                    genericSharedDataObject.QuestChanges, genericSharedDataObject.SocialChanges, () =>
                    {
                        RefreshTimer(currentFrequentUpdateJob, context.Player);
                        return true;
                    }, m_logger);

                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, genericSharedDataObject,
                    genericSharedDataObject.Error == GenericSharedError.None
                        ? ManagedFrequentUpdateJobFinishState.FinishedApplied
                        : ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
            catch (Exception e)
            {
                m_logger.Fatal("OnUpdateSpecialOfferEnvironmentFinished had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null, ManagedFrequentUpdateJobFinishState.FinishedFailed,
                    callback);
            }
        }

        /// <summary>
        /// Pending is not treated as an error. It leaves m_Error unset, finishes as FinishedApplied
        /// and marks the job important, so MergeChangesAndResolveTimers may bring the next update
        /// forward to this job's timer.
        /// </summary>
        private void OnFetchLeagueCompetiorsFinished(IServerContext context, /* Output */
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject fetchCompetitorsRequestSharedDataObject,
            ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                if (GetAndHandleServerError(context, fetchCompetitorsRequestSharedDataObject, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback))
                {
                    return;
                }

                // The league handler uses LeagueRequestError and the event handler uses
                // FetchCompetitorRequestError, but both treat None and Pending the same way.
                if (fetchCompetitorsRequestSharedDataObject.Error != PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.None
                    && fetchCompetitorsRequestSharedDataObject.Error != PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.Pending)
                {
                    currentFrequentUpdateJob.m_Error = fetchCompetitorsRequestSharedDataObject.Error.ToString();
                }

                // Competitor ids are collected before the finish state is decided. They are
                // therefore queued for UpdateFriends even when the request ended with a
                // non-network error.
                CollectCompetitorsFriendIds(fetchCompetitorsRequestSharedDataObject.GroupMembers, frequentUpdateJobStateObject);

                if (fetchCompetitorsRequestSharedDataObject.Error == PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.Pending)
                {
                    currentFrequentUpdateJob.m_Important = true;
                }

                // Only the response's inventory changes are observed; fresh quest and social
                // change objects are passed in their place.
                context.Player.ObservePlayerChanges(fetchCompetitorsRequestSharedDataObject.InventoryChanges,
                    new QuestChangesSharedDataObject(), new SocialChangesSharedDataObject(), () =>
                    {
                        RefreshTimer(currentFrequentUpdateJob, context.Player);
                        return true;
                    }, m_logger);

                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, fetchCompetitorsRequestSharedDataObject,
                    fetchCompetitorsRequestSharedDataObject.Error == PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.None
                    || fetchCompetitorsRequestSharedDataObject.Error == PELVAVIO.Shared.vLatest.Generic.LeagueRequestError.Pending
                        ? ManagedFrequentUpdateJobFinishState.FinishedApplied
                        : ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
            catch (Exception e)
            {
                m_logger.Fatal("OnFetchLeagueCompetiorsFinished had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                    ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
        }

        private void OnFetchEventCompetiorsFinished(IServerContext context, /* Output */
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject fetchEventCompetitorsSharedDataObject,
            ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                if (GetAndHandleServerError(context, fetchEventCompetitorsSharedDataObject, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback))
                {
                    return;
                }

                if (fetchEventCompetitorsSharedDataObject.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.None
                    && fetchEventCompetitorsSharedDataObject.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.Pending)
                {
                    currentFrequentUpdateJob.m_Error = fetchEventCompetitorsSharedDataObject.Error.ToString();
                }

                // Own group members go to the friend list and other group members to the clan
                // list. Each helper ignores a null group and ids already queued.
                CollectCompetitorsFriendIds(fetchEventCompetitorsSharedDataObject.OwnGroupMembers, frequentUpdateJobStateObject);
                CollectCompetitorsClanIds(fetchEventCompetitorsSharedDataObject.OtherGroupMembers, frequentUpdateJobStateObject);

                // Marking the job important is what lets its timer compete for the next-update
                // time in MergeChangesAndResolveTimers.
                if (fetchEventCompetitorsSharedDataObject.Error == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.Pending)
                {
                    currentFrequentUpdateJob.m_Important = true;
                }

                context.Player.ObservePlayerChanges(fetchEventCompetitorsSharedDataObject.InventoryChanges,
                    new QuestChangesSharedDataObject(), new SocialChangesSharedDataObject(), () =>
                    {
                        RefreshTimer(currentFrequentUpdateJob, context.Player);
                        return true;
                    }, m_logger);

                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, fetchEventCompetitorsSharedDataObject,
                    fetchEventCompetitorsSharedDataObject.Error == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.None
                    || fetchEventCompetitorsSharedDataObject.Error == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError.Pending
                        ? ManagedFrequentUpdateJobFinishState.FinishedApplied
                        : ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
            catch (Exception e)
            {
                m_logger.Fatal("OnFetchEventCompetiorsFinished had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null, ManagedFrequentUpdateJobFinishState.FinishedFailed,
                    callback);
            }
        }


        /// <summary>
        /// Unlike the competitor handlers, there is no Pending case here. Every error other than
        /// None is stored in m_Error and yields FinishedFailed.
        /// </summary>
        private void OnUpdateEventCollectiblesFinished(IServerContext context, /* Output */
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject updateEventCollectiblesSharedDataObject,
            ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                if (GetAndHandleServerError(context, updateEventCollectiblesSharedDataObject, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback))
                {
                    return;
                }

                if (updateEventCollectiblesSharedDataObject.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError.None)
                {
                    currentFrequentUpdateJob.m_Error = updateEventCollectiblesSharedDataObject.Error.ToString();
                }

                context.Player.ObservePlayerChanges(updateEventCollectiblesSharedDataObject.InventoryChanges,
                    new QuestChangesSharedDataObject(), new SocialChangesSharedDataObject(), () =>
                    {
                        RefreshTimer(currentFrequentUpdateJob, context.Player);
                        return true;
                    }, m_logger);

                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, updateEventCollectiblesSharedDataObject,
                    updateEventCollectiblesSharedDataObject.Error == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError.None
                        ? ManagedFrequentUpdateJobFinishState.FinishedApplied
                        : ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
            catch (Exception e)
            {
                m_logger.Fatal("OnUpdateEventCollectiblesFinished had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                    ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
        }

        /// <summary>
        /// Runs after every job that collects friend ids. Its result is stored and merged like any
        /// other job's.
        /// </summary>
        private void OnFetchFriendsFinished(IServerContext context, /* Output */ FetchFriendsSharedDataObject fetchFriendsSharedDataObject,
            ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                if (GetAndHandleServerError(context, fetchFriendsSharedDataObject, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback))
                {
                    return;
                }

                if (fetchFriendsSharedDataObject.Error != FetchFriendsError.None)
                {
                    currentFrequentUpdateJob.m_Error = fetchFriendsSharedDataObject.Error.ToString();
                }

                context.Player.ObservePlayerChanges(fetchFriendsSharedDataObject.InventoryChanges,
                    fetchFriendsSharedDataObject.QuestChanges, fetchFriendsSharedDataObject.SocialChanges, () =>
                    {
                        RefreshTimer(currentFrequentUpdateJob, context.Player);
                        return true;
                    }, m_logger);

                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, fetchFriendsSharedDataObject,
                    fetchFriendsSharedDataObject.Error == FetchFriendsError.None
                        ? ManagedFrequentUpdateJobFinishState.FinishedApplied
                        : ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
            catch (Exception e)
            {
                m_logger.Fatal("OnFetchEventCompetiorsFinished had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null, ManagedFrequentUpdateJobFinishState.FinishedFailed,
                    callback);
            }
        }

        /// <summary>
        /// Handles the fetch of clans queued from the event's other group. It has no handling
        /// beyond the shared pattern.
        /// </summary>
        private void OnFetchClansFinished(IServerContext context, /* Output */ FetchSpecificPublicClansSharedDataObject fetchClansSharedDataObject,
            ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                if (GetAndHandleServerError(context, fetchClansSharedDataObject, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback))
                {
                    return;
                }

                if (fetchClansSharedDataObject.Error != FetchClanRequestError.None)
                {
                    currentFrequentUpdateJob.m_Error = fetchClansSharedDataObject.Error.ToString();
                }

                context.Player.ObservePlayerChanges(fetchClansSharedDataObject.InventoryChanges,
                    fetchClansSharedDataObject.QuestChanges, fetchClansSharedDataObject.SocialChanges, () =>
                    {
                        RefreshTimer(currentFrequentUpdateJob, context.Player);
                        return true;
                    }, m_logger);

                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, fetchClansSharedDataObject,
                    fetchClansSharedDataObject.Error == FetchClanRequestError.None
                        ? ManagedFrequentUpdateJobFinishState.FinishedApplied
                        : ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
            catch (Exception e)
            {
                m_logger.Fatal("OnFetchClansFinished had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                    ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
        }

        /// <summary>
        /// Any non-None spawn error is stored in m_Error, but the response's changes are still
        /// observed and its data merged.
        /// </summary>
        private void OnSpawnScoutTargetsFinished(IServerContext context, /* Output */ SpawnScoutTargetsSharedDataObject spawnScoutTargetsSharedDataObject,
            ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob,
            Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            try
            {
                if (GetAndHandleServerError(context, spawnScoutTargetsSharedDataObject, frequentUpdateJobStateObject, currentFrequentUpdateJob, callback))
                {
                    return;
                }

                if (spawnScoutTargetsSharedDataObject.Error != SpawnScoutTargetsError.None)
                {
                    currentFrequentUpdateJob.m_Error = spawnScoutTargetsSharedDataObject.Error.ToString();
                }

                context.Player.ObservePlayerChanges(spawnScoutTargetsSharedDataObject.InventoryChanges,
                    spawnScoutTargetsSharedDataObject.QuestChanges, spawnScoutTargetsSharedDataObject.SocialChanges, () =>
                    {
                        // The scout targets cooldown follows the player's respawn timer. When that
                        // timer exists, the scout targets timer restarts now with its full
                        // duration plus five seconds, e.g. 600 s becomes 605 s. Otherwise
                        // RefreshTimer restarts it with duration 0.
                        if (m_inventoryService.TryGetTimerGameData(context.Player.Inventory, "timer_scout_target_respawn", "", out var timer))
                        {
                            var newTimerSharedGameData = m_inventoryService.AddOrUpdateTimer(context.Player.Inventory, TIMER_UPDATE_SCOUT_TARGETS_ID, m_timingService.GetCurrentTimestamp(), "");
                            newTimerSharedGameData.SetDuration(timer.DurationInSeconds + 5);
                        }
                        else
                        {
                            RefreshTimer(currentFrequentUpdateJob, context.Player);
                        }
                        return true;
                    }, m_logger);

                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, spawnScoutTargetsSharedDataObject,
                    spawnScoutTargetsSharedDataObject.Error == SpawnScoutTargetsError.None
                        ? ManagedFrequentUpdateJobFinishState.FinishedApplied
                        : ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }
            catch (Exception e)
            {
                m_logger.Fatal("OnFetchEventCompetiorsFinished had an exception finishing the job failed", e);
                FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null,
                    ManagedFrequentUpdateJobFinishState.FinishedFailed, callback);
            }

        }

        /// <summary>
        /// Returns false when the transport reported Success, letting the handler continue.
        /// Otherwise the NetworkError name becomes m_Error and the job finishes FinishedFailed with
        /// no data object. Neither changes nor ids from that response are used, and its cooldown
        /// timer is not restarted.
        /// </summary>
        private bool GetAndHandleServerError(IServerContext context, SharedDataBaseObject sharedDataObject, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject,
            ManagedFrequentUpdateJobStateObject currentFrequentUpdateJob, Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            if (sharedDataObject.ServerError == SharedDataBaseObject.NetworkError.Success)
            {
                return false;
            }

            currentFrequentUpdateJob.m_Error = sharedDataObject.ServerError.ToString();
            /* FinishIteration */
            FinishManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, null, ManagedFrequentUpdateJobFinishState.FinishedFailed,
                callback);
            return true;
        }

        /// <summary>
        /// The only place the chain advances. It records the state and data object on the job at
        /// m_CurrentJobIndex, then moves the index forward. It must run exactly once per job; a
        /// second call would overwrite the next job's state and skip that job.
        /// </summary>
        private void FinishManagedFrequentUpdateJob(IServerContext context, /* Input */ ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, SharedDataBaseObject dataBaseObject 
            ,ManagedFrequentUpdateJobFinishState managedFrequentUpdateJobFinishState, Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            // The job is read by index rather than taken as a parameter, so the index must still
            // point at the job being finished.
            var currentFrequentUpdateJob = frequentUpdateJobStateObject.m_FrequentUpdateJobStates[frequentUpdateJobStateObject.m_CurrentJobIndex];
            currentFrequentUpdateJob.m_ManagedFrequentUpdateJobFinishState = managedFrequentUpdateJobFinishState;
            currentFrequentUpdateJob.m_SharedDataBaseObject = dataBaseObject;
            m_logger.DebugFormat("ManagedFrequentUpdate job {0}: {1}", currentFrequentUpdateJob.m_Job, managedFrequentUpdateJobFinishState);

            // With the ten jobs listed above, finishing index 9 makes the index 10, which equals
            // Count, so the merge runs instead of another job.
            frequentUpdateJobStateObject.m_CurrentJobIndex += 1;

            if (frequentUpdateJobStateObject.m_FrequentUpdateJobStates.Count <= frequentUpdateJobStateObject.m_CurrentJobIndex)
            {
                MergeChangesAndResolveTimers(context, frequentUpdateJobStateObject, callback);
                return;
            }

            // A direct call rather than a loop, so requests that complete synchronously nest one
            // call per job.
            ExecuteManagedFrequentUpdateJob(context, frequentUpdateJobStateObject, callback);
        }

        /// <summary>
        /// Builds the single result for the caller once every job has a finish state. All timer
        /// edits and merges happen inside one ObservePlayerChanges call on the new container.
        /// </summary>
        private void MergeChangesAndResolveTimers(IServerContext context, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject, Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            var managedFrequentUpdateSharedDataObject = new ManagedFrequentUpdateSharedDataObject();
            context.Player.ObservePlayerChanges(managedFrequentUpdateSharedDataObject.InventoryChanges, managedFrequentUpdateSharedDataObject.QuestChanges,
                managedFrequentUpdateSharedDataObject.SocialChanges, () =>
                {
                    // Restarted now with duration 0 on each run. An important job below changes
                    // this duration only when that job's timer has less time left than this timer
                    // has at that point in the loop.
                    var nextFrequentUpdate = m_inventoryService.AddOrUpdateTimer(context.Player.Inventory, TIMER_NEXT_FREQUENT_UPDATE_ID, m_timingService.GetCurrentTimestamp(), "");
                    nextFrequentUpdate.SetDuration(0);

                    foreach (var currentJob in frequentUpdateJobStateObject.m_FrequentUpdateJobStates)
                    {
                        // A null data object means the job was skipped, hit a network error or
                        // threw, so nothing is merged for it.
                        if (currentJob.m_SharedDataBaseObject != null)
                        {
                            currentJob.m_SharedDataBaseObject.MergeIntoFrequentUpdateContainer(managedFrequentUpdateSharedDataObject);
                        }

                        if (currentJob.m_ManagedFrequentUpdateJobFinishState == ManagedFrequentUpdateJobFinishState.FinishedApplied)
                        {
                            // Only FinishedApplied jobs are flagged. Skipped, cooldown and failed
                            // jobs are absent from FrequentUpdateJobsToApply, although a failed
                            // job's data object may still have been merged above.
                            managedFrequentUpdateSharedDataObject.FrequentUpdateJobsToApply[currentJob.m_Job] = true;
                        }

                        // Only important jobs whose timer exists can affect the next-update timer.
                        // The friend and clan jobs have empty timer ids and are never marked
                        // important.
                        if (!currentJob.m_Important || !m_inventoryService.TryGetTimerGameData(context.Player.Inventory, currentJob.m_TimerId, "", out var jobTimer))
                        {
                            continue;
                        }

                        if (jobTimer.TimeLeftTillFinished(context.Player.Inventory) < nextFrequentUpdate.TimeLeftTillFinished(context.Player.Inventory))
                        {
                            // The duration is the job timer's remaining whole seconds, with a
                            // floor of 5: 42.9 s left gives 42, and 2.7 s left gives 5. Later jobs
                            // compare against the value just set.
                            var newDuration = Math.Max(5, (int)jobTimer.TimeLeftTillFinished(context.Player.Inventory).TotalSeconds);
                            nextFrequentUpdate.SetDuration(newDuration);
                        }
                    }

                    return true;
                }, m_logger);

            // Called after the observed block has run, with the container holding every merged job
            // result.
            callback(managedFrequentUpdateSharedDataObject);
        }

        /// <summary>
        /// Restarts a job's cooldown timer from the current timestamp with duration 0, creating it
        /// if missing. Jobs with an empty timer id are left untouched. Handlers call this only
        /// after a response without a network error, so a job whose request failed at the network
        /// level keeps its old timer.
        /// </summary>
        private void RefreshTimer(ManagedFrequentUpdateJobStateObject jobStateObject, PlayerSharedGameData inputPlayer)
        {
            if (string.IsNullOrEmpty(jobStateObject.m_TimerId))
            {
                return;
            }

            var timer = m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, jobStateObject.m_TimerId, m_timingService.GetCurrentTimestamp(), "");
            timer.SetDuration(0);
        }

        /// <summary>
        /// Adds each leaderboard entry's UniqueId to the friend fetch list once; a null leaderboard
        /// adds nothing.
        /// </summary>
        private void CollectCompetitorsFriendIds(LeaderboardScores leaderboardScores, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject)
        {
            if (leaderboardScores == null)
            {
                return;
            }

            foreach (var scoreEntry in leaderboardScores.LeaderBoardEntries)
            {
                // The Contains check keeps ids from repeating between the league and event groups,
                // but not against ids added by AddRange elsewhere.
                if (!frequentUpdateJobStateObject.m_UpdatePublicPlayerDatasToFetch.Contains(scoreEntry.UniqueId))
                {
                    frequentUpdateJobStateObject.m_UpdatePublicPlayerDatasToFetch.Add(scoreEntry.UniqueId);
                }
            }
        }

        /// <summary>
        /// Same as CollectCompetitorsFriendIds, but fills the clan fetch list that
        /// StartUpdateClansRequest reads.
        /// </summary>
        private void CollectCompetitorsClanIds(LeaderboardScores leaderboardScores, ManagedFrequentUpdateJobManager frequentUpdateJobStateObject)
        {
            if (leaderboardScores == null)
            {
                return;
            }

            foreach (var scoreEntry in leaderboardScores.LeaderBoardEntries)
            {
                if (!frequentUpdateJobStateObject.m_ClanPublicDatasToFetch.Contains(scoreEntry.UniqueId))
                {
                    frequentUpdateJobStateObject.m_ClanPublicDatasToFetch.Add(scoreEntry.UniqueId);
                }
            }
        }
    }
}
