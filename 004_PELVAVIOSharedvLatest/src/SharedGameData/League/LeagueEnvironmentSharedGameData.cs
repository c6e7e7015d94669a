/*
 * Tracks a player's league participation and works out which league schedule, setup and league
 * apply at the current time. The persisted record in Data holds the joined and past-joined
 * schedule ids, the player's league level comes from an inventory item, and schedules, setups and
 * leagues are looked up by name id through balancing providers. Lookups follow a chain from
 * schedule to its setup to the setup's NextUsedLeagues entry chosen by level. The current-or-next
 * schedule is cached in a private field and recomputed once its end time has passed.
 * UpdateCurrentLeagueStateSetup folds all of this into one shared LeagueStateSetup and raises
 * LeagueStateSetupChanged when the state or the running schedule changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.League;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.SharedGameData.League
{
    public class LeagueEnvironmentSharedGameData
    {
        /// <summary>
        /// Created on the first call to UpdateCurrentLeagueStateSetup and reused on later calls, so
        /// its fields are overwritten in place rather than replaced.
        /// </summary>
        public LeagueStateSetup LeagueStateSetup { get; private set; }
        /// <summary>
        /// Persisted record whose schedule id strings drive HasJoinedLeague and the past-join
        /// lookups; a null or empty id means there is no such join.
        /// </summary>
        public LeagueEnvironmentSharedDataObject Data { get; set; }

        public LeaderboardScores LeagueLeaderboardScores { get; set; }

        public Dictionary<string, FriendSharedGameData> LeagueCompetitors = new Dictionary<string, FriendSharedGameData>();

        public const string PvPScoreItem = "item_points_pvpscore";
        /// <summary>
        /// The inventory value of this item is the league level: 0 means leagues are locked, and
        /// level n selects entry n - 1 of a setup's NextUsedLeagues.
        /// </summary>
        public const string PvPLevelItem = "item_unlock_league";

        /// <summary>
        /// Current-or-next schedule, written only by RecalculateCachedLeagueSchedule; a failed
        /// recalculation leaves the old value in place, so readers check its end time before
        /// reusing it.
        /// </summary>
        private LeagueScheduleBalancingData m_lastCachedLeagueSchedule;
        
        /// <summary>
        /// Raised from UpdateCurrentLeagueStateSetup only when fireChange is true and the state or
        /// the running schedule reference differs from what it was before that call.
        /// </summary>
        public event Action LeagueStateSetupChanged;
        public List<LeagueScheduleBalancingData> OrderedLeagueScheduleBalancingDatas { get; set; }
        public FinishLeagueSharedDataObject FinishLeagueSharedData { get; set; }

        public LeagueEnvironmentSharedGameData(LeagueEnvironmentSharedDataObject data)
        {
            CreateFromInstance(data);
        }

        /// <summary>
        /// Builds a multi-line readable summary of joined and running league status. It can still
        /// change state, because IsLeagueRunning and GetCurrentOrNextLeagueSchedule may refresh the
        /// cached schedule.
        /// </summary>
        public string LogObject(ITimingService timingService,
            IBalancingDataProvider<LeagueScheduleBalancingData> leagueSchedules,
            IBalancingDataProvider<LeagueSetupBalancingData> leagueSetups,
            IBalancingDataProvider<LeagueBalancingData> leagueBalanings,
            IInventoryService inventoryService,
            InventorySharedGameData inventory)
        {
            var debug = new StringBuilder();

            debug.Append(GetType()).Append(" Summary:").AppendLine();

            if (HasJoinedLeague())
            {
                LeagueBalancingData leagueBalancing = null;
                debug.Append("Already Joined an League Schedule: ").Append(Data.JoinedScheduleId).AppendLine();
                if (TryGetJoinedLeagueBalancing(out leagueBalancing, leagueSchedules, leagueSetups, leagueBalanings,
                    inventoryService, inventory))
                {
                    debug.Append("With selected League: ").Append(leagueBalancing.NameId);
                }

                LeagueScheduleBalancingData leagueSchedule = null;
                // If the joined id does not resolve, leagueSchedule stays null and no time is
                // written.
                TryGetJoinedLeagueSchedule(out leagueSchedule, leagueSchedules);

                // IsJoinedLeagueOver returns true only when the joined schedule resolved, so
                // leagueSchedule is non-null inside this branch.
                if (IsJoinedLeagueOver(leagueSchedules, timingService))
                {
                    debug.Append("But league is over since: ")
                        .Append(timingService.TimeSince(
                            timingService.GetDateTimeFromTimestamp(leagueSchedule.LeagueEndTimeStamp)))
                        .AppendLine();
                }
                else if (leagueSchedule != null)
                {
                    debug.Append("And there is Time left: ")
                        .Append(timingService.TimeLeftUntil(
                            timingService.GetDateTimeFromTimestamp(leagueSchedule.LeagueEndTimeStamp)))
                        .AppendLine();
                }
            }
            else
            {
                debug.Append("No league joined").AppendLine();
            }

            if (IsLeagueRunning(leagueSchedules, timingService, inventoryService, inventory))
            {
                var leagueScheduleBalancing = GetCurrentOrNextLeagueSchedule(leagueSchedules, timingService);

                if (leagueScheduleBalancing != null)
                {
                    debug.Append("There is a League of interest: ").Append(leagueScheduleBalancing.NameId)
                        .AppendLine();
                    debug.Append("It is running for: ").Append(timingService.TimeLeftUntil(
                            timingService.GetDateTimeFromTimestamp(leagueScheduleBalancing.LeagueEndTimeStamp)))
                        .AppendLine();
                }
            }
            else
            {
                debug.Append("There is no League of interest!").AppendLine();
            }

            debug.Append("END Summary");

            return debug.ToString();
        }


        /// <summary>
        /// Replaces the persisted record and returns this for chaining; the LeagueStateSetup and
        /// the cached schedule are left untouched.
        /// </summary>
        public LeagueEnvironmentSharedGameData SetInstancedData(LeagueEnvironmentSharedDataObject instance)
        {
            Data = instance;

            return this;
        }
        
        /// <summary>
        /// Empty ids make HasJoinedLeague false; PastJoinedScheduleId keeps its default value.
        /// </summary>
        public LeagueEnvironmentSharedGameData CreateNewInstance()
        {
            SetInstancedData(new LeagueEnvironmentSharedDataObject()
            {
                JoinedLeagueGroupId = "",
                JoinedLeagueNameId = "",
                JoinedScheduleId = ""
            });

            return this;
        }

        public LeagueEnvironmentSharedGameData CreateFromInstance(LeagueEnvironmentSharedDataObject instance)
        {
            return SetInstancedData(instance);
        }

        /// <summary>
        /// True in two cases. In the first, the player has not joined the current schedule, is
        /// above level 1, and at least one schedule has ended since the past-joined one ended. In
        /// the second, the state setup reports a finished joined league. Locked leagues always give
        /// false.
        /// </summary>
        public bool IsCurrentLeagueResolvable(PlayerSharedGameData player, LeagueStateSetup leagueStateSetup,
            IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing,
            List<LeagueScheduleBalancingData> sortedLeagueScheduleBalancingDatas)
        {
            // Has unlocked league at all
            if (!HasUnlockedLeagues(inventoryService, player.Inventory))
            {
                return false;
            }

            var leaguedPassed = 0;

            // Has never joined before
            // Current league is above league 1
            // Has passed at least one league since joining
            if (!HasJoinedLeague() &&
                GetCurrentLeagueLevel(inventoryService, player.Inventory) > 1 &&
                TryGetPassedLeaguesSinceJoin(leagueScheduleBalancing, 
                    sortedLeagueScheduleBalancingDatas,
                    timingService,
                    out leaguedPassed) && 
                leaguedPassed > 0)
            {
                return true;
            }

            // Has joined a league but it is over
            return
                leagueStateSetup.m_LeagueState == LeagueState.JoinedFinished;
        }


        /// <summary>
        /// A league is running when leagues are unlocked and the current-or-next schedule has
        /// started. The cache is reused while its end is still ahead. For example, a cached
        /// schedule that started yesterday and ends tomorrow gives true, and one starting tomorrow
        /// gives false, both without recalculating.
        /// </summary>
        public bool IsLeagueRunning(IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing, ITimingService timingService, IInventoryService inventoryService, InventorySharedGameData inventory)
        {
            if (!HasUnlockedLeagues(inventoryService, inventory))
            {
                return false;
            }

            if (m_lastCachedLeagueSchedule != null)
            {
                var isOver = timingService.IsAfter(timingService.GetDateTimeFromTimestamp(m_lastCachedLeagueSchedule.LeagueEndTimeStamp));
                var started = timingService.IsAfter(timingService.GetDateTimeFromTimestamp(m_lastCachedLeagueSchedule.LeagueStartTimeStamp));
                
                // Haven't reached end of league yet, so it is running once it has started
                if (!isOver)
                {
                    return started;
                }
            }
            
            // The cache is absent or has expired, so the first schedule whose end is still ahead
            // is picked and checked for having started. The && stops the start check from reading
            // the cache when no such schedule exists.
            return RecalculateCachedLeagueSchedule(leagueScheduleBalancing, timingService) &&
                   timingService.IsAfter(
                       timingService.GetDateTimeFromTimestamp(m_lastCachedLeagueSchedule.LeagueStartTimeStamp));
        }

        /// <summary>
        /// Like IsLeagueRunning, this returns the cache only while its end lies ahead, else
        /// recalculates it.
        /// </summary>
        public LeagueScheduleBalancingData GetCurrentOrNextLeagueSchedule(
            IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing, ITimingService timingService)
        {
            if (m_lastCachedLeagueSchedule != null && !timingService.IsAfter(timingService.GetDateTimeFromTimestamp(m_lastCachedLeagueSchedule.LeagueEndTimeStamp)))
            {
                return m_lastCachedLeagueSchedule;
            }

            // Null when no schedule in the provider ends in the future.
            return RecalculateCachedLeagueSchedule(leagueScheduleBalancing, timingService)
                ? m_lastCachedLeagueSchedule
                : null;
        }

        /// <summary>
        /// For example, schedule NameId "s1" and league NameId "gold" give "s1_gold".
        /// </summary>
        public string GetLeagueUniqueIdentifier(LeagueScheduleBalancingData leagueScheduleBalancing,
            LeagueBalancingData leagueBalancing)
        {
            return $"{leagueScheduleBalancing.NameId}_{leagueBalancing.NameId}";
        }

        /// <summary>
        /// A joined schedule id takes precedence even if that schedule is over. Otherwise this
        /// returns the current-or-next schedule's NameId, or an empty string when there is none.
        /// </summary>
        public string GetCurrentLeagueScheduleId(IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing, ITimingService timingService)
        {
            if (!string.IsNullOrEmpty(Data.JoinedScheduleId))
            {
                return Data.JoinedScheduleId;
            }

            var leagueScheduleBalancngData = GetCurrentOrNextLeagueSchedule(leagueScheduleBalancing, timingService);

            if (leagueScheduleBalancngData != null)
            {
                return leagueScheduleBalancngData.NameId;
            }

            return "";
        }

        /// <summary>
        /// Counts the schedules in the sorted list that lie strictly between the past-joined
        /// schedule and the first later entry whose end is still ahead. It returns false when there
        /// is no resolvable past-joined schedule, no list, or no entry ends in the future. A
        /// past-joined schedule that has not ended yet gives true with 0.
        /// </summary>
        public bool TryGetPassedLeaguesSinceJoin(IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing,
            List<LeagueScheduleBalancingData> sortedLeagueScheduleBalancingDatas, ITimingService timingService, out int passedLeagues)
        {
            LeagueScheduleBalancingData past = null;
            if (!TryGetPastJoinedLeagueSchedule(out past, leagueScheduleBalancing))
            {
                passedLeagues = 0;
                return false;
            }

            if (!IsPastJoinedLeagueOver(leagueScheduleBalancing, timingService))
            {
                passedLeagues = 0;
                return true;
            }
            
            if (sortedLeagueScheduleBalancingDatas == null)
            {
                passedLeagues = 0;
                return false;
            }

            // Example: list [A, B, C, D] with past-joined A at index 0, B already ended and C
            // ending ahead. The loop stops at i = 2 and gives 2 - 0 - 1 = 1 passed league.
            var firstScheduleIndex = 0;
            for (var i = 0; i < sortedLeagueScheduleBalancingDatas.Count; i++)
            {
                var sortedLeagueScheduleBalancing = sortedLeagueScheduleBalancingDatas[i];
                if (sortedLeagueScheduleBalancing.NameId.Equals(past.NameId))
                {
                    firstScheduleIndex = i;
                }
                else if (timingService.IsBefore(timingService.GetDateTimeFromTimestamp(sortedLeagueScheduleBalancing.LeagueEndTimeStamp)))
                {
                    passedLeagues = i - firstScheduleIndex - 1;
                    return true;
                }
            }

            passedLeagues = 0;
            return false;
        }

        /// <summary>
        /// Treats the last provider entry as the latest-ending one. If that entry has already
        /// ended, nothing can be current, so this returns false without touching the cache.
        /// Otherwise it caches the first schedule whose end is still ahead, which may be one that
        /// has not started yet.
        /// </summary>
        public bool RecalculateCachedLeagueSchedule(
            IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing, ITimingService timingService)
        {
            var leagueDatas = leagueScheduleBalancing.GetBalancingDataList();

            if (leagueDatas.Count == 0 ||
                timingService.IsAfter(timingService.GetDateTimeFromTimestamp(leagueDatas[leagueDatas.Count - 1].LeagueEndTimeStamp)))
            {
                return false;
            }

            foreach (var leagueData in leagueDatas)
            {
                if (!timingService.IsBefore(timingService.GetDateTimeFromTimestamp(leagueData.LeagueEndTimeStamp)))
                {
                    continue;
                }

                m_lastCachedLeagueSchedule = leagueData;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Recomputes the shared LeagueStateSetup from the persisted joins, the balancing data, the
        /// current time and the league level, changing the same instance on every call. With
        /// leagues locked it returns the setup as it was and fires nothing.
        /// </summary>
        public LeagueStateSetup UpdateCurrentLeagueStateSetup(
            IBalancingDataProvider<LeagueSetupBalancingData> leagueSetupBalancingDataProvider,
            IBalancingDataProvider<LeagueBalancingData> leagueBalancingDataProvider,
            IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancingDataProvider,
            IInventoryService inventoryService,
            InventorySharedGameData inventory,
            ITimingService timingService,
            ILogger logger,
            bool fireChange = true)
        {
            if (LeagueStateSetup == null)
            {
                LeagueStateSetup = new LeagueStateSetup(this);
            }

            if (!HasUnlockedLeagues(inventoryService, inventory))
            {
                return LeagueStateSetup;
            }

            // The previous state and running schedule are captured before any field changes so the
            // check at the end can compare against them.
            var leagueState = LeagueStateSetup.m_LeagueState;
            var leagueSchedule = LeagueStateSetup.m_RunningLeagueSchedule;

            TimerSharedGameData leagueTimer = null;

            LeagueScheduleBalancingData leagueScheduleBalancing = null;
            LeagueSetupBalancingData leagueSetupBalancing = null;
            LeagueBalancingData leagueBalancing = null;

            if (HasJoinedLeague())
            {
                // Writes straight into the setup's joined field; an id that does not resolve
                // leaves that field null.
                TryGetJoinedLeagueSchedule(out LeagueStateSetup.m_JoinedScheduleBalancing, leagueScheduleBalancingDataProvider);

                if (IsJoinedLeagueOver(leagueScheduleBalancingDataProvider, timingService))
                {
                    // Once the joined league is over, the running schedule becomes the
                    // current-or-next one instead of the joined one.
                    LeagueStateSetup.m_LeagueState = LeagueState.JoinedFinished;
                    leagueScheduleBalancing =
                        GetCurrentOrNextLeagueSchedule(leagueScheduleBalancingDataProvider, timingService);
                }
                else
                {
                    LeagueStateSetup.m_LeagueState = LeagueState.JoinedRunning;
                    leagueScheduleBalancing = LeagueStateSetup.m_JoinedScheduleBalancing;
                }

                TryGetJoinedLeagueBalancing(out LeagueStateSetup.m_JoinedLeagueBalancing,
                    leagueScheduleBalancingDataProvider, leagueSetupBalancingDataProvider,
                    leagueBalancingDataProvider, inventoryService, inventory);
                TryGetJoinedLeagueSetup(out LeagueStateSetup.m_JoinedLeagueSetupBalancing,
                    LeagueStateSetup.m_JoinedScheduleBalancing, leagueSetupBalancingDataProvider);

                if (leagueScheduleBalancing != null)
                {
                    // The timer starts at the schedule start and lasts end minus start, cast to
                    // int. For example, start 1000 and end 605800 give a duration of 604800.
                    leagueTimer = new TimerSharedGameData("timer_league", "",
                        leagueScheduleBalancing.LeagueStartTimeStamp, inventoryService, timingService);
                    leagueTimer.SetDuration((int) (leagueScheduleBalancing.LeagueEndTimeStamp -
                                                   leagueScheduleBalancing.LeagueStartTimeStamp));
                }
            }
            else
            {
                // The schedule is fetched first so the timer below can use it.
                leagueScheduleBalancing =
                    GetCurrentOrNextLeagueSchedule(leagueScheduleBalancingDataProvider, timingService);
                // Both calls read the same cache, so when this is true leagueScheduleBalancing
                // refers to the schedule that has started.
                if (IsLeagueRunning(leagueScheduleBalancingDataProvider, timingService, inventoryService, inventory))
                {
                    LeagueStateSetup.m_LeagueState = LeagueState.Running;

                    leagueTimer = new TimerSharedGameData("timer_league", "",
                        leagueScheduleBalancing.LeagueStartTimeStamp, inventoryService, timingService);
                    leagueTimer.SetDuration((int) (leagueScheduleBalancing.LeagueEndTimeStamp -
                                                   leagueScheduleBalancing.LeagueStartTimeStamp));
                }
                else
                {
                    // In NoLeague an upcoming schedule, if any, is still stored below as the
                    // running schedule, but without a timer.
                    LeagueStateSetup.m_LeagueState = LeagueState.NoLeague;
                }
            }

            // The running league is picked by level from the running schedule's setup, so level 1
            // reads NextUsedLeagues[0]. If the level exceeds the list, leagueBalancing stays null.
            if (leagueScheduleBalancing != null)
            {
                if (leagueSetupBalancingDataProvider.TryGetBalancingData(
                    leagueScheduleBalancing.LeagueSetupBalancingNameId, out leagueSetupBalancing))
                {
                    var leagueLevel = GetCurrentLeagueLevel(inventoryService, inventory) - 1;
                    if (leagueSetupBalancing.NextUsedLeagues.Count > leagueLevel)
                    {
                        leagueBalancingDataProvider.TryGetBalancingData(
                            leagueSetupBalancing.NextUsedLeagues[leagueLevel],
                            out leagueBalancing);
                    }
                }
            }

            LeagueStateSetup.m_RunningLeagueBalancing = leagueBalancing;
            LeagueStateSetup.m_RunningLeagueSchedule = leagueScheduleBalancing;
            LeagueStateSetup.m_RunningLeagueSetupBalancing = leagueSetupBalancing;
            LeagueStateSetup.m_LeagueTimer = leagueTimer;

            // ReferenceEquals is used here, so a different object for the same schedule still
            // counts as a change.
            if (fireChange && (leagueState != LeagueStateSetup.m_LeagueState ||
                               !ReferenceEquals(leagueSchedule, LeagueStateSetup.m_RunningLeagueSchedule)))
            {
                LeagueStateSetupChanged?.Invoke();
            }

            return LeagueStateSetup;
        }


        /// <summary>
        /// False when there is no join or the joined id does not resolve, so an unknown schedule
        /// never counts as over.
        /// </summary>
        public bool IsJoinedLeagueOver(IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancingDataProvider, ITimingService timingService)
        {
            LeagueScheduleBalancingData joinedScheduleBalancing = null;
            if (!TryGetJoinedLeagueSchedule(out joinedScheduleBalancing,
                leagueScheduleBalancingDataProvider))
            {
                return false;
            }

            return timingService.IsAfter(
                timingService.GetDateTimeFromTimestamp(joinedScheduleBalancing.LeagueEndTimeStamp));
        }

        public bool HasJoinedLeague()
        {
            return !string.IsNullOrEmpty(Data.JoinedScheduleId);
        }

        /// <summary>
        /// Returns the raw inventory value of the level item; other methods subtract 1 from it to
        /// index NextUsedLeagues.
        /// </summary>
        public int GetCurrentLeagueLevel(IInventoryService inventoryService, InventorySharedGameData inventory)
        {
            return inventoryService.GetItemValue(inventory, PvPLevelItem, "");
        }

        public bool HasUnlockedLeagues(IInventoryService inventoryService, InventorySharedGameData inventory)
        {
            return GetCurrentLeagueLevel(inventoryService, inventory) > 0;
        }

        /// <summary>
        /// Same end-time check as IsJoinedLeagueOver, but made against PastJoinedScheduleId.
        /// </summary>
        public bool IsPastJoinedLeagueOver(IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancingDataProvider, ITimingService timingService)
        {
            LeagueScheduleBalancingData joinedScheduleBalancing = null;
            if (!TryGetPastJoinedLeagueSchedule(out joinedScheduleBalancing,
                leagueScheduleBalancingDataProvider))
            {
                return false;
            }

            return timingService.IsAfter(
                timingService.GetDateTimeFromTimestamp(joinedScheduleBalancing.LeagueEndTimeStamp));
        }

        public bool TryGetJoinedLeagueSchedule(out LeagueScheduleBalancingData currentLeagueSchedule,
            IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing)
        {
            if (HasJoinedLeague())
            {
                return leagueScheduleBalancing.TryGetBalancingData(Data.JoinedScheduleId, out currentLeagueSchedule);
            }

            currentLeagueSchedule = null;
            return false;
        }

        public bool HasJoinedLeagueInPast()
        {
            return !string.IsNullOrEmpty(Data.PastJoinedScheduleId);
        }

        public bool TryGetPastJoinedLeagueSchedule(out LeagueScheduleBalancingData currentLeagueSchedule,
            IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing)
        {
            if (HasJoinedLeagueInPast())
            {
                return leagueScheduleBalancing.TryGetBalancingData(Data.PastJoinedScheduleId,
                    out currentLeagueSchedule);
            }

            currentLeagueSchedule = null;
            return false;
        }

        /// <summary>
        /// Needs both an active join and a resolved schedule. The schedule is passed in and is not
        /// looked up again from the joined id.
        /// </summary>
        public bool TryGetJoinedLeagueSetup(out LeagueSetupBalancingData currentLeagueSetup,
            LeagueScheduleBalancingData joinedLeagueSchedule,
            IBalancingDataProvider<LeagueSetupBalancingData> leagueSetupBalancing)
        {
            if (HasJoinedLeague() && joinedLeagueSchedule != null)
            {
                return leagueSetupBalancing.TryGetBalancingData(joinedLeagueSchedule.LeagueSetupBalancingNameId,
                    out currentLeagueSetup);
            }

            currentLeagueSetup = null;
            return false;
        }

        /// <summary>
        /// Resolves the joined schedule, then its setup, then NextUsedLeagues[level - 1]; a missing
        /// step gives false with a null out value. For example, level 2 reads index 1 and needs at
        /// least two entries.
        /// </summary>
        public bool TryGetJoinedLeagueBalancing(out LeagueBalancingData currentLeague,
            IBalancingDataProvider<LeagueScheduleBalancingData> leagueScheduleBalancing,
            IBalancingDataProvider<LeagueSetupBalancingData> leagueSetupBalancing,
            IBalancingDataProvider<LeagueBalancingData> leagueBalancing,
            IInventoryService inventoryService,
            InventorySharedGameData inventory)
        {
            LeagueScheduleBalancingData joinedLeagueSchedule = null;
            if (!TryGetJoinedLeagueSchedule(out joinedLeagueSchedule,
                leagueScheduleBalancing))
            {
                currentLeague = null;
                return false;
            }

            LeagueSetupBalancingData joinedLeagueSetup = null;
            if (!TryGetJoinedLeagueSetup(
                out joinedLeagueSetup, joinedLeagueSchedule, leagueSetupBalancing))
            {
                currentLeague = null;
                return false;
            }

            var joinedLeagueIndex = GetCurrentLeagueLevel(inventoryService, inventory) - 1;
            if (joinedLeagueSetup.NextUsedLeagues.Count <= joinedLeagueIndex)
            {
                currentLeague = null;
                return false;
            }

            return leagueBalancing.TryGetBalancingData(joinedLeagueSetup.NextUsedLeagues[joinedLeagueIndex],
                out currentLeague);
        }

        /// <summary>
        /// Returns the entry just before the running schedule in the sorted list, matched by
        /// NameId, or null when it is first or not present. m_RunningLeagueSchedule must be
        /// non-null, because its NameId is read for each entry compared.
        /// </summary>
        public LeagueScheduleBalancingData GetRunningLeagueScheduleBeforeCurrent(LeagueStateSetup leagueStateSetup, List<LeagueScheduleBalancingData> sortedLeagueScheduleBalancings)
        {
            for (var i = 0; i < sortedLeagueScheduleBalancings.Count; i++)
            {
                var sortedLeagueScheduleBalancing = sortedLeagueScheduleBalancings[i];
                if (sortedLeagueScheduleBalancing.NameId != leagueStateSetup.m_RunningLeagueSchedule.NameId)
                {
                    continue;
                }

                if (sortedLeagueScheduleBalancings.Count > i - 1 && i > 0)
                {
                    return sortedLeagueScheduleBalancings[i - 1];
                }

                return null;
            }

            return null;
        }
    }
}
