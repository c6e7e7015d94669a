/*
 * Runs the server side of the league feature for one player: joining the current league schedule,
 * fetching group competitors and their scores, finishing a league with promotion, demotion and
 * rank loot, picking arena PvP opponents, and refilling daily arena tickets. Every public request
 * rebuilds the league state from balancing data and the player's inventory through
 * UpdateCurrentLeagueStateSetup, then either answers at once or chains asynchronous context
 * requests whose callbacks fill the same result object before handing it to the caller's callback.
 * Player data is changed inside ObservePlayerChanges, which is given the result's change
 * containers. The league level is the count of the LeagueLevelItem inventory item, so promotion
 * and demotion add or remove that item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.League;

namespace TNTServerLogic.vLatest
{
    public class ServerLogicLeague
    {
        /// <summary>
        /// Inventory item whose count is the player's league level; promotion adds to it, demotion
        /// removes from it, and ticket amounts and matchmaking read it.
        /// </summary>
        private const string LeagueLevelItem = "item_unlock_league";
        private readonly ServerLogic m_serverLogic;
        private readonly ILogger m_logger;
        private readonly ITimingService m_timingService;
        private readonly ILootService m_lootService;
        private readonly IInventoryService m_inventoryService;
        private readonly IRequirementService m_requirementService;
        private readonly GlobalGamePlayValues m_globalGamePlayValues;
        private readonly Random m_random;
        private readonly IBalancingDataProvider<TimerBalancingData> m_timerProvider;
        private readonly IBalancingDataProvider<LeagueBalancingData> m_leagueProvider;
        private readonly IBalancingDataProvider<LeagueSetupBalancingData> m_leagueSetupProvider;
        private readonly IBalancingDataProvider<SocialEnvironmentBalancingData> m_socialEnvironmentProvider;
        private readonly IBalancingDataProvider<LeagueScheduleBalancingData> m_leagueScheduleBalancingDataProvider;
        /// <summary>
        /// Every league schedule ordered by start time; the constructor replaces the empty initial
        /// list, and it is handed to the passed-league count and the previous-schedule lookup.
        /// </summary>
        private readonly List<LeagueScheduleBalancingData> m_sortedLeagueScheduleBalancingDatas = new List<LeagueScheduleBalancingData>();

        public ServerLogicLeague(ServerLogic serverLogic, ILogger logger, ITimingService timingService, ILootService lootService, IInventoryService inventoryService, IRequirementService requirementService, GlobalGamePlayValues globalGamePlayValues, Random random, IBalancingDataService balancing)
        {
            m_serverLogic = serverLogic;
            m_logger = logger;
            m_timingService = timingService;
            m_lootService = lootService;
            m_inventoryService = inventoryService;
            m_requirementService = requirementService;
            m_globalGamePlayValues = globalGamePlayValues;
            m_random = random;
            m_timerProvider = balancing.GetBalancingDataProvider<TimerBalancingData>();
            m_leagueProvider = balancing.GetBalancingDataProvider<LeagueBalancingData>();
            m_leagueSetupProvider = balancing.GetBalancingDataProvider<LeagueSetupBalancingData>();
            m_socialEnvironmentProvider = balancing.GetBalancingDataProvider<SocialEnvironmentBalancingData>();
            m_leagueScheduleBalancingDataProvider = balancing.GetBalancingDataProvider<LeagueScheduleBalancingData>();
            // The provider's list is read once here, so schedules are sorted a single time for the
            // lifetime of this object.
            m_sortedLeagueScheduleBalancingDatas = m_leagueScheduleBalancingDataProvider.GetBalancingDataList();
            // Sorting ascending by LeagueStartTimeStamp puts the earliest schedule first, the
            // order the league environment helpers receive.
            m_sortedLeagueScheduleBalancingDatas = m_sortedLeagueScheduleBalancingDatas.OrderBy(ls => ls.LeagueStartTimeStamp).ToList();
        }

        public void JoinCurrentLeague(IServerContext context, Action<JoinLeagueSharedDataObject> callback)
        {
            var result = new JoinLeagueSharedDataObject();
            var playerData = context.Player;
            var leagueEnvironment = playerData.SocialEnvironment.LeagueEnvironment;

            // A player may hold one joined schedule at a time; a second join reports the ids
            // already stored rather than changing them.
            if (leagueEnvironment.HasJoinedLeague())
            {
                result.Error = LeagueJoinRequestError.AlreadyJoined;
                result.JoinedScheduleId = leagueEnvironment.Data.JoinedScheduleId;
                result.PastJoinLeagueUniqueId = leagueEnvironment.Data.PastJoinedScheduleId;
                m_logger.Error(GetType(), "Cannot Join Current League because player already joined league: " + leagueEnvironment.Data.JoinedScheduleId);
                callback(result);
                return;
            }

            // Recomputes the league state from balancing and inventory before joining, so
            // CurrentLeagueBalancing reflects the player's present league level.
            var currentLeagueStateSetup = leagueEnvironment.UpdateCurrentLeagueStateSetup(
                m_leagueSetupProvider, 
                m_leagueProvider, 
                m_leagueScheduleBalancingDataProvider, 
                m_inventoryService, 
                playerData.Inventory, 
                m_timingService, 
                m_logger,
                false);

            var currentLeagueLevel = leagueEnvironment.GetCurrentLeagueLevel(m_inventoryService, playerData.Inventory);
            var leagueSchedule = leagueEnvironment.GetCurrentOrNextLeagueSchedule(m_leagueScheduleBalancingDataProvider, m_timingService);

            // With no current or upcoming schedule there is nothing to join, so the stored ids are
            // echoed back with NoLeagueToJoin.
            if (leagueSchedule == null)
            {
                result.Error = LeagueJoinRequestError.NoLeagueToJoin;
                result.JoinedScheduleId = leagueEnvironment.Data.JoinedScheduleId;
                result.PastJoinLeagueUniqueId = leagueEnvironment.Data.PastJoinedScheduleId;
                m_logger.Error(GetType(), "Cannot Join Current League because no league is running currently.");
                callback(result);
                return;
            }

            // The PvP score item is read with the schedule's NameId as key, so each schedule keeps
            // its own score, and that value is submitted to the leaderboard named after the
            // schedule.
            var pointsScore = m_inventoryService.GetItemValue(playerData.Inventory, "item_points_pvpscore",
                leagueSchedule.NameId);
            // The submission outcome is only logged by SubmitScoreCallback; the join below goes
            // ahead and the callback fires whatever that outcome is.
            context.SubmitLeaderboardScoreCallbackRequest(
                leagueSchedule.NameId, 
                playerData.SocialEnvironment.Data.SocialId, 
                pointsScore, 
                SubmitScoreCallback);
            
            context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                // Both the current and the past joined schedule are set to the same schedule, so
                // after the league ends PastJoinedScheduleId still names it.
                leagueEnvironment.Data.JoinedScheduleId = leagueSchedule.NameId;
                leagueEnvironment.Data.PastJoinedScheduleId = leagueSchedule.NameId;
                // The league name is stored only when balancing resolved one; otherwise
                // JoinedLeagueId is left at its default in the result.
                if (currentLeagueStateSetup.CurrentLeagueBalancing != null)
                {
                    leagueEnvironment.Data.JoinedLeagueNameId = currentLeagueStateSetup.CurrentLeagueBalancing.NameId;
                    result.JoinedLeagueId = leagueEnvironment.Data.JoinedLeagueNameId;
                }

                result.JoinedScheduleId = leagueEnvironment.Data.JoinedScheduleId;
                result.PastJoinLeagueUniqueId = leagueEnvironment.Data.PastJoinedScheduleId;
                return true;
            }, m_logger);
            
            callback(result);
        }

        /// <summary>
        /// Completion handler for the leaderboard submission; a failure is logged and has no other
        /// effect.
        /// </summary>
        private void SubmitScoreCallback(LeagueRequestError error, string errorText, long score)
        {
            if (error != LeagueRequestError.None)
            {
                m_logger.Error(GetType(), "Failed to submit event score: " + errorText);
            }
        }

        /// <summary>
        /// Answers with the player's league group and the members' scores; triggeredForced
        /// additionally restarts the competitor update timer once scores arrive.
        /// </summary>
        public void GetCompetitorsRequest(IServerContext context, List<string> competitorIds, Action<FetchCompetitorsRequestSharedDataObject> callback, bool triggeredForced)
        {
            var resultDataObject = new FetchCompetitorsRequestSharedDataObject();
            var playerData = context.Player;
            var leagueEnvironment = playerData.SocialEnvironment.LeagueEnvironment;
            
            if (!leagueEnvironment.HasJoinedLeague())
            {
                resultDataObject.Error = LeagueRequestError.NotJoinedLeague;
                callback(resultDataObject);
                return;
            }
            else
            {
                var leagueStateSetup = leagueEnvironment.UpdateCurrentLeagueStateSetup(
                    m_leagueSetupProvider, 
                    m_leagueProvider, 
                    m_leagueScheduleBalancingDataProvider, 
                    m_inventoryService, 
                    playerData.Inventory, 
                    m_timingService, 
                    m_logger,
                    false);
                
                int passedLeaguesCount = 0;
                // If the number of leagues passed since joining cannot be determined, or at least
                // one has passed, the joined league is over, so only the stored group id is
                // returned and no fetch is made.
                if (!leagueEnvironment.TryGetPassedLeaguesSinceJoin(m_leagueScheduleBalancingDataProvider, m_sortedLeagueScheduleBalancingDatas, m_timingService,
                    out passedLeaguesCount) || passedLeaguesCount > 0)
                {
                    resultDataObject.GroupId =
                        playerData.SocialEnvironment.LeagueEnvironment.Data.JoinedLeagueGroupId;
                    callback(resultDataObject);
                    return;
                }

                // Requests the group for the joined schedule and league, giving the progression
                // level, the league level item count and the setup's maximum matchmaking player
                // count for placement.
                context.FetchCompetitorsCallbackRequest(leagueEnvironment.Data.JoinedLeagueGroupId, leagueStateSetup.m_JoinedScheduleBalancing.NameId, leagueStateSetup.m_JoinedLeagueBalancing.NameId, 
                    playerData.SocialEnvironment.Data.SocialId, 
                    leagueStateSetup, playerData.GetProgressionLevel(m_inventoryService), 
                    m_inventoryService.GetItemValue(playerData.Inventory, LeagueLevelItem, ""), 
                    (int)leagueStateSetup.m_JoinedLeagueSetupBalancing.MaximumMatchmakingPlayers,
                    (id, error, errortext, members) =>
                    {
                        // Schedule and league ids are captured here because the continuation runs
                        // later and needs them for the score request.
                        OnFetchedRegularCompetitors(context,
                            leagueStateSetup.m_JoinedScheduleBalancing.NameId,
                            leagueStateSetup.m_JoinedLeagueBalancing.NameId, id, members, error, errortext,
                            resultDataObject, triggeredForced, callback);
                    });
            }
        }

        /// <summary>
        /// First continuation of GetCompetitorsRequest: on success it stores the group id returned
        /// by the service and asks for the scores of its members.
        /// </summary>
        private void OnFetchedRegularCompetitors(IServerContext context, string leagueIdentifier, 
            string leagueSetupId, string mappedGroupId, List<string> groupMembers, 
            LeagueRequestError error, string errorText, 
            FetchCompetitorsRequestSharedDataObject resultDataObject, 
            bool triggeredForced,
            Action<FetchCompetitorsRequestSharedDataObject> callback)
        {
            var playerData = context.Player;

            if (error != LeagueRequestError.None)
            {
                resultDataObject.Error = error;
                resultDataObject.ErrorText = errorText;
                m_logger.Error(GetType(),  "Fetch Regular Competitors failed with error: " + error);
                callback(resultDataObject);
                return;
            }
            else
            {
                // The group id from the service replaces the stored one, so a player without a
                // group receives the group they were placed into.
                playerData.SocialEnvironment.LeagueEnvironment.Data.JoinedLeagueGroupId = mappedGroupId;
                resultDataObject.GroupId = mappedGroupId;

                // leagueIdentifier is the joined schedule's NameId, the same leaderboard name
                // JoinCurrentLeague submits scores to.
                context.FetchScoresCallbackRequest(leagueIdentifier, groupMembers, (errorOut, errortext, scores) =>
                {
                    OnFetchedRegularScores(context, scores, errorOut, errortext, mappedGroupId, resultDataObject, triggeredForced, callback);
                });
            }
        }

        /// <summary>
        /// Second continuation: fills the result with the group and its scores, optionally restarts
        /// the update timer, and answers the caller.
        /// </summary>
        private void OnFetchedRegularScores(IServerContext context, LeaderboardScores leaderboardScores, LeagueRequestError leagueRequestError,
            string leagueRequestErrorText, string mappedGroupId, 
            FetchCompetitorsRequestSharedDataObject resultDataObject, 
            bool triggeredForced,
            Action<FetchCompetitorsRequestSharedDataObject> callback)
        {
            var playerData = context.Player;

            if (leagueRequestError != LeagueRequestError.None)
            {
                resultDataObject.Error = leagueRequestError;
                resultDataObject.ErrorText = leagueRequestErrorText;
                m_logger.Error(GetType(),  "Fetch Regular Scores failed with error: " + leagueRequestError);
                callback(resultDataObject);
                return;
            }
            else
            {
                resultDataObject.GroupId = mappedGroupId;
                resultDataObject.GroupMembers = leaderboardScores;
                // The group id is written again here, so the stored value matches what the client
                // is shown once scores are known.
                playerData.SocialEnvironment.LeagueEnvironment.Data.JoinedLeagueGroupId = mappedGroupId;

                // Only forced fetches restart the competitor timer; regular fetches leave it
                // running.
                if (triggeredForced)
                {
                    context.Player.ObservePlayerChanges(resultDataObject.InventoryChanges, new QuestChangesSharedDataObject(),
                        new SocialChangesSharedDataObject(),
                        () =>
                        {
                            // Sets the competitor update timer to start at the current timestamp.
                            m_inventoryService.AddOrUpdateTimer(context.Player.Inventory,
                                ServerLogicManagedFrequentUpdate.TIMER_UPDATE_LEAGUE_COMPETITORS_ID,
                                m_timingService.GetCurrentTimestamp(), "");
                            return true;
                        }, m_logger);
                }
                
                callback(resultDataObject);
            }
        }

        /// <summary>
        /// Settles the player's league at its end: chooses one of several early exits, or fetches
        /// the final group standings and computes the level change from them.
        /// </summary>
        public void FinishCurrentLeague(IServerContext context, Action<FinishLeagueSharedDataObject> callback)
        {
            var resultDataObject = new FinishLeagueSharedDataObject();
            var playerData = context.Player;
            var leagueEnvironment = playerData.SocialEnvironment.LeagueEnvironment;
            // League level read straight from the inventory item; 0 means the league feature is
            // not unlocked.
            var currentLeagueLevel = m_inventoryService.GetItemValue(playerData.Inventory, LeagueLevelItem, "");
            var leagueStateSetup = playerData.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(
                m_leagueSetupProvider, m_leagueProvider, m_leagueScheduleBalancingDataProvider, m_inventoryService,
                playerData.Inventory, m_timingService, m_logger, false);

            int passedLeaguesCount = 0;
            
            // Since && binds tighter than ||, this branch runs when the player has not joined and
            // is above level 1, when the player joined but the passed-league count is unknown or
            // above 0, or when no group id is stored; standings are not fetched in any of these
            // cases.
            if (!leagueEnvironment.HasJoinedLeague() && currentLeagueLevel > 1 || 
                leagueEnvironment.HasJoinedLeague() &&
                (!leagueEnvironment.TryGetPassedLeaguesSinceJoin(m_leagueScheduleBalancingDataProvider, m_sortedLeagueScheduleBalancingDatas, m_timingService,
                     out passedLeaguesCount) || passedLeaguesCount > 0) ||
                string.IsNullOrEmpty(leagueEnvironment.Data.JoinedLeagueGroupId))
            {
                // Score and rank of 0 guarantee a missed-league or no-participation demotion, e.g.
                // level 3 with one passed league gives level 2; a level-1 player stays at 1
                // because the level is floored at 1.
                var newLeagueLevel =
                    CalculateNewLeagueLevel(context, currentLeagueLevel, 0, 0, leagueStateSetup);

                resultDataObject.LeagueLevelChange = newLeagueLevel;
                ResetLeagueSetupFinished(context, leagueEnvironment, resultDataObject);
                // The most recent schedule before the current one becomes the past schedule the
                // client reports on.
                var lastLeague =
                    leagueEnvironment.GetRunningLeagueScheduleBeforeCurrent(leagueStateSetup, m_sortedLeagueScheduleBalancingDatas);
                resultDataObject.LastJoinedScheduleId = lastLeague.NameId;
                leagueEnvironment.Data.PastJoinedScheduleId = lastLeague.NameId;
                playerData.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges,
                    resultDataObject.SocialChanges, () =>
                    {
                        // Both demotion types chosen above make ApplyLeagueLevelChanges return
                        // before any rank loot, so this path only changes the level item.
                        ApplyLeagueLevelChanges(context, newLeagueLevel,
                            currentLeagueLevel, leagueStateSetup, 0, resultDataObject);
                        return true;
                    }, m_logger);
                resultDataObject.LeagueLevelChange = newLeagueLevel;
                ResetLeagueSetupFinished(context, leagueEnvironment, resultDataObject);
                
                callback(resultDataObject);
                return;
            }

            // A locked league or no league state clears the joined ids and returns no level
            // change.
            if (currentLeagueLevel == 0 || leagueStateSetup.m_LeagueState == LeagueState.NoLeague)
            {
                m_logger.Log(GetType(), "League not unlocked therefore you don't participate");
                ResetLeagueSetupFinished(context, leagueEnvironment, resultDataObject);
                callback(resultDataObject);
                return;
            } 

            // A league that is still running leaves everything as stored and echoes those ids
            // back.
            if (leagueStateSetup.m_LeagueState != LeagueState.JoinedFinished)
            {
                m_logger.Log(GetType(), "League not finished return");
                SetLeagueResultUnchanged(resultDataObject, leagueEnvironment);
                callback(resultDataObject);
                return;
            }

            // Only a finished joined league reaches here; the group is re-fetched with the stored
            // group id so the final members can be scored.
            context.FetchCompetitorsCallbackRequest(
                leagueEnvironment.Data.JoinedLeagueGroupId, 
                leagueStateSetup.m_JoinedScheduleBalancing.NameId, 
                leagueStateSetup.m_JoinedLeagueBalancing.NameId, 
                playerData.SocialEnvironment.Data.SocialId, 
                leagueStateSetup, playerData.GetProgressionLevel(m_inventoryService), 
                currentLeagueLevel,
                (int)leagueStateSetup.m_JoinedLeagueSetupBalancing.MaximumMatchmakingPlayers,
                (groupId, error, errortext, members) =>
                { 
                    OnFetchedFinalCompetitors(context, 
                        currentLeagueLevel, 
                        leagueStateSetup, 
                        groupId, 
                        members, 
                        error, 
                        errortext,
                        resultDataObject, 
                        callback);
                });
        }

        /// <summary>
        /// Copies the stored joined ids into the result so the client sees the league state
        /// unchanged.
        /// </summary>
        private static void SetLeagueResultUnchanged(FinishLeagueSharedDataObject resultDataObject, LeagueEnvironmentSharedGameData leagueEnvironment)
        {
            resultDataObject.JoinedLeagueGroupId = leagueEnvironment.Data.JoinedLeagueGroupId;
            resultDataObject.JoinedScheduleId = leagueEnvironment.Data.JoinedScheduleId;
            resultDataObject.LastJoinedScheduleId = leagueEnvironment.Data.PastJoinedScheduleId;
            resultDataObject.JoinedLeagueNameId = leagueEnvironment.Data.JoinedLeagueNameId;
        }

        /// <summary>
        /// Clears the joined group, schedule and league name in both player data and result;
        /// PastJoinedScheduleId is kept so the finished schedule stays known.
        /// </summary>
        private void ResetLeagueSetupFinished(IServerContext context, LeagueEnvironmentSharedGameData leagueEnvironment, FinishLeagueSharedDataObject resultDataObject)
        {
            leagueEnvironment.Data.JoinedLeagueGroupId = "";
            leagueEnvironment.Data.JoinedScheduleId = "";
            leagueEnvironment.Data.JoinedLeagueNameId = "";

            resultDataObject.JoinedLeagueGroupId = "";
            resultDataObject.JoinedScheduleId = "";
            resultDataObject.JoinedLeagueNameId = "";
            resultDataObject.LastJoinedScheduleId = leagueEnvironment.Data.PastJoinedScheduleId;
        }

        /// <summary>
        /// First continuation of FinishCurrentLeague: a failed fetch reports the error with the
        /// state unchanged, otherwise the scores of the members are requested from the joined
        /// schedule's leaderboard.
        /// </summary>
        private void OnFetchedFinalCompetitors(IServerContext context, int currentLeagueLevel, LeagueStateSetup currentLeagueStateSetup, string groupId, List<string> members, LeagueRequestError errorIn, string errorInText, FinishLeagueSharedDataObject resultDataObject, Action<FinishLeagueSharedDataObject> callback)
        {
            var leagueEnvironment = context.Player.SocialEnvironment.LeagueEnvironment;
            
            if (errorIn != LeagueRequestError.None)
            {
                resultDataObject.Error = errorIn;
                resultDataObject.ErrorText = errorInText;
                m_logger.Error(GetType(),  "Fetch Final Competitors failed with error: " + errorIn);
                SetLeagueResultUnchanged(resultDataObject, leagueEnvironment);
                callback(resultDataObject);
                return;
            }

            context.FetchScoresCallbackRequest(currentLeagueStateSetup.m_JoinedScheduleBalancing.NameId, members, (errorOut, errortext, scores) =>
            { 
                OnFetchedFinalScores(context, currentLeagueLevel, currentLeagueStateSetup, resultDataObject, scores, errorOut, errortext, callback);
            });
        }

        /// <summary>
        /// Final continuation: finds the player's rank and points, computes and applies the level
        /// change, rewards rank loot, then clears the joined state.
        /// </summary>
        private void OnFetchedFinalScores(IServerContext context, int currentLeagueLevel, LeagueStateSetup currentLeagueStateSetup, FinishLeagueSharedDataObject resultDataObject, LeaderboardScores scores, LeagueRequestError error, string errorText, Action<FinishLeagueSharedDataObject> callback)
        {
            var leagueEnvironment = context.Player.SocialEnvironment.LeagueEnvironment;

            if (error != LeagueRequestError.None)
            {
                // On a score failure the level change is None and the stored ids remain, so the
                // finish can be requested again later.
                var newLeagueLevel = new LeagueLevelChange()
                {
                    LevelChangeType = LeagueLevelChangeType.None
                };
                resultDataObject.LeagueLevelChange = newLeagueLevel;
                resultDataObject.Error = error;
                resultDataObject.ErrorText = errorText;
                m_logger.Error(GetType(),  "Fetch Final Scores failed with error: " + error);
                SetLeagueResultUnchanged(resultDataObject, leagueEnvironment);
                callback(resultDataObject);
                return;
            }

            var playerData = context.Player;
            // Rank and score stay 0 when the player's social id is not in the entries, which leads
            // to a no-participation demotion in CalculateNewLeagueLevel.
            var yourRank = 0;
            long yourScore = 0;
            {
                // Every entry is checked, so if the id appeared more than once the last match
                // would decide rank and score.
                foreach (var entry in scores.LeaderBoardEntries)
                {
                    if (entry.UniqueId == playerData.SocialEnvironment.Data.SocialId)
                    {
                        yourRank = entry.Rank;
                        yourScore = entry.Points;
                    }
                }
            }
            {
                var newLeagueLevel = CalculateNewLeagueLevel(context, currentLeagueLevel, yourScore, yourRank, currentLeagueStateSetup);
                playerData.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges,
                    resultDataObject.SocialChanges, () =>
                    {
                        ApplyLeagueLevelChanges(context, newLeagueLevel,
                            currentLeagueLevel, currentLeagueStateSetup, yourRank, resultDataObject);
                        return true;
                    }, m_logger);
                // Joined state is cleared only after the level change is applied, and the result
                // gets the computed change afterwards.
                ResetLeagueSetupFinished(context, leagueEnvironment, resultDataObject);
                resultDataObject.LeagueLevelChange = newLeagueLevel;
                callback(resultDataObject);
            }
        }

        /// <summary>
        /// Turns the passed-league count, score and rank into a new level and change type, without
        /// touching inventory; branch order decides precedence, so missed leagues beat rank.
        /// </summary>
        private LeagueLevelChange CalculateNewLeagueLevel(IServerContext context, int currentLeagueLevel, long score, int currentLeagueObtainedRank, LeagueStateSetup leagueStateSetup)
        {
            var returnValue = new LeagueLevelChange();
            // Rank is recorded as given, including 0 when the player had no entry.
            returnValue.Rank = currentLeagueObtainedRank;
            
            var newLeagueLevel = currentLeagueLevel;
            
            // The top level is the count of NextUsedLeagues in the current setup, so promotion
            // never goes above that count.
            var maximumLeague = leagueStateSetup.CurrentLeagueSetupBalancing.NextUsedLeagues.Count;
            var playerData = context.Player;
            {
                var leagueEnvironment = playerData.SocialEnvironment.LeagueEnvironment;
                int passedLeaguesCount = 0;
                
                // demote by additional leagues missed
                if (!leagueEnvironment.TryGetPassedLeaguesSinceJoin(m_leagueScheduleBalancingDataProvider, m_sortedLeagueScheduleBalancingDatas, m_timingService,
                        out passedLeaguesCount) || passedLeaguesCount > 1)
                {
                    // An unknown count demotes by 1 through Math.Max, otherwise by the count:
                    // level 5 with 3 passed leagues becomes 2, and level 2 with 3 passed becomes 1
                    // because of the floor.
                    var demoteCount = Math.Max(1, passedLeaguesCount);
                    newLeagueLevel = Math.Max(newLeagueLevel - demoteCount, 1);

                    returnValue.LevelChangeType = LeagueLevelChangeType.DemotionByMissedLeagues;
                }
                // no score achieved or league missed completely then demote!
                else if (passedLeaguesCount == 1 || score == 0)
                {
                    newLeagueLevel = Math.Max(newLeagueLevel - 1, 1);
                    returnValue.LevelChangeType = LeagueLevelChangeType.DemotionByNoParticipation;
                }
                else if (currentLeagueObtainedRank > leagueStateSetup.m_JoinedLeagueBalancing.RankNeededForStay)
                {
                    newLeagueLevel = Math.Max(newLeagueLevel - 1, 1);
                    returnValue.LevelChangeType = LeagueLevelChangeType.DemotionByInsufficientRank;
                }
                else if (currentLeagueObtainedRank <= leagueStateSetup.m_JoinedLeagueBalancing.RankNeededForPromotion)
                {
                    newLeagueLevel = Math.Min(newLeagueLevel + 1, maximumLeague);
                    returnValue.LevelChangeType = LeagueLevelChangeType.Promotion;
                }
                else
                {
                    // Ranks between the promotion and stay thresholds keep the current level.
                    returnValue.LevelChangeType = LeagueLevelChangeType.None;
                }
            }

            // NewLevel holds the absolute level, and the apply methods derive item deltas from it.
            returnValue.NewLevel = newLeagueLevel;
            return returnValue;
        }

        /// <summary>
        /// Adjusts the level item to match the computed change and then grants the loot configured
        /// for the achieved rank; it runs inside ObservePlayerChanges.
        /// </summary>
        private void ApplyLeagueLevelChanges(IServerContext context, LeagueLevelChange newLeagueLevel, int currentLeagueLevel, LeagueStateSetup currentLeagueStateSetup, int currentRank, FinishLeagueSharedDataObject result)
        {
            var playerData = context.Player;
            switch (newLeagueLevel.LevelChangeType)
            {
                case LeagueLevelChangeType.None:
                    //not changed, no changes to quests either.
                    break;
                case LeagueLevelChangeType.Promotion:
                    // Promotion adds the difference between new and current level as level items.
                    ApplyPromotion(context, newLeagueLevel, currentLeagueLevel, currentLeagueStateSetup, currentRank);
                    break;
                case LeagueLevelChangeType.DemotionByMissedLeagues:
                case LeagueLevelChangeType.DemotionByNoParticipation:
                case LeagueLevelChangeType.DemotionByInsufficientRank:
                    // All three demotion types share one path that removes level items down to the
                    // new level.
                    ApplyDemotion(context, newLeagueLevel, currentLeagueLevel);
                    break;
                default:
                    // Any other change type throws, which fails the surrounding observed change.
                    throw new ArgumentOutOfRangeException();
            }

            // Apply loot for rank only if a league has been finished and no additional/total leagues were missed before.
            if (currentLeagueStateSetup.m_JoinedLeagueBalancing == null 
                || newLeagueLevel.LevelChangeType == LeagueLevelChangeType.DemotionByMissedLeagues 
                || newLeagueLevel.LevelChangeType == LeagueLevelChangeType.DemotionByNoParticipation)
            {
                return;
            }

            KeyedLootDropTable leagueRankLootTable = null;
            // Each loot table whose KeyId equals the rank is granted, so a rank with several
            // matching tables gets each of them; rank 0 only matches a table keyed 0.
            foreach (var lootDropTable in currentLeagueStateSetup.m_JoinedLeagueBalancing.LeagueLootTablesPerRank)
            {
                if (lootDropTable.KeyId == currentRank)
                {
                    leagueRankLootTable = lootDropTable;

                    if (leagueRankLootTable != null)
                    {
                        // The keyed table is turned into a plain LootDropTable with the same name
                        // and amount so the generic loot path can run it.
                        var lootDropTableList = new List<LootDropTable>(){new LootDropTable()
                        {
                            NameId = leagueRankLootTable.NameId,
                            Amount = leagueRankLootTable.Amount
                        }};
                        var lootDrops = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                            lootDropTableList, 1, playerData);
                        // The generated drops are added to RawDrops in the result and then
                        // rewarded to the inventory.
                        result.RawDrops.AddRange(lootDrops);
                        m_serverLogic.ServerLogicInventory.RewardLoot(context, lootDrops, new Dictionary<string, string>());
                    }
                }
            }
        }

        private void ApplyPromotion(IServerContext context, LeagueLevelChange newLeagueLevel, int currentLeagueLevel, LeagueStateSetup currentLeagueStateSetup, int currentRank)
        {
            // Returns when the level did not rise, as at the top level where NewLevel equals the
            // current level; e.g. 2 to 3 adds one item.
            if (currentLeagueLevel >= newLeagueLevel.NewLevel) return;
            m_serverLogic.ServerLogicInventory.AddItem(context, 1, LeagueLevelItem, newLeagueLevel.NewLevel - currentLeagueLevel, new Dictionary<string, string>());
        }

        private void ApplyDemotion(IServerContext context, LeagueLevelChange newLeagueLevel, int currentLeagueLevel)
        {
            // Returns when the level did not fall, as at level 1; e.g. 4 to 2 removes two items.
            if (currentLeagueLevel <= newLeagueLevel.NewLevel) return;
            m_serverLogic.ServerLogicInventory.RemoveItem(context, LeagueLevelItem, currentLeagueLevel - newLeagueLevel.NewLevel, new Dictionary<string, string>());
        }
        
        /// <summary>
        /// Picks arena PvP opponents for the running league; unless isFree, the change-opponent
        /// requirements are charged first and a change-opponents token is added.
        /// </summary>
        public void GetLeaguePvPOpponents(IServerContext context, bool isFree, Action<GetLeaguePvPOpponentsSharedDataObject> callback)
        {
            var result = new GetLeaguePvPOpponentsSharedDataObject();
            
            var currentLeagueStateSetup = context.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(m_leagueSetupProvider, m_leagueProvider, 
                m_leagueScheduleBalancingDataProvider, m_inventoryService, context.Player.Inventory,
                m_timingService, m_logger, false);
            // Opponents are served only while a league is running, joined or not.
            if (currentLeagueStateSetup.m_LeagueState != LeagueState.Running && currentLeagueStateSetup.m_LeagueState != LeagueState.JoinedRunning)
            {
                result.Error = GetPvPOpponentError.InvalidLeagueSetup;
                callback(result);
                return;
            }
            
            var currentLeague = currentLeagueStateSetup.CurrentLeagueSetupBalancing;
            // Counts how many opponents each matchmaking strategy asks for: strategies a, a, b
            // become a→2 and b→1.
            var searchedIds = new Dictionary<string, int>();
            foreach (var strategy in currentLeague.MatchmakingStrategyOpponentsParameters)
            {
                if (!searchedIds.ContainsKey(strategy))
                {
                    searchedIds.Add(strategy, 0);
                }

                searchedIds[strategy]++;
            }

            // Return the initial friend as the single opponent for the tutorial fight.
            if (m_inventoryService.GetItemValue(context.Player.Inventory, "item_unlock_first_arena_pvp_combat", "") > 0)
            {
                SocialEnvironmentBalancingData socialEnv = null;
                if (m_socialEnvironmentProvider.TryGetBalancingData("fallback_start_tutorial", out socialEnv))
                {
                    // Only the first strategy key gets the initial friend, since the loop breaks
                    // after one entry.
                    foreach (var kvpair in searchedIds)
                    {
                        result.Opponents[kvpair.Key] = new List<string>() {socialEnv.InitialFriendSocialId};
                        break;
                    }

                    callback(result);
                    return;
                }
            }
            
            if(!isFree)
            {
                var changeRequirements = context.Player.GetArenaChangeOpponentRequirements(m_inventoryService, m_globalGamePlayValues, m_logger);
                // With null or empty requirements there is nothing to check or charge, and the
                // token is still granted below.
                if (changeRequirements != null && changeRequirements.Count > 0)
                {
                    // The check happens before ObservePlayerChanges, so a player who cannot pay is
                    // rejected with no inventory change.
                    if (!m_requirementService.CheckGenericRequirements(context.Player, changeRequirements))
                    {
                        result.Error = GetPvPOpponentError.NotEnoughCurrency;
                        callback(result);
                        return;
                    }
                }

                context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
                {
                    var returnValue = true;
                    if (changeRequirements != null && changeRequirements.Count > 0)
                    {
                        // returnValue is combined with &=, so a failed requirement execution makes
                        // the observed change report false.
                        returnValue &= m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, changeRequirements,
                            new Dictionary<string, string>()
                            {
                                {"RemoveReason", "ArenaChangeOpponents"}
                            });
                    }

                    m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_arena_changeopponents_token", 1, new Dictionary<string, string>()
                    {
                        {"AddReason", "ArenaChangeOpponents"}
                    });
                    return returnValue;
                }, m_logger);
            }

            // The strategy counts go to matchmaking, which replies with opponent ids keyed by
            // strategy.
            context.GetMatchmakingOpponentsServerCallbackRequest(searchedIds, (error, text, ids) =>
                {
                    OnMatchmakingOpponentsReceived(error, text, ids, context, result, callback);
                });
        }

        /// <summary>
        /// Copies a matchmaking error and its text into the result, or on success replaces the
        /// whole Opponents map with the ids received.
        /// </summary>
        private void OnMatchmakingOpponentsReceived(GetPvPOpponentError error, string text,
            Dictionary<string, List<string>> ids, IServerContext context, GetLeaguePvPOpponentsSharedDataObject result,
            Action<GetLeaguePvPOpponentsSharedDataObject> callback)
        {
            if (error != GetPvPOpponentError.None)
            {
                result.Error = error;
                result.ErrorText = text;
                callback(result);
                return;
            }

            result.Opponents = ids;
            callback(result);
        }

        /// <summary>
        /// Invokes the callback right away; context is not read.
        /// </summary>
        public void SubmitMatchmakingParameters(IServerContext context, Action callback)
        {
            callback();
        }

        /// <summary>
        /// Refills free arena tickets once per timer period to an amount that depends on the league
        /// level and clears the paid entry count for the day.
        /// </summary>
        public void ClaimDailyTickets(IServerContext context, Action<GenericSharedDataObject> callback)
        {
            var playerData = context.Player;
            var resultDataObject = new GenericSharedDataObject()
            {
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject()
            };
            
            // Daily reset!
            var defaultTicketAmount = 2;
            var ticketAmount = defaultTicketAmount;
            var leagueLevel = m_inventoryService.GetItemValue(playerData.Inventory, LeagueLevelItem, "");
            if (leagueLevel == 1)
            {
                // TryGetInt overwrites ticketAmount through its out parameter even when it fails,
                // so the default has to be set again.
                if (!m_globalGamePlayValues.TryGetInt("daily_ticket_amount_bronze", out ticketAmount)) ticketAmount = defaultTicketAmount;
            }
            else if (leagueLevel == 2)
            {
                if (!m_globalGamePlayValues.TryGetInt("daily_ticket_amount_silver", out ticketAmount)) ticketAmount = defaultTicketAmount;
            }
            else if (leagueLevel == 3)
            {
                if (!m_globalGamePlayValues.TryGetInt("daily_ticket_amount_gold", out ticketAmount)) ticketAmount = defaultTicketAmount;
            }
            else if (leagueLevel == 4)
            {
                if (!m_globalGamePlayValues.TryGetInt("daily_ticket_amount_diamond", out ticketAmount)) ticketAmount = defaultTicketAmount;
            }
            else if (leagueLevel == 5)
            {
                if (!m_globalGamePlayValues.TryGetInt("daily_ticket_amount_champion", out ticketAmount)) ticketAmount = defaultTicketAmount;
            }
 
            playerData.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges, resultDataObject.SocialChanges,
                () =>
                {
                    var currentFreeTicketAmount = m_inventoryService.GetItemValue(playerData.Inventory, "item_currency_arena_ticket_free", "");
                    var currentPaidTicketAmount = m_inventoryService.GetItemValue(playerData.Inventory, "item_payed_arena_entrys_today", "");
                    // With no timer yet, the first claim starts it and hands out tickets at once.
                    if (!m_inventoryService.TryGetTimerGameData(playerData.Inventory, "timer_pvp_arena_free_tickets", "", out var timer))
                    {
                        m_inventoryService.AddOrUpdateTimer(playerData.Inventory, "timer_pvp_arena_free_tickets", m_timingService.GetCurrentTimestamp(), "");
                        // Removing the current free tickets before adding sets the count rather
                        // than adding to it: 1 left with an amount of 3 ends at 3, not 4.
                        m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_currency_arena_ticket_free", currentFreeTicketAmount, "dailyArenaTickets", "");
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1,  "item_currency_arena_ticket_free", ticketAmount, "dailyArenaTickets");
                        // The paid entry count is cleared in the same step, so paid entries count
                        // again from zero after each refill.
                        m_serverLogic.ServerLogicInventory.RemoveItem(context,  "item_payed_arena_entrys_today", currentPaidTicketAmount, "item_payed_arena_entrys_today");
                        return true;
                    }

                    // While the timer has not finished, nothing changes and the claim still
                    // returns true with empty changes.
                    if (timer.IsFinished(playerData.Inventory))
                    {
                        m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_currency_arena_ticket_free", currentFreeTicketAmount, "dailyArenaTickets", "");
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1,  "item_currency_arena_ticket_free", ticketAmount, "dailyArenaTickets");
                        // The timer restarts at the current timestamp, so the next refill waits a
                        // full period from this claim.
                        m_inventoryService.AddOrUpdateTimer(playerData.Inventory, "timer_pvp_arena_free_tickets", m_timingService.GetCurrentTimestamp(), "");
                        m_serverLogic.ServerLogicInventory.RemoveItem(context,  "item_payed_arena_entrys_today", currentPaidTicketAmount, "item_payed_arena_entrys_today");
                        m_inventoryService.TryGetTimerGameData(playerData.Inventory, "timer_pvp_arena_free_tickets", "", out var timer2);
                    }
                    return true;
                }, m_logger);
            
            // The callback receives the observed changes, which stay empty when no refill was due.
            callback(resultDataObject);
        }
    }
}
