/*
 * Wraps an inventory item whose copies are told apart by KeyId rather than shared by NameId. It
 * pairs a balancing entry with a per-player data object holding Level, Value, IsNew and KeyId.
 * Construction either builds a zeroed data object from balancing or adopts an existing one and
 * looks up balancing by its NameId, chaining the Set methods that return this. The static sync
 * method resolves each incoming record's ItemType through the service's balancing provider, then
 * matches items in that inventory list by KeyId. It updates matches with a Value delta or creates
 * a new item when none match.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems
{
	public class NonStackableItemSharedGameData : IInventoryItemSharedGameData
	{
		/// <summary>
		/// Supplies NameId for new records, ItemType for notifications and the flag returned by
		/// IsPublic.
		/// </summary>
		public NonStackableItemBalancingData BalancingData { get; set; }
		public NonStackableItemSharedDataObject Data { get; set; }
		public NonStackableItemSharedGameData SetInstancedData(NonStackableItemSharedDataObject instance)
		{
			Data = instance;
			return this;
		}

		public NonStackableItemSharedGameData SetBalancingData(NonStackableItemBalancingData balancing)
		{
			BalancingData = balancing;
			return this;
		}

		/// <summary>
		/// Sets NameId from BalancingData and zeroes Level and Value. KeyId is not set here, so it
		/// carries whatever the data object starts with.
		/// </summary>
		public NonStackableItemSharedGameData CreateNewInstance()
		{
			SetInstancedData(new NonStackableItemSharedDataObject()
			{
				NameId = BalancingData.NameId,
				Level = 0,
				Value = 0
			});
			return this;
		}

		public NonStackableItemSharedGameData CreateNewInstance(string nameId, IBalancingDataProvider<NonStackableItemBalancingData> balancingDataProvider)
		{
			return SetBalancingData(balancingDataProvider.GetBalancingData(nameId)).CreateNewInstance();
		}

		/// <summary>
		/// Stores the record as given, keeping its KeyId, and fetches balancing by its NameId.
		/// </summary>
		public NonStackableItemSharedGameData CreateFromInstance(NonStackableItemSharedDataObject instance, IBalancingDataProvider<NonStackableItemBalancingData> balancingDataProvider)
		{
			return SetInstancedData(instance).SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
		}

		public NonStackableItemSharedGameData(NonStackableItemBalancingData balancing, NonStackableItemSharedDataObject data)
		{
			BalancingData = balancing;
			Data = data;
		}

		/// <summary>
		/// Result discarded; the call fills BalancingData and a fresh zeroed record on this
		/// instance.
		/// </summary>
		public NonStackableItemSharedGameData(string nameId, IBalancingDataProvider<NonStackableItemBalancingData> balancingDataProvider)
		{
			CreateNewInstance(nameId, balancingDataProvider);
		}

		public NonStackableItemSharedGameData(NonStackableItemSharedDataObject instance, IBalancingDataProvider<NonStackableItemBalancingData> balancingDataProvider)
		{
			CreateFromInstance(instance, balancingDataProvider);
		}

		/// <summary>
		/// Direct pass-through to Data.Value.
		/// </summary>
		public int ItemValue
		{
			get { return Data.Value; }
			set { Data.Value = value; }
		}

		public void ResetValue()
		{
			Data.Value = 0;
		}

		public IInventoryItemBalancingData ItemBalancing{
			get { return BalancingData; }
		}
		public IInventoryItemSharedDataObject ItemData{
			get { return Data; }
		}

		/// <summary>
		/// Empty hooks for subclasses; the sync method passes the int delta.
		/// </summary>
		public virtual void RaiseItemDataChanged(int changedValue)
		{

		}

		public virtual void RaiseItemDataChanged(float delta)
		{

		}

		public virtual float ItemMainStat
		{
			get
			{
				return 0;
			}
		}

        public virtual string Name
        {
            get
            {
                return "";
            }
        }

        public virtual string ItemAssetName
        {
            get
            {
                return "";
            }
        }
		
		public virtual string ItemLocalizedName{
			get{
				return "";
			}
		}
		public virtual string ItemLocalizedDesc{
			get{
				return "";
			}
		}
		
		public virtual string ItemIconAtlasName
        {
			get
			{
				return "";
			}
		}

		public virtual string ItemLocalizedTooltipDesc (InventorySharedGameData inventory)
		{
			return "";
		}


		/// <summary>
		/// Merges a list of incoming records into the inventory, one record at a time.
		/// </summary>
		public static void SynchNonStackableItemSharedDataDeltas(InventorySharedGameData inventory, IInventoryService inventoryService, List<NonStackableItemSharedDataObject> mergedNonStackableItemDataList)
        {
            foreach (var nonStackableItemData in mergedNonStackableItemDataList)
            {
                // Balancing is fetched only to learn ItemType, which selects the inventory list to
                // search. Several items can share a NameId, so the search cannot stop at that.
                var balancingData = inventoryService.NonStackableItemBalancingDataProvider.GetBalancingData(nonStackableItemData.NameId);
                bool hasMatchingItem = false;
                // The loop does not break on a match, so every item in the list with the same
                // KeyId gets the update and raises both notifications.
                foreach (var item in inventory.Items[balancingData.ItemType])
                {
                    var nonStackableItem = item as NonStackableItemSharedGameData;
                    // Entries of other wrapper types in the same list are passed over, and the
                    // search continues.
                    if (nonStackableItem == null || nonStackableItem.Data.KeyId != nonStackableItemData.KeyId) continue;
                    nonStackableItem.Data.Level = nonStackableItemData.Level;
                    // Value is a delta: a stored 1 plus an incoming 1 gives 2, and the events
                    // receive 1.
                    nonStackableItem.Data.Value = nonStackableItem.Data.Value + nonStackableItemData.Value;
                    nonStackableItem.Data.IsNew = nonStackableItemData.IsNew;
                    nonStackableItem.Data.KeyId = nonStackableItemData.KeyId;
                    nonStackableItem.RaiseItemDataChanged(nonStackableItemData.Value);
                    inventory.RaiseInventoryChanged(nonStackableItem.BalancingData.ItemType,nonStackableItem, nonStackableItemData.Value);
                    hasMatchingItem = true;
                }

                // A new item is built from the record only when no entry in the list had its
                // KeyId.
                if (hasMatchingItem) continue;
                var _newItem = inventoryService.ReinitNewInventoryItemGameData(nonStackableItemData) as NonStackableItemSharedGameData;
                inventory.AddNewItemToInventory(_newItem);
                // The notification fires only when the service's result is a
                // NonStackableItemSharedGameData.
                if (_newItem != null)
                    inventory.RaiseInventoryChanged(_newItem.BalancingData.ItemType, _newItem, nonStackableItemData.Value);
            }
        }
        /// <summary>
        /// The player argument is ignored; visibility comes from the balancing entry.
        /// </summary>
        public bool IsPublic(PlayerSharedGameData player)
        {
            return BalancingData.IsPublic;
        }


		public EquipmentSource EquipmentSource { get; set;}
	}
}
