/*
 * Turns touch and mouse input into movement of the map camera. One finger or the left mouse button
 * pans the pan-and-zoom root along its local x axis and tilts the rotation root about its x axis;
 * two fingers zoom. LateUpdate drives a state machine held in InputState (None, Touching,
 * Dragging, UI, Pinching) and dispatches to HandleStartDragging, Drag, HandlePinch or EndDragging.
 * A zoom value between 0 and 1 blends the zoomed-out and zoomed-in parameter sets into
 * m_currentParameters, which the bounds checks, damping and drag speeds read. On release the
 * camera either tweens back from the overdrag zone or coasts in the AnimateDragVelocityX/Y
 * coroutines, with two flags keeping those motions from overlapping.
 */
using UnityEngine;
using System.Collections;
using Chimera.UI;

/// <summary>
/// Handles the input for dragging, pinching and zooming the map camera.
/// </summary>
public class MapCameraController : MonoBehaviour
{
    [SerializeField]
    [Tooltip("The dampening value after overdrag areas. reduces the current speed by percentage per second")]
    private float m_dampeningFactorOverdrag = 20f;
    [Tooltip("The dampening value at high speeds. reduces the current speed by percentage per second")]
    [SerializeField]
    private float m_dampeningFactorFast = 10f;
    [SerializeField]
    [Tooltip("The dampening value at slow speeds. reduces the current speed by absolute values")]
    private float m_dampeningFactorSlow = 2f;

    [SerializeField]
    [Tooltip("The distance in viewport coords (0-1) that is needed for a 100% zoom")]
    private float m_PinchDistance = 0.5f;

    /// <summary>
    /// Blended parameter set that CalculateCurrentValues rebuilds whenever the zoom changes; drag
    /// speeds, bounds and overdrag widths are read from here rather than from the two serialized
    /// sets.
    /// </summary>
    private MapCameraParameters m_currentParameters = new MapCameraParameters();

    [SerializeField]
    private MapCameraParameters m_zoomedOutParameters;

    [SerializeField]
    private MapCameraParameters m_zoomedInParameters;

    [SerializeField]
    private UnityEngine.Transform m_panAndZoomRoot;

    [SerializeField]
    private UnityEngine.Transform m_rotationRoot;

    /// <summary>
    /// Degrees added to the rotation root's x angle when estimating the map point under the camera,
    /// and added again when SetCameraToPoint places the camera, so both methods use the same
    /// offset.
    /// </summary>
    [SerializeField]
    private float m_rotationOffsetForPositionEstimation = 45;

    private UnityEngine.Camera m_camera;
    private UnityEngine.Animator m_animator;


    /// <summary>
    /// 0 selects m_zoomedOutParameters and 1 selects m_zoomedInParameters; changing it through Zoom
    /// or SetZoom keeps m_currentParameters in step, while writing the field directly does not.
    /// </summary>
    [HideInInspector]
    public float m_currentZoom;

    /// <summary>
    /// Viewport position of the pointer in the previous Drag frame; Drag moves the camera by the
    /// change from this value, so it is reset whenever a drag begins.
    /// </summary>
    private UnityEngine.Vector2 m_lastFrameMousePosition;
    /// <summary>
    /// Viewport position where the gesture began, reset when the gesture turns into a drag; the
    /// inertia coroutines measure total displacement from here.
    /// </summary>
    private UnityEngine.Vector2 m_mousePositionDragStart;
    /// <summary>
    /// Time.time at touch-down; inertia needs the touch to have lasted more than 0.1 s and is
    /// skipped after 1 s.
    /// </summary>
    private float m_touchStartedTime;
    /// <summary>
    /// Finger distance in viewport units from the previous pinch frame, so each frame zooms only by
    /// the change since then.
    /// </summary>
    private float m_startPinchdistance;

    /// <summary>
    /// Local position of the pan root that Drag subtracts from; Drag refreshes it every frame, and
    /// UpdateCameraToCurrentState refreshes it after the root is moved elsewhere.
    /// </summary>
    private UnityEngine.Vector3 m_panAndZoomRootStartPosition;

    private CHMotionTween m_panTween;
    private CHRotationTween m_rotationTween;

    /// <summary>
    /// These flags are set while a snap-back tween or inertia coroutine moves a root. The tween
    /// finish callbacks or the end of a coroutine clear them, and while one is set no new snap-back
    /// tween starts on that axis.
    /// </summary>
    private bool m_verticalCoroutineRunning = false;
    private bool m_horizontalCoroutineRunning = false;

    private UIRoot uiRoot;
    private UnityEngine.EventSystems.EventSystem uiEvent;

    /// <summary>
    /// Turned off by SetForcedMoving(true); while it is off, LateUpdate ignores all input.
    /// </summary>
    private bool m_inputEnabled = true;

    private MapInputStates InputState { get; set; }

    void Awake()
    {
        if(MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<MapCameraController>(this);
        }
        m_camera = GetComponentInChildren<UnityEngine.Camera>();
        if (m_camera == null)
        {
            UnityEngine.Debug.LogError("There is no Camera attached to the MapDragController or one of his childs");
        }

        m_animator = GetComponentInChildren<UnityEngine.Animator>();
        if (m_animator == null)
        {
            UnityEngine.Debug.LogError("There is no Animator attached to the MapDragController or one of his childs");
        }

        // The tween components come from the two root transforms, so both roots must be assigned
        // in the inspector before Awake runs.
        if (m_panTween == null)
        {
            m_panTween = m_panAndZoomRoot.GetComponent<CHMotionTween>();
        }
        if (m_rotationTween == null)
        {
            m_rotationTween = m_rotationRoot.GetComponent<CHRotationTween>();
        }

        if (m_animator != null)
        {
            // Widescreen is true for any aspect ratio other than 4:3; SetSmallDevice can overwrite
            // it later.
            m_animator.SetBool("Widescreen", !DIContainer.DeviceCompatibilityService.HasAspectRatio(AspectRatioType.Ratio4to3));
        }

        // Init input state
        InputState = MapInputStates.None;

        // Builds the blended parameters for the initial zoom, so bounds and speeds are valid
        // before the first LateUpdate.
        CalculateCurrentValues();
    }

    void Start()
    {
        uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        UnityEngine.GameObject uiEventSystemGameObject = UnityEngine.GameObject.Find("UIEventSystem");
        // If no object named UIEventSystem exists, uiEvent stays null.
        if(uiEventSystemGameObject != null)
        {
            uiEvent = uiEventSystemGameObject.GetComponent<UnityEngine.EventSystems.EventSystem>();
        }
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<MapCameraController>();
        }
    }
    #region gameloop

    void LateUpdate()
    {
        if (!m_inputEnabled)
        {
            return;
        }
        // Any UI state other than the base one, or MapUI reporting scouting, skips input for this
        // frame without changing InputState or ending a drag in progress.
        if ((uiRoot != null && uiRoot.CurrentState != uiRoot.BaseRootState) || MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>() != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().GetScouting())
        {
            return;
        }
        if(UseZoomWheel())
        {
            return;
        }
        // Two touches go to HandlePinch from every state. When a pinch loses a finger, EndDragging
        // only resets the state, because inertia and snap-back apply only to Dragging.
        switch (InputState)
        {
            // In None or Touching, one touch or a held left mouse button calls
            // HandleStartDragging, which decides whether the gesture becomes a drag.
            case MapInputStates.None:
            case MapInputStates.Touching:
                if (UnityEngine.Input.touchCount == 2)
                {
                    HandlePinch();
                }
                else if (UnityEngine.Input.touchCount == 1 || UnityEngine.Input.GetMouseButton(0))
                {
                    HandleStartDragging();
                }
                else
                {
                    InputState = MapInputStates.None;
                }
                break;
            // In Dragging or UI, a held pointer calls Drag, which returns early in UI, and release
            // calls EndDragging, which resets to None.
            case MapInputStates.Dragging:
            case MapInputStates.UI:
                if (UnityEngine.Input.touchCount == 2)
                {
                    HandlePinch();
                }
                else if (UnityEngine.Input.touchCount == 1 || UnityEngine.Input.GetMouseButton(0))
                {
                    Drag();
                }
                else
                {
                    EndDragging();
                }
                break;
            case MapInputStates.Pinching:
                if (UnityEngine.Input.touchCount == 2)
                {
                    HandlePinch();
                }
                else
                {
                    EndDragging();
                }
                break;
        }
    }

    private void HandlePinch()
    {
        // Both fingers are converted to viewport units (0 to 1), so the pinch distance does not
        // depend on screen resolution.
        UnityEngine.Vector2 firstFinger = m_camera.ScreenToViewportPoint(UnityEngine.Input.touches[0].position);
        UnityEngine.Vector2 secondFinger = m_camera.ScreenToViewportPoint(UnityEngine.Input.touches[1].position);
        // The first pinch frame only records the distance, so switching to a pinch never zooms by
        // the whole gap between the fingers.
        if(InputState != MapInputStates.Pinching)
        {
            InputState = MapInputStates.Pinching;
            m_startPinchdistance = (firstFinger - secondFinger).magnitude; 
            return;
        }
            
        float distance = (firstFinger - secondFinger).magnitude;
        float diff = distance - m_startPinchdistance;

        // Example: with m_PinchDistance 0.5, fingers moving apart from 0.30 to 0.35 give diff 0.05
        // and Zoom(0.1); spreading them by 0.5 in total covers the whole 0 to 1 zoom range.
        Zoom(diff / m_PinchDistance);
        m_startPinchdistance = distance;
    }

    // Calculate the current Parameters according to the factor. between 0 and 1
    private void CalculateCurrentValues()
    {
        // Mathf.Lerp clamps its factor to 0..1, so an unclamped zoom from SetZoom still blends
        // only between the two sets, while the animator's ZoomFactor below receives the raw value.
        // Example: zoom 0.25 with bound 10 zoomed out and 4 zoomed in gives HorizontalBound 8.5.
        m_currentParameters.HorizontalBound = UnityEngine.Mathf.Lerp(m_zoomedOutParameters.HorizontalBound, m_zoomedInParameters.HorizontalBound, m_currentZoom);
        m_currentParameters.HorizontalOverdrag = UnityEngine.Mathf.Lerp(m_zoomedOutParameters.HorizontalOverdrag, m_zoomedInParameters.HorizontalOverdrag, m_currentZoom);
        m_currentParameters.HorizontalDragSpeed = UnityEngine.Mathf.Lerp(m_zoomedOutParameters.HorizontalDragSpeed, m_zoomedInParameters.HorizontalDragSpeed, m_currentZoom);

        m_currentParameters.VerticalDragSpeed = UnityEngine.Mathf.Lerp(m_zoomedOutParameters.VerticalDragSpeed, m_zoomedInParameters.VerticalDragSpeed, m_currentZoom);
        m_currentParameters.VerticalLowerBound = UnityEngine.Mathf.Lerp(m_zoomedOutParameters.VerticalLowerBound, m_zoomedInParameters.VerticalLowerBound, m_currentZoom);
        m_currentParameters.VerticalUpperBound = UnityEngine.Mathf.Lerp(m_zoomedOutParameters.VerticalUpperBound, m_zoomedInParameters.VerticalUpperBound, m_currentZoom);
        m_currentParameters.VerticalOverdrag = UnityEngine.Mathf.Lerp(m_zoomedOutParameters.VerticalOverdrag, m_zoomedInParameters.VerticalOverdrag, m_currentZoom);

        m_animator.SetFloat("ZoomFactor", m_currentZoom);
    }

    private bool UseZoomWheel()
    {
        return false;
    }

    public void Zoom(float delta)
    {
        // The result is clamped to 0..1, then the parameters are re-blended and the camera is
        // clamped to the new plain bounds without overdrag, so zooming in can pull the camera into
        // a tighter range.
        m_currentZoom += delta;
        m_currentZoom = UnityEngine.Mathf.Clamp01(m_currentZoom);
        CalculateCurrentValues();
        CheckForBoundsWithOverdrag(false);
    }

    /// <summary>
    /// Unlike Zoom, this does not re-check the camera bounds; with clamp false the value may leave
    /// 0..1.
    /// </summary>
    public void SetZoom(float value, bool clamp = true)
    {
        m_currentZoom = value;
        if (clamp)
        {
            m_currentZoom = UnityEngine.Mathf.Clamp01(m_currentZoom);
        }
        CalculateCurrentValues();
    }

    public float GetZoom()
    {
        return m_currentZoom;
    }

    public IEnumerator SetZoomOverTime(float targetValue, float duration, UnityEngine.AnimationCurve curve, bool clamp = true)
    {
        // passedDuration counts the remaining time down from duration, and progress is 1 minus
        // remaining/duration. Example: duration 2, after 0.5 s the remaining time is 1.5, progress
        // is 0.25, and the zoom is curve(0.25)*target + (1-curve(0.25))*start. A duration of 0 or
        // less skips the loop.
        float passedDuration = duration;
        float zoomStartValue = m_currentZoom;
        while (passedDuration > 0f)
        {
            float progress = UnityEngine.Mathf.Clamp01(1f - UnityEngine.Mathf.Max(passedDuration, 0f) / duration);
            SetZoom(curve.Evaluate(progress) * targetValue + (1f - curve.Evaluate(progress)) * zoomStartValue, clamp);
            yield return null;
            // Multiplying the unscaled delta by timeScale makes the countdown follow game time.
            passedDuration -= UnityEngine.Time.unscaledDeltaTime * UnityEngine.Time.timeScale;
        }
    }
    #endregion gameloop

    #region draggingMethods

    private void HandleStartDragging()
    {

        // A gesture that began on UI stays in UI until release, so it never drags the map.
        if (InputState == MapInputStates.UI)
        {
            return;
        }
        if (InputState == MapInputStates.None)
        {
            // A new touch from None stops any inertia coroutine by name and clears both flags, so
            // the map halts under the finger.
            StopCoroutine("AnimateDragVelocityX");
            StopCoroutine("AnimateDragVelocityY");

            m_horizontalCoroutineRunning = false;
            m_verticalCoroutineRunning = false;

            // On a BirdTown collider the state stays None, so the check repeats each frame while
            // the touch is held and no drag starts.
            if (CheckForTownClick())
            {
                return;
            }

            if (CheckForUIElementHit())
            {
                InputState = MapInputStates.UI;
                return;

            }
            // The baselines for Drag and for the inertia calculation are captured at touch-down.
            m_panAndZoomRootStartPosition = m_panAndZoomRoot.localPosition;
			m_lastFrameMousePosition = m_mousePositionDragStart = m_camera.ScreenToViewportPoint(UnityEngine.Input.mousePosition);

            m_touchStartedTime = UnityEngine.Time.time;
            InputState = MapInputStates.Touching;
        }
        else if (InputState == MapInputStates.Touching)
        {
            UnityEngine.Vector2 offsetVector = m_mousePositionDragStart - (UnityEngine.Vector2)m_camera.ScreenToViewportPoint(Input.mousePosition);
            // The gesture becomes a drag only after moving more than 0.075 viewport units from the
            // touch-down point. The baselines are reset at that moment, so the threshold distance
            // itself does not jump the camera.
            if (offsetVector.magnitude > 0.075f)
            {
                InputState = MapInputStates.Dragging;
                m_mousePositionDragStart = m_lastFrameMousePosition = m_camera.ScreenToViewportPoint(UnityEngine.Input.mousePosition);
            }
        }
    }

    private bool CheckForTownClick()
    {
        // Uses Camera.main, which need not be m_camera; without a main camera no town is detected.
        if (UnityEngine.Camera.main != null)
        {
            UnityEngine.RaycastHit hitInfo;
            UnityEngine.Ray screenRay = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
            if (UnityEngine.Physics.Raycast(screenRay, out hitInfo) && hitInfo.collider.gameObject.tag == "BirdTown")
            {
                return true;
            }
        }
        return false;
    }

    private bool CheckForUIElementHit()
    {
        UnityEngine.EventSystems.PointerEventData ped = new UnityEngine.EventSystems.PointerEventData(uiEvent);
        // -1 is the pointer id Unity's input modules use for the left mouse button.
        ped.pointerId = -1;
        ped.position = UnityEngine.Input.mousePosition;
        System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult> REsult = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
        // Without a current EventSystem the result list stays empty and the touch counts as a map
        // touch.
        if (UnityEngine.EventSystems.EventSystem.current != null)
            UnityEngine.EventSystems.EventSystem.current.RaycastAll(ped, REsult);
        foreach (UnityEngine.EventSystems.RaycastResult re in REsult)
        {
            // Only hits on the "UI" layer count; other raycast results are ignored.
            if (re.gameObject.layer == UnityEngine.LayerMask.NameToLayer("UI"))
            {
                return true;
            }
        }
        return false;
    }

    private void Drag()
    {
        if (InputState != MapInputStates.Dragging)
        {
            return;
        }

        UnityEngine.Vector2 mousePosition = m_camera.ScreenToViewportPoint(UnityEngine.Input.mousePosition);
        // The delta covers one frame, in viewport units.
        UnityEngine.Vector2 delta = mousePosition - m_lastFrameMousePosition;

        UnityEngine.Vector2 damping = GetOverdragDamp(delta);

        // The pan root moves opposite to the pointer's horizontal motion, and vertical motion
        // tilts the rotation root in degrees. Both are scaled by the current drag speed and by the
        // absolute overdrag damping for that axis.
        m_panAndZoomRoot.localPosition = m_panAndZoomRootStartPosition - new UnityEngine.Vector3(delta.x * m_currentParameters.HorizontalDragSpeed * UnityEngine.Mathf.Abs(damping.x), 0, 0);
        m_rotationRoot.Rotate(-delta.y * m_currentParameters.VerticalDragSpeed * UnityEngine.Mathf.Abs(damping.y), 0f, 0f);

        // After each move the roots are clamped to the bounds plus the overdrag width, so a drag
        // can enter the overdrag zone but not go past it.
        CheckForBoundsWithOverdrag(true);

        m_lastFrameMousePosition = mousePosition;
        // Re-basing on the clamped position makes the next frame move from where the camera
        // actually is.
        m_panAndZoomRootStartPosition = m_panAndZoomRoot.localPosition;
    }

    private void CheckForBounds()
    {
        if (m_panAndZoomRoot.localPosition.x < -m_currentParameters.HorizontalBound)
        {
            UnityEngine.Vector3 tempVector3 = m_panAndZoomRoot.localPosition;
            tempVector3.x = -m_currentParameters.HorizontalBound;
            m_panAndZoomRoot.localPosition = tempVector3;
        }
        else if (m_panAndZoomRoot.localPosition.x > m_currentParameters.HorizontalBound)
        {
            UnityEngine.Vector3 tempVector3 = m_panAndZoomRoot.localPosition;
            tempVector3.x = m_currentParameters.HorizontalBound;
            m_panAndZoomRoot.localPosition = tempVector3;
        }

        // localEulerAngles.x lies in 0..360. Values above 270 are shifted down, so a tilt of 350
        // reads as -10 and can be compared with negative lower bounds.
        UnityEngine.Vector3 temp = m_rotationRoot.localEulerAngles;
        if (temp.x > 270)
            temp.x -= 360;

        if (temp.x > m_currentParameters.VerticalUpperBound)
        {
            temp.x = m_currentParameters.VerticalUpperBound;
            m_rotationRoot.localEulerAngles = temp;

        }
        else if (temp.x < m_currentParameters.VerticalLowerBound)
        {
            temp.x = m_currentParameters.VerticalLowerBound;
            m_rotationRoot.localEulerAngles = temp;
        }
    }

    public void UpdateCameraToCurrentState()
    {
        // Call this after moving the pan root outside a drag; otherwise the next Drag frame would
        // work from the old baseline and undo that move.
        UnityEngine.Vector2 mousePosition = m_camera.ScreenToViewportPoint(UnityEngine.Input.mousePosition);
        m_lastFrameMousePosition = mousePosition;
        m_panAndZoomRootStartPosition = m_panAndZoomRoot.localPosition;
    }

    //check when overdrag is active. If drag damping should be enabled it also sets the position for overdrag
    private void CheckForBoundsWithOverdrag(bool useOverdrag)
    {
        // With useOverdrag false the limits shrink to the plain bounds; Drag passes true and Zoom
        // passes false.
        float horizontalOverdrag = 0f;
        float verticalOverdrag = 0f;
        if (useOverdrag == true)
        {
            horizontalOverdrag = m_currentParameters.HorizontalOverdrag;
            verticalOverdrag = m_currentParameters.VerticalOverdrag;
        }

        if (m_panAndZoomRoot.localPosition.x < -m_currentParameters.HorizontalBound - horizontalOverdrag)
        {
            UnityEngine.Vector3 tempVector3 = m_panAndZoomRoot.localPosition;
            tempVector3.x = -m_currentParameters.HorizontalBound - horizontalOverdrag;
            m_panAndZoomRoot.localPosition = tempVector3;
        }
        else if (m_panAndZoomRoot.localPosition.x > m_currentParameters.HorizontalBound + horizontalOverdrag)
        {
            UnityEngine.Vector3 tempVector3 = m_panAndZoomRoot.localPosition;
            tempVector3.x = m_currentParameters.HorizontalBound + horizontalOverdrag;
            m_panAndZoomRoot.localPosition = tempVector3;
        }

        UnityEngine.Vector3 temp = m_rotationRoot.localEulerAngles;
        if (temp.x > 270)
            temp.x -= 360;

        if (temp.x > m_currentParameters.VerticalUpperBound + verticalOverdrag)
        {
            temp.x = m_currentParameters.VerticalUpperBound + verticalOverdrag;
            m_rotationRoot.localEulerAngles = temp;

        }
        else if (temp.x < m_currentParameters.VerticalLowerBound - verticalOverdrag)
        {
            temp.x = m_currentParameters.VerticalLowerBound - verticalOverdrag;
            m_rotationRoot.localEulerAngles = temp;
        }
    }

    /// <summary>
    /// Returns 1 per axis inside the bounds, falling linearly to 0 across the overdrag width.
    /// Example: bound 10, overdrag 4, x = 12 with delta.x ≥ 0 gives excess 2 and factor 1 - 0.5 =
    /// 0.5, and 0 at 14 or beyond; on the left, x = -12 gives 1 + max(-0.5, -1) = 0.5. A zero delta
    /// passes both sign tests, so callers passing Vector2.zero get damping from position alone.
    /// </summary>
    private UnityEngine.Vector2 GetOverdragDamp(UnityEngine.Vector2 delta)
    {
        UnityEngine.Vector2 damping = UnityEngine.Vector2.one;

        if (delta.x <= 0 && m_panAndZoomRoot.localPosition.x < -m_currentParameters.HorizontalBound)
        {
            float horizontalOverdrag = m_panAndZoomRoot.localPosition.x + m_currentParameters.HorizontalBound;
            damping.x = 1f + UnityEngine.Mathf.Max(horizontalOverdrag / m_currentParameters.HorizontalOverdrag, -1f);
        }
        else if (delta.x >= 0 && m_panAndZoomRoot.localPosition.x > m_currentParameters.HorizontalBound)
        {
            float horizontalOverdrag = m_panAndZoomRoot.localPosition.x - m_currentParameters.HorizontalBound;
            damping.x = 1f - UnityEngine.Mathf.Min(horizontalOverdrag / m_currentParameters.HorizontalOverdrag, 1f);
        }

        float currentVerticalAngle = m_rotationRoot.localEulerAngles.x;
        if (currentVerticalAngle > 270)
            currentVerticalAngle -= 360;

        // The vertical test works on the wrapped tilt angle, with the delta sign conditions
        // reversed compared with the horizontal branches.
        if (delta.y >= 0 && currentVerticalAngle < m_currentParameters.VerticalLowerBound)
        {
            float verticalOverdrag = currentVerticalAngle - m_currentParameters.VerticalLowerBound;
            damping.y = 1f + UnityEngine.Mathf.Max(verticalOverdrag / m_currentParameters.VerticalOverdrag, -1f);
        }
        else if (delta.y <= 0 && currentVerticalAngle > m_currentParameters.VerticalUpperBound)
        {
            float verticalOverdrag = currentVerticalAngle - m_currentParameters.VerticalUpperBound;
            damping.y = 1f - UnityEngine.Mathf.Min(verticalOverdrag / m_currentParameters.VerticalOverdrag, 1f);
        }
        return damping;
    }

    private void EndDragging(bool applyVelocity = true)
    {
        // Snap-back and inertia only follow a real drag; from Pinching, UI or Touching the state
        // simply returns to None.
        if (InputState == MapInputStates.Dragging)
        {
            EndDraggingX(applyVelocity);
            EndDraggingY(applyVelocity);
        }
        InputState = MapInputStates.None;
    }

    private void EndDraggingX(bool applyVelocity = true)
    {
        // damping.x below 1 means the pan root is in the overdrag zone, and the end offset is the
        // distance back to the crossed bound: x = 12 with bound 10 gives -2, and x = -12 gives +2.
        // Removing the handler before adding it keeps it subscribed only once.
        UnityEngine.Vector2 damping = GetOverdragDamp(UnityEngine.Vector2.zero);
        if (!m_horizontalCoroutineRunning)
        {
            if (damping.x < 1 && m_panAndZoomRoot.localPosition.x > 0)
            {
                m_horizontalCoroutineRunning = true;
                m_panTween.m_EndOffset = new UnityEngine.Vector3(-m_panAndZoomRoot.localPosition.x + m_currentParameters.HorizontalBound, 0f, 0f);
                m_panTween.Finished -= OnTranslateFinished;
                m_panTween.Finished += OnTranslateFinished;
                m_panTween.Play();
            }
            else if (damping.x > -1 && damping.x < 1 && m_panAndZoomRoot.localPosition.x < 0)
            {
                m_horizontalCoroutineRunning = true;
                m_panTween.m_EndOffset = new UnityEngine.Vector3(-m_panAndZoomRoot.localPosition.x - m_currentParameters.HorizontalBound, 0f, 0f);
                m_panTween.Finished -= OnTranslateFinished;
                m_panTween.Finished += OnTranslateFinished;
                m_panTween.Play();
            }
        }

        // Inertia starts only when the root is inside the bounds and the touch lasted more than
        // 0.1 s; if the flag is set, the named coroutine is stopped first, so only one runs.
        if (damping.x == 1f && applyVelocity && UnityEngine.Time.time - m_touchStartedTime > 0.1f)
        {
            if (m_horizontalCoroutineRunning)
            {
                StopCoroutine("AnimateDragVelocityX");
            }
            StartCoroutine("AnimateDragVelocityX");
        }
    }

    private void EndDraggingY(bool applyVelocity = true)
    {
        UnityEngine.Vector2 damping = GetOverdragDamp(UnityEngine.Vector2.zero);
        if (!m_verticalCoroutineRunning)
        {
            // The tilt is wrapped as in the bounds checks, then the tween runs from that angle to
            // the bound that was crossed.
            float currentValue = m_rotationRoot.transform.localEulerAngles.x;
            if (currentValue > 270)
                currentValue -= 360;

            if (damping.y < 1 && currentValue < m_currentParameters.VerticalLowerBound)
            {
                m_verticalCoroutineRunning = true;
                m_rotationTween.m_StartRotation = new UnityEngine.Vector3(currentValue, 0f, 0f);
                m_rotationTween.m_EndRotation = new UnityEngine.Vector3(m_currentParameters.VerticalLowerBound, 0f, 0f);
				m_rotationTween.Finished -= OnRotationFinished;
				m_rotationTween.Finished += OnRotationFinished;
                m_rotationTween.Play();
            }
            else if (damping.y > -1 && damping.y < 1 && currentValue > m_currentParameters.VerticalUpperBound)
            {
                m_verticalCoroutineRunning = true;
                m_rotationTween.m_StartRotation = new UnityEngine.Vector3(currentValue, 0f, 0f);
                m_rotationTween.m_EndRotation = new UnityEngine.Vector3(m_currentParameters.VerticalUpperBound, 0f, 0f);
                m_rotationTween.Finished -= OnRotationFinished;
                m_rotationTween.Finished += OnRotationFinished;
                m_rotationTween.Play();
            }
        }

        if (damping.y == 1f && applyVelocity && UnityEngine.Time.time - m_touchStartedTime > 0.1f)
        {
            if (m_verticalCoroutineRunning)
            {
                StopCoroutine("AnimateDragVelocityY");
            }
            StartCoroutine("AnimateDragVelocityY");
        }
    }

    public void OnRotationFinished()
    {
        // Each tween callback unsubscribes itself and clears its flag, which allows the next
        // snap-back on that axis.
        m_rotationTween.Finished -= OnRotationFinished;
        m_verticalCoroutineRunning = false;
    }

    public void OnTranslateFinished()
    {
        m_panTween.Finished -= OnTranslateFinished;
        m_horizontalCoroutineRunning = false;
    }

    public IEnumerator AnimateDragVelocityX()
    {
		// Speed is the total displacement since the drag began divided by the total touch time,
		// negated to match Drag's direction. Example: the pointer moves 0.2 viewport units left in
		// 0.25 s at drag speed 100, giving velocityX = 0.2*100/0.25 = 80.
		UnityEngine.Vector2 delta = (UnityEngine.Vector2)m_camera.ScreenToViewportPoint(UnityEngine.Input.mousePosition) - m_mousePositionDragStart;
        delta = -delta;
        float touchingTime = UnityEngine.Time.time - m_touchStartedTime;
        // Touches held longer than 1 s produce no inertia.
        if (touchingTime > 1f)
        {
            yield break;
        }

        float velocityX = delta.x * m_currentParameters.HorizontalDragSpeed / touchingTime;

        bool rightSide = velocityX > 0;

        m_horizontalCoroutineRunning = true;

        do
        {
            yield return null;
            UnityEngine.Vector2 damping = GetOverdragDamp(UnityEngine.Vector2.zero);

            // Above 50 the speed decays by a percentage per second: m_dampeningFactorFast, or
            // m_dampeningFactorOverdrag when damping has reached 0. Below 50 it drops linearly.
            // Continuing the example at 60 fps, factor 10 removes 80*10/60 ≈ 13.3 in the first
            // frame; once under 50, each frame removes 100*2/60 ≈ 3.3.
            if ((rightSide == true && velocityX > 50) || (rightSide == false && velocityX < -50))
            {
                if (damping.x == 0)
                {
                    velocityX -= velocityX * UnityEngine.Time.deltaTime * m_dampeningFactorOverdrag;
                }
                else
                {
                    velocityX -= velocityX * UnityEngine.Time.deltaTime * m_dampeningFactorFast;
                }
            }
            else if (velocityX > 0)
            {
                velocityX -= UnityEngine.Time.deltaTime * m_currentParameters.HorizontalDragSpeed * m_dampeningFactorSlow;
            }
            else
            {
                velocityX += UnityEngine.Time.deltaTime * m_currentParameters.HorizontalDragSpeed * m_dampeningFactorSlow;
            }

            // Transform.Translate moves along the pan root's own local axes by default.
            m_panAndZoomRoot.Translate(velocityX * UnityEngine.Time.deltaTime, 0, 0);
        }
        while ((rightSide == true && velocityX > 0) || (rightSide == false && velocityX < 0));
        // The loop ends when the velocity reaches zero or changes sign; EndDraggingX(false) then
        // snaps back from any overdrag without starting new inertia.
        m_horizontalCoroutineRunning = false;
        EndDraggingX(false);
    }

    public IEnumerator AnimateDragVelocityY()
    {
		UnityEngine.Vector2 delta = (UnityEngine.Vector2)m_camera.ScreenToViewportPoint(UnityEngine.Input.mousePosition) - m_mousePositionDragStart;
        delta = -delta;
        float touchingTime = UnityEngine.Time.time - m_touchStartedTime;
        if (touchingTime > 1f)
        {
            yield break;
        }

        // The velocity is in degrees per second because Rotate takes degrees, and its fast/slow
        // threshold is 5 instead of 50.
        float velocityY = delta.y * m_currentParameters.VerticalDragSpeed / touchingTime;

        bool top = velocityY > 0;

        m_verticalCoroutineRunning = true;

        do
        {
            yield return null;
            UnityEngine.Vector2 damping = GetOverdragDamp(UnityEngine.Vector2.zero);

            if ((top == true && velocityY > 5) || (top == false && velocityY < -5))
            {
                if (damping.y == 0)
                {
                    velocityY -= velocityY * UnityEngine.Time.deltaTime * m_dampeningFactorOverdrag;
                }
                else
                {
                    velocityY -= velocityY * UnityEngine.Time.deltaTime * m_dampeningFactorFast;
                }
            }
            else if (velocityY > 0)
            {
                velocityY -= UnityEngine.Time.deltaTime * m_currentParameters.VerticalDragSpeed * m_dampeningFactorSlow;
            }
            else
            {
                velocityY += UnityEngine.Time.deltaTime * m_currentParameters.VerticalDragSpeed * m_dampeningFactorSlow;
            }

            m_rotationRoot.Rotate(velocityY * UnityEngine.Time.deltaTime, 0f, 0f);
        }
        while ((top == true && velocityY > 0) || (top == false && velocityY < 0));

        m_verticalCoroutineRunning = false;
        // As on the horizontal axis, ending the coast snaps back from any overdrag without
        // starting new inertia.
        EndDraggingY(false);
    }

    #endregion draggingMethods

    public void SetForcedMoving(bool forced)
    {
        m_inputEnabled = !forced;
    }

    // Get post on gameboard from world
    public UnityEngine.Vector3 ReflectWorldPositionOnTube(UnityEngine.Vector3 position)
    {
        UnityEngine.Vector3 point = position - new UnityEngine.Vector3(position.x, m_rotationRoot.position.y, m_rotationRoot.position.z).normalized * 20.0f;
        UnityEngine.Ray ray = new UnityEngine.Ray(point, new UnityEngine.Vector3(position.x, m_rotationRoot.position.y, m_rotationRoot.position.z));
        UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();

        // Only the LogicTrigger layer is tested, up to 1000 units; a miss returns Vector3.zero,
        // which callers cannot tell apart from a hit at the origin.
        if (UnityEngine.Physics.Raycast(ray, out hit, 1000.0f, UnityEngine.LayerMask.GetMask("LogicTrigger")))
        {
            UnityEngine.Vector3 hitPosition = hit.point;
            return hitPosition;
        }
        return UnityEngine.Vector3.zero;
    }

    public UnityEngine.Vector3 GetCameraCenterPositionOnMap()
    {
        // Raycast cameracenter && translate point
        UnityEngine.Vector3 cameraDirection = UnityEngine.Vector3.forward;
        // The rotation root's world x tilt plus the estimation offset gives the view direction,
        // and the ray starts 1000 units behind the rotation root along it.
        UnityEngine.Vector3 cameraRotEuler = m_rotationRoot.eulerAngles + new UnityEngine.Vector3(m_rotationOffsetForPositionEstimation, 0f, 0f);
        UnityEngine.Quaternion q = UnityEngine.Quaternion.Euler(cameraRotEuler);
        cameraDirection = q * cameraDirection;
        UnityEngine.Ray midRay = new UnityEngine.Ray(m_rotationRoot.position + (cameraDirection * -1000f), cameraDirection);
        UnityEngine.RaycastHit midHit = new UnityEngine.RaycastHit();

        if (UnityEngine.Physics.Raycast(midRay, out midHit, 10000.0f, UnityEngine.LayerMask.GetMask("LogicTrigger")))
        {
            UnityEngine.Vector3 targetPosition = midHit.point;

            // The result takes x from the pan root and y and z from the hit; a miss of the
            // LogicTrigger layer returns Vector3.zero.
            UnityEngine.Vector3 currentMapPosition = new UnityEngine.Vector3(m_panAndZoomRoot.position.x, targetPosition.y, targetPosition.z);
            return currentMapPosition;
        }
        return UnityEngine.Vector3.zero;
    }

    public IEnumerator MoveCameraToPoint(UnityEngine.Vector3 point, float time)
    {
        // The start point is captured once. Each frame after the first yield places the camera on
        // the lerp between start and target, and timer grows by deltaTime/time, so time 2 at 60
        // fps takes about 120 frames.
        UnityEngine.Vector3 currentPos = GetCameraCenterPositionOnMap();
        float timer = 0;
        do
        {
            yield return null;
            SetCameraToPoint(UnityEngine.Vector3.Lerp(currentPos, point, timer));
            timer += UnityEngine.Time.deltaTime / time;
        }
        while (timer < 1);
    }

    public void SetCameraToPoint(UnityEngine.Vector3 targetPosition)
    {
        // The world x difference between the target and the pan root is added to the pan root's
        // local position.
        UnityEngine.Vector3 normalizedMapPos = new UnityEngine.Vector3(targetPosition.x, 0, 0);
        UnityEngine.Vector3 normalizedCurrentPosition = new UnityEngine.Vector3(m_panAndZoomRoot.position.x, 0, 0);

        UnityEngine.Vector3 adjustOffset = normalizedMapPos - normalizedCurrentPosition;

        // Set the position of the camera
        UnityEngine.Vector3 targetHit = UnityEngine.Vector3.Scale(targetPosition, new UnityEngine.Vector3(0, 1, 1));
        // The tilt is the rotation from (up minus the rotation root position) to the target's y-z
        // projection relative to that root. Only its x Euler angle is kept, and then the same
        // estimation offset GetCameraCenterPositionOnMap adds is applied.
        UnityEngine.Quaternion toRotation = UnityEngine.Quaternion.FromToRotation((UnityEngine.Vector3.up - m_rotationRoot.position), targetHit - m_rotationRoot.position);
        m_panAndZoomRoot.localPosition += adjustOffset;
        m_rotationRoot.eulerAngles = UnityEngine.Vector3.Scale(new UnityEngine.Vector3(1, 0, 0), toRotation.eulerAngles);
        m_rotationRoot.eulerAngles += new UnityEngine.Vector3(m_rotationOffsetForPositionEstimation, 0f, 0f);
    }

    private UnityEngine.Vector3 FindBestForRotation(UnityEngine.Vector3 vecFrom, UnityEngine.Vector3 vecTo)
    {
        UnityEngine.Vector3 vecBestTarget = vecTo;
        if (UnityEngine.Mathf.Abs(vecBestTarget.x - vecFrom.x) > UnityEngine.Mathf.Abs(360 + vecBestTarget.x - vecFrom.x))
        {
            vecBestTarget.x = 360 + vecBestTarget.x;
        }
        else if (vecBestTarget.x - vecFrom.x > 180)
        {
            vecBestTarget.x = vecBestTarget.x - 360;
        }

        if (UnityEngine.Mathf.Abs(vecBestTarget.y - vecFrom.y) > UnityEngine.Mathf.Abs(360 + vecBestTarget.y - vecFrom.y))
        {
            vecBestTarget.y = 360 + vecBestTarget.y;
        }
        else if (vecBestTarget.y - vecFrom.y > 180)
        {
            vecBestTarget.y = vecBestTarget.y - 360;
        }

        if (UnityEngine.Mathf.Abs(vecBestTarget.z - vecFrom.z) > UnityEngine.Mathf.Abs(360 + vecBestTarget.z - vecFrom.z))
        {
            vecBestTarget.z = 360 + vecBestTarget.z;
        }
        else if (vecBestTarget.z - vecFrom.z > 180)
        {
            vecBestTarget.z = vecBestTarget.z - 360;
        }
        return vecBestTarget;
    }

    public UnityEngine.Transform GetMovementRoot()
    {
        return m_panAndZoomRoot;
    }
    public UnityEngine.Transform GetRotationRoot()
    {
        return m_rotationRoot;
    }

    public UnityEngine.Camera GetCamera()
    {
        return m_camera;
    }

    public void SetSmallDevice(bool small)
    {
        // Without an animator this does nothing; otherwise Widescreen takes the argument directly
        // and overrides the aspect-ratio value set in Awake.
        if (m_animator == null)
        {
            return;
        }
        m_animator.SetBool("Widescreen", small);
    }
    #region cameraFollow
    private CHMotionTween m_currentCameraTween = null;
    private bool m_isCameraFollowing = false;

    public void StartCameraFollow(UnityEngine.Transform followPoint, CHMotionTween tween)
    {
        // A null tween keeps the previously stored m_currentCameraTween; with none stored,
        // following continues until StopCameraFollow is called.
        if (tween != null)
        {
            m_currentCameraTween = tween;
        }
        StartCoroutine(CameraFollow(followPoint));
    }

    public IEnumerator CameraFollow(UnityEngine.Transform followPoint)
    {
        // Each StartCameraFollow call starts another coroutine, and all of them share this flag,
        // so one StopCameraFollow ends them all.
        m_isCameraFollowing = true;

        while (m_isCameraFollowing)
        {
            SetCameraToPoint(followPoint.position);

            // Following stops once the given tween is no longer playing; the loop then exits after
            // this frame's yield.
            if (m_currentCameraTween != null && !m_currentCameraTween.IsPlaying)
            {
                StopCameraFollow();
            }
            yield return null;
        }

        yield break;
    }

    public void StopCameraFollow()
    {
        m_isCameraFollowing = false;
        m_currentCameraTween = null;
    }
    #endregion cameraFollow
}
