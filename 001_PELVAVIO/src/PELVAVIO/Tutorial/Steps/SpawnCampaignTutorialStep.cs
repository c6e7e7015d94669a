/*
 * Runs a tutorial step that has the map state spawn a campaign on the server, plays its spawn
 * animation, then shows every dialog queued for the end-of-campaign-spawn trigger, one at a time.
 * Each dialog is awaited before the next is requested, and the loop stops when an empty or null
 * dialog id comes back. The step then finishes itself.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Tutorial.Steps
{
    public class SpawnCampaignTutorialStep : BaseTutorialStep
    {
        protected override IEnumerator StartStep(string trigger, List<string> parameters)
        {
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().SpawnCampaignOnServer());
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().DoAnimateSpawnedCampaign());
            string spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.EndSpawnCampaign);
            // A null or empty id means no further dialog is queued.
            while (!string.IsNullOrEmpty(spawnableDialog))
            {
                yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog));
                spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.EndSpawnCampaign);
            }            

            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(FinishStep(trigger, parameters));
        }

        protected override IEnumerator FinishStep(string trigger, List<string> parameters)
        {
            yield return DIContainer.TutorialMgr.SynchMonoBehaviour.StartCoroutine(DIContainer.TutorialMgr.FinishTutorialStep(m_TutorialIdent));
        }
    }
}
