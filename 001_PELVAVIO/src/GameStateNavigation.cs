/*
 * Drives the game's switches between initialization, loading, map, town and combat by appending
 * ordered steps to a LoadingChain and returning that chain for the caller to run. Most Go-to
 * methods follow one pattern. They enter Loading through GoToGameState, tear down the state being
 * left in ResolveCurrentGameState, load scenes and UI, and finally enter the target state, which
 * fires OnGameStateChanged. CurrentGameState is the state all these steps read and write. The step
 * coroutines are C# iterators, so their bodies run only when the chain reaches them, while
 * arguments such as the previous state are fixed when the chain is built. The component also
 * drives music and ambience, applies prop states and map animations from chapter progress, and
 * runs the arena purchase and quest-dialog coroutines.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using Chimera.UI;
using Bellanor.UI;
using Debug = UnityEngine.Debug;

public class GameStateNavigation : MonoBehaviour
{
    #region InternalTypes
    /// <summary>
    /// Invoked by GoToGameState after each real state change, with the new state. Assigning
    /// CurrentGameState directly does not invoke it.
    /// </summary>
    [SerializeField]
    private UnityEngine.Events.UnityAction<GameState> OnGameStateChanged;
    #endregion

    #region PrivateMemberVariables

    private AssetManager m_assetManager = null;

    /// <summary>
    /// Starts at Initialization. Because of this, the first GoToGameState to any other state hides
    /// the loading screen unless KeepLoadingScreen is set.
    /// </summary>
    private GameState m_currentGameState = GameState.Initialization;
    
    /// <summary>
    /// Created and initialized in Start from m_propStateReference when not already assigned.
    /// SetPropStates looks up named prop states in it.
    /// </summary>
    PropStateManager m_propStateManager = null;
    [SerializeField]
    PropStateReferences m_propStateReference = null;

    /// <summary>
    /// Holds the ids returned by the audio manager for ambient loops. StartMapAmbientSounds always
    /// stops and clears the list before adding one id, so at most one map ambience id is held at a
    /// time.
    /// </summary>
    List<int> m_ambientLoops = new List<int>();
    /// <summary>
    /// Fade value passed to StopLoopById when ambient loops are stopped.
    /// </summary>
    float m_ambientFadeTime = 0.5f;

    #endregion

    /// <summary>
    /// Reply to the league opponents request. It is written by the callback in
    /// GetLeaguePvPOpponentsServerRequest and read by StartArenaBattleExecutionCoroutine. That
    /// coroutine resets it to null before asking, so an earlier reply is not taken for the new one.
    /// </summary>
    private GetLeaguePvPOpponentsSharedDataObject m_leaguePvPOpponentsResult = null;

    #region PublicMethods
    public GameState CurrentGameState
    {
        get { return m_currentGameState; }
        // The setter only stores the value. It fires no event and changes neither the loading
        // screen nor audio; GoToGameState does those.
        set
        {
            m_currentGameState = value;
        }
    }
    #endregion

    private void Awake()
    {
        // Keeps this object alive across the scene loads the chains perform (UnloadBuffer, Island,
        // Town, combat scenes), so the current state and the registered callback persist.
        DontDestroyOnLoad(gameObject);
        m_assetManager = GetComponent<AssetManager>();
        KeepLoadingScreen = false;
    }

    private void Start()
    {  
        // Builds the manager only when none exists yet. Initialize receives the serialized
        // references before any SetPropStates call can use the manager.
        if(m_propStateManager == null)
        {
            m_propStateManager = this.gameObject.AddComponent<PropStateManager>();
            m_propStateManager.Initialize(m_propStateReference);
        }
        // Registers this component so other code can reach it through MonoBehaviourRegistry.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    /// <summary>
    /// Read only when leaving Initialization. When true, GoToGameState leaves the loading screen up
    /// instead of fading it out. Awake resets it to false.
    /// </summary>
    public bool KeepLoadingScreen { get; set; }
    
    /// <summary>
    /// Changes the current game state.
    /// Should not be called directly in most cases.
    /// </summary>
    /// <param name="state"></param>
    public IEnumerator GoToGameState(GameState state)
    {
        // Re-entering the current state does nothing: no audio change, no loading-screen change
        // and no OnGameStateChanged call.
        if (CurrentGameState == state)
        {
            DebugLog.Log(this.GetType(), "Setting Gamestate finished");
            yield break;
        }

        //start ambient sounds when not on town
        if (state == GameState.Map || state == GameState.Combat)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().DestroySplashScreen();
            // Island music and ambience start only when Map is entered from a state other than
            // Town. On the Town-to-Map path, GoToMapFromTown starts the island ambience itself and
            // leaves the music as it is.
            if (state == GameState.Map && m_currentGameState != GameState.Town)
            {
                PlayMusic("Music_Island");
                StartMapAmbientSounds("Ambient_Island");
            }
        }
        // Going from Map back to Initialization silences the music.
        if (state == GameState.Initialization && CurrentGameState == GameState.Map)
        {
            DIContainer.GetAudioManager().StopMusic();
        }

        // Leaving Initialization fades the loading screen out and waits for its hide animation
        // before the new state is stored. With KeepLoadingScreen set, the screen stays.
        if (CurrentGameState == GameState.Initialization && state != CurrentGameState && !KeepLoadingScreen)//don't fade out while switching the gamestate
        {
            yield return StartCoroutine(SetLoadingScreenVisibility(false));
        }
        CurrentGameState = state;
        // Entering Initialization shows the loading screen and waits until its animator reports
        // the Visible state.
        if (CurrentGameState == GameState.Initialization)//don't fade out while switching the gamestate
        {
            yield return StartCoroutine(SetLoadingScreenVisibility(true));
        }

        if (OnGameStateChanged != null)
        {
            // Listeners run only after the state is stored and any loading-screen animation has
            // finished.
            OnGameStateChanged(state);
        }

        DebugLog.Log(GetType(), "Setting Gamestate finished. Active state: " + CurrentGameState);
    }

    /// <summary>
    /// Shows or hides the "LoadingScreen" UI element, then waits for its "Visibility" animator
    /// layer to reach "Visible" or "Hidden". It returns at once in four cases: there is no UIRoot,
    /// there is no such element, the element already has the requested visibility, or it has no
    /// Animator.
    /// </summary>
    IEnumerator SetLoadingScreenVisibility(bool visible)
    {
        UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (root == null)
            yield break;

        BaseUIElement loading = root.GetUIElementForState("LoadingScreen");
        if (loading == null || loading.IsShown == visible)
            yield break;

        if (visible)
            root.ShowUIElement("LoadingScreen");
        else
            root.HideUIElement("LoadingScreen");

        Animator anim = loading.GetComponent<Animator>();
        if (anim == null)
            yield break;

        int layerIndex = anim.GetLayerIndex("Visibility");
        // The wait also ends once the element is inactive in the hierarchy, so a deactivated
        // loading screen does not hold up the caller.
        yield return new WaitWhile(
            () => loading.gameObject.activeInHierarchy && !anim.GetCurrentAnimatorStateInfo(layerIndex).IsName(visible ? "Visible" : "Hidden")
        );
    }

    /// <summary>
    /// Picks a battleground for the hotspot named combatID and appends combat-loading steps to
    /// loadingChain. There are three paths: PvP or Arena missions, other missions (PvE), and
    /// resuming a stored combat when combatStart is given. If the hotspot or every candidate
    /// battleground is missing, it logs and returns the chain with no steps added.
    /// </summary>
    public LoadingChain GoToCombat(string combatID, int hotspotUID, int difficulty, List<int> flockerIds, FriendSharedGameData coopPartner, LoadingChain loadingChain, string combatTemplate = "", PersistentCombatContainer combatStart = null)
    {
        CombatBackgroundBalancingData battleGroundBalancing = null;

        //check if combatID is available
        ScoutTargetHotspotBalancingData scoutTargetHotspotBalancingData;
        // An unknown combat id returns here without adding steps, so the caller's chain continues
        // with no combat.
        if (!DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.TryGetBalancingData(combatID, out scoutTargetHotspotBalancingData))
        {
            Debug.LogError("return because scoutTargetHotspot not found");
            return loadingChain;
        }

        //combat balancing
        var combatBar = new List<CombatBackgroundBalancingData>();
        // First collects the backgrounds whose balancing keys appear in the hotspot's filter list.
        // A null list yields nothing here.
        foreach (var combatBarKey in scoutTargetHotspotBalancingData.CombatBackgroundFilterList ?? new List<string>())
        {
            CombatBackgroundBalancingData d;
            if (DIContainerBalancing.CombatBackgroundBalancingDataProvider.TryGetBalancingData(combatBarKey, out d))
            {
                combatBar.Add(d);
            }
        }
        // Then appends, to the same list, every background whose Filter is in the filter list and
        // whose show requirements the player meets.
        foreach (var checkPossibility in DIContainerBalancing.CombatBackgroundBalancingDataProvider.GetBalancingDataList())
        {
            // A null filter list lets every battleground through with no requirement check.
            if (scoutTargetHotspotBalancingData.CombatBackgroundFilterList == null ||
                (scoutTargetHotspotBalancingData.CombatBackgroundFilterList.Contains(checkPossibility.Filter)
                && DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, checkPossibility.ShowRequirements))
            )
            {
                combatBar.Add(checkPossibility);
            }
        }
        // Reached when neither loop found a background; the chain is returned unchanged.
        if (combatBar.Count == 0)
        {
            DebugLog.Error(this.GetType(), "No possible battleground found. CombatID: " + combatID + " HotspotID: " + hotspotUID);
            return loadingChain;
        }

        // The integer Random.Range excludes its upper bound. With 3 candidates the index is 0, 1
        // or 2, and each list entry is equally likely.
        battleGroundBalancing = combatBar[UnityEngine.Random.Range(0, combatBar.Count)];
        

        // Initial value for the battleground to load. The callback given to GetCombatBattleground
        // later overwrites it with the asset id of the balancing it resolves.
        loadingChain.CachedBattleground = battleGroundBalancing.AssetId;

        //start combat via server request
        var coopPartnerId = string.Empty;

        // Solo fights send an empty partner id to the server.
        if (coopPartner != null)
        {
            coopPartnerId = coopPartner.Data.SocialId;
        }
        GameState nextGameState;
        // Captured now because the steps run later, after GoToGameState(Loading) has already
        // changed CurrentGameState. ResolveCurrentGameState needs the state being left, such as
        // Map, in order to unload it.
        var currentGameState = CurrentGameState;

        if (combatStart == null)
        {
            // PvP and Arena missions both end in CombatPvP and use StartCombatPvP. The Arena flag
            // is also passed to GetCombatBattleground.
            if (scoutTargetHotspotBalancingData.MissionType == MissionTemplateType.PvP ||
                scoutTargetHotspotBalancingData.MissionType == MissionTemplateType.Arena)
            {
                //PVP combat
                nextGameState = GameState.CombatPvP;

                // The loading bar goes 0.7, 0.75, 0.8, 0.9, 1. The order is: enter Loading, clear
                // asset providers, load UnloadBuffer, resolve the old state, load the combat UI
                // scenes and fetch the combat from the server, resolve and load the battleground,
                // start the combat, show the tutorial, begin combat, enter CombatPvP. Music comes
                // last.
                return loadingChain.AddSynchronous(GoToGameState(GameState.Loading))
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 0.7f))
                .AddSynchronous(() => loadingChain.ClearAllAssetProviders())
                .AddSynchronous(loadingChain.LoadLevelCoroutine("UnloadBuffer", false, false))
                .AddParallel(ResolveCurrentGameState(loadingChain, currentGameState, nextGameState))
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 0.75f))
                .AddSynchronous(() => StartBattleAmbientSounds(battleGroundBalancing.LoopingSounds, battleGroundBalancing.OneShotSounds))
                .AddSynchronous(loadingChain.LoadUiScene("Combat"))
                .AddParallel(loadingChain.LoadUiScene("CombatWon"))
                .AddParallel(loadingChain.LoadUiScene("CombatLost"))
                .AddParallel(loadingChain.LoadUiScene("CombatPause"))
                .AddParallel(loadingChain.FetchCombatToStart(combatID, hotspotUID, difficulty, flockerIds, coopPartnerId, battleGroundBalancing.AssetId, combatTemplate))
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 0.8f))
                .AddSynchronous(loadingChain.GetCombatBattleground(null, scoutTargetHotspotBalancingData.MissionType == MissionTemplateType.Arena, (balancing) => loadingChain.CachedBattleground = balancing.AssetId))
                .AddSynchronous(loadingChain.LoadCachedBattleground(false, true))
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 0.9f))
                .AddSynchronous(loadingChain.StartCombatPvP(coopPartner))
                .AddSynchronous(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("StartCombat", "pvp"))
                .AddSynchronous(() => MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().BeginCombat())
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 1f))
                .AddSynchronous(GoToGameState(nextGameState))
                .AddSynchronous(() => PlayMusic(battleGroundBalancing.Music));
            }
            //PVE combat
            nextGameState = GameState.Combat;

            // Same order as the PvP chain, except that it also loads the WaveCombatMap UI scene,
            // uses StartCombatPvE with the "pve" tutorial, and ends in Combat.
            return loadingChain.AddSynchronous(GoToGameState(GameState.Loading))
            .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 0.7f))
            .AddSynchronous(() => loadingChain.ClearAllAssetProviders())
            .AddSynchronous(loadingChain.LoadLevelCoroutine("UnloadBuffer", false, false))
            .AddParallel(ResolveCurrentGameState(loadingChain, currentGameState, nextGameState))
            .AddSynchronous(() => StartBattleAmbientSounds(battleGroundBalancing.LoopingSounds, battleGroundBalancing.OneShotSounds))
            .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 0.75f))
            .AddSynchronous(loadingChain.LoadUiScene("Combat"))
            .AddParallel(loadingChain.LoadUiScene("WaveCombatMap"))
            .AddParallel(loadingChain.LoadUiScene("CombatWon"))
            .AddParallel(loadingChain.LoadUiScene("CombatLost"))
            .AddParallel(loadingChain.LoadUiScene("CombatPause"))
            .AddParallel(loadingChain.FetchCombatToStart(combatID, hotspotUID, difficulty, flockerIds, coopPartnerId, battleGroundBalancing.AssetId, combatTemplate))
            .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 0.8f))
            .AddSynchronous(loadingChain.GetCombatBattleground(null, scoutTargetHotspotBalancingData.MissionType == MissionTemplateType.Arena, (balancing) => loadingChain.CachedBattleground = balancing.AssetId))
            .AddSynchronous(loadingChain.LoadCachedBattleground(false, true))
            .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 0.9f))
            .AddSynchronous(loadingChain.StartCombatPvE(coopPartner))
            .AddSynchronous(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("StartCombat", "pve"))
            .AddSynchronous(() => MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().BeginCombat())
            .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadcombat"), 1f))
            .AddSynchronous(GoToGameState(nextGameState))
            .AddSynchronous(() => PlayMusic(battleGroundBalancing.Music));
        }

        // Resuming a stored combat skips the server fetch, loading-bar updates,
        // ResolveCurrentGameState, ambience and music. It also does not load WaveCombatMap, and
        // the battleground comes from the stored combat start data.
        nextGameState = GameState.Combat;
        //continue combat
        return loadingChain.AddSynchronous(GoToGameState(GameState.Loading))
            .AddSynchronous(() => loadingChain.ClearAllAssetProviders())
            .AddSynchronous(loadingChain.LoadLevelCoroutine("UnloadBuffer", false, false))
            .AddSynchronous(loadingChain.LoadUiScene("Combat"))
            .AddParallel(loadingChain.LoadUiScene("CombatWon"))
            .AddParallel(loadingChain.LoadUiScene("CombatLost"))
            .AddParallel(loadingChain.LoadUiScene("CombatPause"))
            .AddSynchronous(loadingChain.GetCombatBattleground(combatStart.CombatStartSharedDataObject, false, (balancing) => loadingChain.CachedBattleground = balancing.AssetId))
            .AddSynchronous(loadingChain.LoadCachedBattleground(false, true))
            .AddSynchronous(loadingChain.StartCombatPvE(coopPartner, combatStart))
            .AddSynchronous(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("StartCombat", "pve"))
            .AddSynchronous(() => MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().BeginCombat())
            .AddSynchronous(GoToGameState(nextGameState));
    }

    void SetCombatBattleground(LoadingChain loadingChain)
    {
    }

    /// <summary>
    /// Sends the player straight into a startup combat while they hold a positive amount of
    /// "item_unlock_startup_combat". It uses the item's asset base id as combat id, with hotspot 0,
    /// difficulty 0 and the selected flockers. Otherwise it builds the initial map load.
    /// </summary>
    public LoadingChain GoToGame(LoadingChain loadingChain, bool ignoreTown = false)
    {
        IInventoryItemSharedGameData data;
        if (DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, "item_unlock_startup_combat", out data)
            && data.ItemValue > 0)
        {
            return GoToCombat(data.ItemBalancing.AssetBaseId, 0, 0, DIContainer.Player.SelectedFlockerList, null, loadingChain);
        }

        return GoToMap(loadingChain, true, ignoreTown);
    }

    /// <summary>
    /// From Town (unless ignoreTown), it delegates to the camera-only GoToMapFromTown. Otherwise it
    /// stops music and reloads Island, Town, GachaInterior_New and the Map UI. With initial set, it
    /// loads these in parallel and updates the loading bar. Without it, it loads them one after
    /// another after UnloadBuffer.
    /// </summary>
    public LoadingChain GoToMap(LoadingChain loadingChain, bool initial = false, bool ignoreTown = false, bool ignoreArena = false)
    {
        if (!ignoreTown && CurrentGameState == GameState.Town)
        {
            return GoToMapFromTown(loadingChain);
        }

        DIContainer.GetAudioManager().StopMusic();

        // The arena UI is reopened after returning when the last combat start data belongs to an
        // Arena mission and the player has no free tutorial ticket left (value 0 or less).
        // ignoreArena skips this check entirely.
        bool openArenaOnReturn = false;
        if (!ignoreArena)
        {
            var combatStart = loadingChain.GetCombatStartDataObject();
            if (combatStart != null)
            {
                var scoutTarget = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(combatStart.MissionBalancingId);
                if (scoutTarget.MissionType == MissionTemplateType.Arena &&
                    DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_tutorial_free_ticket") <= 0)
                {
                    openArenaOnReturn = true;
                }
            }
        }

        var contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        // Captured before GoToGameState(Loading) runs, so StartMap receives the state being left
        // rather than Loading.
        GameState currentState = CurrentGameState;

        AudioManager audioMan = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AudioManager>();
        // Removes the Soundscape that StartBattleAmbientSounds attached for combat, so battle
        // sounds do not carry onto the map.
        if (audioMan) Destroy(audioMan.gameObject.GetComponent<Soundscape>());

        // Same snapshot, given to ResolveCurrentGameState so it unloads the right content; for
        // example, combat when coming from Combat.
        var tmpState = CurrentGameState;

        if (initial)
        {
            // First load: the loading bar goes 0.7 to 1, and the three level loads and the Map UI
            // run as parallel steps.
            return loadingChain.AddSynchronous(GoToGameState(GameState.Loading))
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadisland"), 0.7f))
                .AddSynchronous(WaitForTransitionFinished())
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadisland"), 0.75f))
                .AddSynchronous(ResolveCurrentGameState(loadingChain, tmpState, GameState.Map))
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadisland"), 0.8f))
                .AddSynchronous(() => loadingChain.ClearAllAssetProviders())
                .AddSynchronous(() => LoadBattlegroundsThatAreNeeded(loadingChain))
                .AddParallel(loadingChain.LoadLevelCoroutine("Island", false, true))
                .AddParallel(loadingChain.LoadLevelCoroutine("Town", true, true))
                .AddParallel(loadingChain.LoadLevelCoroutine("GachaInterior_New", true, true))
                .AddParallel(loadingChain.LoadUiScene("Map"))
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadisland"), 0.9f))
                .AddSynchronous(loadingChain.StartTown())
                .AddSynchronous(() => DIContainer.LoadingBar.UpdateLoadingInfoProgress("startup_loading", DIContainer.GetLocaService().Tr("startup_loadisland"), 1f))
                .AddSynchronous(loadingChain.StartMap(currentState, false))
                .AddSynchronous(LoadMapAnimations())
                .AddSynchronous(GoToGameState(GameState.Map));
        }
        // Later loads: no loading-bar updates and strictly sequential steps. The arena flag
        // reaches StartMap so the arena can reopen on return.
        return loadingChain
            .AddSynchronous(GoToGameState(GameState.Loading))
            .AddSynchronous(WaitForTransitionFinished())
            .AddSynchronous(ResolveCurrentGameState(loadingChain, tmpState, GameState.Map))
            .AddSynchronous(() => loadingChain.ClearAllAssetProviders())
            .AddSynchronous(() => LoadBattlegroundsThatAreNeeded(loadingChain))
            .AddSynchronous(loadingChain.LoadLevelCoroutine("UnloadBuffer", false, true))
            .AddSynchronous(loadingChain.LoadLevelCoroutine("Island", false, false))
            .AddSynchronous(loadingChain.LoadLevelCoroutine("GachaInterior_New", true, false))
            .AddSynchronous(loadingChain.LoadLevelCoroutine("Town", true, false))
            .AddSynchronous(loadingChain.LoadUiScene("Map"))
            .AddSynchronous(loadingChain.StartTown())
            .AddSynchronous(UpdateLeagueInfosIfNecessary(openArenaOnReturn))
            .AddSynchronous(loadingChain.StartMap(currentState, openArenaOnReturn))
            .AddSynchronous(LoadMapAnimations())
            .AddSynchronous(GoToGameState(GameState.Map));
    }

    /// <summary>
    /// Applies the prop state and scene animations for the player's chapter progress. Each
    /// SceneStates entry reads "scene, trigger, condition" once spaces are removed. For example,
    /// "SceneA, Open, item_key" loads SceneA additively and finds the GameObject named SceneA. It
    /// then fires Open, and fires Resolved only if the player holds item_key.
    /// </summary>
    private IEnumerator LoadMapAnimations()
    {
        MapAnimationBalancingData mapState = this.FindCurrentPropState();
        if (mapState == null)
            yield break;

        SetPropStates(mapState.IslandStateId);

        for (int i = 0; i < mapState.SceneStates.Count; ++i)
        {
            string[] splitter = null;
            // Removing spaces first means "A, B" yields "B" rather than " B" as the second part.
            splitter = mapState.SceneStates[i].Replace(" ", string.Empty).Split(',');

            if (splitter.Length == 0)
                continue;

            DebugLog.Log(GetType(), "Loading sceneid: " + splitter[0]);
            UnityEngine.SceneManagement.SceneManager.LoadScene(splitter[0], UnityEngine.SceneManagement.LoadSceneMode.Additive);
            // Unity finishes LoadScene on the next frame, so this one-frame wait lets the
            // GameObject.Find below see the new scene's objects.
            yield return null;

            // The scene's animated root object must carry exactly the scene id as its name.
            GameObject sceneObject = GameObject.Find(splitter[0]);

            if (sceneObject == null)
            {
                DebugLog.Error(GetType(), "Could not find the game object for: " + splitter[0]);
                continue;
            }

            Animator sceneAnimator = sceneObject.GetComponent<Animator>();

            if (sceneAnimator == null)
            {
                DebugLog.Error(GetType(), "Could not find the scene animator for: " + splitter[0]);
                continue;
            }

            // An empty or missing second part fires no trigger.
            if (splitter.Length > 1 && splitter[1] != string.Empty)
            {
                sceneAnimator.SetTrigger(splitter[1]);
            }

            // While chapter-fully-unlocked dialogs are pending, Resolved is withheld for this
            // entry and the loop moves on to the next one.
            if (DIContainer.Player.DialogRegistry.ContainsKey(DialogTrigger.Quest_Chapter_FullyUnlocked) &&
                    DIContainer.Player.DialogRegistry[DialogTrigger.Quest_Chapter_FullyUnlocked].Count > 0)
            {
                continue;
            }
            // The checks below end the whole coroutine, not just this entry. An entry with no
            // condition, a "false" condition in any letter case, or an "item_" condition the
            // player holds zero of stops processing, so later entries are neither loaded nor
            // animated.
            if (splitter.Length <= 2)
            {
                yield break;
            }
            if (splitter[2].ToLower().Equals("false"))
            {
                yield break;
            }
            if (splitter[2].StartsWith("item_") && DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, splitter[2]) == 0)
            {
                yield break;
            }
            // Any other condition, such as "true" or an owned item, fires Resolved and continues
            // with the next entry.
            sceneAnimator.SetTrigger("Resolved");
        }
    }

    /// <summary>
    /// Tests whether a [chapter, step] pair lies between begin and end inclusive. Chapters are
    /// compared first; steps matter only on a tie. With begin [2,3] and end [4,1], [2,5] and [3,99]
    /// pass, while [2,2] and [4,2] fail. Null lists or lists not of length two give false.
    /// </summary>
    public bool ProgressIsInRange(List<int> progress, List<int> requirementBegin, List<int> requirementEnd)
    {
        if (progress == null || requirementBegin == null || requirementEnd == null)
            return false;
        if (progress.Count != 2 || requirementBegin.Count != 2 || requirementEnd.Count != 2)
            return false;

        if (progress[0] < requirementBegin[0] ||
            progress[0] > requirementEnd[0])
            return false;
        if (progress[0] == requirementBegin[0] && progress[1] < requirementBegin[1])
            return false;
        if (progress[0] == requirementEnd[0] && progress[1] > requirementEnd[1])
            return false;

        return true;
    }

    //Method used to set all prop states to a given state.

    public void SetPropStates(string stateName)
    {
        // An unknown state name logs an error and changes no props.
        PropState state = m_propStateManager.GetPropState(stateName);

        if (state == null)
        {
            DebugLog.Error(GetType(), "Unable to find a prop state for: " + stateName);
            return;
        }

        // Each PropStateSetter found is matched by its GameObject name to an entry of the state.
        // Setters without an entry keep their current state. FindObjectsOfType does not return
        // inactive objects.
        PropStateSetter[] props = GameObject.FindObjectsOfType<PropStateSetter>();
        foreach (PropStateSetter setter in props)
        {
            if (state.m_propStateEntries.ContainsKey(setter.gameObject.name))
            {
                setter.SetState(state.m_propStateEntries[setter.gameObject.name].m_stateName);
            }
        }
    }

    //Checks the chapter progression and shows given data if progression is met
    public MapAnimationBalancingData FindCurrentPropState()
    {
        // Picks the first map-animation record, in provider order, whose Start to Finish range
        // contains the player's [chapter, step] progress.
        var animStates = DIContainerBalancing.MapAnimationBalancingDataProvider.GetBalancingDataList();

        // Adding one turns the zero-based chapter item value into a one-based chapter, so value 0
        // is chapter 1 and reads index 0 of the region link list.
        int mainLandProgress = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_campaign_chapter") + 1;
        List<int> regionLinkList = new List<int>();
        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntList("chapter_region_link", out regionLinkList);

        if (regionLinkList == null || regionLinkList.Count == 0)
        {
            DebugLog.Error(this.GetType(), "Unable to get the chapter region link");
            return null;
        }

        // Chapters beyond the link list have no animation record.
        if (mainLandProgress > regionLinkList.Count)
            return null;

        // For example, item_campaign_chapter 2 gives mainLandProgress 3. regionLinkList[2] then
        // supplies the id whose item_story_step_chapter_<id> value becomes the step.
        int storyStepChapterId = regionLinkList[mainLandProgress - 1];
        int storyStepChapterProgress = DIContainerLogic.InventoryService.GetItemValue(
      DIContainer.Player.Inventory,
      "item_story_step_chapter_" + storyStepChapterId
      );

        var progress = new List<int>() { mainLandProgress, storyStepChapterProgress };

        foreach (var animData in animStates)
        {
            // The first matching record wins, so overlapping ranges resolve in list order.
            if (!ProgressIsInRange(progress, animData.Start, animData.Finish))
                continue;

            return animData;
        }

        return null;
    }

    /// <summary>
    /// Going to a loadingstate unloads the active level and sets the game state to loading
    /// </summary>
    /// <returns></returns>
    public LoadingChain GoToLoadingState(LoadingChain loadingChain)
    {
        // Snapshot of the state being left. With Restart as the target, ResolveCurrentGameState
        // unloads the map from Map or Town and unloads combat from either combat state.
        var tmpState = CurrentGameState;

        return loadingChain.AddSynchronous(GoToGameState(GameState.Loading))
            .AddSynchronous(WaitForTransitionFinished())
            .AddSynchronous(ResolveCurrentGameState(loadingChain, tmpState, GameState.Restart))
            .AddSynchronous(loadingChain.LoadLevelCoroutine("UnloadBuffer", false, false))
            .AddSynchronous(() => loadingChain.ClearAllAssetProviders());
    }

    /// <param name="gameState"></param>
    private void SetGameState(GameState gameState)
    {
        // Like the property setter, this fires no event.
        CurrentGameState = gameState;
    }

    /// <summary>
    /// Requests downloads for each battleground whose download requirements the player meets.
    /// InvokeDownloadBattlegroundFromWebIfNeccesary decides per background whether anything needs
    /// fetching. GoToMap adds this as an action, so it runs once per full map load.
    /// </summary>
    private void LoadBattlegroundsThatAreNeeded(LoadingChain loadingChain)
    {
        var cLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        var combatBar = DIContainerBalancing.CombatBackgroundBalancingDataProvider.GetBalancingDataList();

        foreach (var cBar in combatBar)
        {
            if (!DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, cBar.DownloadRequirements))
            {
                continue;
            }
            loadingChain.InvokeDownloadBattlegroundFromWebIfNeccesary(cLoader.GetComponent<AssetManager>(), cBar);
        }
    }

    IEnumerator UpdateLeagueInfosIfNecessary(bool openArenaOnReturn)
    {
        yield break;
    }

    /// <summary>
    /// Does nothing unless openArenaOnReturn is set. Otherwise it loads the PvPArena UI scene if
    /// needed, lets the arena controller finish a resolved league, and waits until the UI is back
    /// in its base state.
    /// </summary>
    public IEnumerator OpenArenaUi(bool openArenaOnReturn)
    {
        if (!openArenaOnReturn)
            yield break;

        //wait while new league pvp opponents are displayed to the player - this is triggered in league arena instance - arena ui needs to be open
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        yield return uiRoot.LoadUISceneOnDemandIfNecessary("PvPArena");
        var arena = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ArenaPositionController>();

        //triggers the refresh of the UI or the display of the OfferSummaryPopup if there are rewards to be picked up
        // also displays UI warning/report if an error occured
        yield return StartCoroutine(arena.FinishLeagueIfResolvedCoroutine());

        // Waiting for the base state keeps the caller from continuing while popups opened by the
        // league finish are still showing.
        yield return new WaitUntil(uiRoot.IsInBaseState);
    }

    #region TransitionStateManagement

    /// <summary>
    /// Town and Map use scenes that are already loaded, so this path only swaps camera, UI and
    /// input. ResolveCurrentGameState with Town as current and Map as next unloads nothing.
    /// </summary>
    private LoadingChain GoToMapFromTown(LoadingChain loadingChain)
    {
        return loadingChain
            .AddSynchronous(ResolveCurrentGameState(loadingChain, CurrentGameState, GameState.Map))
            .AddSynchronous(loadingChain.HideMapUI("Island"))
            .AddSynchronous(loadingChain.ZoomFromTownToMap())
            .AddSynchronous(loadingChain.EnterMap())
            .AddSynchronous(loadingChain.LeaveTown())
            .AddSynchronous(loadingChain.ShowMapUI("Island"))
            .AddSynchronous(loadingChain.EnableInput(true))
            .AddSynchronous(GoToGameState(GameState.Map))
            .AddSynchronous(() => StartMapAmbientSounds("Ambient_Island"));
    }

    /// <summary>
    /// Polls once per frame while UIRoot's state is "Transition", so the chain does not tear down
    /// content during a running UI transition.
    /// </summary>
    private IEnumerator WaitForTransitionFinished()
    {
        var root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        while (root.CurrentState == "Transition")
        {
            yield return null;
        }
        DebugLog.Log(GetType(), "Pending Transistions Finshed!");
    }

    /// <summary>
    /// Mirror of GoToMapFromTown; Map to Town also unloads nothing, because the Map branch in
    /// ResolveCurrentGameState excludes Town. The town is activated before the camera moves, and
    /// the map camera is switched off as a parallel step of the zoom.
    /// </summary>
    public LoadingChain GoToTown(LoadingChain loadingChain)
    {
        return loadingChain
            .AddSynchronous(ResolveCurrentGameState(loadingChain, CurrentGameState, GameState.Town))
            .AddSynchronous(loadingChain.HideMapUI("Town"))
            .AddSynchronous(loadingChain.SetTownActive(true))
            .AddSynchronous(loadingChain.MoveMapCameraToValidTownZoomPosition())
            .AddSynchronous(loadingChain.ZoomFromMapToTown())
            .AddParallel(loadingChain.DeactivateMapCamera())
            .AddSynchronous(loadingChain.EnterTown())
            .AddSynchronous(loadingChain.LeaveMap())
            .AddSynchronous(loadingChain.ShowMapUI("Town"))
            .AddSynchronous(loadingChain.EnableInput(true))
            .AddSynchronous(GoToGameState(GameState.Town))
            .AddSynchronous(() => StartMapAmbientSounds("Ambient_Town"));
    }

    public LoadingChain GoToGachaFromTown(LoadingChain loadingChain, GachaRoolOptionState state)
    {
        return loadingChain;
    }

    /// <summary>
    /// Tears down the state being left. Combat states unload combat and drop all UI overlays. Map
    /// unloads the map unless heading to Town. Town unloads the map only on Restart. Initialization
    /// hides the loading screen. Other pairs, such as Town to Map or Loading to anything, only log.
    /// </summary>
    private IEnumerator ResolveCurrentGameState(LoadingChain loadingChain, GameState currentState, GameState nextState)
    {
        if (currentState == GameState.Combat || currentState == GameState.CombatPvP)
        {
            yield return StartCoroutine(loadingChain.UnloadCombat(true));
            var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            uiRoot.RemoveAllOverlays();
        }
        else if (currentState == GameState.Map && nextState != GameState.Town)
        {
            yield return StartCoroutine(loadingChain.UnloadMap());
        }
        else if (currentState == GameState.Town && nextState == GameState.Restart)
        {
            yield return StartCoroutine(loadingChain.UnloadMap());
        }
        else if(currentState == GameState.Initialization)
        {
            yield return StartCoroutine(SetLoadingScreenVisibility(false));
        }
        
        DebugLog.Log(this.GetType(), "Resolve current gamestate finished. New state: " + nextState);
    }

    #endregion

    #region MenuOptionActions

    /// <summary>
    /// Mirrors the server-request flag onto input: true disables input through the ContentLoader's
    /// chain, and false enables it again.
    /// </summary>
    private void SetWebRequestRunning(bool running)
    {
        DIContainerWeb.IsRequestRunningOnServer = running;

        //disable outside the website event that a required loading chain is running
        var loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        if (loader != null)
            loader.m_LoadingChain.EnableInputInstantly(!running);
    }

    public void StartArenaBattleExecution(OfferBalancingData paymentOffer, Requirement usedRequirement, int currentPoints, int currentRank)
    {
        StartCoroutine(StartArenaBattleExecutionCoroutine(paymentOffer, usedRequirement, currentPoints, currentRank));
    }

    /// <summary>
    /// Buys the arena entry offer, then fetches league opponents and hands them to the battle
    /// preparation UI. A server error or an offer error clears the web-request flag before
    /// stopping.
    /// </summary>
    public IEnumerator StartArenaBattleExecutionCoroutine(OfferBalancingData paymentOffer, Requirement usedRequirement, int currentPoints, int currentRank)
    {
        BuyShopOfferSharedDataObject buyResult = null;
        DIContainerWeb.LogicLayer.BuyOfferFromShop(paymentOffer.NameId, (r) => buyResult = r);

        // The purchase callback sets buyResult, so this waits until the server has replied.
        yield return new WaitWhile(
            () => buyResult == null//await callback
        );
        // On a server error, nothing from the reply is applied to the player.
        if (!DIContainerWeb.GetAndHandleServerErrors(buyResult.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while starting arena battle: " + buyResult.ServerError);

            SetWebRequestRunning(false);
            yield break;
        }

        // Applied before the offer-error check, so player data, currency displays and tickets
        // reflect the reply even when the offer was refused.
        buyResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        //maybe notify arena ui that a refreh is needed and not call isRefreshNeeded on each LateUpdate
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PvPArenaUI>().UpdateTickets();

        if (buyResult.Error != BuyShopOfferError.None)
        {
            SetWebRequestRunning(false);
            var message = "Error received " + buyResult.Error;
            DIContainer.Logger.Error(message);

            // OfferNotBuyable shows the missing-currency info for the requirement used.
            if (buyResult.Error == BuyShopOfferError.OfferNotBuyable)
            {
                UIRoot.ShowMissingCurrencyInfo(usedRequirement);
            }
            yield break;
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().SwitchUiState("StartCombat", false);

        // A null requirement selects "hotspot_arena_tutorial"; any requirement selects
        // "hotspot_arena".
        var hotspot = new ScoutTargetHotspotSharedGameData("hotspot_arena" + ((usedRequirement == null)?"_tutorial":string.Empty), DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider);

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<BattlePreparationMainUI>().SetData(hotspot, null);

        var loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        if(loader == null)
        {
            DIContainer.Logger.Error(GetType(), "Unable to locate ContentLoader for LoadingChain to fetch opponents!");
            yield break;
        }
        // get current opponents

        m_leaguePvPOpponentsResult = null;
        // Repeats the opponents request through the loading chain's helper. Success needs a reply
        // with neither a server error nor an opponent error, and a failure shows the warning popup
        // built from the three localized strings. The reply is applied to the player as soon as
        // the helper returns.
        yield return StartCoroutine(loader.m_LoadingChain.DoCoroutineUntilSuccesfullElseShowError(
            () => (
                (m_leaguePvPOpponentsResult != null)
                && m_leaguePvPOpponentsResult.ServerError == SharedDataBaseObject.NetworkError.Success
                && m_leaguePvPOpponentsResult.Error == GetPvPOpponentError.None
            ) ? CriticalCoroutineRunningState.Succesfull : CriticalCoroutineRunningState.Failed,
            () => GetLeaguePvPOpponentsServerRequest(),
            () => loader.m_LoadingChain.ShowWarningPopupTillClicked(
                DIContainer.GetLocaService().Tr("common_getleaguepvpopponents_failed_header"),
                DIContainer.GetLocaService().Tr("common_getleaguepvpopponents_failed_desc"),
                DIContainer.GetLocaService().Tr("common_getleaguepvpopponents_failed_button"))
            ));

        m_leaguePvPOpponentsResult.ApplyChangesOnPlayer(
            DIContainer.Player,
            DIContainerLogic.InventoryService,
            DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider,
            DIContainerBalancing.LeagueSetupBalancingDataProvider,
            DIContainerBalancing.LeagueBalancingDataProvider,
            DIContainer.Logger
        );

        foreach(var opponents in m_leaguePvPOpponentsResult.Opponents)
        {
            DebugLog.Error(opponents.Key + " has " + ((opponents.Value != null) ? opponents.Value.Count.ToString() : "0") + " opponents in it");
        }

        // Points and rank are stored locally before the preparation UI receives the opponents. The
        // Save callback's result is ignored.
        DIContainer.PersistantKeyValueStorage.SetInt("arena_player_points", currentPoints);
        DIContainer.PersistantKeyValueStorage.SetInt("arena_player_rank", currentRank);
        DIContainer.PersistantKeyValueStorage.Save((b) => { });

        yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<BattlePreparationMainUI>().SetArenaData(m_leaguePvPOpponentsResult.Opponents, usedRequirement));



        // The flag is cleared only after the preparation UI has its arena data, so input stays off
        // during the whole setup.
        SetWebRequestRunning(false);
    }

    /// <summary>
    /// Sends the request and waits until the callback stores a reply. Errors are only logged; the
    /// caller's success check judges the reply.
    /// </summary>
    IEnumerator GetLeaguePvPOpponentsServerRequest()
    {
        DIContainerWeb.LogicLayer.GetLeaguePvPOpponents(
            true,
            (r) => m_leaguePvPOpponentsResult = r
        );
        yield return new WaitWhile(
            () => m_leaguePvPOpponentsResult == null
        );

        if (m_leaguePvPOpponentsResult.ServerError != SharedDataBaseObject.NetworkError.Success)
        {
            DIContainer.Logger.Error(GetType(), "ServerError while receiving league opponents: " + m_leaguePvPOpponentsResult.ServerError);
            yield break;
        }

        if (m_leaguePvPOpponentsResult.Error != GetPvPOpponentError.None)
        {
            Debug.LogError("OnLeagueOpponentsReceived Error : " + m_leaguePvPOpponentsResult.Error);
            yield break;
        }
    }

    public void StartEvolutionQuestSpawnSequence()
    {
        StartCoroutine(StartEvolutionQuestSpawnSequenceCoroutine());
    }

    /// <summary>
    /// Waits for the UI's base state, returns to the map, and shows each pending spawn-quest dialog
    /// in turn. It then opens the quest details for the evolution quest.
    /// </summary>
    private IEnumerator StartEvolutionQuestSpawnSequenceCoroutine()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        while (!uiRoot.IsInBaseState())
        {
            yield return null;
        }

        var tempLoadingChain = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain;
        if (CurrentGameState == GameState.Town)
        {
            // In Town, input is switched off first. GoToMap then takes the Town path, whose
            // EnableInput(true) step switches it back on.
            tempLoadingChain.EnableInputInstantly(false);
        }

        // ignoreTown is false, so from Town this runs GoToMapFromTown; from other states it
        // reloads the map along the sequential path.
        yield return StartCoroutine(tempLoadingChain.AddChain(() => GoToMap(tempLoadingChain, false, false, false)).Execute());

        // SpawnNextDialog yields the next pending dialog id. Null or empty ends the loop, and each
        // dialog finishes before the next is spawned.
        var spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.SpawnQuest);

        while (!string.IsNullOrEmpty(spawnableDialog))
        {
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog, false, false));
            spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.SpawnQuest);
        }

        var questDetailsUiChild = uiRoot.GetUiChildForState("QuestDetails");
        var questDetailsUi = questDetailsUiChild.GetComponent<QuestDetailsUI>();
        if (questDetailsUi)
        {
            QuestSharedGameData quest = null;
            var questLogUiChild = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUIElementForState("QuestLog");
            var qlu = questLogUiChild as QuestLogUIElement;
            // Each match overwrites quest, so the last evolution quest in the log wins. With none,
            // SetModel receives null.
            foreach (var q in DIContainer.Player.QuestLog.Quests)
            {
                if (q.BalancingData.QuestType == PELVAVIO.Shared.vLatest.BalancingData.QuestType.Evolution)
                    quest = q;
            }
            uiRoot.AddUiState("QuestDetails");
            questDetailsUi.SetModel(quest, qlu);
        }
    }

    public void StartQuestFinishDialogSpawning()
    {
        StartCoroutine(StartQuestFinishDialogSpawningCoroutine());
    }

    /// <summary>
    /// Waits for the UI's base state, then shows all finish-quest dialogs one after another,
    /// followed by all spawn-quest dialogs.
    /// </summary>
    private IEnumerator StartQuestFinishDialogSpawningCoroutine()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        while (!uiRoot.IsInBaseState())
        {
            yield return null;
        }

        // The finished quests' dialogs (QuestDialogHandler registers them) are all shown before
        // new-quest dialogs.
        var spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.FinishQuest);

        while (!string.IsNullOrEmpty(spawnableDialog))
        {
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog, false, true));
            spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.FinishQuest);
        }

        spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.SpawnQuest);

        while (!string.IsNullOrEmpty(spawnableDialog))
        {
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog, false, false));
            spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.SpawnQuest);
        }
    }

    #endregion MenuActions

    public PropStateManager GetPropStateManager()
    {
        return m_propStateManager;
    }

    /// <summary>
    /// In single-music mode it plays trackName unless that is null. In dual mode trackName is
    /// ignored and the fixed layered asset plays.
    /// </summary>
    public void PlayMusic(string trackName)
    {
        if (!DIContainer.GetAudioManager().m_useDualMusic)
        {
            if(trackName != null)
            {
                DIContainer.GetAudioManager().PlayFromAsset(trackName, 1f);
            }
        }
        else
        {
            DIContainer.GetAudioManager().PlayDualMusicAsset("MusicLayerTest", 1f);
        }
    }

    /// <summary>
    /// Stops the current ambient loops, starts the given asset, and keeps its returned id so the
    /// next call can stop it.
    /// </summary>
    void StartMapAmbientSounds(string asset)
    {
        StopMapAmbientSounds();

        // add new loops
        m_ambientLoops.Add(DIContainer.GetAudioManager().PlayFromAsset(asset, 0f));
    }

    void StopMapAmbientSounds()
    {
        //clear current sounds
        foreach (int i in m_ambientLoops)
            DIContainer.GetAudioManager().StopLoopById(i, m_ambientFadeTime);

        // Clearing after stopping keeps the same ids from being stopped again on the next call.
        m_ambientLoops.Clear();
    }

    /// <summary>
    /// Silences the map ambience, then attaches a Soundscape to the AudioManager's GameObject and
    /// gives it the battleground's loops and one-shots. GoToMap destroys that component when the
    /// map loads again.
    /// </summary>
    void StartBattleAmbientSounds(List<string> loops, List<string> oneShots)
    {
        StopMapAmbientSounds();

        AudioManager audioMan = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AudioManager>();
        if (audioMan)
        {
            Soundscape ss = audioMan.gameObject.AddComponent<Soundscape>();
            if(ss)
                ss.Init(loops, oneShots);
        }
    }
}
