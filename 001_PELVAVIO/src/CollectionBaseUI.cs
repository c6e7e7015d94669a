/*
 * Base for collection screens that keep a pool of list item views under m_itemRoot, built from
 * m_itemListPrefab, plus a "new" marker on the tab.
 */
using Chimera.UI;
using UnityEngine;

public class CollectionBaseUI : BaseUIScene
{
	[SerializeField]
	protected Transform m_itemRoot = null;
	[SerializeField]
	protected GameObject m_itemListPrefab = null;
	[SerializeField]
	protected GameObject m_newTabObject = null;

	protected void PrepareItemAmount(int count)
	{
		// Leaves the first count children active and creates more when too few exist. For example,
		// 5 children and count 3 give delta -2, so children 0-2 stay active and 3-4 are hidden.
		var itemDelta = count - m_itemRoot.childCount;
		if (itemDelta >= 0)
		{
			foreach (Transform child in m_itemRoot)
			{
				child.gameObject.SetActive(true);
			}

			for (var i = 0; i < itemDelta; i++)
			{
				CreateNewItem();
			}
		}
		else if (itemDelta < 0)
		{
			foreach (Transform child in m_itemRoot)
			{
				child.gameObject.SetActive(false);
			}

			int index = 0;
			foreach (Transform child in m_itemRoot) 
			{
				child.gameObject.SetActive(index < count);
				index++;
			}
		}
	}

	protected void CreateNewItem()
	{
		GameObject created = Instantiate(m_itemListPrefab);
		created.transform.SetParent(m_itemRoot);
		created.transform.localScale = new Vector3(1, 1, 1);
		created.transform.localRotation = Quaternion.identity;
		// Keeps the local x and y but zeroes z, so the new item sits flat in the UI plane.
		Vector3 vector = created.transform.localPosition;
		vector.z = 0;
		created.GetComponent<RectTransform>().anchoredPosition3D = vector;
	}

	public void SetNewStatus(bool state)
	{
		m_newTabObject.SetActive(state);
	}
}
