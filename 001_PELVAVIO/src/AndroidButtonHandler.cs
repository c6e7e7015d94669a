/*
 * Turns the Android back button, which Unity reports as KeyCode.Escape, into closing the topmost
 * UI state. Each frame, Update checks for the key and ignores it while the UIRoot is
 * transitioning, a tutorial is pending or base-state input is locked. It then rewinds the current
 * step of every unfinished tutorial and asks HandlespecialCase whether the current state has its
 * own back behaviour. Only when that returns false and the state is not the base state is the
 * state's ClosingArea button clicked, so in the base state outside the special cases a back press
 * does nothing.
 */
using UnityEngine;
using PELVAVIO.Tutorial.Steps;
using Chimera.UI;

/// <summary>
/// Overrides default android hardware return button press and closes popup menus or mini menus if there are some. 
/// If none are existing shows quit app prompt.
/// </summary>
public class AndroidButtonHandler : MonoBehaviour
{

    /// <summary>
    /// Supplies the current state name and transition flags, and holds the child GameObjects that
    /// are looked up by state name; it must be assigned in the Inspector.
    /// </summary>
    [SerializeField] private UIRoot m_uiRoot;


    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {


            TutorialMgr tutMgr = DIContainer.TutorialMgr as TutorialMgr;

            // Presses are dropped during transitions, with no current state, or while a tutorial
            // is pending. A pending tutorial finish also blocks them, except in WarningPopup, so
            // an open popup can still be dismissed.
            if (m_uiRoot.IsInTransition() || m_uiRoot.IsInMenuTransitionRunning || string.IsNullOrEmpty(m_uiRoot.CurrentState) || m_uiRoot.IsTutorialPending || 
               (tutMgr.IsFinishPending && m_uiRoot.CurrentState != "WarningPopup") || (m_uiRoot.IsInBaseState() && m_uiRoot.IsInputLockedInBaseState)) {
                return;
            }

            // In DialogSequence the press only advances the dialog (see HandlespecialCase), so no
            // tutorial steps are rewound there. Elsewhere, each unfinished tutorial's step at its
            // current progress index steps back before any menu closes.
            if (m_uiRoot.CurrentState != "DialogSequence") {
                var tutorialProgress = tutMgr.GetTutorialProgress();
                foreach (var tutorial in tutorialProgress) {
                    if (tutorial.Value.IsFinished) continue;

                    (tutorial.Value.TutorialSteps[tutorial.Value.TutorialProgress].Step as BaseTutorialStep).StepBackStep();
                }
            }


            // True means state-specific logic consumed the press, including states where it is
            // deliberately ignored.
            if (HandlespecialCase(m_uiRoot.CurrentState)) {
                return;
            }

            // The child named after the current state must contain a ClosingArea with a Button,
            // and clicking it closes the menu as a tap would. Any missing piece logs an error and
            // leaves the state open.
            if (m_uiRoot.BaseRootState != m_uiRoot.CurrentState) {

                Transform uiGo = m_uiRoot.transform.Find(m_uiRoot.CurrentState);
                if(uiGo == null) 
                {
                    Debug.LogError("could not find GameObject :" + m_uiRoot.CurrentState + " remove by defauilt RemoveUIState()");
                    return;
                }
                Transform closingArea = uiGo.Find("ClosingArea");
                if (closingArea == null)
                {
                    Debug.LogError("Could not find ClosingArena in go " + uiGo.name + " and current state " + m_uiRoot.CurrentState);
                    return;
                }
                UnityEngine.UI.Button closeButton = closingArea.GetComponent<UnityEngine.UI.Button>();
                if(closeButton == null)
                {
                    Debug.LogError("could not find button on closing area of " + m_uiRoot.CurrentState +" - Close it by RemoveUIState()");
                    return;
                }
                closeButton.onClick.Invoke();

            }
        }
    }

    /// <summary>
    /// Returns true when the press is handled or swallowed here, and false to let Update click the
    /// ClosingArea button. Gacha and DailyReward can return false and fall back to that generic
    /// close.
    /// </summary>
    private bool HandlespecialCase(string state) {

        if (state == "Map") {
            // In the map's town substate the press is always consumed, but the map button is
            // clicked only when the game is in Town with input enabled.
            if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().IsInTownSubstate()) {
                if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.CurrentGameState == GameState.Town && 
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().IsInputEnabled()) {
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().m_mapButtonRoot.GetComponent<AnimatedButton>().onClick.Invoke();
                }
                return true;
            }


            // On the map with input enabled, a quit confirmation opens. WarningPopup is pushed as
            // a UI state first, so a later back press reaches the WarningPopup case and declines
            // it; confirming calls CloseAppConfirmed.
            if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.CurrentGameState == GameState.Map &&
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsInputEnabled()) {
                var mapQuitWarningPopup = UIRoot.GetWarningPopupUI();

                if (mapQuitWarningPopup == null) {
                    return true;
                }

                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("WarningPopup", string.Empty, MenuAnimationTransition.None);
                mapQuitWarningPopup.ShowConfirmation("Quit?", "do you want to quit the app?", CloseAppConfirmed, null, false);
            }
            return true;
        }
        if (state == "Combat") {
            var pauseMenu = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
            pauseMenu.TogglePause();
            return true;
        }

        if (state == "AppRatingRequest") {
            var appRatingRequest = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingRequest>();
            if (appRatingRequest.IsFirstDeclineButtonVisible()) {
                appRatingRequest.OnFirstDeclineClicked();
            } else {
                appRatingRequest.OnSecondDeclineClicked();
            }
            return true;
        }

        if (state == "Gacha") {
            var gachaUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<GachaHutUI>();
            if (gachaUI.IsGachaResultShown()) {
                gachaUI.FinishCurrentHatch();
                return true;
            }
            return false;
        }

        if (state == "DailyReward") {
            var dailyReward = MonoBehaviourRegistry.Instance.GetMonoBehaviour<DailyLoginUI>();
            if(dailyReward == null) { return false; }

            if (dailyReward.IsOkVisible()) {
                m_uiRoot.RemoveUiState(false, MenuAnimationTransition.None);
            } else {
                dailyReward.CollectReward();
            }
            return true;
        }

        if (state == "WarningPopup") {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<WarningPopupUI>().OnDeclineClicked();
            return true;
        }

        if (state == "DialogSequence") {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<DialogSequenceUI>().OnContinueClicked();
            return true;
        }

        if (state == "CombatWon") {
            // A confirm state of 0 proceeds to rewards; any other value N is passed as N + 1, e.g.
            // 1 becomes OnConfirmClicked(2).
            int confirmState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatWonMainUI>().GetConfirmState();
            if(confirmState == 0) {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatWonMainUI>().ProceedToRewards();
            } else {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatWonMainUI>().OnConfirmClicked(confirmState + 1);
            }
            return true;
        }

        if (state == "CombatLost") {
            var combatLostUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatLostMainUI>();
            combatLostUI.ProccedWithoutRevive();
            return true;
        }

        // These states and an empty name swallow the press with no action.
        if (state == "FlockerEvolution" 
            || state == "AutoFight" 
            || state == "WaveCombatMap" 
            || state == "UIRoot"
            || state == string.Empty) {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Quit callback handed to the map's quit confirmation popup.
    /// </summary>
    public void CloseAppConfirmed() {
        Application.Quit();
    }

}
