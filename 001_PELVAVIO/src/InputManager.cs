/*
 * Turns touch and mouse input during combat into flocker selection, slingshot-style aiming, loot
 * collection, taps and camera rotation. Update polls the pointer each frame and calls TouchDown
 * while it is held, then calls TouchRelease once on the first frame it is gone. TouchDown raycasts
 * into the scene. On the first frame it picks what was hit, and on later frames it records screen
 * positions into m_inputList and feeds world-space drag deltas to ShootingHUD. TouchRelease picks
 * a settled position from that list to launch from, then ResetInput clears the shared drag state.
 * Tutorial coroutines run after selection, abort and launch, and they block tap-clicks while a
 * guide is showing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Combat;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using PELVAVIO.Shared.Generic;

/// <summary>
/// One sampled screen position, plus how many later frames landed within 2 units of it.
/// </summary>
public class InputStack
{
    public Vector3 m_inputVector;
    public int m_equalAmount;
}

public class InputManager : MonoBehaviour
{
    private bool m_touchDown = false;
    /// <summary>
    /// Set once a selected, shootable flocker is touched; it routes later TouchDown frames into
    /// aiming and TouchRelease into a launch.
    /// </summary>
    public bool m_dragStarted = false;
    private Vector3 m_touchPos;
    /// <summary>
    /// Holds a world-space point while aiming, but a screen-space point while rotating the camera.
    /// </summary>
    private Vector3 m_oldTouchPos;
    /// <summary>
    /// Updated by FindHitOnWorld only when a hit without a Flocker, Pig or Loot tag is found, so it
    /// can keep the previous frame's point.
    /// </summary>
    private Vector3 m_actlTouchOnWorld;
    private float m_touchTime = 0;
    private float m_doubleTapTime = 0;
    /// <summary>
    /// Set after a loot tap. For the next m_doubleTapThreshold seconds it pauses m_touchTime and
    /// sends new touches to camera rotation instead of selection.
    /// </summary>
    public bool m_firstTap = false;
    public bool m_cameraRotationActive = false;
    /// <summary>
    /// Marks that the previous frame had a touch, so that Update releases exactly once when it
    /// ends.
    /// </summary>
    private bool m_touchReceivedBefore = false;
    private int m_touchHitLayerMask;

    [SerializeField] private float m_maxTapTime = 0.5f;
    /// <summary>
    /// When the sample list reaches this count, the oldest entry is dropped, so with 10 at most 9
    /// entries survive a frame.
    /// </summary>
    [SerializeField] private int m_maxPositionsInInputQueue = 10;
    /// <summary>
    /// A sample must have been repeated more than this many times to be chosen as the launch
    /// position.
    /// </summary>
    [SerializeField] private int m_ignoreLastInputCount = 0;

    /// <summary>
    /// Aiming is held back while this is below zero; it counts up by frame time, and every reset
    /// sets it back to zero.
    /// </summary>
    public float m_aimTimer = 0f;
    private List<InputStack> m_inputList = new List<InputStack>();
    private float m_doubleTapThreshold = 0.3f;
    public bool m_shootInit = false;

    private bool m_startedAim = false;

    private BaseCharacterController m_selectedCharacter = null;

    //managers / singletons
    private CoreGamePlayBase m_coreGame = null;
    private ShootingHUD m_shootingHUD = null;
    private CombatCameraController m_cameraController = null;
    private Chimera.UI.UIRoot m_uiRoot = null;

    /// <summary>
    /// True while a tutorial guide coroutine runs, so that a release cannot trigger Clicked on the
    /// selected character.
    /// </summary>
    private bool m_ignoreClick;

    /// <summary>
    /// Must be called before input works, because Update resets every frame while m_uiRoot is null.
    /// </summary>
    public void Init(CoreGamePlayBase core, ShootingHUD shootingHUD, CombatCameraController cameraController)
    {
        m_uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>( );

        m_coreGame = core;
        m_shootingHUD = shootingHUD;
        m_cameraController = cameraController;

        // Combines the UserInput and Interactables layers; FindHitOnWorld uses this mask whenever
        // no positive layer override is passed.
        m_touchHitLayerMask = 1 << LayerMask.NameToLayer("UserInput");
        m_touchHitLayerMask = m_touchHitLayerMask | 1 << LayerMask.NameToLayer("Interactables");

        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<InputManager>(this);
        }
    }

    private void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<InputManager>();
        }
    }

    void Update()
    {
        // Any open UI state cancels input every frame, including a drag in progress, and clears
        // the release flag so that no launch follows.
        if( m_uiRoot == null || !m_uiRoot.IsInBaseState( ) )
        {
            Reset( );
            return;
        }

        // The loot-tap window expires after m_doubleTapThreshold seconds, which is 0.3 by default.
        if( m_firstTap )
        {
            m_doubleTapTime += Time.deltaTime;
            if( m_doubleTapTime > m_doubleTapThreshold )
            {
                m_firstTap = false;
                m_doubleTapTime = 0;
            }
        }

        // Hold time drives the tap-versus-drag decision in TouchRelease, which accepts a tap only
        // up to m_maxTapTime.
        if( m_touchDown && !m_firstTap )
        {
            m_touchTime += Time.deltaTime;
        }

        // On iPhone only a single finger counts, so a second finger ends the touch and triggers a
        // release; elsewhere the left button counts only while the right one is up.
        if( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            if( Input.touchCount == 1 )
            {
                m_touchReceivedBefore = true;
                TouchDown( (Vector3)Input.GetTouch( 0 ).position );
                return;
            }
        }
        else
        {
            if( !Input.GetMouseButton( 1 ) && Input.GetMouseButton( 0 ) )
            {
                m_touchReceivedBefore = true;
                TouchDown( Input.mousePosition );
                return;
            }
        }

        // A release is sent with the last held position, because the pointer has already gone this
        // frame.
        if( m_touchReceivedBefore )
        {
            m_touchReceivedBefore = false;
            TouchRelease( m_touchPos );
        }
    }

    /// <summary>
    /// Receives the drag magnitude after a launch drag, and 0 when a release near the screen edge
    /// cancels.
    /// </summary>
    public event Action<float> FlockerLaunched;

    private void TouchRelease(Vector3 touchReleasePos)
    {
        RaycastHit hit;

        // A release within 5 pixels of any screen edge cancels the shot. For example, on a
        // 1080-pixel-high screen, y values below 5 or at 1075 and above count as the edge.
        if (touchReleasePos.y < 5 || touchReleasePos.y + 5 >= Screen.height ||
            touchReleasePos.x < 5 || touchReleasePos.x + 5 >= Screen.width)
        {
            ResetInput(false);
            m_shootingHUD.AbortDrag(m_coreGame.m_PlayerFlockerTeam.CurrentCharacter);
            if (FlockerLaunched != null)
            {
                FlockerLaunched(0f);
            }
            return;
        }

        bool hitBool = FindHitOnWorld(touchReleasePos, out hit, ref m_actlTouchOnWorld, LayerMask.NameToLayer("UserInput"));

        // Ending a camera rotation snaps the target to the current rotation and returns before the
        // input reset below.
        if (m_cameraRotationActive)
        {
            m_cameraController.SetCameraTargetRotation(m_cameraController.GetCameraRotation(), true);
            m_cameraRotationActive = false;
            return;
        }

        bool launched = false;
        // A short release on the selected character itself counts as a tap: no aiming has begun
        // and the hold lasted no longer than m_maxTapTime.
        if (!m_ignoreClick && hitBool && m_selectedCharacter != null && hit.transform == m_selectedCharacter.transform && !m_startedAim && m_touchTime <= m_maxTapTime)
        {
            if( m_uiRoot.IsInBaseState( ) )
            {
                m_selectedCharacter.Clicked();
                Reset();
            }
        }
        else if (m_dragStarted && m_selectedCharacter != null)
        {
            Vector3 diff;

            // Pushing the list onto a stack makes Pop return the newest sample first.
            Stack<InputStack> stack = new Stack<InputStack>();
            for (int i = 0; i < m_inputList.Count; i++)
            {
                stack.Push(m_inputList[i]);
            }

            m_inputList.Clear();
            InputStack current;
            InputStack temp = new InputStack() {m_inputVector = touchReleasePos, m_equalAmount = 0};
            current = temp;

            while (stack.Count > 0)
            {
                InputStack this_item = stack.Pop();

                // The search walks back from the newest sample to the first one held long enough.
                // For example, with m_ignoreLastInputCount 0 and samples [A with 3 repeats, B with
                // 0], B fails (0 > 0) and A wins. If none qualify, the raw release position is
                // used.
                if (this_item.m_equalAmount > current.m_equalAmount + m_ignoreLastInputCount)
                {
                    current = this_item;
                    break;
                }
            }

            // The chosen screen sample is mapped to the world, and its offset from the drag anchor
            // becomes the final drag vector.
            FindHitOnWorld(current.m_inputVector, out hit, ref m_actlTouchOnWorld, LayerMask.NameToLayer("UserInput"));
            diff = m_actlTouchOnWorld;

            m_shootingHUD.Drag(diff - m_oldTouchPos, m_coreGame.m_PlayerFlockerTeam.CurrentCharacter, (diff - m_oldTouchPos).magnitude);
            // The launch counts as a real one only if the HUD is still active after the final
            // Drag; that result decides between hiding the counter and aborting in ResetInput.
            launched = m_shootingHUD.isActiveAndEnabled;

            if (FlockerLaunched != null)
            {
                FlockerLaunched(m_shootingHUD.m_currentDragMagnitude);
            }
        }

        ResetInput(launched);
    }

    /// <summary>
    /// Ends any selection: a non-launch aborts the HUD drag, and a launch hides the turn counter.
    /// Each path starts its matching tutorial coroutine, and then all drag, tap and aim state is
    /// cleared.
    /// </summary>
    private void ResetInput(bool flockerLaunched = false)
    {
        if (m_selectedCharacter != null)
        {
            if (!flockerLaunched)
            {
                m_shootingHUD.AbortDrag(m_selectedCharacter as FlockerCharacterController);
                StartCoroutine(ShowSkillAbortedTutorial(m_selectedCharacter));
            }
            else
            {
                m_selectedCharacter.HideTurnCounter(flockerLaunched);
                StartCoroutine(ShowSkillLaunchedTutorial(m_selectedCharacter));
            }
        }
        m_aimTimer = 0;
        m_shootInit = false;


        m_dragStarted = false;
        m_touchTime = 0;
        m_firstTap = false;
        m_touchDown = false;
        m_selectedCharacter = null;

        m_startedAim = false;
    }

    /// <summary>
    /// Resets all touch input including the "received before flag," meaning that no active touch position is queried until a new one occurs.
    /// </summary>
    public void Reset()
    {
        ResetInput( false );
        m_touchReceivedBefore = false;
    }

    /// <summary>
    /// Runs every frame the pointer is held. While dragging it records samples and updates the aim;
    /// otherwise it selects whatever the ray hits, or turns the gesture into camera rotation.
    /// </summary>
    private void TouchDown(Vector3 touchPos)
    {
        m_touchDown = true;
        m_touchPos = touchPos;

        RaycastHit hit;
        bool hitBool = FindHitOnWorld(touchPos, out hit, ref m_actlTouchOnWorld, LayerMask.NameToLayer("UserInput"));

        // Aiming continues only while the ray still hits the UserInput layer.
        if (m_dragStarted && m_selectedCharacter != null && hitBool)
        {
            if (m_aimTimer < 0f)
            {
                m_aimTimer += Time.deltaTime;
            }
            else
            {
                if (m_inputList.Count == 0)
                {
                    m_inputList.Add(new InputStack() {m_inputVector = touchPos, m_equalAmount = 0});
                }
                else
                {
                    InputStack last = m_inputList[m_inputList.Count - 1];
                    // A sample within 2 screen units of the previous one counts as a repeat, so a
                    // resting finger builds up m_equalAmount instead of adding new entries.
                    if (Math.Abs(Vector3.Distance(last.m_inputVector, touchPos)) < 2f)
                    {
                        last.m_equalAmount++;
                    }
                    else
                    {
                        m_inputList.Add(new InputStack() {m_inputVector = touchPos, m_equalAmount = 0});
                    }
                }


                if (m_inputList.Count >= m_maxPositionsInInputQueue)
                {
                    m_inputList.RemoveAt(0);
                }

                // The HUD is shown and updated only when the game allows a shot. DragStart and
                // m_startedAim follow only when ShootingHUD accepts the drag.
                if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().CheckIfCanShootFlocker())
                {
                    Vector3 diff = m_actlTouchOnWorld;

                    m_shootingHUD.gameObject.SetActive(true);
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().EnableShootingHelper(true);
                    bool validDrag = m_shootingHUD.Drag(diff - m_oldTouchPos,
                        m_coreGame.m_PlayerFlockerTeam.CurrentCharacter, (diff - m_oldTouchPos).magnitude);

                    if (validDrag)
                    {
                        m_coreGame.m_PlayerFlockerTeam.DragStart();
                        m_startedAim = true;
                    }
                }
            }
            return;
        }
        else if (m_dragStarted && m_selectedCharacter != null)
        {
            // When the pointer leaves the input layer while dragging, the drag is released. For
            // the player's own flockers the y coordinate is set to 0, which sends TouchRelease
            // into its edge-cancel branch.
            Vector3 positionToTrack = touchPos;
            if (m_selectedCharacter is FlockerCharacterController && 
                m_coreGame.GetPlayerFlockerTeam().GetFlockerList().Contains(m_selectedCharacter as FlockerCharacterController))
            {
                positionToTrack.y = 0;
            }

            TouchRelease(positionToTrack);
        }

        // Past this point no drag is active, so the selection is rebuilt from this frame's hit.
        m_aimTimer = 0f;
        m_shootInit = false;
        m_selectedCharacter = null;

        // Selection happens only on a hit outside the loot-tap window and when no camera rotation
        // is running; every other case rotates the camera.
        if (hitBool && !m_firstTap && !m_cameraRotationActive)
        {
            if (hit.collider.gameObject.tag == "Flocker" ||
                hit.collider.gameObject.tag == "Pig" ||
                hit.collider.gameObject.tag == "Loot")
            {
                // Loot is collected right away. The display component may sit on the collider or
                // on a parent. The tap starts the double-tap window and skips the selection below.
                if (hit.collider.gameObject.tag == "Loot")
                {
                    BasicCombatItemDisplay itemDisplay = hit.collider.GetComponent<BasicCombatItemDisplay>();
                    if (itemDisplay == null)
                    {
                        itemDisplay = hit.collider.GetComponentInParent<BasicCombatItemDisplay>();
                    }
                    if (itemDisplay != null)
                    {
                        itemDisplay.Collect();
                    }
                    m_touchTime = 0;

                    m_firstTap = true;
                    m_doubleTapTime = 0;
                    return;
                }

                // Characters can be picked only while the game waits for player input; at other
                // times tapping a character does nothing.
                if (m_coreGame.State == GameLoopStates.WaitForPlayerInput)
                {
                    if (hit.collider.gameObject.tag == "Flocker")
                    {

                        FlockerCharacterController character = hit.collider.GetComponent<FlockerCharacterController>();
                        if (m_selectedCharacter != null && m_selectedCharacter != character)
                        {
                            return;
                        }
                        if (character.IsInteractable)
                        {
                            character.ShowTurnCounter(false, false);
                            m_coreGame.SetSelectedCharacter(character);
                        }

                        m_selectedCharacter = character;
                        m_touchTime = 0;

                        m_firstTap = false;
                        m_doubleTapTime = 0;


                        // Aiming is armed only for the team's current, interactable flocker that
                        // still has a turn, and only when a shot is allowed.
                        if (character.IsInteractable &&
                            character == m_coreGame.m_PlayerFlockerTeam.CurrentCharacter &&
                            character.TurnAvailable &&
                            m_coreGame &&
                            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().CheckIfCanShootFlocker()) 
                        {

                            StartCoroutine(ShowSkillReadyTutorial(m_selectedCharacter));

                            m_shootInit = true;

                            m_dragStarted = true;
                            m_inputList.Clear();
                            m_shootingHUD.DragStart(m_selectedCharacter ? 
                                m_selectedCharacter.transform.position : m_coreGame.m_PlayerFlockerTeam.CurrentCharacter.transform.position, m_coreGame.m_PlayerFlockerTeam.CurrentCharacter);

                            // The drag anchor is the world point under the touch at selection
                            // time, and later frames measure their deltas from it.
                            m_oldTouchPos = m_actlTouchOnWorld;
                        }
                    }
                    else if (hit.collider.gameObject.tag == "Pig")
                    {
                        PigCharacterController character = hit.collider.gameObject.GetComponent<PigCharacterController>();
                        m_selectedCharacter = character;
                        m_touchTime = 0;

                        m_firstTap = false;
                        m_doubleTapTime = 0;
                    }
                }
            }
            else
            {
                HandleCameraRotation(touchPos);
            }
        }
        else
        {
            HandleCameraRotation(touchPos);
        }
    }

    /// <summary>
    /// Runs only when the turn counter has reached zero and the character is a flocker. The guide
    /// key joins "SkillAborted" with the bird type.
    /// </summary>
    private System.Collections.IEnumerator ShowSkillAbortedTutorial(BaseCharacterController characterController)
    {
        if (characterController.TurnCounter <= 0)
        {
            FlockerCombatantData flockerCombatantData = characterController.Combatant as FlockerCombatantData;
            if (flockerCombatantData != null &&
                DIContainer.TutorialMgr.IsTutorialGuideNecessary("SkillAborted" + flockerCombatantData.BalancingData.BirdType, PELVAVIO.Tutorial.Steps.TutorialExecutionState.Restarted))
            {
                DIContainer.Player.CachedDialogFlocker = flockerCombatantData.DataObject as PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData;
                // Clicks are blocked for the whole guide; the flag clears only when the nested
                // coroutine finishes.
                m_ignoreClick = true;
                yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("SkillAborted" + flockerCombatantData.BalancingData.BirdType, string.Empty));
                m_ignoreClick = false;
            }
            // The cached dialog flocker is cleared whether or not a guide was shown.
            DIContainer.Player.CachedDialogFlocker = null;
        }
    }

    /// <summary>
    /// Works like the abort variant with the "SkillLaunched" key. Afterwards it hides the skill
    /// hint on CombatUI even when the counter is above zero.
    /// </summary>
    private System.Collections.IEnumerator ShowSkillLaunchedTutorial(BaseCharacterController characterController)
    {
        if (characterController.TurnCounter <= 0)
        {
            FlockerCombatantData flockerCombatantData = characterController.Combatant as FlockerCombatantData;
            if (flockerCombatantData != null &&
                DIContainer.TutorialMgr.IsTutorialGuideNecessary("SkillLaunched" + flockerCombatantData.BalancingData.BirdType, PELVAVIO.Tutorial.Steps.TutorialExecutionState.Finished))
            {
                DIContainer.Player.CachedDialogFlocker = flockerCombatantData.DataObject as PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData;
                m_ignoreClick = true;
                yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("SkillLaunched" + flockerCombatantData.BalancingData.BirdType, string.Empty));
                m_ignoreClick = false;
            }
            DIContainer.Player.CachedDialogFlocker = null;
        }

        CombatUI combatUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
        if(combatUi == null)
        {
            yield break;
        }
        combatUi.HideSkillTutorial();
    }

    /// <summary>
    /// When the counter is at zero, it shows the "SkillReady" guide if needed. Otherwise it
    /// consumes one use of a stored combat hint whose tutorial step is triggered by this bird type.
    /// </summary>
    public System.Collections.IEnumerator ShowSkillReadyTutorial(BaseCharacterController characterController)
    {
        if (characterController.TurnCounter <= 0)
        {
            FlockerCombatantData flockerCombatantData = characterController.Combatant as FlockerCombatantData;
            TutorialCombatHintInfo birdHintInfo = null;
            if (flockerCombatantData != null &&
                DIContainer.TutorialMgr.IsTutorialGuideNecessary("SkillReady" + flockerCombatantData.BalancingData.BirdType, PELVAVIO.Tutorial.Steps.TutorialExecutionState.Executed))
            {
                DIContainer.Player.CachedDialogFlocker = flockerCombatantData.DataObject as PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData;
                m_ignoreClick = true;
                yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("SkillReady" + flockerCombatantData.BalancingData.BirdType, string.Empty));
                m_ignoreClick = false;
            }
            else if (DIContainer.PersistantKeyValueStorage.HasKey("ShowCombatHintTutorialStep"))
            {
                string combatHintsFromPersistentStorage = DIContainer.PersistantKeyValueStorage.GetString("ShowCombatHintTutorialStep", string.Empty);
                List<TutorialCombatHintInfo> tutorialCombatHintInfos = new List<TutorialCombatHintInfo>();
                if (!string.IsNullOrEmpty(combatHintsFromPersistentStorage))
                {
                    tutorialCombatHintInfos = DIContainer.GetPlayerPrefsSerializer().Deserialize<List<TutorialCombatHintInfo>>(combatHintsFromPersistentStorage);
                }

                // The first hint whose balancing step has a SkillReady trigger for this bird wins;
                // hints with unknown balancing ids are skipped.
                foreach (var hintInfo in tutorialCombatHintInfos)
                {
                    TutorialStepBalancingData balancingData = null;
                    if (!DIContainerBalancing.TutorialStepBalancingDataProvider.TryGetBalancingData(hintInfo.TutorialStepBalancingId, out balancingData))
                    {
                        continue;
                    }

                    if (!balancingData.PossibleTriggers.Any(step => step.TriggerId == "SkillReady" + flockerCombatantData.BalancingData.BirdType) )
                    {
                        continue;
                    }

                    birdHintInfo = hintInfo;
                    break;
                }

                if (birdHintInfo != null)
                {
                    // Each display uses up one trigger. For example, 3 becomes 2 and is saved,
                    // while 1 removes the hint from the list.
                    if (birdHintInfo.LeftAmountToTrigger == 1)
                    {
                        tutorialCombatHintInfos.Remove(birdHintInfo);
                    }
                    else
                    {
                        birdHintInfo.LeftAmountToTrigger -= 1;
                    }

                    // The key is deleted once no hints remain, so later calls skip this branch
                    // through HasKey.
                    if (tutorialCombatHintInfos.Count == 0)
                    {
                        DIContainer.PersistantKeyValueStorage.DeleteKey("ShowCombatHintTutorialStep");
                        DIContainer.PersistantKeyValueStorage.Save((b) => { });
                    }
                    else
                    {
                        DIContainer.PersistantKeyValueStorage.SetString("ShowCombatHintTutorialStep", DIContainer.GetPlayerPrefsSerializer().Serialize(tutorialCombatHintInfos));
                        DIContainer.PersistantKeyValueStorage.Save((b) => { });
                    }

                    ShowCombatHint(birdHintInfo);
                }
            }

            DIContainer.Player.CachedDialogFlocker = null;
        }
    }

    /// <summary>
    /// Shows nothing if the balancing data or CombatUI is missing. The "Text" parameter is
    /// translated, "Icon" is passed through as it is, and each is empty when absent.
    /// </summary>
    private void ShowCombatHint(TutorialCombatHintInfo tutorialCombatHintInfo)
    {
        TutorialStepBalancingData balancingData = null;
        CombatUI combatUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
        if (!DIContainerBalancing.TutorialStepBalancingDataProvider.TryGetBalancingData(
            tutorialCombatHintInfo.TutorialStepBalancingId, out balancingData) ||
            (combatUi == null))
        {
            return;
        }

        string textKey = string.Empty;
        string text = string.Empty;
        if (balancingData.PossibleParameters.TryGetValue("Text", out textKey))
        {
            text = DIContainer.GetLocaService().Tr(textKey);
        }

        string icon = string.Empty;
        if (balancingData.PossibleParameters.TryGetValue("Icon", out icon))
        {

        }

        combatUi.ShowSkillTutorial(text, icon);
    }

    /// <summary>
    /// The first call only arms rotation and stores the screen anchor. Later calls send the
    /// viewport offset of the current touch from that anchor.
    /// </summary>
    private void HandleCameraRotation(Vector3 touchPos)
    {
        if (m_cameraRotationActive)
        {
            Camera cam = m_cameraController.m_CombatCamera;
            Vector2 oldTouch = cam.ScreenToViewportPoint(m_oldTouchPos);
            Vector2 currentTouch = cam.ScreenToViewportPoint(m_touchPos);

            // The axes are swapped: vertical finger movement becomes the first component, with its
            // sign flipped, and horizontal movement becomes the second.
            Vector2 diff = new Vector2(-(currentTouch.y - oldTouch.y), (currentTouch.x - oldTouch.x));
            m_cameraController.SetSnapbackAbleInput(diff);
        }
        else
        {
            m_cameraRotationActive = true;
            m_oldTouchPos = touchPos;
        }
    }

    /// <summary>
    /// Returns true whenever the ray hits anything in the mask. resHit prefers the last Flocker,
    /// Pig or Loot hit; otherwise it is the first other hit.
    /// </summary>
    private bool FindHitOnWorld(Vector3 touchPos, out RaycastHit resHit, ref Vector3 touchPosOnWorld, int overrideLayerMask = 0)
    {
        if (Camera.main == null)
        {
            resHit = new RaycastHit();
            return false;
        }

        Ray ray = Camera.main.ScreenPointToRay(touchPos);
        bool foundFlocker = false;
        int layerMask = m_touchHitLayerMask;
        resHit = new RaycastHit();

        // The override is a layer index, not a mask, so index 0 or the -1 that NameToLayer gives
        // for an unknown name falls back to the combined mask.
        if (overrideLayerMask > 0)
        {
            layerMask = (1 << overrideLayerMask);
        }

        RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity, layerMask);

        if (hits.Length > 0)
        {
            resHit = hits[0]; //by default we set the first one

            foreach (var hit in hits)
            {
                //first we want to always detect click we clicked flocker, even if there would be something else in front
                if (hit.collider.gameObject.tag == "Flocker" ||
                    hit.collider.gameObject.tag == "Pig" ||
                    hit.collider.gameObject.tag == "Loot")
                {
                    resHit = hit; //overwrite with what we hit, if it's what we actually can use (flocker, loot, etc)
                    foundFlocker = true;
                }
                else
                {
                    //overwrite if we didn't find any flocker
                    if (!foundFlocker)
                    {
                        resHit = hit;
                    }

                    // After the first untagged hit, later untagged hits no longer replace resHit,
                    // but each still moves touchPosOnWorld to its own point.
                    foundFlocker = true;
                    touchPosOnWorld = hit.point;
                }
            }
        }
        return foundFlocker;
    }
}
