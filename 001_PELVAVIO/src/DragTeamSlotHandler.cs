/*
 * Handles drag events for a flocker slot and routes each one to the team manager's current mode:
 * Team, Fusion or Evolution. Every handler shares a single drag element owned by
 * TeamManagerMainUI. OnBeginDrag loads the dragged flocker into that element, and OnDrag moves it
 * in normalized screen coordinates while highlighting the slot under the cursor. OnEndDrag applies
 * the drop for the current mode, clears the drag element and restores any button disabled at the
 * start. Start must run before any drag event because it caches the slot components and the drag
 * element. While m_locked is set, every drag callback returns immediately.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

using PELVAVIO.Shared.vLatest.SharedGameData;

public class DragTeamSlotHandler : MonoBehaviour
{
	private TeamManagerDragElement	m_dragObject;
	private TeamManagerMainUI		m_teamManager;
	private SelectedFlockerSlot		m_teamSlot;				//monobehaviour of the selected flocker slot used by this instance or null if this handler is for the inventory flocker list
	/// <summary>
	/// Taken from the same GameObject. The Fusion branches use it without a null check, so
	/// fusion-mode dragging expects a FusionSlot here.
	/// </summary>
	private FusionSlot				m_fusionSlot;
	/// <summary>
	/// The button under the pointer is made non-interactable for the duration of a drag and is
	/// restored in OnEndDrag.
	/// </summary>
	private Button					m_TargetedButton;
	private Camera                  m_uiCam;

	private bool					m_locked = false;

	/// <summary>
	/// The manager is looked up in the registry on first access and cached once found.
	/// </summary>
	private TeamManagerMainUI TeamManager
	{
		get
		{
			if(m_teamManager == null)
				m_teamManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerMainUI>();
			
			return m_teamManager;
		}
	}

	private void Start()
	{
		m_teamSlot = GetComponent<SelectedFlockerSlot>();
		m_fusionSlot = GetComponent<FusionSlot>();
		// The drag element is shared by all handlers, so only one drag can be shown at a time.
		m_dragObject = TeamManager.m_DragObject;
	}

	public void OnBeginDrag(BaseEventData eventData)
	{
		if (m_locked == true)
			return;
			
		// An empty team slot cannot be dragged. Its visuals are reset and the drag element is
		// cleared without being enabled.
		if(m_teamSlot != null && m_teamSlot.GetFlocker() == null)
		{
			m_teamSlot.SetPressed (false);
			m_teamSlot.SetHighlight (false);
			m_dragObject.SetFlocker (null, null);
			return;
		}

		if(eventData.selectedObject != null)
		{
			m_TargetedButton = eventData.selectedObject.GetComponent<Button>();

			if(m_TargetedButton != null)
				m_TargetedButton.interactable = false;
		}

		// Normalized position. Example: the mouse at (960, 540) on a 1920x1080 screen gives (0.5,
		// 0.5).
		Vector2 position = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
		m_dragObject.SetPosition(position);
		int uniqueDId = 0;

		if(TeamManager.CurrentState == TeamManagerState.Team)
		{
			m_dragObject.Enable(true);
			// When m_teamSlot is null, the element is enabled but no flocker is assigned in this
			// method. OnDrag and OnEndDragTeam then do nothing until a flocker is set.
			if(m_teamSlot != null)
			{
				uniqueDId = m_teamSlot.GetFlocker().Data.UniqueId;
				m_teamSlot.SetPressed(false);
				m_teamSlot.SetHighlight(true);
				m_dragObject.SetFlocker(m_teamSlot.GetFlocker(), null);
			}
		}
		else if(TeamManager.CurrentState == TeamManagerState.Fusion)
		{
			m_dragObject.Enable(true);
			FlockerSharedGameData draggedFlocker = m_fusionSlot.GetFlocker();
			if(draggedFlocker != null)
			{
				uniqueDId = draggedFlocker.Data.UniqueId;
				// Dragging out of a fusion slot clears the fusion target. The flocker's inventory
				// entry is refreshed so its state redraws.
				TeamManager.m_FusionUI.SetFusionTargetSlot(null);
				m_dragObject.SetFlocker(draggedFlocker, null);
				m_fusionSlot.SetPressed(false);
				InventoryFlockerSlot updateSlot = TeamManager.m_flockerInventory.GetSlotforFlockeRwithUID(uniqueDId);
				if(updateSlot != null)
					updateSlot.UpdateData(false);
			}
			else
			{
				m_dragObject.gameObject.SetActive (false);
				return;
			}
		}
		else if(TeamManager.CurrentState == TeamManagerState.Evolution)
		{
			FlockerSharedGameData draggedFlocker = TeamManager.m_EvolutionUI.GetEvolutionSlotFlocker();
			if(draggedFlocker != null)
			{
				uniqueDId = draggedFlocker.Data.UniqueId;
				// While an evolution is running, the drag becomes an abort request. The drag
				// element is not enabled.
				if(DIContainer.Player.IsEvolutionInProgress() == true)
				{
					TeamManager.m_EvolutionUI.AbortEvolutionIfConfirmed(draggedFlocker, null);
				}
				else
				{
					m_dragObject.Enable(true);
					m_dragObject.SetFlocker(draggedFlocker, null);
					InventoryFlockerSlot updateSlot = TeamManager.m_flockerInventory.GetSlotforFlockeRwithUID(uniqueDId);
					if(updateSlot != null)
						updateSlot.UpdateData(false);
				}
			}
			else
			{
				m_dragObject.gameObject.SetActive (false);
				return;
			}

		}
	}
	public void SetLocked(bool locked) { m_locked = locked; }
	public void OnDrag(BaseEventData eventData)
	{
		if (m_locked == true)
			return;

		if(m_dragObject == null)
			return;
			
		Vector2 position = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
		m_dragObject.SetPosition(position);

		if(TeamManager.CurrentState == TeamManagerState.Team)
		{
			int indexToHighlight = -1;
			if(m_dragObject.GetFlocker() == null)
				return;
			// For a flocker already in the team, its current team index is the slot whose power is
			// previewed. Otherwise the hovered index is used. When the cursor is not over a slot
			// (index -1), a null flocker is passed so no replacement is previewed.
			if(DIContainer.Player.SelectedFlockerList.Contains( m_dragObject.GetFlocker().Data.UniqueId) == true)
			{
				int currentFlockerIndex = DIContainer.Player.SelectedFlockerList.IndexOf(m_dragObject.GetFlocker().Data.UniqueId);
				indexToHighlight = TeamManager.m_TeamUI.IsCursorOverTeamSlot();
				TeamManager.m_TeamUI.UpdateTeamPower(currentFlockerIndex, indexToHighlight >= 0 ? m_dragObject.GetFlocker (): null, true);
				// m_teamSlot is null on inventory entries, so no source slot index is passed there.
				TeamManager.m_TeamUI.HighlightSelectedFlockerSlot(indexToHighlight, m_teamSlot != null ? m_teamSlot.GetIndex() : -1);
			}
			else
			{
				indexToHighlight = TeamManager.m_TeamUI.IsCursorOverTeamSlot();
				TeamManager.m_TeamUI.UpdateTeamPower(indexToHighlight, indexToHighlight >= 0 && m_dragObject.GetFlocker() != null ? m_dragObject.GetFlocker() : null, true);
				TeamManager.m_TeamUI.HighlightSelectedFlockerSlot(indexToHighlight, m_teamSlot != null ? m_teamSlot.GetIndex() : -1);
			}
		}
		else if(TeamManager.CurrentState == TeamManagerState.Fusion)
		{
			int indexToHighlight = TeamManager.m_FusionUI.IsCursorOverFusionSlot();
			TeamManager.m_FusionUI.HighlightFusionSlot(indexToHighlight);
		}
		else if(TeamManager.CurrentState == TeamManagerState.Evolution)
		{
			int indexToHighlight = TeamManager.m_EvolutionUI.IsCursorOverEvolutionSlot();
			TeamManager.m_EvolutionUI.HighlightEvolutionSlot(indexToHighlight);
		}
	}

	public void OnEndDrag(BaseEventData eventData)
	{
		if (m_locked == true)
			return;

		// Each mode applies its own drop rules before the shared cleanup below runs.
		switch (TeamManager.CurrentState)
		{
			case TeamManagerState.Team:
				OnEndDragTeam();
				break;

			case TeamManagerState.Fusion:
				OnEndDragFusion();
				break;

			case TeamManagerState.Evolution:
				OnEndDragEvolution();
				break;

			default:
				Debug.LogError("unhandeled state");
				break;
		}
		// Cleanup runs whatever the drop did, so the next drag starts from an empty, disabled
		// element.
		if(m_dragObject != null)
		{
			m_dragObject.SetFlocker(null, null);
			m_dragObject.Enable(false);
		}

		if(m_teamSlot != null)
		{
			m_teamSlot.SetPressed(false);
		}
		if(m_fusionSlot != null)
		{
			m_fusionSlot.SetPressed(false);
		}

		if(m_TargetedButton != null)
			m_TargetedButton.interactable = true;
	}

	private void OnEndDragEvolution()
	{
		if (m_locked == true)
			return;

		// Ignores the drop when the drag element's GameObject is inactive, as after the early
		// returns in OnBeginDrag that deactivate it.
		if(m_dragObject.gameObject.activeInHierarchy == false)
			return;

		FlockerSharedGameData  draggedFlocker = m_dragObject.GetFlocker();
		int indexToHighlight = TeamManager.m_EvolutionUI.IsCursorOverEvolutionSlot ();
		// Dropping outside the evolution slot empties it, but only when the slot holds a flocker
		// and no evolution is running.
		if(indexToHighlight < 0)
		{
			if( DIContainer.Player.IsEvolutionInProgress() == false && TeamManager.m_EvolutionUI.GetEvolutionSlotFlocker() != null )
				TeamManager.m_EvolutionUI.SetEvolutionSlot(null);
			return;
		}
		else
		{
			TeamManager.m_EvolutionUI.SetEvolutionSlot(draggedFlocker);
		}
	}

	private void OnEndDragFusion()
	{
		if (m_locked == true)
			return;

		if(m_dragObject.GetFlocker() == null)
			return;
		FlockerSharedGameData  draggedFlocker = m_dragObject.GetFlocker();
		int indexToHighlight = TeamManager.m_FusionUI.IsCursorOverFusionSlot ();
		if(indexToHighlight < 0)
			return;

		m_fusionSlot.SetPressed(false);

		// Slot 0 is the fusion target and slot 1 is the source. Any other non-negative index only
		// refreshes the inventory entry.
		if (indexToHighlight == 0)
		{
			TeamManager.m_FusionUI.SetFusionTargetSlot(draggedFlocker);
		}
		else if (indexToHighlight == 1)
		{
			TeamManager.m_FusionUI.SetFusionSourceSlot(draggedFlocker);
		}
		if(indexToHighlight >= 0)
		{
			InventoryFlockerSlot updateSlot = TeamManager.m_flockerInventory.GetSlotforFlockeRwithUID(draggedFlocker.Data.UniqueId);
			if(updateSlot != null)
				updateSlot.UpdateData(false);
		}
	}

	private void OnEndDragTeam()
	{
		if (m_locked == true)
			return;

		// With nothing being dragged, only the slot's pressed and highlight states are reset.
		if (m_dragObject == null || m_dragObject.GetFlocker() == null)
		{
			m_teamSlot.SetPressed (false);
			m_teamSlot.SetHighlight (false);
			return;
		}
		List<int> selectedFlockers = DIContainer.Player.SelectedFlockerList;
		if (selectedFlockers.Contains (m_dragObject.GetFlocker ().Data.UniqueId) == true)
		{
			int currentFlockerIndex = -1;
			
			int indexToHighlight = TeamManager.m_TeamUI.IsCursorOverTeamSlot ();
			if (indexToHighlight < 0)
			{
				return;
			}
			else
			{
				// Finds the dragged flocker's position in the team list.
				for(int i = 0; i < selectedFlockers.Count; ++i)
				{
					if(selectedFlockers[i] == m_dragObject.GetFlocker().Data.UniqueId)
					{
						currentFlockerIndex = i;
						break;
					}
				}
				if(currentFlockerIndex >= 0)
				{
					// The two flockers swap places. Example: with team [10,20,30], dragging 10
					// onto slot 1 gives [20,10,30], and onto a slot past the end gives [30,20,10].
					if(indexToHighlight >= selectedFlockers.Count)
					{
						int lastToMove = selectedFlockers[selectedFlockers.Count - 1];
						selectedFlockers[selectedFlockers.Count - 1] = m_dragObject.GetFlocker().Data.UniqueId;
						selectedFlockers[currentFlockerIndex] = lastToMove;
					}
					else
					{
						int temp = selectedFlockers[indexToHighlight];
						selectedFlockers[indexToHighlight] = m_dragObject.GetFlocker().Data.UniqueId;
						selectedFlockers[currentFlockerIndex] = temp;
					}
					// Marks the team as modified and starts a UI refresh. The team slots, power
					// animation and leader skill text are then redrawn.
					TeamManager.SetTeamChanged();
					TeamManager.StartRefreshUiTransition();

					
					TeamManager.m_TeamUI.UpdateTeam(false);
					TeamManager.m_TeamUI.AnimateTeamPowerUpdate();
					TeamManager.m_TeamUI.SetLeaderSkillText();
				}
			}
		}
		else
		{
			List<int> teamFlockers = DIContainer.Player.SelectedFlockerList;
			int indexToHighlight = TeamManager.m_TeamUI.IsCursorOverTeamSlot ();
			if (indexToHighlight >= 0)
			{
				// A flocker from outside the team is appended when dropped past the end; otherwise
				// it replaces that slot's occupant, which leaves the team. Example: with [10,20],
				// dropping 40 on slot 1 gives [10,40], and on slot 3 gives [10,20,40].
				if(indexToHighlight >= teamFlockers.Count)
				{
					teamFlockers.Add(m_dragObject.GetFlocker().Data.UniqueId);
				}
				else
				{
					teamFlockers[indexToHighlight] = m_dragObject.GetFlocker().Data.UniqueId;
				}
				TeamManager.SetTeamChanged();
				TeamManager.StartRefreshUiTransition();
				
				TeamManager.m_TeamUI.UpdateTeam(false);
				TeamManager.m_TeamUI.AnimateTeamPowerUpdate();
			}
		}
	}

	private IEnumerator EnableButtonInteraction()
	{
		// Waits until the end of the current frame before restoring the button's interactability.
		yield return new WaitForEndOfFrame();
		if(m_TargetedButton != null)
			m_TargetedButton.interactable = true;
	}
}
