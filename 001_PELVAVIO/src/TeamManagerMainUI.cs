/*
 * Runs the team manager screen, which has three tabs (team, fusion, evolution) that share one
 * flocker inventory and one drag element. Opening runs a coroutine in a fixed order: it fills the
 * inventory, waits for the show animation, resumes a pending evolution on the server, then plays
 * tutorials and the slot and leader-skill unlocks. Clicking a tab sets CurrentState, which picks
 * the sub-UI that gets fresh data and indexes the toggle that gets selected. Team edits only raise
 * flags; CloseWindow reads and clears them to decide whether to send the team to the server, or to
 * trim it locally in tutorial skip mode, before returning to town or to battle preparation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TeamManagerMainUI : BaseUIScene {
    public FlockerInventoryUI m_flockerInventory;

    public TeamManagerDragElement m_DragObject;

    public TeamUI m_TeamUI;

    public EvolutionUI m_EvolutionUI;

    public FusionUI m_FusionUI;

    [SerializeField]
    private AnimatedToggle m_fusionTabButton;

    [SerializeField]
    private AnimatedToggle m_evolutionTabButton;

    [SerializeField]
    private AnimatedToggle m_teamTabButton;

    private Camera m_uiCam;

    /// <summary>
    /// When set, CloseWindow re-adds the "StartCombat" state and resets battle preparation instead
    /// of updating the town team. CloseWindow clears it there.
    /// </summary>
    public bool m_ReturnToBattlePrep;

    [SerializeField]
    private List<Toggle> m_tabToggleList;

    /// <summary>
    /// Starts empty, so the first SetSubstate call with any non-empty name fires the animator
    /// trigger and the tutorial check.
    /// </summary>
    private string m_currentSubstate = string.Empty;

    private bool m_fusionProcessRunning;

    /// <summary>
    /// Raised by drag-and-drop team edits through SetTeamChanged. CloseWindow reads it to decide
    /// whether to send the selected team to the server, then clears it.
    /// </summary>
    private bool m_teamChanged;

    /// <summary>
    /// Set by SkipServerCalls while a listed tutorial is unfinished. CloseWindow consumes it and
    /// resets it, so it covers one close only.
    /// </summary>
    private bool skipServerCalls;

    /// <summary>
    /// The integer value of this state indexes m_tabToggleList, so the serialized toggle order must
    /// match the enum order. OnRemovedUi resets it to Team.
    /// </summary>
    public TeamManagerState CurrentState {
        get;
        private set;
    }

    /// <summary>
    /// Ends up true if any team slot reported an unlock in ShowPendingSlotUnlocks. When it is true
    /// at close, CloseWindow persists the unlocked slot count and clears it.
    /// </summary>
    public bool UnlockRegistered {
        get;
        set;
    }

    public bool LeaderBonusUnlockRegistered {
        get;
        set;
    }

    /// <summary>
    /// The child's element info is adjusted on every call, even for a repeated substate. The
    /// animator trigger and the tutorial coroutine run only when the substate actually changes.
    /// </summary>
    public override void SetSubstate(string substate) {
        this.m_uiChild.AdjustElementInfoToSubstate(substate);
        if (this.m_currentSubstate == substate) {
            return;
        }
        this.m_currentSubstate = substate;
        this.anim.SetTrigger(substate);
        StartCoroutine(SetSubstateTutorial(substate));
    }

    /// <summary>
    /// After a 0.1 second delay it asks for the guide keyed "SubStateChanged" plus the substate
    /// name, for example "SubStateChangedFusion".
    /// </summary>
    private IEnumerator SetSubstateTutorial(string substate) {
        yield return new WaitForSeconds(0.1f);
        yield return DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("SubStateChanged" + substate, string.Empty);
    }

    public void SetTeamChanged() {
        m_teamChanged = true;
    }

    protected override void Awake() {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);

        // Takes the first object tagged UICamera. If none exists, m_uiCam stays null, and it is
        // the camera that IsCursorOverRectTransform projects through.
        GameObject[] uiCamGameObjects = GameObject.FindGameObjectsWithTag("UICamera");

        if (uiCamGameObjects == null || uiCamGameObjects.Length == 0) {
            Debug.LogError("could not get UI cam");
        } else {
            m_uiCam = uiCamGameObjects[0].GetComponent<Camera>();
        }
    }

    /// <summary>
    /// Evolution counts as unlocked when the value of the evolution lock item is zero or below.
    /// </summary>
    private bool IsEvolutionUnlocked() {
        return DIContainerLogic.InventoryService.GetItemValue(
            DIContainer.Player.Inventory, "item_unlock_lock_evolution") <= 0;
    }

    /// <summary>
    /// Fusion counts as unlocked when its lock item value is zero or below. Otherwise it counts as
    /// unlocked only while "tutorial_map_edit_team" is in the progress list and not finished, which
    /// keeps the fusion tab interactable during that tutorial.
    /// </summary>
    private bool IsFusionUnlocked() {
        bool evolutionUnlocked = DIContainerLogic.InventoryService.GetItemValue(
            DIContainer.Player.Inventory, "item_unlock_lock_fusion") <= 0;
        if (evolutionUnlocked) {
            return true;
        }

        TutorialMgr tutMgr = DIContainer.TutorialMgr as TutorialMgr;
        Dictionary<string, Tutorial> tutDict = tutMgr.GetTutorialProgress();
        foreach (KeyValuePair<string, Tutorial> kvp in tutDict) {
            if (kvp.Value.IsFinished) {
                continue;
            }

            if (kvp.Key == "tutorial_map_edit_team") {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The registry may already be gone during teardown, so it is checked before the instance
    /// unregisters itself.
    /// </summary>
    public void OnDestroy() {
        if (MonoBehaviourRegistry.Instance != null) {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<TeamManagerMainUI>();
        }
    }

    /// <summary>
    /// The RemoveFinished listener is added here and removed in OnRemovedUi, so one open and close
    /// pair leaves exactly one registration. The inventory slots are generated before the show
    /// animation starts.
    /// </summary>
    protected override IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition) {
        this.m_uiChild.RemoveFinished.AddListener(OnRemovedUi);
        this.m_DragObject.Enable(false);

        this.m_flockerInventory.ActivateInventory(true);
        UIChild child = this.GetComponent<UIChild>();
        if (child != null) {
            child.ShowOverlay();
        }
        yield return new WaitForSeconds(0.33f);
        yield return this.StartCoroutine(this.m_flockerInventory.GenerateInventorySlots());

        // This runs only when the animator has a controller. It waits one frame, triggers Show,
        // then polls each frame until the Visibility layer reports the Visible state.
        if (this.anim.runtimeAnimatorController != null) {
            yield return null;
            this.anim.SetTrigger("Show");

            if (this.m_impacter != null) {
                this.m_impacter.enabled = true;
            }

            while (!this.anim.GetCurrentAnimatorStateInfo(this.anim.GetLayerIndex("Visibility")).IsName("Visible")) {
                yield return null;
            }
        }

        yield return new WaitForSeconds(0.2f);

        // A positive evolution-progress id marks an evolution left pending. It is resumed on the
        // server only if the player meets the evolve-unlock requirement.
        if (DIContainer.Player.Data.CurrentEvolutionProgressFlockerId > 0) {
            if (DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, new List<Requirement> {
                DIContainer.Player.GetFlockerEvolveUnlockedRequirement(DIContainerBalancing.GlobalGamePlayValuesProvider)
            })) {
                yield return this.StartCoroutine(m_EvolutionUI.EvolveFlockerOnServer(false, true,
                    DIContainer.Player.Data.CurrentEvolutionBranch));
            }
        }

        this.m_uiChild.OnAddFinished();
        // After the BeforeSlotUnlock guide, the transition flag stays true through both unlock
        // coroutines and is cleared only once they finish. That blocks menu input during the
        // unlock animations.
        if (DIContainer.TutorialMgr.IsTutorialGuideNecessary("BeforeSlotUnlock",
            PELVAVIO.Tutorial.Steps.TutorialExecutionState.Executed)) {
            yield return this.StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary(
                "BeforeSlotUnlock", string.Empty));
            this.m_UiRoot.IsInMenuTransitionRunning = true;
        }
        yield return this.StartCoroutine(this.ShowPendingSlotUnlocks());
        yield return this.StartCoroutine(this.PerformLeaderSkillUnlock());
        this.m_UiRoot.IsInMenuTransitionRunning = false;

        if (DIContainer.TutorialMgr.IsTutorialGuideNecessary("AfterSlotUnlock",
            PELVAVIO.Tutorial.Steps.TutorialExecutionState.Executed)) {
            yield return this.StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary(
                "AfterSlotUnlock", string.Empty));
        }
    }

    /// <summary>
    /// Runs only on the Team tab and at most once per registration. The flag is cleared before the
    /// animation, so a second call does not replay it, and the previous transition flag is restored
    /// afterwards.
    /// </summary>
    private IEnumerator PerformLeaderSkillUnlock() {
        if (this.CurrentState == TeamManagerState.Team) {  // the leader unlock ui only exists on the team ui
            if (!this.LeaderBonusUnlockRegistered) {
                yield break;
            }

            bool cachedInMenuTransition = this.m_UiRoot.IsInMenuTransitionRunning;
            this.m_UiRoot.IsInMenuTransitionRunning = true;
            this.LeaderBonusUnlockRegistered = false;

            yield return this.StartCoroutine(this.m_TeamUI.PerformLeaderSkillUnlock());

            this.m_UiRoot.IsInMenuTransitionRunning = cachedInMenuTransition;
        }
    }

    /// <summary>
    /// Plays each team slot's unlock one after another. UnlockRegistered is reset and then ORed, so
    /// if three slots report false, true and false, it ends true.
    /// </summary>
    private IEnumerator ShowPendingSlotUnlocks() {
        if (this.CurrentState == TeamManagerState.Team) {  // the slot unlock ui only exists on the team ui
            bool cachedInMenuTransition = this.m_UiRoot.IsInMenuTransitionRunning;
            this.m_UiRoot.IsInMenuTransitionRunning = true;

            List<SelectedFlockerSlot> flockerSlots = this.m_TeamUI.GetTeamSlots();

            this.UnlockRegistered = false;
            for (int i = 0; i < flockerSlots.Count; i++) {
                SelectedFlockerSlot flockerSlot = flockerSlots[i];
                yield return this.StartCoroutine(flockerSlot.PerformUnlock(unlockHappened => {
                    this.UnlockRegistered |= unlockHappened;
                }));
            }

            this.m_UiRoot.IsInMenuTransitionRunning = cachedInMenuTransition;
        }
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition) {
        base.StartRemoveUiStateTransition(_eMenuTransition);
        Input.multiTouchEnabled = true;
    }

    /// <summary>
    /// Multi-touch is turned off while the screen is open and turned back on in
    /// StartRemoveUiStateTransition. Tab interactability is refreshed before the base transition
    /// starts.
    /// </summary>
    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition) {
        Input.multiTouchEnabled = false;
        UpdateEvolutionTab();
        m_fusionTabButton.interactable = IsFusionUnlocked();
        m_evolutionTabButton.UpdateState();
        m_fusionTabButton.UpdateState();
        m_teamTabButton.GetComponent<Animator>().SetBool("Disable", false);
        base.StartAddUiStateTransition(_eMenuTransition);
    }

    public void UpdateEvolutionTab() {
        m_evolutionTabButton.interactable = IsEvolutionUnlocked();
    }

    /// <summary>
    /// Differs from TabClicked only by also firing the "Set" plus substate trigger, for example
    /// "SetTeam", to move the tab visuals.
    /// </summary>
    public void SetTab(string subState) {
        this.anim.SetTrigger("Set" + subState);
        this.TabClicked(subState);
    }

    /// <summary>
    /// A substate that is not Team, Fusion or Evolution leaves CurrentState unchanged, yet still
    /// refreshes the inventory and reselects the current tab's toggle.
    /// </summary>
    public void TabClicked(string substate) {
        SetSubstate(substate);

        if (substate == "Team") {
            ClearColorBonusFlag();
            m_EvolutionUI.CleanUp();

            // only if we are not just entering the team screen
            bool cameFromOtherTab = this.CurrentState != TeamManagerState.Team;
            this.CurrentState = TeamManagerState.Team;
            if (cameFromOtherTab) {
                this.StartCoroutine(this.ShowPendingSlotUnlocks());
            }

            this.m_TeamUI.SetData();
        } else if (substate == "Fusion") {
            m_EvolutionUI.CleanUp();
            this.CurrentState = TeamManagerState.Fusion;
            this.m_FusionUI.SetData();
        } else if (substate == "Evolution") {
            ClearColorBonusFlag();
            this.CurrentState = TeamManagerState.Evolution;
            this.m_EvolutionUI.SetData();
        }

        // The inventory is refreshed with false here, after the sub-UI has its data.
        // StartRefreshUiTransition passes true instead.
        this.m_flockerInventory.SetData(false);
        this.m_tabToggleList[(int)this.CurrentState].Select();
        this.m_tabToggleList[(int)this.CurrentState].isOn = true;
    }

    private void ClearColorBonusFlag() {
        var slots = m_flockerInventory.GetFlockerSlots();
        foreach (var slot in slots) {
            slot.UpdateColorBonus(string.Empty);
        }
    }

    public void DeactivateToggleForState(TeamManagerState state) {
        m_tabToggleList[(int)this.CurrentState].isOn = false;
    }

    /// <summary>
    /// Rechecks the target slot of the active fusion or evolution tab, then refreshes the
    /// inventory. The team drop handler calls this after each swap or add.
    /// </summary>
    public override void StartRefreshUiTransition() {
        if (this.CurrentState == TeamManagerState.Fusion) {
            this.m_FusionUI.CheckTargetSlot();
        } else if (this.CurrentState == TeamManagerState.Evolution) {
            this.m_EvolutionUI.CheckTargetSlot();
        }
        this.m_flockerInventory.SetData(true);
    }

    /// <summary>
    /// Compares the first touch, or the mouse when there is no touch, against the screen-space
    /// bounding box of the rect's four world corners. This also works when the rect is rotated or
    /// scaled.
    /// </summary>
    public bool IsCursorOverRectTransform(RectTransform rectTrans) {
        Vector3[] worldCorners = new Vector3[4];
        rectTrans.GetWorldCorners(worldCorners);

        Vector2[] screenCorners = new Vector2[4];
        // Min starts high and max starts at zero, so on-screen corners replace them. For example,
        // corners at x 120 and 380 give a box 260 pixels wide starting at 120.
        Vector2 min = new Vector2(99999, 99999);
        Vector2 max = Vector2.zero;
        for (int i = 0; i < worldCorners.Length; i++) {
            screenCorners[i] = this.m_uiCam.WorldToScreenPoint(worldCorners[i]);
            if (screenCorners[i].x < min.x) {
                min.x = screenCorners[i].x;
            }

            if (screenCorners[i].x > max.x) {
                max.x = screenCorners[i].x;
            }

            if (screenCorners[i].y < min.y) {
                min.y = screenCorners[i].y;
            }

            if (screenCorners[i].y > max.y) {
                max.y = screenCorners[i].y;
            }
        }

        Rect testRect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
        return testRect.Contains(Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition);
    }

    public void CancelDrag() {
        this.m_flockerInventory.CancelDrag();
    }

    public bool FusionProcessRunning {
        get {
            return this.m_fusionProcessRunning;
        }
        set {
            this.m_fusionProcessRunning = value;
        }
    }

    internal void SetBattlePrepReturn() {
        m_ReturnToBattlePrep = true;
    }

    /// <summary>
    /// Sets the skip flag if either team-manager tutorial is still in progress. The flag stays set
    /// until the next CloseWindow.
    /// </summary>
    public void SkipServerCalls() {
        TutorialMgr tutMgr = DIContainer.TutorialMgr as TutorialMgr;
        Dictionary<string, Tutorial> tutDict = tutMgr.GetTutorialProgress();
        foreach (KeyValuePair<string, Tutorial> kvp in tutDict) {
            if (kvp.Value.IsFinished) {
                continue;
            }

            if (kvp.Key == "tutorial_map_enter_teammanager" || kvp.Key == "tutorial_map_edit_team") {
                this.skipServerCalls = true;
                return;
            }
        }
    }

    /// <summary>
    /// Refuses to close while a server request is running. A fusion still in progress is aborted
    /// before the town state is restored.
    /// </summary>
    public void CloseWindow() {
        Debug.LogError("CloseWindow");

        if (DIContainerWeb.IsRequestRunningOnServer) {
            DIContainer.Logger.Error(this.GetType(), "Unable to leave team manager because a server request is still running!");
            return;
        }

        if (this.FusionProcessRunning) {
            this.m_FusionUI.AbortFusion();
        }

        TownInputManager townManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>();
        if (townManager != null) {
            townManager.SetState(TownStates.Town);
        }

        // On the normal path, the team goes to the server only if it changed, and the unlocked
        // slot count is stored. On the skip path, the local team is trimmed to the stored count:
        // five selected with three stored runs i = 5 and 4, removing the last two entries.
        if (!skipServerCalls) {
            if (m_teamChanged) {
                DIContainerWeb.LogicLayer.SetSelectedFlockerTeam(DIContainer.Player.SelectedFlockerList, null);
                m_teamChanged = false;
            }
            if (this.UnlockRegistered) {
                DIContainer.PersistantKeyValueStorage.SetInt("UnlockedFlockerSlots", DIContainer.Player.GetUnlockedFlockerSlots(DIContainerLogic.InventoryService));
                this.UnlockRegistered = false;
            }
        } else {
            int unlockedSlots = DIContainer.PersistantKeyValueStorage.GetInt("UnlockedFlockerSlots");
            if (DIContainer.Player.SelectedFlockerList.Count > unlockedSlots) {
                for (int i = DIContainer.Player.SelectedFlockerList.Count; i > unlockedSlots; --i) {
                    DIContainer.Player.SelectedFlockerList.RemoveAt(DIContainer.Player.SelectedFlockerList.Count - 1);
                }
            }
            skipServerCalls = false;
        }

        // Returning to battle preparation removes the state with true, then adds "StartCombat" and
        // resets that UI. Otherwise the town's team is updated and the state is removed with
        // false.
        if (this.m_ReturnToBattlePrep) {
            this.m_uiChild.RemoveCurrentUiState(true);
            UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            this.m_ReturnToBattlePrep = false;
            BattlePreparationMainUI baPre = MonoBehaviourRegistry.Instance.GetMonoBehaviour<BattlePreparationMainUI>();
            root.AddUiState("StartCombat");
            baPre.ResetUIState();
        } else {
            CoreTownState ts = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
            if (ts != null) {
                ts.UpdateFlockerTeamInTown();
            }
            this.m_uiChild.RemoveCurrentUiState(false);
        }
    }

    /// <summary>
    /// Called when RemoveFinished fires. It unsubscribes itself so the next opening does not stack
    /// listeners, and resets CurrentState to Team so the screen reopens on that tab.
    /// </summary>
    public void OnRemovedUi() {
        this.m_flockerInventory.ActivateInventory(false);

        this.m_FusionUI.Clear();
        this.m_EvolutionUI.CleanUp();

        this.m_uiChild.RemoveFinished.RemoveListener(OnRemovedUi);

        AppRatingHandler apphandler = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
        if (apphandler != null) {
            apphandler.ShowAppRatingPromptIfPossible();
        }

        CurrentState = TeamManagerState.Team;
    }

    /// <summary>
    /// Switches the toggle components on or off, which is separate from the interactable state set
    /// in StartAddUiStateTransition.
    /// </summary>
    public void SetTogglesActive(bool p) {
        m_fusionTabButton.enabled = p;
        m_evolutionTabButton.enabled = p;
        m_teamTabButton.enabled = p;
    }
}
