/*
 * Tracks a player's view of timed events and booster events: it wraps a persisted
 * EventEnvironmentSharedDataObject and works out from balancing lists and the clock whether an
 * event is teasing, running or over. Each of the two families keeps one cached setup. A rescan
 * replaces that cache only when the cached setup's end has passed or nothing is cached. Every
 * running, teasing and current-or-next query reads the cache and may trigger that rescan. Unlock
 * checks read an inventory item before any timing logic runs. UpdateCurrentEventStateSetup and its
 * booster twin fold the results into a state object with a countdown timer, and the event version
 * raises EventSetupChanged when the state or the setup changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    public class EventEnvironmentSharedGameData
    {
        /// <summary>
        /// A positive inventory value of this item unlocks regular events; HasUnlockedEvents reads
        /// it, and every event running, teasing and state check returns early without it.
        /// </summary>
        public const String EventUnlockItem                 = "item_unlock_event";
        /// <summary>
        /// Booster counterpart of the unlock item, read by HasUnlockedBoosterEvents to gate every
        /// booster running, teasing and state check.
        /// </summary>
        public const String BoosterEventUnlockItem          = "item_unlock_booster_event";
        public const String EventScoreItem                  = "item_points_eventscore";
        public const String EventCollectibleSpawnerTimer    = "timer_event_collectible_spawn";

        /// <summary>
        /// Raised only from UpdateCurrentEventStateSetup, and only when fireChange is set and the
        /// state or the setup differs from what the previous call left; booster updates never raise
        /// it.
        /// </summary>
        public event Action EventSetupChanged;

        /// <summary>
        /// Replaced wholesale by SetInstancedData; read here for the joined event id and the id of
        /// the event whose clan quests were fetched.
        /// </summary>
        public EventEnvironmentSharedDataObject     Data                        { get; private set; }
        /// <summary>
        /// Null until the first UpdateCurrentEventStateSetup call creates it; later updates mutate
        /// the same object in place, so holders of the reference see each change.
        /// </summary>
        public EventStateSetup                      EventStateSetup             { get; private set; }
        /// <summary>
        /// Null until the first UpdateCurrentBoosterEventStateSetup call creates it, then mutated
        /// in place by each later booster update.
        /// </summary>
        public BoosterEventStateSetup               BoosterEventStateSetup      { get; private set; }
        public LeaderboardScores                    OwnLeaderboardScores        { get; set; }
        public LeaderboardScores                    OtherLeaderboardScores      { get; set; }
        public FinishEventSharedDataObject          FinishEventSharedData       { get; set; }
        public Dictionary<String, FriendSharedGameData> OwnCompetitors          = new Dictionary<string, FriendSharedGameData>();
        public Dictionary<String, FriendSharedGameData> OtherCompetitors        = new Dictionary<string, FriendSharedGameData>();

        public Dictionary<String, PublicClanSharedDataObject> CompetingClans = new Dictionary<string, PublicClanSharedDataObject>();
  
        //cache
        private EventSetupBalancingData m_lastCachedEventSetup;
        /// <summary>
        /// Both caches hold the setup last picked by a rescan and are never cleared. Once a cached
        /// end has passed, every query rescans instead of trusting it. When that rescan finds
        /// nothing, the stale entry stays in place but is not used for the answer.
        /// </summary>
        private BoosterEventSetupBalancingData m_lastCachedBoosterEventSetup;

        /// <summary>
        /// Builds a multi-line debug summary of the joined event and of the current-or-next event.
        /// It is not free of side effects: IsEventAvailable and GetCurrentOrNextEvent may rescan
        /// and replace the cached event setup.
        /// </summary>
        public String LogObject  (
            ITimingService                                                               timingService,
            IBalancingDataProvider<EventSetupBalancingData>                              eventSetups, 
            IBalancingDataProvider<EventBalancingData>                                   eventBalanings,
            IInventoryService inventoryService, InventorySharedGameData inventory
        )
        {
            var summary = new StringBuilder();

            summary
                .Append(GetType())
                .Append(" Summary:")
                .AppendLine();

            if (HasJoinedEvent())
            {
                summary
                    .Append   ("Already Joined an Event: ")
                    .Append   (Data.JoinedEventSetupNameId)
                    .AppendLine();

                EventSetupBalancingData curEventSetup;

                // If the joined id does not resolve, curEventSetup stays null and no time is
                // written.
                TryGetCurrentEventSetup(out curEventSetup, eventSetups);

                // IsJoinedEventOver returns true only after resolving the joined setup, so
                // curEventSetup is non-null whenever this branch runs.
                if (IsJoinedEventOver(eventSetups, timingService))
                {
                    summary
                        .Append   ("But Event is over since: ")
                        .Append   (timingService.TimeSince(timingService.GetDateTimeFromTimestamp(curEventSetup.EventEndTimeStamp)))
                        .AppendLine ();
                }
                else if (curEventSetup != null)
                {
                    summary
                        .Append   ("And there is Time left: ")
                        .Append   (timingService.TimeLeftUntil(timingService.GetDateTimeFromTimestamp(curEventSetup.EventEndTimeStamp)))
                        .AppendLine();
                }
            }
            else
            {
                summary
                    .Append("No event joined")
                    .AppendLine();
            }

            // Availability is true only after a running or teasing check found a setup whose end
            // is not past. As long as the clock has not passed that end in between,
            // GetCurrentOrNextEvent below returns the same cached setup.
            if (IsEventAvailable(eventSetups, timingService, inventoryService, inventory))
            {
                EventSetupBalancingData curEventSetup = GetCurrentOrNextEvent(eventSetups, timingService);

                summary
                    .Append   ("There is a Event of interest: ")
                    .Append   (curEventSetup.NameId)
                    .AppendLine();

                // Teasing needs the start not yet passed and running needs it passed, so at most
                // one of the two lines is written.
                if (IsEventRunning(eventSetups, timingService, inventoryService, inventory))
                {
                    summary
                        .Append   ("It is running for: ")
                        .Append   (timingService.TimeLeftUntil(timingService.GetDateTimeFromTimestamp(curEventSetup.EventEndTimeStamp)))
                        .AppendLine();
                } else if (IsEventTeasing(eventSetups, timingService, inventoryService, inventory))
                {
                    summary
                        .Append   ("It is teasing for: ")
                        .Append   (timingService.TimeLeftUntil(timingService.GetDateTimeFromTimestamp(curEventSetup.EventStartTimeStamp)))
                        .AppendLine();
                }

            }
            else
            {
                summary
                    .Append   ( "There is no Event of interest!" )
                    .AppendLine();
            }

            summary
                .Append   ("END Summary");

            return summary.ToString();
        }

        /// <summary>
        /// Swaps only the persisted data and returns this for chaining; the cached setups and both
        /// state objects are kept, so they may still describe a setup chosen before the swap.
        /// </summary>
        public EventEnvironmentSharedGameData SetInstancedData(EventEnvironmentSharedDataObject instance)
        {
            Data = instance;
            return this;
        }

        /// <summary>
        /// Gives Data a fresh object whose joined, other-group and own-group ids are empty strings,
        /// so HasJoinedEvent reports false afterwards.
        /// </summary>
        public EventEnvironmentSharedGameData CreateNewInstance()
        {
            SetInstancedData (new EventEnvironmentSharedDataObject
            {
                JoinedEventSetupNameId  = "",
                EventOtherGroupId       = "",
                EventOwnGroupId         = ""
            });

            return this;
        }

        public EventEnvironmentSharedGameData CreateNewInstance(String nameId)
        {
            return CreateNewInstance();
        }

        public EventEnvironmentSharedGameData CreateFromInstance(EventEnvironmentSharedDataObject instance)
        {
            return SetInstancedData(instance);
        } 

        /// <summary>
        /// Takes the data object as given, while the parameterless constructor builds a blank one
        /// through CreateNewInstance.
        /// </summary>
        public EventEnvironmentSharedGameData(EventEnvironmentSharedDataObject data) {Data = data;}
        public EventEnvironmentSharedGameData() { CreateNewInstance(); }

        /// <summary>
        /// True only when a booster event is running and its setup lists the tag in
        /// RequirementTags. A true result from IsBoosterEventRunning always leaves the cache set,
        /// because both of its true paths end on a non-null cached setup.
        /// </summary>
        public Boolean IsBoosterEventWithTagRunning (
            String                                                          boosterEventTag,
            IBalancingDataProvider<BoosterEventSetupBalancingData>          boosterEventSetupBalancing, 
            ITimingService                                                  timingService,
            IInventoryService                                               inventoryService, 
            InventorySharedGameData                                         inventory)
        {
            if (!(IsBoosterEventRunning(
                boosterEventSetupBalancing,
                timingService,
                inventoryService,
                inventory) && m_lastCachedBoosterEventSetup != null))
            {
                return false;
            }

            return m_lastCachedBoosterEventSetup.RequirementTags.Contains(boosterEventTag);
        }

        /// <summary>
        /// Answers from the cache while the cached end has not passed: the event is running if its
        /// start has passed. Once the cached end is past, or nothing is cached, it rescans and
        /// tests the new setup's start. Example with start 200 and end 300: at 250 the cache gives
        /// true, at 150 it gives false, and at 350 a rescan decides.
        /// </summary>
        public Boolean IsBoosterEventRunning (
            IBalancingDataProvider<BoosterEventSetupBalancingData>              boosterEventSetupBalancing, 
            ITimingService                                                      timingService,
            IInventoryService                                                   inventoryService, 
            InventorySharedGameData                                             inventory
        )
        {
            // Without the booster unlock item nothing counts as running, and the cache is neither
            // read nor refreshed.
            if(!HasUnlockedBoosterEvents(inventoryService, inventory))return false;

            if (m_lastCachedBoosterEventSetup != null)
            {
                var afterEnd   = timingService.IsAfter(
                    timingService.GetDateTimeFromTimestamp(m_lastCachedBoosterEventSetup.BoosterEventEndTimeStamp)
                );
                var afterStart = timingService.IsAfter(
                    timingService.GetDateTimeFromTimestamp(m_lastCachedBoosterEventSetup.BoosterEventStartTimeStamp)
                );

                if (!afterEnd) return afterStart;
            }

            // When the rescan fails the && stops before the cache is read, so a missing or stale
            // cache is never dereferenced here.
            return RecalculateCachedBoosterEvent (boosterEventSetupBalancing, timingService) && timingService.IsAfter(timingService.GetDateTimeFromTimestamp(m_lastCachedBoosterEventSetup.BoosterEventStartTimeStamp));
        }

        /// <summary>
        /// Returns null only when no cached setup is still current and the rescan finds none. It
        /// does not check the unlock item, so it can return a setup the player cannot use yet.
        /// </summary>
        public BoosterEventSetupBalancingData GetCurrentOrNextBoosterEvent(
            IBalancingDataProvider<BoosterEventSetupBalancingData> boosterEventSetupBalancing,
            ITimingService timingService
        )
        {
            // Returns the cache while its end is ahead; otherwise a rescan runs.
            if(m_lastCachedBoosterEventSetup != null && !timingService.IsAfter(timingService.GetDateTimeFromTimestamp(m_lastCachedBoosterEventSetup.BoosterEventEndTimeStamp)))return m_lastCachedBoosterEventSetup;

            return RecalculateCachedBoosterEvent(boosterEventSetupBalancing, timingService)?m_lastCachedBoosterEventSetup:null;
        }

        /// <summary>
        /// Both calls share the cache, so the teasing check normally reuses whatever the running
        /// check just refreshed.
        /// </summary>
        public Boolean IsBoosterEventAvailable (
            IBalancingDataProvider<BoosterEventSetupBalancingData>              boosterEventSetupBalancing, 
            ITimingService                                                      timingService,
            IInventoryService inventoryService, InventorySharedGameData inventory
        )
        {
            return    IsBoosterEventRunning   (boosterEventSetupBalancing, timingService, inventoryService, inventory)
                   || IsBoosterEventTeasing   (boosterEventSetupBalancing, timingService, inventoryService, inventory);
        }

        /// <summary>
        /// Caches the first booster setup whose end is still ahead and reports whether one was
        /// found. The early exit checks only the last entry's end, and the loop takes the first
        /// match. Both steps therefore treat the list as ordered by end time. Example with ends
        /// 100, 200, 300 at time 150: the first setup is skipped and the second is cached, even if
        /// its start is still ahead.
        /// </summary>
        public Boolean RecalculateCachedBoosterEvent(
            IBalancingDataProvider<BoosterEventSetupBalancingData> boosterEventSetupBalancing,
            ITimingService timingService)
        {
            var allAvailabelBoosterEventSetups = boosterEventSetupBalancing.GetBalancingDataList();

            //Determine if there is an event that is running or will be running
            if (allAvailabelBoosterEventSetups == null || allAvailabelBoosterEventSetups.Count == 0 || timingService.IsAfter(
                timingService.GetDateTimeFromTimestamp(
                    allAvailabelBoosterEventSetups[allAvailabelBoosterEventSetups.Count - 1].BoosterEventEndTimeStamp)))
            {
                return false;
            }

            // Setups that have not started yet also qualify, which is how a teasing or upcoming
            // setup ends up cached.
            foreach (BoosterEventSetupBalancingData boosterEvent in allAvailabelBoosterEventSetups)
            {
                if (!timingService.IsBefore(
                    timingService.GetDateTimeFromTimestamp(boosterEvent.BoosterEventEndTimeStamp))) continue;

                m_lastCachedBoosterEventSetup   = boosterEvent;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Teasing is the window after the teaser start and before the start. Example with teaser
        /// start 100, start 200 and end 300: at 150 it is teasing; at 250 it is not, because the
        /// event is running; at 350 the cache is stale and a rescan decides.
        /// </summary>
        public Boolean IsBoosterEventTeasing (
            IBalancingDataProvider<BoosterEventSetupBalancingData>      boosterEventSetupBalancing, 
            ITimingService                                              timingService,
            IInventoryService                                           inventoryService, 
            InventorySharedGameData                                     inventory
        )
        {
            if (!HasUnlockedBoosterEvents(inventoryService, inventory)) return false;

            if (m_lastCachedBoosterEventSetup != null)
            {
                var afterEnd   = timingService.IsAfter(
                    timingService.GetDateTimeFromTimestamp(m_lastCachedBoosterEventSetup.BoosterEventEndTimeStamp));
                var afterTeaserStart = timingService.IsAfter(
                    timingService.GetDateTimeFromTimestamp(m_lastCachedBoosterEventSetup.BoosterEventTeaserStartTimeStamp));

                if (!afterEnd) return afterTeaserStart &&! timingService.IsAfter(
                                          timingService.GetDateTimeFromTimestamp(m_lastCachedBoosterEventSetup.BoosterEventStartTimeStamp));
            }

            return RecalculateCachedBoosterEvent (boosterEventSetupBalancing, timingService) &&
                   timingService.IsAfter(timingService.GetDateTimeFromTimestamp(m_lastCachedBoosterEventSetup.BoosterEventTeaserStartTimeStamp)) &&
                   timingService.IsBefore(timingService.GetDateTimeFromTimestamp(m_lastCachedBoosterEventSetup.BoosterEventStartTimeStamp));
        }

        /// <summary>
        /// Refreshes the booster state object in place and returns it, as Teasing, Running or
        /// NoEvent, with a countdown timer for the first two. Unlike the event version, it looks up
        /// no further balancing, does not reset asset state and raises no event.
        /// </summary>
        public BoosterEventStateSetup UpdateCurrentBoosterEventStateSetup(
            IBalancingDataProvider<BoosterEventSetupBalancingData>                          boosterEventSetupBalancingDataProvider,
            IInventoryService                                       inventoryService, InventorySharedGameData inventory,
            ITimingService                                                                  timingService,
            ILogger                                                                         logger,
            Boolean                                                                         fireChange = true
        )
        {
            // Created lazily, so callers always get a non-null object back, even while booster
            // events are locked.
            if (BoosterEventStateSetup == null)
            {
                BoosterEventStateSetup = new BoosterEventStateSetup();
            }

            // While locked, the state keeps whatever the last unlocked update left in it, or its
            // defaults on first use.
            if (!HasUnlockedBoosterEvents(inventoryService, inventory)) return BoosterEventStateSetup;

            EventState                              lastEventState  = BoosterEventStateSetup.m_EventState;
            BoosterEventSetupBalancingData          lastEvent       = BoosterEventStateSetup.m_EventSetup;

            TimerSharedGameData                     timer           = null;
            BoosterEventSetupBalancingData          curEventSetup   = null;

            //Get common Event Setup
            curEventSetup = GetCurrentOrNextBoosterEvent(boosterEventSetupBalancingDataProvider, timingService);

            //Update state machine
            if (IsBoosterEventTeasing(boosterEventSetupBalancingDataProvider, timingService, inventoryService, inventory))
            {
                // Teasing implies the cache holds a setup whose end is ahead, so curEventSetup,
                // fetched just before, is that setup here.
                BoosterEventStateSetup.m_EventState = EventState.Teasing;

                // The teaser timer starts at the teaser start and lasts until the event start.
                // Example: teaser start 100 and start 200 give a duration of 100 in timestamp
                // units, narrowed to int.
                timer = new TimerSharedGameData(
                    "timer_event",
                    "",
                    curEventSetup.BoosterEventTeaserStartTimeStamp,
                    inventoryService,
                    timingService
                );

                timer.SetDuration(
                    (int)(
                        curEventSetup.BoosterEventStartTimeStamp -
                        curEventSetup.BoosterEventTeaserStartTimeStamp));
            }
            else if (IsBoosterEventRunning(boosterEventSetupBalancingDataProvider, timingService, inventoryService, inventory))
            {
                BoosterEventStateSetup.m_EventState = EventState.Running;
                    
                // The running timer spans start to end; with start 200 and end 300 it lasts 100.
                timer = new TimerSharedGameData(
                    "timer_event",
                    "",
                    curEventSetup.BoosterEventStartTimeStamp, 
                    inventoryService,
                    timingService
                );

                timer.SetDuration(
                    (int)(
                        curEventSetup.BoosterEventEndTimeStamp -
                        curEventSetup.BoosterEventStartTimeStamp));
            }
            else
            {
                // No timer is built, so m_EventTimer becomes null below. m_EventSetup may still
                // receive an upcoming setup whose teaser has not begun, or null.
                BoosterEventStateSetup.m_EventState = EventState.NoEvent;
            }

            BoosterEventStateSetup.m_EventSetup  = curEventSetup;
            BoosterEventStateSetup.m_EventTimer  = timer;

            return BoosterEventStateSetup;
        }
        
        //COMMON STUFF START
        
        public Boolean HasUnlockedBoosterEvents(IInventoryService inventoryService, InventorySharedGameData inventory)
        {
            // Any positive inventory value of the booster unlock item counts as unlocked.
            return inventoryService.GetItemValue (inventory, BoosterEventUnlockItem, "") > 0;
        }

        /// <summary>
        /// Same cache-first logic as IsBoosterEventRunning, applied to the regular event setups and
        /// gated by the regular unlock item.
        /// </summary>
        public Boolean IsEventRunning(
            IBalancingDataProvider<EventSetupBalancingData>                 eventSetupBalancing, 
            ITimingService                                                  timingService,
            IInventoryService                                               inventoryService, 
            InventorySharedGameData                                         inventory
        )
        {
            if(!HasUnlockedEvents(inventoryService, inventory))return false;

            if (m_lastCachedEventSetup != null)
            {
                var afterEnd   = timingService.IsAfter(
                    timingService.GetDateTimeFromTimestamp(m_lastCachedEventSetup.EventEndTimeStamp)
                );
                var afterStart = timingService.IsAfter(
                    timingService.GetDateTimeFromTimestamp(m_lastCachedEventSetup.EventStartTimeStamp)
                );

                if (!afterEnd) return afterStart;
            }

            return RecalculateCachedEvent (eventSetupBalancing, timingService) && timingService.IsAfter(timingService.GetDateTimeFromTimestamp(m_lastCachedEventSetup.EventStartTimeStamp));
        }

        /// <summary>
        /// Unlike the running and teasing checks, this does not test the unlock item. A null result
        /// means no cached setup is current and no setup in the list ends in the future.
        /// </summary>
        public EventSetupBalancingData GetCurrentOrNextEvent(
            IBalancingDataProvider<EventSetupBalancingData> eventSetupBalancing,
            ITimingService timingService
        )
        {
            // A cached setup is returned while its end is ahead; otherwise a rescan happens.
            if(m_lastCachedEventSetup != null && !timingService.IsAfter(timingService.GetDateTimeFromTimestamp(m_lastCachedEventSetup.EventEndTimeStamp)))return m_lastCachedEventSetup;

            return RecalculateCachedEvent(eventSetupBalancing, timingService)?m_lastCachedEventSetup:null;
        }

        public Boolean IsEventAvailable(
            IBalancingDataProvider<EventSetupBalancingData>                 eventSetupBalancing, 
            ITimingService                                                  timingService,
            IInventoryService inventoryService, InventorySharedGameData inventory
        )
        {
            return    IsEventRunning   (eventSetupBalancing, timingService, inventoryService, inventory)
                   || IsEventTeasing   (eventSetupBalancing, timingService, inventoryService, inventory);
        }

        /// <summary>
        /// Caches the first event setup whose end is still ahead and reports whether one exists.
        /// The list is fetched once for the emptiness and last-end check and again for the loop.
        /// Example with ends 100, 200, 300 at time 250: the first two are skipped and the third is
        /// cached.
        /// </summary>
        public Boolean RecalculateCachedEvent(
            IBalancingDataProvider<EventSetupBalancingData> eventSetupBalancing,
            ITimingService timingService)
        {
            var allAvailabelEventSetups = eventSetupBalancing.GetBalancingDataList();

            //Determine if there is an event that is running or will be running
            if (allAvailabelEventSetups.Count == 0 || timingService.IsAfter(
                timingService.GetDateTimeFromTimestamp(
                    allAvailabelEventSetups[allAvailabelEventSetups.Count - 1].EventEndTimeStamp)))
            {
                return false;
            }

            foreach (EventSetupBalancingData eventSetup in eventSetupBalancing.GetBalancingDataList())
            {
                if (!timingService.IsBefore(
                    timingService.GetDateTimeFromTimestamp(eventSetup.EventEndTimeStamp))) continue;

                m_lastCachedEventSetup   = eventSetup;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Covers the window from the teaser start up to the start of the cached or rescanned
        /// setup. Once the start passes, IsEventRunning reports true until the end.
        /// </summary>
        public Boolean IsEventTeasing(
            IBalancingDataProvider<EventSetupBalancingData>             eventSetupBalancing, 
            ITimingService                                              timingService,
            IInventoryService                                           inventoryService, 
            InventorySharedGameData                                     inventory
        )
        {
            if (!HasUnlockedEvents(inventoryService, inventory)) return false;

            if (m_lastCachedEventSetup != null)
            {
                var afterEnd   = timingService.IsAfter(
                    timingService.GetDateTimeFromTimestamp(m_lastCachedEventSetup.EventEndTimeStamp));
                var afterTeaserStart = timingService.IsAfter(
                    timingService.GetDateTimeFromTimestamp(m_lastCachedEventSetup.EventTeaserStartTimeStamp));

                if (!afterEnd) return afterTeaserStart &&! timingService.IsAfter(
                    timingService.GetDateTimeFromTimestamp(m_lastCachedEventSetup.EventStartTimeStamp));
            }

            return RecalculateCachedEvent (eventSetupBalancing, timingService) &&
                   timingService.IsAfter(timingService.GetDateTimeFromTimestamp(m_lastCachedEventSetup.EventTeaserStartTimeStamp)) &&
                   timingService.IsBefore(timingService.GetDateTimeFromTimestamp(m_lastCachedEventSetup.EventStartTimeStamp));
        }

        /// <summary>
        /// Refreshes the event state object in place and returns it. A joined event that still
        /// resolves takes priority, giving JoinedRunning or JoinedFinished whatever else is
        /// scheduled. Otherwise the current-or-next setup is classed as Teasing, Running or
        /// NoEvent. The matching EventBalancingData is then looked up. Asset completion is reset
        /// and EventSetupChanged fires when the setup or state differs from the previous call.
        /// </summary>
        public EventStateSetup UpdateCurrentEventStateSetup(
            IBalancingDataProvider<EventSetupBalancingData>                 eventSetupBalancingDataProvider,
            IBalancingDataProvider<EventBalancingData>                      eventBalancingDataProvider,
            IInventoryService inventoryService, InventorySharedGameData inventory,
            ITimingService                                                  timingService,
            ILogger                                                         logger,
            Boolean                                                         fireChange = true
        )
        {
            if (EventStateSetup == null)
            {
                EventStateSetup = new EventStateSetup();
            }

            // While events are locked, the state is returned untouched: no timer refresh, no asset
            // reset and no change event.
            if (!HasUnlockedEvents(inventoryService, inventory)) return EventStateSetup;

            EventState                              lastEventState      = EventStateSetup.m_EventState;
            EventSetupBalancingData                 lastEvent           = EventStateSetup.m_EventSetup;

            TimerSharedGameData                     timer               = null;
            EventSetupBalancingData                 curEventSetup       = null;
            EventBalancingData                      curEventBalancings   = null;

            //Get common Event Setup
            // A joined id that the balancing no longer holds counts as no joined event.
            if (TryGetCurrentEventSetup(out curEventSetup, eventSetupBalancingDataProvider))
            {
                if (IsJoinedEventOver(eventSetupBalancingDataProvider, timingService))
                {
                    EventStateSetup.m_EventState = EventState.JoinedFinished;
                }
                else
                {
                    EventStateSetup.m_EventState = EventState.JoinedRunning;
                }

                // The joined timer always spans start to end, even once the joined event is over;
                // with start 200 and end 300 it lasts 100.
                timer = new TimerSharedGameData(
                    "timer_event",
                    "",
                    curEventSetup.EventStartTimeStamp,
                    inventoryService,
                    timingService
                );

                timer.SetDuration((int)(curEventSetup.EventEndTimeStamp - curEventSetup.EventStartTimeStamp));
            }
            else
            {
                // Fetched before the teasing check, so the cache is refreshed here and the checks
                // below read the same setup.
                curEventSetup = GetCurrentOrNextEvent(eventSetupBalancingDataProvider, timingService);

                // Teasing is tested before running, but the windows do not overlap, since teasing
                // needs the start not yet passed and running needs it passed.
                if (IsEventTeasing(eventSetupBalancingDataProvider, timingService, inventoryService, inventory))
                {
                    EventStateSetup.m_EventState = EventState.Teasing;
                    
                    timer = new TimerSharedGameData(
                        "timer_event",
                        "",
                        curEventSetup.EventTeaserStartTimeStamp, 
                        inventoryService,
                        timingService
                    );

                    timer.SetDuration((int)(curEventSetup.EventStartTimeStamp - curEventSetup.EventTeaserStartTimeStamp));
                }
                else if (IsEventRunning(eventSetupBalancingDataProvider, timingService, inventoryService, inventory))
                {
                    EventStateSetup.m_EventState = EventState.Running;
                    
                    timer = new TimerSharedGameData(
                        "timer_event",
                        "",
                        curEventSetup.EventStartTimeStamp, 
                        inventoryService,
                        timingService
                    );

                    timer.SetDuration((int)(curEventSetup.EventEndTimeStamp - curEventSetup.EventStartTimeStamp));
                }
                else
                {
                    EventStateSetup.m_EventState = EventState.NoEvent;
                }
            }

            // curEventBalancings stays null when there is no setup; otherwise it takes what the
            // provider returns through the out parameter for the setup's EventBalancingNameId.
            if(curEventSetup != null) eventBalancingDataProvider.TryGetBalancingData(curEventSetup.EventBalancingNameId, out curEventBalancings);

            EventStateSetup.m_EventBalanicng     = curEventBalancings;
            EventStateSetup.m_EventSetup         = curEventSetup;
            EventStateSetup.m_EventTimer         = timer;

            //If Event changed, we need to refetch the assets!
            if (lastEvent != EventStateSetup.m_EventSetup)
            {
                EventStateSetup.m_AssetCompletionState = AssetCompletionState.NotStarted;
            }

            // The setup is compared with !=, as in the asset reset above. With fireChange false
            // the state still updates, but no listener is told.
            if (fireChange && (lastEventState != EventStateSetup.m_EventState || lastEvent != EventStateSetup.m_EventSetup))
            {
                EventSetupChanged?.Invoke();
            }

            return EventStateSetup;
        }

        /// <summary>
        /// Needs a prior UpdateCurrentEventStateSetup call, since EventStateSetup is null until
        /// then; a later update that switches setup resets this back to NotStarted.
        /// </summary>
        public void SetEventSetupAssetCompletionState(AssetCompletionState completionState)
        {
            EventStateSetup.m_AssetCompletionState = completionState;
        }

        /// <summary>
        /// False when nothing is joined or the joined id no longer resolves. Otherwise it is true
        /// once the joined setup's end has passed, whether or not events are unlocked.
        /// </summary>
        public Boolean IsJoinedEventOver(
            IBalancingDataProvider<EventSetupBalancingData>             eventSetupBalancingDataProvider, 
            ITimingService                                              timingService)
        {
            EventSetupBalancingData curEvent;
            
            if (!TryGetCurrentEventSetup(out curEvent, eventSetupBalancingDataProvider)) return false;

            return timingService.IsAfter(timingService.GetDateTimeFromTimestamp(curEvent.EventEndTimeStamp));
        }

        /// <summary>
        /// A null or empty joined id both mean not joined. Data is read directly, so a null Data
        /// passed to the data constructor or SetInstancedData would throw here.
        /// </summary>
        public Boolean HasJoinedEvent()
        {
            return !String.IsNullOrEmpty(Data.JoinedEventSetupNameId);
        }

        public Boolean HasUnlockedEvents(IInventoryService inventoryService, InventorySharedGameData inventory)
        {
            return inventoryService.GetItemValue(inventory, EventUnlockItem, "") > 0;
        }

        /// <summary>
        /// Compares the stored quest event id with the given setup id by string equality, so two
        /// nulls also count as a match.
        /// </summary>
        public Boolean HasFetchedClanEventTasks(String eventSetupId)
        {
            return Data.CurrentEventQuestsAssociatedEventId == eventSetupId;
        }

        /// <summary>
        /// Looks up the joined id in the setup balancing. The out value is null when nothing is
        /// joined; otherwise it is whatever the provider yields.
        /// </summary>
        public Boolean TryGetCurrentEventSetup(out EventSetupBalancingData currentEventSetup, IBalancingDataProvider<EventSetupBalancingData> eventSetupBalancing)
        {
            if (HasJoinedEvent())
            {
                return eventSetupBalancing.TryGetBalancingData(Data.JoinedEventSetupNameId, out currentEventSetup);
            }

            currentEventSetup = null;

            return false;
        }

        /// <summary>
        /// Resolves the joined setup, then its EventBalancingNameId in the event balancing. A
        /// failure at either step returns false, and the out value is null when the first step
        /// fails.
        /// </summary>
        public Boolean TryGetCurrentEventBalancing  (out EventBalancingData currentEventSetup, IBalancingDataProvider<EventSetupBalancingData> eventSetupBalancing, IBalancingDataProvider<EventBalancingData> eventBalancing)
        {
            EventSetupBalancingData curSetup;
            
            if (!TryGetCurrentEventSetup(out curSetup, eventSetupBalancing))
            {
                currentEventSetup = null;
                return false;
            }

            return eventBalancing.TryGetBalancingData(curSetup.EventBalancingNameId, out currentEventSetup);
        }
    }
}
