/*
 * Plays the whole map scouting sequence for one scout target marker: the camera flies to the
 * target, a server request spawns hotspots, the revealed hotspots and loot drops are animated, and
 * dialogs and tutorials follow. ExecuteScoutSequenceCoroutine runs four phases in order (start,
 * marker progress, reveal, finishing), each awaited as a nested coroutine. The progress phase
 * hands the server result, the sorted hotspot list and a status back through a callback, and the
 * main coroutine keeps them in local variables. m_autoCollectAssets is filled during the reveal
 * phase and drained in the finishing phase. Player input is switched off and on through the
 * ContentLoader loading chain around the steps that must not be interrupted.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Serialized timings below are in seconds and drive the waits between phases, hotspot spawns and
/// loot drops.
/// </summary>
public class ScoutingSequenceController : MonoBehaviour
{
    [SerializeField]
    Transform m_targetTransform;

    /// <summary>
    /// Overwritten in Start with this GameObject's own Animator, so the inspector value only
    /// matters before Start runs.
    /// </summary>
    [SerializeField]
    Animator m_animator;

    [SerializeField]
    public MapCameraController m_cameraController;

    [SerializeField]
    AnimationCurve m_zoomInAnimationCurve;

    [SerializeField]
    GameObject m_scoutTargetOpenedEffectPrefab;

    [SerializeField]
    CHMotionTween m_cameraFollowMotionTween;

    /// <summary>
    /// Zoom target used while the camera travels to the marker; m_finalZoomFactor is the zoom
    /// reached during the progress phase.
    /// </summary>
    [SerializeField]
    float m_zoomBeforeOpenScoutMarkerProgressSequence = .3f;

    [SerializeField]
    float m_finalZoomFactor = 1;

    [SerializeField]
    float m_timeForCameraMovementTowardsPositionToScout = 0.5f;

    [SerializeField]
    float m_timeForScoutMarkerProgressing = 2f;

    [SerializeField]
    float m_timeFromStartProgressToEnd = 3f;

    [SerializeField]
    float m_timeFromStartResolveToSpawnHotspots = 0.15f;

    /// <summary>
    /// Has no default, so it is 0 unless set; it is the Invoke delay for EndScoutFlight once the
    /// server result has arrived.
    /// </summary>
    [SerializeField]
    float m_timeFromStartResolveTillEndOfScoutFlight;

    /// <summary>
    /// Indexed by rarity minus one in GetTimeToWaitForHotspotRarity; a rarity with no entry waits 1
    /// second.
    /// </summary>
    [SerializeField]
    List<float> m_spawnTimesForRarity = new List<float>();

    [SerializeField]
    float m_waitTimeBetweenRarities = 0.25f;

    [SerializeField]
    float m_waitTimeTillAutoCollectLoot = 0.15f;

    [SerializeField]
    float m_waitTimeBetweenItemDrops = 0.05f;

    [SerializeField]
    float m_waitTimeBetweenItemDropTypes = 0.1f;

    /// <summary>
    /// Prefixes matched with StartsWith against lowercased item name ids, so an entry such as the
    /// evolution currency one matches every id that begins with it. The list order is also the
    /// order in which loot groups are dropped.
    /// </summary>
    [SerializeField]
    List<string> m_itemDropSortingOrder = new List<string>()
    {
        "item_currency_soft",
        "item_currency_evolution_",
        "item_currency_hard"
    };

    /// <summary>
    /// Upper bound of the scout type search in GetNextScoutID.
    /// </summary>
    [SerializeField]
    int m_scoutMaximum = 4;

    /// <summary>
    /// Item visuals created by CreateVisualSingleLootItem during the reveal phase;
    /// ExecuteFinishingPhase starts their collection and then empties the list.
    /// </summary>
    List<PELVAVIO.Client.Loot.BaseItemAsset> m_autoCollectAssets = new List<PELVAVIO.Client.Loot.BaseItemAsset>();

    [SerializeField]
    Animator m_flightAnimator;

    /// <summary>
    /// Lowercases the sort prefixes once, because GetSortedVisualLoot compares them against
    /// lowercased name ids and an uppercase prefix would never match.
    /// </summary>
    void Start()
    {
        m_animator = GetComponent<Animator>();

        for (int i = 0; i < m_itemDropSortingOrder.Count; i++)
        {
            m_itemDropSortingOrder[i] = m_itemDropSortingOrder[i].ToLower();
        }
    }

    /// <summary>
    /// The target sits 10 units ahead of the given position along forward, projected onto the map
    /// tube by the camera controller. The camera follow tween in ExecuteStartScoutPhase ends at
    /// this transform.
    /// </summary>
    public void SetTargetPosition(Vector3 targetPosition, Vector3 forward)
    {
        m_targetTransform.position = m_cameraController.ReflectWorldPositionOnTube(targetPosition + forward * 10f);
    }

    /// <summary>
    /// Analytics errors are caught and logged so that a failing tracking call cannot stop the
    /// sequence coroutine from starting.
    /// </summary>
    public void ExecuteScoutSequence(bool withPreview, ScoutTargetMarker marker)
    {
        try
        {
            DIContainer.GetAnalyticsHelper().TrackScoutUsedAnalytics(DIContainer.Player, marker.Model.BalancingData.MissionType.ToString(), marker.Model.Data.UniqueId.ToString(), marker.Model.Data.ZoneIndex.ToString());
        }
        catch (Exception)
        {
            Debug.LogError("Exception while trying to log analytics");
        }

        StartCoroutine(ExecuteScoutSequenceCoroutine(withPreview, marker));
    }

    /// <summary>
    /// Main sequence; each phase is awaited, so the phases never overlap.
    /// </summary>
    public IEnumerator ExecuteScoutSequenceCoroutine(bool withPreview, ScoutTargetMarker marker)
    {
        MapUI mapUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();
        // Camera is locked into forced movement for the whole sequence and released only after all
        // four phases have finished.
        m_cameraController.SetForcedMoving(true);

        if (mapUI != null)
        {
            mapUI.SetScouting(true, marker);
        }

        ContentLoader loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        if (loader != null)
        {
            // Blocks input while the camera flies and the server request runs.
            loader.m_LoadingChain.EnableInputInstantly(false);
        }

        SetScoutAsset();

        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject spawnScoutTargetHotspotsResult = null;
        List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData> newHotspotSharedGameDatas = new List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData>();
        // Filled only by the progress phase callback below; the lambda writes into these locals
        // because a coroutine cannot return values.
        ScoutingServerRequestResult resultState = ScoutingServerRequestResult.Running;

        yield return StartCoroutine(ExecuteStartScoutPhase(marker));
        yield return StartCoroutine(ExecuteScoutingMarkerProgressPhase(withPreview, marker, (serverResult, newHotspots, state) => {
            spawnScoutTargetHotspotsResult = serverResult;
            newHotspotSharedGameDatas = newHotspots;
            resultState = state;
        }));

        // Hotspot markers are created only after the progress phase has reported success. They are
        // matched to the sorted hotspot data by unique id in the reveal phase.
        List<ScoutTargetHotspotMarker> newHotspotMarkers = marker.GenerateScoutTargetHotspots(marker.Model.ScoutTargetHotspots);
        yield return StartCoroutine(ExecuteRevealHotspotsPhase(marker, newHotspotSharedGameDatas, newHotspotMarkers));
        yield return StartCoroutine(ExecuteFinishingPhase(marker, newHotspotMarkers, spawnScoutTargetHotspotsResult));

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().UpdateCameraToCurrentState();

        // MapUI is looked up again because the registry may hold a different instance after the
        // phases have run.
        mapUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();
        if (loader != null)
        {
            loader.m_LoadingChain.EnableInputInstantly(true);
        }

        if (mapUI != null)
        {
            mapUI.SetScouting(false, marker);
        }

        m_cameraController.SetForcedMoving(false);

        // Registers the SpawnHotspot dialog of every new hotspot first, so the loop below can show
        // them one at a time.
        foreach (ScoutTargetHotspotMarker newHotspot in newHotspotMarkers)
        {
            string spawnHotspotDialog = string.Empty;
            if (newHotspot.Model.BalancingData.DialogTriggers.TryGetValue(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot, out spawnHotspotDialog))
            {
                DIContainer.Player.RegisterDialog(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot, spawnHotspotDialog);
            }
        }

        string spawnableDialog = DIContainer.Player.SpawnNextDialog(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot);
        // Shows dialogs until SpawnNextDialog returns null or empty, awaiting each one before
        // asking for the next.
        while (!string.IsNullOrEmpty(spawnableDialog))
        {
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog, false, false));
            spawnableDialog = DIContainer.Player.SpawnNextDialog(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot);
        }

        // Input is blocked again only for the tutorial guide, then re-enabled once it is done.
        if (loader != null)
        {
            loader.m_LoadingChain.EnableInputInstantly(false);
        }

        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("SpawnHotspots", string.Empty));

        if (loader != null)
        {
            loader.m_LoadingChain.EnableInputInstantly(true);
        }

        marker.SetReadyToDestroy();

        // String based Invoke, so renaming RefreshScoutMarkerDisplay would silently stop this
        // delayed refresh.
        Invoke("RefreshScoutMarkerDisplay", 0.5f);
    }

    public void RefreshScoutMarkerDisplay()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<AvailableScoutsDisplay>().UpdateScoutDisplay();
    }

    /// <summary>
    /// Start sound, flight animation and camera travel all begin together. The loop sound stops
    /// when the travel time is over.
    /// </summary>
    public IEnumerator ExecuteStartScoutPhase(ScoutTargetMarker marker)
    {
        SetTargetPosition(marker.GetWorldPos(), marker.GetWorldForward());

        DIContainer.GetAudioManager().PlayFromAsset("Island_Scout_Start", 0f);
        int audioId = DIContainer.GetAudioManager().PlayFromAsset("Island_Scout_Loop", 0f);

        if (m_animator != null)
        {
            m_animator.SetTrigger("Start");
        }

        // The tween starts at the current camera centre, because the tween's own transform is
        // placed there, and ends at m_targetTransform. The camera follows the tween transform.
        m_cameraFollowMotionTween.m_StartTransform = null;
        m_cameraFollowMotionTween.m_Timing = CHMotionTween.TimingTypes.Duration;
        m_cameraFollowMotionTween.m_DurationInSeconds = m_timeForCameraMovementTowardsPositionToScout;
        m_cameraFollowMotionTween.transform.position = m_cameraController.GetCameraCenterPositionOnMap();
        m_cameraFollowMotionTween.m_EndTransform = m_targetTransform;
        m_cameraFollowMotionTween.Play();
        m_cameraController.StartCameraFollow(m_cameraFollowMotionTween.transform, m_cameraFollowMotionTween);

        // Zoom runs in parallel and is not awaited; the wait loop below uses the same duration, so
        // zoom and travel end together.
        StartCoroutine(m_cameraController.SetZoomOverTime(m_zoomBeforeOpenScoutMarkerProgressSequence, m_timeForCameraMovementTowardsPositionToScout, m_zoomInAnimationCurve, true));

        // Waits frame by frame using Time.deltaTime. For example a 0.5 second travel at 60 frames
        // per second takes about 30 frames.
        float timeLeft = m_timeForCameraMovementTowardsPositionToScout;
        while (timeLeft > 0)
        {
            yield return null;
            timeLeft -= Time.deltaTime;
        }

        DIContainer.GetAudioManager().StopLoopById(audioId, 0f);

        yield break;
    }

    /// <summary>
    /// Sends the spawn hotspots request and reports back through callback. If a request is already
    /// running it exits at once without invoking the callback, so the caller's status stays
    /// Running.
    /// </summary>
    IEnumerator EvaluateScoutTargetMarkerClickedOnServer(ScoutTargetMarker marker, Action<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject, List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData>, ScoutingServerRequestResult> callback)
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }

        ContentLoader loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        if (loader != null)
        {
            // Input is only disabled here; it is re-enabled later by the main sequence coroutine.
            loader.m_LoadingChain.EnableInputInstantly(false);
        }

        // Waits for any pending tutorial finish before the request flag is set and the request is
        // sent.
        yield return new WaitWhile(() => DIContainer.TutorialMgr.IsFinishPending);

        // Shared flag marking a running server request; it is cleared on both the failure and the
        // success path before the callback runs.
        DIContainerWeb.IsRequestRunningOnServer = true;

        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject result = null;
        DIContainerWeb.LogicLayer.SpawnScoutTargetHotspots(marker.Model, (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject o) => result = o);
        // The logic layer answers through its callback, so the result is polled once per frame
        // until it arrives.
        while (result == null)
        {
            yield return null;
        }

        bool succes = DIContainerWeb.GetAndHandleServerErrors(result.ServerError);
        // Either a general server error or a request specific error counts as failure. In that
        // case an empty hotspot list is reported and nothing is applied to the player.
        if (!succes || result.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError.None)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            callback.Invoke(result, new List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData>(), ScoutingServerRequestResult.Failure);
            yield break;
        }

        List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData> extractedCurrencyLoot = new List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>();
        // Walks backwards so that RemoveAt does not shift the items still to be visited. Soft and
        // hard currency items are taken out of the basic item changes before ApplyChangesOnPlayer
        // runs, so that call does not see them.
        for (int i = result.InventoryChanges.BasicItems.Count - 1; i >= 0; i--)
        {
            PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject basicItem = result.InventoryChanges.BasicItems[i];
            PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData basicItemGameData = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(basicItem);

            if (!basicItemGameData.ItemBalancing.NameId.Equals("item_currency_soft")
                && !basicItemGameData.ItemBalancing.NameId.Equals("item_currency_hard"))
            {
                continue;
            }

            extractedCurrencyLoot.Add(basicItemGameData);
            result.InventoryChanges.BasicItems.RemoveAt(i);
        }

        // Applies the server changes to the local player and returns the newly spawned hotspot
        // data used by the reveal phase.
        List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData> newHotspotSharedGameDatas = result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerBalancing.ScoutTargetBalancingDataProvider, DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

        // Marks the target as scouted locally once the changes have been applied.
        marker.Model.Data.IsScouted = true;

        DIContainerWeb.IsRequestRunningOnServer = false;
        callback.Invoke(result, newHotspotSharedGameDatas, ScoutingServerRequestResult.Success);
    }

    /// <summary>
    /// Status passed from the server request through the progress phase to the main coroutine.
    /// </summary>
    enum ScoutingServerRequestResult
    {
        Running,
        Success,
        Failure,
    }

    /// <summary>
    /// Starts the final zoom and the server request, plays the marker's Scouting animation for at
    /// least m_timeForScoutMarkerProgressing, and then waits for a successful server result.
    /// </summary>
    IEnumerator ExecuteScoutingMarkerProgressPhase(bool useSpecialAnimationPhase, ScoutTargetMarker marker, Action<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject, List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData>, ScoutingServerRequestResult> callback)
    {
        Animator scoutTargetMarkerAnimator = marker.GetComponent<Animator>();

        StartCoroutine(m_cameraController.SetZoomOverTime(m_finalZoomFactor, m_timeFromStartProgressToEnd, m_zoomInAnimationCurve, true));

        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject spawnScoutTargetHotspotsResult = null;
        List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData> newHotspotSharedGameDatas = new List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData>();
        ScoutingServerRequestResult resultState = ScoutingServerRequestResult.Running;

        ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        // The status function reports Failed for both Running and Failure, and only Succesfull
        // once the request callback has set Success. The warning popup texts are passed to the
        // loading chain.
        StartCoroutine(
            contentLoader.m_LoadingChain.DoCoroutineUntilSuccesfullElseShowError(
                () => resultState == ScoutingServerRequestResult.Success ? CriticalCoroutineRunningState.Succesfull : CriticalCoroutineRunningState.Failed,
                () => EvaluateScoutTargetMarkerClickedOnServer(marker, 
                    (o, list, arg3) => { spawnScoutTargetHotspotsResult = o; newHotspotSharedGameDatas = list; resultState = arg3; }),
                () => contentLoader.m_LoadingChain.ShowWarningPopupTillClicked(DIContainer.GetLocaService().Tr("scouting_request_failed_header"), DIContainer.GetLocaService().Tr("scouting_request_failed_desc"), DIContainer.GetLocaService().Tr("scouting_request_failed_button"))));
        scoutTargetMarkerAnimator.SetTrigger("Scouting");

        // Minimum animation time, counted before the server result is checked, so a fast response
        // still shows the full progress animation.
        float timeToWait = m_timeForScoutMarkerProgressing;
        while (timeToWait > 0)
        {
            timeToWait -= Time.deltaTime;
            yield return null;
        }

        // No timeout: the phase stays here until the request has reported Success.
        yield return new WaitUntil(() => resultState == ScoutingServerRequestResult.Success);

        GameObject spawnEffect = (GameObject)Instantiate(m_scoutTargetOpenedEffectPrefab);
        ScoutTargetSpawnPositionController spawnPositionController = marker.GetSpawnPositionController();
        if (spawnPositionController != null)
        {
            // The opened effect is attached to the marker's spawn position when there is one;
            // otherwise it stays unparented at the prefab's position.
            spawnEffect.transform.SetParent(spawnPositionController.transform, false);
        }

        scoutTargetMarkerAnimator.SetTrigger("ScoutingResult");

        // Ends the flight animation after a configured delay without blocking this coroutine.
        Invoke("EndScoutFlight", m_timeFromStartResolveTillEndOfScoutFlight);

        // Waits one frame and then the configured delay before the hotspots are passed on.
        yield return null;
        yield return new WaitForSeconds(m_timeFromStartResolveToSpawnHotspots);
        // Sorts ascending by rarity, so lower rarities are revealed first.
        if (newHotspotSharedGameDatas != null)
            newHotspotSharedGameDatas.Sort((a, b) => a.BalancingData.Rarity.CompareTo(b.BalancingData.Rarity));

        callback.Invoke(spawnScoutTargetHotspotsResult, newHotspotSharedGameDatas, resultState);
    }

    void EndScoutFlight()
    {
        if (m_animator != null)
        {
            m_animator.SetTrigger("End");
        }
    }

    /// <summary>
    /// Splits the hotspots into auto collect ones, rarity 0 or 1, and higher rarities. Each non
    /// auto collect group is revealed one hotspot at a time, and the auto collect loot drops last.
    /// </summary>
    public IEnumerator ExecuteRevealHotspotsPhase(ScoutTargetMarker marker, List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData> allHotspotDatas, List<ScoutTargetHotspotMarker> newHotspots)
    {
        // Stays 0 and is used as the loot position index for every drop of this sequence.
        int lootCollectionIndex = 0;

        List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData> autoCollectHotspots = new List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData>();
        List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData> firstRarity = new List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData>();
        List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData> secondRarity = new List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData>();

        foreach (PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData hotspotData in allHotspotDatas)
        {
            if (hotspotData.BalancingData.MissionType == PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.AutoCollect)
            {
                autoCollectHotspots.Add(hotspotData);
            }
            else if (hotspotData.BalancingData.Rarity <= 1) // cover 0 and 1 because legacy
            {
                firstRarity.Add(hotspotData);
            }
            else
            {
                secondRarity.Add(hotspotData);
            }
        }

        foreach (PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData newHotspot in firstRarity)
        {
            yield return StartCoroutine(SpawnNonAutoCollectHotspots(marker, newHotspots, newHotspot));
        }

        // The pause between rarity groups happens only when both groups have hotspots.
        if (secondRarity.Count > 0 && firstRarity.Count > 0)
        {
            yield return new WaitForSeconds(m_waitTimeBetweenRarities);
        }

        foreach (PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData newHotspot in secondRarity)
        {
            yield return StartCoroutine(SpawnNonAutoCollectHotspots(marker, newHotspots, newHotspot));
        }

        yield return new WaitForSeconds(m_waitTimeTillAutoCollectLoot);

        yield return StartCoroutine(SpawnAutoCollectLoot(marker, autoCollectHotspots, lootCollectionIndex));

        yield break;
    }

    /// <summary>
    /// Gathers the loot of all auto collect hotspots into groups keyed by sort prefix, orders the
    /// groups by m_itemDropSortingOrder with the unmatched group last, and drops them.
    /// </summary>
    IEnumerator SpawnAutoCollectLoot(ScoutTargetMarker marker, List<PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData> autoCollectHotspots, int lootCollectionIndex)
    {
        Dictionary<string, List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>> keyedSortedItems = new Dictionary<string, List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>>();
        foreach (PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData newHotspot in autoCollectHotspots)
        {
            List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData> lootItems = DIContainerLogic.LootService.GetItemsFromLoot(newHotspot.Data.DroppedLoot, false);
            GetSortedVisualLoot(lootItems, ref keyedSortedItems);
        }

        List<List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>> sortedItems = new List<List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>>();
        foreach (string key in m_itemDropSortingOrder)
        {
            if (!keyedSortedItems.ContainsKey(key))
            {
                continue;
            }

            sortedItems.Add(keyedSortedItems[key]);
        }

        // The empty key holds items that matched no prefix; it is added after all prefixed groups
        // so those drop last.
        if (keyedSortedItems.ContainsKey(string.Empty))
        {
            sortedItems.Add(keyedSortedItems[string.Empty]);
        }

        if (marker != null)
        {
            // Rarity is passed as 1 for all auto collect loot.
            yield return StartCoroutine(CreateVisualLoot(marker, sortedItems, 1, lootCollectionIndex));
        }
    }

    /// <summary>
    /// Finds the marker whose model has the same unique id as the hotspot data, tweens it from the
    /// spawn position to its slot and plays its show animation. The rarity based wait happens even
    /// when no marker matches.
    /// </summary>
    IEnumerator SpawnNonAutoCollectHotspots(ScoutTargetMarker marker, List<ScoutTargetHotspotMarker> newHotspots, PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetHotspotSharedGameData newHotspot)
    {
        float timeToWait = GetTimeToWaitForHotspotRarity(newHotspot.BalancingData.Rarity);

        ScoutTargetHotspotMarker hotspotMarker = null;
        foreach (ScoutTargetHotspotMarker hotspot in newHotspots)
        {
            if (hotspot.Model.Data.UniqueId != newHotspot.Data.UniqueId)
            {
                continue;
            }

            hotspotMarker = hotspot;
            break;
        }

        if (hotspotMarker != null)
        {
            hotspotMarker.SetRarity(hotspotMarker.Model.BalancingData);

            // start spawn animation
            CHMotionTween hotspotMotionTween = hotspotMarker.GetComponent<CHMotionTween>();
            if (marker != null)
            {
                ScoutTargetSpawnPositionController scoutTargetSpawnPosition = marker.GetSpawnPositionController();
                if (hotspotMotionTween != null && scoutTargetSpawnPosition != null)
                {
                    hotspotMotionTween.m_StartTransform = scoutTargetSpawnPosition.transform;
                    // Slot indices are 1-based: slot 1 uses m_HotspotPositions[0].
                    hotspotMotionTween.m_EndTransform = scoutTargetSpawnPosition.m_HotspotPositions[hotspotMarker.Model.Data.HotspotSlotIndex - 1];
                    hotspotMotionTween.Play();
                }
            }

            hotspotMarker.PlayShow();
        }

        yield return new WaitForSeconds(timeToWait);
    }

    /// <summary>
    /// Drops every item of every group with m_waitTimeBetweenItemDrops between drops and
    /// m_waitTimeBetweenItemDropTypes after each group. Each single drop coroutine is started
    /// without being awaited.
    /// </summary>
    IEnumerator CreateVisualLoot(ScoutTargetMarker marker, List<List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>> loot, int rarity, int index)
    {
        foreach (List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData> items in loot)
        {
            foreach (PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData item in items)
            {
                // Container items produce drops only for coin stacks and item stacks; other
                // container types drop nothing.
                if (item.ItemBalancing.ItemType == PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container)
                {
                    if (item is PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.ContainerItemSharedGameData containerItem)
                    {
                        if (containerItem.BalancingData.ContainerType == PELVAVIO.Shared.vLatest.Generic.ContainerType.CoinStack ||
                            containerItem.BalancingData.ContainerType == PELVAVIO.Shared.vLatest.Generic.ContainerType.ItemStack)
                        {
                            foreach (PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData containedItem in containerItem.Content)
                            {
                                // When the contained value is smaller than the stack amount, the
                                // loop makes one drop per unit, each of 1, so a value of 3 gives
                                // drops of 1, 1 and 1.
                                if (containedItem.ItemValue < containerItem.BalancingData.StackAmount)
                                {
                                    for (int i = 0; i < containedItem.ItemValue; i++)
                                    {
                                        int addedValue = Mathf.Min(containedItem.ItemValue - i, 1);
                                        StartCoroutine(CreateVisualSingleLootItem(marker, containedItem, rarity, addedValue, index));

                                        yield return new WaitForSeconds(m_waitTimeBetweenItemDrops);
                                    }
                                }
                                else
                                {
                                    // Splits the value over StackAmount drops, and the last drop
                                    // gets the remainder. For a value of 10 with StackAmount 4: 10
                                    // / 4 gives 2, the remainder is 10 - 8 = 2, and the drops are
                                    // 2, 2, 2 and 4.
                                    int amountPerDrop = Mathf.FloorToInt(containedItem.ItemValue / containerItem.BalancingData.StackAmount);
                                    int fraction = containedItem.ItemValue - (amountPerDrop * containerItem.BalancingData.StackAmount);
                                    for (int i = 0; i < containerItem.BalancingData.StackAmount; i++)
                                    {
                                        int dropAmount = amountPerDrop + (i == containerItem.BalancingData.StackAmount - 1 ? fraction : 0);

                                        StartCoroutine(CreateVisualSingleLootItem(marker, containedItem, rarity, dropAmount, index));

                                        yield return new WaitForSeconds(m_waitTimeBetweenItemDrops);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Splits a plain item into about four drops of a quarter each. For a value of
                    // 17: stepCount 4, drops 4, 4, 4, 4 and 1. For a value of 3: stepCount 1,
                    // three drops of 1. A value of 0 gives no drops.
                    int stepCount = Mathf.Max(1, item.ItemValue / 4);

                    for (int i = 0; i * stepCount < item.ItemValue; i++)
                    {
                        int addedValue = Mathf.Min(item.ItemValue - (i * stepCount), stepCount);
                        StartCoroutine(CreateVisualSingleLootItem(marker, item, rarity, addedValue, index));

                        yield return new WaitForSeconds(m_waitTimeBetweenItemDrops);
                    }
                }
            }

            yield return new WaitForSeconds(m_waitTimeBetweenItemDropTypes);
        }
    }

    /// <summary>
    /// Puts each item into the bucket of the first prefix that matches either its own name id or,
    /// for coin and item stack containers, the name id of any contained item. Items matching no
    /// prefix go into the empty string bucket.
    /// </summary>
    void GetSortedVisualLoot(List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData> items, ref Dictionary<string, List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>> keyedSortedItems)
    {
        if (keyedSortedItems == null)
        {
            keyedSortedItems = new Dictionary<string, List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>>();
        }

        foreach (PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData item in items)
        {
            bool isAddedToSortedList = false;
            foreach (string priorityString in m_itemDropSortingOrder)
            {
                // A name that does not match only falls through to the container check; any other
                // item tries the next prefix.
                if (!item.ItemBalancing.NameId.ToLower().StartsWith(priorityString))
                {
                    if (item.ItemBalancing.ItemType != PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container)
                    {
                        continue;
                    }

                    if (!(item is PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.ContainerItemSharedGameData containerItem))
                    {
                        continue;
                    }

                    if (containerItem.BalancingData.ContainerType != PELVAVIO.Shared.vLatest.Generic.ContainerType.CoinStack
                        && containerItem.BalancingData.ContainerType != PELVAVIO.Shared.vLatest.Generic.ContainerType.ItemStack)
                    {
                        continue;
                    }

                    bool isPriorityInContent = false;
                    foreach (PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData containedItem in containerItem.Content)
                    {
                        if (!containedItem.ItemBalancing.NameId.ToLower().StartsWith(priorityString))
                        {
                            continue;
                        }

                        isPriorityInContent = true;
                        break;
                    }

                    if (!isPriorityInContent)
                    {
                        continue;
                    }
                }

                // Reached either by a direct name match or by a stack container whose content
                // matched this prefix.
                if (!keyedSortedItems.ContainsKey(priorityString))
                {
                    keyedSortedItems.Add(priorityString, new List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>());
                }

                keyedSortedItems[priorityString].Add(item);
                isAddedToSortedList = true;
                break;
            }

            if (isAddedToSortedList)
            {
                continue;
            }

            if (!keyedSortedItems.ContainsKey(string.Empty))
            {
                keyedSortedItems.Add(string.Empty, new List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>());
            }

            keyedSortedItems[string.Empty].Add(item);
        }
    }

    /// <summary>
    /// Loads a map visual for one drop of the given amount and places it at the loot position with
    /// the given index. Gravity is turned off and IslandLootGravity then applies its force.
    /// </summary>
    IEnumerator CreateVisualSingleLootItem(ScoutTargetMarker marker, PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData item, int rarity, int amount, int index)
    {
        // create item visual
        PELVAVIO.Client.Loot.BaseItemAsset itemAsset = null;

        if (item.ItemBalancing.ItemType == PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None)
        {
            itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(item.ItemData.Level, item.ItemBalancing.NameId, amount, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue), PELVAVIO.Client.Loot.ItemVisualizationType.Map);
        }
        else
        {
            itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(item.ItemData.Level, item.ItemBalancing.NameId, amount, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue), PELVAVIO.Client.Loot.ItemVisualizationType.Map);
        }

        // The asset is added before the null check below, so the list can hold null entries;
        // ExecuteFinishingPhase skips those.
        m_autoCollectAssets.Add(itemAsset);

        ScoutTargetSpawnPositionController spawnPositionController = marker.GetSpawnPositionController();

        if (!itemAsset)
        {
            yield break;
        }

        if (spawnPositionController)
        {
            // If index is out of range the asset keeps its parent, but its local position is still
            // reset to zero.
            if (spawnPositionController.m_LootPostions.Count > index)
            {
                Transform lootPosition = spawnPositionController.m_LootPostions[index];
                itemAsset.transform.SetParent(lootPosition, false);
            }

            itemAsset.transform.localPosition = Vector3.zero;
        }

        itemAsset.transform.localEulerAngles = Vector3.zero;
        Rigidbody body = itemAsset.GetComponent<Rigidbody>();

        body.useGravity = false;

        IslandLootGravity forceScript = itemAsset.GetComponent<IslandLootGravity>();
        forceScript.ApplyForce();
    }

    public void SetCameraToPosition(Vector3 position, float rotationOffset)
    {
        m_cameraController.SetCameraToPoint(position);
    }

    /// <summary>
    /// Maps rarity to a wait time. With m_spawnTimesForRarity [0.5, 0.8]: rarity 1 gives 0.5,
    /// rarity 2 gives 0.8, and rarity 0 or 3 gives 1.0.
    /// </summary>
    float GetTimeToWaitForHotspotRarity(int rarity)
    {
        return rarity >= 1 && m_spawnTimesForRarity.Count > (rarity - 1) ? m_spawnTimesForRarity[rarity - 1] : 1.0f;
    }

    /// <summary>
    /// Applies the delayed server changes and shows every other scout target marker that has not
    /// been scouted yet. Then it starts collection on all loot visuals made during the reveal
    /// phase.
    /// </summary>
    public IEnumerator ExecuteFinishingPhase(ScoutTargetMarker marker, List<ScoutTargetHotspotMarker> newHotspots, PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject spawnScoutTargetHotspotsResult)
    {
        spawnScoutTargetHotspotsResult.ApplyDelayedChanges(DIContainer.Player, DIContainerBalancing.ScoutTargetBalancingDataProvider, DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        ScoutTargetMarker[] scoutTargetMarkers = FindObjectsOfType<ScoutTargetMarker>();

        foreach (ScoutTargetMarker scoutTargetMarker in scoutTargetMarkers)
        {
            if (scoutTargetMarker == marker)
            {
                continue;
            }

            scoutTargetMarker.PlayShowIfNotScouted();
        }

        // start animation check for manual or auto-collect
        foreach (PELVAVIO.Client.Loot.BaseItemAsset autoCollectAsset in m_autoCollectAssets)
        {
            if (autoCollectAsset != null)
            {
                // Each asset runs its own collection coroutine, so the collection lives on after
                // this controller's coroutine ends.
                autoCollectAsset.StartCoroutine(autoCollectAsset.ResolveCollectionDelayedManagedByItem());
            }
        }

        // Hands the loot visuals to the marker, then empties m_autoCollectAssets.
        marker.SetGeneratedLoot(m_autoCollectAssets);
        m_autoCollectAssets.Clear();

        yield break;
    }

    /// <summary>
    /// Instantiates the send scout popup from the map asset provider, plays its Show trigger,
    /// parents it under root and sets its localized label. It returns early if the prefab or its
    /// Animator is missing.
    /// </summary>
    public void SpawnStartScoutingTextPopup(GameObject root)
    {
        GameObject effectPrefab = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("ScoutTargetHotspot_SendScout")) as GameObject;

        if (effectPrefab == null)
        {
            return;
        }

        Animator animator = effectPrefab.GetComponent<Animator>();

        if (!animator)
        {
            return;
        }

        animator.SetTrigger("Show");

        effectPrefab.transform.SetParent(root.transform, false);
        TMPro.TextMeshProUGUI text2 = effectPrefab.GetComponentInChildren<TMPro.TextMeshProUGUI>();
        text2.text = DIContainer.GetLocaService().Tr("map_scouting_sequencestart_label");
    }

    /// <summary>
    /// As above, but also passes rarity to the animator. The localization key uses two digits, so
    /// rarity 3 reads map_hotspot_rarity_03_label.
    /// </summary>
    public void SpawnRarityTextPopup(GameObject root, int rarity)
    {
        GameObject effectPrefab = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("ScoutTargetHotspot_SpawnText")) as GameObject;

        if (effectPrefab == null)
        {
            return;
        }

        Animator animator = effectPrefab.GetComponent<Animator>();

        if (!animator)
        {
            return;
        }

        animator.SetTrigger("Show");
        animator.SetInteger("Rarity", rarity);

        effectPrefab.transform.SetParent(root.transform, false);
        TMPro.TextMeshProUGUI text2 = effectPrefab.GetComponentInChildren<TMPro.TextMeshProUGUI>();
        text2.text = DIContainer.GetLocaService().Tr("map_hotspot_rarity_" + rarity.ToString("00") + "_label");
    }    


    /// <summary>
    /// Chooses which scout model the flight animation shows; the result of GetNextScoutID is used
    /// as the ScoutType animator value.
    /// </summary>
    void SetScoutAsset()
    {
        if (m_flightAnimator == null)
        {
            return;
        }

        m_flightAnimator.SetInteger("ScoutType", GetNextScoutID());
    }

    /// <summary>
    /// Searches from the lowest index for the first i that is unlocked (i &lt;= scoutsUnlocked) and
    /// for which m_scoutMaximum - i is at most the scouts owned. Index 0 is tried only with the
    /// clan scout perk and maps to 4. For example, with a maximum of 4, no perk, 3 unlocked and 2
    /// owned: i = 1 fails because 3 &gt; 2, and i = 2 passes because 2 &lt;= 2, so 2 is returned.
    /// </summary>
    int GetNextScoutID()
    {
        int scoutsUnlocked = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_scouts", string.Empty);
        int amountScout = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_scout", string.Empty);

        float timerTemp = 0.0f;
        bool perkActive = DIContainer.Player.SocialEnvironment.CurrentClan != null && DIContainer.Player.SocialEnvironment.CurrentClan.IsPerkActive("timer_clan_perk_scout_bonus", out timerTemp, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainerLogic.InventoryService);

        int i = perkActive ? 0 : 1;

        for (; i < m_scoutMaximum; i++)
        {
            if(i <= scoutsUnlocked)
            {
                if (m_scoutMaximum - i <= amountScout)
                {
                    return i == 0 ? 4 : i;
                }
            }
        }

        // Fallback when no index qualifies.
        return 1;
    }
}
