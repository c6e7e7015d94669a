/*
 * Shows a quest item on the map using BasicMapItemDisplay's fields, with the sprite named by the
 * balancing AssetBaseId. SetItem returns null, leaving the sprite unset, when no MainCamera-tagged
 * object exists.
 */
using Chimera.Library.Components;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class QuestItemMapItemDisplay : BasicMapItemDisplay
{
	[SerializeField]
	private Image m_image;

	public override BaseItemAsset SetItem(IInventoryItemSharedGameData item)
	{
		m_item = item;
		m_animator = GetComponent<Animator>();
		GameObject mainCamObj = GameObject.FindGameObjectWithTag("MainCamera");
		if (mainCamObj == null)
		{
			return null;
		}

		m_sceneCam = mainCamObj.GetComponent<Camera>();
		m_UICam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();

		Sprite icon = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(item.ItemBalancing.AssetBaseId) as Sprite;
		m_image.sprite = icon;

		return this;
	}
}
