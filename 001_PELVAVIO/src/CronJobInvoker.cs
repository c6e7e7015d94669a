/*
 * Runs the client's timed background jobs through Unity's InvokeRepeating and CancelInvoke, which
 * address methods by their name strings, so renaming any Invoke* method silently breaks its
 * schedule. Awake starts three fixed-rate UnityEvent ticks. Init schedules the player-bound jobs
 * and subscribes to inventory changes, and DeRegisterFromPlayer stops them again. The managed
 * frequent update is a coroutine that sends one server request and polls until the callback
 * delivers the result, then applies it to the player, refreshes friends, competitors and UI, and
 * reschedules itself from the player's frequent-update timer. The event and league jobs cancel
 * their own repeat while a join request is pending and restart it in the callback; all shared
 * state lives in the DIContainer services.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;


public class CronJobInvoker : MonoBehaviour
{
    #region Public Properties
    /// <summary>
    /// Seconds between HighFrequencyJob raises. This and the next two intervals are read only in
    /// Awake, so changing them afterwards does not alter the running schedules; with the defaults
    /// the ticks fire every 0.2 s, 1 s and 60 s, each first firing after one full interval.
    /// </summary>
    public float HighFrequencyInterval = 0.2f;
    public float MediumFrequencyInterval = 1f;
    public float LowFrequencyInterval = 60;
    public float FetchMessagesInterval = 120;
    public float UpdateAcceptedFriendsInterval = 180;
    public float UpdateShopEnvironmentInterval = 180;
    /// <summary>
    /// Read by Init as both the initial delay and the period for the clan job and for the event
    /// collectible job, so one value controls both.
    /// </summary>
    public float UpdateClanInterval = 180;
    public float UpdateLeagueInterval = 200;
    /// <summary>
    /// Seconds before the first cloud push check and between later checks; read only when Init
    /// runs.
    /// </summary>
    public float PushClientStateInterval = 80;
    /// <summary>
    /// Used as a number of seconds in every InvokeRepeating call for the frequent update: as the
    /// default first delay, as the repeat period, and as the retry period after a failed update.
    /// With 200, a failed update is retried after 200 s and then every 200 s.
    /// </summary>
    public int FallbackFrequentUpdateRatio = 200;

    /// <summary>
    /// Each of the three events is raised with no arguments by the matching Invoke...Job method on
    /// the schedule that Awake sets up.
    /// </summary>
    public UnityEvent HighFrequencyJob;
    public UnityEvent MediumFrequencyJob;
    public UnityEvent LowFrequencyJob;
    /// <summary>
    /// Raised from OnApplicationFocus only when Unity reports that focus has been gained.
    /// </summary>
    public UnityEvent AppResumed;
    #endregion

    #region Private Fields
    /// <summary>
    /// Spawners cached by InvokeUpdateEventCollectibles. Unity's overloaded null comparison treats
    /// a destroyed object as null, so after a scene unload these fields compare as null and the
    /// spawners are searched for again.
    /// </summary>
    private CollectibleSpawner m_townSpawner;
    private CollectibleSpawner m_islandSpawner;
    /// <summary>
    /// When set, ManagedFrequentUpdateJob skips the server request and feeds a fabricated
    /// ForceUpdate result to the finish handler after half a second, which drives the forced-update
    /// popup path.
    /// </summary>
    public bool m_forceForcedUpdate = false;
    #endregion

    #region Unity methods
    /// <summary>
    /// Awake runs once per component, so these three schedules are created once.
    /// DeRegisterFromPlayer does not cancel them, so they keep running without a player.
    /// </summary>
    public void Awake()
    {
        InvokeRepeating("InvokeHighFrequencyJob", HighFrequencyInterval, HighFrequencyInterval);
        InvokeRepeating("InvokeMediumFrequencyJob", MediumFrequencyInterval, MediumFrequencyInterval);
        InvokeRepeating("InvokeLowFrequencyJob", LowFrequencyInterval, LowFrequencyInterval);
    }
    #endregion

    /// <summary>
    /// Unity passes true when the app gains focus (despite the parameter name), so AppResumed
    /// fires when focus is regained.
    /// </summary>
    public void OnApplicationFocus(bool paused)
    {
        if (paused)
        {
            AppResumed.Invoke();
        }
    }

    #region Public Methods
    /// <summary>
    /// Cancelling before re-registering matters because every InvokeRepeating call adds another
    /// schedule; without the cancels, calling Init twice would run each job twice per period. The
    /// managed frequent update is not started here and is not cancelled here. It is started by
    /// ReinvokeFrequentUpdateJob or by the public InvokeManagedFrequentUpdateJob overloads. Returns
    /// the component itself so a caller can chain the call.
    /// </summary>
    public CronJobInvoker Init()
    {
        CancelInvoke("InvokeUpdateClan");
        CancelInvoke("InvokeUpdateEventEnvironment");
        CancelInvoke("InvokeUpdateLeagueEnvironment");
        CancelInvoke("InvokeUpdateEventCollectibles");
        CancelInvoke("InvokePushClientState");

        // With the defaults the first push check comes after 80 s and the first clan fetch after
        // 180 s. The event and league environment checks use a fixed 10 s delay and period that no
        // field controls.
        InvokeRepeating("InvokePushClientState", PushClientStateInterval, PushClientStateInterval);
        InvokeRepeating("InvokeUpdateClan", UpdateClanInterval, UpdateClanInterval);
        InvokeRepeating("InvokeUpdateEventEnvironment", 10f, 10f);
        InvokeRepeating("InvokeUpdateLeagueEnvironment", 10f, 10f);

        DebugLog.Log(GetType(), "invoking the cron jobs repeatingly");
        // Shares UpdateClanInterval as its period.
        InvokeRepeating("InvokeUpdateEventCollectibles", UpdateClanInterval, UpdateClanInterval);

        // Removing before adding keeps exactly one handler attached however often Init runs;
        // removing a delegate that is not attached does nothing in C#.
        DIContainer.Player.Inventory.InventoryOfTypeChanged -= OnInventoryOfTypeChanged;
        DIContainer.Player.Inventory.InventoryOfTypeChanged += OnInventoryOfTypeChanged;

        return this;
    }

    /// <summary>
    /// Stops every player-bound schedule that Init creates, plus the managed frequent update, and
    /// detaches the inventory handler. It reads DIContainer.Player without a null check, so it must
    /// run while a player is still loaded.
    /// </summary>
    public void DeRegisterFromPlayer()
    {
        DIContainer.Player.Inventory.InventoryOfTypeChanged -= OnInventoryOfTypeChanged;
        CancelInvoke("InvokeUpdateClan");
        CancelInvoke("InvokeUpdateEventEnvironment");
        CancelInvoke("InvokeUpdateLeagueEnvironment");
        CancelInvoke("InvokeUpdateEventCollectibles");
        CancelInvoke("InvokeManagedFrequentUpdateJob");
        CancelInvoke("InvokePushClientState");
    }

    #endregion
    /// <summary>
    /// Only the inventory handler is detached here. The null check lets the component be destroyed
    /// when no player is loaded, a case in which DeRegisterFromPlayer would fail on the null
    /// player.
    /// </summary>
    private void OnDestroy()
    {
        if (DIContainer.Player != null)
        {
            DIContainer.Player.Inventory.InventoryOfTypeChanged -= OnInventoryOfTypeChanged;
        }
    }

    /// <summary>
    /// Runs on the PushClientStateInterval schedule and uploads only when storage reports pending
    /// changes, so a tick with nothing to push sends no request.
    /// </summary>
    private void InvokePushClientState()
    {
        if (DIContainer.PersistantKeyValueStorage.IsPushNeeded())
        {
            DIContainer.PersistantKeyValueStorage.PushToCloud();
        }
    }

    /// <summary>
    /// Forwards currency and Flocker inventory changes to analytics and ignores all other item
    /// types. Each tracking call sits inside a catch-all, so any exception from analytics,
    /// including one from the cast below, is only logged and never reaches the code that raised the
    /// inventory event.
    /// </summary>
    private void OnInventoryOfTypeChanged(InventoryItemType itemType, IInventoryItemSharedGameData item, int amount)
    {
        if (itemType == InventoryItemType.Currency)
        {
            try
            {
                DIContainer.GetAnalyticsHelper()
                    .TrackCurrencyChange(item.ItemBalancing.NameId, amount, item.ItemData.Value, new Dictionary<string, string>(), DIContainer.Player);
            }
            catch
            {
                Debug.LogError("Exception while trying to log analytics");
            }
        }
        else if (itemType == InventoryItemType.Flocker)
        {
            try
            {
                // The sign of amount picks the call. For example, -1 records a spend using the
                // flocker's data, while 0 or any positive amount records a gain, so a zero change
                // counts as gained.
                if (amount < 0)
                {
                    DIContainer.GetAnalyticsHelper().TrackFlockerSpendAnalytics((item as FlockerSharedGameData).Data, DIContainer.Player, new Dictionary<string, string>());
                }
                else
                {
                    DIContainer.GetAnalyticsHelper().TrackFlockerGainedAnalytics(DIContainer.Player, item as FlockerSharedGameData, new Dictionary<string, string>());
                }
            }
            catch
            {
                Debug.LogError("Exception while trying to log analytics");
            }
        }
    }

    /// <summary>
    /// InvokeRepeating can only call a method without arguments, so the scheduled job lands on this
    /// overload, which passes an empty list: no job is forced past its timer.
    /// </summary>
    public void InvokeManagedFrequentUpdateJob()
    {
        StartCoroutine(ManagedFrequentUpdateJob(new List<FrequentUpdateJob>()));
    }
    
    /// <summary>
    /// The list names jobs the server should run even if their timers have not finished;
    /// InvokeUpdateLeague passes FetchLeagueCompetitors this way.
    /// </summary>
    public void InvokeManagedFrequentUpdateJob(List<FrequentUpdateJob> ignoreTimerFrequentUpdateJobs)
    {
        StartCoroutine(ManagedFrequentUpdateJob(ignoreTimerFrequentUpdateJobs));
    }

    /// <summary>
    /// Each call starts an independent coroutine, and nothing here stops two runs from overlapping
    /// when a scheduled run and a forced run coincide. The run copies the ids of the competitors
    /// currently held and sends them with the request. It then waits for the result and passes it
    /// to OnManagedFrequentUpdateFinished, which handles errors and scheduling.
    /// </summary>
    public IEnumerator ManagedFrequentUpdateJob(List<FrequentUpdateJob> ignoreTimerFrequentUpdateJobs)
    {
        PlayerSharedGameData player = DIContainer.Player;
        // Only the dictionary keys are sent, so the request carries the social ids of the league
        // competitors and of both event groups as they stand before this update.
        List<string> leagueCompetitors = new List<string>();
        foreach (KeyValuePair<string, FriendSharedGameData> competitor in player.SocialEnvironment.LeagueEnvironment.LeagueCompetitors)
        {
            leagueCompetitors.Add(competitor.Key);
        }

        List<string> eventOwnCompetitors = new List<string>();
        foreach (KeyValuePair<string, FriendSharedGameData> competitor in player.SocialEnvironment.EventEnvironment.OwnCompetitors)
        {
            eventOwnCompetitors.Add(competitor.Key);
        }

        List<string> eventOtherCompetitors = new List<string>();
        foreach (KeyValuePair<string, FriendSharedGameData> competitor in player.SocialEnvironment.EventEnvironment.OtherCompetitors)
        {
            eventOtherCompetitors.Add(competitor.Key);
        }

        ManagedFrequentUpdateSharedDataObject managedFrequentUpdateSharedDataObject = null;

        if (m_forceForcedUpdate) // DEBUGING ONLY: DONT REMOVE
        {
            // The fabricated result goes through the normal finish handler, so ForceUpdate shows
            // the blocking popup and cancels all later frequent updates, exactly as a real server
            // response would.
            yield return new WaitForSeconds(0.5f);
            ManagedFrequentUpdateSharedDataObject errorObject = new ManagedFrequentUpdateSharedDataObject();
            errorObject.ServerError = SharedDataBaseObject.NetworkError.ForceUpdate;
            yield return StartCoroutine(OnManagedFrequentUpdateFinished(errorObject));
            yield break;
        }

        // The second argument is true while the stored RefreshNewsTimer value is above zero; the
        // finish handler resets it after the special offer job has applied. The callback only
        // stores the result, and the wait below picks it up.
        DIContainerWeb.LogicLayer.ExecuteManagedFrequentUpdate(
            ignoreTimerFrequentUpdateJobs,
            DIContainer.PersistantKeyValueStorage.GetInt("RefreshNewsTimer", 0) > 0,
            player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId,
            eventOwnCompetitors,
            eventOtherCompetitors,
            string.Empty,
            string.Empty,
            leagueCompetitors,
            o => { managedFrequentUpdateSharedDataObject = o; });

        // Polls once per frame until the callback assigns a non-null result. If the callback never
        // arrives, this run never reaches the finish handler or the rescheduling at its end.
        yield return new WaitWhile(() => managedFrequentUpdateSharedDataObject == null);

        yield return StartCoroutine(OnManagedFrequentUpdateFinished(managedFrequentUpdateSharedDataObject));
    }

    /// <summary>
    /// Errors are checked in a fixed order: a forced update first, then any other network error,
    /// then a logical error. Each of these exits before any change is applied to the player. Only a
    /// fully successful response applies changes, refreshes data and UI, runs the follow-ups for
    /// each applied job and finally calls ReinvokeFrequentUpdateJob.
    /// </summary>
    private IEnumerator OnManagedFrequentUpdateFinished(ManagedFrequentUpdateSharedDataObject managedFrequentUpdateSharedDataObject)
    {
        // A forced update stops frequent updates with no fallback schedule and shows a blocking
        // popup whose button opens the store. Updates stay stopped until something calls
        // Init-independent entry points such as ReinvokeFrequentUpdateJob or
        // InvokeManagedFrequentUpdateJob again.
        if (managedFrequentUpdateSharedDataObject.ServerError == SharedDataBaseObject.NetworkError.ForceUpdate)
        {
            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            UIRoot.ShowBlockingLinkNotificationPopup(
                DIContainer.GetLocaService().Tr("common_notification_forcedupdate_header"),
                DIContainer.GetLocaService().Tr("common_notification_forcedupdate_desc"),
                DIContainer.ClientUpdateService.OpenAppropriateStoreForNewVersion,
                DIContainer.GetLocaService().Tr("common_checkout_label"));
            DIContainer.Logger.Error(GetType(), "Frequent Update Failed with Error: " + managedFrequentUpdateSharedDataObject.ServerError);
            CancelInvoke("InvokeManagedFrequentUpdateJob");
            yield break;
        }

        // Any other network failure replaces the timer-based schedule with a fixed retry. With the
        // default of 200, the next attempt comes 200 s later and repeats every 200 s until a run
        // succeeds and reschedules from the timer.
        if (managedFrequentUpdateSharedDataObject.ServerError != SharedDataBaseObject.NetworkError.Success)
        {
            DIContainer.Logger.Error(GetType(), "Frequent Update Failed with Error: " + managedFrequentUpdateSharedDataObject.ServerError);
            CancelInvoke("InvokeManagedFrequentUpdateJob");
            InvokeRepeating("InvokeManagedFrequentUpdateJob", FallbackFrequentUpdateRatio, FallbackFrequentUpdateRatio);
            yield break;
        }

        // A logical error from the server gets the same fixed retry as a network failure and
        // leaves the player data untouched.
        if (managedFrequentUpdateSharedDataObject.Error != GenericSharedError.None)
        {
            DIContainer.Logger.Error(GetType(), "Frequent Update Failed with Error");
            CancelInvoke("InvokeManagedFrequentUpdateJob");
            InvokeRepeating("InvokeManagedFrequentUpdateJob", FallbackFrequentUpdateRatio, FallbackFrequentUpdateRatio);
            yield break;
        }

        // The changes are applied first because the refresh steps below read the player's updated
        // inventory and social data. The returned scout targets are used only when the
        // SpawnScoutTargets job has applied.
        List<ScoutTargetSharedGameData> newScoutTargets = managedFrequentUpdateSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, 
            DIContainerLogic.InventoryService, 
            DIContainer.TimingService, 
            DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider,
            DIContainerBalancing.ScoutTargetBalancingDataProvider,
            DIContainer.Logger);
        
        // Friend and competitor dictionaries are refreshed before the ranking UI reloads, so the
        // reloaded rankings read the new entries.
        UpdateFriendsAndCompetitors(managedFrequentUpdateSharedDataObject);
        UpdateRankingUi(managedFrequentUpdateSharedDataObject);

        // Once the special offer job has run, the refresh flag is cleared, so later requests pass
        // false for it; Save is given a callback that does nothing.
        if (managedFrequentUpdateSharedDataObject.CheckIfJobHasApplied(FrequentUpdateJob.UpdateSpecialOfferEnvironment))
        {
            DIContainer.PersistantKeyValueStorage.SetInt("RefreshNewsTimer", 0);
            DIContainer.PersistantKeyValueStorage.Save(b => { });
        }

        // The scout display is refreshed only if a MapUI is registered; otherwise nothing happens.
        if (managedFrequentUpdateSharedDataObject.CheckIfJobHasApplied(FrequentUpdateJob.UpdateScouts))
        {
            MapUI mapUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();
            if (mapUi != null)
            {
                mapUi.UpdateScoutDisplay();
            }
        }

        // New messages may need their sender or clan data downloaded, and
        // UpdateMailboxAdditionalFriends requests that.
        if (managedFrequentUpdateSharedDataObject.CheckIfJobHasApplied(FrequentUpdateJob.FetchMessages))
        {
            UpdateMailboxAdditionalFriends();
        }

        if (managedFrequentUpdateSharedDataObject.CheckIfJobHasApplied(FrequentUpdateJob.UpdateAcceptedFriends))
        {
            UpdateAcceptedFriendsAndTownNPCs();
        }

        // Targets are generated one after another, each waiting for the previous generation to
        // finish, and storage is saved once after all of them.
        if (managedFrequentUpdateSharedDataObject.CheckIfJobHasApplied(FrequentUpdateJob.SpawnScoutTargets))
        {
            foreach (ScoutTargetSharedGameData scoutTargetGameData in newScoutTargets)
            {
                yield return StartCoroutine(DIContainer.ScoutTargetFactory.Generate(scoutTargetGameData, true));    
            }

            DIContainer.PersistantKeyValueStorage.Save(b => { });
        }

        // Reached only on the success path; each error path above sets its own schedule and
        // returns before this point.
        ReinvokeFrequentUpdateJob();
    }

    /// <summary>
    /// Cancels first so that exactly one frequent-update schedule exists afterwards. The first
    /// delay comes from the timer's remaining time and the repeat period from the fallback value.
    /// For example, 37.8 s left on the timer gives a first run after 37 s and then one every 200 s.
    /// With no timer, or a finished one, the first run comes after 200 s.
    /// </summary>
    public void ReinvokeFrequentUpdateJob()
    {
        CancelInvoke("InvokeManagedFrequentUpdateJob");

        int nextFrequentUpdate = FallbackFrequentUpdateRatio;
        TimerSharedGameData frequentUpdateTimer;
        if (DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_update_frequent", string.Empty, out frequentUpdateTimer))
        {
            if (!frequentUpdateTimer.IsFinished(DIContainer.Player.Inventory))
            {
                // The cast truncates toward zero, so less than one second of remaining time gives
                // a delay of 0.
                nextFrequentUpdate = (int)frequentUpdateTimer.TimeLeftTillFinished(DIContainer.Player.Inventory).TotalSeconds;
            }
            else // if the frequent update timer is finished we dont have to wait even longer
            {
                nextFrequentUpdate = FallbackFrequentUpdateRatio;
            }
        }

        DIContainer.Logger.Log("ManagedFrequentUpdateOnClient", "Next frequent update scheduled in " + nextFrequentUpdate);
        InvokeRepeating("InvokeManagedFrequentUpdateJob", nextFrequentUpdate, FallbackFrequentUpdateRatio);
    }

    /// <summary>
    /// Reloads the arena ranking only when a PvPArenaUI is registered. The event branch uses UIRoot
    /// without a null check, so UIRoot must be registered whenever event competitors were fetched.
    /// </summary>
    private void UpdateRankingUi(ManagedFrequentUpdateSharedDataObject managedFrequentUpdateSharedDataObject)
    {
        if (managedFrequentUpdateSharedDataObject.CheckIfJobHasApplied(FrequentUpdateJob.FetchLeagueCompetitors))
        {
            PvPArenaUI pvPArenaUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PvPArenaUI>();
            if (pvPArenaUI != null)
            {
                pvPArenaUI.ReloadRanking();
            }
        }

        if (managedFrequentUpdateSharedDataObject.CheckIfJobHasApplied(FrequentUpdateJob.FetchEventCompetitors))
        {
            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            uiRoot.RefreshUiState("EventDetails");
        }
    }

    /// <summary>
    /// Collects ids from the leaderboards of the fetch jobs that applied. For every returned public
    /// player it builds one FriendSharedGameData with its own inventory and stores that same
    /// instance in each dictionary whose list contains the id. Writes use the indexer, so an
    /// existing entry is replaced, ids not in the response keep their old entries, and nothing is
    /// removed. For example, a player in both the league list and the own event list becomes one
    /// shared object in both dictionaries.
    /// </summary>
    private void UpdateFriendsAndCompetitors(ManagedFrequentUpdateSharedDataObject managedFrequentUpdateSharedDataObject)
    {
        List<string> leagueCompetitors = new List<string>();
        List<string> eventOwnCompetitors = new List<string>();
        List<string> eventOtherCompetitors = new List<string>();
        List<string> eventOtherClans = new List<string>();

        if (managedFrequentUpdateSharedDataObject.CheckIfJobHasApplied(FrequentUpdateJob.FetchLeagueCompetitors))
        {
            // A missing group object leaves its id list empty, so no returned player is written
            // into the matching dictionary.
            if (managedFrequentUpdateSharedDataObject.LeagueGroupMembers != null)
            {
                foreach (LeaderBoardScore score in managedFrequentUpdateSharedDataObject.LeagueGroupMembers.LeaderBoardEntries)
                {
                    leagueCompetitors.Add(score.UniqueId);
                }
            }
        }

        if (managedFrequentUpdateSharedDataObject.CheckIfJobHasApplied(FrequentUpdateJob.FetchEventCompetitors))
        {
            if (managedFrequentUpdateSharedDataObject.EventOwnGroupMembers != null)
            {
                foreach (LeaderBoardScore score in managedFrequentUpdateSharedDataObject.EventOwnGroupMembers.LeaderBoardEntries)
                {
                    eventOwnCompetitors.Add(score.UniqueId);
                }
            }

            if (managedFrequentUpdateSharedDataObject.EventOtherGroupMembers != null)
            {
                // The event archetype decides what the other group holds: for ClanRankings the
                // entries are clan ids, which go to eventOtherClans and are matched against the
                // returned clans; otherwise they are player ids for OtherCompetitors.
                EventStateSetup currentEventStateSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
                if (currentEventStateSetup.m_EventBalanicng.EventScoreArchetype != EventScoreArchetype.ClanRankings)
                {
                    foreach (LeaderBoardScore score in managedFrequentUpdateSharedDataObject.EventOtherGroupMembers.LeaderBoardEntries)
                    {
                        eventOtherCompetitors.Add(score.UniqueId);
                    }
                }
                else
                {
                    foreach (LeaderBoardScore score in managedFrequentUpdateSharedDataObject.EventOtherGroupMembers.LeaderBoardEntries)
                    {
                        eventOtherClans.Add(score.UniqueId);
                    }
                }
            }
        }

        foreach (PublicPlayerSharedDataObject publicPlayerSharedDataObject in managedFrequentUpdateSharedDataObject.FriendPublicPlayerDatas)
        {
            // Every friend object in this class is built the same way: an inventory from the
            // public inventory with the inventory service attached, filled from the same data,
            // then assigned to a new FriendSharedGameData.
            InventorySharedGameData inventory = new InventoryGameData(publicPlayerSharedDataObject.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
            inventory.FillDictionary(publicPlayerSharedDataObject.PublicInventory);
            FriendSharedGameData newFriend = new FriendSharedGameData(publicPlayerSharedDataObject);
            newFriend.SetInventory(inventory);

            // Only players already on the accepted list are refreshed in Friends; public data for
            // anyone else is never added there.
            if (DIContainer.Player.SocialEnvironment.Data.AcceptedFriendIds.Contains(publicPlayerSharedDataObject.SocialId))
            {
                DIContainer.Player.SocialEnvironment.Friends[publicPlayerSharedDataObject.SocialId] = newFriend;
            }

            if (leagueCompetitors.Contains(publicPlayerSharedDataObject.SocialId))
            {
                DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueCompetitors[publicPlayerSharedDataObject.SocialId] = newFriend;
            }

            if (eventOwnCompetitors.Contains(publicPlayerSharedDataObject.SocialId))
            {
                DIContainer.Player.SocialEnvironment.EventEnvironment.OwnCompetitors[publicPlayerSharedDataObject.SocialId] = newFriend;
            }

            if (eventOtherCompetitors.Contains(publicPlayerSharedDataObject.SocialId))
            {
                DIContainer.Player.SocialEnvironment.EventEnvironment.OtherCompetitors[publicPlayerSharedDataObject.SocialId] = newFriend;
            }
        }

        // Clan data is stored only for ids collected from a ClanRankings other group; in every
        // other case the id list is empty and this loop writes nothing.
        foreach (PublicClanSharedDataObject publicClanSharedDataObject in managedFrequentUpdateSharedDataObject.PublicClanDatas)
        {
            if (eventOtherClans.Contains(publicClanSharedDataObject.ID))
            {
                DIContainer.Player.SocialEnvironment.EventEnvironment.CompetingClans[publicClanSharedDataObject.ID] = publicClanSharedDataObject;
            }
        }
    }

    #region Frequent Event Job
    /// <summary>
    /// Only the schedule is cancelled. A coroutine that is already running still finishes, and on
    /// success it reschedules through ReinvokeFrequentUpdateJob.
    /// </summary>
    public void StopInvokeFrequentUpdateJob()
    {
        CancelInvoke("InvokeManagedFrequentUpdateJob");
    }

    /// <summary>
    /// Brings the collectibles the island and the town show in line with the running event's
    /// collectible items the player holds. The spawners are looked up again once their scenes
    /// were reloaded; one whose scene is not loaded is skipped.
    /// </summary>
    public void InvokeUpdateEventCollectibles()
    {
        // Without a registered CollectibleCache the method returns before any spawner search.
        CollectibleCache collectibleCache = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CollectibleCache>();
        if (collectibleCache == null)
        {
            return;
        }

        // The search runs when either spawner is missing and reassigns every spawner it finds.
        // FindObjectsOfType returns only active loaded objects. If there are several spawners of
        // one type, the last one returned wins.
        if (m_islandSpawner == null || m_townSpawner == null)
        {
            foreach (CollectibleSpawner spawner in FindObjectsOfType<CollectibleSpawner>())
            {
                if (spawner.m_spawnObjectType == EventSpawnObjectType.IslandCollectibles)
                {
                    m_islandSpawner = spawner;
                }
                else if (spawner.m_spawnObjectType == EventSpawnObjectType.TownCollectibles)
                {
                    m_townSpawner = spawner;
                }
            }
        }

        // The event state is evaluated once and shared by both spawner updates, so the island and
        // the town see the same event.
        EventStateSetup currentEventState = DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
        UpdateEventCollectibles(currentEventState, m_islandSpawner, CollectibleCache.CollectibleType.Island, collectibleCache);
        UpdateEventCollectibles(currentEventState, m_townSpawner, CollectibleCache.CollectibleType.Town, collectibleCache);
    }

    /// <summary>
    /// The difference between the held and the shown collectibles of the spawner's type goes into
    /// the cache; what the spawner cannot place stays there until the next update.
    /// </summary>
    private void UpdateEventCollectibles(EventStateSetup currentEventState, CollectibleSpawner spawner, CollectibleCache.CollectibleType type, CollectibleCache collectibleCache)
    {
        if (spawner == null)
        {
            return;
        }

        // Sums the held amount of every loot table whose spawn type matches the spawner's. With no
        // event balancing the held count stays 0, so every shown collectible counts as excess.
        int heldCount = 0;
        if (currentEventState.m_EventBalanicng != null)
        {
            foreach (EventSpawnLootDropTable lootTable in currentEventState.m_EventBalanicng.EventSpawnLootDropTables)
            {
                if (lootTable.SpawnObjectType == spawner.m_spawnObjectType)
                {
                    heldCount += DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, lootTable.NameId);
                }
            }
        }

        int shownCount = spawner.GetCollectableCount();
        // Clearing first leaves only this pass's difference in the cache for this type, and the
        // spawner then applies exactly that entry of m_changes.
        collectibleCache.ClearCache(type);
        // The first count is held minus shown and the second is shown minus held, both clamped at
        // zero, so at most one of them is non-zero. Held 5 and shown 3 give (2, 0); held 1 and
        // shown 4 give (0, 3).
        collectibleCache.AddToCache(type, Mathf.Max(0, heldCount - shownCount), Mathf.Max(0, shownCount - heldCount));
        spawner.ApplyChanges(collectibleCache.m_changes[type]);
    }

    /// <summary>
    /// The response is applied to the player before its error is checked, so any changes it carries
    /// are applied even when the request failed; on an error the method then logs and returns. On
    /// success it re-evaluates the current event state.
    /// </summary>
    public void SpawnEventItemsResponse(SpawnEventItemsSharedDataObject response)
    {
        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);

        if (response.Error != SpawnEventItemsRequestError.None)
        {
            DebugLog.Error(GetType(), "Unable to spawn items: " + response.Error);
            return;
        }

        EventStateSetup currentEventState = DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
    }
    #endregion

    #region Event Environment Job

    /// <summary>
    /// Runs every 10 s from Init. It logs the event environment and re-evaluates the event state,
    /// then evaluates joining before the clan task fetch, so a join made here is followed by a
    /// fresh evaluation in OnJoinEventFinished.
    /// </summary>
    public void InvokeUpdateEventEnvironment()
    {
        DebugLog.Log(DIContainer.Player.SocialEnvironment.EventEnvironment.LogObject(DIContainer.TimingService, DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory));

        EventStateSetup currentEventStateSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);

        // The running event's setup; EvaluateJoinEvent reads its NameId only after confirming that
        // the state is Running.
        EventSetupBalancingData runningEventSetupBalancingData = currentEventStateSetup.m_EventSetup;

        EvaluateJoinEvent(currentEventStateSetup, runningEventSetupBalancingData);

        EvaluateClanEventQuestFetch(currentEventStateSetup, runningEventSetupBalancingData);
    }

    /// <summary>
    /// When the event is Running or JoinedFinished and uses clan rankings, tasks are fetched once
    /// per event setup, and only for clan members. In every other case, leftover quests still tied
    /// to an event id are cleaned up. Nothing marks a request as pending, so the same request may
    /// be sent again on each 10 s tick until the condition changes.
    /// </summary>
    private void EvaluateClanEventQuestFetch(EventStateSetup currentEventState, EventSetupBalancingData runningEventSetupBalancingData)
    {
        if (currentEventState.m_EventState == EventState.Running || currentEventState.m_EventState == EventState.JoinedFinished)
        {
            if (currentEventState.m_EventBalanicng.EventScoreArchetype == EventScoreArchetype.ClanRankings)
            {
                if (!DIContainer.Player.SocialEnvironment.EventEnvironment.HasFetchedClanEventTasks(currentEventState.m_EventSetup.NameId))
                {
                    if (DIContainer.Player.SocialEnvironment.IsInClan())
                    {
                        DIContainerWeb.LogicLayer.FetchEventTasksFromRunningEvent(OnFetchedEventTasksFromRunningEventFinished);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(DIContainer.Player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId))
                {
                    DIContainerWeb.LogicLayer.CleanupEventTasks(OnCleanupEventTasksFinished);
                }
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(DIContainer.Player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId))
            {
                DIContainerWeb.LogicLayer.CleanupEventTasks(OnCleanupEventTasksFinished);
            }
        }
    }

    /// <summary>
    /// Changes are applied only on a network success; a failure is dropped silently, and the
    /// condition that triggered the request is checked again on the next tick.
    /// </summary>
    private void OnCleanupEventTasksFinished(FetchEventTasksFromRunningEventSharedDataObject fetchEventTasksFromRunningEventSharedDataObject)
    {
        if (fetchEventTasksFromRunningEventSharedDataObject.ServerError == SharedDataBaseObject.NetworkError.Success)
        {
            fetchEventTasksFromRunningEventSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
                DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider,
                DIContainer.Logger);
        }
    }

    /// <summary>
    /// Same handling as the cleanup callback: only a successful response changes the player's event
    /// tasks.
    /// </summary>
    private void OnFetchedEventTasksFromRunningEventFinished(FetchEventTasksFromRunningEventSharedDataObject fetchEventTasksFromRunningEventSharedDataObject)
    {
        if (fetchEventTasksFromRunningEventSharedDataObject.ServerError == SharedDataBaseObject.NetworkError.Success)
        {
            fetchEventTasksFromRunningEventSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
                DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider,
                DIContainer.Logger);
        }
    }

    /// <summary>
    /// Joins the running event automatically once the player has event points. In a ClanRankings
    /// event with no personal points, the loaded clan's points for this event count instead. For
    /// example, a personal score of 0 with clan points of 120 gives 120, and the join goes ahead. A
    /// player outside a clan, or whose clan is not loaded, stays at 0 and does not join.
    /// </summary>
    private void EvaluateJoinEvent(EventStateSetup currentEventState, EventSetupBalancingData runningEventSetupBalancingData)
    {
        if (DIContainer.Player.SocialEnvironment.EventEnvironment.HasJoinedEvent())
        {
            return;
        }

        if (currentEventState.m_EventState != EventState.Running)
        {
            return;
        }

        // The score item is looked up with the running event setup's NameId as its scope, so
        // points from other events are not counted.
        int eventScore = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", runningEventSetupBalancingData.NameId);
        if (eventScore <= 0 && currentEventState.m_EventBalanicng.EventScoreArchetype == EventScoreArchetype.ClanRankings)
        {
            if (DIContainer.Player.SocialEnvironment.IsInClan())
            {
                if (DIContainer.Player.SocialEnvironment.IsClanLoaded())
                {
                    if (!DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanEventPoints.TryGetValue(currentEventState.m_EventSetup.NameId, out eventScore))
                    {
                        eventScore = 0;
                    }
                }
            }
        }

        if (eventScore <= 0)
        {
            return;
        }

        // The 10 s repeat is stopped so that no second join request is sent while this one is
        // pending. OnJoinEventFinished restarts it, so if that callback never arrives the event
        // job stays stopped.
        CancelInvoke("InvokeUpdateEventEnvironment");
        DIContainerWeb.LogicLayer.JoinEvent(runningEventSetupBalancingData.NameId, OnJoinEventFinished);
    }

    /// <summary>
    /// Restarts the 10 s schedule before looking at the result, so the event job resumes whatever
    /// the outcome. Every listed error applies the response and returns; an error value outside the
    /// list throws ArgumentOutOfRangeException before anything is applied. On success it applies
    /// the response, re-evaluates the state and runs the event job once at once; HasJoinedEvent
    /// then stops it from joining again, and the clan task fetch is evaluated without waiting 10 s.
    /// </summary>
    private void OnJoinEventFinished(JoinEventSharedDataObject joinEventSharedDataObject)
    {
        InvokeRepeating("InvokeUpdateEventEnvironment", 10f, 10f);
        if (joinEventSharedDataObject.Error != JoinEventRequestError.None)
        {
            switch (joinEventSharedDataObject.Error)
            {
                case JoinEventRequestError.None:
                    break;
                case JoinEventRequestError.EventNotRunning:
                    break;
                case JoinEventRequestError.MinimumEventPointThresholdNotReached:
                    break;
                case JoinEventRequestError.AlreadyJoinedEvent:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            joinEventSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
            return;
        }

        joinEventSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
        DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
        InvokeUpdateEventEnvironment();
    }

    #endregion

    #region Event League Environment Job
    /// <summary>
    /// The league state is updated before the unlock check, so it is refreshed even for players
    /// without leagues. A join is requested only when the league is Running and the player has PvP
    /// points for the current schedule. The join uses the same cancel and restart of the 10 s
    /// repeat as the event join.
    /// </summary>
    public void InvokeUpdateLeagueEnvironment()
    {
        DebugLog.Log(DIContainer.Player.SocialEnvironment.LeagueEnvironment.LogObject(DIContainer.TimingService, DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory));

        LeagueStateSetup currentLeagueStateSetup = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider,
            DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);

        if (!DIContainer.Player.SocialEnvironment.LeagueEnvironment.HasUnlockedLeagues(DIContainerLogic.InventoryService, DIContainer.Player.Inventory))
        {
            return;
        }

        if (DIContainer.Player.SocialEnvironment.LeagueEnvironment.OrderedLeagueScheduleBalancingDatas == null)
        {
            List<LeagueScheduleBalancingData> leagueSchedulesBalancingDatas = DIContainerBalancing.LeagueScheduleBalancingDataProvider.GetBalancingDataList();
            // Sorted by LeagueStartTimeStamp, earliest first, and computed only while the list is
            // null, so this runs once until something resets the list to null.
            DIContainer.Player.SocialEnvironment.LeagueEnvironment.OrderedLeagueScheduleBalancingDatas = leagueSchedulesBalancingDatas.OrderBy(ls => ls.LeagueStartTimeStamp).ToList();
        }

        if (currentLeagueStateSetup.m_LeagueState != LeagueState.Running)
        {
            return;
        }

        // The PvP score is read with the current schedule's NameId as its scope, and
        // CurrentScheduleBalancing is read only after the Running check.
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_pvpscore", currentLeagueStateSetup.CurrentScheduleBalancing.NameId) <= 0)
        {
            return;
        }

        // The repeat is stopped while the join is pending; OnJoinLeagueFinished restarts it.
        CancelInvoke("InvokeUpdateLeagueEnvironment");
        DIContainerWeb.LogicLayer.JoinCurrentLeague(OnJoinLeagueFinished);
    }

    /// <summary>
    /// Restarts the league schedule first. On a server error it logs and returns without applying;
    /// otherwise it applies the finished-league changes and reloads the arena ranking if a
    /// PvPArenaUI is registered.
    /// </summary>
    private void OnGetLeagueFinished(FinishLeagueSharedDataObject finishLeagueSharedDataObject)
    {
        InvokeRepeating("InvokeUpdateLeagueEnvironment", 10f, 10f);
        if (!DIContainerWeb.GetAndHandleServerErrors(finishLeagueSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while getting current league setup: " + finishLeagueSharedDataObject.ServerError);
            return;
        }

        finishLeagueSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainer.Logger);

        PvPArenaUI pvpArenaUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PvPArenaUI>();
        if (pvpArenaUI != null)
        {
            pvpArenaUI.ReloadRanking();
        }
    }

    /// <summary>
    /// Restarts the 10 s schedule before looking at the result. Every listed error applies the
    /// response and returns, and an error value outside the list throws before anything is applied.
    /// On success it applies the response and then runs a frequent update that forces
    /// FetchLeagueCompetitors, so the new group's competitors are loaded without waiting for the
    /// timer.
    /// </summary>
    private void OnJoinLeagueFinished(JoinLeagueSharedDataObject joinLeagueSharedDataObject)
    {
        InvokeRepeating("InvokeUpdateLeagueEnvironment", 10f, 10f);
        if (joinLeagueSharedDataObject.Error != LeagueJoinRequestError.None)
        {
            switch (joinLeagueSharedDataObject.Error)
            {
                case LeagueJoinRequestError.None:
                    break;
                case LeagueJoinRequestError.AlreadyJoined:
                    break;
                case LeagueJoinRequestError.MinimumThresholdOfLastLeagueNotReached:
                    break;
                case LeagueJoinRequestError.NoTrophiesInLastLeague:
                    break;
                case LeagueJoinRequestError.NoLeagueToJoin: 
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            joinLeagueSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainer.Logger);
            return;
        }

        joinLeagueSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainer.Logger);
        InvokeUpdateLeague();
    }

    #endregion

    #region Different JobMethods

    /// <summary>
    /// This method and the next two are called by name from Awake's InvokeRepeating strings, so
    /// renaming any of them requires changing the matching string.
    /// </summary>
    public void InvokeHighFrequencyJob()
    {
        HighFrequencyJob.Invoke();
    }

    public void InvokeMediumFrequencyJob()
    {
        MediumFrequencyJob.Invoke();
    }

    public void InvokeLowFrequencyJob()
    {
        LowFrequencyJob.Invoke();
    }

    /// <summary>
    /// Sends the same RefreshNewsTimer flag as the frequent update; the callback clears the flag
    /// after applying.
    /// </summary>
    public void InvokeUpdateShopEnvironmentJob()
    {
        DIContainerWeb.LogicLayer.UpdateSpecialOfferEnvironment(DIContainer.PersistantKeyValueStorage.GetInt("RefreshNewsTimer", 0) > 0, OnShopEnvironmnetUpdated);
    }

    /// <summary>
    /// On a server error it logs and returns, leaving the refresh flag set, so the next request
    /// still asks for a refresh. Error values None and RequestError both go on to apply the
    /// response, and any other value throws before anything is applied. After applying, the flag is
    /// reset to 0 and saved.
    /// </summary>
    private void OnShopEnvironmnetUpdated(GenericSharedDataObject genericSharedDataObject)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching messages: " + genericSharedDataObject.ServerError);
            return;
        }

        DIContainer.Logger.Log(GetType(), "Invoked UpdateShopEnvironmentJob");

        switch (genericSharedDataObject.Error)
        {
            case GenericSharedError.None:
                break;
            case GenericSharedError.RequestError:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        DIContainer.PersistantKeyValueStorage.SetInt("RefreshNewsTimer", 0);
        DIContainer.PersistantKeyValueStorage.Save(b => { });
    }

    /// <summary>
    /// Returns an empty list, never null, for missing scores or missing entries, so callers can use
    /// AddRange and Contains without checks. Leaderboard order is kept and duplicate ids are not
    /// removed.
    /// </summary>
    private List<string> GetCurrentCompetitorsFromLeaderboard(LeaderboardScores leaderboardScores)
    {
        List<string> currentCompetitorIds = new List<string>();

        if (leaderboardScores == null)
        {
            return currentCompetitorIds;
        }

        if (leaderboardScores.LeaderBoardEntries == null)
        {
            return currentCompetitorIds;
        }

        foreach (LeaderBoardScore score in leaderboardScores.LeaderBoardEntries)
        {
            currentCompetitorIds.Add(score.UniqueId);
        }

        return currentCompetitorIds;
    }

    /// <summary>
    /// Goes through the instance registered as DIContainer.CronJobInvoker, so the coroutine runs on
    /// that component rather than necessarily on this one.
    /// </summary>
    public void InvokeUpdateLeague()
    {
        DIContainer.CronJobInvoker.InvokeManagedFrequentUpdateJob(new List<FrequentUpdateJob> { FrequentUpdateJob.FetchLeagueCompetitors });
    }

    /// <summary>
    /// This job and the dummy variant below share OnMessagesRead, so both results are processed the
    /// same way.
    /// </summary>
    public void InvokeFetchMessagesJob()
    {
        DIContainerWeb.LogicLayer.FetchMessages(OnMessagesRead);
    }

    public void InvokeFetchDummyMessages()
    {
        DIContainerWeb.LogicLayer.FetchDummyMessages(OnMessagesRead);
    }

    /// <summary>
    /// For a clan member, the fetch is skipped while ClanContribute has pending contributions and
    /// is tried again on the next clan tick. For a player outside a clan, a removal offer is bought
    /// only when the scout item's maximum amount is exactly 4, and the current count chooses which
    /// offer. For example, maximum 4 with 4 held buys offer_remove_clan_scout_with_max, maximum 4
    /// with 2 held buys offer_remove_clan_scout, and maximum 3 buys nothing.
    /// </summary>
    public void InvokeUpdateClan()
    {
        if (DIContainer.Player.SocialEnvironment.IsInClan())
        {
            ClanContribute clanContribute = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanContribute>();
            if (clanContribute != null)
            {
                if (clanContribute.HasPendingContributions())
                {
                    return;
                }
            }

            DebugLog.Log(GetType(), "Player is in clan therefore fetch clan");
            DIContainerWeb.LogicLayer.FetchPlayerClanData(OnClanDataReceived);
        }
        else
        {
            DebugLog.Log(GetType(), "Player is not in clan therefore");
            int personalScoutSlots = DIContainerLogic.InventoryService.GetItemMaximumAmount(DIContainer.Player.Inventory, "item_currency_scout");
            if (personalScoutSlots != 4)
            {
                return;
            }

            int personalScoutsCount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_scout", string.Empty);
            // The running-request flag is set before the purchase is sent; ClanScoutRemoved clears
            // it whatever the result.
            DIContainerWeb.IsRequestRunningOnServer = true;
            if (personalScoutsCount == 4)
            {
                DIContainerWeb.LogicLayer.BuyOfferFromShop("offer_remove_clan_scout_with_max", ClanScoutRemoved);
            }
            else
            {
                DIContainerWeb.LogicLayer.BuyOfferFromShop("offer_remove_clan_scout", ClanScoutRemoved);
            }

            // The town banner is cleared at once, without waiting for the purchase result.
            CoreTownState coreTownState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
            if (coreTownState != null)
            {
                coreTownState.SetClanBanner(null);
            }
        }
    }

    /// <summary>
    /// The flag is cleared first so that an error response does not leave it set; on an error the
    /// changes are logged and not applied.
    /// </summary>
    public void ClanScoutRemoved(BuyShopOfferSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        if (response.Error != BuyShopOfferError.None)
        {
            DebugLog.Error(GetType(), "Removing clan scout perk failed: " + response.Error);
            return;
        }

        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }

    /// <summary>
    /// Competitors are refreshed only after the player has joined the event.
    /// </summary>
    public void InvokeUpdateEventCompetitors()
    {
        if (DIContainer.Player.SocialEnvironment.EventEnvironment.HasJoinedEvent())
        {
            StartCoroutine(EvaluateUpdateEventCompetitors());
        }
    }

    /// <summary>
    /// Two requests run in sequence. The first sends the current own and other competitor ids and
    /// applies the returned groups. The second downloads public data for every id in the updated
    /// groups. OwnCompetitors and OtherCompetitors are then rebuilt from scratch, and the event
    /// details UI is refreshed.
    /// </summary>
    public IEnumerator EvaluateUpdateEventCompetitors()
    {
        EventStateSetup currentEventStateSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup;

        List<string> currentOwnCompetitors = GetCurrentCompetitorsFromLeaderboard(DIContainer.Player.SocialEnvironment.EventEnvironment.OwnLeaderboardScores);
        List<string> currentOtherCompetitors = GetCurrentCompetitorsFromLeaderboard(DIContainer.Player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores);

        FetchEventCompetitorsSharedDataObject competitors = null;

        // Without an event setup the run logs and ends before any request is sent.
        if (currentEventStateSetup.m_EventSetup != null)
        {
            DIContainerWeb.LogicLayer.FetchEventCompetitors(currentOwnCompetitors, currentOtherCompetitors,
                currentEventStateSetup.m_EventSetup.NameId,
                o => { competitors = o; });
        }
        else
        {
            DIContainer.Logger.Error("Event Setup not set!");
            yield break;
        }

        // Polls each frame until the callback stores a result; a callback that never arrives
        // leaves this coroutine waiting.
        yield return new WaitWhile(() => competitors == null);

        if (!DIContainerWeb.GetAndHandleServerErrors(competitors.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while getting pvp arena competitors: " + competitors.ServerError);
            yield break;
        }

        // A logical error ends the run silently and leaves both competitor dictionaries unchanged.
        if (competitors.Error != FetchCompetitorRequestError.None)
        {
            yield break;
        }

        competitors.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);

        // The leaderboards are read again after applying, so the friend data request uses the
        // groups the server just returned.
        currentOwnCompetitors = GetCurrentCompetitorsFromLeaderboard(DIContainer.Player.SocialEnvironment.EventEnvironment.OwnLeaderboardScores);
        currentOtherCompetitors = GetCurrentCompetitorsFromLeaderboard(DIContainer.Player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores);

        FetchFriendsSharedDataObject friends = null;
        List<string> socialIdsToFetch = new List<string>();
        socialIdsToFetch.AddRange(currentOwnCompetitors);
        socialIdsToFetch.AddRange(currentOtherCompetitors);
        DIContainerWeb.LogicLayer.GetSpecificFriends(socialIdsToFetch, o => { friends = o; });
        yield return new WaitWhile(() => friends == null);

        if (!DIContainerWeb.GetAndHandleServerErrors(friends.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while getting pvp arena competitor friend data: " + friends.ServerError);
            yield break;
        }

        friends.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        // The dictionaries are cleared only after the friend data arrived successfully, so a
        // failed request keeps the previous competitors.
        DIContainer.Player.SocialEnvironment.EventEnvironment.OwnCompetitors.Clear();
        DIContainer.Player.SocialEnvironment.EventEnvironment.OtherCompetitors.Clear();

        foreach (PublicPlayerSharedDataObject publicPlayerSharedDataObject in friends.FriendPublicPlayerDatas)
        {
            InventorySharedGameData inventory = new InventoryGameData(publicPlayerSharedDataObject.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
            inventory.FillDictionary(publicPlayerSharedDataObject.PublicInventory);
            FriendSharedGameData newFriend = new FriendSharedGameData(publicPlayerSharedDataObject);
            newFriend.SetInventory(inventory);

            // The else-if puts an id found in both lists into OwnCompetitors only, and the
            // ContainsKey checks skip a repeated id instead of letting Add throw.
            if (currentOwnCompetitors.Contains(newFriend.Data.SocialId))
            {
                if (!DIContainer.Player.SocialEnvironment.EventEnvironment.OwnCompetitors.ContainsKey(newFriend.Data.SocialId))
                {
                    DIContainer.Player.SocialEnvironment.EventEnvironment.OwnCompetitors.Add(newFriend.Data.SocialId, newFriend);
                }
            }
            else if (currentOtherCompetitors.Contains(newFriend.Data.SocialId))
            {
                if (!DIContainer.Player.SocialEnvironment.EventEnvironment.OtherCompetitors.ContainsKey(newFriend.Data.SocialId))
                {
                    DIContainer.Player.SocialEnvironment.EventEnvironment.OtherCompetitors.Add(newFriend.Data.SocialId, newFriend);
                }
            }
        }

        // UIRoot is used without a null check, so it must be registered when this run completes.
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.RefreshUiState("EventDetails");
    }

    /// <summary>
    /// An error from the clan request is logged, but processing continues, so the response is still
    /// applied. The chat checks read CurrentClan before ApplyChangesOnPlayer runs, so they compare
    /// the state held before this response with the response itself.
    /// </summary>
    private void OnClanDataReceived(FetchClanSharedDataObject fetchClanSharedDataObject)
    {
        if (fetchClanSharedDataObject.Error != ClanRequestError.None)
        {
            DebugLog.Error(GetType(), "No clan fetched with error: " + fetchClanSharedDataObject.Error);
        }

        if (DIContainer.Player.SocialEnvironment.CurrentClan != null &&
            fetchClanSharedDataObject.ClanData == null)
        {
            // leave chat if clan left
            DIContainerWeb.Chat.LeaveChatRoom(DIContainer.Player.SocialEnvironment.CurrentClan.Data.ChatRoomName);
        }

        if (DIContainer.Player.SocialEnvironment.CurrentClan == null &&
            fetchClanSharedDataObject.ClanData != null)
        {
            // On gaining a clan, the current clan level is also stored as last seen, so the
            // level-up check below finds no increase for a clan just joined.
            DIContainerWeb.Chat.ConnectToChatRoom(fetchClanSharedDataObject.ClanData.ChatRoomName, false);
            DIContainer.PersistantKeyValueStorage.SetInt("ClanLastSeenLevel", fetchClanSharedDataObject.ClanData.Level);
            DIContainer.PersistantKeyValueStorage.Save(b => { });
        }

        fetchClanSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);

        // The registry is queried twice; the refresh runs only when a ClanManagerUI is registered.
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>() != null)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>().StartRefreshUiTransition();
        }

        // if player is not in any clan, we do not wantto consider any further processing, since we only process information relevant to the present clan players clan contributions
        if (DIContainer.Player.SocialEnvironment.CurrentClan == null)
        {
            return;
        }

        // AvailableScoutsDisplay is used without a null check, so it must be registered whenever
        // the player is in a clan.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<AvailableScoutsDisplay>().UpdateScoutDisplay();


        CoreTownState coreTownState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        if (coreTownState != null)
        {
            coreTownState.SetClanBanner(fetchClanSharedDataObject.ClanData.Banner);
        }

        // The level-up popup needs a stored level lower than the clan's current level, a UI in its
        // base state or in ClanManager, and no visible on-screen keyboard. When any condition
        // fails, the stored level is left as it is and the popup is tried again on a later fetch.
        // For example, stored 3 and clan level 5 in the base state show the popup once and store
        // 5, so a gain of several levels gives one popup.
        string clanLevelPersistanceId = "ClanLastSeenLevel";
        CoreMapState coreMapState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        if (coreMapState == null)
        {
            return;
        }

        if (DIContainer.PersistantKeyValueStorage.HasKey(clanLevelPersistanceId) && DIContainer.PersistantKeyValueStorage.GetInt(clanLevelPersistanceId, 0) < DIContainer.Player.SocialEnvironment.CurrentClan.Data.Level)
        {
            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            if (uiRoot.CurrentState == uiRoot.BaseRootState || uiRoot.CurrentState == "ClanManager")
            {
                if (!TouchScreenKeyboard.visible)
                {
                    StartCoroutine(ShowClanLevelUpCoroutine(uiRoot));
                    DIContainer.PersistantKeyValueStorage.SetInt(clanLevelPersistanceId, DIContainer.Player.SocialEnvironment.CurrentClan.Data.Level);
                    DIContainer.PersistantKeyValueStorage.Save(b => { });
                }
            }
        }
    }

    /// <summary>
    /// Waits until the ClanLevelUp scene is loaded, if it was not already, before adding the UI
    /// state; SetData runs after AddUiState and looks up the ClanLevelUp component through the
    /// registry.
    /// </summary>
    private IEnumerator ShowClanLevelUpCoroutine(UIRoot uiRoot)
    {
        yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("ClanLevelUp"));
        uiRoot.AddUiState("ClanLevelUp", string.Empty, MenuAnimationTransition.None);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanLevelUp>().SetData();
    }

    /// <summary>
    /// The result goes to OnReceivedAcceptedFriends, which refreshes Friends and then the town
    /// NPCs.
    /// </summary>
    public void InvokeUpdateAcceptedFriendsJob()
    {
        DIContainerWeb.LogicLayer.GetAcceptedFriends(OnReceivedAcceptedFriends);
    }

    #endregion

    #region Callbacks
    /// <summary>
    /// On a server error it logs and returns. Error values None and RequestError both apply the
    /// response, and any other value throws before anything is applied. After applying, it resolves
    /// senders and clans for the mailbox and shows new broadcast messages.
    /// </summary>
    private void OnMessagesRead(ReadMessageSharedDataObject messageReadSharedDataObject)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(messageReadSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching messages: " + messageReadSharedDataObject.ServerError);
            return;
        }

        switch (messageReadSharedDataObject.Error)
        {
            case GenericSharedError.None:
                break;
            case GenericSharedError.RequestError:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        messageReadSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        UpdateMailboxAdditionalFriends();
        UpdateGlobalChatNotifications(messageReadSharedDataObject);
    }

    /// <summary>
    /// Scans every mailbox message, not only new ones, and collects sender ids and clan ids that
    /// still need downloading; duplicates are not removed. Each list is requested only when it is
    /// non-empty. The frequent update also calls this method after its FetchMessages job has
    /// applied.
    /// </summary>
    private void UpdateMailboxAdditionalFriends()
    {
        List<string> specificFriendIdsToDownload = new List<string>();
        List<string> specificClanIdsToDownload = new List<string>();

        foreach (IMailboxMessageSharedGameData mailboxMessageSharedData in DIContainer.Player.SocialEnvironment.MailboxMessages)
        {
            if (mailboxMessageSharedData.NeedsSpecificFriendDownload)
            {
                specificFriendIdsToDownload.Add(mailboxMessageSharedData.Data.SenderId);
            }

            if (mailboxMessageSharedData.NeedsSpecificClanDownload)
            {
                specificClanIdsToDownload.Add(mailboxMessageSharedData.ConnectedClanId);
            }

            // A kick message about the player's current clan clears the local clan state and
            // leaves the chat room without any server request. Because CurrentClanId becomes
            // empty, later kick messages for the same clan no longer match.
            if (mailboxMessageSharedData is ClanPlayerKickedResponseMessageGameData)
            {
                if (!string.IsNullOrEmpty(DIContainer.Player.SocialEnvironment.Data.CurrentClanId))
                {
                    if (mailboxMessageSharedData.ConnectedClanId == DIContainer.Player.SocialEnvironment.Data.CurrentClanId)
                    {
                        if (DIContainer.Player.SocialEnvironment.CurrentClan != null)
                        {
                            DIContainerWeb.Chat.LeaveChatRoom(DIContainer.Player.SocialEnvironment.CurrentClan.Data.ChatRoomName);
                        }

                        DIContainer.Player.SocialEnvironment.Data.CurrentClanId = string.Empty;
                        DIContainer.Player.SocialEnvironment.CurrentClan = null;
                        DIContainer.Player.SocialEnvironment.Data.Banner = null;
                    }
                }
            }
        }

        if (specificFriendIdsToDownload.Count > 0)
        {
            DIContainerWeb.LogicLayer.GetSpecificFriends(specificFriendIdsToDownload, OnMessagesSpecificFriendsFetched);
        }

        if (specificClanIdsToDownload.Count > 0)
        {
            DIContainerWeb.LogicLayer.FetchSpecificPublicClans(specificClanIdsToDownload, OnMessagesSpecificClansFetched);
        }
    }

    /// <summary>
    /// Shows every new broadcast message; other messages are skipped.
    /// </summary>
    private void UpdateGlobalChatNotifications(ReadMessageSharedDataObject messageReadSharedDataObject)
    {
        // The handler is used without a null check, but it is dereferenced only when a broadcast
        // message is present.
        ChatHandler chatHandler = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatHandler>();

        foreach (MailboxMessageSharedDataObject mailboxMessageSharedDataObject in messageReadSharedDataObject.SocialChanges.NewMessages)
        {
            if (!mailboxMessageSharedDataObject.UniqueId.StartsWith("broadcast"))
            {
                continue;
            }

            StartCoroutine(chatHandler.ReceiveGlobalMessage(mailboxMessageSharedDataObject));
        }
    }

    /// <summary>
    /// Each returned clan is assigned to every message that still needs clan data and whose
    /// ConnectedClanId matches, so several messages can share one clan object. Messages whose clan
    /// is missing from the result keep their clan unset.
    /// </summary>
    private void OnMessagesSpecificClansFetched(FetchSpecificPublicClansSharedDataObject result)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching specific clans: " + result.ServerError);
            return;
        }

        foreach (PublicClanSharedDataObject publicClanSharedDataObject in result.PublicClanDatas)
        {
            foreach (IMailboxMessageSharedGameData imailboxMessageSharedData in DIContainer.Player.SocialEnvironment.MailboxMessages)
            {
                if (!imailboxMessageSharedData.NeedsSpecificClanDownload)
                {
                    continue;
                }

                if (imailboxMessageSharedData.ConnectedClanId != publicClanSharedDataObject.ID)
                {
                    continue;
                }

                imailboxMessageSharedData.ConnectedClan = publicClanSharedDataObject;
            }
        }
    }

    /// <summary>
    /// Builds a friend object for each returned player and assigns it as Sender to every message
    /// from that social id, whether or not the message was marked as needing a download; messages
    /// from one sender share the same instance.
    /// </summary>
    private void OnMessagesSpecificFriendsFetched(FetchFriendsSharedDataObject friendsRequestResult)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(friendsRequestResult.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching specific friends: " + friendsRequestResult.ServerError);
            return;
        }

        List<FriendSharedGameData> friends = new List<FriendSharedGameData>();
        foreach (PublicPlayerSharedDataObject publicPlayerSharedDataObject in friendsRequestResult.FriendPublicPlayerDatas)
        {
            InventorySharedGameData inventory = new InventoryGameData(publicPlayerSharedDataObject.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
            inventory.FillDictionary(publicPlayerSharedDataObject.PublicInventory);
            FriendSharedGameData newFriend = new FriendSharedGameData(publicPlayerSharedDataObject);
            newFriend.SetInventory(inventory);
            friends.Add(newFriend);
        }

        foreach (FriendSharedGameData friend in friends)
        {
            foreach (IMailboxMessageSharedGameData imailboxMessageSharedData in DIContainer.Player.SocialEnvironment.MailboxMessages)
            {
                if (imailboxMessageSharedData.Data.SenderId != friend.Data.SocialId)
                {
                    continue;
                }

                imailboxMessageSharedData.Sender = friend;
            }
        }
    }

    /// <summary>
    /// On a server error it logs and returns without changing Friends. Otherwise it applies the
    /// response, refreshes Friends from the public data and then refreshes the town NPCs, which
    /// still obey their cooldown.
    /// </summary>
    private void OnReceivedAcceptedFriends(FetchFriendsSharedDataObject getAcceptedFriendsData)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(getAcceptedFriendsData.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while getting accepted friends: " + getAcceptedFriendsData.ServerError);
            return;
        }

        getAcceptedFriendsData.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        DIContainer.Player.SocialEnvironment.UpdateFriends(getAcceptedFriendsData.FriendPublicPlayerDatas);

        UpdateAcceptedFriendsAndTownNPCs();
    }

    /// <summary>
    /// Skipped while the cooldown since the last town fetch is running, or when the player holds no
    /// npc friend item. Otherwise it clears TownNpcFriends and splits the needed count between
    /// recommended and accepted friends. The recommended ones are requested asynchronously, the
    /// accepted ones are taken at once from Friends, and the fetch time is recorded. For example,
    /// needing 3 accepted with 2 friends adds both and leaves a shortfall of 1.
    /// </summary>
    private void UpdateAcceptedFriendsAndTownNPCs()
    {
        int clearTownNPsCoolDown = 60;
        // TryGetInt assigns its out parameter even when it fails, which overwrites the initial 60,
        // so the fallback is assigned again.
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("npc_clear_town_friends_cooldown", out clearTownNPsCoolDown))
        {
            clearTownNPsCoolDown = 60;
        }

        if (DIContainer.TimingService.IsBefore(DIContainer.Player.SocialEnvironment.LastTownFriendsFetchTime.AddSeconds(clearTownNPsCoolDown)) ||
            DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_npc_friend", string.Empty) <= 0)
        {
            return;
        }

        // The list is cleared before both sources fill it: accepted friends are added now, and
        // recommended ones are appended later by OnFetchedRecommendedFriendsForTown.
        DIContainer.Player.SocialEnvironment.TownNpcFriends.Clear();
        DIContainer.Player.SocialEnvironment.NeededFriendsToLoad = DIContainer.Player.SocialEnvironment.GetRecommendedFriendsAmountToFetchForTownFriendNpcs(DIContainer.Player, DIContainerBalancing.GlobalGamePlayValuesProvider, new System.Random());

        // Request recommended friends
        // (1) - all recommended friends
        if (DIContainer.Player.SocialEnvironment.NeededFriendsToLoad.m_RecommendedFriends > 0)
        {
            DIContainerWeb.LogicLayer.GetRecommendedFriends(new List<string>(), DIContainer.Player.SocialEnvironment.NeededFriendsToLoad.m_RecommendedFriends, DIContainer.Player.SocialEnvironment.NeededFriendsToLoad.m_RecommendedFriends, OnFetchedRecommendedFriendsForTown);
        }

        // (2) Pick missing friends from accepted friends
        if (DIContainer.Player.SocialEnvironment.NeededFriendsToLoad.m_AcceptedFriends > 0)
        {
            int filled = 0;
            List<FriendSharedGameData> possibleFriends = new List<FriendSharedGameData>();
            if (DIContainer.Player.SocialEnvironment.Friends != null)
            {
                possibleFriends = DIContainer.Player.SocialEnvironment.Friends.Values.ToList();
                possibleFriends.Shuffle();
            }

            // The loop stops at whichever is smaller, the needed count or the number of friends
            // available, so it never indexes past the list.
            for (int i = 0; i < DIContainer.Player.SocialEnvironment.NeededFriendsToLoad.m_AcceptedFriends && i < possibleFriends.Count; i++)
            {
                DIContainer.Player.SocialEnvironment.TownNpcFriends.Add(possibleFriends[i]);
                filled++;
            }

            // Whatever could not be filled stays in m_AcceptedFriends as the remaining shortfall.
            DIContainer.Player.SocialEnvironment.NeededFriendsToLoad.m_AcceptedFriends -= filled;
        }

        // The time is taken when the request is sent, not when the recommended friends arrive, so
        // the cooldown starts even if that request later fails.
        DIContainer.Player.SocialEnvironment.LastTownFriendsFetchTime = DIContainer.TimingService.GetPresentTime();
    }

    /// <summary>
    /// On a server error nothing is added and the counter is unchanged. Otherwise every returned
    /// player is appended to TownNpcFriends, even beyond the number requested.
    /// </summary>
    private void OnFetchedRecommendedFriendsForTown(FetchFriendsSharedDataObject fetchFriendsSharedDataObject)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(fetchFriendsSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching recommended friends: " + fetchFriendsSharedDataObject.ServerError);
            return;
        }

        fetchFriendsSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        List<FriendSharedGameData> friends = new List<FriendSharedGameData>();
        foreach (PublicPlayerSharedDataObject publicPlayerSharedDataObject in fetchFriendsSharedDataObject.FriendPublicPlayerDatas)
        {
            InventorySharedGameData inventory = new InventoryGameData(publicPlayerSharedDataObject.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
            inventory.FillDictionary(publicPlayerSharedDataObject.PublicInventory);

            FriendSharedGameData newFriend = new FriendSharedGameData(publicPlayerSharedDataObject);
            newFriend.SetInventory(inventory);
            friends.Add(newFriend);

            DIContainer.Player.SocialEnvironment.TownNpcFriends.Add(newFriend);
        }

        // The shortfall falls by the number received, clamped at zero. For example, 5 needed and 3
        // received leaves 2, while 7 received leaves 0.
        DIContainer.Player.SocialEnvironment.NeededFriendsToLoad.m_RecommendedFriends = Math.Max(0, DIContainer.Player.SocialEnvironment.NeededFriendsToLoad.m_RecommendedFriends - friends.Count);
    }

    #endregion
 }
