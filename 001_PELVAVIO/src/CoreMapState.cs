/*
 * Runs the game's map scene. Start indexes the scout-target spawn positions and dungeon positions
 * found under this object. Init handles map entry and waits only on the campaign spawn request,
 * then leaves NonBlockingInitialization running to show level-up, daily login, quest, dialog,
 * tutorial and rating popups one after another before it unlocks input. Campaign prefabs are
 * instantiated under the campaign root and cached by asset id, and their spawn positions join the
 * same lookup used to place the camera. Server calls share one pattern: send a request with a
 * callback, poll each frame until the result arrives, check the server error, then apply the
 * changes to the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using Chimera.UI;
using Chimera.PiggyMonetizationPlus;
using Bellanor.UI;

/// <summary>
/// MonoBehaviour that holds the map-scene state. Start registers it in MonoBehaviourRegistry, which
/// is how other components and Init itself (for SaveDefaultCameraValues) reach this instance.
/// </summary>
public class CoreMapState : MonoBehaviour
{
	/// <summary>
	/// Starts the public respawn timer list out empty; nothing else in this class reads or writes
	/// it.
	/// </summary>
	public CoreMapState()
	{
		m_RepsawnTimers = new List<System.DateTime>();
	}
	
    public List<GameObject> m_zoneRoots;
    /// <summary>
    /// Cloud cover objects in reveal order. Entry N is hidden once the player owns more than N
    /// 'item_cloud_reveal' items, which is how InitClouds and UnveilZone index this list.
    /// </summary>
    public List<GameObject> m_cloudingAreas;
    /// <summary>
    /// Reset to false just before the quest popup check in NonBlockingInitialization. If something
    /// sets it during that check, initialization waits one second and then waits until the UI is
    /// back in its base state.
    /// </summary>
    public bool m_lockForPendingQuestFinishedDialog;

    [SerializeField]
    public Transform m_tubeCenter;
    [SerializeField]
    public float m_GravityStrength;
    [SerializeField]
    private Transform m_campaignRoot;
    [SerializeField]
    private GameObject m_cameraRoot;
    [SerializeField]
    public ScoutingSequenceController m_scoutingSequenceController;
    [SerializeField]
    private ArenaPositionController m_arenaPositionController;
    [SerializeField]
    private MerchantHotspotMarker m_merchantHotspotMarkerPrefab;
    [SerializeField]
    private Transform m_merchantHotspotMarkerParent;
    private MerchantHotspotMarker m_merchantHotspotMarker;

    [Header("Town Aproach Motion")]
    [SerializeField]
    private CHMotionTween m_townApproachMotionTween;
    [SerializeField]
    private float m_cameraZoomSpeed;
    [SerializeField]
    private AnimationCurve m_cameraZoomCurve;
    [SerializeField]
    private float m_maximumDistanceForTownZoom;
    [SerializeField]
    private List<MapLODObject> m_lodObjects;

    [SerializeField]
    [Header("Campaign")]
    private CHMotionTween m_markerApproachMotionTween;
    [SerializeField]
    private AnimationCurve m_markerApproachZoomCurve;
    [SerializeField]
    private float m_markerApproachZoomDuration;
    [SerializeField]
    private float m_markerApproachMotionDelay;
    [SerializeField]
    private float m_campaignStepShowDelay;
    [SerializeField]
    private float m_campaignStepActivationDelay;

    /// <summary>
    /// Set by InitTownState after the town object has been moved under this map.
    /// </summary>
    private CoreTownState m_coreTownState;
    /// <summary>
    /// Assigned in Init. SaveDefaultCameraValues, GetMapCamera and the SetCameraTo methods return
    /// early while it is null; ResetMapCamera, EnableInput and the camera moves need Init to have
    /// run first.
    /// </summary>
    private MapCameraController m_mapCamera;
    /// <summary>
    /// In-memory camera snapshot. SaveDefaultCameraValues or LoadDefaultCameraValues fill it and
    /// ResetMapCamera applies it.
    /// </summary>
    private Vector3 m_savedCameraTargetPosition;
    private Vector3 m_savedCameraTargetRotation;
    private Vector3 m_savedCameraPanZoomPosition;
    private Vector3 m_savedCameraRootRotation;
    private Vector3 m_savedCameraPanZoomScale;
    /// <summary>
    /// Both the save and the load path set this to 0, so ResetMapCamera always applies zoom 0.
    /// </summary>
    private float m_savedCameraZoom;
    private UIRoot m_uiRoot;
    private MapUI m_mapUi;
    /// <summary>
    /// Event state seen on the previous check, so OnEventSetupChanged acts only on the change into
    /// Running.
    /// </summary>
    private EventState m_oldEventState;
    /// <summary>
    /// Set by SpawnGoldmines; RefreshAllLockStates shows the marker when it exists.
    /// </summary>
    private GoldmineMarker m_goldMineMarker;
    /// <summary>
    /// The 'MarkersDisplay' child of the map UI, found in Init. Marker lookup, removal, visibility
    /// and loot collection all walk its children, and several of those methods do nothing while it
    /// is null.
    /// </summary>
    private GameObject m_scoutTargetDisplay;
    /// <summary>
    /// Animation enumerator that SpawnCampaign creates but does not start. DoAnimateSpawnedCampaign
    /// runs it once and clears it, so the spawn request can finish before the animation plays.
    /// </summary>
    private IEnumerator m_animateCampaignRoutine;
    /// <summary>
    /// Hotspot marker stored by ShowScoutChestRewardVideo and notified in
    /// ScoutVideoSuccessfulWatched.
    /// </summary>
    private ScoutTargetHotspotMarker m_videoCallback;
    /// <summary>
    /// Handle of the running NonBlockingInitialization, kept so StopNonBlockingInit can stop it.
    /// </summary>
    public Coroutine m_NonblockingInitCoroutine;
    public List<System.DateTime> m_RepsawnTimers;
    [SerializeField]
    private float m_campaignFocusZoom = 0.75f;
    /// <summary>
    /// Spawn position controllers keyed by name id. Start fills it from scene children and each
    /// instantiated campaign adds its own; for a repeated id the first entry stays.
    /// </summary>
    private Dictionary<string, ScoutTargetSpawnPositionController> m_spawnPositionControllers = new Dictionary<string, ScoutTargetSpawnPositionController>();
    /// <summary>
    /// Dungeon controllers keyed by dungeon id, including those on inactive objects.
    /// </summary>
    private Dictionary<string, DungeonPositionController> m_dungeonControllers = new Dictionary<string, DungeonPositionController>();
    /// <summary>
    /// Campaign controllers keyed by asset id, so GenerateCompletedCampaigns and SpawnCampaign
    /// reuse an existing instance of the current campaign instead of instantiating it again.
    /// </summary>
    private Dictionary<string, Campaign> m_campaigns = new Dictionary<string, Campaign>();

	public float CampaignStepShowDelay
	{
		get { return m_campaignStepShowDelay; }
	}
	public float CampaignStepActivationDelay
	{
		get { return m_campaignStepActivationDelay; }
	}
    
    public bool IsCollectingHotspot { get; set; }

    /// <summary>
    /// Indexes scene children once. A duplicate spawn or dungeon id is logged and skipped, so the
    /// first component found keeps that id.
    /// </summary>
    private void Start()
    {
        IsCollectingHotspot = false;
        // Creates the registry if it is missing, so the registration below has an instance to use.
        CheckForMonoBehaviourRegistry();

        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<CoreMapState>(this);
        }

        // Check to see if we need to display an indicator for the video chest
        CheckVideoScoutChest();

        // Without the includeInactive flag only active children are found; the dungeon search
        // below passes true so hidden dungeons are indexed as well.
        ScoutTargetSpawnPositionController[] controllers = GetComponentsInChildren<ScoutTargetSpawnPositionController>();
        foreach (ScoutTargetSpawnPositionController controller in controllers)
        {
            if (m_spawnPositionControllers.ContainsKey(controller.m_ScoutingPositionNameId))
            {
                Debug.LogError("Duplicated Spawn Position Id : " + controller.m_ScoutingPositionNameId + "    FIX IT!");
                continue;
            }
            m_spawnPositionControllers.Add(controller.m_ScoutingPositionNameId, controller);
        }

        DungeonPositionController[] dungeonControllers = GetComponentsInChildren<DungeonPositionController>(true);
        foreach (DungeonPositionController dungeon in dungeonControllers)
        {
            if (m_dungeonControllers.ContainsKey(dungeon.m_DungeonNameId))
            {
                Debug.LogError("Duplicated Dungeon Position Id FIX IT!");
                continue;
            }
            m_dungeonControllers.Add(dungeon.m_DungeonNameId, dungeon);
        }
    }
    /// <summary>
    /// Linear scan that returns the first dungeon accepting the item, or null. With several
    /// matches, which one is returned depends on dictionary enumeration order.
    /// </summary>
    public DungeonPositionController GetDungeonForKey(IInventoryItemSharedGameData item)
    {
        foreach (KeyValuePair<string, DungeonPositionController> it in m_dungeonControllers)
            if (it.Value.IsKeyForDungeon(item))
                return it.Value;

        return null;
    }

    /// <summary>
    /// Compares each controller's own id instead of looking up the key, and returns null when none
    /// matches.
    /// </summary>
    public DungeonPositionController GetDungeon(string id)
    {
        foreach (KeyValuePair<string, DungeonPositionController> it in m_dungeonControllers)
            if (it.Value.m_DungeonNameId.Equals(id))
                return it.Value;

        return null;
    }

    /// <summary>
    /// Unregisters this instance and removes the event-setup subscription that Init adds.
    /// </summary>
    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CoreMapState>();
        }

        DIContainer.Player.SocialEnvironment.EventEnvironment.EventSetupChanged -= OnEventSetupChanged;

    }

    /// <summary>
    /// Respawns random scout targets, not the campaign, only on a change from another state into
    /// Running. m_oldEventState is updated on every call, so repeated notifications while already
    /// Running do nothing.
    /// </summary>
    public void OnEventSetupChanged()
    {
        EventState currentState = DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventState;

        if (currentState != m_oldEventState && currentState == EventState.Running)
            InvokeSpawnScoutTargets(false, true);

        m_oldEventState = currentState;
    }

    /// <summary>
    /// Blocking part of map entry, run as a coroutine. The campaign spawn request is the only step
    /// it waits on; everything else runs in the same frame before NonBlockingInitialization is
    /// started in the background, and openArenaUi is passed on to that coroutine.
    /// </summary>
    public IEnumerator Init(PlayerSharedGameData player, GameState currentGameState, bool openArenaUi = false)
    {
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<DeveloperConsoleUIElement>() != null)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<DeveloperConsoleUIElement>().SetSubstateInstant("Map");
        }

        // Refreshes the wallet only when a service session exists.
        if (DIContainerHatch.ServiceSession != null)
        {
            DIContainerHatch.PaymentService.FetchWallet(false, null);
        }

        if (MonoBehaviourRegistry.Instance != null)
        {
            m_uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            // The map UI is the MapUI component on the UI child registered for state 'Map'; the
            // steps below rely on both m_uiRoot and m_mapUi being set here.
            m_mapUi = m_uiRoot.GetUiChildForState("Map").GetComponent<MapUI>();
        }

        // Makes Map the base UI state, pushes it, selects the Island substate and triggers the
        // Show animation.
        m_uiRoot.BaseRootState = "Map";
        m_uiRoot.AddUiState("Map");
        m_mapUi.m_uiChild.SetSubstate("Island");
        Animator anim = m_mapUi.m_uiChild.GetComponent<Animator>();
        anim.SetTrigger("Show");
        anim.ResetTrigger("Island");

        BaseUIElement questLogBaseUiElement = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUIElementForState("QuestLog");
        QuestLogUIElement questLogUiElement = questLogBaseUiElement as QuestLogUIElement;
        // Keeps the quest log popup locked during initialization; NonBlockingInitialization
        // unlocks it near its end.
        if (questLogUiElement != null)
        {
            questLogUiElement.LockPopup = true;
            questLogUiElement.ResetQuestType();
        }

        m_mapUi.HideNavigationButton(true);

        // Input stays unregistered until RegisterPreviousInput near the end of
        // NonBlockingInitialization.
        m_uiRoot.DeRegisterInput();

		//have the coroutine init event setup and do the event state updating for new event
        m_oldEventState = DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventState;
        // Removing before adding leaves exactly one subscription even when Init runs more than
        // once.
        DIContainer.Player.SocialEnvironment.EventEnvironment.EventSetupChanged -= OnEventSetupChanged;
        DIContainer.Player.SocialEnvironment.EventEnvironment.EventSetupChanged += OnEventSetupChanged;

        // Only direct children of the map UI are searched for 'MarkersDisplay'.
        foreach (Transform child in m_mapUi.transform)
        {
            if (child.name == "MarkersDisplay")
            {
                m_scoutTargetDisplay = child.gameObject;
                break;
            }

        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ServerRequestInvoker>().InvokeUpdateCurrentLeagueSetup(true);


        // set up campaign and scout nodes
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_campaign", string.Empty) <= 0)
        {
            // The campaign is spawned only while the 'item_unlock_lock_campaign' count is zero or
            // less. The call is wrapped so that a failure shows an error dialog with a retry
            // label, and Init does not continue until the request has finished.
            yield return StartCoroutine(SpawnCampaignOnServer());
        }

        // Create the scout targets
        CreateScoutedScoutTargets();

        // The camera controller must be cached before the save and focus calls below, which return
        // early while it is null.
        m_mapCamera = m_cameraRoot.GetComponent<MapCameraController>();

        // Check to see if the player has already loaded the game once
        if (!DIContainer.PersistantKeyValueStorage.HasKey("defaultCameraTargetPositionX"))
        {
            // This means we never saved our map settings yet (first play session), so save them now!
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().SaveDefaultCameraValues();
        }
        // Stays true unless this is the first map entry. On first entry the camera goes to the
        // current campaign marker instead, and the false flag makes NonBlockingInitialization skip
        // LoadDefaultCameraValues.
        bool setCameraDefault = true;
        if (!DIContainer.PersistantKeyValueStorage.HasKey("FirstMarkerZoom"))
        {
            SetCameraToCurrentCampaignMarker();
            DIContainer.PersistantKeyValueStorage.SetInt("FirstMarkerZoom", 1);
            // Saves storage with a callback that ignores the result.
            DIContainer.PersistantKeyValueStorage.Save((b) => { });
            setCameraDefault = false;
        }

		//init clouds
		InitClouds();
        
		//init UI and open non blocking init coroutine.
        m_uiRoot.DeRegisterInput();

        m_mapUi.SetGachaShortCut(true);
        // Started but not awaited, so Init finishes while this keeps running; StopNonBlockingInit
        // can cancel it through the stored handle.
        m_NonblockingInitCoroutine = StartCoroutine(NonBlockingInitialization(setCameraDefault, openArenaUi));

        // Runs before the 'lastlocation' lookup below, because completed campaigns add their spawn
        // positions to the dictionary that lookup reads.
        GenerateCompletedCampaigns();

        //Get Last camera view and center that stuff so the player does not has to
        string lastspot = (string)DIContainer.PersistantKeyValueStorage.GetString("lastlocation", string.Empty);
        // An empty saved spot, or one containing 'campaign_', falls back to the current campaign
        // focus. A spot id that is not in the lookup leaves the camera where it is.
        if (!string.IsNullOrEmpty(lastspot) && !lastspot.ContainsIgnoreCase("campaign_"))
        {
            ScoutTargetSpawnPositionController spot = null;
            m_spawnPositionControllers.TryGetValue(lastspot, out spot);
            if (spot != null)
            {
                // A saved scout spot is shown at zoom 0.5, centred on the spot's position.
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().SetZoom(0.5f);
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().SetCameraToPoint(spot.transform.position);
            }
        }
        else
        {
            SetCameraToCurrentCampaignFocus();
        }

        UICurrenciesElement currencies = m_uiRoot.GetUIElementForState("CurrenciesDisplay") as UICurrenciesElement;
        if (currencies != null)
        {
            // Refreshes both currencies without playing the change indicator.
            currencies.RefreshCurrenciesWithoutChangeIndikator("item_currency_hard");
            currencies.RefreshCurrenciesWithoutChangeIndikator("item_currency_soft");
        }

        // Cancelling first leaves a single 60-second refresh loop even after repeated Init calls;
        // the immediate call runs one refresh and schedules the next.
        this.CancelInvoke("UpdatePaymentHistorySpecialOffers");		//Restart the invoke
        UpdatePaymentHistorySpecialOffers();

        yield break;
    }

    /// <summary>
    /// Runs the post-entry steps strictly one after another so popups never overlap: level-up,
    /// daily login, quest popups, dialogs, tutorials, app rating, merchant and notification setup.
    /// Base-state input stays locked from the first line until near the end; if the coroutine is
    /// stopped early, StopNonBlockingInit releases that lock.
    /// </summary>
    public IEnumerator NonBlockingInitialization(bool setCameraDefault, bool openArenaUi = false)
    {
        m_uiRoot.IsInputLockedInBaseState = true;           // We should not be able to leave the base state by pressing back while we are loading things!

        // Moves the town object under this map before anything else uses it.
        InitTownState();
        
        if (m_arenaPositionController != null)
        {
            m_arenaPositionController.Init();
        }

        if (openArenaUi)
        {
            // Opens the arena UI and waits for it before any of the startup popups.
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.OpenArenaUi(true));
        }

		//Do startup logics
        yield return StartCoroutine(EvaluateLevelUp());
        yield return StartCoroutine(EvaluateDailyLoginBonus());
		yield return StartCoroutine(ShowDailyLoginIfNecessary());
        // Unscouted, non-story targets are created only after these popups; targets whose despawn
        // time has passed are skipped.
        CreateRemainingScoutTargets();

        BaseUIElement questLogBaseUiElement = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUIElementForState("QuestLog");
        QuestLogUIElement questLogUiElement = questLogBaseUiElement as QuestLogUIElement;
        // Cleared before the check so a value left over from an earlier run cannot cause the extra
        // wait.
        m_lockForPendingQuestFinishedDialog = false;
        yield return StartCoroutine(ShowQuestPopupIfNecessary(questLogUiElement));
        //wait for things to finish
        if (m_lockForPendingQuestFinishedDialog)
        {
            // The one-second pause comes before the base-state wait, so the dialog has time to
            // open before IsInBaseState is first polled.
            yield return new WaitForSeconds(1.0f);
            yield return new WaitUntil(() => { return m_uiRoot.IsInBaseState(); });
        }
        m_lockForPendingQuestFinishedDialog = false;

        // Unlocks the quest log element; its popup lock is released separately further down.
        questLogUiElement.m_locked = false;

       
        if (setCameraDefault)
        {
            // Only refills the in-memory snapshot from storage; the camera itself moves when
            // ResetMapCamera runs on Enter or Leave.
            LoadDefaultCameraValues();
        }

        // Dialogs queued for finished hotspots are shown before dialogs queued for spawned quests.
        yield return StartCoroutine(TriggerHotspotFinishDialogues());
        yield return StartCoroutine(TriggerQuestSpawnDialogues());

        // See if we need to show the tutorial for this screen!
        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("BeforeSpawnCampaign"));

        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_campaign", string.Empty) <= 0)
        {
            // Plays the campaign animation prepared by SpawnCampaign during Init, under the same
            // item condition that decided whether the campaign was spawned.
            yield return StartCoroutine(DoAnimateSpawnedCampaign());
        }

        // Runs the frequent-update jobs for scout spawning, special offers, friends and league
        // competitors, and waits until they finish.
        yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().GetComponent<CronJobInvoker>().ManagedFrequentUpdateJob(
                        new List<FrequentUpdateJob>() { FrequentUpdateJob.SpawnScoutTargets, FrequentUpdateJob.UpdateSpecialOfferEnvironment, FrequentUpdateJob.UpdateFriends, FrequentUpdateJob.FetchLeagueCompetitors }));

        // Check if any dialog for the map scene spawn is registered, which did not trigger or where missed and the trigger map scene by player has not yet been registered!
        string spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.MapScene);
        // Each SpawnNextDialog call returns the next queued dialog for the trigger; the loop ends
        // when it returns null or empty.
        while (!string.IsNullOrEmpty(spawnableDialog))
        {
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog));
            spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.MapScene);
        }

        // show navigation
        yield return StartCoroutine(m_mapUi.HideNavigationButton(false));

        // See if we need to show the tutorial for this screen!
        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("MapEntered"));

		// If we just unlocked a story chapter, display playthrough information now
		if (DIContainer.PersistantKeyValueStorage.HasKey("ShowStoryStepInfo"))
		{
            // The flag is set by AnimateSpawnedCampaign for a new campaign and deleted here, so
            // the info shows once.
            m_mapUi.ShowStoryStepInfo();
            DIContainer.PersistantKeyValueStorage.DeleteKey("ShowStoryStepInfo");
		}
		
        //since the camera controller wires the inputs itself, we have to make sure its only enabled on the map
        m_uiRoot.IsInputLockedInBaseState = false;          // Now we should be able to leave the base state again!
        // Restores the input that Init unregistered, for whatever UI state is current now.
        m_uiRoot.RegisterPreviousInput(m_uiRoot.CurrentState);

        // Register in social environment that we are on map :)
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "map"));

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>().UpdateUnreadMessageAmount();

        if (questLogUiElement != null)
        {
            // Lifts the popup lock set in Init and shows the quest log again.
            questLogUiElement.LockPopup = false;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowUIElement("QuestLog");
        }

        yield return StartCoroutine(ShowAppRatingIfTriggered());


        //generate weekly offer merchant
        List<OfferBalancingData> specialOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_specialoffers", true);

        // Creates the merchant marker from the first special offer when any exists; Enter later
        // reuses or destroys this instance.
        if (specialOffers.Count > 0)
        {
            m_merchantHotspotMarker = (MerchantHotspotMarker)Instantiate(m_merchantHotspotMarkerPrefab);
            m_merchantHotspotMarker.transform.SetParent(m_merchantHotspotMarkerParent, false);
            m_merchantHotspotMarker.Init(specialOffers.FirstOrDefault());
            m_merchantHotspotMarker.PlayShow();
        }

        // Notification service first, then the notification manager, each awaited in turn.
        yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain.InitializeNotificationService());
        yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain.InitializeNotificationManager());
    }

    /// <summary>
    /// Shows every queued SpawnQuest dialog, waiting for each to finish before asking for the next.
    /// </summary>
    private IEnumerator TriggerQuestSpawnDialogues()
    {
        // Check if any dialog for the trigger quest spawn is registered, which did not trigger or where missed!
        string spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.SpawnQuest);
        while (!string.IsNullOrEmpty(spawnableDialog))
        {
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog));
            spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.SpawnQuest);
        }
    }

    /// <summary>
    /// Same draining loop for dialogs queued on FinishHotspot.
    /// </summary>
    private IEnumerator TriggerHotspotFinishDialogues()
    {
        // Check if any dialog for the hotspont finish is registered, which did not trigger or where missed and the spot trigger map scene by player has not yet been registered!
        string spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.FinishHotspot);
        while (!string.IsNullOrEmpty(spawnableDialog))
        {
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog));
            spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.FinishHotspot);
        }
    }

    /// <summary>
    /// Waits for the quest log's own check of its first queued quest.
    /// </summary>
    private IEnumerator ShowQuestPopupIfNecessary(QuestLogUIElement questLogUiElement)
    {
        yield return StartCoroutine(questLogUiElement.FirstQueuedQuestCheck());
    }

    static IEnumerator ShowNewsIfNecessary()
    {
        yield break;
    }

    /// <summary>
    /// Opens the daily reward screen only when the bonus is claimable and the DailyLoginUI already
    /// has a calendar, which EvaluateDailyLoginBonus provides. It waits until the player is back in
    /// base state, then tells the app-rating handler to block its next prompt.
    /// </summary>
    IEnumerator ShowDailyLoginIfNecessary()
    {
        if (DIContainer.Player.IsDailyLoginBonusClaimable(DIContainerLogic.InventoryService))
        {
            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            Chimera.UI.UIChild child = uiRoot.GetUiChildForState("DailyReward");
            DailyLoginUI dailyLoginUi = child != null ? child.GetComponent<DailyLoginUI>() : null;
            if (dailyLoginUi != null && dailyLoginUi.m_Calendar != null)
            {
                yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("DailyReward"));
                
                uiRoot.AddUiState("DailyReward");
                dailyLoginUi.SetData();
                // The one-frame wait lets the newly added state take hold before IsInBaseState is
                // first polled.
                yield return null;
                yield return new WaitUntil(() => { return MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInBaseState(); });

                AppRatingHandler rating = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
                if (rating != null)
                {
                    rating.BlockNextPrompt();
                }
            }
        }
    }

    /// <summary>
    /// Waits only when the handler reports that a rating prompt was actually shown.
    /// </summary>
    IEnumerator ShowAppRatingIfTriggered()
    {
        AppRatingHandler rating = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();

        if (rating != null && rating.ShowAppRatingPromptIfPossible())
        {
            yield return null;
            yield return new WaitUntil(() => { return MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInBaseState(); });
        }
    }

    /// <summary>
    /// Compares the current level with 'SavedLevel' from the last session, where -1 means no value
    /// is stored. Without a stored value the level is saved and no popup shows. With stored 4 and
    /// current 6, it stores 6 and shows PlayerLevelUp once; an equal or lower level shows nothing
    /// and keeps the stored value.
    /// </summary>
    IEnumerator EvaluateLevelUp()
    {
        // This is the first time a player enters the game and the saved level is not already defined
        if (DIContainer.PersistantKeyValueStorage.GetInt("SavedLevel", -1) == -1)
        {
            // Save player level
            DIContainer.PersistantKeyValueStorage.SetInt("SavedLevel", DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));
            yield break;
        }

        // Evaluate if the player has levelled up since last session
        if (DIContainer.Player.GetLevel(DIContainerLogic.InventoryService) > DIContainer.PersistantKeyValueStorage.GetInt("SavedLevel", -1))
        {
            // Save player level
            DIContainer.PersistantKeyValueStorage.SetInt("SavedLevel", DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));

            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("PlayerLevelUp"));

            uiRoot.AddUiState("PlayerLevelUp");
            yield return null;
            yield return new WaitUntil(() => { return MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInBaseState(); });
        }
    }

    /// <summary>
    /// Loads the daily reward UI scene if needed and fetches the calendar from the server, handing
    /// it to the DailyLoginUI callback; ShowDailyLoginIfNecessary then checks that this calendar is
    /// present.
    /// </summary>
    IEnumerator EvaluateDailyLoginBonus()
    {
        if (DIContainer.Player.IsDailyLoginBonusClaimable(DIContainerLogic.InventoryService))
        {

            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("DailyReward"));

            Chimera.UI.UIChild child = uiRoot.GetUiChildForState("DailyReward");
            DailyLoginUI dailyLoginUi = child != null ? child.GetComponent<DailyLoginUI>() : null;
            yield return StartCoroutine(HandleFetchCalenderFromServer(dailyLoginUi.OnCalendarReceived));
        }
    }

    /// <summary>
    /// Moves the town object under 'Town/SceneRoot' of this map with an identity local transform,
    /// renames it 'Town' and leaves it inactive; m_coreTownState keeps its component.
    /// </summary>
    void InitTownState()
    {
        //move town state to to correcte subtree to the MapRoot
        GameObject townRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().gameObject;
        Transform townParent = transform.Find("Town/SceneRoot");
        townRoot.transform.SetParent(townParent);
        townRoot.transform.localPosition = Vector3.zero;
        townRoot.transform.localEulerAngles = Vector3.zero;
        townRoot.transform.localScale = Vector3.one;
        townRoot.name = "Town";
        townRoot.SetActive(false);

        m_coreTownState = townRoot.GetComponent<CoreTownState>();
    }

    /// <summary>
    /// Re-entry path when returning to the map. It restores the camera snapshot before the camera
    /// root is activated, then refreshes the merchant marker, the UI substate and the quest log.
    /// </summary>
    public IEnumerator Enter()
    {
        ResetMapCamera();
        
        m_cameraRoot.SetActive(true);

        // Treated as a small device whenever the screen is not 4:3.
        m_mapCamera.SetSmallDevice(!DIContainer.DeviceCompatibilityService.HasAspectRatio(AspectRatioType.Ratio4to3));

        // Waits one frame after activating the camera root before the offers are evaluated.
        yield return null;

        List<PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData> specialOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_specialoffers", true);

        if (specialOffers.Count > 0)
        {
            // Reuses the existing marker and only re-initializes it with the first offer.
            if (m_merchantHotspotMarker == null)
            {
                m_merchantHotspotMarker = (MerchantHotspotMarker)Instantiate(m_merchantHotspotMarkerPrefab);
                m_merchantHotspotMarker.transform.SetParent(m_merchantHotspotMarkerParent, false);
            }
            m_merchantHotspotMarker.Init(specialOffers.FirstOrDefault());
            m_merchantHotspotMarker.SetVisible();
        }
        else if (m_merchantHotspotMarker != null)
        {
            // Unity's overloaded null check treats a destroyed object as null, so a later Enter
            // that has offers instantiates a new marker.
            Destroy(m_merchantHotspotMarker.gameObject);
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<AudioManager>().ReparentToRoot();

        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<DeveloperConsoleUIElement>() != null)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<DeveloperConsoleUIElement>().SetSubstateInstant("Map");
        }

        UIChild mapState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUiChildForState("Map");
        mapState.SetSubstate("Island");
        MapUI mapUi = mapState.GetComponent<MapUI>();
        mapUi.SetGachaShortCut(true);

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowUIElement("QuestLog");

        // Register in social environment that we are on map :)
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "map"));
    }

    public IEnumerator Leave()
    {
        // Restores the saved camera snapshot on leaving the map; nothing else happens.
        ResetMapCamera();
        yield break;
    }

    public void EnableLODObjects(bool enabled)
    {
        foreach (MapLODObject lodObject in m_lodObjects)
        {
            if (lodObject == null || lodObject.m_Object == null || lodObject.m_Object.activeSelf == enabled)
            {
                return;
            }
            lodObject.m_Object.SetActive(enabled);
        }
    }

    public List<MapLODObject> GetLODObjects()
    {
        return m_lodObjects;
    }

	/// <summary>
	/// Plays the town approach tween from the current camera centre to the town and keeps the
	/// camera on the tween every frame until it is within m_maximumDistanceForTownZoom, zooming
	/// from the start value toward 1.0 along m_cameraZoomCurve. Forced moving is on only for the
	/// length of the approach.
	/// </summary>
	public IEnumerator MoveCameraToValidTownZoomPosition()
	{
        CoreTownState town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();

		m_mapCamera.SetForcedMoving(true);
		m_townApproachMotionTween.transform.position = m_mapCamera.GetCameraCenterPositionOnMap();
		m_townApproachMotionTween.m_EndTransform = town.transform;
		m_townApproachMotionTween.Play();

		float duration = 1.0f / m_cameraZoomSpeed;
		// Counts down from the duration, so the key climbs from 0 to 1. With speed 2 the duration
		// is 0.5 s, and after 0.25 s the key is 0.5; once the count reaches 0 the clamp keeps the
		// key at 1.
		float passedDuration = duration;
		float zoomStartValue = m_mapCamera.GetZoom();
		while (m_townApproachMotionTween.GetMoveDistance() > m_maximumDistanceForTownZoom)
		{
			m_mapCamera.SetCameraToPoint(m_townApproachMotionTween.transform.position);
			float key = Mathf.Clamp01(1.0f - Mathf.Max(passedDuration, 0.0f) / duration);
			// Linear blend: a curve value c gives c * 1.0 + (1 - c) * start. For example, start
			// 0.4 and c = 0.5 give 0.7.
			m_mapCamera.SetZoom(m_cameraZoomCurve.Evaluate(key) * 1.0f + (1.0f - m_cameraZoomCurve.Evaluate(key)) * zoomStartValue);
			yield return null;
			// Unscaled frame time multiplied by timeScale, so a timeScale of 0 stops the zoom ramp
			// while the loop keeps waiting on distance.
			passedDuration -= Time.unscaledDeltaTime * Time.timeScale;
		}

		m_mapCamera.SetForcedMoving(false);
    }

	/// <summary>
	/// Snapshots five camera transforms into memory and into persistent storage with one key per
	/// axis: the movement root's parent position and rotation, the rotation root's rotation, and
	/// the movement root's position and scale. Init calls it when 'defaultCameraTargetPositionX' is
	/// absent, so the first session's camera view becomes the default.
	/// </summary>
	public void SaveDefaultCameraValues()
	{
        if (m_mapCamera == null)
        {
            return;
        }

        m_savedCameraTargetPosition = m_mapCamera.GetMovementRoot().parent.localPosition;
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraTargetPositionX", m_savedCameraTargetPosition.x);
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraTargetPositionY", m_savedCameraTargetPosition.y);
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraTargetPositionZ", m_savedCameraTargetPosition.z);

		m_savedCameraTargetRotation = m_mapCamera.GetMovementRoot().parent.localEulerAngles;
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraTargetRotationX", m_savedCameraTargetRotation.x);
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraTargetRotationY", m_savedCameraTargetRotation.y);
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraTargetRotationZ", m_savedCameraTargetRotation.z);

        m_savedCameraRootRotation = m_mapCamera.GetRotationRoot().localEulerAngles;
        DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraRootRotationX", m_savedCameraRootRotation.x);
        DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraRootRotationY", m_savedCameraRootRotation.y);
        DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraRootRotationZ", m_savedCameraRootRotation.z);

		m_savedCameraPanZoomPosition = m_mapCamera.GetMovementRoot().localPosition;
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraPanZoomPositionX", m_savedCameraPanZoomPosition.x);
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraPanZoomPositionY", m_savedCameraPanZoomPosition.y);
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraPanZoomPositionZ", m_savedCameraPanZoomPosition.z);

		m_savedCameraPanZoomScale = m_mapCamera.GetMovementRoot().localScale;
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraPanZoomScaleX", m_savedCameraPanZoomScale.x);
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraPanZoomScaleY", m_savedCameraPanZoomScale.y);
		DIContainer.PersistantKeyValueStorage.SetFloat("defaultCameraPanZoomScaleZ", m_savedCameraPanZoomScale.z);

        // Writes the storage to disk with a callback that ignores the outcome.
        DIContainer.PersistantKeyValueStorage.Save((succes) => {});

        m_savedCameraZoom = 0.0f;
	}

	/// <summary>
	/// Reads the snapshot back from storage, with each missing key read as 0. It does not touch the
	/// camera; ResetMapCamera applies the values.
	/// </summary>
	public void LoadDefaultCameraValues()
	{
        m_savedCameraTargetPosition = new Vector3(DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraTargetPositionX", 0.0f),
				   						DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraTargetPositionY", 0.0f), 
										DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraTargetPositionZ", 0.0f));

        m_savedCameraTargetRotation = new Vector3(DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraTargetRotationX", 0.0f),
										   DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraTargetRotationY", 0.0f),
										   DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraTargetRotationZ", 0.0f));

        m_savedCameraRootRotation = new Vector3(DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraRootRotationX", 0.0f),
                                          DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraRootRotationY", 0.0f),
                                          DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraRootRotationZ", 0.0f));

        m_savedCameraPanZoomPosition = new Vector3(DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraPanZoomPositionX", 0.0f),
												   DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraPanZoomPositionY", 0.0f),
												   DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraPanZoomPositionZ", 0.0f));
        
		m_savedCameraPanZoomScale = new Vector3(DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraPanZoomScaleX", 0.0f),
												DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraPanZoomScaleY", 0.0f),
												DIContainer.PersistantKeyValueStorage.GetFloat("defaultCameraPanZoomScaleZ", 0.0f));
		
		m_savedCameraZoom = 0.0f;
	}

    /// <summary>
    /// Applies the in-memory snapshot: the parent transform first, then the movement root's
    /// position, the rotation root, the movement scale and finally the zoom.
    /// </summary>
    public void ResetMapCamera()
    {
        m_mapCamera.GetMovementRoot().parent.localPosition = m_savedCameraTargetPosition;
        m_mapCamera.GetMovementRoot().parent.localEulerAngles = m_savedCameraTargetRotation;
        m_mapCamera.GetMovementRoot().localPosition = m_savedCameraPanZoomPosition;
        m_mapCamera.GetRotationRoot().localEulerAngles = m_savedCameraRootRotation;
        m_mapCamera.GetMovementRoot().localScale = m_savedCameraPanZoomScale;
        m_mapCamera.SetZoom(m_savedCameraZoom);
    }

    /// <summary>
    /// The reset happens one frame after the call, and the camera root is deactivated one frame
    /// later, after the audio manager has been moved back to the root.
    /// </summary>
    public IEnumerator DeactivateCamera()
    {
        yield return null;
        ResetMapCamera();
        yield return null;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<AudioManager>().ReparentToRoot();
        m_cameraRoot.SetActive(false);
    }
	
	public bool IsCameraAtValidTownZoomPosition()
	{
		CoreTownState town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
		// True when the town is within m_maximumDistanceForTownZoom of the camera centre on the
		// map.
		return (town.transform.position - m_mapCamera.GetCameraCenterPositionOnMap()).magnitude <= m_maximumDistanceForTownZoom;
	}

    public Camera GetMapCamera()
    {
        // Returns null before Init has cached the controller.
        if (m_mapCamera == null)
        {
            return null;
        }
        return m_mapCamera.GetCamera();
    }

    public MapCameraController GetMapCameraController()
    {
        return m_mapCamera;
    }

    /// <summary>
    /// Polls each frame until the request callback assigns a result. On a server error it logs and
    /// returns without calling actionToContinue.
    /// </summary>
    public IEnumerator HandleFetchCalenderFromServer(System.Action<UpdateDailyLoginCalenderSharedDataObject> actionToContinue)
    {
        UpdateDailyLoginCalenderSharedDataObject calenderSharedDataObject = null;
        DIContainerWeb.LogicLayer.GetDailyLoginCalendar((UpdateDailyLoginCalenderSharedDataObject o) => { calenderSharedDataObject = o; });

        while (calenderSharedDataObject == null)
        {
            yield return null;
        }

        if (!DIContainerWeb.GetAndHandleServerErrors(calenderSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching the daily calendar: " + calenderSharedDataObject.ServerError);
            yield break;
        }

        actionToContinue(calenderSharedDataObject);
    }
    public void InvokeSpawnScoutTargets(bool spawnCampaign, bool spawnRandom)
    {
        // Fire-and-forget: the caller cannot wait for the spawn to finish.
        StartCoroutine(SpawnScoutTargets(spawnCampaign, spawnRandom));
    }

    /// <summary>
    /// Does nothing when SpawnCampaign has not prepared an animation; otherwise runs it to
    /// completion and clears it so it plays at most once.
    /// </summary>
    public IEnumerator DoAnimateSpawnedCampaign()
    {
        if (m_animateCampaignRoutine == null)
        {
            yield break;
        }
        yield return StartCoroutine(m_animateCampaignRoutine);
        m_animateCampaignRoutine = null;
    }

    /// <summary>
    /// Needs at least one 'item_unlock_goldmine' item and a 'GoldmineRoot' object in the scene. The
    /// marker prefab comes from the map asset provider under 'CoinCollectionBubble'.
    /// </summary>
    public void SpawnGoldmines()
    {
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory,
            "item_unlock_goldmine", string.Empty) < 1)
        {
            return;
        }

        GameObject world = GameObject.Find("GoldmineRoot");
        if (world)
        {
            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            UIChild child = uiRoot.GetUiChildForState("Map");
            MapUI mapUi = child.GetComponent<MapUI>();

            GameObject prefab = DIContainer.GetAssetProvider("AssetProviderMap").GetObject("CoinCollectionBubble") as GameObject;
            if (!prefab)
            {
                Debug.LogError("CoreMapState: Could not get goldmine marker asset!");
                return;
            }

            prefab = (GameObject)Instantiate(prefab);
            m_goldMineMarker = prefab.GetComponent<GoldmineMarker>();

            // Initialize the goldmine
            m_goldMineMarker.Initialize("Goldmine");

            // Scale is reset after Initialize has run.
            prefab.transform.localScale = Vector3.one;
        }
        else
        {
            DebugLog.Error("Goldmine: Unable to spawn the goldmine. Root not found in the world.");
        }
    }

    /// <summary>
    /// Hides the first N cloud areas, where N is the reveal item count, minus one while the
    /// 'cloudReveal' pref is 1 so that area stays visible for UnveilZone to animate. With 3 items
    /// and a reveal pending, indices 0 and 1 are hidden and index 2 is left for the reveal.
    /// </summary>
    private void InitClouds()
    {
        int revealItems = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_cloud_reveal", string.Empty);

        if (PlayerPrefs.GetInt("cloudReveal", 0) == 1)
        {
            revealItems--;
        }

        for (int i = 0;i < revealItems; i++)
        {
            // Null entries in the list are skipped rather than counted as revealed.
            if (m_cloudingAreas[i] == null)
                continue;

            m_cloudingAreas[i].SetActive(false);
        }
    }

    public Transform GetCenterTransform()
    {
        return m_tubeCenter;
    }

    /// <summary>
    /// The campaign spawn and its animation run first, then random targets; each part is switched
    /// on by its own flag.
    /// </summary>
    public IEnumerator SpawnScoutTargets(bool spawnCampaign, bool spawnRandom)
    {
        if (spawnCampaign)
        {
            yield return StartCoroutine(SpawnCampaignOnServer());
            yield return StartCoroutine(DoAnimateSpawnedCampaign());
        }
        if (spawnRandom)
        {
            yield return StartCoroutine(SpawnScoutTargetsOnServer());
        }
    }

    public IEnumerator EvaluateScoutingSequence(bool withPreview, ScoutTargetMarker marker, List<ScoutTargetHotspotMarker> hotspots, List<ScoutTargetHotspotSharedGameData> allHotspotDatas)
    {
        yield return StartCoroutine(m_scoutingSequenceController.ExecuteScoutSequenceCoroutine(withPreview, marker));
    }

    /// <summary>
    /// Runs the request through the loading chain's retry helper. The first lambda reports the
    /// current state, the second starts the request whose callback updates that state, and the
    /// third shows the localized failure dialog with a retry label.
    /// </summary>
    public IEnumerator SpawnCampaignOnServer()
    {
        ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();

        CriticalCoroutineRunningState coroutineRunningState = CriticalCoroutineRunningState.Running;
        // The state starts as Running, so the helper waits until the request reports success or
        // failure.
        yield return StartCoroutine(contentLoader.m_LoadingChain.DoCoroutineUntilSuccesfullElseShowError(
                () => { return coroutineRunningState; },
                () => { return SpawnCampaignServerRequest((CriticalCoroutineRunningState state) => { coroutineRunningState = state; }); },
                () => { return contentLoader.m_LoadingChain.ShowErrorTillClicked(DIContainer.GetLocaService().Tr("common_request_failed_header"), DIContainer.GetLocaService().Tr("common_request_failed_desc"), DIContainer.GetLocaService().Tr("startup_label_retry")); }));
    }

    /// <summary>
    /// Reports Failed or Succesfull through the callback so the retry helper knows the outcome. On
    /// success it applies the changes to the player, stores the current campaign id, builds the
    /// campaign and registers MapScene dialogs for the hotspots of scouted new targets.
    /// </summary>
    private IEnumerator SpawnCampaignServerRequest(System.Action<CriticalCoroutineRunningState> callback)
    {
        SpawnCampaignSharedDataObject result = null;
        DIContainerWeb.LogicLayer.SpawnCampaign((SpawnCampaignSharedDataObject o) => { result = o; });

        while (result == null)
        {
            yield return null;
        }

        if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while spawning the campaign on the server: " + result.ServerError);

            callback(CriticalCoroutineRunningState.Failed);

            yield break;
        }

        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerBalancing.ScoutTargetBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider);

        // Stores the campaign id from the result, after its changes have been applied to the
        // player.
        DIContainer.Player.Data.CurrentCampaign = result.CampaignBalancingID;

        if (result.NewCampaign)
        {
            // This is a sign that this new campaign is the first time a campaign is opend! Save this so we can open the zoomOut with a wait time for the user!
            DIContainer.PersistantKeyValueStorage.SetInt("needToInitCampaign", 1);
            DIContainer.PersistantKeyValueStorage.Save((succes) => { });
        }

        yield return StartCoroutine(SpawnCampaign(result));

        foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject scoutTarget in result.NewScoutTargets)
        {
            // Unscouted targets have no hotspots to register dialogs for yet.
            if (!scoutTarget.IsScouted)
            {
                continue;
            }
            
            foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject newHotspot in scoutTarget.ScoutTargetHotspots)
            {
                PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetHotspotBalancingData hotspotBalancingData = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(newHotspot.NameId);
                string spawnHotspotDialog = string.Empty;
                // A dialog is registered only for hotspots whose balancing data defines a MapScene
                // trigger.
                if (hotspotBalancingData.DialogTriggers.TryGetValue(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapScene, out spawnHotspotDialog))
                {
                    DIContainer.Player.RegisterDialog(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapScene, spawnHotspotDialog);
                }
            }
        }

        // Quest log refresh comes after all dialog registration, just before success is reported.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("QuestLog");

        callback(CriticalCoroutineRunningState.Succesfull);
    }

    public void StartSpawnScoutTargetsOnServerCoroutine()
    {
        StartCoroutine(SpawnScoutTargetsOnServer());
    }

    /// <summary>
    /// Waits at least one frame for the UI state before sending the request, then generates a
    /// marker for each new target in turn. PUZZLE missions also play a special spawn sound. On
    /// either outcome the storage is saved at the end.
    /// </summary>
    public IEnumerator SpawnScoutTargetsOnServer()
    {
        UIRoot uiroot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        do
        {
            yield return null;
        } while (uiroot.BaseRootState != uiroot.CurrentState && uiroot.CurrentState != "Map");

        SpawnScoutTargetsSharedDataObject result = null;
        DIContainerWeb.LogicLayer.SpawnScoutTargets((SpawnScoutTargetsSharedDataObject o) => { result = o; });

        while (result == null)
        {
            yield return null;
        }

        bool success = DIContainerWeb.GetAndHandleServerErrors(result.ServerError);

        if (success)
        {
            // Every listed error value, including NotEnoughEmptyScoutPositions, goes on to apply
            // the changes; a value outside the list throws.
            switch (result.Error)
            {
                case SpawnScoutTargetsError.None:
                    break;
                case SpawnScoutTargetsError.PreconditionUpdatable:
                    break;
                case SpawnScoutTargetsError.BalancingNotFound:
                    break;
                case SpawnScoutTargetsError.NotEnoughEmptyScoutPositions:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }

            List<ScoutTargetSharedGameData> newScoutTargetSharedGameDatas = result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
                DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider,DIContainerBalancing.ScoutTargetBalancingDataProvider);
            
            foreach (ScoutTargetSharedGameData item in newScoutTargetSharedGameDatas)
            {
                if (item.BalancingData.MissionType == MissionTemplateType.PUZZLE)
                    DIContainer.GetAudioManager().PlayFromAsset("Island_Spawn_ScoutMarker_Special");

                // Markers are generated one after another, each awaited before the next.
                yield return StartCoroutine(DIContainer.ScoutTargetFactory.Generate(item, true, false));
            }
        }
        else
        {
            DIContainer.Logger.Error(GetType(), "ServerError while spawning scout targets on the server: " + result.ServerError);
        }

        DIContainer.PersistantKeyValueStorage.Save((b) => { });
    }

    /// <summary>
    /// Coroutine form of UpdateScouts with the same result handling, for callers that need to wait.
    /// </summary>
    public IEnumerator UpdateScoutsOnServer()
    {
        UpdateScoutsSharedDataObject result = null;
        DIContainerWeb.LogicLayer.UpdateScouts((UpdateScoutsSharedDataObject o) => { result = o; });

        while (result == null)
        {
            yield return null;
        }

        OnUpdateScouts(result);
    }

    public void UpdateScouts()
    {
        DIContainerWeb.LogicLayer.UpdateScouts(OnUpdateScouts);
    }

    /// <summary>
    /// Creates markers only for non-story targets that are scouted and have at least one hotspot;
    /// the player's data list is created first if it is null.
    /// </summary>
    private void CreateScoutedScoutTargets()
    {
        if (DIContainer.Player.Data.ScoutTargetDataObjectList == null)
        {
            DIContainer.Player.Data.ScoutTargetDataObjectList = new List<ScoutTargetSharedDataObject>();
        }

        foreach (ScoutTargetSharedGameData scout in DIContainer.Player.ScoutTargets)
		{
			if (scout.BalancingData.MissionType == MissionTemplateType.Story || !scout.Data.IsScouted || scout.Data.ScoutTargetHotspots == null
			    || scout.Data.ScoutTargetHotspots.Count == 0)
			{
				continue;
			}

            DIContainer.ScoutTargetFactory.GenerateExistingMarker(scout, true);
        }
    }

    /// <summary>
    /// Counterpart of CreateScoutedScoutTargets: non-story targets not yet scouted, kept when they
    /// have no despawn timer or their despawn time has not passed.
    /// </summary>
    private void CreateRemainingScoutTargets()
    {
        if (DIContainer.Player.Data.ScoutTargetDataObjectList == null)
        {
            DIContainer.Player.Data.ScoutTargetDataObjectList = new List<ScoutTargetSharedDataObject>();
        }

        foreach (ScoutTargetSharedGameData scout in DIContainer.Player.ScoutTargets)
        {
            if (scout.BalancingData.MissionType == MissionTemplateType.Story || scout.Data.IsScouted)
            {
                continue;
            }

            // Placeholder value only; the out parameter of the next call overwrites it.
            System.DateTime despawnTime = DIContainer.TimingService.GetPresentTime();
            bool hasDespawnTimer = scout.TryGetScoutTargetDespawnTime(DIContainer.Player.Inventory, DIContainer.TimingService, DIContainerLogic.InventoryService, out despawnTime);

            if (!hasDespawnTimer || !DIContainer.TimingService.IsAfter(despawnTime))
            {
                DIContainer.ScoutTargetFactory.GenerateExistingMarker(scout, true);
            }
        }
    }

    /// <summary>
    /// Covers both cases in one pass: scouted targets with hotspots, and unscouted targets that
    /// have not despawned. Story targets and scouted targets without hotspots are skipped.
    /// </summary>
    private void CreateScoutTargets()
    {
        if (DIContainer.Player.Data.ScoutTargetDataObjectList == null)
        {
            DIContainer.Player.Data.ScoutTargetDataObjectList = new List<ScoutTargetSharedDataObject>();
        }

        foreach (ScoutTargetSharedGameData scout in DIContainer.Player.ScoutTargets)
        {
            if (scout.BalancingData.MissionType == MissionTemplateType.Story)
            {
                continue;
            }

            if (scout.Data.IsScouted && scout.Data.ScoutTargetHotspots.Count == 0)
            {
                continue;
            }

            if (scout.Data.IsScouted && scout.Data.ScoutTargetHotspots.Count > 0)
            {
                DIContainer.ScoutTargetFactory.GenerateExistingMarker(scout, true);
            }
            else
            {
                System.DateTime despawnTime = DIContainer.TimingService.GetPresentTime();
                bool hasDespawnTimer = scout.TryGetScoutTargetDespawnTime(DIContainer.Player.Inventory, DIContainer.TimingService, DIContainerLogic.InventoryService, out despawnTime);

                if (!hasDespawnTimer || !DIContainer.TimingService.IsAfter(despawnTime))
                {
                    DIContainer.ScoutTargetFactory.GenerateExistingMarker(scout, true);
                }
            }
        }
    }

    /// <summary>
    /// Returns when the player has no 'timer_scout_target_respawn' timer. Otherwise it schedules
    /// the spawn request for 3 s after the timer's start, but never sooner than 10 s; a start 25 s
    /// ahead gives a 28 s delay.
    /// </summary>
    public void SheduleNextScoutTargetServerCall()
    {
		TimerSharedGameData scoutTargetRespawnTimerItem = null;
		if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_scout_target_respawn", string.Empty, out scoutTargetRespawnTimerItem))
		{
			return;
		}
		
        float toSend = Mathf.Max((float)DIContainer.TimingService.TimeLeftUntil(scoutTargetRespawnTimerItem.StartTime.AddSeconds(3)).TotalSeconds, 10);
        Invoke("StartSpawnScoutTargetsOnServerCoroutine", toSend);

        DebugLog.Log(GetType(), "next sout target request in " + toSend);
    }

    /// <summary>
    /// Creates the registry on a new object kept across scene loads when none exists yet.
    /// </summary>
    void CheckForMonoBehaviourRegistry()
    {
        if (MonoBehaviourRegistry.Instance == null)
        {
            GameObject container = new GameObject();
            container.name = "MonoBehaviourRegistry";
            container.AddComponent<MonoBehaviourRegistry>();

            DontDestroyOnLoad(container);
        }
    }

    public ScoutTargetSpawnPositionController GetSpawnPositionController(string id)
    {
        ScoutTargetSpawnPositionController controller = null;
        // Returns null for a null or empty id and for an id that is not in the lookup.
        if (!string.IsNullOrEmpty(id) && m_spawnPositionControllers.TryGetValue(id, out controller))
        {
            return controller;
        }

        return null;
    }

    internal void ExecuteRevealScoutMarkerSequence(Vector3 m_worldPos, System.Action FinishScoutMarkerUnlock)
    {
        if (FinishScoutMarkerUnlock != null)
            FinishScoutMarkerUnlock();
    }

    /// <summary>
    /// Applies the update only when there is no server error, then refreshes the scout display.
    /// </summary>
    public void OnUpdateScouts(UpdateScoutsSharedDataObject data)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(data.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while updating scouts: " + data.ServerError);
            return;
        }

        data.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().UpdateScoutDisplay();
    }

    /// <summary>
    /// For each completed campaign id, reuses or instantiates its prefab under the campaign root,
    /// adds its spawn positions (existing ids stay), initializes new instances as completed and
    /// hides all parts of every one. The completed list is created if it is null.
    /// </summary>
    public void GenerateCompletedCampaigns()
    {
        if (DIContainer.Player.Data.CompletedCampaigns == null)
        {
            DIContainer.Player.Data.CompletedCampaigns = new List<string>();
        }

        foreach (string campaignId in DIContainer.Player.Data.CompletedCampaigns)
        {
            CampaignBalancingData campaignData = DIContainerBalancing.CampaignBalancingDataProvider.GetBalancingData(campaignId);
            Campaign campaignController = null;
            if (m_campaigns.ContainsKey(campaignData.AssetId))
            {
                campaignController = m_campaigns[campaignData.AssetId];
            }
            else
            {
                GameObject campaignObject = DIContainer.GetAssetProvider("AssetProviderMap").GetObject(campaignData.AssetId) as GameObject;
                campaignObject = (GameObject)Instantiate(campaignObject);

                campaignObject.transform.parent = m_campaignRoot;
                campaignObject.transform.localPosition = Vector3.zero;
                campaignObject.transform.localEulerAngles = Vector3.zero;
                campaignObject.transform.localScale = Vector3.one;
                campaignController = campaignObject.GetComponent<Campaign>();
                // Cached right after instantiation, so a later SpawnCampaign for the same asset
                // reuses this instance.
                m_campaigns.Add(campaignData.AssetId, campaignController);
                ScoutTargetSpawnPositionController[] spawnPositionControllers = campaignController.GetComponentsInChildren<ScoutTargetSpawnPositionController>();
                foreach (ScoutTargetSpawnPositionController positionController in spawnPositionControllers)
                {
                    if (m_spawnPositionControllers.ContainsKey(positionController.m_ScoutingPositionNameId))
                    {
                        continue;
                    }
                    m_spawnPositionControllers.Add(positionController.m_ScoutingPositionNameId, positionController);
                }

                campaignController.InitCompletedCampaign(campaignData);
            }

            // Hidden whether the instance is new or reused.
            campaignController.SetVisibilityOfAll(false);
        }
    }

    /// <summary>
    /// Builds the old campaign when the server names one, then the new one, without animating
    /// either. The animation enumerator is stored for DoAnimateSpawnedCampaign. An empty new
    /// campaign id stops before anything is created for it.
    /// </summary>
    private IEnumerator SpawnCampaign(SpawnCampaignSharedDataObject serverResult)
    {
        GameObject oldCampaignObject = null;
        CampaignBalancingData oldCampaignData = null;
        if (!string.IsNullOrEmpty(serverResult.OldCampaignId))
        {
            oldCampaignData = DIContainerBalancing.CampaignBalancingDataProvider.GetBalancingData(serverResult.OldCampaignId);
            oldCampaignObject = DIContainer.GetAssetProvider("AssetProviderMap").GetObject(oldCampaignData.AssetId) as GameObject;
            oldCampaignObject = (GameObject)Instantiate(oldCampaignObject);

            oldCampaignObject.transform.parent = m_campaignRoot;
            oldCampaignObject.transform.localPosition = Vector3.zero;
            oldCampaignObject.transform.localEulerAngles = Vector3.zero;
            oldCampaignObject.transform.localScale = Vector3.one;

            ScoutTargetSpawnPositionController[] spawnPositionArray = oldCampaignObject.GetComponentsInChildren<ScoutTargetSpawnPositionController>();
            foreach (ScoutTargetSpawnPositionController spawnPositionController in spawnPositionArray)
            {
                if (m_spawnPositionControllers.ContainsKey(spawnPositionController.m_ScoutingPositionNameId))
                {
                    continue;
                }
                m_spawnPositionControllers.Add(spawnPositionController.m_ScoutingPositionNameId, spawnPositionController);
            }

            Campaign oldCampaignController = oldCampaignObject.GetComponent<Campaign>();
            oldCampaignController.InitCompletedCampaign(oldCampaignData);

            // The old campaign is added to the cache only if its asset id is not there yet.
            if (!m_campaigns.ContainsKey(oldCampaignData.AssetId))
            {
                m_campaigns.Add(oldCampaignData.AssetId, oldCampaignController);
            }
        }

        if (string.IsNullOrEmpty(serverResult.CampaignBalancingID))
        {
            yield break;
        }

        CampaignBalancingData campaignData = DIContainerBalancing.CampaignBalancingDataProvider.GetBalancingData(serverResult.CampaignBalancingID);

        Campaign campaignController = null;
        // An already cached campaign is reused and 'lastlocation' is kept.
        if (m_campaigns.ContainsKey(campaignData.AssetId))
        {
            campaignController = m_campaigns[campaignData.AssetId];
        }
        else
        {
            GameObject campaignObject = DIContainer.GetAssetProvider("AssetProviderMap").GetObject(campaignData.AssetId) as GameObject;
            campaignObject = (GameObject)Instantiate(campaignObject);

            campaignObject.transform.parent = m_campaignRoot;
            campaignObject.transform.localPosition = Vector3.zero;
            campaignObject.transform.localEulerAngles = Vector3.zero;
            campaignObject.transform.localScale = Vector3.one;
            campaignController = campaignObject.GetComponent<Campaign>();
            m_campaigns.Add(campaignData.AssetId, campaignController);

            // Make sure the save information "lastLocation" is overwritten with campaign information, so that we dont think the player is currently in a scout!
            DIContainer.PersistantKeyValueStorage.DeleteKey("lastlocation");
        }

        // Adds the campaign's spawn positions to the lookup; positions whose id is already there
        // are skipped.
        ScoutTargetSpawnPositionController[] spawnPositionControllersArray = campaignController.GetComponentsInChildren<ScoutTargetSpawnPositionController>();
        foreach (ScoutTargetSpawnPositionController spawnPositionController in spawnPositionControllersArray)
        {
            if (m_spawnPositionControllers.ContainsKey(spawnPositionController.m_ScoutingPositionNameId))
            {
                continue;
            }
            m_spawnPositionControllers.Add(spawnPositionController.m_ScoutingPositionNameId, spawnPositionController);
        }

        // The campaign step is the current count of the campaign's tracking item.
        int currentCampaignStep = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, campaignData.TrackingItem, string.Empty);
        campaignController.Init(campaignData, currentCampaignStep);

        // Quest changes in the result start a scout target spawn request in the background.
        if (serverResult.QuestChanges.QuestChanges.Count > 0)
        {
            StartSpawnScoutTargetsOnServerCoroutine();
        }
        // Only creates the enumerator; none of its code runs until DoAnimateSpawnedCampaign starts
        // it.
        m_animateCampaignRoutine = AnimateSpawnedCampaign(serverResult, oldCampaignObject, campaignController.gameObject);
    }

    /// <summary>
    /// Hides the old campaign. For a new campaign it shows the queued SpawnCampaign dialogs,
    /// reveals a pending cloud at the campaign focus, animates, registers the FinishCampaign
    /// dialog, triggers a rating prompt and sets 'ShowStoryStepInfo'. For an existing campaign it
    /// only reveals a pending cloud at that area's focus and animates.
    /// </summary>
    private IEnumerator AnimateSpawnedCampaign(SpawnCampaignSharedDataObject serverResult, GameObject oldCampaignObject, GameObject campaignObject)
    {
        if (!string.IsNullOrEmpty(serverResult.OldCampaignId) && oldCampaignObject != null)
        {
            CampaignBalancingData oldCampaignData = DIContainerBalancing.CampaignBalancingDataProvider.GetBalancingData(serverResult.OldCampaignId);
            Campaign oldCampaignController = oldCampaignObject.GetComponent<Campaign>();
            oldCampaignController.SetVisibilityOfAll(false);
        }

        if (string.IsNullOrEmpty(serverResult.CampaignBalancingID) || campaignObject == null)
        {
            yield break;
        }

        CampaignBalancingData campaignData = DIContainerBalancing.CampaignBalancingDataProvider.GetBalancingData(serverResult.CampaignBalancingID);
        Campaign campaignController = campaignObject.GetComponent<Campaign>();


        // Dialogs are registered and then drained before any camera movement, so they show first.
        if (serverResult.NewCampaign)
        {
            if (campaignData.DialogTriggers.ContainsKey(DialogTrigger.SpawnCampaign))
            {
                DIContainer.Player.RegisterDialog(DialogTrigger.SpawnCampaign, campaignData.DialogTriggers[DialogTrigger.SpawnCampaign]);
            }
            string spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.SpawnCampaign);
            while (!string.IsNullOrEmpty(spawnableDialog))
            {
                yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog));
                spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.SpawnCampaign);
            }

            int cloudIndex = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_cloud_reveal", string.Empty);

            if (PlayerPrefs.GetInt("cloudReveal", 0) == 1)
            {
                yield return StartCoroutine(UnveilZone(campaignController.GetFocus()));
            }

            yield return StartCoroutine(campaignController.AnimateCampaign(serverResult.NewCampaign));

            if (campaignData.DialogTriggers.ContainsKey(DialogTrigger.FinishCampaign))
            {
                DIContainer.Player.RegisterDialog(DialogTrigger.FinishCampaign, campaignData.DialogTriggers[DialogTrigger.FinishCampaign]);
            }

            AppRatingHandler rating = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
            if (rating != null)
            {
                rating.TriggerPromptWhenPossible(AppRatingHandler.AppRatingTrigger.ReachedNewChapter);
            }

			DIContainer.PersistantKeyValueStorage.SetInt("ShowStoryStepInfo", 1);
        }
        else
        {
            if (PlayerPrefs.GetInt("cloudReveal", 0) == 1)
            {
                // The index is the reveal count minus one, the area InitClouds left visible; for
                // example, 3 items give index 2.
                int cloudIndex = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_cloud_reveal", string.Empty) -1;
                // Looks for a direct child named 'CameraFocus' and falls back to the area's own
                // transform.
                Transform cloudFocus = m_cloudingAreas[cloudIndex].transform.FindChild("CameraFocus");
                if (cloudFocus == null)
                {
                    DebugLog.Error("Unable to find the cloud focus - defaulting to the main area!");
                    cloudFocus = m_cloudingAreas[cloudIndex].transform;
                }

                yield return StartCoroutine(UnveilZone(cloudFocus));
            }

            yield return StartCoroutine(campaignController.AnimateCampaign(serverResult.NewCampaign));


        }
    }

    /// <summary>
    /// Zooms linearly to m_campaignFocusZoom over 1 s while moving to the focus, and skips both
    /// when the focus is null. It then plays Hide on every animator in the area at index reveal
    /// count minus one, waits 1 s and deactivates it.
    /// </summary>
    private IEnumerator UnveilZone(Transform cameraFocusTransform)
    {
        if (cameraFocusTransform != null)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().SetZoomOverTime(m_campaignFocusZoom, 1.0f, AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f));
            yield return StartCoroutine(m_mapCamera.MoveCameraToPoint(cameraFocusTransform.position, 1.0f));
        }

        int cloudUnlockState = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_cloud_reveal", string.Empty) - 1;
        DIContainer.GetAudioManager().PlayFromAsset("Island_UnlockRegion");
        // The same index check guards both the animation and the deactivation.
        if (m_cloudingAreas.Count > cloudUnlockState)
        {
            Animator[] animators = m_cloudingAreas[cloudUnlockState].GetComponentsInChildren<Animator>();
            foreach (var animator in animators)
            {
                animator.SetTrigger("Hide");
            }
        }
        yield return new WaitForSeconds(1.0f);
        if (m_cloudingAreas.Count > cloudUnlockState)
        {
            m_cloudingAreas[cloudUnlockState].gameObject.SetActive(false);
        }

        // Register this in the social environment
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.UnlockRegion, "cloud_index_" + cloudUnlockState.ToString()));

        // Clearing the pref means InitClouds hides every revealed area on later entries.
        PlayerPrefs.SetInt("cloudReveal", 0);
        PlayerPrefs.Save();
    }

    public void SetScoutLeveling(bool enabled)
    {
        // Drives the 'LevelingProcess' bool on the scouting sequence animator.
        m_scoutingSequenceController.GetComponent<Animator>().SetBool("LevelingProcess", enabled);
    }

    /// <summary>
    /// Updates the lock state of every marker, including inactive ones, then refreshes the scout
    /// display and shows the goldmine marker if there is one.
    /// </summary>
    public void RefreshAllLockStates(bool skipHotspots = false)
    {
        if (m_scoutTargetDisplay == null)
            return;

        ScoutTargetMarker[] markers = m_scoutTargetDisplay.GetComponentsInChildren<ScoutTargetMarker>(true);
        foreach (ScoutTargetMarker marker in markers)
        {
            marker.UpdateLockState(skipHotspots);
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().UpdateScoutDisplay();

        if (m_goldMineMarker != null)
        {
            m_goldMineMarker.Show();
        }
    }

    /// <summary>
    /// Removes markers and then requests a fresh spawn; does nothing before the marker display is
    /// found.
    /// </summary>
    public void RespawnScoutTargets(bool includeCampaign = false)
    {
        if (m_scoutTargetDisplay == null)
            return;

        RemoveScoutTargets(includeCampaign);
        InvokeSpawnScoutTargets(includeCampaign, true);
    }

    /// <summary>
    /// Without includeCampaign, only unscouted markers whose object name starts with
    /// 'ScoutTarget_Random' are deleted; with it, every child that has a marker is deleted.
    /// </summary>
    public void RemoveScoutTargets(bool includeCampaign)
    {
        foreach (Transform child in m_scoutTargetDisplay.transform)
        {
            if (!includeCampaign)
            {
                if (child.name.StartsWith("ScoutTarget_Random"))
                {
                    if (child.GetComponent<ScoutTargetMarker>() != null && !child.GetComponent<ScoutTargetMarker>().IsScouted())
                    {
                        child.GetComponent<ScoutTargetMarker>().DeleteScoutMarker();
                    }
                }
            }
            else
            {
                if (child.GetComponent<ScoutTargetMarker>() != null)
                {
                    child.GetComponent<ScoutTargetMarker>().DeleteScoutMarker();
                }
            }
        }
    }

    /// <summary>
    /// Matches markers to the list by UniqueId, comparing each marker with every entry.
    /// </summary>
    public void RemoveScoutTargets(List<ScoutTargetSharedDataObject> removeList)
    {
        List<ScoutTargetMarker> removeMarkers = new List<ScoutTargetMarker>();
        foreach (Transform child in m_scoutTargetDisplay.transform)
        {
            ScoutTargetMarker marker = child.GetComponent<ScoutTargetMarker>();
            if (marker == null)
                continue;

            foreach (ScoutTargetSharedDataObject scoutTargetDataToRemove in removeList)
            {
                if (scoutTargetDataToRemove.UniqueId == marker.Model.Data.UniqueId)
                    marker.DeleteScoutMarker();
            }
        }
    }

    /// <summary>
    /// Looks through all markers, inactive ones included, for the first story marker that has
    /// missions and returns its first mission, or null.
    /// </summary>
    public ScoutTargetHotspotMarker GetCurrentCampaignHotspot()
    {
        ScoutTargetMarker[] markers = m_scoutTargetDisplay.GetComponentsInChildren<ScoutTargetMarker>(true);
        if (markers == null || markers.Length < 1)
        {
            return null;
        }

        foreach (ScoutTargetMarker marker in markers)
        {
            if (marker.Model.BalancingData.MissionType != PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Story)
            {
                continue;
            }

            List<ScoutTargetHotspotMarker> campaignHotspots = marker.GetMissions();
            if (campaignHotspots != null && campaignHotspots.Count > 0)
            {
                return campaignHotspots[0];
            }
        }

        return null;
    }

    /// <summary>
    /// Applies one flag to three groups: mission visibility and interactivity on each marker,
    /// campaigns (only the current campaign can become visible, so true still leaves the others
    /// hidden), and dungeon colliders and buttons. It is a coroutine but finishes without waiting
    /// once past the null check.
    /// </summary>
    public IEnumerator SetHotspotVisibility(bool visible)
    {
        if (m_scoutTargetDisplay == null)
        {
            DIContainer.Logger.Error("No scout target display!");
            yield break;
        }

        ScoutTargetMarker marker = null;
        foreach (Transform child in m_scoutTargetDisplay.transform)
        {
            marker = child.GetComponent<ScoutTargetMarker>();
            if (marker == null)
            {
                continue;
            }

            marker.SetMissionVisibility(visible);
            marker.SetMissionInteractivity(visible);
        }

        Campaign campaign = null;
        foreach (Transform child in m_campaignRoot)
        {
            campaign = child.GetComponent<Campaign>();
            if (campaign == null)
            {
                continue;
            }

            campaign.SetVisibilityOfAll(visible && campaign.IsCurrentCampaign());
        }

        foreach (DungeonPositionController dungeon in m_dungeonControllers.Values)
        {
            Collider col = dungeon.GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = visible;
            }

            AnimatedButton btn = dungeon.GetComponent<AnimatedButton>();
            if (btn != null)
            {
                btn.interactable = visible;
            }
        }
    }

    /// <summary>
    /// Asks each marker under the display to collect its generated loot immediately.
    /// </summary>
    public IEnumerator InstantlyCollectAllLoot()
    {
        if (m_scoutTargetDisplay == null)
        {
            DIContainer.Logger.Error("No scout target display!");
            yield break;
        }

        ScoutTargetMarker marker = null;
        foreach (Transform child in m_scoutTargetDisplay.transform)
        {
            marker = child.GetComponent<ScoutTargetMarker>();
            if (marker == null)
            {
                continue;
            }

            marker.InstantlyCollectGeneratedLoot();
        }
    }

    public CHMotionTween GetTownApproachMotionTween()
    {
        return m_townApproachMotionTween;
    }

    /// <summary>
    /// Uses DIContainerWeb.IsRequestRunningOnServer as a shared guard. It returns at once when the
    /// guard is set; once it has set the guard itself, every exit path clears it. The league state
    /// is copied before finishing so the result screen shows the setup from before the finish.
    /// </summary>
    public IEnumerator EvaluateFinishLeague()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }

        DIContainerWeb.IsRequestRunningOnServer = true;

        FinishLeagueSharedDataObject finishLeagueSharedDataObject = null;
        FetchCompetitorsRequestSharedDataObject fetchCompetitorsRequestSharedDataObject = null;

        List<string> currentCompetitors = new List<string>();
        if (DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores != null && DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries != null)
        {
            foreach (PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore board in DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries)
            {
                currentCompetitors.Add(board.UniqueId);
            }
        }

        LeagueStateSetup stateSetupBeforeFinish = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(
            DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainerBalancing.LeagueScheduleBalancingDataProvider,
            DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger, false).Copy();

        // Both requests are sent together and the loop below waits until both callbacks have
        // arrived.
        DIContainerWeb.LogicLayer.GetCompetitorsRequestDTO(currentCompetitors, stateSetupBeforeFinish.CurrentScheduleBalancing.NameId, stateSetupBeforeFinish.CurrentLeagueSetupBalancing.NameId, (FetchCompetitorsRequestSharedDataObject o) => { fetchCompetitorsRequestSharedDataObject = o; });
        DIContainerWeb.LogicLayer.FinishCurrentLeague((FinishLeagueSharedDataObject o) => { finishLeagueSharedDataObject = o; });

        while (finishLeagueSharedDataObject == null || fetchCompetitorsRequestSharedDataObject == null)
        {
            yield return null;
        }

        if (!DIContainerWeb.GetAndHandleServerErrors(fetchCompetitorsRequestSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching league competitors: " + fetchCompetitorsRequestSharedDataObject.ServerError);
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        if (!DIContainerWeb.GetAndHandleServerErrors(finishLeagueSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while finishing league \"" + DIContainer.Player.SocialEnvironment.LeagueEnvironment.Data.JoinedScheduleId + "\": " +
                finishLeagueSharedDataObject.ServerError);
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        // If the result screen is already current, it is closed and no new result is shown.
        if (uiRoot.CurrentState == "PvPLeagueResult")
        {
            uiRoot.RemoveUiState(false);
            
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        uiRoot.AddUiState("PvPLeagueResult");

        PvPLeagueResultUI pvpui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PvPLeagueResultUI>();

        pvpui.SetResults(stateSetupBeforeFinish, finishLeagueSharedDataObject, fetchCompetitorsRequestSharedDataObject);

        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    /// <summary>
    /// Switches the physics raycaster on the map camera; without a camera or raycaster nothing
    /// changes.
    /// </summary>
    public void EnableInput(bool enabled)
    {
        Camera cam = m_mapCamera.GetCamera();
        if (cam == null)
        {
            return;
        }
        UnityEngine.EventSystems.PhysicsRaycaster rayCaster = cam.GetComponent<UnityEngine.EventSystems.PhysicsRaycaster>();
        if (rayCaster == null)
        {
            return;
        }
        rayCaster.enabled = enabled;
    }

    /// <summary>
    /// Reports false when the camera or its raycaster is missing.
    /// </summary>
    public bool IsInputEnabled()
    {
        Camera cam = m_mapCamera.GetCamera();
        if (cam == null)
        {
            return false;
        }
        UnityEngine.EventSystems.PhysicsRaycaster rayCaster = cam.GetComponent<UnityEngine.EventSystems.PhysicsRaycaster>();
        if (rayCaster == null)
        {
            return false;
        }
        return rayCaster.enabled;
    }
    
    /// <summary>
    /// Returns the step of the first active campaign under the root that reports itself current, or
    /// null.
    /// </summary>
    public CampaignSteps GetCurrentCampaignStep()
    {
        Campaign[] campaigns = m_campaignRoot.GetComponentsInChildren<Campaign>();
        Campaign campaign = null;
        foreach (Campaign camp in campaigns)
        {
            if (!camp.IsCurrentCampaign())
            {
                continue;
            }
            campaign = camp;
            break;
        }
        
        if (campaign == null)
        {
            return null;
        }
        return campaign.GetCurrentCampaignStep();
    }

    /// <summary>
    /// Uses the current campaign's focus transform, falling back to its current step's transform;
    /// null when no campaign is current.
    /// </summary>
    public Transform GetCurrentCampaignFocus()
    {
        Campaign[] campaigns = m_campaignRoot.GetComponentsInChildren<Campaign>();
        Campaign campaign = null;
        foreach (Campaign camp in campaigns)
        {
            if (!camp.IsCurrentCampaign())
            {
                continue;
            }
            campaign = camp;
            break;
        }

        if (campaign == null)
        {
            return null;
        }

        Transform focus = campaign.GetFocus();
        if (focus == null)
        {
            CampaignSteps currentStep = campaign.GetCurrentCampaignStep();
            if (currentStep != null)
            {
                focus = currentStep.transform;
            }
        }

        return focus;
    }

    public void SetCameraToCurrentCampaignMarker()
    {
        if (m_mapCamera == null)
        {
            return;
        }

        CampaignSteps step = GetCurrentCampaignStep();
        if (step == null)
        {
            return;
        }

        m_mapCamera.SetCameraToPoint(step.transform.position);
        // The marker is shown at zoom 1.0, while SetCameraToCurrentCampaignFocus uses
        // m_campaignFocusZoom.
        m_mapCamera.SetZoom(1.0f);
    }
    public void SetCameraToCurrentCampaignFocus()
    {
        if (m_mapCamera == null)
        {
            return;
        }

        Transform focus = GetCurrentCampaignFocus();
        if (focus == null)
        {
            return;
        }

        m_mapCamera.SetCameraToPoint(focus.position);

        m_mapCamera.SetZoom(m_campaignFocusZoom);
    }

    public IEnumerator MoveToCurrentCampaignMarker()
    {
        CampaignSteps step = GetCurrentCampaignStep();
        if (step == null)
        {
            yield break;
        }

        yield return StartCoroutine(MoveAndZoomToTarget(step.transform, 1.0f, m_markerApproachMotionTween, m_markerApproachZoomCurve, m_markerApproachMotionDelay));
    }
    /// <summary>
    /// Zooms over m_markerApproachZoomDuration while the motion tween starts after the motionDelay
    /// fraction. The tween's duration is set to the remaining time and its speed to cover the
    /// remaining distance in that time. For duration 2 and delay 0.25, the tween starts after about
    /// 0.5 s with 1.5 s left; a distance of 30 gives speed 20.
    /// </summary>
    IEnumerator MoveAndZoomToTarget(Transform target, float zoomTarget, CHMotionTween motion, AnimationCurve zoom, float motionDelay)
    {
        m_mapCamera.SetForcedMoving(true);
        motion.transform.position = m_mapCamera.GetCameraCenterPositionOnMap();
        motion.m_EndTransform = target;
        // Reset clears the tween's state left over from an earlier approach.
        motion.Reset();
        
        float duration = m_markerApproachZoomDuration;
        float passedDuration = 0.0f;
        float zoomStartValue = m_mapCamera.GetZoom();
        bool tweenStarted = false;
        
        // Keeps going while the tween plays or zoom time remains, so the longer of the two decides
        // when the loop ends.
        while (motion.IsPlaying || passedDuration < duration)
        {
            m_mapCamera.SetCameraToPoint(motion.transform.position);
            // passedDuration counts up here, so the key rises from 0 to 1 over the duration.
            float key = Mathf.Clamp01((Mathf.Max(passedDuration, 0.0f) / duration));
            m_mapCamera.SetZoom(m_markerApproachZoomCurve.Evaluate(key) * 1.0f + (1.0f - m_markerApproachZoomCurve.Evaluate(key)) * zoomStartValue);
            yield return null;
            passedDuration += Time.unscaledDeltaTime * Time.timeScale;
            if (passedDuration >= (duration * motionDelay) && !tweenStarted)
            {
                tweenStarted = true;
                motion.m_DurationInSeconds = duration - passedDuration;
                motion.m_SpeedInUnitsSecond = Vector3.Distance(motion.transform.position, target.position) / motion.m_DurationInSeconds;
                motion.Play();
            }
        }

        // Snaps to the exact target position and zoom, covering any gap left by the last frame.
        motion.Stop();
        m_mapCamera.SetCameraToPoint(target.position);
        m_mapCamera.SetZoom(zoomTarget);
        m_mapCamera.SetForcedMoving(false);
    }

    internal void UpdateScoutsDelayed()
    {
        // Starts the spawn request after 2 s instead of updating scouts directly.
        Invoke("StartSpawnScoutTargetsOnServerCoroutine", 2.0f);
    }

    /// <summary>
    /// Builds a payment history entry for each special offer whose show requirements pass now. Each
    /// entry uses the 'after' timestamp requirement as its date (0 if there is none, the last one
    /// if there are several), a reference price of 0 and the third-party product id. It then
    /// reschedules itself 60 s later.
    /// </summary>
    void UpdatePaymentHistorySpecialOffers()
    {
        List<PaymentHistoryElementDataObject> paymentHistoryElementDataObjects = new List<PaymentHistoryElementDataObject>();
        List<OfferBalancingData> specialOffers = DIContainerLogic.ShopService.GetAllShopOffers("shop_specialoffers", true);
        foreach (OfferBalancingData offer in specialOffers)
        {
            if (!DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, offer.ShowRequirements))
            {
                continue;
            }

            long startDate = 0L;
            foreach (Requirement req in offer.ShowRequirements)
            {
                if (req.RequirementType == RequirementType.CheckTimestamp && req.NameId == "after")
                {
                    startDate = (long)req.Value;
                }
            }

            ThirdPartyBalancingData tpGmeData = DIContainerBalancing.ThirdPartyBalancingDataProvider.GetBalancingData(offer.NameId);
            paymentHistoryElementDataObjects.Add(new PaymentHistoryElementDataObject() { OfferProductID = offer.NameId ,HatchProductID = tpGmeData.PaymentProductId , ReferencePrice = 0.0f , Date = startDate });
        }
        DIContainer.Player.PaymentHistory.UpdatePaymentHistory(DIContainer.Player, paymentHistoryElementDataObjects, DIContainerBalancing.OfferBalancingDataProvider,
            DIContainer.TimingService, DIContainerLogic.RequirementService, null);
        this.Invoke("UpdatePaymentHistorySpecialOffers", 60.0f);
    }

    internal void ShowScoutChestRewardVideo(ScoutTargetHotspotMarker scoutTargetHotspotMarker)
    {
        // The marker is kept so ScoutVideoSuccessfulWatched can notify it after the ad.
        m_videoCallback = scoutTargetHotspotMarker;
        DIContainerHatch.HatchAdsManager.ShowAd("RewardVideo.Scoutchest");
    }

    public void ScoutVideoSuccessfulWatched()
    {
        m_videoCallback.VideoWatchedSuccessful();
        // Re-checks the chest state after a watched video.
        CheckVideoScoutChest();
    }

    /// <summary>
    /// The flag stays true only when the ad state exists with status 'Ready' and no scouted target
    /// holds 'hotspot_collectable_chest_video'. True with a blocked item count above 0 buys the
    /// unblocked offer; false with a count of 0 buys the blocked offer. Any other combination sends
    /// nothing.
    /// </summary>
    public void CheckVideoScoutChest()
    {
        bool allScoutsHaveVideoChest = true;
        AdEntity ad;
        if (DIContainerHatch.HatchAdsManager.TryGetAdState("RewardVideo.Scoutchest", out ad))
        {
            if (ad.status == "Ready")
            {
                foreach (ScoutTargetSharedGameData scout in DIContainer.Player.ScoutTargets)
                {
                    if (allScoutsHaveVideoChest == false)
                    {
                        // Avoid unnecessary calculations
                        break;
                    }

                    if (scout.Data.IsScouted)
                    {
                        foreach (ScoutTargetHotspotSharedDataObject scoutHotspot in scout.Data.ScoutTargetHotspots)
                        {
                            if (scoutHotspot.NameId == "hotspot_collectable_chest_video")
                            {
                                allScoutsHaveVideoChest = false;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                allScoutsHaveVideoChest = false;
            }
        }
        else
        {
            allScoutsHaveVideoChest = false;
        }

		int scoutChestBlockedItem = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_scout_chest_spawned", string.Empty);
        if (allScoutsHaveVideoChest)
        {
            if (scoutChestBlockedItem > 0)
            {
                DIContainerWeb.LogicLayer.BuyOfferFromShop("offer_scout_chest_video_reward_unblocked", OfferCallback);
            }
        }
        else if (scoutChestBlockedItem == 0)
        {
            DIContainerWeb.LogicLayer.BuyOfferFromShop("offer_scout_chest_video_reward_blocked", OfferCallback);
        }
    }

    /// <summary>
    /// A server error stops before anything is applied. Result errors are logged, and the result is
    /// then applied to the player.
    /// </summary>
    private void OfferCallback(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject result)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while buying offer from shop: " + result.ServerError);
            return;
        }
        if (result.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.None)
        {
            switch (result.Error)
            {
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.None:
                    break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.BalancingMissing:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, balancing missing");
                    break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotShowable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not showable");
                    break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotBuyable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not buyable");
                    break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.InvalidSlot:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, invalid slot");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }

    public void DisableAllClouds()
    {
        // Deactivates every cloud area regardless of the reveal items.
        for (int i = 0; i < m_cloudingAreas.Count; i++)
            m_cloudingAreas[i].SetActive(false);
    }

    /// <summary>
    /// Stops the background initialization and releases the base-state input lock that the
    /// coroutine would otherwise clear at its end.
    /// </summary>
    public void StopNonBlockingInit()
    {
        if (m_NonblockingInitCoroutine != null)
        {
		    StopCoroutine(m_NonblockingInitCoroutine);
            m_uiRoot.IsInputLockedInBaseState = false;
        }
    }
}
