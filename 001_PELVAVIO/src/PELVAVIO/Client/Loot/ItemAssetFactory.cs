/*
 * Finds the prefab that shows an inventory item in a given context and returns a configured copy
 * of it. Initialize must run first to fetch the five asset providers by name. LoadItemAsset
 * returns null for items with no AssetBaseId and routes quest items to fixed ids. It sends every
 * other item to a per-type handler, which builds an asset id and looks it up in the matching
 * provider. A found prefab must carry a BaseItemAsset; that component is instantiated, and
 * SetItem's result is returned, which can itself be null.
 */
using UnityEngine;

using Chimera.AssetManagement;

using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.Loot
{
    public class ItemAssetFactory : MonoBehaviour
    {
	    private GenericAssetProvider m_uiItemAssetProvider;
		private GenericAssetProvider m_combatItemAssetProvider;
		private GenericAssetProvider m_mapItemAssetProvider;
		private GenericAssetProvider m_rewardListItemAssetProvider;
		private GenericAssetProvider m_rewardRendererItemAssetProvider;

	    /// <summary>
	    /// Returns itself so that construction and initialization can be chained.
	    /// </summary>
	    public ItemAssetFactory Initialize()
		{
			m_uiItemAssetProvider = DIContainer.GetAssetProvider("AssetProviderItemsUI");
			m_combatItemAssetProvider = DIContainer.GetAssetProvider("AssetProviderItemsCombat");
			m_mapItemAssetProvider = DIContainer.GetAssetProvider("AssetProviderItemsMap");
			m_rewardListItemAssetProvider = DIContainer.GetAssetProvider("AssetProviderItemsRewardList");
			m_rewardRendererItemAssetProvider = DIContainer.GetAssetProvider("AssetProviderItemsRewardRenderer");
		    
		    return this;
	    }

		public BaseItemAsset LoadItemAsset(IInventoryItemSharedGameData item, ItemVisualizationType type)
		{
			if (string.IsNullOrEmpty(item.ItemBalancing.AssetBaseId))
			{
				return null;
			}

			GameObject asset = null;
			// Quest items ignore their own asset name: UI uses the generic 'Loot' asset, Combat
			// shows nothing, and every other type uses the map's quest icon.
			if (item.ItemBalancing.ItemType == InventoryItemType.Quest)
			{
				if (type == ItemVisualizationType.UI)
				{
					asset = LoadItemAssetFromProvider(type, m_uiItemAssetProvider, "Loot");
				}
				else if (type == ItemVisualizationType.Combat)
				{
					return null;
				}
				else
				{
					asset = LoadItemAssetFromProvider(type, m_mapItemAssetProvider, "Loot_QuestIcon");
				}
			}
			else
			{
				switch (type)
				{
					case ItemVisualizationType.UI:
					{
						asset = HandleUIVisualization (item, type);
						break;
					}
					case ItemVisualizationType.Combat:
					{
						asset = HandleCombatVisualization (item, type);
						break;
					}
					case ItemVisualizationType.Map:
					{
						asset = HandleMapVisualization (item, type);
						break;
					}
					case ItemVisualizationType.RewardList:
					{
						asset = HandleRewardListVisualization (item, type);
						break;
					}
					case ItemVisualizationType.RewardRenderer:
					{
						asset = HandleRendererVisualization(item, type);
						break;			
					}
					default:
					{
						// Any visualization type not listed above throws instead of returning
						// null.
						throw new System.ArgumentOutOfRangeException("type");
					}
				}
			}

			// Unity's bool conversion treats both null and destroyed objects as missing.
			if (!asset)
			{
				DebugLog.Error(GetType(), "Item with name: " + item.ItemLocalizedName + " not found in any asset provider!");
				return null;
			}

			BaseItemAsset uiItemAsset = asset.GetComponent<BaseItemAsset>();
			if (uiItemAsset)
			{
				// Instantiating the component clones its whole GameObject, so the provider's
				// prefab stays untouched and the caller gets a new scene object.
				uiItemAsset = Instantiate(uiItemAsset);
				return uiItemAsset.SetItem (item);
			}
			else
			{
				DebugLog.Error(GetType(), "Item with name: " + item.ItemAssetName + " is not a proper item asset!");
				return null;
			}
		}

		#region Rendering Visualizations

		private GameObject HandleRendererVisualization(IInventoryItemSharedGameData item, ItemVisualizationType type)
		{
			string assetToLoad = HandleAssetIdForRewardRendererVisualization(item);
			GameObject rendererPaperPrefab = LoadItemAssetFromProvider(type, m_rewardRendererItemAssetProvider, assetToLoad);
			return rendererPaperPrefab;
		}

		private string HandleAssetIdForRewardRendererVisualization(IInventoryItemSharedGameData item)
		{
			// For example, an asset name 'Coin' gives 'RewardRenderer_Coin'.
			return "RewardRenderer_" + item.ItemAssetName;
		}

		private GameObject HandleRewardListVisualization(IInventoryItemSharedGameData item, ItemVisualizationType type)
		{
			string assetToLoad = HandleAssetIdForRewardListVisualization(item);
			GameObject uiPrefab = LoadItemAssetFromProvider(type, m_rewardListItemAssetProvider, assetToLoad);
			return uiPrefab;
		}

		private string HandleAssetIdForRewardListVisualization(IInventoryItemSharedGameData item)
		{
			// Only items of type None use their own asset name; flockers and containers share
			// generic entries, and an egg is recognised by a case-sensitive 'egg' in its NameId.
			if (item.ItemBalancing.ItemType == InventoryItemType.None)
			{
				return "RewardList_" + item.ItemAssetName;
			}
			else if (item.ItemBalancing.ItemType == InventoryItemType.Flocker)
			{
				return "RewardList_Flocker";
			}
			else if (item.ItemBalancing.ItemType == InventoryItemType.Container)
			{
				if(item.ItemBalancing.NameId.Contains("egg"))
				{
					return "RewardList_Egg";
				}
				else
				{
					return "RewardList_Chest";
				}
			}
			else
			{
				DebugLog.Warn(GetType(), "Item with name: " + item.ItemAssetName + " has no reward list item representation");
				// Unlike the map handler, the reward list handler passes this empty id straight on
				// to the provider lookup.
				return string.Empty;
			}
		}

		private GameObject HandleMapVisualization(IInventoryItemSharedGameData item, ItemVisualizationType type)
		{
			string assetToLoad = HandleAssetIdForMapVisualization(item);
			// An item with no asset name yields no map asset, and LoadItemAsset then logs it as
			// not found.
			if (string.IsNullOrEmpty(assetToLoad))
			{
				return null;
			}
			GameObject mapPrefab = LoadItemAssetFromProvider(type, m_mapItemAssetProvider, assetToLoad);
			return mapPrefab;
		}

		private string HandleAssetIdForMapVisualization(IInventoryItemSharedGameData item)
		{
			if (string.IsNullOrEmpty(item.ItemAssetName))
			{
				return string.Empty;
			}
			return "Loot_" + item.ItemAssetName;
		    
		}

		private GameObject HandleCombatVisualization(IInventoryItemSharedGameData item, ItemVisualizationType type)
		{
			string assetToLoad = HandleAssetIdForCombatVisualization(item);
			GameObject combatPrefab = LoadItemAssetFromProvider(type, m_combatItemAssetProvider, assetToLoad);
			return combatPrefab;
		}

		private string HandleAssetIdForCombatVisualization(IInventoryItemSharedGameData item)
		{
		    return item.ItemAssetName;
		}

		private GameObject HandleUIVisualization(IInventoryItemSharedGameData item, ItemVisualizationType type)
		{
			string assetToLoad = HandleAssetIdForUIVisualization(item);
		    GameObject uiPrefab = LoadItemAssetFromProvider(type, m_uiItemAssetProvider, assetToLoad);
		    return uiPrefab;
		}

		private string HandleAssetIdForUIVisualization(IInventoryItemSharedGameData item)
		{
			// Flockers get their own UI prefab; every other type shares 'Loot'.
			switch (item.ItemBalancing.ItemType)
			{
				case InventoryItemType.Flocker:
				{
					return "Loot_Flocker";
				}
				default:
				{
					return "Loot";
				}
			}
		}

		private GameObject LoadItemAssetFromProvider(ItemVisualizationType type, GenericAssetProvider assetProviderToLoadFrom, string assetId)
		{
			// A missing id is logged with its visualization type and null is returned; the cast
			// also yields null when the stored asset is not a GameObject.
			if (assetProviderToLoadFrom.ContainsAsset(assetId))
			{
				return assetProviderToLoadFrom.GetObject(assetId) as GameObject;
			}

			DebugLog.Error(GetType(), "Item with name: " + assetId + " not found in asset provider for type: " + type);
			return null;
		}
		#endregion
    }
}
