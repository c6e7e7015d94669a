/*
 * Lists the player's achievement quests in pooled item views. SetData filters the quest log using
 * chain state carried from each achievement to the next, sorts what remains, fills children of
 * m_itemRoot through AddAchievement and hides the leftovers. RemoveAchievementAndSetData drops one
 * view and rebuilds the list.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using System.Linq;
using PELVAVIO.Shared.vLatest.SharedGameData;

public class CollectionAchievementsUI : CollectionBaseUI 
{
	private int m_achievementCount = 0;
	/// <summary>
	/// Chain state left by the previous achievement in quest-log order, read when the next
	/// achievement is reached.
	/// </summary>
	private bool m_hasPreceedingQuest = false;
	private bool m_preceedingQuestDone = false;
	public void SetData()
	{
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CollectionAchievementsUI>() == null)
		{
			MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
		}

		SetNewStatus(false);

		m_achievementCount = 0;

		List<QuestSharedGameData> achievements = new List<QuestSharedGameData>();
		foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
		{
			if (quest.BalancingData.QuestType != QuestType.Achievement)
			{
				continue;
			}

			// A claimed achievement with a followup is hidden and lets the next one show. An
			// unclaimed one is shown and hides the next, because its chain step is still open.
			if (!m_hasPreceedingQuest)
			{
				if (quest.BalancingData.FollowupId == string.Empty)
				{
					achievements.Add(quest);
					SetChainStep(false, false);
				}
				else
				{
					if (quest.Data.Status == PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Claimed)
					{
						SetChainStep(true, true);
					}
					else
					{
						achievements.Add(quest);
						SetChainStep(true, false);
					}
				}
			}
			else
			{
				if (quest.BalancingData.FollowupId == string.Empty)
				{
					if (m_preceedingQuestDone)
					{
						achievements.Add(quest);
						SetChainStep(false, false);
					}
					else
					{
						SetChainStep(false, false);
					}
				}
				else
				{
					if (m_preceedingQuestDone)
					{
						if (quest.Data.Status == PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType.Claimed)
						{
							SetChainStep(true, true);
						}
						else
						{
							achievements.Add(quest);
							SetChainStep(true, false);
						}
					}
					else
					{
						SetChainStep(true, false);
					}
				}
			}
		}
		// Sorts by GetAchievementStatusValue, then by first-task progress, highest first. For
		// example, StartAmount 10, TargetAmount 30 and TriggersDone 20 give (20-10)/(30-10) = 0.5.
		achievements = achievements.OrderBy(a => a.GetAchievementStatusValue()).ThenByDescending(a => (float) (a.Tasks[0].Data.TriggersDone - a.Tasks[0].BalancingData.StartAmount) / (a.Tasks[0].BalancingData.TargetAmount - a.Tasks[0].BalancingData.StartAmount)).ToList();
		for (int i = 0; i < achievements.Count; i++)
		{
			AddAchievement(achievements[i], i);
		}

		// Hide remaining items
		for (int i = m_achievementCount; i < m_itemRoot.childCount; i++)
		{
			m_itemRoot.GetChild(i).gameObject.SetActive(false);
		}
	}

	private void SetChainStep(bool hasPreceedingQuest, bool preceedingQuestDone)
	{
		m_hasPreceedingQuest = hasPreceedingQuest;
		m_preceedingQuestDone = preceedingQuestDone;
	}

	public void AddAchievement(QuestSharedGameData quest, int index)
	{
		// A new prefab instance is made only when the pool has no child at this index yet.
		if (m_itemRoot.childCount < m_achievementCount + 1)
		{
			CreateNewItem();
		}
		m_itemRoot.GetChild(m_achievementCount).gameObject.SetActive(true);
		m_itemRoot.GetChild(m_achievementCount).GetComponent<AchievementListItem>().SetData(quest);
		m_achievementCount++;
	}

	public void RemoveAchievementAndSetData(int index)
	{
		// Destroy takes effect only at the end of the frame, so detaching first keeps SetData from
		// counting and reusing the dying view.
		var item = m_itemRoot.GetChild(index).gameObject;
		item.transform.parent = null;
		Destroy(item);
		SetData();
	}
}
