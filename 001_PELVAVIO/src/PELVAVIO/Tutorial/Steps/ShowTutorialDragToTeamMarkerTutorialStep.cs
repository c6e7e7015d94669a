/*
 * Runs a tutorial step that shows a marker with a drag movement from an inventory flocker slot to
 * a team or fusion slot, and locks every other slot so only that drag is possible. SetupStep reads
 * which slot kind is targeted and whether flockers already in the team are excluded. StartStep and
 * ResumeStep call AddMarker, which spawns the marker, applies the slot locks and subscribes to the
 * anchor's finish event. Finishing, pausing, resetting or stepping back all start RemoveMarker,
 * which hides the marker, unsubscribes and later calls SetSlotInput with false to unlock every
 * slot again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.Events;

namespace PELVAVIO.Tutorial.Steps
{
    public class ShowTutorialDragToTeamMarkerTutorialStep : BaseTutorialStep
    {
        /// <summary>
        /// Kept so RemoveMarker can unsubscribe the same delegate that AddMarker subscribed to the
        /// anchor's finish event.
        /// </summary>
        private UnityAction m_finishAction;
        /// <summary>
        /// "TeamSlots" targets the team slots, "FusionTarget" the fusion target slot, and any other
        /// value is handled by the fusion branch as targeting the fusion source slot.
        /// </summary>
        private string m_targetedSlotTypes;
        /// <summary>
        /// True when the "DisableInTeam" parameter is present, whatever its value; it flips which
        /// inventory flockers stay usable.
        /// </summary>
        private bool m_disableInTeam;

        public override ITutorialStep SetupStep(string tutorialIdent, PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData tutorialStepBalancing)
        {
            base.SetupStep(tutorialIdent, tutorialStepBalancing);            

            m_targetedSlotTypes = "TeamSlots";
            // The fallback is repeated because a failed lookup overwrites the default assigned
            // just above.
            if (!m_PossibleParams.TryGetValue("TargetSlotType", out m_targetedSlotTypes))
            {
                m_targetedSlotTypes = "TeamSlots";
            }

            m_disableInTeam = m_PossibleParams.ContainsKey("DisableInTeam");
            return this;
        }

        protected override IEnumerator StartStep(string trigger, List<string> parameters)
        {
            TeamManagerMainUI teamManagerMainUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerMainUI>();
            if (teamManagerMainUI != null)
            {
                // Resets the inventory scroll before the marker's movement is computed from the
                // inventory slot transforms.
                teamManagerMainUI.m_flockerInventory.ResetScroll();
            }

            AddMarker(trigger, parameters);            
            yield break;
        }      

        private void AddMarker(string trigger, List<string> parameters)
        {
            string text = string.Empty;
            string localizedText = string.Empty;
            if (m_PossibleParams.TryGetValue("Text", out text))
            {
                localizedText = DIContainer.GetLocaService().Tr(text);
            }

            string orientation = string.Empty;
            m_PossibleParams.TryGetValue("Orientation", out orientation);
            TutorialComponent marker = DIContainer.TutorialMgr.ShowHelp(m_TutorialIdent, m_PossibleParams["Anchor"], localizedText, orientation, m_PossibleParams.ContainsKey("AutoEdges"), m_PossibleParams.ContainsKey("Blocking"), m_PossibleParams.ContainsKey("Empty"));
            // If no marker could be spawned, the step pauses and no slots are locked or listeners
            // added.
            if (marker == null)
            {
                PauseStep();                
                return;
            }
           
            SetSlotInput(marker, marker.TutorialAnchor.m_TutorialAnchorId, true);

            // The lambda captures this call's trigger and parameters, so a resumed step finishes
            // with "Resume" and an empty list.
            m_finishAction = () => {
                DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(FinishStep(trigger, parameters));
            };

            marker.TutorialAnchor.m_FinishEvent.AddListener(m_finishAction);            
        }

        /// <summary>
        /// With enableTutorial true, locks every slot except the intended source and destination
        /// and sets the marker's movement; with false, the same passes leave every slot unlocked
        /// and the marker untouched.
        /// </summary>
        private void SetSlotInput(TutorialComponent marker, string targetTutorialAnchorId, bool enableTutorial)
        {
            TeamManagerMainUI teamManagerMainUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerMainUI>();

            if (teamManagerMainUI != null)
            {
                Transform targetedSlotTransform = null;
                Transform fromSlotTransform = null;

                if (m_targetedSlotTypes == "TeamSlots")
                {
                    List<SelectedFlockerSlot> teamSlots = teamManagerMainUI.m_TeamUI.GetTeamSlots();
                    foreach (SelectedFlockerSlot teamSlot in teamSlots)
                    {
                        TutorialComponentAnchor anchor = teamSlot.GetComponent<TutorialComponentAnchor>();
                        // Every team slot whose anchor id differs from the marker's anchor is
                        // locked; the last unlocked slot seen becomes fromSlotTransform.
                        bool isBlocked = anchor.m_TutorialAnchorId != targetTutorialAnchorId && enableTutorial;

                        DragTeamSlotHandler dragTeamSlotHandler = teamSlot.GetComponent<DragTeamSlotHandler>();
                        teamSlot.SetLocked(isBlocked);
                        dragTeamSlotHandler.SetLocked(isBlocked);

                        if(!isBlocked)
                        {
                            fromSlotTransform = dragTeamSlotHandler.transform;
                        }                        
                    }
                }
                else
                {
                    FusionSlot fusionTargetSlot = teamManagerMainUI.m_FusionUI.GetFusionTargetSlot();
                    FusionSlot fusionSourceSlot = teamManagerMainUI.m_FusionUI.GetFusionSourceSlot();

                    DragTeamSlotHandler dragTargetTeamSlotHandler = fusionTargetSlot.GetComponent<DragTeamSlotHandler>();
                    if (dragTargetTeamSlotHandler != null)
                    {
                        // For "FusionTarget" the target slot stays open and the source is locked;
                        // for any other value it is the reverse.
                        dragTargetTeamSlotHandler.SetLocked(m_targetedSlotTypes != "FusionTarget" && enableTutorial);
                    }
                    
                    fusionTargetSlot.SetLocked(m_targetedSlotTypes != "FusionTarget" && enableTutorial);
                    // With enableTutorial false both conditions hold, so the source slot, assigned
                    // second, wins.
                    if (m_targetedSlotTypes == "FusionTarget" || !enableTutorial)
                    {
                        fromSlotTransform = fusionTargetSlot.transform;
                    }

                    DragTeamSlotHandler DragSourceTeamSlotHandler = fusionSourceSlot.GetComponent<DragTeamSlotHandler>();
                    if (DragSourceTeamSlotHandler != null)
                    {
                        DragSourceTeamSlotHandler.SetLocked(m_targetedSlotTypes == "FusionTarget" && enableTutorial);
                    }

                    fusionSourceSlot.SetLocked(m_targetedSlotTypes == "FusionTarget" && enableTutorial);
                    if (m_targetedSlotTypes != "FusionTarget" || !enableTutorial)
                    {
                        fromSlotTransform = fusionSourceSlot.transform;
                    }                    
                }

                List<InventoryFlockerSlotProxy> slots = teamManagerMainUI.m_flockerInventory.GetFlockerSlots();
                // Each inventory flocker's IsInTeam flag is refreshed from the current selection
                // so the blocking below sees the live team; the refresh is skipped when the
                // selection list is null.
                List<int> currentTeamFlockerUIds = DIContainer.Player.SelectedFlockerList;

                var flockers = DIContainer.Player.Inventory.Items[InventoryItemType.Flocker];
                if (currentTeamFlockerUIds != null)
                {
                    for (int i = 0; i < flockers.Count; i++)
                    {
                        var flocker = flockers[i] as FlockerSharedGameData;
                        if (flocker != null)
                        {
                            flocker.IsInTeam = currentTeamFlockerUIds.Contains(flocker.Data.UniqueId);
                        }
                    }
                }

                // Despite the name, this collects the slots that stay usable, not the blocked
                // ones.
                List<InventoryFlockerSlotProxy> blockedSlots = new List<InventoryFlockerSlotProxy>();
                foreach (var slot in slots)
                {
                    bool isBlocked = false;
                    // With DisableInTeam, flockers already in the team are blocked; otherwise only
                    // team members stay usable. SetIgnoreTutorialBlock receives the inverse of the
                    // blocked flag.
                    if (m_disableInTeam)
                    {
                        isBlocked = slot.GetFlocker().IsInTeam && enableTutorial;
                        slot.SetIgnoreTutorialBlock(!isBlocked);
                    }
                    else
                    {
                        isBlocked = !slot.GetFlocker().IsInTeam && enableTutorial;
                        slot.SetIgnoreTutorialBlock(!isBlocked);
                    }

                    if (!isBlocked)
                    {
                        blockedSlots.Add(slot);
                    }
                }

                foreach (var slot in blockedSlots)
                {
                    // Among usable slots, a gold shiny flocker is preferred for the fusion target
                    // and an xp shiny one for team slots; the first match wins.
                    if ((m_targetedSlotTypes == "FusionTarget" && slot.GetFlocker().IsShiny(ShinyType.Gold)) ||
                        ((m_targetedSlotTypes == "TeamSlots") && slot.GetFlocker().IsShiny(ShinyType.Xp)))
                    {
                        targetedSlotTransform = slot.transform;
                        break;
                    }                        
                }

                // Falls back to the first usable slot; with no usable slot the transform stays
                // null.
                if (targetedSlotTransform == null)
                {
                    InventoryFlockerSlotProxy firstSlot = blockedSlots.FirstOrDefault();
                    if (firstSlot != null)
                    {
                        targetedSlotTransform = firstSlot.transform;
                    }
                }

                if(enableTutorial)
                {
                    // The chosen inventory slot is passed first and the team or fusion slot
                    // second.
                    marker.SetFromToMovement(targetedSlotTransform, fromSlotTransform);
                }
            }

            return;            
        }

        protected override IEnumerator FinishStep(string trigger, List<string> parameters)
        {
            DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(RemoveMarker());
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(DIContainer.TutorialMgr.FinishTutorialStep(m_TutorialIdent));
        }

        private IEnumerator RemoveMarker()
        {
            TutorialComponent marker = null;
            // Returns without unlocking slots when the tutorial manager has no marker for this
            // tutorial.
            if(!DIContainer.TutorialMgr.TryGetMarker(m_TutorialIdent, out marker))
            {
                yield break;
            }

            marker.Hide(true);

            if (m_finishAction != null)
            {
                marker.TutorialAnchor.m_FinishEvent.RemoveListener(m_finishAction);
            }

            // Slot input is unlocked only 0.25 seconds after the marker starts hiding.
            yield return new WaitForSeconds(0.25f);
            SetSlotInput(marker, marker.TutorialAnchor.m_TutorialAnchorId, false);
        }

        protected override void PauseStep()
        {
            DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(RemoveMarker());
            base.PauseStep();
        }

        protected override void ResumeStep()
        {
            AddMarker("Resume", new List<string>());
            base.ResumeStep();
        }

        protected override void ResetStep()
        {
            DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(RemoveMarker());
            base.ResetStep();
        }

        public override bool StepBackStep()
        {
            // The marker is removed only when the base class accepted the step back.
            if (base.StepBackStep())
            {
                DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(RemoveMarker());
                return true;
            }

            return false;
        }
    }
}
