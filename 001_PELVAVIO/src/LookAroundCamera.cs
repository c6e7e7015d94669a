/*
 * Turns screen drags into camera pitch and yaw, clamped to drag bounds widened by an overdrag
 * margin, and eases the camera back after release: pitch toward its start value, yaw back inside
 * the narrower drag bounds. DragStart, Drag and DragRelease are called in that order with viewport
 * positions. Drag and DragRelease do nothing unless DragStart began a drag off the UI.
 * m_cameraRotation is the working rotation shared by the drag code and the snap coroutines.
 * Hotspot label animators show shortly after a drag starts and hide after it ends or after the
 * town is entered.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[RequireComponent(typeof (Camera))]
public class LookAroundCamera : MonoBehaviour
{
	/// <summary>
	/// Seconds a drag must last, counted from DragStart, before IsDragging reports true.
	/// </summary>
	[SerializeField] private float m_dragThreshold = 0.1f;

	/// Speed that the camera will face when released and still outside the min and max drag bounds
	[SerializeField] private float m_verticalSnapSpeed = 0.05f;
	// Speed that the camera will face when released and still outside the min and max drag bounds
	[SerializeField] private float m_horizontalSnapSpeed = 0.1f;
	[SerializeField] private Vector2 m_minDragScreenCoords;
	/// <summary>
	/// Divisors in SetRotation: x scales vertical drag and y scales horizontal drag, so a drag this
	/// long turns the camera by the full upper overdrag angle.
	/// </summary>
	[SerializeField] private Vector2 m_maxDragScreenCoords;
	/// <summary>
	/// Pitch (x) and yaw (y) limits in degrees, compared with signed local Euler angles; a lower
	/// bound may be negative or given as its equivalent above 180.
	/// </summary>
	[SerializeField] private Vector2 m_lowerDragBounds;
	[SerializeField] private Vector2 m_upperDragBounds;
	/// <summary>
	/// Extra degrees allowed past the drag bounds while dragging; after release yaw eases back
	/// inside the drag bounds.
	/// </summary>
	[SerializeField] private float m_overdragLimit;
	[SerializeField] private Animator[] m_hotspotLabels;

	private Vector2 m_lowerOverDragBounds;
	private Vector2 m_upperOverDragBounds;
	private bool m_dragging;
	private float m_dragStartTime;
	private float m_draggingTime;
	/// <summary>
	/// Viewport point where the drag began; SetRotation measures the whole drag from here and adds
	/// it to the rotation captured at DragStart, rather than adding per-frame steps.
	/// </summary>
	private Vector2 oldPos = Vector2.zero;
	private Vector3 m_cameraRotation = Vector3.zero;
	private Vector3 m_cameraStartRotation = Vector3.zero;
	private EventSystem m_uiEventSystem;
	/// <summary>
	/// Set by OnTownEntered and cleared by any DragStart, so the delayed hide after entering is
	/// skipped once the user touches the screen.
	/// </summary>
	private bool m_areLabelsEnabledFromEnteringTown;
	private bool m_blockShowHotspotLabels;
	private Camera m_camera;

	public Camera Cam
	{
		get
		{
			if (m_camera == null)
			{
				m_camera = GetComponent<Camera>();
			}

			return m_camera;
		}
	}

	public Vector3 DefaultLocalRotation
	{
		get { return m_cameraStartRotation; }
	}

	public void Start()
	{
		GameObject uiEventSystem = GameObject.Find("UIEventSystem");

		if (uiEventSystem == null)
			return;

		m_uiEventSystem = uiEventSystem.GetComponent<EventSystem>();
	}

	public bool IsDragging
	{
		get { return m_dragging && m_draggingTime > m_dragThreshold; }
	}

	public void Awake()
	{
		m_cameraStartRotation = m_cameraRotation = transform.localEulerAngles;
		m_dragging = false;  
		m_draggingTime = 0;

		//The limits are relative to the default rotation.
		m_lowerOverDragBounds = new Vector2(m_lowerDragBounds.x - m_overdragLimit, m_lowerDragBounds.y - m_overdragLimit);
		// E.g. lower bounds (-20, -40), upper (30, 40) and overdrag 10 give overdrag bounds (-30,
		// -50) and (40, 50).
		m_upperOverDragBounds = new Vector2(m_upperDragBounds.x + m_overdragLimit, m_upperDragBounds.y + m_overdragLimit);
	}

	public void Reset()
	{
		StopSnapCoroutines();
		oldPos = Vector2.zero;
		m_cameraRotation = m_cameraStartRotation;
		transform.localEulerAngles = m_cameraStartRotation;
		m_dragging = false;
		m_draggingTime = 0;
		m_dragStartTime = 0;
	}

	public void ResetPosition()
	{
		m_cameraRotation = m_cameraStartRotation;
		transform.localEulerAngles = m_cameraStartRotation;
	}

	public void Drag(Vector2 drag)
	{
		if (!m_dragging)
			return;
		m_draggingTime = Time.time - m_dragStartTime;
		StopCoroutine("SnapBackToDefaultLookHeight");
		StopCoroutine("SnapBackFromHorizontalOverdrag");
		SetRotation(drag);
	}

	private void SetRotation(Vector2 drag)
	{
		// Normalising to signed degrees lets negative bounds be compared directly, e.g. 350
		// becomes -10.
		Vector2 diff = (drag - oldPos);
		if (m_cameraRotation.x > 180)
			m_cameraRotation.x -= 360;
		if (m_cameraRotation.y > 180)
			m_cameraRotation.y -= 360;

		
		Vector3 newRotateDelta = Vector3.zero;
		// NOTE The negatives are so that you drag in line with the world and what's beneath you, not the camera
		newRotateDelta.x = diff.y / m_maxDragScreenCoords.x * m_upperOverDragBounds.x;	//Vertical
		newRotateDelta.y = -diff.x / m_maxDragScreenCoords.y * m_upperOverDragBounds.y;	//Horizontal

		// Each axis is clamped to the overdrag bounds; a lower bound stored above 180 is compared
		// against tempRotation plus 360.
		Vector3 tempRotation = m_cameraRotation + newRotateDelta;
		//Limit the max drag right here so that the camera doesn't oscillate back and forth x amount to get around the max

		if (tempRotation.x > m_upperOverDragBounds.x)
			tempRotation.x = m_upperOverDragBounds.x;
		else if (m_lowerOverDragBounds.x < 0 && tempRotation.x < m_lowerOverDragBounds.x)
			tempRotation.x = m_lowerOverDragBounds.x;
		else if (m_lowerOverDragBounds.x > 180 && (tempRotation.x + 360) < m_lowerOverDragBounds.x)
			tempRotation.x = m_lowerOverDragBounds.x;
		
		if (tempRotation.y > m_upperOverDragBounds.y)
			tempRotation.y = m_upperOverDragBounds.y;
		else if (m_lowerOverDragBounds.y < 0 && tempRotation.y < m_lowerOverDragBounds.y)
			tempRotation.y = m_lowerOverDragBounds.y;
		else if (m_lowerOverDragBounds.y > 180 && (tempRotation.y + 360) < m_lowerOverDragBounds.y)
			tempRotation.y = m_lowerOverDragBounds.y;
		
		transform.localEulerAngles = tempRotation;
	}

	public void DragRelease(Vector2 drag)
	{
		if (!m_dragging)
			return;
		m_dragging = false;
		m_draggingTime = 0;
		StopCoroutine("ShowLabelsAfterDelay");
		StartCoroutine("HideLabelsAfterDelay");
		SetRotation(drag);
		oldPos = (drag);
		// The clamped rotation read back from the transform lies in 0 to 360, so it is
		// renormalised below before the snaps start from it.
		m_cameraRotation = transform.localEulerAngles;

		if (m_cameraRotation.x > 180)
			m_cameraRotation.x -= 360;
		if (m_cameraRotation.y > 180)
			m_cameraRotation.y -= 360;
		if (m_cameraRotation.z > 180)
			m_cameraRotation.z -= 360;

		StopCoroutine("SnapBackToDefaultLookHeight");
		StopCoroutine("SnapBackFromHorizontalOverdrag");
		// Both snaps run together, each writing only its own component of m_cameraRotation.
		StartCoroutine("SnapBackToDefaultLookHeight");
		StartCoroutine("SnapBackFromHorizontalOverdrag");
	}

	public void DragStart(Vector2 drag)
	{
		m_areLabelsEnabledFromEnteringTown = false;

		// A press over UI starts no drag, so the later Drag and DragRelease calls return early.
		if (IsTouchingUI())
			return;

		m_dragging = true;
		m_dragStartTime = Time.time;
		StartCoroutine("ShowLabelsAfterDelay");
		StopCoroutine("HideLabelsAfterDelay");
		oldPos = (drag);
		m_cameraRotation = transform.localEulerAngles;
		// The drag equals oldPos here, so the delta is zero and this only reapplies the clamp to
		// the current rotation.
		SetRotation(drag);
	}

	public void SnapBack()
	{
		StopSnapCoroutines();
		StartCoroutine("SnapBackToDefaultLookDirection");
	}

	private IEnumerator SnapBackToDefaultLookDirection()
	{
		float timer = 0;
		Vector3 rot = transform.localEulerAngles;
		// Start components move by 360 to the same side of the wrap as the current angle, so the
		// lerp takes the short way: current 350 and start 10 lerp from 350 to 370.
		if (rot.x > 180 && m_cameraStartRotation.x < 180)
			m_cameraStartRotation.x += 360;
		else if (rot.x < 180 && m_cameraStartRotation.x > 180)
			m_cameraStartRotation.x -= 360;

		if (rot.y > 180 && m_cameraStartRotation.y < 180)
			m_cameraStartRotation.y += 360;
		else if (rot.y < 180 && m_cameraStartRotation.y > 180)
			m_cameraStartRotation.y -= 360;
		
		if (rot.z > 180 && m_cameraStartRotation.z < 180)
			m_cameraStartRotation.z += 360;
		else if (rot.z < 180 && m_cameraStartRotation.z > 180)
			m_cameraStartRotation.z -= 360;

		// timer is the lerp factor, so the return takes about one second whatever the frame rate.
		do
		{
			timer += Time.deltaTime;
			transform.localEulerAngles = Vector3.Lerp(rot, m_cameraStartRotation, timer); 
			m_cameraRotation = transform.localEulerAngles;
			yield return null;
		} while (timer < 1);
		transform.localEulerAngles = m_cameraStartRotation;
		m_cameraRotation = m_cameraStartRotation;
	}

	private IEnumerator SnapBackToDefaultLookHeight()
	{
		Vector3 rot = transform.localEulerAngles;
		Vector3 target = rot;
		target.x = m_cameraStartRotation.x;

		if (rot.x > 180 && target.x < 180)
			target.x += 360;
		else if (rot.x < 180 && target.x > 180)
			target.x -= 360;

		float distance = Mathf.Abs(rot.x - target.x);
		
		// Ends within 0.1 degree of the target, or as soon as a new drag begins.
		while (distance > .1f && !m_dragging)
		{
			rot = transform.localEulerAngles;
			if (rot.x > 180 && target.x < 180)
				target.x += 360;
			else if (rot.x < 180 && target.x > 180)
				target.x -= 360;

			// Each frame covers m_verticalSnapSpeed of the remaining gap: with 0.05 a 20 degree
			// gap becomes 19, then 18.05.
			m_cameraRotation.x = Mathf.Lerp(rot.x, target.x, m_verticalSnapSpeed); 
			transform.localEulerAngles = m_cameraRotation;
			distance = Mathf.Abs(rot.x - target.x);
			yield return null;
		}
		//Must not be doing the following as the update at the end of the loop is the final assignment, this will stop the original camera reset position opening if the gacha animation is running
		if (!m_dragging)
		{
			// Lands exactly on the target only when the loop ended by reaching it, not when a drag
			// interrupted it.
			m_cameraRotation.x = target.x;
			transform.localEulerAngles = m_cameraRotation;
		}
	}

	private IEnumerator SnapBackFromHorizontalOverdrag()
	{
		Vector3 rot = transform.localEulerAngles;
		Vector3 target = rot;
		// Yaw is made signed, then clamped to the drag bounds rather than the overdrag bounds:
		// upper yaw 40 with a release at 48 eases back to 40, and a yaw already inside the bounds
		// skips the loop.
		if (target.y > 180)
			target.y -= 360;
		
		if (target.y > m_upperDragBounds.y)
			target.y = m_upperDragBounds.y;
		else if (m_lowerDragBounds.y < 0 && target.y < m_lowerDragBounds.y)
			target.y = m_lowerDragBounds.y;
		else if (m_lowerDragBounds.y > 180 && (target.y + 360) < m_lowerDragBounds.y)
			target.y = m_lowerDragBounds.y;
		
		//Need to check target versus the new target to see if they're about to span across the 0 angle (360 etc) barrier
		if (rot.y > 180 && target.y < 180)
			target.y += 360;
		else if (rot.y < 180 && target.y > 180)
			target.y -= 360;
		
		float distance = Mathf.Abs(rot.y - target.y);
		while (distance > .1f && !m_dragging)
		{
			rot = transform.localEulerAngles;
			if (rot.y > 180 && target.y < 180)
				target.y += 360;
			else if (rot.y < 180 && target.y > 180)
				target.y -= 360;
			
			m_cameraRotation.y = Mathf.Lerp(rot.y, target.y, m_horizontalSnapSpeed); 
			transform.localEulerAngles = m_cameraRotation;
			distance = Mathf.Abs(rot.y - target.y);
			yield return null;
		}
		//Must not be doing the following as the update at the end of the loop is the final assignment, this will stop the original camera reset position opening if the gacha animation is running
		if (!m_dragging)
		{
			m_cameraRotation.y = target.y;
			transform.localEulerAngles = m_cameraRotation;
		}
	}

	public void StopSnapCoroutines()
	{
		StopCoroutine("SnapBackToDefaultLookHeight");
		StopCoroutine("SnapBackFromHorizontalOverdrag");
		StopCoroutine("SnapBackToDefaultLookDirection");
	}

	private bool IsTouchingUI()
	{
		if (m_uiEventSystem == null)
			return false;

		PointerEventData eventData = new PointerEventData(m_uiEventSystem) { pointerId = -1, };
		eventData.position = Input.mousePosition;

		var results = new List<RaycastResult>(); 
		EventSystem.current.RaycastAll(eventData, results);
		
		// Any hit on the layer named UI counts as touching UI.
		foreach (var r in results)
		{
			if (r.gameObject.layer == LayerMask.NameToLayer("UI"))
			{
				return true;
			}
		}

		return false;
	}

	public void OnTownEntered()
	{
		// Labels show at once and hide 1.5 seconds later unless a DragStart intervenes.
		StartCoroutine(ShowHotspotLabels());
		m_areLabelsEnabledFromEnteringTown = true;
		StartCoroutine(HideLabelsAfterEnter());
	}

	private IEnumerator ShowLabelsAfterDelay()
	{
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(ShowHotspotLabels());
	}

	private IEnumerator HideLabelsAfterDelay()
	{
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(HideHotspotLabels());
	}

	private IEnumerator HideLabelsAfterEnter()
	{
		yield return new WaitForSeconds(1.5f);
		if (m_areLabelsEnabledFromEnteringTown)
		{
			StartCoroutine(HideHotspotLabels());
		}
	}

	private IEnumerator HideHotspotLabels()
	{
		if (m_hotspotLabels == null)
			yield break;

		// Blocking shows for 0.5 seconds keeps a show started just after this hide from reversing
		// it.
		m_blockShowHotspotLabels = true;
		StartCoroutine(UnblockShowHotspotLabels());

		foreach (Animator animator in m_hotspotLabels)
		{
			if (animator == null)
				continue; 

			// Labels trigger 0.05 seconds apart; null entries are skipped without waiting.
			yield return new WaitForSeconds(0.05f);
			animator.SetTrigger("Hide");
		}
	}

	private IEnumerator ShowHotspotLabels()
	{
		if (m_hotspotLabels == null)
			yield break;

		if (m_blockShowHotspotLabels)
			yield break;

		foreach (Animator animator in m_hotspotLabels)
		{
			if (animator == null)
				continue; 

			yield return new WaitForSeconds(0.05f);
			animator.SetTrigger("Show");
		}
	}

	private IEnumerator UnblockShowHotspotLabels()
	{
		yield return new WaitForSeconds(0.5f);
		m_blockShowHotspotLabels = false;
	}
}
