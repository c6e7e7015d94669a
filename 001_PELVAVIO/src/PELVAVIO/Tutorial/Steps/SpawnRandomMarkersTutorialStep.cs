using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Tutorial;
using UnityEngine;

namespace PELVAVIO.Tutorial.Steps
{
    /// <summary>
    /// Step that asks the server to spawn scout targets. Base-state input stays locked until the
    /// step has finished and any "MapEntered" guide has been checked.
    /// </summary>
    public class SpawnRandomMarkersTutorialStep : BaseTutorialStep
    {
        protected override IEnumerator StartStep(string trigger, List<string> parameters)
        {            
            var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            // Locked before the wait so no input is accepted while a pending finish is still
            // settling.
            uiRoot.IsInputLockedInBaseState = true;

            // very important to have this here since we could receive a finish/tutorial completed message AFTER this
            // step has been entered and the server could have created new random scouts before the spawn request arrives,
            // leading to duplicate random flocker spawns
            yield return new WaitWhile(() => { return DIContainer.TutorialMgr.IsFinishPending; });

            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().SpawnScoutTargetsOnServer());            
            
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(FinishStep(trigger, parameters));
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("MapEntered", ""));

            // Both the lock and input registration are released only after the finish and the
            // guide check.
            uiRoot.IsInputLockedInBaseState = false;
            uiRoot.RegisterPreviousInput(uiRoot.CurrentState);
        }

        protected override IEnumerator FinishStep(string trigger, List<string> parameters)
        {
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(DIContainer.TutorialMgr.FinishTutorialStep(m_TutorialIdent));
        }
    }
}
