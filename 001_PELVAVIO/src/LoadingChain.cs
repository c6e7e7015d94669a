/*
 * Runs startup and scene-transition work as a queue of coroutine groups. The AddSynchronous and
 * AddParallel builders fill m_chainedRequests, and Execute then runs one group at a time: it
 * starts every coroutine in a group together and waits until all of them finish before moving on.
 * Abort sets a flag that stops the current group and skips the rest of the queue, then runs a
 * callback. Steps that must succeed go through DoCoroutineUntilSuccesfullElseShowError, which
 * repeats a step and shows a retry prompt after each failure. Several steps share state through
 * fields: m_combatStartData carries the server's combat start to StartCombatPvE and
 * StartCombatPvP, and m_sceneAssetProvidersLoadedThisSession tracks battleground downloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Chimera.UI;
using Rcs;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Client.AssetManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using Chimera.AssetManagement;
using System.Runtime.CompilerServices;
using Assets.Scripts.Infrastructure.Hatch;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
 using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.Generic;
using Bellanor.UI;

/// <summary>
/// A MonoBehaviour so that it can host coroutines: every queued step, and every nested step started
/// with this component's StartCoroutine, runs on this component.
/// </summary>
[ExecuteInEditMode]
public class LoadingChain : MonoBehaviour
{
    AssetBundle assetBundle;

    public Dictionary<string, string> m_sceneMappingDictionary = new Dictionary<string, string>();
    /// <summary>
    /// A global switch for LoadLevelCoroutine. A scene loads asynchronously only when both this
    /// flag and the caller's asynch argument are true; otherwise LoadScene is used.
    /// </summary>
    public bool AsynchLoading = true;

    private UILoader m_uiLoader;

    /// <summary>
    /// A lazy lookup. The first access with a "UIRoot" object in the scene caches its UILoader.
    /// While no such object exists, the property returns null and searches again on the next
    /// access, which lets InitUILoader poll it until the UI is up.
    /// </summary>
    public UILoader UILoader
    {
        get
        {
            if (m_uiLoader == null)
            {
                GameObject uiRoot = GameObject.Find("UIRoot");
                if (uiRoot != null)
                {
                    m_uiLoader = uiRoot.GetComponent<UILoader>();
                }
            }

            return m_uiLoader;
        }
    }

    /// <summary>
    /// The outer list runs in order and each inner list runs at the same time. For example,
    /// AddSynchronous(a).AddParallel(b).AddSynchronous(c) builds [[a,b],[c]]: a and b start
    /// together, and c starts only after both have finished.
    /// </summary>
    public List<List<IEnumerator>> m_chainedRequests = new List<List<IEnumerator>>();
    private bool m_executing;
    private bool m_balancingInitialized;
    /// <summary>
    /// Set by Abort. Execute checks it between groups, and ExecuteParallelRequests checks it every
    /// frame. Execute resets it on entry, so an Abort called before Execute starts has no effect.
    /// </summary>
    private bool m_aborted;
    private Action m_abortAction;

    public bool IsExecuting { get { return m_executing; } private set { m_executing = value; } }

    /// <summary>
    /// A scene name that outside callers set. LoadCachedBattleground passes it to
    /// LoadLevelCoroutine.
    /// </summary>
    public string CachedBattleground { get; set; }

    /// <summary>
    /// The download state for each battleground asset provider id, kept for the life of this
    /// component. A provider that has reached a later state is not requested again by later
    /// battleground loads.
    /// </summary>
    private Dictionary<string, BattleGroundLoadingState> m_sceneAssetProvidersLoadedThisSession = new Dictionary<string, BattleGroundLoadingState>();

    /// <summary>
    /// Null means no server answer yet. EvaluateStartCombatOnServer waits for it to become
    /// non-null, and it is cleared before each request and after each failed one.
    /// </summary>
    private CombatStartSharedDataObject m_combatStartData;

    private bool m_scoutTargetPositioningBalancingInitialized;

    private bool m_waveCombatMapBalancingDataInitialized = false;

    private float m_lastLoadingTimeTracked;

    /// <summary>
    /// Holds one tracker per category for the life of this component. A second
    /// StartTrackLoadingTime call for the same category is refused with an error log, so a category
    /// cannot be timed twice.
    /// </summary>
    private Dictionary<string, LoadingTimeTracker> loadingTimeDictionary = new Dictionary<string, LoadingTimeTracker>();

    /// <summary>
    /// Invokes the function at once and returns its result. This lets a helper that appends several
    /// steps be spliced into a fluent chain; AddChain adds nothing itself.
    /// </summary>
    public LoadingChain AddChain(Func<LoadingChain> loadAction)
    {
        return loadAction.Invoke();
    }

    /// <summary>
    /// Puts the action in a new group of its own, so it runs only after every earlier group has
    /// finished and before any later one starts.
    /// </summary>
    public LoadingChain AddSynchronous(Action loadAction)
    {
        m_chainedRequests.Add(new List<IEnumerator> { CoroutineStub(loadAction) });
        return this;
    }

    public LoadingChain AddSynchronous(IEnumerator loadEnumerator)
    {
        m_chainedRequests.Add(new List<IEnumerator>() { loadEnumerator });
        return this;
    }

    /// <summary>
    /// Joins the last group so the step runs alongside the steps already there. On an empty queue
    /// it first creates that group, so the step becomes the first group.
    /// </summary>
    public LoadingChain AddParallel(IEnumerator loadEnumerator)
    {
        if (m_chainedRequests.Count <= 0)
        {
            m_chainedRequests.Add(new List<IEnumerator>());
        }

        m_chainedRequests[m_chainedRequests.Count - 1].Add(loadEnumerator);
        return this;
    }

    /// <summary>
    /// Because this is an iterator, the action runs on the first MoveNext, when the coroutine is
    /// started, and not when the stub is created. That is why AddSynchronous(Action) runs the
    /// action only when its group's turn comes.
    /// </summary>
    public IEnumerator CoroutineStub(Action action)
    {
        action.Invoke();
        yield break;
    }

    /// <summary>
    /// The loader reports progress through the callback into loadingState. The check never returns
    /// Running, so the state reported by the time the loader's coroutine ends decides the outcome:
    /// anything other than Success shows the retry prompt and the whole load starts again.
    /// </summary>
    public IEnumerator LoadExternalInfrastructureAssets(AssetManager assetManager)
    {
        var loadingState = ExternalAssetLoadingState.Running;
        yield return StartCoroutine( DoCoroutineUntilSuccesfullElseShowError(() => (loadingState == ExternalAssetLoadingState.Success)
                                                                               ? CriticalCoroutineRunningState.Succesfull
                                                                               : CriticalCoroutineRunningState.Failed,
            ()=> DIContainer.ExternalAssetLoader.LoadExternalInfrastructureAssets(assetManager, (state) => { loadingState = state;}),
            () => ShowStartupErrorPromptTillClicked("startup_loadinfrastructure_failed", DIContainer.GetLocaService().Tr("startup_loadinfrastructure_failed"),DIContainer.GetLocaService().Tr("startup_label_retry"))));
    }

    /// <summary>
    /// Unlike the Load… steps above, this runs the asset manager's initialisation once, with no
    /// success check and no retry prompt.
    /// </summary>
    public IEnumerator LoadExternalInfrastructureIntoCache(AssetManager assetManager)
    {
        var loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();

        yield return StartCoroutine(assetManager.InitializeWWWAssets());
    }

    /// <summary>
    /// Follows the same retry pattern as LoadExternalInfrastructureAssets, for the additional
    /// assets provider, with its own error tag.
    /// </summary>
    public IEnumerator LoadExternalAdditionalAssetsProvider(AssetManager assetManager)
    {
        var loadingState = ExternalAssetLoadingState.Running;
        yield return StartCoroutine(DoCoroutineUntilSuccesfullElseShowError(() => (loadingState == ExternalAssetLoadingState.Success)
                                                                               ? CriticalCoroutineRunningState.Succesfull
                                                                               : CriticalCoroutineRunningState.Failed,
        ()=>DIContainer.ExternalAssetLoader.LoadExternalAdditionalAssetsProvider(assetManager, (state) => {loadingState = state;}),
        ()=>ShowStartupErrorPromptTillClicked("startup_loadadditional_failed", DIContainer.GetLocaService().Tr("startup_loadadditional_failed"), DIContainer.GetLocaService().Tr("startup_label_retry"))));
    }

    /// <summary>
    /// Follows the same retry pattern for the provider's content. It needs its own loadingState
    /// because each lambda captures its own local.
    /// </summary>
    public IEnumerator LoadExternalAdditionalAssetsProviderContent(AssetManager assetManager)
    {
        var loadingState = ExternalAssetLoadingState.Running;
        yield return StartCoroutine(DoCoroutineUntilSuccesfullElseShowError(() => (loadingState == ExternalAssetLoadingState.Success)
                                                                               ? CriticalCoroutineRunningState.Succesfull
                                                                               : CriticalCoroutineRunningState.Failed,
        ()=>DIContainer.ExternalAssetLoader.LoadExternalAdditionalAssetsProviderContent(assetManager, (state) => {loadingState = state;}),
        ()=>ShowStartupErrorPromptTillClicked("startup_loadadditionalcontent_failed", DIContainer.GetLocaService().Tr("startup_loadadditionalcontent_failed"), DIContainer.GetLocaService().Tr("startup_label_retry"))));
    }

    /// <summary>
    /// Follows the same retry pattern for the asset bundles. A failure shows the bundle-specific
    /// prompt, and after the player clicks, the download runs again.
    /// </summary>
    public IEnumerator LoadExternalAssetBundles(AssetManager assetManager)
    {
        var loadingState = ExternalAssetLoadingState.Running;
        yield return StartCoroutine( DoCoroutineUntilSuccesfullElseShowError(() => (loadingState == ExternalAssetLoadingState.Success) 
                                                                              ? CriticalCoroutineRunningState.Succesfull
                                                                              : CriticalCoroutineRunningState.Failed,
        ()=>DIContainer.ExternalAssetLoader.LoadExternalAssetBundles(assetManager, (state) => { loadingState = state; }),
        ()=>ShowStartupErrorPromptTillClicked("startup_loadbundles_failed", DIContainer.GetLocaService().Tr("startup_loadbundles_failed"), DIContainer.GetLocaService().Tr("startup_label_retry"))));
    }

    /// <summary>
    /// Waits for the asset manager to initialise its providers and load the bundles, with no retry.
    /// </summary>
    public IEnumerator LoadExternalAssetBundlesIntoCache(AssetManager assetManager)
    {
        var loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();

        yield return StartCoroutine(assetManager.InitializeAssetProvidersAndLoadAssetBundles());
    }

    /// <summary>
    /// Runs the infrastructure provider's initialisation as one awaited step, with no retry.
    /// </summary>
    public IEnumerator LoadExternalAdditionalAssetsProviderIntoCache(AssetManager assetManager)
    {
        yield return StartCoroutine(assetManager.InitializeInfrastructureAssetProviderAndLoadAssetBundle());
    }

    public IEnumerator LoadExternalAdditionalAssetsProviderContentIntoCache(AssetManager assetManager)
    {
        yield return StartCoroutine(assetManager.InitializeInfrastructureAssetProviderContentAndLoadAssetBundle());
    }

    /// <summary>
    /// Returns true as soon as one live enumerator has not finished. Null entries count as
    /// finished, and an empty list returns false, so an empty group completes without waiting a
    /// frame.
    /// </summary>
    bool ContainsPendingIEnumerator(List<EnumeratorPlus> enumerators)
    {
        for (int i = 0; i < enumerators.Count; i++)
        {
            var extended = enumerators[i];
            if(extended != null && !extended.Finished)
                return true;
        }
        return false;
    }

    private void OnBalancingDownloadSuccessful(StringDict assets)
    {
        
    }

    private void OnAssetDownloadError(StringList assetList, StringList assetsMissing, Rcs.Assets.ErrorCode status, string message)
    {
        
    }

    /// <summary>
    /// Removing the handler before adding it keeps repeated calls from subscribing
    /// OnBalancingDataInitialized twice.
    /// </summary>
    public IEnumerator LoadBalancing()
    {
        DIContainerBalancing.OnBalancingDataInitialized -= OnBalancingDataInitialized;
        DIContainerBalancing.OnBalancingDataInitialized +=  OnBalancingDataInitialized;

        DIContainerBalancing.Balancing = null;

        DIContainerBalancing.Init(DIContainer.GetAssetProvider("AssetProviderInfrastructure"), null, null, null, null);

        // Polls once per frame until the initialised event sets the flag. If the event is never
        // raised, this step, and so the whole chain, keeps waiting.
        while (!m_balancingInitialized)
        {
            yield return null;
        }
    }

    private void OnBalancingDataInitialized()
    {
        m_balancingInitialized = true;
    }

    /// <summary>
    /// Wraps a Unity yield instruction, such as WaitForSeconds, in an IEnumerator so that it can be
    /// queued as a chain step.
    /// </summary>
    public IEnumerator WaitForYieldInstruction(YieldInstruction yieldInstruction)
    {
        yield return yieldInstruction;
    }

    /// <summary>
    /// Start this with StartCoroutine. Each group is awaited through a nested coroutine, so groups
    /// never overlap. Steps must not add to m_chainedRequests while it runs: the foreach would
    /// throw InvalidOperationException on its next step.
    /// </summary>
    public IEnumerator Execute() {
        m_aborted = false;
        m_abortAction = null;

        IsExecuting = true;

        foreach (var currentChain in m_chainedRequests)
        {
            yield return StartCoroutine(ExecuteParallelRequests(currentChain));
            if (m_aborted)
            {
                break;
            }
        }

        // The queue is cleared whether or not the run was aborted. An abort discards the groups
        // that had not started, and the chain object can take a new queue afterwards.
        m_chainedRequests.Clear();


        if (m_aborted)
        {
            DIContainer.Logger.Warn(GetType(), "Loading chain was aborted; continuing with abort callback.");
            // The callback runs after the queue has been cleared but while IsExecuting still reads
            // true.
            if (m_abortAction != null)
            {
                m_abortAction();
            }
        }
        else
        {
            DebugLog.Log(typeof(LoadingChain), "Finished loading request");
        }

        IsExecuting = false;
    }

    /// <summary>
    /// Only sets state, and the abort takes effect at the next check: the running group stops after
    /// its next frame, and Execute stops after that group returns. A second Abort before then
    /// replaces the callback, so only the last one runs.
    /// </summary>
    public void Abort(Action callback)
    {
        m_aborted = true;
        m_abortAction = callback;
    }

    /// <summary>
    /// Each step is wrapped in an EnumeratorPlus so its Finished flag can be polled. Unity runs a
    /// started coroutine up to its first yield inside StartCoroutine, so a step that never yields,
    /// such as a CoroutineStub, is already finished when the loop ends.
    /// </summary>
    private IEnumerator ExecuteParallelRequests(List<IEnumerator> currentChain)
    {
        var extendedEnumerators = new List<EnumeratorPlus>();

        // start parallel coroutines
        for (var enumeratorIndex = 0; enumeratorIndex < currentChain.Count; enumeratorIndex++)
        {
            var enumerator = currentChain[enumeratorIndex];
            var extendedEnumerator = new EnumeratorPlus(enumerator);
            
            extendedEnumerators.Add(extendedEnumerator);
            StartCoroutine(extendedEnumerator);
        }

        // wait until all coroutines finish, but check for stuck loading chain
        while (ContainsPendingIEnumerator(extendedEnumerators))
        {
            // Yields first and checks the abort flag afterwards, so an abort is noticed at most
            // one frame after it is set.
            yield return null;
            if (m_aborted)
            {
                // must be called from within main thread
                DIContainer.Logger.Error(GetType(), "Loading chain was aborted; stopping " + extendedEnumerators.Count + " parallel coroutines.");
                for (var i = 0; i < extendedEnumerators.Count; i++)
                {
                    // This stops only the wrapped step. Coroutines that a step started with its
                    // own StartCoroutine call are separate coroutines and are not stopped here.
                    StopCoroutine(extendedEnumerators[i]);
                    extendedEnumerators[i] = null;
                }
                yield break;
            }
        }
    }

    public IEnumerator LoadUiScene(string stateName)
    {
        DebugLog.Log(GetType(), "LoadUiScene: " + stateName + " started");
        // Needs UIRoot to exist, because the UILoader property returns null without it.
        // InitUILoader waits for that.
        yield return StartCoroutine(UILoader.LoadUiScene(stateName));
        DebugLog.Log(GetType(), "LoadUiScene: " + stateName + " finished");
    }

    public bool LoadUiSceneBlocking(string stateName)
    {
        DebugLog.Log(GetType(), "LoadUiSceneBlocking: " + stateName + " started");
        // Calls the loader's non-coroutine overload with an empty callback and returns its result
        // directly, without yielding a frame.
        bool success = UILoader.LoadUiScene(stateName, info => { }, false, 100);
        DebugLog.Log(GetType(), "LoadUiSceneBlocking: " + stateName + " finished");

        return success;
    }

    public IEnumerator UnloadUiScene(string stateName)
    {
        //Note1: We need to "unload" the UI scene even if that scene was "unloaded" _not_ through this chain
        //       This is the case if the game is first in combat and then quickly goes to offline gameplay
        //       Because return to "GameOnline"-MainState via Ui-state "Menu" does just unload the currently active Ui-State - that is "CombatLost"
        //       the "CombatLost" UI state would survive the return to "Menu" wich is not what we want!

        //Note2: This is the reason why we do not want to maintain a flag indicating whether we already have a Ui-Scene loaded in this Chain-Class.
        //       Because the Ui-scene loading-chain objects are "singleton-like"-objects (e.g. there is not new chain object created when entering combat)
        //       so we would have to check in more places if that Ui-scene was unloaded through the chain or not
        yield return StartCoroutine(UILoader.UnloadUISceneCoroutine(stateName));

    }

    public IEnumerator LoadCachedBattleground(bool additive, bool asynch)
    {
        // Loads CachedBattleground with the caller's flags. Its value must be set before this step
        // runs.
        yield return StartCoroutine(LoadLevelCoroutine(CachedBattleground, additive, asynch));
    }

    /// <summary>
    /// There are two paths. With asynch and AsynchLoading both set, the scene streams in over
    /// several frames. Otherwise LoadScene is called and one frame is awaited. In both paths, the
    /// audio manager is reparented before a Single load, which replaces all loaded scenes.
    /// </summary>
    public IEnumerator LoadLevelCoroutine(string level, bool additive = false, bool asynch = false)
    {
        DebugLog.Log(GetType(), "Load Level Started: " + level);

        if (asynch && AsynchLoading)
        {
            AsyncOperation loadLevelRequest;

            if (additive)
            {
                loadLevelRequest = SceneManager.LoadSceneAsync(level, LoadSceneMode.Additive);
            }
            else
            {
                // To not destroy player sounds
                var audioManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AudioManager>();
                if (audioManager != null)
                {
                    audioManager.ReparentToRoot();
                }

                loadLevelRequest = SceneManager.LoadSceneAsync(level, LoadSceneMode.Single);
            }

            var contentloader  = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
            // With a ContentLoader present, the step polls isDone each frame. Otherwise it yields
            // the AsyncOperation itself, which Unity resumes once the load is complete. Both end
            // at the same point.
            if (contentloader != null)
            {
                while (!loadLevelRequest.isDone)
                {
                    yield return null;
                }
                
            }
            else
            {
                yield return loadLevelRequest;    
            }
           
        }
        else
        {
            if (additive)
            {
                SceneManager.LoadScene(level, LoadSceneMode.Additive);
            }
            else
            {
                // To not destroy player sounds
                var audioManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AudioManager>();
                if (audioManager != null)
                {
                    audioManager.ReparentToRoot();
                }
                SceneManager.LoadScene(level, LoadSceneMode.Single);
            }

            // Unity completes a LoadScene call in a later frame. This yield keeps the finished log
            // and the next chain step out of the frame in which the load was requested.
            yield return new WaitForEndOfFrame();
        }

        DebugLog.Log(GetType(), "Load Level finished: " + level);
    }

    /// <summary>
    /// Sends the start request and waits for OnCombatStartReceived. Every exit reports to the
    /// callback: a server error of InvalidToken reports Failed, so the caller retries. Any other
    /// error reports Succesfull and aborts the chain. A good answer is applied to the player and
    /// reports Succesfull.
    /// </summary>
    private IEnumerator EvaluateStartCombatOnServer(string missionMarkerBalancing, int hotspotUID, int difficultyLevel, List<int> selectedBirds, string friendId, 
                                             string combatMapName, string combatTemplate, Action<CriticalCoroutineRunningState> callback)
    {
        DIContainerWeb.LogicLayer.StartCombat(missionMarkerBalancing, hotspotUID, difficultyLevel, selectedBirds,  friendId, combatMapName, OnCombatStartReceived, combatTemplate);

        while (m_combatStartData == null)
        {
            yield return null;
        }

        // The answer counts as failed when the error handler returns false or the combat start
        // error is anything other than None.
        if (!DIContainerWeb.GetAndHandleServerErrors(m_combatStartData.ServerError) || m_combatStartData.Error != CombatStartError.None)
        {
            if (m_combatStartData.Error != CombatStartError.None)
            {
                DIContainer.Logger.Error(this.GetType(), "Error while fetching combat start: " + m_combatStartData.Error + ((String.IsNullOrEmpty(m_combatStartData.ErrorText)) ? String.Empty : " - " + m_combatStartData.ErrorText));
            }
            else
            {
                DIContainer.Logger.Error(this.GetType(), "ServerError while fetching combat start: " + m_combatStartData.ServerError);    
            }

            if (m_combatStartData != null && m_combatStartData.ServerError == PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.InvalidToken)
            {
                // The data is cleared here because the retry calls this coroutine again, not
                // FetchCombatToStart. Without the reset, the wait loop above would pass at once on
                // the stale answer.
                m_combatStartData = null;
                callback(CriticalCoroutineRunningState.Failed);
                yield break;    
            }
            else
            {
                m_combatStartData = null;
                // Reports success so that the retry loop ends without a prompt. Abort then stops
                // the chain, and Execute runs AbortLoadCombat after the current group returns.
                callback(CriticalCoroutineRunningState.Succesfull);

                Abort(AbortLoadCombat);
                yield break;
            }

            
        }

        //Note: It is really important to apply the results of the combat start to the player here because the getFlockerById
        //      logic function used by the PlayerSharedGameData is very sensitive to get the correct flocker as we use it
        //      with a history in flocker unique ids and thus can switch flockers quickly for the selected team etc
        //      and to 'ensure' flockers from the combatstart are avialable we need to update the player at this place!

        m_combatStartData.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);

        callback(CriticalCoroutineRunningState.Succesfull);
    }

    /// <summary>
    /// runningState is only written by EvaluateStartCombatOnServer's callback, and the check
    /// returns it as it stands. The failure prompt goes through ShowErrorTillClicked, which picks
    /// the right kind of prompt for the current screen.
    /// </summary>
    public IEnumerator FetchCombatToStart(string missionMarkerBalancing, int hotspotUID, int difficultyLevel, List<int> selectedBirds, string friendId,
                                          string combatMapName, string combatTemplate)
    {
        m_combatStartData = null;

        var runningState = CriticalCoroutineRunningState.Running;
        yield return StartCoroutine( DoCoroutineUntilSuccesfullElseShowError(() => runningState, 
        ()=>EvaluateStartCombatOnServer(missionMarkerBalancing, hotspotUID, difficultyLevel, selectedBirds, 
                                        friendId, combatMapName, combatTemplate, (state) => { runningState = state; }),
        ()=>ShowErrorTillClicked(DIContainer.GetLocaService().Tr("common_request_failed_header"), 
                                 DIContainer.GetLocaService().Tr("common_request_failed_desc"), 
        DIContainer.GetLocaService().Tr("startup_label_retry"))));
    }

    /// <summary>
    /// Runs as its own coroutine rather than as a chain step, because it is called from Execute
    /// after the queue has been cleared.
    /// </summary>
    public void AbortLoadCombat()
    {
        StartCoroutine(AbortLoadCombatCoroutine());
    }

    /// <summary>
    /// Unloads the combat UI first, then asks the ContentLoader to load the map. The ContentLoader
    /// must be registered by then.
    /// </summary>
    private IEnumerator AbortLoadCombatCoroutine()
    {
        yield return StartCoroutine(UnloadCombat(true));
        ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        contentLoader.LoadMap();
    }

    public IEnumerator GetCombatBattleground(CombatStartSharedDataObject combatStart, bool waitForData, Action<CombatBackgroundBalancingData> successCallback)
    {
        if (m_combatStartData == null && combatStart == null )
        {
            if (waitForData)
            {
                yield return new WaitWhile(() => m_combatStartData == null);
            }
            else
            {
                yield break;
            }
        }


        var possibleBackgrounds = new List<CombatBackgroundBalancingData>();
        
    }

    /// <summary>
    /// Stores a combat start given by the caller, so StartCombatPvE and StartCombatPvP can use it
    /// without a server request, then waits one frame.
    /// </summary>
    public IEnumerator SetWaveSetup(CombatStartSharedDataObject combatStart)
    {
        m_combatStartData = combatStart;
        yield return null;
    }

    /// <summary>
    /// Setting a non-null value here ends the wait loop in EvaluateStartCombatOnServer.
    /// </summary>
    private void OnCombatStartReceived(CombatStartSharedDataObject resultCombatStartDataObject)
    {
        m_combatStartData = resultCombatStartDataObject;
    }

    public CombatStartSharedDataObject GetCombatStartDataObject()
    {
        return m_combatStartData;
    }

    /// <summary>
    /// Always waits one frame. With false it does nothing more. With true it clears the UI state
    /// without a transition, unloads the five combat UI scenes one after another, and waits for the
    /// unused-asset unload.
    /// </summary>
    public IEnumerator UnloadCombat(bool unloadWaveMap = true)
    {
        yield return null;
        if (unloadWaveMap)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().BaseRootState = String.Empty;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiStateWithoutTransition();
            
            yield return StartCoroutine(UnloadUiScene("Combat"));
            yield return StartCoroutine(UnloadUiScene("CombatWon"));
            yield return StartCoroutine(UnloadUiScene("CombatLost"));
            yield return StartCoroutine(UnloadUiScene("CombatPause"));
            yield return StartCoroutine(UnloadUiScene("WaveCombatMap"));
            yield return Resources.UnloadUnusedAssets();
        }
        
        
    }

    /// <summary>
    /// The UI state is removed and the frequent update job is stopped before the Map UI scene is
    /// unloaded, with one frame in between.
    /// </summary>
    public IEnumerator UnloadMap()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().BaseRootState = String.Empty;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().GetComponent<CronJobInvoker>().StopInvokeFrequentUpdateJob();
        yield return null;
        yield return StartCoroutine(UnloadUiScene("Map"));
        yield return Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Clears only the UI state and unloads no scenes.
    /// </summary>
    public IEnumerator UnloadTown()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().BaseRootState = String.Empty;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState();
        yield return null;
    }

    /// <summary>
    /// Without a container, it resets the offline requirements and builds a fresh container from
    /// m_combatStartData, which FetchCombatToStart or SetWaveSetup must already have set. A
    /// container passed in skips both steps.
    /// </summary>
    public IEnumerator StartCombatPvE(FriendSharedGameData coopPartner, PersistentCombatContainer container = null)
    {
        if (container == null)
        {
            DIContainer.Player.ResetAllOfflineRequirements();
            container = new PersistentCombatContainer(m_combatStartData , -1, 0);    
        }
        

        var gameplayInitialization = MonoBehaviourRegistry.Instance.GetMonoBehaviour<GamePlayInitalization>();
        yield return StartCoroutine(gameplayInitialization.SetupCombatPvE(container, coopPartner));
    }

    public IEnumerator StartCombatPvP(FriendSharedGameData pvpOpponent)
    {
        var gameplayInitialization = MonoBehaviourRegistry.Instance.GetMonoBehaviour<GamePlayInitalization>();
        // Passes m_combatStartData as it stands, so a combat start must have been fetched or set
        // first.
        yield return StartCoroutine(gameplayInitialization.SetupCombatPvP(m_combatStartData, pvpOpponent));
    }

    /// <summary>
    /// The map state and town state helpers below look their component up in MonoBehaviourRegistry
    /// on every call and never cache it.
    /// </summary>
    public IEnumerator StartMap(GameState currentGameState, bool openArenaUi = false)
    {
        DebugLog.Log(GetType(), "Init Map started");
        var coremap = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        yield return StartCoroutine(coremap.Init(DIContainer.Player, currentGameState, openArenaUi));
        DebugLog.Log(GetType(), "Init Map finished");
    }

    public IEnumerator EnterMap()
    {
        var map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        yield return StartCoroutine(map.Enter());
    }

    public IEnumerator LeaveMap()
    {
        var map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        yield return StartCoroutine(map.Leave());
    }

    /// <summary>
    /// Skips the camera move when the camera is already at a valid town zoom, so no animation
    /// plays.
    /// </summary>
    public IEnumerator MoveMapCameraToValidTownZoomPosition()
    {
        var map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        if (map.IsCameraAtValidTownZoomPosition())
        {
            yield break;
        }
        yield return StartCoroutine(map.MoveCameraToValidTownZoomPosition());
    }
    
    /// <summary>
    /// Waits until a CoreTownState is registered, for example after its scene has loaded, before
    /// calling Init.
    /// </summary>
    public IEnumerator StartTown()
    {
        yield return new WaitUntil(() => MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>() != null);

        var town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        yield return StartCoroutine(town.Init(DIContainer.Player));
    }

    /// <summary>
    /// Does nothing when no town is registered. Placement and arena visibility are refreshed only
    /// when activating. The arena is shown when the league unlock item's value is above 0. The clan
    /// banner is set in both cases, but a player in a clan whose CurrentClan is still null keeps
    /// the old banner.
    /// </summary>
    public IEnumerator SetTownActive(bool active)
    {
        var town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        if (town == null)
        {
            yield break;
        }

        town.gameObject.SetActive(active);

        if (active)
        {
            town.UpdateFlockerPlacement();
            town.SetArenaVisibility(DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_league", string.Empty) > 0);
           
        }

        if (DIContainer.Player.SocialEnvironment.IsInClan())
        {
            if (DIContainer.Player.SocialEnvironment.CurrentClan != null)
            {
                town.SetClanBanner(DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner);    
            }
            
        }
        else
        {
            town.SetClanBanner(null);
        }
    }

    public IEnumerator EnterTown()
    {
        var town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        yield return StartCoroutine(town.Enter());
    }

    /// <summary>
    /// After the town's Leave finishes, the tutorial manager is asked about the "LeaveTown"
    /// trigger. InitTutorials must already have set DIContainer.TutorialMgr.
    /// </summary>
    public IEnumerator LeaveTown()
    {
        var town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        yield return StartCoroutine(town.Leave());
        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("LeaveTown", String.Empty));
    }

    public IEnumerator DeactivateMapCamera()
    {
        var map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        yield return StartCoroutine(map.DeactivateCamera());
    }

    /// <summary>
    /// The start rotation is the map camera's angles minus the look-around camera's local angles.
    /// For example, (60,0,0) minus (10,0,0) gives (50,0,0). The town zoom curve is passed only
    /// while the map's approach tween is playing; otherwise null is passed.
    /// </summary>
    public IEnumerator ZoomFromMapToTown()
    {
        var map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        var town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        yield return StartCoroutine(town.MoveBetweenMapAndTown(map.GetMapCamera().gameObject.transform,
                                                               town.DefaultCameraPosition,
                                                               map.GetMapCamera().gameObject.transform.eulerAngles - town.GetLookAroundCamera().gameObject.transform.localEulerAngles,
                                                               town.DefaultCameraPosition.eulerAngles,
                                                               true, map.GetTownApproachMotionTween().IsPlaying?town.TownZoomCurve:null, map.GetLODObjects()));
    }

    public IEnumerator ZoomFromTownToMap()
    {
        var map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        var town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();

        // Assume the remaining zoom-out rotation away from the regular town look
        town.CameraRotationTween.transform.eulerAngles = town.GetLookAroundCamera().gameObject.transform.eulerAngles;
        // This must follow the copy above. In the other order, the tween would receive the
        // rotation after the look-around offset had been removed.
        town.GetLookAroundCamera().gameObject.transform.localEulerAngles = Vector3.zero;

        // Passes null as the start transform and the map camera as the target, moving from the
        // current town camera rotation to the map camera's angles.
        yield return StartCoroutine(town.MoveBetweenMapAndTown(null,
                                                               map.GetMapCamera().gameObject.transform,
                                                               town.CameraRotationTween.transform.eulerAngles,
                                                               map.GetMapCamera().gameObject.transform.eulerAngles,
                                                               true,
                                                               null,
                                                                map.GetLODObjects()));
    }

    /// <summary>
    /// A coroutine wrapper so that input switching can be queued as a chain step.
    /// </summary>
    public IEnumerator EnableInput(bool enabled)
    {
        EnableInputInstantly(enabled);
        yield break;
    }

    /// <summary>
    /// Enabling registers input on the sorting layer of the current UI state's canvas. If that
    /// state has no UI child, the method logs and returns early, so map and town input stay
    /// unchanged. Disabling always reaches the map and the town.
    /// </summary>
    public void EnableInputInstantly(bool enabled)
    {
        var ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (enabled)
        {
            var uiChild = ui.GetUiChildForState(ui.CurrentState);
            if (uiChild == null)
            {
                Debug.LogError("could not get UIChild for state " + ui.CurrentState);
                return;
            }
            var canvas = uiChild.GetComponent<Canvas>();
            ui.RegisterInput(canvas.sortingLayerName);

        }
        else
        {
            ui.DeRegisterInput();
        }

        CoreMapState map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        if (map != null)
        {
            map.EnableInput(enabled);
        }

        CoreTownState town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        if (town != null)
        {
            town.EnableInput(enabled);
        }
    }

    public IEnumerator HideMapUI(string nextSubstate)
    {
        //set CameraTransition substate
        if (nextSubstate == "Town")
        {
            // Before zooming into the town, all loot is collected and the step waits for that
            // coroutine to finish.
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().InstantlyCollectAllLoot());
        }

        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        var child = uiRoot.GetUiChildForState("Map");
        // With no Map UI child, the step ends without setting the substate or playing the hide
        // animation.
        if (child == null)
        {
            yield break;
        }

        child.SetSubstate("CameraTransition");

        var anim = uiRoot.GetUiChildForState("Map").GetComponent<Animator>();
        anim.SetTrigger("Hide");
    }

    public IEnumerator ShowMapUI(string substate)
    {

        // Lock states are refreshed only when the target is not the town.
        if (substate != "Town")
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().RefreshAllLockStates();
        }

        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // Unlike HideMapUI, there is no null check here: a Map UI child with an Animator must
        // exist.
        var anim = uiRoot.GetUiChildForState("Map").GetComponent<Animator>();
        anim.SetTrigger("Show");
        // Waits one frame after the Show trigger before refreshing the currency displays.
        yield return null;

        yield return StartCoroutine(RefreshCurrencies());
    }

    /// <summary>
    /// Refreshes the soft, social and hard currency displays in one frame. It is a coroutine so it
    /// can be yielded from ShowMapUI.
    /// </summary>
    private IEnumerator RefreshCurrencies()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        uiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_social");
        uiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        yield break;
    }

    public IEnumerator FetchHatchAccessToken()
    {
        // Ends at once when there is no service session, or when a token is already present.
        if (DIContainerHatch.ServiceSession == null)
        {
            yield break;
        }

        if (String.IsNullOrEmpty(DIContainerHatch.HatchTokenRetriever.AccessToken))
        {
            // The check never returns Running. Once FetchAccesTokenCoroutine ends, an empty token
            // counts as a failure: the prompt shows and the forced update runs again.
            yield return StartCoroutine(DoCoroutineUntilSuccesfullElseShowError(() => String.IsNullOrEmpty(DIContainerHatch.HatchTokenRetriever.AccessToken) 
                                                                                   ? CriticalCoroutineRunningState.Failed 
                                                                                   : CriticalCoroutineRunningState.Succesfull, 
            FetchAccesTokenCoroutine,
            ()=>ShowStartupErrorPromptTillClicked("startup_hatch_token_failed",DIContainer.GetLocaService().Tr("startup_hatch_token_failed"),DIContainer.GetLocaService().Tr("startup_label_retry"))));
        }
    }

    /// <summary>
    /// Waits for any result other than Running and ignores which error was reported. Success is
    /// judged only by the token check in FetchHatchAccessToken.
    /// </summary>
    private IEnumerator FetchAccesTokenCoroutine()
    {
        var fetchAccessTokenState = HatchTokenFetchError.Running;
        DIContainerHatch.HatchTokenRetriever.ForcedUpdate((error => fetchAccessTokenState = error));
        yield return new WaitUntil(() => fetchAccessTokenState != HatchTokenFetchError.Running);
    }

    /// <summary>
    /// Retries login until a LoginResult either succeeded with player data and no fetch error, or
    /// asks for a forced update. It then checks the player data, builds the player and waits until
    /// the player is initialised.
    /// </summary>
    public IEnumerator FetchPlayerProfile()
    {
        DIContainer.Player = null;

        if (DIContainerHatch.ServiceSession != null)
        {
            yield return StartCoroutine(
                DoCoroutineUntilSuccesfullElseShowError(
                () =>
                {
                    if (DIContainerWeb.LoginResult != null)
                    {
                        if ((DIContainerWeb.LoginResult.Success &&
                            DIContainerWeb.LoginResult.FetchPlayerSharedData != null && 
                            DIContainerWeb.LoginResult.FetchPlayerSharedData.Error == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.None)
                            || DIContainerWeb.LoginResult.ForceUpdate)
                        {
                            return CriticalCoroutineRunningState.Succesfull;
                        }
                    }
                    return CriticalCoroutineRunningState.Failed;
                }, 
                LoginToGameServer,
                ()=>ShowStartupErrorPromptTillClicked("startup_login_failed",DIContainer.GetLocaService().Tr("startup_login_failed"),DIContainer.GetLocaService().Tr("startup_label_retry"))));

            VersionNumberDisplay.m_ServerVersion = DIContainerWeb.LoginResult.ServerVersion;
            DIContainer.Logger.Warn(GetType(), "Server version: " + DIContainerWeb.LoginResult.ServerVersion);

            DebugLog.Log(GetType(), "Login callback, success = " + DIContainerWeb.LoginResult.Success);
            // The retry check above lets the loop end only on success or on a forced update.
            if ((!DIContainerWeb.LoginResult.Success) && (!DIContainerWeb.LoginResult.ForceUpdate))
            {
                DebugLog.Error(GetType(), "Login finished unsuccessful: Could not retrieve access token");
                yield break;
            }

            // A forced update shows a store button and then waits forever, so the chain never
            // passes this step.
            if (!DIContainerWeb.LoginResult.Success && DIContainerWeb.LoginResult.ForceUpdate)
            {
                DIContainer.LoadingBar.QueueErrorWithButton("startup_forced_update", 0, DIContainer.GetLocaService().Tr("startup_forced_update"), DIContainer.GetLocaService().Tr("startup_label_openstore"),() => { OpenStoreLink(); });
                yield return new WaitUntil(() => false);
            }

            if (DIContainer.LoadingBar != null)
            {
                DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr(""), 0.45f);
            }
        }
        
        // Without a service session, no login happens here, so a LoginResult from an earlier call
        // must already be set or this line throws.
        DIContainer.Player = null;
        // Missing player data, or a server error other than Success, shows the profile error. The
        // step then ends with Player still null.
        if (DIContainerWeb.LoginResult.FetchPlayerSharedData == null || (DIContainerWeb.LoginResult.FetchPlayerSharedData != null && DIContainerWeb.LoginResult.FetchPlayerSharedData.ServerError != PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.Success))
        {
            string error = DIContainer.GetLocaService().Tr("startup_error_playerprofile");
            if (DIContainer.LoadingBar != null)
            {
                DIContainer.LoadingBar.QueueErrorText("startup_error_playerprofile", 0, error);
            }
            yield break;
        }

        // The server reported Success but sent no player object, so a separate invalid-profile
        // error is shown.
        if (DIContainerWeb.LoginResult.FetchPlayerSharedData.ServerError == PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.Success
            && DIContainerWeb.LoginResult.FetchPlayerSharedData.PlayerSharedDataObject == null)
        {
            var error = DIContainer.GetLocaService().Tr("startup_error_playerprofileinvalid");
            if (DIContainer.LoadingBar != null)
            {
                DIContainer.LoadingBar.QueueErrorText("startup_error_playerprofileinvalid", 0, error);
            }
            yield break;
        }

        SetupPlayerGameData(DIContainerWeb.LoginResult.FetchPlayerSharedData);

        // Waits each frame for the player to be flagged as initialised. SetupPlayerGameData only
        // builds the data and does not set that flag.
        while (!DIContainer.IsPlayerInitilized)
        {
            yield return null;
        }

        DebugLog.Log(GetType(), "Fetch Player Profile finished");

        if (DIContainer.LoadingBar != null)
        {
            DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr(""), 0.6f);
        }
    }

    void OpenStoreLink()
    {
        DIContainer.ClientUpdateService.OpenAppropriateStoreForNewVersion();
    }

    /// <summary>
    /// Waits for a ChatHandler to register and initialises it. It connects only when host,
    /// username, password and domain are all non-empty; port, conference host and resource are not
    /// checked. LoginResult must be set.
    /// </summary>
    public IEnumerator InitializeChat()
    {
        yield return new WaitUntil(() =>  MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatHandler>() != null);

        var chatHandler = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatHandler>();
        chatHandler.Init();

        if (!string.IsNullOrEmpty(DIContainerWeb.LoginResult.ChatHost) &&
            !string.IsNullOrEmpty(DIContainerWeb.LoginResult.ChatUsername) &&
            !string.IsNullOrEmpty(DIContainerWeb.LoginResult.ChatPassword) &&
            !string.IsNullOrEmpty(DIContainerWeb.LoginResult.ChatDomain))
        {
            ConnectToChat(DIContainerWeb.LoginResult.ChatHost,
                        DIContainerWeb.LoginResult.ChatPort,
                        DIContainerWeb.LoginResult.ChatConfHost,
                        DIContainerWeb.LoginResult.ChatUsername,
                        DIContainerWeb.LoginResult.ChatPassword,
                            DIContainerWeb.LoginResult.ChatResource,
                            DIContainerWeb.LoginResult.ChatDomain);
        }
        else
        {
            DebugLog.Warn(GetType(), "Not connecting to chat because we don't have a chat server url (this is okay in offline mode)");
        }
    }

    /// <summary>
    /// Player is created and given its instanced data first, because the inventory, quest log and
    /// payment history below are built from Player.Data.
    /// </summary>
    private void SetupPlayerGameData(FetchPlayerSharedDataObject playerProfile)
    {
        //Setup player data class
        DIContainer.Player = new PlayerSharedGameData();
        DIContainer.Player.SetInstancedData(playerProfile.PlayerSharedDataObject);

        // the Inventory will store the itemvalues in a Dictionary to get faster access, although we will also keep the list
        var inventory = new InventoryGameData(DIContainer.Player.Data.Inventory, DIContainerBalancing.InventoryBalancingDataProvider);
        inventory.SetInventoryService(DIContainerLogic.InventoryService);
        inventory.FillDictionary(inventory.Data);
        DIContainer.PersistantKeyValueStorage.DeleteKey("lastlocation");
        // The save is started with an empty callback and is not awaited.
        DIContainer.PersistantKeyValueStorage.Save(_ => { });

        var questLog = new QuestLogSharedGameData(DIContainer.Player.Data.QuestLog, DIContainerBalancing.QuestLogBalancingDataProvider).SetClientPersistenceStrategy(DIContainer.PersistantKeyValueStorage);
        questLog.FillQuestLog(questLog.Data, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        var socialEnvironment = new SocialEnvironmentGameData(playerProfile.PlayerSharedDataObject.SocialEnvironment, DIContainerBalancing.SocialEnvironmentBalancingDataProvider);
        var paymentHistory = new PaymentHistorySharedGameData(DIContainer.Player.Data.PaymentHistory);
        socialEnvironment.FillMessages(socialEnvironment.Data, DIContainerBalancing.MessageBalancingDataProvider);

        DIContainer.Player.SetInventory(inventory);
        DIContainer.Player.SetQuestLog(questLog);
        DIContainer.Player.SetPaymentHistory(paymentHistory);
        DIContainer.Player.SetSocialEnvironment(socialEnvironment);
        DIContainer.Player.SetOfflineRequirements();

        // These calls read Player.Inventory, so they must come after SetInventory above.
        DIContainer.Player.Inventory.SetTimersFromInstance(DIContainer.Player.Inventory.Data, DIContainer.TimingService);
        DIContainer.Player.SetScoutTargetsFromInstancedData(DIContainerBalancing.ScoutTargetBalancingDataProvider, DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider);
        DIContainer.Player.SetAdventuresFromInstancedData(DIContainerBalancing.AdventureMissionBalancingDataProvider, DIContainer.Logger);

        // Keeps the pruning loop below from running on a null list.
        if (DIContainer.Player.SelectedFlockerList == null)
            DIContainer.Player.SelectedFlockerList = new List<int>();

        HatchConnectionManager connMgr2 = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_HatchConnectionManager;
        Dictionary<string, string> playerStatus = new Dictionary<string, string>();
        // The first value is "True" or "False", depending on whether the connection manager holds
        // a non-empty social id. The second is the local user's authenticated flag, or
        // "EditorUser" when there is no local user.
        playerStatus.Add("facebook_login", (!String.IsNullOrEmpty(connMgr2.FacebookId)).ToString());
        playerStatus.Add("gamecenter_login", Social.localUser == null ? "EditorUser" : Social.localUser.authenticated.ToString());
        // If the analytics helper throws, the error is logged and the two-entry dictionary above
        // is sent unchanged.
        try
        {
            playerStatus = DIContainer.GetAnalyticsHelper().GetPlayerStatusForTracking(DIContainer.Player, playerStatus);
        }
        catch 
        {
            Debug.LogError("Exception while trying to log analytics");
        }
        
        DIContainer.GetAnalyticsSystem().LogEventWithParameters("session_started", playerStatus);

        

        if (DIContainer.Player.SocialEnvironment.CurrentClan != null &&
            !string.IsNullOrEmpty(DIContainer.Player.SocialEnvironment.CurrentClan.Data.ChatRoomName))
        {
            DIContainerWeb.Chat.ConnectToChatRoom(DIContainer.Player.SocialEnvironment.CurrentClan.Data.ChatRoomName, false);
        }

        // Walks backwards so that RemoveAt does not shift entries not yet visited. For example,
        // with [5,7,9] and no flocker for 7: index 2 is kept, index 1 is removed giving [5,9], and
        // index 0 is kept.
        for (int i = DIContainer.Player.SelectedFlockerList.Count - 1; i >= 0; i--)
        {
            var flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, DIContainer.Player.SelectedFlockerList[i]);
            if (flocker == null)
            {
                DIContainer.Player.SelectedFlockerList.RemoveAt(i);
            }
        }

        // The unlocked slot count is stored only on the first run, when the key does not exist
        // yet.
        if (!DIContainer.PersistantKeyValueStorage.HasKey("UnlockedFlockerSlots"))
        {
            DIContainer.PersistantKeyValueStorage.SetInt("UnlockedFlockerSlots", DIContainer.Player.GetUnlockedFlockerSlots(DIContainerLogic.InventoryService));
        }

        // A flocker whose "NewFlocker" key exists keeps its IsNew value. For example, UniqueId 42
        // looks up "NewFlocker42". Every other flocker has IsNew cleared and its power value
        // computed.
        foreach (var item in DIContainer.Player.Inventory.Items[PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker])
        {
            var flocker = item as FlockerSharedGameData;
            if (flocker == null)
            {
                continue;
            }

            if (DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + flocker.Data.UniqueId))
            {
                continue;
            }

            flocker.Data.IsNew = false;
            flocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider,  DIContainerBalancing.GlobalGamePlayValuesProvider);
        }

        DIContainer.PersistantKeyValueStorage.SetString("Hint_OncePerSession", ";");

        // Each session resets the triggered and blocked flags and drops the trigger key. The
        // rating state is initialised to NotRated only when no rating state exists yet.
        DIContainer.PersistantKeyValueStorage.SetInt("AppRatingTriggered", 0);
        DIContainer.PersistantKeyValueStorage.SetInt("AppRatingBlocked", 0);
        DIContainer.PersistantKeyValueStorage.DeleteKey("AppRatingTrigger");
        if (!DIContainer.PersistantKeyValueStorage.HasKey("AppRating"))
        {
            DIContainer.PersistantKeyValueStorage.SetString("AppRating", AppRatingHandler.AppRatingState.NotRated.ToString());
        }

        // Increments the stored count and copies it onto the player. For example, a stored 4
        // becomes 5, and a first run gives 0 + 1 = 1.
        DIContainer.PersistantKeyValueStorage.SetInt("SessionCount", DIContainer.PersistantKeyValueStorage.GetInt("SessionCount", 0) + 1);
        DIContainer.Player.SessionCount = DIContainer.PersistantKeyValueStorage.GetInt("SessionCount", 0);

        var lastVersionUpdate = DIContainer.PersistantKeyValueStorage.GetString("LastVersionUpdate", string.Empty);
        // An update is counted only when a previous version was stored and it differs, so a first
        // install counts none. For example, with a reset value of 3 and two updates since rating,
        // this update makes it 3 and resets the rating and its decline time.
        if (!string.IsNullOrEmpty(lastVersionUpdate) && !VersionNumberDisplay.ShortVersionString.Equals(lastVersionUpdate))
        {
            DIContainer.PersistantKeyValueStorage.SetInt("UpdateCount", DIContainer.PersistantKeyValueStorage.GetInt("UpdateCount", 0) + 1);
            DIContainer.PersistantKeyValueStorage.SetInt("UpdatesSinceAppRating", DIContainer.PersistantKeyValueStorage.GetInt("UpdatesSinceAppRating", 0) + 1);

            int appRatingUpdateReset = 0;
            if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("apprating_updatecount_reset", out appRatingUpdateReset))
            {
                if (DIContainer.PersistantKeyValueStorage.GetInt("UpdatesSinceAppRating", 0) >= appRatingUpdateReset)
                {
                    DIContainer.PersistantKeyValueStorage.SetString("AppRating", AppRatingHandler.AppRatingState.NotRated.ToString());
                    DIContainer.PersistantKeyValueStorage.DeleteKey("AppRatingDeclineTime");
                }
            }
        }
        // The current version is stored after the comparison, so the next session compares against
        // it.
        DIContainer.PersistantKeyValueStorage.SetString("LastVersionUpdate", VersionNumberDisplay.ShortVersionString);
        DIContainer.PersistantKeyValueStorage.SetInt("ShowStoryStepInfo", 1);
        DIContainer.PersistantKeyValueStorage.Save(b => { });

        // This runs after the update check above, which may have deleted the decline time. In that
        // case no timer is added.
        if (DIContainer.PersistantKeyValueStorage.HasKey("AppRatingDeclineTime"))
        {
            DIContainerLogic.InventoryService.AddOrUpdateTimer(DIContainer.Player.Inventory, "timer_hours_since_ratingdecline", DIContainer.PersistantKeyValueStorage.GetInt("AppRatingDeclineTime", 0), string.Empty);
        }
    }

    /// <summary>
    /// LoginResult is cleared first so that the wait below waits for the new answer. The UTC offset
    /// is sent in seconds, for example 7200 for UTC+2. The token is passed as a function, so its
    /// value is read when Login calls it. Without a session, nothing happens.
    /// </summary>
    private IEnumerator LoginToGameServer()
    {
        if (DIContainerHatch.ServiceSession != null)
        {
            DIContainerWeb.LoginResult = null;

            HatchConnectionManager connMgr = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_HatchConnectionManager;
            DebugLog.Log(GetType(), "Login using hatch id " + connMgr.CytavikId + " and fb id: " + connMgr.FacebookId);
            DIContainerWeb.LogicLayer.Login(connMgr.CytavikId, connMgr.CytavikAppEnv, connMgr.FacebookId, 
                                            (float)TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds, 
                                            () => DIContainerHatch.HatchTokenRetriever.AccessToken, DIContainerBalancing.ClientConfig.BalancingGroupName, 
                                            result => DIContainerWeb.LoginResult = result);

            yield return new WaitUntil(() => DIContainerWeb.LoginResult != null);
        }
    }

    /// <summary>
    /// Joins the global chat room once, on the first Connected event.
    /// </summary>
    private void ConnectToChat(String chatHost, int chatServerPort, String chatConfHost, 
                               String chatUsername, String chatPassword, String chatResource, String chatDomain)
    {
        // Declared and set to null first so that the lambda can refer to itself and unsubscribe.
        // Otherwise C# would reject the use of an unassigned variable.
        Action connectAction = null;
        connectAction = () =>
        {
            DIContainerWeb.Chat.Connected -= connectAction;
            DIContainerWeb.Chat.ConnectToChatRoom(DIContainerWeb.LoginResult.GlobalChatRoomName, false);
        };

        DIContainerWeb.Chat.Connected += connectAction;

        DIContainerWeb.Chat.StartConnecting(chatUsername, chatPassword, chatHost, chatConfHost, chatResource, chatDomain, chatServerPort);
    }

    IEnumerator ConnectDummy()
    {
        TcpClient client = new TcpClient();
        client.Connect("chat-server.example", 5222);
        client.BeginConnect("chat-server.example", 5222, OnConectDummyCallback, client);
        while (!client.Connected)
        {
            yield return null;
        }
    }

    void OnConectDummyCallback(IAsyncResult ar)
    {
        TcpClient tcpClient = ar.AsyncState as TcpClient;
        tcpClient.EndConnect(ar);
        tcpClient.Close();
    }

    private void OnPlayerProfileObtained(FetchPlayerSharedDataObject playerProfile)
    {
    }

    /// <summary>
    /// Shows 10% progress, checks that a service session exists, waits for the ContentLoader to
    /// register, then retries the connection until the connection manager reports connected.
    /// </summary>
    public IEnumerator ConnectToHatch(HatchLoginMethod loginMethod)
    {
        if (DIContainer.LoadingBar != null)
        {
            DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_connecthatch"), 0.1f);
        }
        DebugLog.Log(GetType(), "Connect To Cytavik Id");

        // The try covers only the session check. C# does not allow yield return inside a try block
        // that has a catch, so the waiting below stays outside it.
        try
        {
            if (DIContainerHatch.ServiceSession == null)
            {
                DebugLog.Error(GetType(), "cannot initialize skynest components because serviceManager was null");
                yield break;
            }
        }
        catch (Exception e)
        {
            DebugLog.Error(GetType(), e.ToString());
            yield break;
        }

        DebugLog.Log("[HatchConnectionMgr] IdentityService initialized");

        // Unity's bool conversion is false for a missing or destroyed object, so this polls each
        // frame until a ContentLoader is registered.
        while (!MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>())
        {
            yield return null;
        }
        HatchConnectionManager connMgr = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_HatchConnectionManager;
        yield return StartCoroutine(DoCoroutineUntilSuccesfullElseShowError(
            () => connMgr.IsConnected() ? CriticalCoroutineRunningState.Succesfull : CriticalCoroutineRunningState.Failed,
            () => ConnectToHatchCoroutine(loginMethod),
            () => ShowStartupErrorPromptTillClicked("startup_hatch_connect_failed", DIContainer.GetLocaService().Tr("startup_hatch_connect_failed"),DIContainer.GetLocaService().Tr("startup_label_retry"))));
        DebugLog.Log(GetType(), "hatch login finished");
    }

    /// <summary>
    /// Collects the values reported by the connection callback. Progress moves to 15% as soon as
    /// Connect has been called, before the result arrives.
    /// </summary>
    private IEnumerator ConnectToHatchCoroutine(HatchLoginMethod loginMethod)
    {
        HatchConnectionManager connMgr = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_HatchConnectionManager;

        var connectionState = HatchConnectionState.Disconnected;
        var cytavikId = String.Empty;
        var fbId = String.Empty;
        var accessToken = String.Empty;

        connMgr.Connect(loginMethod, (state, cytavikIdOut, accesTokenOut, fbIdOut) => {connectionState = state;
                                                                                                cytavikId = cytavikIdOut;
                                                                                                fbId = fbIdOut;
                                                                                                accessToken = accesTokenOut;});

        if (DIContainer.LoadingBar != null)
        {
            DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_connecthatch"), 0.15f);
        }

        //InitializeSDK phase
        yield return new WaitUntil(()=> connectionState == HatchConnectionState.Connected || 
                                        connectionState == HatchConnectionState.Failed);
        // Only a successful connection stores its token. On failure the step just ends, and
        // ConnectToHatch's IsConnected check decides whether to prompt and retry.
        if (connectionState == HatchConnectionState.Connected)
        {
            DIContainerHatch.HatchTokenRetriever.ForceSetLoginToken(accessToken);
        }
    }

    public IEnumerator InitFacebook()
    {
        DebugLog.Log(GetType(), "Facebook Init start");
        bool done = false;
        // Either callback ends the wait, and which one fired is not checked, so this step finishes
        // the same way in both cases.
        DIContainer.SocialInfrastructureService.Init(() => done = true, (shown) => done = true);
        while (!done)
        {
            yield return null;
        }
        DebugLog.Log(GetType(), "Facebook Init finished");
    }
    
    private void OnLoginFailed(int errorCode, string message)
    {
        DebugLog.Log("[HatchConnectionMgr] IdentityService login failed: " + errorCode + " message: " + message);
    }

    private void OnLoginSuccess()
    {
        DIContainerHatch.RegisterLoginSuccess();
    }

    /// <summary>
    /// Resources.UnloadUnusedAssets frees only assets that nothing references, so the providers'
    /// asset links are removed first.
    /// </summary>
    public IEnumerator UnloadUnusedAssets()
    {
        ClearAllAssetProviders();
        yield return Resources.UnloadUnusedAssets();
    }

    public void ClearAllAssetProviders()
    {
        var allProviders = DIContainer.GetAllActiveAssetProviders();
        foreach (var assetProvider in allProviders)
        {
            assetProvider.RemoveAssetLinks();
        }
    }

    /// <summary>
    /// Polls the lazy UILoader property every frame until a UIRoot object exists, then waits for
    /// the loader's own Init.
    /// </summary>
    internal IEnumerator InitUILoader()
    {
        while (UILoader == null)
        {
            yield return null;
        }

        yield return StartCoroutine(UILoader.Init());
    }

    internal IEnumerator ShowTutorial(string trigger, string additionalParameter = "")
    {

        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary(trigger,additionalParameter));
    }

    /// <summary>
    /// Takes the TutorialMgr from this GameObject. This must be called before ShowTutorial or
    /// LeaveTown, which go through DIContainer.TutorialMgr.
    /// </summary>
    internal void InitTutorials(UIRoot uiRoot, ContentLoader contentLoader)
    {
        DIContainer.TutorialMgr = GetComponent<TutorialMgr>();
        DIContainer.TutorialMgr.Init(uiRoot, contentLoader);
    }

    internal IEnumerator UnloadBattleGround(string battleGroundId)
    {
        // A null or empty id ends the step without unloading anything.
        if (String.IsNullOrEmpty(battleGroundId))
        {
            yield break;
        }

        SceneManager.UnloadScene(battleGroundId);
        yield return Resources.UnloadUnusedAssets();
    }

    public void InitAnalytics(string appKey)
    {
        DIContainer.GetAnalyticsSystem().Init(appKey);
    }

    public void StartAnalyticsSession()
    {
        DIContainer.GetAnalyticsSystem().StartSession();
    }

    /// <summary>
    /// Unlike InitAnalytics and StartAnalyticsSession, this checks that an analytics system exists
    /// before using it.
    /// </summary>
    public void StopAnalyticsSession()
    {
        if (DIContainer.GetAnalyticsSystem() != null)
        {
            DIContainer.GetAnalyticsSystem().EndSession();   
        }

        
    }

    /// <summary>
    /// Time.time is game time in seconds at the start of the frame and is affected by timeScale, so
    /// start and end times are frame-aligned game seconds.
    /// </summary>
    public void StartTrackLoadingTime(string category)
    {
        if (!loadingTimeDictionary.ContainsKey(category))
        {
            loadingTimeDictionary.Add(category,new LoadingTimeTracker(Time.time));
        }
        else
        {
            Debug.LogError("already tracking loadingtime for " + category);
        }
    }

    public void EndTrackLoadingTime(string category)
    {
        LoadingTimeTracker tracker = null;
        if (loadingTimeDictionary.TryGetValue(category, out tracker))
        {
            tracker.SetEndTime(Time.time);    
        }
        else
        {
            Debug.LogError("try to end loading time tracking for not started category " + category);
        }   
    }

    /// <summary>
    /// Returns the tracker's duration, or 0 for a category that was never started.
    /// </summary>
    public float GetLoadingTime(string category)
    {
        LoadingTimeTracker tracker = null;
        if (loadingTimeDictionary.TryGetValue(category, out tracker))
        {
            return tracker.GetDuration();    
        }

        return 0;
    }

    /// <summary>
    /// Fire-and-forget. Unity's bool conversion returns early for a missing or destroyed
    /// AssetManager, and otherwise the download runs as a separate coroutine that nobody waits for.
    /// </summary>
    public void InvokeDownloadBattlegroundFromWebIfNeccesary(AssetManager assetManager, CombatBackgroundBalancingData battleGroundBalancing)
    {
        if (!assetManager)
        {
            return;
        }

        StartCoroutine(DownloadBattlegroundFromWebIfNeccesary(assetManager, battleGroundBalancing));
    }

    /// <summary>
    /// Downloads a provider only on the first request. If two requests for one provider start in
    /// the same frame, the first sets LoadingFromWeb before its first yield, so the second sees
    /// that state and waits instead of downloading again. Any later state returns at once.
    /// </summary>
    public IEnumerator DownloadBattlegroundFromWebIfNeccesary(AssetManager assetManager, CombatBackgroundBalancingData battleGroundBalancing)
    {
        if (!m_sceneAssetProvidersLoadedThisSession.ContainsKey(battleGroundBalancing.AssetProviderId))
        {
            m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] = BattleGroundLoadingState.NotLoaded;
        }

        switch (m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId])
        {
            case BattleGroundLoadingState.NotLoaded:
                yield return StartCoroutine(DownloadBattlegroundFromWeb(assetManager, battleGroundBalancing));
                break;
            case BattleGroundLoadingState.LoadingFromWeb:
                yield return new WaitUntil(() => m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] != BattleGroundLoadingState.LoadingFromWeb);
                break;
            case BattleGroundLoadingState.LoadedFromWeb:
            case BattleGroundLoadingState.LoadingFromCache:
            case BattleGroundLoadingState.LoadedFromCache:
            case BattleGroundLoadingState.LoadedOnceThisSession:
                yield break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Takes a provider through the state machine: NotLoaded, LoadingFromWeb, LoadedFromWeb,
    /// LoadingFromCache, LoadedFromCache and finally LoadedOnceThisSession. Each case picks up from
    /// wherever another request has left the provider. An unknown state throws.
    /// </summary>
    public IEnumerator DownloadBattlegroundFromWebAndCache(AssetManager assetManager, CombatBackgroundBalancingData battleGroundBalancing)
    {
        if (!m_sceneAssetProvidersLoadedThisSession.ContainsKey(battleGroundBalancing.AssetProviderId))
        {
            m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] = BattleGroundLoadingState.NotLoaded;
        }

        switch (m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId])
        {
            case BattleGroundLoadingState.NotLoaded:
                yield return  StartCoroutine(DownloadBattlegroundFromWeb(assetManager, battleGroundBalancing));
                yield return  StartCoroutine(DownloadBattlegroundFromCache(assetManager, battleGroundBalancing));
                break;
            case BattleGroundLoadingState.LoadingFromWeb:
                yield return new WaitUntil(() => m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] != BattleGroundLoadingState.LoadingFromWeb);
                yield return  StartCoroutine(DownloadBattlegroundFromCache(assetManager, battleGroundBalancing));
                break;
            case BattleGroundLoadingState.LoadedFromWeb:
                yield return  StartCoroutine(DownloadBattlegroundFromCache(assetManager, battleGroundBalancing));
                break;
            case BattleGroundLoadingState.LoadingFromCache:
                yield return new WaitUntil(() => m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] != BattleGroundLoadingState.LoadingFromCache);
                break;
            case BattleGroundLoadingState.LoadedFromCache:
                // Already in the cache, so only the final state change below runs.
                break;
            case BattleGroundLoadingState.LoadedOnceThisSession:
                // Already finalised, so the step returns before FinializeBattlegroundLoad.
                yield break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        FinializeBattlegroundLoad(battleGroundBalancing);
    }

    private IEnumerator DownloadBattlegroundFromWeb(AssetManager assetManager, CombatBackgroundBalancingData battleGroundBalancing)
    {
        // The state is set before the request so that concurrent callers see the download as
        // running. The wait below ends only when the completion callback moves the state on.
        m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] = BattleGroundLoadingState.LoadingFromWeb;

        assetManager.InvokeLoadAssetProviderOnDemandFromWebOnly(battleGroundBalancing.AssetProviderId, () =>
        {
            m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] = BattleGroundLoadingState.LoadedFromWeb;
        });
        yield return new WaitUntil(() => m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] != BattleGroundLoadingState.LoadingFromWeb);
    }

    private IEnumerator DownloadBattlegroundFromCache(AssetManager assetManager, CombatBackgroundBalancingData battleGroundBalancing)
    {
        // Follows the same pattern from the cache. If the completion callback never runs, the wait
        // below does not end.
        m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] = BattleGroundLoadingState.LoadingFromCache;

        assetManager.InvokeLoadAssetProviderOnDemandFromCacheOnly(battleGroundBalancing.AssetProviderId, () =>
        {
            m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] = BattleGroundLoadingState.LoadedFromCache;
        }); 
        yield return new WaitUntil(() => m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] != BattleGroundLoadingState.LoadingFromCache);
    }

    private void FinializeBattlegroundLoad(CombatBackgroundBalancingData battleGroundBalancing)
    {
        DebugLog.Log(GetType(), "Loaded Assetprovider: " + battleGroundBalancing.AssetProviderId + " for Battleground: " + battleGroundBalancing.AssetId);
        // Marks the provider as done for this component's lifetime, so later requests through
        // either method return at once.
        m_sceneAssetProvidersLoadedThisSession[battleGroundBalancing.AssetProviderId] = BattleGroundLoadingState.LoadedOnceThisSession;
    }

    public IEnumerator InitializePersistanceStorage()
    {
        yield return StartCoroutine(DIContainer.PersistantKeyValueStorage.Init());
    }

    /// <summary>
    /// Example: if the request is made at realtimeSinceStartup 30, the check returns Running until
    /// 40. If trusted time is still missing after that, it returns Failed, and the retry that
    /// follows the prompt sets a new limit. realtimeSinceStartup does not depend on timeScale.
    /// </summary>
    public IEnumerator InitTimingService()
    {
        // The request reports no failure: without trusted time 10 s (the web client's timeout)
        // after asking, it counts as failed, so the error prompt offers a retry.
        float giveUpTime = 0f;
        yield return StartCoroutine(DoCoroutineUntilSuccesfullElseShowError(() =>
        {
            DateTime trustedTime;
            return DIContainer.TimingService.TryGetTrustedTime(out trustedTime) ? CriticalCoroutineRunningState.Succesfull
                : Time.realtimeSinceStartup < giveUpTime ? CriticalCoroutineRunningState.Running : CriticalCoroutineRunningState.Failed;
        },
        ()=> CoroutineStub(() => { giveUpTime = Time.realtimeSinceStartup + 10f; DIContainer.TimingService.GetTrustedTime(time => { }); }),
        () => ShowStartupErrorPromptTillClicked("startup_inittiming",DIContainer.GetLocaService().Tr("startup_inittiming_error"),DIContainer.GetLocaService().Tr("startup_label_retry"))));

        // The synchroniser is optional; it is initialised only if one sits on this GameObject.
        TimeSynchronizer timeSynchronizer = GetComponent<TimeSynchronizer>();
        if (timeSynchronizer != null)
        {
            timeSynchronizer.Init();
        }
    }

    /// <summary>
    /// Picks the prompt that fits the current screen. With a splash screen it uses the loading-bar
    /// prompt, during the Loading game state the loading screen error, and otherwise a notification
    /// popup. The ContentLoader is taken from this GameObject, not from the registry.
    /// </summary>
    public IEnumerator ShowErrorTillClicked(string errorHeader, string errorText, string buttonText)
    {
        ContentLoader contentLoader = GetComponent<ContentLoader>();

        if (contentLoader != null && contentLoader.m_SplashScreenGameObject != null)
        {
            yield return StartCoroutine(ShowStartupErrorPromptTillClicked(errorHeader, errorText, buttonText));    
        }
        else if (contentLoader != null && contentLoader.m_GameStateNavigation != null && contentLoader.m_GameStateNavigation.CurrentGameState == GameState.Loading)
        {
            yield return StartCoroutine(ShowLoadingErrorPromptTillClicked(errorHeader, errorText, buttonText));
        }
        else
        {
            yield return StartCoroutine(ShowWarningPopupTillClicked(errorHeader, errorText, buttonText));
        }
    }

    /// <summary>
    /// Ends at once when there is no loading screen element or LoadingScreenUI. The menu-transition
    /// flag is false while waiting for the click, true for the 2 seconds after it, and then goes
    /// back to its earlier value. For example, a cached false gives false, then true, then false.
    /// </summary>
    private IEnumerator ShowLoadingErrorPromptTillClicked(string errorHeader, string errorText, string buttonText)
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        BaseUIElement loadingScreenObject = uiRoot.GetUIElementForState("LoadingScreen");
        if (loadingScreenObject == null)
        {
            yield break;
        }

        LoadingScreenUI loadingScreenUi = loadingScreenObject.GetComponent<LoadingScreenUI>();
        if (!loadingScreenUi)
        {
            yield break;
        }

        bool waitForButtonPress = true;
        bool cachedInMenuTransition = uiRoot.IsInMenuTransitionRunning;
        uiRoot.IsInMenuTransitionRunning = false;

        loadingScreenUi.ShowErrorOnLoadingScreen(errorHeader, errorText, buttonText, () =>
        {
            waitForButtonPress = false;
        });

        yield return new WaitWhile(() => waitForButtonPress);

        uiRoot.IsInMenuTransitionRunning = true;

        yield return new WaitForSeconds(2);

        uiRoot.IsInMenuTransitionRunning = cachedInMenuTransition;
    }

    /// <summary>
    /// Needs DIContainer.LoadingBar to be set; there is no null check. After the click it waits 0.2
    /// s, hides the message and waits 1.8 s, so it returns 2 s after the click.
    /// </summary>
    public IEnumerator ShowStartupErrorPromptTillClicked(string errorTag, string errorText, string buttonText)
    {
        bool waitForButtonPress = true;
        
        DIContainer.LoadingBar.QueueErrorWithButton(errorTag, 1, errorText,buttonText, () => {waitForButtonPress = false;});

        yield return new WaitWhile(() => waitForButtonPress);

        yield return new WaitForSeconds(0.2f);
        DIContainer.LoadingBar.HideLoadingStateInfo(errorTag);
        yield return new WaitForSeconds(1.8f);
    }

    /// <summary>
    /// After the click, it also waits until the UI has left the WarningPopup state before the 1.8 s
    /// pause with the transition flag set.
    /// </summary>
    public IEnumerator ShowWarningPopupTillClicked(string errorHeader, string errorText, string buttonText)
    {
        UIRoot uiroot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        bool waitForButtonPress = true;
        bool cachedInMenuTransition = uiroot.IsInMenuTransitionRunning;
        uiroot.IsInMenuTransitionRunning = false;
        UIRoot.ShowNotificationPopup(errorHeader, errorText, () => { waitForButtonPress = false; });

        yield return new WaitWhile(() => waitForButtonPress);
        yield return new WaitWhile(() => uiroot.CurrentState == "WarningPopup");
        uiroot.IsInMenuTransitionRunning = true;
        
        yield return new WaitForSeconds(1.8f);
         uiroot.IsInMenuTransitionRunning = cachedInMenuTransition;
    }

    /// <summary>
    /// Each pass calls the factory for a fresh enumerator, runs it to the end, then polls the check
    /// every frame until it stops returning Running. Failed shows the prompt and starts another
    /// pass, and Succesfull ends the loop. There is no retry limit. For example: the first pass
    /// fails, the prompt is shown and clicked, the second pass succeeds, and the loop exits.
    /// </summary>
    public IEnumerator DoCoroutineUntilSuccesfullElseShowError(Func<CriticalCoroutineRunningState> succesfullCheck, Func<IEnumerator> coroutine, Func<IEnumerator> errorPromtCoroutine)
    {
        var coroutineState = CriticalCoroutineRunningState.Running;
        while (coroutineState != CriticalCoroutineRunningState.Succesfull)
        {
            yield return StartCoroutine(coroutine());    
            
            yield return new WaitUntil(() =>
            {
                coroutineState = succesfullCheck();
                return coroutineState != CriticalCoroutineRunningState.Running;
            });
            
            if (coroutineState == CriticalCoroutineRunningState.Failed)
            {
                yield return StartCoroutine(errorPromtCoroutine());
            }
        }
    }

    public void InitializeClientConfigBalancing()
    {
        // Needs DIContainerHatch.ServiceSession to be set, because its parameters are read without
        // a null check.
        IdentitySessionParameters hatchParams = DIContainerHatch.ServiceSession.GetParams();
        var buildType = BuildType.Live;

        //For debugging etc we are using DevRelease app on real devices
        buildType = BuildType.Test;
         DIContainerBalancing.InitializeClientConfigBalancing(hatchParams.ClientId, hatchParams.DistributionChannel, buildType);
    }

    /// <summary>
    /// Limits login prompts across launches. With a limit of 3, the first three launches store
    /// counts 1, 2 and 3, and the fourth sees 3 &lt; 3 fail and skips. A launch with no stored
    /// count prompts whatever the limit is. The count is saved before authenticating.
    /// </summary>
    public IEnumerator AuthenticateToAchievementPlattform()
    {
        if (!DIContainer.PersistantKeyValueStorage.HasKey("gen_gamecenterlogin_prompt_count") ||
            DIContainer.PersistantKeyValueStorage.GetInt("gen_gamecenterlogin_prompt_count", 0) < DIContainerBalancing.ClientConfig.AmountOfAchievementLoginPromptsAtStartup)
        {
            if (!DIContainer.PersistantKeyValueStorage.HasKey("gen_gamecenterlogin_prompt_count"))
            {
                DIContainer.PersistantKeyValueStorage.SetInt("gen_gamecenterlogin_prompt_count", 1);
            }
            else
            {
                DIContainer.PersistantKeyValueStorage.SetInt("gen_gamecenterlogin_prompt_count",
                    DIContainer.PersistantKeyValueStorage.GetInt("gen_gamecenterlogin_prompt_count", 0) + 1);
            }

            DIContainer.PersistantKeyValueStorage.Save(b => { });
            if (DIContainer.SocialPlatform.localUser != null)
            {
                bool finishedAuthentification = false;
                // The step does not wait for this. The yield break below runs right away, and the
                // result is only logged.
                DIContainer.SocialPlatform.localUser.Authenticate(succes => { UserStartupAuthentificatedInSocialPlatform(succes); finishedAuthentification = true; });
            }
            else
            {
                DebugLog.Log("Achievement Authentification not started because not supported");
            }
        }
        yield break;
    }

    private void UserStartupAuthentificatedInSocialPlatform(bool succes)
    {
        DebugLog.Log("Gamecenter Authentification finished: " + succes);
    }

    internal IEnumerator InitializeNotificationService()
    {
        NotificationMgr notificationMgr = GetComponent<NotificationMgr>();

        // The && chain stops at the first false condition, so SetupNotificationsFromBalaning runs
        // only when the service is uninitialised, a manager exists and the notifications unlock
        // item's value is above 0. DIContainer.Player must be set.
        if (!DIContainer.NotificationService.IsInitialized &&
            notificationMgr != null &&
            DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_notifications", string.Empty) > 0 &&
            notificationMgr.SetupNotificationsFromBalaning(DIContainerBalancing.ClientConfig))
        {
            DIContainer.NotificationService.Init();
            yield return null;
        }
    }

    public IEnumerator InitializeNotificationManager()
    {
        NotificationMgr notificationMgr = GetComponent<NotificationMgr>();

        // Requires the notification service to be initialised already, so this must run after
        // InitializeNotificationService. SetupNotificationsFromBalaning is called before that
        // check.
        if (notificationMgr != null &&
            !notificationMgr.IsInitialized &&
            notificationMgr.SetupNotificationsFromBalaning(DIContainerBalancing.ClientConfig) &&
            DIContainer.NotificationService.IsInitialized)
        {
            notificationMgr.Init();
            yield return null;
        }
    }

    public IEnumerator InitPaymentService()
    {
        // Initialises payments with the provider from the client config, which
        // InitializeClientConfigBalancing must have set up.
        DIContainerHatch.PaymentService.Initalize(DIContainerBalancing.ClientConfig.PaymentProvider);
        yield break;
    }
}
