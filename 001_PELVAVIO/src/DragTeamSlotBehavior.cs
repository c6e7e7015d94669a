/*
 * Lets a player drag a bird out of a team slot or selection and drop it elsewhere on the team
 * manager screen, with OnBeginDrag, OnDrag and OnEndDrag expected to fire in that order. Begin
 * works out the dragged bird's unique id, loads it into the shared drag visual and empties the
 * source slot. Drag moves that visual with the mouse, and end dispatches on the screen's current
 * state. In team state the drop edits the player's selected-flocker list in place, while fusion
 * and evolution drops outside the target slot clear the chosen bird.
 */
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragTeamSlotBehavior : MonoBehaviour
{
	private Button m_TargetedButton;

	private Camera m_uiCam;

	[SerializeField]
	private FlockerDragElement m_dragObject;

	private TeamManagerUIScene m_teamManager;

	private TeamSlot m_teamSlot;

	private bool m_locked;

	/// <summary>
	/// Looks up the team manager screen through the UI root on first use and caches it. If the root
	/// isn't registered yet it returns null and tries again on the next access.
	/// </summary>
	private TeamManagerUIScene teamManager
	{
		get
		{
			if (m_teamManager == null)
			{
				UIRoot monoBehaviour = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
				if (monoBehaviour != null)
				{
					UIChild uiChildForState = monoBehaviour.GetUiChildForState("TeamManager");
					m_teamManager = ((Component)uiChildForState).GetComponent<TeamManagerUIScene>();
				}
			}
			return m_teamManager;
		}
	}

	private void Start()
	{
		// Stays null when no TeamSlot sits on the same object, and then no source slot is emptied
		// when a drag begins.
		m_teamSlot = GetComponent<TeamSlot>();
	}

	public void OnBeginDrag(BaseEventData eventData)
	{
		// No drag starts while a fusion runs, and the drag visual is left as it was.
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerUIScene>().FusionProcessRunning)
		{
			return;
		}
		// Dragging an empty slot clears the drag visual's bird, so the drop handlers return early.
		if (m_teamSlot != null && m_teamSlot.IsEmpty)
		{
			m_dragObject.SetFlocker(null, null);
			return;
		}
		if (eventData.selectedObject != null)
		{
			m_TargetedButton = eventData.selectedObject.GetComponent<Button>();
		}
		// The selected button can't be clicked during the drag; OnEndDrag makes it interactable
		// again.
		if (m_TargetedButton != null)
		{
			m_TargetedButton.interactable = false;
		}
		// Mouse pixels are turned into 0..1 screen fractions; for example x 960 on a 1920-wide
		// screen gives 0.5.
		Vector2 position = new Vector2(Input.mousePosition.x / (float)Screen.width, Input.mousePosition.y / (float)Screen.height);
		m_dragObject.SetPosition(position);
		m_dragObject.Enable(true);
		// The id comes from a TeamSlot under the selected object, otherwise from the current
		// fusion target bird. With neither, the drag visual is hidden and nothing is dragged.
		TeamSlot componentInChildren = (eventData.selectedObject != null) ? eventData.selectedObject.GetComponentInChildren<TeamSlot>() : null;
		int num = 0;
		if (componentInChildren != null)
		{
			num = componentInChildren.m_UniqueId;
		}
		else
		{
			FlockerSharedGameData fusionTargetBird = teamManager.GetFusionTargetBird();
			if (fusionTargetBird != null)
			{
				num = fusionTargetBird.Data.UniqueId;
			}
			else
			{
				((Component)m_dragObject).gameObject.SetActive(false);
				return;
			}
		}
		FlockerPoolElement flockerPoolElementForUniqueID = teamManager.GetFlockerPoolElementForUniqueID(num);
		m_dragObject.SetFlocker(flockerPoolElementForUniqueID, ((Component)teamManager).GetComponent<UIChild>());
		// The source slot is emptied only after the drag visual holds the bird, so the bird
		// appears to leave the slot.
		if (m_teamSlot != null)
		{
			m_teamSlot.SetEmpty();
		}
	}

	public void OnDrag(BaseEventData eventData)
	{
		Vector2 position = new Vector2(Input.mousePosition.x / (float)Screen.width, Input.mousePosition.y / (float)Screen.height);
		m_dragObject.SetPosition(position);
	}

	public void OnEndDrag(BaseEventData eventData)
	{
		UIChild uiChildForState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUiChildForState("TeamManager");
		TeamManagerUIScene component = ((Component)uiChildForState).GetComponent<TeamManagerUIScene>();

		switch (component.GetState())
		{
		case TeamManagerState.Team:
			OnEndDragTeam(component);
			break;
		case TeamManagerState.Fusion:
			OnEndDragFusion(component);
			break;
		case TeamManagerState.Evolution:
			OnEndDragEvolution(component);
			break;
		default:
			Debug.LogError("unhandeled state");
			break;
		}
		// Runs after every state, including unhandled ones, so the drag visual is hidden and the
		// button re-enabled.
		if (m_dragObject != null)
		{
			m_dragObject.Enable(false);
		}
		if (m_TargetedButton != null)
		{
			m_TargetedButton.interactable = true;
		}
	}

	private void OnEndDragEvolution(TeamManagerUIScene teamScene)
	{
		FlockerSharedGameData evolvableFlocker = teamScene.GetEvolvableFlocker();
		// Dropping anywhere but the fusion target slot removes the evolvable flocker.
		if (!teamScene.IsCursorOverFusionTargetSlot())
		{
			teamScene.RemoveEvolvableFlocker(evolvableFlocker);
		}
	}

	private void OnEndDragFusion(TeamManagerUIScene teamScene)
	{
		if (m_dragObject == null || m_dragObject.GetPoolElement() == null || m_dragObject.GetPoolElement().GetModel() == null)
		{
			return;
		}
		FlockerSharedGameData fusionTargetBird = teamScene.GetFusionTargetBird();
		bool flag = teamScene.IsCursorOverFusionTargetSlot();
		// Only dropping the current fusion target bird itself outside the target slot clears it.
		if (!flag && fusionTargetBird != null && fusionTargetBird.Data.UniqueId == m_dragObject.GetPoolElement().GetModel().Data.UniqueId)
		{
			teamScene.SetFusionTargetBird(null, null);
			teamScene.DeactivateTargetBird();
		}
	}

	private void OnEndDragTeam(TeamManagerUIScene teamScene)
	{
		if (m_dragObject == null || m_dragObject.GetPoolElement() == null || m_dragObject.GetPoolElement().GetModel() == null)
		{
			return;
		}
		List<int> selectedFlockerList = DIContainer.Player.SelectedFlockerList;
		// A bird already in the team trades places with the bird in the slot under the cursor; a
		// bird from outside is written into that slot.
		if (selectedFlockerList.Contains(m_dragObject.GetPoolElement().GetModel().Data.UniqueId))
		{
			int num = -1;
			int num2 = teamScene.IsCursorOverTeamSlot();
			if (num2 >= 0)
			{
				for (int i = 0; i < selectedFlockerList.Count; i++)
				{
					if (selectedFlockerList[i] == m_dragObject.GetPoolElement().GetModel().Data.UniqueId)
					{
						num = i;
						break;
					}
				}
				if (num >= 0)
				{
					// A slot index past the end swaps with the last entry: with list [10,20,30],
					// dropping 10 onto slot 5 gives [30,20,10], and onto slot 1 gives [20,10,30].
					if (num2 >= selectedFlockerList.Count)
					{
						int value = selectedFlockerList[selectedFlockerList.Count - 1];
						selectedFlockerList[selectedFlockerList.Count - 1] = m_dragObject.GetPoolElement().GetModel().Data.UniqueId;
						selectedFlockerList[num] = value;
					}
					else
					{
						int value2 = selectedFlockerList[num2];
						selectedFlockerList[num2] = m_dragObject.GetPoolElement().GetModel().Data.UniqueId;
						selectedFlockerList[num] = value2;
					}
					teamScene.StartRefreshUiTransition();
					teamScene.UpdateTeam();
				}
			}
		}
		else
		{
			List<int> selectedFlockerList2 = DIContainer.Player.SelectedFlockerList;
			int num3 = teamScene.IsCursorOverTeamSlot();
			if (num3 >= 0)
			{
				// Past the end the bird is appended; otherwise it overwrites the bird in that
				// slot, which then drops out of the team.
				if (num3 >= selectedFlockerList2.Count)
				{
					selectedFlockerList2.Add(m_dragObject.GetPoolElement().GetModel().Data.UniqueId);
				}
				else
				{
					selectedFlockerList2[num3] = m_dragObject.GetPoolElement().GetModel().Data.UniqueId;
				}
				teamScene.StartRefreshUiTransition();
				teamScene.UpdateTeam();
			}
		}
	}

	private System.Collections.IEnumerator EnableButtonInteraction()
	{
		yield return new WaitForEndOfFrame();
		if (m_TargetedButton != null)
		{
			m_TargetedButton.interactable = true;
		}
	}
}
