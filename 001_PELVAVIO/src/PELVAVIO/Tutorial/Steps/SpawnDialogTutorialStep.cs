/*
 * Runs a tutorial step that shows the dialog named by the "DialogId" parameter, waits until it
 * closes, then finishes the step while input is deregistered. After finishing it shows any
 * tutorial guide due for "DialogFinished" before restoring input for the UI root's current state.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;

namespace PELVAVIO.Tutorial.Steps
{
    public class SpawnDialogTutorialStep : BaseTutorialStep
    {
        protected override IEnumerator StartStep(string trigger, List<string> parameters)
        {
            string dialogNameId = m_PossibleParams["DialogId"];

            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            // The dialog is shown without tutorial evaluation, so closing it does not itself
            // trigger tutorial checks.
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(uiRoot.ShowDialogAndWaitTillFinishedWithoutTutorialEvaluation(dialogNameId, true));
            uiRoot.DeRegisterInput();

            // do finish only after input has been locked, otherwise second tutorial might have started
            // dialog can contains buttons and whatever...
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(FinishStep(trigger, parameters));
            // Still runs with input deregistered, so a guide that starts here cannot be
            // interrupted by input.
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("DialogFinished", ""));

            // Input is restored only after the step and any guide have finished.
            uiRoot.RegisterPreviousInput(uiRoot.CurrentState);
        }

        protected override IEnumerator FinishStep(string trigger, List<string> parameters)
        {
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(DIContainer.TutorialMgr.FinishTutorialStep(m_TutorialIdent));
        }
    }
}
