/*
 * Turns mouse and touch input into movement of a perspective map camera rig. A single-pointer drag
 * slides a target root sideways and tilts it about its x axis, and a two-finger pinch changes a
 * zoom level between 0 and 1. Drag, pinch and the velocity coroutines change only m_targetRoot and
 * the zoom fields. Each Update copies the target root and controller pose onto the camera root and
 * controller, and writes m_scaleMarker and m_targetRotation onto the focus target. Through
 * UpdateScaleAndPostion, the zoom level sets the pan limits, drag factors and focus tilt; past a
 * limit the root may overdrag by m_overdragRange and is flung or sprung back on release. Scripted
 * moves configure tweens and zoom over time, and m_isForcedMoving keeps user input out meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;

/// <summary>
/// Awake dereferences m_cameraFocusTarget, m_targetRoot, m_cameraRoot and both detail lists without
/// null checks, so they must be assigned in the inspector; m_targetController is optional, but when
/// set m_cameraController is needed too.
/// </summary>
public class MapDragContollerPerspectiveCamera : MonoBehaviour
{	
	[SerializeField]
	private Camera m_camera = null;
	[SerializeField]
	public Transform m_cameraRoot = null;
	[SerializeField]
	private Transform m_cameraController = null;
	[SerializeField]
	private Transform m_targetController = null;
	[SerializeField]
	private Transform m_targetRoot = null;
	[SerializeField]
	private CHMotionTween m_targetControllerMotionTween = null;
	[SerializeField]
	private CHRotationTween m_targetControllerRotationTween = null;
	[SerializeField]
	private CHMotionTween m_targetRootMotionTween = null;
	[SerializeField]
	private CHRotationTween m_targetRootRotationTween = null;
	[SerializeField]
	private List<GameObject> m_detailToShowProps = null;
	[SerializeField]
	private List<GameObject> m_detailToHideProps = null;
	[SerializeField]
	private float m_DragTreshhold = 0.01f;
	/// <summary>
	/// Range of the focus target's local z scale: x is used at zoom level 1 and y at zoom level 0.
	/// </summary>
	[SerializeField]
	private Vector2 m_zoomMinMaxDistance = new Vector2(0.67f, 1f);
	[SerializeField]
	private float m_zoomInCameraAngleChange = 15;
	[SerializeField]
	private float m_cameraStartUpAngle = 40;
	[SerializeField]
	private Vector2 m_verticalPanZoomedIn = new Vector2(-20, 35);
	[SerializeField]
	private Vector2 m_verticalPanZoomedOut = new Vector2(-15, 22);
	/// <summary>
	/// Live tilt limits for m_targetRoot's x angle. After UpdateScaleAndPostion they hold negative
	/// angles wrapped into 0..360 so they compare with localEulerAngles: at zoom 0 the defaults
	/// give (345, 22), so the lower limit reads above 180 and the upper one below it.
	/// </summary>
	private Vector2 m_verticalPanCurrent = new Vector2(-15,22);
	/// <summary>
	/// Focus target x angle at zoom 0 and at zoom 1, eased by the zoom level with Mathf.LerpAngle.
	/// </summary>
	[SerializeField]
	private Vector2 m_xRotationOnZoom = new Vector2(45,65);
	[SerializeField]
	private Vector2 m_horizontalPanZoomedIn = new Vector2(-16, 16);
	[SerializeField]
	private Vector2 m_horizontalPanZoomedOut = new Vector2(0, 0);
	/// <summary>
	/// Live limits for m_targetRoot's local x position; with the defaults they are (0, 0) at zoom
	/// 0, so sideways room only opens as the zoom grows.
	/// </summary>
	private Vector2 m_horizontalPanCurrent = new Vector2(0, 0);
	/// <summary>
	/// Multipliers from viewport movement to root movement: x scales sideways translation, y scales
	/// degrees of tilt; the live pair is lerped between the zoomed-out and zoomed-in values.
	/// </summary>
	[SerializeField]
	private Vector2 m_DragFactorZoomedOut = new Vector2(0,40);
	[SerializeField]
	private Vector2 m_DragFactorZoomedIn = new Vector2(30,10);
	/// <summary>
	/// How far past a pan limit the root may go while a drag is held: x in local position units, y
	/// in degrees; also the divisor for the overdrag damping.
	/// </summary>
	[SerializeField]
	private Vector2 m_overdragRange = new Vector2(10, 10);
	/// <summary>
	/// A release within this many seconds of the press turns the drag into a fling.
	/// </summary>
	[SerializeField]
	private float m_DragDurationToApplyVelocity = 1f;
	/// <summary>
	/// Velocity lost per second by both fling and snap-back coroutines.
	/// </summary>
	[SerializeField]
	private float m_DragVelocityDamp = 2f;
	[SerializeField]
	private float m_townTimeMoveTo = 0.75f;
	[SerializeField]
	private float m_zoomLerpSpeed = 0.25f;
	[SerializeField]
	private Collider m_collider;
    [SerializeField]
    private Transform m_cameraFocusTarget = null;


	private bool m_isDragging = false;
	private bool m_isTouched = false;
	private bool m_isPinching = false;
	private bool m_isForcedMoving = false;
	private bool m_inputEnabled = true;
	private Vector2 m_startPosition;
	private Vector2 m_lastPosition;
	/// <summary>
	/// Change in finger spacing, in viewport units, that maps to a zoom change of 1.
	/// </summary>
	[SerializeField]
	private float m_PinchDistance = 0.3f;
	/// <summary>
	/// Live drag multipliers, recomputed from the zoom level by UpdateScaleAndPostion.
	/// </summary>
	private Vector2 m_DragFactorCurrent = new Vector2(0, 40);
	/// <summary>
	/// Velocities consumed by the two animation coroutines; the sign gives the direction and the
	/// magnitude decays toward zero.
	/// </summary>
	private float m_currentDragVelocityY = 0;
	private float m_currentDragVelocityX = 0;
	private float touchStartedTime = 0;
	/// <summary>
	/// Finger spacing from the previous pinch frame, so each frame zooms by the change since the
	/// last one.
	/// </summary>
	private float m_startPinchdistance;
	/// <summary>
	/// Zoom level held in 0..1, where 0 is fully zoomed out; it drives the pan limits, drag factors
	/// and focus tilt.
	/// </summary>
	private float m_currentZoom;
	/// <summary>
	/// Set when the vertical coroutine springs back from overdrag, so its bounds check keeps the
	/// overdrag margin instead of the plain limits.
	/// </summary>
	private bool m_snapBack;

	[SerializeField]
	private GameObject m_town;

	/// <summary>
	/// Scale written to the focus target every Update; its z carries the zoom distance.
	/// </summary>
	public Vector3 m_scaleMarker;
	/// <summary>
	/// Rotation written to the focus target every Update; only its x angle follows the zoom.
	/// </summary>
	private Quaternion m_targetRotation;

	private bool m_lookAtTown;

    private UIRoot m_uiRoot;

    /// <summary>
    /// Looked up from the registry on first use and cached; a null result is looked up again on the
    /// next access.
    /// </summary>
    public UIRoot CurrentUIRoot
    {
        get 
        {
            if (m_uiRoot != null)
                return m_uiRoot;

            m_uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            return m_uiRoot;
        } 
    }

	/// <summary>
	/// Copies the camera transforms into the targets first so the per-frame copy back does not
	/// jump, then starts the tilt at the lower limit and applies zoom level 0.
	/// </summary>
	void Awake() 
	{
		if(m_targetController != null)
		{
			m_targetController.localPosition = m_cameraController.localPosition;
			m_targetController.localEulerAngles = m_cameraController.localEulerAngles;
		}
		if(m_targetRoot != null)
		{
			m_targetRoot.localPosition = m_cameraRoot.localPosition;
			m_targetRoot.localEulerAngles = m_cameraRoot.localEulerAngles;
		}
        m_targetRotation = m_cameraFocusTarget.localRotation;
        m_scaleMarker = m_cameraFocusTarget.localScale;
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        }
		
		// m_verticalPanCurrent still holds its unwrapped initial value here; Unity accepts -15 and
		// reads it back as 345.
		Vector3 angle = m_targetRoot.localEulerAngles;
		angle.x = m_verticalPanCurrent.x;
		m_targetRoot.localEulerAngles = angle;
		
		LerpRootPositionAndRotation();
		SetTargetPositionAndRotation();
		SetFocusTargetZoomAndRotation();
		// Runs after the copies, so the limits and focus tilt it computes reach the camera and
		// focus target on the first Update.
		UpdateScaleAndPostion();

		// The map starts with the show-list hidden and the hide-list visible; CoMoveCameraToTown
		// switches them by m_lookAtTown.
		m_detailToShowProps.ForEach(go => { go.SetActive(false); });
		m_detailToHideProps.ForEach(go => { go.SetActive(true); });
	}

	/// <summary>
	/// Wraps each negative component once by adding 360, e.g. (-15, 22) becomes (345, 22), matching
	/// the 0..360 range of localEulerAngles; values below -360 stay negative.
	/// </summary>
	private static Vector2 CorrectNegativeAngles(Vector2 inputAngles)
	{
		Vector2 correctedAngle = inputAngles;
		if (inputAngles.x < 0.0f)
		{
			correctedAngle.x = 360 + inputAngles.x;
		}
		if( inputAngles.y < 0.0f)
		{
			correctedAngle.y = 360 + inputAngles.y;
		}
		return correctedAngle;
	}

	public void OnDestroy()
	{
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<MapDragContollerPerspectiveCamera>();
        }
	}

	/// <summary>
	/// Clears the gesture flags so a drag or pinch in progress is not resumed when input returns;
	/// running velocity coroutines are left alone.
	/// </summary>
	public void EnableInput(bool flag)
	{
		m_inputEnabled = flag;
		m_isPinching = false;
		m_isTouched = false;
		m_isDragging = false;
	}

	/// <summary>
	/// Tests the pointer ray against m_collider alone, so other colliders in front of it do not
	/// block the hit.
	/// </summary>
	bool IsClickOnDragCollider()
	{
		RaycastHit hit;
		Ray ray = m_camera.ScreenPointToRay(Input.mousePosition);
		return m_collider.Raycast (ray, out hit, Mathf.Infinity);
	}
    /// <summary>
    /// Reads the scale as applied to the camera's parent transform rather than m_scaleMarker.
    /// </summary>
    public float GetCurrentZoomFactor()
    {
       return m_camera.transform.parent.localScale.z;
    }
    
    void Update()
	{
		// HandleStartDragging raycasts through Camera.main, so nothing runs without one.
		if(Camera.main == null)
			return;

		// Targets are copied to the camera before any early return, so tweens and glides keep
		// showing while input is disabled or blocked or a scripted move runs.
		LerpRootPositionAndRotation();
		SetTargetPositionAndRotation();
		SetFocusTargetZoomAndRotation();

        // Input is skipped while disabled, while the UI is away from its base state, in town view
        // and during a forced move; tweens and coroutines keep running.
        if (!m_inputEnabled)
            return;

		if(IsInputBlocked())
			return;

		if(m_lookAtTown)
			return;

		if(m_isForcedMoving)
			return;

		if(UseZoomWheel())
			return;

		// Branches are tested in order: a pinch wins unless a drag is already running, and a drag
		// or pinch left open when no other branch matches is closed by the last one.
		if(!m_isDragging && Input.touchCount == 2)
		{
			HandlePinch();
		}
		else if(m_isPinching && Input.touchCount < 2)
		{
			//end pinch
			HandleEndDragging();
		}
		else if(!m_isTouched && Input.GetMouseButtonDown(0) && Input.touchCount < 2)
		{
			//start drag
			HandleStartDragging();	
		}
		else if(Input.GetMouseButtonUp(0) && Input.touchCount == 0 && m_isDragging)
		{
			//end dragging
			HandleEndDragging();
		}
		else if(Input.GetMouseButton(0) && Input.touchCount < 2)
		{
			// Records the press here when no earlier frame did; once touched, each held frame
			// drags.
			if(!m_isTouched)
			{
				StartDragging();
			}
			else	
			{
				Drag();
			}
		}
		else if(m_isDragging || m_isPinching) 
		{
			EndDragging();
		}
	}

	/// <summary>
	/// A press on an object tagged BirdTown calls MoveCameraToTown first; the drag is started
	/// either way.
	/// </summary>
	void HandleStartDragging()
	{
		if(!m_lookAtTown)
		{
			RaycastHit hit;
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit)) 
			{
				if(hit.collider.gameObject.tag == "BirdTown")
				{
					MoveCameraToTown();
				}
			}
		}

		StartDragging();
	}

	void HandleEndDragging()
	{
		EndDragging();
	}

	bool UseZoomWheel()
	{
		return false;
	}

	/// <summary>
	/// Input counts as blocked whenever the UI root's CurrentState is not its BaseRootState; with
	/// no registry or UI root nothing is blocked.
	/// </summary>
	bool IsInputBlocked()
	{
        if (MonoBehaviourRegistry.Instance != null && CurrentUIRoot != null)
        {
            return CurrentUIRoot.CurrentState != CurrentUIRoot.BaseRootState;
        }
        else
        {
		    return false;
        }
	}

	void SetFocusTargetZoomAndRotation()
	{
        if (m_cameraFocusTarget != null)
		{
			SetFocusTargetScale();

            m_cameraFocusTarget.localRotation = m_targetRotation;
		}
	}

	void SetFocusTargetScale()
	{
        if (m_cameraFocusTarget != null)
		{
            m_cameraFocusTarget.localScale = m_scaleMarker;
		}
	}

	void SetTargetPositionAndRotation()
	{
		if(m_targetController != null)
		{
			m_cameraController.localPosition = m_targetController.localPosition;
			m_cameraController.localEulerAngles = m_targetController.localEulerAngles;
		}
	}

	void LerpRootPositionAndRotation()
	{
		if(m_targetRoot != null)
		{
			m_cameraRoot.localPosition = m_targetRoot.localPosition;
			m_cameraRoot.localEulerAngles = m_targetRoot.localEulerAngles;
		}
	}

	/// <summary>
	/// Works in viewport coordinates, so pinch speed does not depend on screen resolution; the
	/// first pinch frame only records the finger spacing.
	/// </summary>
	void HandlePinch()
	{
		Vector2 first = m_camera.ScreenToViewportPoint(Input.touches[0].position);
		Vector2 second = m_camera.ScreenToViewportPoint(Input.touches[1].position);

		if(!m_isPinching) 
		{
			m_isPinching = true; 
			m_startPinchdistance = (first - second).magnitude;
		}
		else
		{	
			float newPinchDist = (first-second).magnitude;
			var pinchDist = newPinchDist - m_startPinchdistance; 
			// Example: spacing grows from 0.20 to 0.26, so 0.06 / 0.3 = 0.2 is added to the zoom
			// level; shrinking spacing zooms out.
			Zoom(pinchDist / m_PinchDistance);
			m_startPinchdistance = newPinchDist;
		}
	}

	void StartDragging()
	{
		// The velocity coroutines are started by name, which is what lets them be stopped by name
		// here; a new press cancels any fling or snap-back.
		this.StopCoroutine("AnimateDragVelocity");
		this.StopCoroutine("AnimateDragVelocityX");
		touchStartedTime = Time.time;
		m_startPosition = m_camera.ScreenToViewportPoint(Input.mousePosition);
		m_lastPosition = m_startPosition;
		m_isTouched = true;
	}
	
	/// <summary>
	/// Releases the pointer and picks, per axis, a spring-back from overdrag or a fling.
	/// GetOverDragDamp with a zero delta returns 1 or -1 on an axis beyond its limit and 999
	/// otherwise.
	/// </summary>
	void EndDragging()
	{
		Vector2 newMousePos = m_camera.ScreenToViewportPoint(Input.mousePosition);
		m_lastPosition = newMousePos;

		m_isPinching = false;
		m_isTouched = false;
		m_isDragging = false;
		
		Vector2 overDragDamp = GetOverDragDamp(Vector3.zero);
		if(overDragDamp.y >= -1 && overDragDamp.y <= 1) //overdrag started with current touch, don't apply velocity
		{
			m_currentDragVelocityY = 1-Mathf.Abs(overDragDamp.y);
			m_snapBack = true;
			if(overDragDamp.y > 0 && overDragDamp.y < 1) //overdragging forward, flip damp
			{
				m_currentDragVelocityY = -m_currentDragVelocityY;
			}
			else if(overDragDamp.y == 0 || Mathf.Abs(overDragDamp.y) == 1)
			{
				// With a zero delta this branch is the one reached: an angle above 180 is past the
				// lower limit, so a positive velocity raises it back toward the limit, and a
				// negative one lowers an angle past the upper limit.
				if(m_targetRoot.localEulerAngles.x > 180 || m_targetRoot.localEulerAngles.x < 0) //overdragging forward
				{
					m_currentDragVelocityY = 1;
				}
				else // overdragging backward
				{
					m_currentDragVelocityY = -1;
				}
			}
			else if(overDragDamp.y < 0)
			{
				m_currentDragVelocityY = overDragDamp.y;
			}
			this.StopCoroutine("AnimateDragVelocity");
			this.StartCoroutine("AnimateDragVelocity");
		}
		else if(touchStartedTime + m_DragDurationToApplyVelocity >= Time.time)
		{
			// Fling: the viewport distance of the whole drag times 3, e.g. dragging from y 0.2 to
			// 0.5 gives -0.9; with m_snapBack false the coroutine stops at the plain pan limits.
			m_currentDragVelocityY = ( m_startPosition.y - m_lastPosition.y ) * 3; 
			m_snapBack = false;
			this.StopCoroutine("AnimateDragVelocity");
			this.StartCoroutine("AnimateDragVelocity");
		}


		// A root beyond a horizontal limit springs back: with a zero delta the damp is -1 on the
		// left and 1 on the right, so the velocity becomes 1 or -1 toward the range.
		if(overDragDamp.x != 999) //overdrag started with current touch, don't apply velocity
		{
			m_currentDragVelocityX = 1-Mathf.Abs(overDragDamp.x);
			if(overDragDamp.x > 0 && overDragDamp.x < 1) //overdragging forward, flip damp
			{
				m_currentDragVelocityX = -m_currentDragVelocityX;
			}
			else if(overDragDamp.x == 0 || Mathf.Abs(overDragDamp.x) == 1)
			{
				m_currentDragVelocityX = -overDragDamp.x;
			}
			else if(overDragDamp.x < 0)
			{
				m_currentDragVelocityX = overDragDamp.x;
			}
			
			this.StopCoroutine("AnimateDragVelocityX");
			this.StartCoroutine("AnimateDragVelocityX");
		}
		else if(m_currentZoom > 0 &&  touchStartedTime + m_DragDurationToApplyVelocity >= Time.time)
		{
			// A sideways fling needs a zoom level above zero and uses factor 2 instead of 3.
			m_currentDragVelocityX = ( m_startPosition.x - m_lastPosition.x ) * 2;
			this.StopCoroutine("AnimateDragVelocityX");
			this.StartCoroutine("AnimateDragVelocityX");
		}
	}

	/// <summary>
	/// Moves the root sideways by velocity × deltaTime × drag factor x each frame. The velocity
	/// decays by m_DragVelocityDamp per second without crossing zero, and the loop ends when it
	/// reaches zero or the root is clamped at the overdrag margin.
	/// </summary>
	private IEnumerator AnimateDragVelocityX()
	{
		do{
			if(m_targetRoot != null)
			{
				m_targetRoot.localPosition += new Vector3(m_currentDragVelocityX*Time.deltaTime*m_DragFactorCurrent.x, 0, 0);
			}

			// damping and roundoffs
			if(m_currentDragVelocityX > 0)
			{
				m_currentDragVelocityX -= m_DragVelocityDamp*Time.deltaTime;
				if(m_currentDragVelocityX < 0)
				{
					m_currentDragVelocityX = 0;
				}
			}
			else if(m_currentDragVelocityX < 0)
			{
				m_currentDragVelocityX += m_DragVelocityDamp*Time.deltaTime;
				if(m_currentDragVelocityX > 0)
				{
					m_currentDragVelocityX = 0;
				}
			}
			
			bool onBounds = CheckForHorizontalBounds(true);
			
			if(onBounds)
			{
				m_currentDragVelocityX = 0;
			}
			yield return null;
		}while(m_currentDragVelocityX != 0);
	}

	/// <summary>
	/// Same loop for tilt. Starting at velocity 1 with damp 2, it runs about 0.5 s and tilts about
	/// 1²/(2×2) × 40 = 10 degrees at the zoomed-out factor, which equals the default vertical
	/// overdrag range.
	/// </summary>
	private IEnumerator AnimateDragVelocity()
	{
		do{
			if(m_targetRoot != null)
			{
				m_targetRoot.Rotate(m_currentDragVelocityY*Time.deltaTime*m_DragFactorCurrent.y,0,0);
			}

			// damping and roundoffs
			if(m_currentDragVelocityY > 0)
			{
				m_currentDragVelocityY -= m_DragVelocityDamp*Time.deltaTime;
				if(m_currentDragVelocityY < 0)
				{
					m_currentDragVelocityY = 0;
				}
			}
			else if(m_currentDragVelocityY < 0)
			{
				m_currentDragVelocityY += m_DragVelocityDamp*Time.deltaTime;
				if(m_currentDragVelocityY > 0)
				{
					m_currentDragVelocityY = 0;
				}
			}

			// A snap-back checks against limit plus overdrag; a fling clamps to the plain limits
			// and stops there.
			bool onBounds = CheckForVerticalBounds(m_snapBack);

			if(onBounds)
			{
				m_currentDragVelocityY = 0;
			}
			yield return null;
		}while(m_currentDragVelocityY != 0);
	}

	/// <summary>
	/// Applies pointer movement since the previous frame: x translates m_targetRoot along its local
	/// x, y rotates it about x, both with the sign inverted.
	/// </summary>
	void Drag()
	{
		Vector2 newMousePos = m_camera.ScreenToViewportPoint(Input.mousePosition);

		// The first moved frame only switches into dragging and resets the reference point, so
		// nothing moves until the pointer has left its press position.
		if(!m_isDragging)
		{
			if(m_startPosition != newMousePos)
			{
				m_lastPosition = newMousePos;
				m_isDragging = true;
			}
			return;
		}

		Vector2 delta = newMousePos - m_lastPosition;

		Vector2 overdrag = GetOverDragDamp(delta);
		// Damp values outside -1..1 (the 999 sentinel) leave the factor at 1, i.e. full movement.
		Vector2 overdragForDelta = Vector2.one; 
		if(overdrag.x <= 1 && overdrag.x >= -1)
		{
			overdragForDelta.x = overdrag.x;
		}
		if(overdrag.y <= 1 && overdrag.y >= -1)
		{
			overdragForDelta.y = overdrag.y;
		}

		// Sideways movement is scaled by |damp| only when the delta and the damp have opposite
		// signs; otherwise it moves at full speed.
		if((delta.x > 0 && overdragForDelta.x < 0) || (delta.x < 0 && overdragForDelta.x > 0))
		{
			if(m_targetRoot != null)
			{
				m_targetRoot.Translate (-delta.x*m_DragFactorCurrent.x*Mathf.Abs(overdragForDelta.x), 0, 0);
			}
		}
		else
		{
			if(m_targetRoot != null)
			{
				m_targetRoot.Translate (-delta.x*m_DragFactorCurrent.x, 0, 0);
			}
		}
		// Pushing deeper into a vertical overdrag scales the tilt by |damp|, e.g. 5 degrees past a
		// limit with range 10 gives half speed; moving back toward the range gets damp 1 and full
		// speed.
		if((delta.y > 0 && overdragForDelta.y <= 0) || (delta.y < 0 && overdragForDelta.y >= 0))
		{
			if(m_targetRoot != null)
			{
				m_targetRoot.Rotate(-delta.y*m_DragFactorCurrent.y*Mathf.Abs(overdragForDelta.y),0,0);
			}
		}
		else
		{
			if(m_targetRoot != null)
			{
				m_targetRoot.Rotate(-delta.y*m_DragFactorCurrent.y,0,0);
			}
		}

		m_lastPosition = newMousePos;

		// Clamps to limit plus overdrag after every step, so a held drag stays within the margin.
		CheckForVerticalBounds(true);
		CheckForHorizontalBounds(true);
	}

	/// <summary>
	/// Encodes overdrag per axis, with 999 meaning none. For x, past the left limit with delta.x ≤
	/// 0 gives -1 + distance/range, and past the right limit with delta.x ≥ 0 gives 1 -
	/// distance/range. For y, past a tilt limit gives a clamped value when the delta pushes deeper,
	/// else ±1.
	/// </summary>
	Vector2 GetOverDragDamp(Vector2 delta)
	{
		Vector2 overDragDamp = new Vector2(999,999);
		if(m_targetRoot.localPosition.x < m_horizontalPanCurrent.x && delta.x <= 0)
		{
			if(delta.x < 0)
			{
				overDragDamp.x = -1+Mathf.Abs ((m_targetRoot.localPosition.x - m_horizontalPanCurrent.x) / m_overdragRange.x);
			}
			else
			{
				overDragDamp.x = -1;
			}
		}
		else if(m_targetRoot.localPosition.x > m_horizontalPanCurrent.y && delta.x >= 0)
		{
			if(delta.x > 0)
			{
				overDragDamp.x = 1-((m_targetRoot.localPosition.x - m_horizontalPanCurrent.y) / m_overdragRange.x);
			}
			else
			{
				overDragDamp.x = 1;
			}
		}

		// Only angles above 180 lie on the negative side of zero, so only they can be past the
		// wrapped lower limit.
		if(m_targetRoot.localEulerAngles.x < m_verticalPanCurrent.x && m_targetRoot.localEulerAngles.x > 180)
		{
			if(delta.y > 0)
			{
				// Example: lower limit 345, angle 340, range 10 gives -1 + 0.5 = -0.5, then
				// clamped to -1..0.
				overDragDamp.y = -1+Mathf.Abs (( m_targetRoot.localEulerAngles.x - m_verticalPanCurrent.x ) / m_overdragRange.y);
				overDragDamp.y = Mathf.Max (Mathf.Min(overDragDamp.y, 0), -1);
			}
			else
			{
				overDragDamp.y = 1;
			}
		}
		else if(m_targetRoot.localEulerAngles.x > m_verticalPanCurrent.y && m_targetRoot.localEulerAngles.x < 180)
		{
			if(delta.y < 0)
			{
				// Example: upper limit 22, angle 27, range 10 gives 1 - 0.5 = 0.5, then clamped to
				// 0..1.
				overDragDamp.y = 1-((m_targetRoot.localEulerAngles.x - m_verticalPanCurrent.y) / m_overdragRange.y);
				overDragDamp.y = Mathf.Max (Mathf.Min(overDragDamp.y, 1), 0);
			}
			else
			{
				overDragDamp.y = -1;
			}
		}
		return overDragDamp;
	}

	/// <summary>
	/// Clamps m_targetRoot's x into the pan range, widened on each side by m_overdragRange.x when
	/// includeOverdrag is set, and reports whether it clamped. At zoom 0 with the defaults the
	/// range is 0..0, so x is pinned to 0, or to ±10 with overdrag.
	/// </summary>
	bool CheckForHorizontalBounds(bool includeOverdrag)
	{
		bool result = false;
		Vector2 overdragOffset = Vector2.zero;
		if(includeOverdrag)
		{
			overdragOffset = m_overdragRange;
		}
		if(m_targetRoot.localPosition.x + overdragOffset.x < m_horizontalPanCurrent.x)
		{
			Vector3 newPos = m_targetRoot.localPosition;
			newPos.x = m_horizontalPanCurrent.x - overdragOffset.x;
			m_targetRoot.localPosition = newPos;
			result = true;
		}
		else if(m_targetRoot.localPosition.x - overdragOffset.x > m_horizontalPanCurrent.y)
		{
			Vector3 newPos = m_targetRoot.localPosition;
			newPos.x = m_horizontalPanCurrent.y + overdragOffset.x;
			m_targetRoot.localPosition = newPos;
			result = true;
		}
		return result;
	}



	/// <summary>
	/// Clamps the tilt, treating angles above 180 as below zero. The first two steps always hold it
	/// within limit ± overdrag; the last two clamp to the bound chosen by includeOverdrag and
	/// report it.
	/// </summary>
	bool CheckForVerticalBounds(bool includeOverdrag)
	{
		bool result = false;
		Vector2 overdragOffset = Vector3.zero;
		if(includeOverdrag)
		{
			overdragOffset = m_overdragRange;
		}
		
		// Re-read after each snap so the later tests see the clamped angle.
		float angleInRightRange = m_targetRoot.localEulerAngles.x;

		//if camRotation is within reach of maximum with overdrag allowed, snap it back to allowed positions
		if(angleInRightRange > (m_verticalPanCurrent.y + m_overdragRange.y) && angleInRightRange < 180)
		{
			Vector3 newAngle = m_targetRoot.localEulerAngles;
			newAngle.x = (m_verticalPanCurrent.y + m_overdragRange.y - 0.0001f);
			m_targetRoot.localEulerAngles = newAngle;
			angleInRightRange = m_targetRoot.localEulerAngles.x;
		}

		//if camRotation is within reach of minimum with overdrag allowed, snap it back to allowed positions
		if(angleInRightRange < (m_verticalPanCurrent.x - m_overdragRange.y) && angleInRightRange > 180)
		{
			Vector3 newAngle = m_targetRoot.localEulerAngles;
			newAngle.x = (m_verticalPanCurrent.x - m_overdragRange.y + 0.0001f);
			m_targetRoot.localEulerAngles = newAngle;
			angleInRightRange = m_targetRoot.localEulerAngles.x;
		}

		//if camRotation is above minimum vertical position, set it to minimum position
		if(angleInRightRange + overdragOffset.y < m_verticalPanCurrent.x && angleInRightRange >= 180)
		{
			// Example on the lower side: limit 345 clamps to 335 with overdrag 10, or to 345
			// without.
			Vector3 newRot = m_targetRoot.localEulerAngles;
			newRot.x = (m_verticalPanCurrent.x - overdragOffset.y);
			m_targetRoot.localEulerAngles = newRot;
			result = true;
		}
		//if camRotation is below maximum vertical position, set it to maximum position
		else if(angleInRightRange - overdragOffset.y > m_verticalPanCurrent.y && angleInRightRange <= 180)
		{
			Vector3 newRot = m_targetRoot.localEulerAngles;
			newRot.x = (m_verticalPanCurrent.y + overdragOffset.y);
			m_targetRoot.localEulerAngles = newRot;
			result = true;
		}

		return result;
	}
	
	/// <summary>
	/// Adds to the zoom level, clamps it to 0..1, maps it to a z scale and recomputes limits and
	/// drag factors; ignored during a forced move.
	/// </summary>
	public void Zoom(float value)
	{
		if(m_isForcedMoving)
			return;
	
		m_currentZoom += value;
		m_currentZoom = Mathf.Max (Mathf.Min(m_currentZoom,1),0);

		Vector3 newScaleTarget = m_scaleMarker;
		// Example with the default 0.67..1 range: level 0.5 gives 0.33 × 0.5 + 0.67 = 0.835; level
		// 1 gives 0.67 and level 0 gives 1.
		newScaleTarget.z = (m_zoomMinMaxDistance.y - m_zoomMinMaxDistance.x)*(1-m_currentZoom) + m_zoomMinMaxDistance.x;

		if(newScaleTarget.z > m_zoomMinMaxDistance.y)
			newScaleTarget.z = m_zoomMinMaxDistance.y;

		if(newScaleTarget.z < m_zoomMinMaxDistance.x)
			newScaleTarget.z = m_zoomMinMaxDistance.x;

		m_scaleMarker = newScaleTarget;

		UpdateScaleAndPostion();
	}

	/// <summary>
	/// Not the zoom level: it returns 1 minus the z scale, so level 1 with the default range reads
	/// 0.33; ZoomOverDuration starts from this value.
	/// </summary>
	public float GetCurrentZoom()
	{
		return 1 - m_scaleMarker.z;
	}

	/// <summary>
	/// Sets the zoom level outright and recomputes the focus tilt. Only with respectMin does it use
	/// the min/max mapping and refresh limits and drag factors; otherwise z becomes 1 - level and
	/// the old limits stay.
	/// </summary>
	private void SetZoom(float value, bool respectMin = false)
	{
		m_currentZoom = (value);
		m_currentZoom = Mathf.Max (Mathf.Min(m_currentZoom,1),0);

		Vector3 newScaleTarget = m_scaleMarker;
		if(respectMin)
		{
			newScaleTarget.z = (m_zoomMinMaxDistance.y - m_zoomMinMaxDistance.x)*(1-m_currentZoom) + m_zoomMinMaxDistance.x;
		}
		else
		{
			newScaleTarget.z = 1-m_currentZoom;
		}
		m_scaleMarker = newScaleTarget;

		// Starts from the focus target's current rotation so its y and z are kept and only x
		// follows the zoom.
		m_targetRotation = m_cameraFocusTarget.localRotation;
		m_targetRotation.eulerAngles = new Vector3(Mathf.LerpAngle(m_xRotationOnZoom.x, m_xRotationOnZoom.y, m_currentZoom), m_targetRotation.eulerAngles.y, m_targetRotation.eulerAngles.z);


		if(respectMin)
		{
			UpdateScaleAndPostion();
		}
	}

	/// <summary>
	/// Lerps tilt limits, pan limits and drag factors by the zoom level and sets the focus tilt.
	/// Example at level 0.5 with the defaults: tilt (-17.5, 28.5) wraps to (342.5, 28.5), pan (-8,
	/// 8), drag factors (15, 25).
	/// </summary>
	private void UpdateScaleAndPostion()
	{
		m_verticalPanCurrent = CorrectNegativeAngles (new Vector2((m_verticalPanZoomedIn.x - m_verticalPanZoomedOut.x)*m_currentZoom + m_verticalPanZoomedOut.x, (m_verticalPanZoomedIn.y - m_verticalPanZoomedOut.y)*m_currentZoom + m_verticalPanZoomedOut.y));
		m_horizontalPanCurrent = new Vector2((m_horizontalPanZoomedIn.x - m_horizontalPanZoomedOut.x)*m_currentZoom + m_horizontalPanZoomedOut.x, (m_horizontalPanZoomedIn.y - m_horizontalPanZoomedOut.y)*m_currentZoom + m_horizontalPanZoomedOut.y);
		m_DragFactorCurrent = new Vector2((m_DragFactorZoomedIn.x - m_DragFactorZoomedOut.x)*m_currentZoom + m_DragFactorZoomedOut.x, (m_DragFactorZoomedIn.y - m_DragFactorZoomedOut.y)*m_currentZoom + m_DragFactorZoomedOut.y);

		m_targetRotation.eulerAngles = new Vector3(Mathf.LerpAngle(m_xRotationOnZoom.x, m_xRotationOnZoom.y, m_currentZoom), m_targetRotation.eulerAngles.y, m_targetRotation.eulerAngles.z);

		// Clamping without overdrag means a zoom-out pulls the root back inside the narrower range
		// at once.
		CheckForVerticalBounds(false);
		CheckForHorizontalBounds(false);
	}

	/// <summary>
	/// Returns a rotation vector which is correct for use in a quaternion lookrotation or slerp
	/// By default unity will sometimes slerp in a direction you don't want or give you gimbal lock
	/// </summary>
	/// <param name="vecFrom">Vector from.</param>
	/// <param name="vecTo">Vector to.</param>
	private Vector3 FindBestForRotation(Vector3 vecFrom, Vector3 vecTo)
	{
		// Shifts each target angle by 360 so a tween takes the shorter way: from 350 to 10 becomes
		// 350 to 370, and from 10 to 350 becomes 10 to -10.
		Vector3 newToVec = vecTo;
		
		//x must rotate shortest way
		if(Mathf.Abs(newToVec.x - vecFrom.x) > Mathf.Abs(360+newToVec.x-vecFrom.x))
		{
			newToVec.x = 360+newToVec.x;
		}
		else if(newToVec.x - vecFrom.x > 180)
		{
			newToVec.x = newToVec.x - 360;
		}
		
		//y must rotate shortest way
		if(Mathf.Abs(newToVec.y - vecFrom.y) > Mathf.Abs(360+newToVec.y-vecFrom.y))
		{
			newToVec.y = 360+newToVec.y;
		}
		else if(newToVec.y - vecFrom.y > 180)
		{
			newToVec.y = newToVec.y - 360;
		}
		
		//z must rotate shortest way
		if(Mathf.Abs(newToVec.z - vecFrom.z) > Mathf.Abs(360+newToVec.z-vecFrom.z))
		{
			newToVec.z = 360+newToVec.z;
		}
		else if(newToVec.z - vecFrom.z > 180)
		{
			newToVec.z = newToVec.z - 360;
		}
		return newToVec;
	}

	/// <summary>
	/// Lets other code block user input and Zoom calls through the same flag CoMoveCameraToTown
	/// uses.
	/// </summary>
	public void SetForcedMoving(bool forced)
	{
		m_isForcedMoving = forced;
	}

	/// <summary>
	/// Aims the root motion tween at the x distance from the camera root's world position to the
	/// target. The root rotation tween gets an x-only tilt toward the target plus rotationOffset.
	/// Both run over duration with the given tweens' speeds and curves, then the zoom moves to
	/// targetZoom in the same time.
	/// </summary>
	public IEnumerator MoveCameraToPoint(Vector3 targetPosition, CHMotionTween cameraTargetMotion, CHRotationTween cameraTargetRotationTween, float targetZoom, float duration, float rotationOffset)
	{

		// setup motion and rotation roottweens

		m_targetRootMotionTween.m_StartOffset           = Vector3.zero;
		m_targetRootMotionTween.m_EndOffset             = new Vector3(targetPosition.x, 0, 0) - new Vector3(m_cameraRoot.position.x, 0, 0);
		m_targetRootMotionTween.m_SpeedInUnitsSecond    = cameraTargetMotion.m_SpeedInUnitsSecond;
		m_targetRootMotionTween.m_DurationInSeconds     = duration;
		m_targetRootMotionTween.m_AnimationCurve        = cameraTargetMotion.m_AnimationCurve;
		m_targetRootMotionTween.m_AnimationCurvesPerAxis= cameraTargetMotion.m_AnimationCurvesPerAxis;
		m_targetRootMotionTween.Play();

		// rotation tween
		m_targetRootRotationTween.m_StartRotation        = m_cameraRoot.localEulerAngles;
		m_targetRootRotationTween.Reset();
		// Dropping x leaves the direction in the y/z plane, the plane an x rotation turns through.
		Vector3 normalizedTargetPos					     = Vector3.Scale(targetPosition, new Vector3(0, 1, 1));
		Quaternion targetRot                             = Quaternion.FromToRotation(Vector3.up-m_cameraRoot.position, normalizedTargetPos - m_cameraRoot.position);
		m_targetRootRotationTween.m_EndRotation          = FindBestForRotation(m_cameraRoot.localEulerAngles, Vector3.Scale(new Vector3(1,0,0),targetRot.eulerAngles) + new Vector3(rotationOffset,0,0));
		m_targetRootRotationTween.m_SpeedInUnitsSecond   = cameraTargetRotationTween.m_SpeedInUnitsSecond;
		m_targetRootRotationTween.m_DurationInSeconds    = duration;
		m_targetRootRotationTween.m_AnimationCurve       = cameraTargetRotationTween.m_AnimationCurve;
		m_targetRootRotationTween.m_AnimationCurvesPerAxis=cameraTargetRotationTween.m_AnimationCurvesPerAxis;
		m_targetRootRotationTween.Play();

		yield return StartCoroutine(ZoomOverDuration(targetZoom, duration));
	}

	/// <summary>
	/// Moves linearly from GetCurrentZoom to targetZoom by time left, e.g. start 0.2, target 0.6,
	/// duration 1 gives 0.4 at half time. The last call lands exactly on the target, and a duration
	/// of 0 skips the loop and jumps there.
	/// </summary>
	IEnumerator ZoomOverDuration(float targetZoom, float duration, bool respectMin = false)
	{
		float timeLeft = duration;
		float startZoom = GetCurrentZoom();
		while(timeLeft > 0)
		{
			SetZoom((timeLeft/duration)*startZoom + (1-(timeLeft/duration))*targetZoom, respectMin);
			timeLeft -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		SetZoom(targetZoom, respectMin);
	}

	/// <summary>
	/// Blocks input, tweens controller position, controller rotation and root rotation, and steps
	/// m_scaleMarker and the root position by equal increments each fixed update until
	/// m_townTimeMoveTo has passed. The controller and root rotation tweens run 1.18 times as long,
	/// so they may still move after input is released.
	/// </summary>
	public IEnumerator CoMoveCameraToTown(Vector3 camCtrlPos, Vector3 camCtrlRot, Vector3 rootPos, Vector3 rootRot, Vector3 rootScale)
	{
		m_isForcedMoving = true;
		float endTime = Time.time + m_townTimeMoveTo;
		float halfTime = Time.time + m_townTimeMoveTo/2;
		// Fixed steps in the move, e.g. 0.75 / 0.02 = 37.5 truncated to 37; the loop ends by time,
		// so the applied increments may not add up to exactly the full change.
		int steps = (int)(m_townTimeMoveTo / Time.fixedDeltaTime);

		bool detailShown = false;

		//setup tweens
		m_targetControllerMotionTween.m_StartOffset                     = Vector3.zero;
		m_targetControllerMotionTween.m_EndOffset                       = camCtrlPos - m_cameraController.localPosition;
		m_targetControllerMotionTween.m_DurationInSeconds				= m_townTimeMoveTo * 1.18f;
		m_targetControllerMotionTween.Play();

		m_targetRootMotionTween.m_StartOffset                           = Vector3.zero;
		m_targetRootMotionTween.m_EndOffset                             = rootPos - m_cameraRoot.localPosition;
		m_targetRootMotionTween.m_DurationInSeconds						= m_townTimeMoveTo;

		//set rotation tweens
		m_targetControllerRotationTween.m_StartRotation					= transform.localEulerAngles;
		m_targetControllerRotationTween.m_EndRotation					= FindBestForRotation(m_cameraController.localEulerAngles, camCtrlRot);
		m_targetControllerRotationTween.m_DurationInSeconds				= m_townTimeMoveTo * 1.18f;
		m_targetControllerRotationTween.Play();
		
		m_targetRootRotationTween.m_StartRotation						= m_cameraRoot.localEulerAngles;
		m_targetRootRotationTween.m_EndRotation							= FindBestForRotation(m_cameraRoot.localEulerAngles, rootRot);
		m_targetRootRotationTween.m_DurationInSeconds					= m_townTimeMoveTo * 1.18f;
		m_targetRootRotationTween.Play();
		
		Vector3 rootScaleDelta					= (rootScale-m_cameraRoot.localScale)/steps;
		Vector3 rootPosDelta					= (rootPos-m_cameraRoot.localPosition)/steps;

		yield return new WaitForFixedUpdate();
		while(Time.time < endTime)
		{
			// Halfway through, the detail props switch according to m_lookAtTown.
			if(!detailShown && Time.time >= halfTime)
			{
				detailShown = true;
				m_detailToShowProps.ForEach(go => { go.SetActive(m_lookAtTown); });
				m_detailToHideProps.ForEach(go => { go.SetActive(!m_lookAtTown); });
			}

			m_scaleMarker				+= rootScaleDelta;
			m_targetRoot.localPosition += rootPosDelta;

			yield return new WaitForFixedUpdate();
		}
		m_isForcedMoving = false;
	}

	public void MoveCameraToTown()
	{
	}

	/// <summary>
	/// Passes the minimum z scale as a zoom level through the min/max mapping: with the defaults,
	/// level 0.67 ends at z = 0.33 × 0.33 + 0.67 ≈ 0.78, with limits refreshed.
	/// </summary>
	public IEnumerator ResetCamera(float duration)
	{
		yield return StartCoroutine(ZoomOverDuration(m_zoomMinMaxDistance.x, duration, true));
	}
}
