/*
 * Shows a combat tutorial hint for a tracked item until that hint has been hidden once by this
 * component. ShowTutorialStep remembers the item, sets its localized description and plays "Show".
 * HideTutorialStep marks the item as shown once and plays "Hide". Show must run before Hide,
 * because Hide reads the remembered item. Neither coroutine yields a wait, so each does all its
 * work in its first step.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

public class CombatTutorial : MonoBehaviour
{
    public TextMeshProUGUI m_combatTutorialLabel;
    
    private Animator m_animator;
    private IInventoryItemSharedGameData m_trackItem;
    private Dictionary<string, TutorialShowState> m_trackedTutorialsThisBattle = new Dictionary<string, TutorialShowState>();

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public IEnumerator ShowTutorialStep(IInventoryItemSharedGameData tutorialTrackItem)
    {
		TutorialShowState currentStateOfTutorial = TutorialShowState.NotShown;
		if (!m_trackedTutorialsThisBattle.TryGetValue(tutorialTrackItem.ItemBalancing.NameId, out currentStateOfTutorial))
		{
			m_trackedTutorialsThisBattle.Add(tutorialTrackItem.ItemBalancing.NameId, TutorialShowState.NotShown);
		}

		// Only a hint that was already hidden once is skipped; a hint that was shown but not yet
		// hidden can be shown again.
		if (currentStateOfTutorial == TutorialShowState.ShownOnce)
		{
			yield break;
		}

		m_trackItem = tutorialTrackItem;
        m_animator.SetTrigger("Show");
        m_combatTutorialLabel.text = DIContainer.GetLocaService().Tr(tutorialTrackItem.ItemBalancing.LocaBaseId + "_desc");
    }

    public IEnumerator HideTutorialStep()
    {
        // While the Visibility layer is mid-transition, the hide goes ahead. Otherwise it is
        // skipped if that layer already rests in the "Hidden" state.
        if (m_animator.IsInTransition(m_animator.GetLayerIndex("Visibility")))
        {
        }
        else
        {
            if (m_animator.GetCurrentAnimatorStateInfo(m_animator.GetLayerIndex("Visibility")).IsName("Hidden")) yield break;
        }

        m_trackedTutorialsThisBattle[m_trackItem.ItemBalancing.NameId] = TutorialShowState.ShownOnce;
        m_trackItem = null;
        m_animator.SetTrigger("Hide");
    }

	public List<string> GetAllTrackedTutorials()
	{
		// Returns a new list of every name seen, including hints that were shown but never hidden.
		return new List<string>(m_trackedTutorialsThisBattle.Keys);
	}
}
