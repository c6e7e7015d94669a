/*
 * Drag-and-drop for a team manager screen: a vertical drag lifts a flocker from the scrolling pool
 * into the floating m_dragObject, and its release is resolved by the TeamManagerState given to
 * SetState. StartDragUpOrDown binds the pressed pool element to the drag element, clears its new
 * status, including the persisted "NewFlocker" key, and shows it. HandleUpOrDownDrag moves it to
 * the pointer's normalised position and reports it to the scene. HandleDragUpOrDownReleased runs
 * the release logic for the current state, then hides the drag element. The TeamManagerUIScene is
 * found lazily through the UI root; presses and horizontal drags do nothing.
 */
using System;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.Models;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.EventSystems;

public class TeamManagerScrollRectHandler : SeperatedAxisScrollRectHandler
{
    /// <summary>
    /// Chooses the branch in drag and release handling; a value other than Team, Fusion or
    /// Evolution throws ArgumentOutOfRangeException there.
    /// </summary>
    private TeamManagerState m_state;
    [SerializeField] private FlockerDragElement m_dragObject;
    TeamManagerUIScene m_teamManager;

    /// <summary>
    /// Looks up the "TeamManager" UI child only while the cache is null, so a missing UIRoot yields
    /// null now and a retry on the next access.
    /// </summary>
    private TeamManagerUIScene teamManager
    {
        get
        {
            if (m_teamManager == null)
            {
                var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>() as UIRoot;
                if (uiRoot != null)
                {
                    var uiChild = uiRoot.GetUiChildForState("TeamManager");
                    m_teamManager = uiChild.GetComponent<TeamManagerUIScene>();
                }
            }

            return m_teamManager;
        }
    }

    public void SetState(TeamManagerState state)
    {
        m_state = state;
    }

    /// <summary>
    /// Finds the pool element for the scene's current fusion target by UniqueId and binds it to the
    /// drag element. It also clears the new status of that flocker in the player's inventory and in
    /// persistent storage.
    /// </summary>
    public void OnTargetSlotClicked()
    {
        if(teamManager == null)
            return;

        var sourceBirdData = teamManager.GetFusionTargetBird();

        FlockerPoolElement element = GetFlockerPoolElementWithUID(sourceBirdData.Data.UniqueId);
        if (element != null)
        {
            element.SetModel(sourceBirdData, false, false, true);
            m_dragObject.SetFlocker(element,teamManager.GetComponent<UIChild>());
            var player = DIContainer.Player;
            FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(player.Inventory,element.GetModel().Data.UniqueId);

            if (flocker != null)
            {
                flocker.Data.IsNew = false;
                
                // Key is "NewFlocker" plus the UniqueId, e.g. id 42 gives "NewFlocker42"; storage
                // is saved, with an empty callback, only when the key existed.
                if(DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + flocker.Data.UniqueId))
                {
                    DIContainer.PersistantKeyValueStorage.DeleteKey("NewFlocker" + flocker.Data.UniqueId);
                    DIContainer.PersistantKeyValueStorage.Save(b => { });
                }
            }
            else
            {
                DebugLog.Error(GetType(), "No Flocker with this unique Id exists in your Inventory");
            }

            element.UpdateNewMarker();
        }
        else
        {
            DebugLog.Error(GetType(), "No Flocker Pool element with this unique Id exists in your team manager");
        }
    }

    public FlockerPoolElement GetFlockerPoolElementWithUID(int uid)
    {
        // Includes inactive children, so hidden pool elements are searched too; returns the first
        // match in hierarchy order, or null.
        FlockerPoolElement [] poolElements = gameObject.GetComponentsInChildren<FlockerPoolElement>(true);
        foreach (var poolElement in poolElements)
        {
            if (poolElement.GetModel().Data.UniqueId == uid)
                return poolElement;
        }
        return null;
    }

    public override void HandlePressed(PointerEventData eventData)
    {
    }

    public override void HandleUpOrDownDrag(PointerEventData eventData)
    {
        // Does nothing while the drag element is hidden, e.g. when StartDragUpOrDown returned
        // before enabling it or after a release.
        if (!m_dragObject.gameObject.activeInHierarchy)
            return;

        // Reads the first touch, or the mouse when there is no touch; the position is normalised
        // to 0..1 of the screen size.
        var pos = UnityEngine.Input.touchCount > 0 ? UnityEngine.Input.touches[0].position : (Vector2)UnityEngine.Input.mousePosition;
        // E.g. a pointer at (540, 960) on a 1080×1920 screen gives (0.5, 0.5).
        var newPos = new Vector2(pos.x / Screen.width, pos.y / Screen.height);
        m_dragObject.SetPosition(newPos);

        switch (m_state)
        {
            case TeamManagerState.Team:
                if (teamManager != null)
                    teamManager.UpdateTeamDragStart(m_dragObject);
                
                break;
            
            case TeamManagerState.Fusion:
                // Fusion drag updates stop while a fusion process runs.
                if (teamManager != null && !teamManager.FusionProcessRunning)
                    teamManager.UpdateFusionDragStart(m_dragObject);
                
                break;
            
            case TeamManagerState.Evolution:
                if (teamManager != null)
                    teamManager.UpdateEvolutionDragStart(m_dragObject);
                
                break;
            
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void HandleLeftOrRightDrag(PointerEventData eventData)
    {
    }

    public override void StartDragUpOrDown(PointerEventData eventData)
    {
        // Uses only the mouse position, unlike HandleUpOrDownDrag, which prefers the first touch.
        var mousePosition = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);

        if (m_dragObject != null)
        {
            m_dragObject.SetPosition(mousePosition);
        }

        var scrollRectContent = m_scrollRect.DraggedObject;
        var element = scrollRectContent.GetComponent<FlockerPoolElement>();

        if (m_state == TeamManagerState.Fusion)
        {
            // Returns before the drag element is bound and enabled, so the following drag and
            // release calls return early on its inactive state.
            if (teamManager.FusionProcessRunning)
            {
                return;
            }

            // The dragged bird becomes the fusion source only when a target is already chosen.
            if (teamManager.GetFusionTargetBird() != null)
                teamManager.SetFusionSourceBird(element.GetModel());
        }

        if (m_dragObject != null)
        {
            m_dragObject.SetFlocker(element,teamManager.GetComponent<UIChild>());
        }

        if (element.GetModel() != null)
        {
            element.GetModel().Data.IsNew = false;
            
            if(DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + element.GetModel().Data.UniqueId))
            {
                DIContainer.PersistantKeyValueStorage.DeleteKey("NewFlocker" + element.GetModel().Data.UniqueId);
                DIContainer.PersistantKeyValueStorage.Save(b => { });
            }
            
            element.UpdateNewMarker();
        }

        // Enabled last, after the element is bound, so the drag updates see a bound element.
        if (m_dragObject != null)
        {
            m_dragObject.Enable(true);
        }
    }



    public override void StartDragLeftOrRight(PointerEventData eventData)
    {
    }

    public override void HandleDragUpOrDownReleased()
    {
        switch (m_state)
        {
            case TeamManagerState.Team:
                HandleDragReleaseTeam();
                break;
            case TeamManagerState.Fusion:
                HandleDragReleaseFusion();
                break;
            case TeamManagerState.Evolution:
                HandleDragReleaseEvolution();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // Runs after every state's release, including the evolution branch that returns early
        // after its crystal toast.
        if (m_dragObject != null)
        {
            m_dragObject.Enable(false);
        }
    }

    private void HandleDragReleaseEvolution()
    {
        if (m_dragObject != null && m_dragObject.GetPoolElement() != null)
            m_dragObject.GetPoolElement().SetDragged(false);

        var model = m_dragObject.GetPoolElement().GetModel();
        bool isCrystal = model.IsCrystal(DIContainerLogic.RequirementService);
        // Accepted only over the evolution slot when the flocker is evolvable, at max level and
        // not a crystal.
        if (teamManager.IsCursorOverEvolutionSlot() && model.IsFlockerEvolvable(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger)
            && model.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider, null) && !isCrystal)
        {
            if (m_dragObject != null)
            {
                teamManager.SetEvolvableFlocker(m_dragObject.GetPoolElement().GetModel());
            }

            teamManager.ReactivateAllPoolElements();
        }
        else
        {
            // Crystals get a warning toast and skip UpdateEvolutionDragEnd; other rejections end
            // the drag through EndEvolutionDragInNowhere first.
            if (isCrystal)
            {
                UIRoot.ShowToast("Generic", new Dictionary<string, string>{
                    {"Header", DIContainer.GetLocaService().Tr("common_warning_toast_evolvecrystal_header")},
                    {"Content", DIContainer.GetLocaService().Tr("common_warning_toast_evolvecrystal_label")}
                });
                return;
            }
            teamManager.EndEvolutionDragInNowhere(m_dragObject);
        }

        teamManager.UpdateEvolutionDragEnd(m_dragObject);
    }

    private void HandleDragReleaseFusion()
    {
        // Skips the release when the drag never became visible, e.g. during a running fusion.
        if (!m_dragObject.gameObject.activeInHierarchy)
            return;

        if (m_dragObject != null && m_dragObject.GetPoolElement() != null)
            m_dragObject.GetPoolElement().SetDragged(false);

        if (teamManager.IsCursorOverFusionTargetSlot())
        {
            if (m_dragObject != null)
            {
                teamManager.SetFusionTargetBird(m_dragObject.GetPoolElement().GetModel(),m_dragObject.GetPoolElement());
            }

            teamManager.ReactivateAllPoolElements();
        }
        else if (teamManager.IsCursorOverFusionSourceSlot())
        {
            // Dropping on the source slot with no source set just hides the drag element.
            if (!teamManager.HasFusionSource())
            {
                if (m_dragObject != null)
                {
                    m_dragObject.Enable(false);
                }
                return;
            }

            // Checks run in order: a source in the current team gets a toast and is deselected, an
            // evolving source or one in the top percentage gets a confirmation popup, and
            // otherwise the source render coroutine starts on this component.
            if (DIContainer.Player.SelectedFlockerList.Contains(teamManager.GetFusionSourceBird().Data.UniqueId))
            {
                UIRoot.ShowToast("Generic", new Dictionary<string, string>{
                    {"Header", DIContainer.GetLocaService().Tr("common_warning_toast_fusefromteam_header")},
                    {"Content", DIContainer.GetLocaService().Tr("common_warning_toast_fusefromteam_label")}
                });
                teamManager.DeactivateSourceBird();
            }
            else if (teamManager.IsFusionSourceEvolving())
            {
                teamManager.ShowFuseEvolvingFlockerPopup();
            }
            else if(teamManager.IsFusionSourceInTopPercent(teamManager.TopFlockerPercentage))
            {
                teamManager.ShowFuseTopFlockerPopup(teamManager.TopFlockerPercentage);
            }
            else
            {
                StartCoroutine(teamManager.RenderFusionSourceBird());
            }
        }
        else
        {
            teamManager.DeactivateSourceBird();
        }
    }

    private void HandleDragReleaseTeam()
    {
        // Two cases: a flocker already in the team is swapped between slots; any other flocker is
        // placed into the slot.
        FlockerPoolElement element = m_dragObject.GetPoolElement();

        if (element == null)
            return;

        element.SetDragged(false);

        var flockerModel = m_dragObject.GetPoolElement().GetModel();
        var flockerlist = DIContainer.Player.SelectedFlockerList;

        if (DIContainer.Player.SelectedFlockerList.Contains(flockerModel.Data.UniqueId))
        {
            int sourceIndex = -1;

            // A negative index means the cursor is over no team slot.
            int targetIndex = teamManager.IsCursorOverTeamSlot();
            if (targetIndex < 0)
            {
                return; //target was not a valid slot
            }

            if (flockerModel.IsCrystal(DIContainerLogic.RequirementService))
            {
                UIRoot.ShowToast("Generic", new Dictionary<string, string>{
                    {"Header", DIContainer.GetLocaService().Tr("common_warning_toast_nocombatcrystal_header")},
                    {"Content", DIContainer.GetLocaService().Tr("common_warning_toast_nocombatcrystal_label")}
                });
                return;
            }

            // Finds the dragged flocker's current position in the team list.
            for (int i = 0; i < flockerlist.Count; i++)
            {
                if (flockerlist[i] != flockerModel.Data.UniqueId)
                    continue;

                sourceIndex = i;
                break;
            }

            if (sourceIndex == targetIndex || sourceIndex < 0)
            {
                return; //drag was invalid
            }

            // A slot past the end swaps with the last entry, e.g. [7, 9, 4] dragging 9 to slot 5
            // gives [7, 4, 9]. Only the in-range swap starts the refresh transition.
            if (targetIndex >= flockerlist.Count)
            {
                int lastID = flockerlist[flockerlist.Count - 1];
                flockerlist[flockerlist.Count - 1] = flockerModel.Data.UniqueId;
                flockerlist[sourceIndex] = lastID;
            }
            else
            {
                // E.g. [7, 9, 4] dragging 4 to slot 0 gives [4, 9, 7].
                int temp = flockerlist[targetIndex];
                flockerlist[targetIndex] = flockerModel.Data.UniqueId;
                flockerlist[sourceIndex] = temp;

                teamManager.StartRefreshUiTransition();
            }

            teamManager.UpdateTeam();
        }
        else
        {
            int targetIndex = teamManager.IsCursorOverTeamSlot();
            if (targetIndex < 0)
            {
                return; //target was not a valid slot
            }

            if (flockerModel.IsCrystal(DIContainerLogic.RequirementService))
            {
                UIRoot.ShowToast("Generic", new Dictionary<string, string>{
                    {"Header", DIContainer.GetLocaService().Tr("common_warning_toast_nocombatcrystal_header")},
                    {"Content", DIContainer.GetLocaService().Tr("common_warning_toast_nocombatcrystal_label")}
                });
                return;
            }

            // A slot past the end appends, e.g. [7, 9] with 12 gives [7, 9, 12]; otherwise the
            // occupant is replaced and leaves the list, e.g. slot 0 gives [12, 9].
            if (targetIndex >= flockerlist.Count)
            {
                flockerlist.Add(flockerModel.Data.UniqueId);
            }
            else
            {
                flockerlist[targetIndex] = flockerModel.Data.UniqueId;
            }

            teamManager.StartRefreshUiTransition();

            teamManager.UpdateTeam();

            // After the team refreshes, the new member's slot plays its "Wave" animation through
            // the first Animator under it.
            var teamSlot = teamManager.GetTeamSlotContent(targetIndex);
            if (teamSlot == null)
                return;

            Animator anim = teamSlot.GetComponentInChildren<Animator>();


            anim.SetBool("Wave", true);
        }
    }

    /// <summary>
    /// Hides the drag element without running any release logic.
    /// </summary>
    public void CancelDrag()
    {
        if (m_dragObject != null)
        {
            m_dragObject.Enable(false);
        }
    }
}
