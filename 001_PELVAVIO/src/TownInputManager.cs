/*
 * Turns left-mouse press, hold and release into DragStart, Drag and DragRelease calls on the
 * LookAroundCamera on the same object, passing viewport coordinates. Input is handled only while
 * CurrentState is Town and any registered UIRoot is at its base state; otherwise the tracked press
 * is dropped. SetState releases an active drag when leaving Town.
 */
using UnityEngine;
using Chimera.UI;

public class TownInputManager : MonoBehaviour
{
	public TownStates CurrentState
	{
		get;
		set;
	}

	private bool m_pressed;
	private Camera m_cam;
	private LookAroundCamera m_lookCam;

	public void Awake()
	{
		if (MonoBehaviourRegistry.Instance != null) {
			MonoBehaviourRegistry.Instance.AddMonoBehaviour<TownInputManager> (this);
		} 
		m_cam = GetComponent<Camera>();
		m_lookCam = GetComponent<LookAroundCamera>();
		CurrentState = TownStates.Town;
	}

	public void OnDestroy()
	{
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<TownInputManager>();
		}
	}

	public void OnEnable()
	{
		m_pressed = false;
	}

	public void Reset()
	{
		m_pressed = false;
		CurrentState = TownStates.Town;
	}

	private void Update()
	{
		if(CurrentState != TownStates.Town)
			return;

		if (MonoBehaviourRegistry.Instance != null) {
			UIRoot uIRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot> ();

			if (uIRoot != null && uIRoot.CurrentState != uIRoot.BaseRootState) {
				m_pressed = false;
				return;
			}
		} 

		// m_pressed pairs each button-down with one release; a release without a tracked press is
		// ignored.
		if (!m_pressed && Input.GetMouseButtonDown(0))
		{
			m_pressed = true;
			m_lookCam.DragStart(m_cam.ScreenToViewportPoint(Input.mousePosition));
		}
		else if (m_pressed && Input.GetMouseButtonUp(0))
		{
			m_pressed = false;
			m_lookCam.DragRelease(m_cam.ScreenToViewportPoint(Input.mousePosition));
		}
		else if (m_pressed && Input.GetMouseButton(0))
		{
			m_lookCam.Drag(m_cam.ScreenToViewportPoint(Input.mousePosition));
		}
	}


	public void SetState(TownStates state)
	{
		// Leaving Town mid-press releases the drag at the current pointer, so the camera is not
		// left dragging.
		if(CurrentState == TownStates.Town && state != TownStates.Town)
		{
			m_pressed = false;
			m_lookCam.DragRelease(m_cam.ScreenToViewportPoint(Input.mousePosition));
		}
		CurrentState = state;
	}

	public bool IsTownInputEnabled()
	{
		return CurrentState == TownStates.Town;
	}
}
