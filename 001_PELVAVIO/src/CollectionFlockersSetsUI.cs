/*
 * Lists every flocker set from balancing data in pooled SetListItem views. Each item is passed its
 * set and the distinct NameIds of the flockers in the player's inventory.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

public class CollectionFlockersSetsUI : CollectionBaseUI
{
	[SerializeField]
	private TextMeshProUGUI m_flockerCount = null;
	private List<FlockerSetBalancingData> m_sets = new List<FlockerSetBalancingData>();


	public void SetData()
	{
		IList<FlockerSetBalancingData> balancingDataList = DIContainerBalancing.FlockerSetBalancingDataProvider.GetBalancingDataList();
		if (balancingDataList == null)
		{
			DebugLog.Error(GetType(), "Unable to get the flocker set balancing list");
			return;
		}

		for (var i = 0; i < balancingDataList.Count; i++)
		{
			AddSet(balancingDataList[i]);
		}

		PrepareItemAmount(m_sets.Count);

		PopulateFlockers();
		// Clearing m_sets keeps repeated SetData calls from stacking sets on top of the previous
		// pass.
		m_sets.Clear();
	}

	private void AddSet(FlockerSetBalancingData set)
	{
		m_sets.Add(set);
	}

	private void PopulateFlockers()
	{
		List<string> flockerInventory = GenerateFlockerInventoryList();

		for (int childCounter = 0; childCounter < m_sets.Count; childCounter++)
		{
			m_itemRoot.GetChild(childCounter).gameObject.SetActive(true);
			m_itemRoot.GetChild(childCounter).GetComponent<SetListItem>().SetData(m_sets[childCounter], flockerInventory);
		}
	}

	private List<string> GenerateFlockerInventoryList()
	{
		// Builds the name list once for all items. Duplicates are skipped, so each NameId appears
		// once, in first-seen inventory order.
		List<string> flockerList = new List<string>();

		foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject flocker in DIContainer.Player.Inventory.Data.Flockers)
		{
			if (!flockerList.Contains(flocker.NameId))
			{
				flockerList.Add(flocker.NameId);
			}
		}
		return flockerList;
	}
}
