/*
 * Turns pointer drags on the inventory scroll view into flocker placement. A vertical drag loads
 * the dragged slot's flocker into the shared drag element, marks it as no longer new, and moves it
 * in normalized screen coordinates. A horizontal drag only marks the slot as dragged. On release,
 * the handler chosen by the team manager's CurrentState drops the flocker onto the team, fusion or
 * evolution slots, then the drag element is emptied and hidden. Team drops edit
 * Player.SelectedFlockerList, a list of unique ids, in step with the team slot UI, and flag the
 * team as changed.
 */
using Chimera.UI;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.EventSystems;

public class TeamManagerUIScrollRectHandler : SeperatedAxisScrollRectHandler {
    [SerializeField]
    private TeamManagerMainUI m_teamManager;

    // Team manager only works with half an ui anyway,
    // so just shortcut it here
    private TeamUI m_teamUI;

    [SerializeField]
    private TeamManagerDragElement m_dragObject;

    protected override void Awake() {
        base.Awake();
        // Copies the team UI reference, so m_teamManager must be assigned in the inspector before
        // Awake runs.
        m_teamUI = this.m_teamManager.m_TeamUI;
    }
    /// <summary>
    /// Searches inactive children too and returns the first slot whose flocker has the given unique
    /// id, or null when there is no match.
    /// </summary>
    public InventoryFlockerSlot GetFlockerSlotWithUID(int uid) {
        InventoryFlockerSlot[] flockerSlots = this.gameObject.GetComponentsInChildren<InventoryFlockerSlot>(true);
        foreach (InventoryFlockerSlot slot in flockerSlots) {
            if (slot.GetFlocker().Data.UniqueId == uid) {
                return slot;
            }
        }

        return null;
    }


    #region OVERRIDE
    public override void HandlePressed(PointerEventData eventData) {
    }

    public override void HandleUpOrDownDrag(PointerEventData eventData) {
        if (!this.m_dragObject.gameObject.activeInHierarchy) {
            return;
        }

        // Normalizes the position to screen fractions: a touch at (540, 960) on a 1080 by 1920
        // screen gives (0.5, 0.5).
        Vector2 mousePos = Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition;
        Vector2 realPos = new Vector2(mousePos.x / Screen.width, mousePos.y / Screen.height);
        this.m_dragObject.SetPosition(realPos);

        // On the team tab, hovering previews the team power with the dragged flocker in the
        // hovered slot and highlights that slot.
        if (this.m_teamManager.CurrentState == TeamManagerState.Team) {
            int overTeamSlot = this.m_teamManager.m_TeamUI.IsCursorOverTeamSlot();
            this.m_teamManager.m_TeamUI.UpdateTeamPower(overTeamSlot, this.m_dragObject.GetFlocker());
            this.m_teamManager.m_TeamUI.HighlightSelectedFlockerSlot(overTeamSlot, -1);
        }
    }

    public override void HandleLeftOrRightDrag(PointerEventData eventData) {
    }

    public override void StartDragUpOrDown(PointerEventData eventData) {
        // Only the mouse position is read here for the initial placement. Later moves also read
        // the first touch.
        Vector2 mousePos = new Vector2(Input.mousePosition.x / Screen.width,
                                       Input.mousePosition.y / Screen.height);

        if (this.m_dragObject != null) {
            this.m_dragObject.SetPosition(mousePos);
        }

        if (this.m_scrollRect == null || this.m_scrollRect.DraggedObject == null) {
            return;
        }

        InventoryFlockerSlot flockerProxy =
            this.m_scrollRect.DraggedObject.GetComponent<InventoryFlockerSlot>();

        if (this.m_dragObject != null) {
            this.m_dragObject.SetFlocker(flockerProxy.GetFlocker(), flockerProxy);
        }

        if (flockerProxy.GetFlocker() != null) {
            flockerProxy.SetDragged(true);
            flockerProxy.SetSelected(true);

            // Picking a flocker up clears its new flag. The persistent "NewFlocker" plus id key is
            // deleted, and storage saved, only when that key exists.
            flockerProxy.GetFlocker().Data.IsNew = false;
            if (DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + flockerProxy.GetFlocker().Data.UniqueId)) {
                DIContainer.PersistantKeyValueStorage.DeleteKey("NewFlocker" + flockerProxy.GetFlocker().Data.UniqueId);
                DIContainer.PersistantKeyValueStorage.Save((b) => {} );
            }

            flockerProxy.CheckIsNew(false);
        }

        if (this.m_dragObject != null) {
            this.m_dragObject.Enable(true);
        }

        // In fusion, once a target is chosen, the dragged flocker is previewed as a potential
        // source until the release decides.
        if (this.m_teamManager.CurrentState == TeamManagerState.Fusion &&
            this.m_teamManager.m_FusionUI.IsTargetSet()) {
            this.m_teamManager.m_FusionUI.SetPotentialFusionSourceSlot(
                flockerProxy.GetFlocker());
        }
    }

    public override void StartDragLeftOrRight(PointerEventData eventData) {
        if (this.m_scrollRect == null ||
            this.m_scrollRect.DraggedObject == null) {
            return;
        }

        InventoryFlockerSlot flockerProxy =
            this.m_scrollRect.DraggedObject.GetComponent<InventoryFlockerSlot>();
        if (flockerProxy != null && flockerProxy.GetFlocker() != null) {
            flockerProxy.SetDragged(true);
        }
    }

    /// <summary>
    /// Whatever the drop outcome, the drag element is then emptied and hidden.
    /// </summary>
    public override void HandleDragUpOrDownReleased() {
        switch (this.m_teamManager.CurrentState) {
            case TeamManagerState.Team:
                this.HandleDragReleaseTeam();
                break;
            case TeamManagerState.Fusion:
                this.HandleDragReleaseFusion();
                break;
            case TeamManagerState.Evolution:
                this.HandleDragReleaseEvolution();
                break;
        }

        this.m_dragObject.SetFlocker(null, null);
        this.m_dragObject.Enable(false);
    }

    public void CancelDrag() {
    }
    #endregion

    #region DROP HANDLING
    /// <summary>
    /// A negative slot index cancels the source preview, 0 sets the fusion target (and clears the
    /// preview), and 1 sets the source. The origin inventory slot is then redrawn.
    /// </summary>
    private void HandleDragReleaseFusion() {
        if (m_dragObject.GetFlocker() == null) {
            return;
        }

        FlockerSharedGameData flocker = m_dragObject.GetFlocker();

        int overFusionResultSlot = this.m_teamManager.m_FusionUI.IsCursorOverFusionSlot();

        if (overFusionResultSlot < 0) {
            this.m_teamManager.m_FusionUI.SetPotentialFusionSourceSlot(null);
            return;
        }

        // drop on result
        if (overFusionResultSlot == 0) {
            this.m_teamManager.m_FusionUI.SetPotentialFusionSourceSlot(null);
            this.m_teamManager.m_FusionUI.SetFusionTargetSlot(flocker);
            // drop on source
        } else if (overFusionResultSlot == 1) {
            this.m_teamManager.m_FusionUI.SetFusionSourceSlot(flocker);
        }

        if (this.m_dragObject.GetSlot() != null) {
            this.m_dragObject.GetSlot().UpdateData(false);
        }
    }

    /// <summary>
    /// Only slot 0 accepts a drop. While an evolution is in progress, the replacement goes through
    /// AbortEvolutionIfConfirmed with both the current and the new flocker.
    /// </summary>
    private void HandleDragReleaseEvolution() {
        if (m_dragObject.GetFlocker() == null) {
            return;
        }

        FlockerSharedGameData flocker = m_dragObject.GetFlocker();

        int overEvolutionSlot = m_teamManager.m_EvolutionUI.IsCursorOverEvolutionSlot();

        if (overEvolutionSlot < 0) {
            return;
        }

        if (overEvolutionSlot == 0) {
            if (DIContainer.Player.IsEvolutionInProgress()) {
                m_teamManager.m_EvolutionUI.AbortEvolutionIfConfirmed(
                    m_teamManager.m_EvolutionUI.GetEvolutionSlotFlocker(), flocker);
            } else {
                m_teamManager.m_EvolutionUI.SetEvolutionSlot(flocker);
            }
        }

        if (this.m_dragObject.GetSlot() != null) {
            this.m_dragObject.GetSlot().UpdateData(false);
        }
    }

    /// <summary>
    /// There are two paths: a flocker already in the team is moved or swapped, and a flocker not
    /// yet in the team is added or replaces a member.
    /// </summary>
    private void HandleDragReleaseTeam() {
        if (m_dragObject.GetFlocker() == null) {
            return;
        }

        FlockerSharedGameData flocker = m_dragObject.GetFlocker();

        var flockerArray = DIContainer.Player.SelectedFlockerList;
        if (DIContainer.Player.SelectedFlockerList.Contains(flocker.Data.UniqueId)) {
            // the index of the flocker
            int index = -1;
            int overSlot = m_teamUI.IsCursorOverTeamSlot();
            // a valid index
            if (overSlot >= 0) {
                if(flocker.IsCrystal(DIContainerLogic.RequirementService)) {
                    UIRoot.ShowToast("Generic", new System.Collections.Generic.Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("common_warning_toast_nocombatcrystal_header") }, { "Content", DIContainer.GetLocaService().Tr("common_warning_toast_nocombatcrystal_label") } });

                    return;
                }
                for (int i = 0; i < flockerArray.Count; ++i) {
                    if (flockerArray[i] == flocker.Data.UniqueId) {
                        index = i;
                        break;
                    }
                }


                // we have the same slot as before
                if (index == overSlot || index < 0) {
                    return;
                }

                // we go outside of the flocker array
                if (overSlot >= flockerArray.Count) {
                    // we are the last flocker, so don't update at all
                    if (index + 1 == flockerArray.Count) {

                        // Clears press and highlight on the empty slots up to five that were left
                        // from hovering.
                        for (int i = flockerArray.Count; i < 5; i++) {
                            this.m_teamManager.m_TeamUI.GetTeamSlotContent(i).SetPressed(false);
                            this.m_teamManager.m_TeamUI.GetTeamSlotContent(i).SetHighlight(false);
                        }
                        return;
                    } else {
                        //                      GO FROM              0  1  2  3
                        //                      TO                   0  1  OR 2  3
                        //                      we must insert at between 2 and 3
                        for (int i = index; i < overSlot - 1; ++i) {
                            // Shifts each later member one place left, reading from the slot UI.
                            // For example, with [A,B,C,D] and B dropped on slot 4, the loop copies
                            // C and D into positions 1 and 2, then B is written at 3, giving
                            // [A,C,D,B].
                            if (this.m_teamManager.m_TeamUI.GetTeamSlotContent(i + 1).GetFlocker() != null) {
                                flockerArray[i] = this.m_teamManager.m_TeamUI.GetTeamSlotContent(i + 1).GetFlocker().Data.UniqueId;
                                this.m_teamManager.m_TeamUI.GetTeamSlotContent(i).SetData(
                                     this.m_teamManager.m_TeamUI.GetTeamSlotContent(i + 1).GetFlocker(),
                                     i, this.m_teamManager.UnlockRegistered);
                            }
                        }

                        this.m_teamManager.m_TeamUI.GetTeamSlotContent(flockerArray.Count - 1).SetData(flocker,
                                                                  flockerArray.Count - 1, this.m_teamManager.UnlockRegistered);
                        flockerArray[flockerArray.Count - 1] = flocker.Data.UniqueId;
                        for (int i = flockerArray.Count; i < 5; i++) {
                            this.m_teamManager.m_TeamUI.GetTeamSlotContent(i).SetPressed(false);
                            this.m_teamManager.m_TeamUI.GetTeamSlotContent(i).SetHighlight(false);
                        }
                        this.m_teamManager.m_TeamUI.GetTeamSlotContent(overSlot).SetPressed(false);
                        this.m_teamManager.m_TeamUI.GetTeamSlotContent(overSlot).SetHighlight(false);

                        this.m_teamManager.SetTeamChanged();
                    }

                    // just exchange our direct neighbors
                } else {
                    // Swaps the two ids and redraws both slots. For example, [A,B,C] with C
                    // dropped on slot 0 becomes [C,B,A].
                    int other = flockerArray[overSlot];
                    flockerArray[overSlot] = flocker.Data.UniqueId;
                    flockerArray[index] = other;
                    this.m_teamManager.StartRefreshUiTransition();
                    this.m_teamManager.m_TeamUI.GetTeamSlotContent(overSlot).SetData(flocker,
                                                              overSlot, this.m_teamManager.UnlockRegistered);

                    FlockerSharedGameData otherFlocker = DIContainer.Player.Inventory.GetFlockerByUniqueId(other);
                    this.m_teamManager.m_TeamUI.GetTeamSlotContent(index).SetData(otherFlocker,
                                                                 index, this.m_teamManager.UnlockRegistered);
                    this.m_teamManager.SetTeamChanged();
                }

                // The leader skill animates whenever slot 0 is either the source or the
                // destination.
                if (overSlot == 0 || index == 0) {
                    this.m_teamUI.AnimateLeaderSkill();
                }
            } else {
                // A drop outside every team slot leaves the team as it is and only clears the
                // empty-slot highlights.
                for (int i = flockerArray.Count; i < 5; i++) {
                    this.m_teamManager.m_TeamUI.GetTeamSlotContent(i).SetPressed(false);
                    this.m_teamManager.m_TeamUI.GetTeamSlotContent(i).SetHighlight(false);
                }
            }
        } else {
            int overSlot = m_teamUI.IsCursorOverTeamSlot();
            // the proper position was determined
            if (overSlot >= 0) {
                // Crystal flockers are rejected with a toast before the list changes, the same as
                // in the branch above.
                if(flocker.IsCrystal(DIContainerLogic.RequirementService)) {
                    UIRoot.ShowToast("Generic", new System.Collections.Generic.Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("common_warning_toast_nocombatcrystal_header") }, { "Content", DIContainer.GetLocaService().Tr("common_warning_toast_nocombatcrystal_label") } });

                    return;
                }
                // A drop on an empty slot appends the id rather than placing it at that index, so
                // with two members, a drop on slot 4 makes the flocker third. A drop on a filled
                // slot overwrites the id there, and the previous occupant leaves the team.
                if (overSlot >= flockerArray.Count) {
                    flockerArray.Add(flocker.Data.UniqueId);
                } else {
                    flockerArray[overSlot] = flocker.Data.UniqueId;
                }

                if (overSlot == 0) {
                    this.m_teamUI.AnimateLeaderSkill();
                }

                this.m_teamManager.SetTeamChanged();
                // The team slots are rebuilt from the list, the inventory is refreshed, and the
                // power change and placement are animated before the instant tutorial check.
                this.m_teamUI.UpdateTeam();
                this.m_teamManager.StartRefreshUiTransition();
                this.m_teamUI.AnimateTeamPowerUpdate();
                var teamSlot = this.m_teamUI.GetTeamSlotContent(overSlot);
                if (teamSlot != null) {
                    teamSlot.PlayGetPlaced();
                }
                DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("AddedFlockerToTeam", string.Empty);
            }
        }
    }
    #endregion
}
