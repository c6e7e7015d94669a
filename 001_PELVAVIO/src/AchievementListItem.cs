using PELVAVIO.Shared.vLatest.SharedGameData;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement in the collection list: its name, description and the progress of its first
/// task, with the animator showing whether it can be claimed, is in progress or is claimed.
/// </summary>
public class AchievementListItem : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_nameLabel;
	[SerializeField]
	private TextMeshProUGUI m_descriptionLabel;
	[SerializeField]
	private TextMeshProUGUI m_progressLabel;
	[SerializeField]
	private Image m_progressBar;

	private Animator m_animator;

	void Awake()
	{
		m_animator = GetComponent<Animator>();
	}

	public void SetData(QuestSharedGameData quest)
	{
		// Achievement loca keys are the quest loca key with "_name" and "_desc" appended.
		m_nameLabel.text = DIContainer.GetLocaService().Tr(quest.BalancingData.LocaId + "_name");
		if (m_descriptionLabel != null)
		{
			m_descriptionLabel.text = DIContainer.GetLocaService().Tr(quest.BalancingData.LocaId + "_desc");
		}

		// Progress counts from the task's start amount, as the list sorts it: start 10, target
		// 20, done 15 shows 5/10.
		if (quest.Tasks != null && quest.Tasks.Count > 0)
		{
			TaskSharedGameData task = quest.Tasks[0];
			int done = Mathf.Max(0, task.Data.TriggersDone - task.BalancingData.StartAmount);
			int target = Mathf.Max(0, task.BalancingData.TargetAmount - task.BalancingData.StartAmount);
			done = Mathf.Min(done, target);
			if (m_progressLabel != null)
			{
				m_progressLabel.text = done + "/" + target;
			}
			if (m_progressBar != null)
			{
				m_progressBar.fillAmount = target > 0 ? (float)done / target : 1f;
			}
		}

		if (m_animator == null)
		{
			m_animator = GetComponent<Animator>();
		}
		if (m_animator != null)
		{
			switch (quest.GetAchievementStatusValue())
			{
				case 0:
					m_animator.SetTrigger("SetClaimable");
					break;
				case 1:
					m_animator.SetTrigger("SetInProgress");
					break;
				default:
					m_animator.SetTrigger("SetClaimed");
					break;
			}
		}
	}
}
