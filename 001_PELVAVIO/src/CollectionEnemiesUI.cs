/*
 * Shows pig collection entries for one pig category per call. SetData filters the pig balancing
 * list by size type or by the Boss tag, keeps one entry per collection id, and updates the
 * collected counter. It then fills pooled EnemyListItem views in SortPriority order.
 * RefreshNewState lights the tab and sub-tab markers from unclaimed collection rewards. SwitchData
 * waits for the tab animation before reloading.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using UnityEngine.UI;

public class CollectionEnemiesUI : CollectionBaseUI
{
	[SerializeField]
	private TextMeshProUGUI m_pigCount = null;
	[SerializeField]
	private AnimatedToggle m_firstTab = null;

	private List<PigBalancingData> m_pigs = new List<PigBalancingData>();
	[SerializeField]
	private List<GameObject> m_subTabNewSigns = new List<GameObject>();
	private Coroutine m_switchDataCoroutine = null;
	public override void StartAddUiStateTransition(Chimera.UI.MenuAnimationTransition _eMenuTransition)
	{
		base.StartAddUiStateTransition(_eMenuTransition);
		// Every opening starts on the SmallPig category.
		SetData("SmallPig");
	}

	public void SetData(string pigtype)
	{
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CollectionEnemiesUI>() == null)
		{
			MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
		}

		SetNewStatus(false);

		#region Add Pigtypes based on selected Pigtype
		IList<PigBalancingData> balancingDataList = DIContainerBalancing.PigBalancingDataProvider.GetBalancingDataList();
		if (balancingDataList == null)
		{
			DebugLog.Error(GetType(), "Unable to get the pig balancing list");
			return;
		}

		Dictionary<int, PigBalancingData> collectionDictionary = new Dictionary<int, PigBalancingData>();
		foreach (PigBalancingData data in balancingDataList)
		{
			// "BossPig" selects entries tagged Boss of any size. Any other value selects entries
			// whose SizeType name equals it and that are not tagged Boss.
			if (pigtype == "BossPig")
			{
				if (!data.Tags.Contains("Boss"))
				{
					continue;
				}
			}
			else
			{
				if (pigtype != data.SizeType.ToString() || data.Tags.Contains("Boss"))
				{
					continue;
				}
			}

			if (data.SizeType.ToString() != pigtype && !(pigtype.Equals("BossPig") && data.Tags.Contains("Boss")))
			{
				continue;
			}

			if (data.SpawnType == PigTypeEnum.Hidden)
			{
				continue;
			}
			
			if (data.CollectionId <= 0)
			{
				continue;
			}

			// Several entries may share a CollectionId, and the one with the lowest SortPriority
			// wins. For example, priorities 5 then 2 leave only the priority-2 entry in m_pigs.
			if (!collectionDictionary.ContainsKey(data.CollectionId))
			{
				m_pigs.Add(data);
				collectionDictionary.Add(data.CollectionId, data);
			}
			else if (collectionDictionary[data.CollectionId].SortPriority > data.SortPriority)
			{
				m_pigs.Remove(collectionDictionary[data.CollectionId]);
				m_pigs.Add(data);
				collectionDictionary[data.CollectionId] = data;
			}
		}
		collectionDictionary.Clear();
		#endregion

		#region Update Pig count display
		// The total counts every entry with a positive CollectionId in the whole balancing list,
		// not only the filtered category.
		var pigCount = 0;
		foreach (PigBalancingData data in balancingDataList)
		{
			if (data.CollectionId > 0)
			{
				pigCount++;
			}
		}
		m_pigCount.text = DIContainer.Player.Inventory.Data.CollectedPigs.Count + "/" + pigCount.ToString();
		#endregion

		PrepareItemAmount(m_pigs.Count);

		// sort the list by sortPriority
		m_pigs = m_pigs.OrderBy(a => a.SortPriority).ToList();

		PopulatePigs();
		// m_pigs is cleared so the next SetData call starts from an empty list.
		m_pigs.Clear();
		RefreshNewState();
	}

	public void Reset()
	{
		m_firstTab.isOn = true;
	}

	private void PopulatePigs()
	{
		for (var i = 0; i < m_pigs.Count; i++)
		{
			m_itemRoot.GetChild(i).gameObject.SetActive(true);
			m_itemRoot.GetChild(i).GetComponent<EnemyListItem>().SetData(m_pigs[i]);
		}
	}

	public void RefreshNewState()
	{
		if (DIContainer.Player.Inventory.Data.UnclaimedPigCollectionRewards.Count != 0)
		{
			SetNewStatus(true);
		}
		else
		{
			SetNewStatus(false);
		}

		// Refresh subtab new signs
		foreach (GameObject newSign in m_subTabNewSigns)
		{
			newSign.SetActive(false);
		}

		foreach (int collectionId in DIContainer.Player.Inventory.Data.UnclaimedPigCollectionRewards)
		{
			PigBalancingData pigData = GetPigBalancingWithCollectionID(collectionId);
			if (pigData.Tags.Contains("Boss"))
			{
				m_subTabNewSigns[m_subTabNewSigns.Count - 1].SetActive(true);
				continue;
			}
			// Non-boss signs are indexed by SizeType minus 100, so a size value of 101 lights sign
			// 1. Boss entries light the last sign in the list.
			m_subTabNewSigns[(int)pigData.SizeType - 100].SetActive(true);
		}
	}

	private PigBalancingData GetPigBalancingWithCollectionID(int collectionID)
	{
		List<PigBalancingData> pigDataList = DIContainerBalancing.PigBalancingDataProvider.GetBalancingDataList();
		foreach (PigBalancingData pig in pigDataList)
		{
			if (pig.CollectionId == collectionID)
			{
				return pig;
			}
		}

		return null;
	}

	public void SwitchData(string color)
	{
		// Stopping the pending switch means only the latest tab request reloads the list.
		if (m_switchDataCoroutine != null)
		{
			StopCoroutine(m_switchDataCoroutine);
		}

		m_switchDataCoroutine = StartCoroutine(SwitchDataCoroutine(color));
	}

	private IEnumerator SwitchDataCoroutine(string color)
	{
		anim.SetTrigger("Enemies");
		int layerIndex = anim.GetLayerIndex("Base Layer");
		// Waits until the animator's Base Layer is in the ToEnemies state before swapping the
		// contents.
		yield return new WaitWhile(() => !anim.GetCurrentAnimatorStateInfo(layerIndex).IsName("ToEnemies"));

		SetData(color);
		m_switchDataCoroutine = null;
	}
}
