/*
 * Shows a flocker or other item icon in the UI. SetItem loads the sprite by asset name, falling
 * back to the balancing AssetBaseId when the name is empty, and returns null if none loads. For
 * flocker data it places a gold or XP shiny effect under m_shinyRoot. The amount stays hidden
 * until SetAmount. ResolveCollection only destroys the display.
 */
using System.Collections;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

namespace PELVAVIO.Client.Loot
{
	public class FlockerUIItemDisplay : BaseItemAsset
	{
		[SerializeField]
		private Image m_image;

		[SerializeField]
		private Transform m_shinyRoot;

		[SerializeField]
		private GameObject m_amountRoot;

		[SerializeField]
		private TextMeshProUGUI m_amountLabel;

		private GameObject m_shinyObject;

		private Animator m_animator;

		private IInventoryItemSharedGameData m_item;

		public override BaseItemAsset SetItem(IInventoryItemSharedGameData item)
		{
			m_animator = GetComponent<Animator>();
			m_item = item;

			Object icon = null;
			if (!string.IsNullOrEmpty(item.ItemAssetName))
				icon = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(item.ItemAssetName);
			else
				icon = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(item.ItemBalancing.AssetBaseId);

			if (!icon)
			{
				DebugLog.Error(GetType(), $"Asset {item.ItemAssetName} not found in flocker sprites!");
				return null;
			}

			m_image.sprite = icon as Sprite;

			var flockerItem = item as FlockerSharedGameData;
			if (flockerItem != null && m_shinyRoot != null)
			{
				// Any earlier effect is destroyed first, so calling SetItem again does not stack
				// effects.
				if (m_shinyObject != null)
				{
					Destroy(m_shinyObject);
				}

				// A flocker flagged both gold and XP gets only the gold effect.
				if (flockerItem.Data.IsShinyGold)
				{
					m_shinyObject = Instantiate(DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("Loot_Flocker_ShinyEffect_Coins") as GameObject);
				}
				else if (flockerItem.Data.IsShinyExp)
				{
					m_shinyObject = Instantiate(DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("Loot_Flocker_ShinyEffect_XP") as GameObject);
				}

				if (m_shinyObject != null)
				{
					m_shinyObject.transform.SetParent(m_shinyRoot, false);
				}
			}

			if (m_amountRoot != null)
			{
				m_amountRoot.SetActive(false);
			}
			return this;
		}

		public override IEnumerator ResolveCollection()
		{
			Destroy(gameObject);
			yield return null;
		}

		public override IInventoryItemSharedGameData GetItem()
		{
			return m_item;
		}

		public void SetAmount(int amount)
		{
			if (m_amountRoot == null)
			{
				return;
			}

			// The label is shown only above 1, so SetAmount(1) hides it and SetAmount(3) shows
			// "3". The text is updated either way.
			m_amountRoot.SetActive(amount > 1);
			m_amountLabel.text = amount.ToString();
		}
	}
}
