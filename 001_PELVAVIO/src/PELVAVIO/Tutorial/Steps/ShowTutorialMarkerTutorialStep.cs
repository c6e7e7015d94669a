/*
 * Runs a tutorial step that shows a localized help marker on an anchor and finishes when that
 * anchor raises its finish event. AddMarker spawns the marker and subscribes the finish action;
 * FinishStep, PauseStep, ResetStep and StepBackStep start RemoveMarker, which hides the marker,
 * unsubscribes and destroys it once hidden. A flag set during FinishStep makes RemoveMarker wait
 * until the tutorial manager has finished the step before destroying the marker.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PELVAVIO.Tutorial.Steps
{
    public class ShowTutorialMarkerTutorialStep : BaseTutorialStep
    {
        private UnityAction m_finishAction;
        /// <summary>
        /// True only while FinishTutorialStep runs; RemoveMarker polls it.
        /// </summary>
        bool m_stepFinishInProgress = false;

        protected override IEnumerator StartStep(string trigger, List<string> parameters)
        {
            AddMarker(trigger, parameters);
            yield break;    
        }

        /// <summary>
        /// Returns false when the marker could not be spawned, after pausing the step and logging.
        /// </summary>
        private bool AddMarker(string trigger, List<string> parameters)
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
            if (marker == null)
            {
                PauseStep();
                DIContainer.Logger.Log(GetType(), "Unable to spawn tutorial marker, pausing step of tutorial " + m_TutorialIdent);
                return false;
            }            

            // Stored so RemoveMarker can unsubscribe it; the captured trigger and parameters are
            // the ones given to this call.
            m_finishAction = () => {
                DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(FinishStep(trigger, parameters));
            };

            marker.TutorialAnchor.m_FinishEvent.AddListener(m_finishAction);

            return true;
        }

        protected override IEnumerator FinishStep(string trigger, List<string> parameters)
        {
            // Started without waiting, so marker removal runs alongside finishing the step.
            DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(RemoveMarker());

            m_stepFinishInProgress = true;
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(DIContainer.TutorialMgr.FinishTutorialStep(m_TutorialIdent));
            m_stepFinishInProgress = false;
        }

        private IEnumerator RemoveMarker()
        {
            TutorialComponent marker = null;
            if (!DIContainer.TutorialMgr.TryGetMarker(m_TutorialIdent, out marker))
            {
                yield break;
            }

            marker.Hide(false);

            if (m_finishAction != null)
            {
                marker.TutorialAnchor.m_FinishEvent.RemoveListener(m_finishAction);
            }

            // After a fixed half-second delay, destruction also waits for any running step finish
            // to complete.
            yield return new WaitForSeconds(0.5f);
            yield return new WaitWhile(() => { return m_stepFinishInProgress; });
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(marker.DestoryWhenHidden());
        }

        protected override void PauseStep()
        {
            DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(RemoveMarker());
            base.PauseStep();
        }

        protected override void ResumeStep()
        {
            // The base resume runs only if the marker was spawned; otherwise AddMarker has already
            // paused the step again.
            if (AddMarker("Resume", new List<string>()))
            {
                base.ResumeStep();
            }
        }

        protected override void ResetStep()
        {
            DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(RemoveMarker());
            base.ResetStep();
        }

        public override bool StepBackStep()
        {
            if (base.StepBackStep())
            {
                DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(RemoveMarker());
                return true;
            }

            return false;
        }
    }
}
