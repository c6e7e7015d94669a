/*
 * Wraps one flocker part item as a balancing entry plus a per-player data object holding Level,
 * Value and IsNew, exposed through IInventoryItemSharedGameData. A new item gets a data object
 * built from its balancing entry with zero Level and Value. An existing data object is adopted and
 * its balancing fetched by its NameId; the Set methods return this so these steps chain. The
 * static sync method merges a list of incoming part records into an inventory by NameId and raises
 * change notifications. Display members are virtual stubs.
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
	public class FlockerPartItemSharedGameData : IInventoryItemSharedGameData
	{
		/// <summary>
		/// Static definition. CreateNewInstance needs it set first, and the sync method reads
		/// ItemType from it for notifications.
		/// </summary>
		public FlockerPartItemBalancingData BalancingData { get; set; }
		public FlockerPartItemSharedDataObject Data { get; set; }
		/// <summary>
		/// Stores the reference itself as the live record and returns this for chaining.
		/// </summary>
		public FlockerPartItemSharedGameData SetInstancedData(FlockerPartItemSharedDataObject instance)
		{
			Data = instance;
			return this;
		}

		public FlockerPartItemSharedGameData SetBalancingData(FlockerPartItemBalancingData balancing)
		{
			BalancingData = balancing;
			return this;
		}

		/// <summary>
		/// NameId comes from BalancingData, and Level and Value start at zero. Calling this before
		/// BalancingData is set fails on the NameId read.
		/// </summary>
		public FlockerPartItemSharedGameData CreateNewInstance()
		{
			SetInstancedData(new FlockerPartItemSharedDataObject()
			{
				NameId = BalancingData.NameId,
				Level = 0,
				Value = 0
			});
			return this;
		}

		/// <summary>
		/// Looks up the balancing entry first, then builds the zeroed record from it. This order is
		/// what CreateNewInstance() requires.
		/// </summary>
		public FlockerPartItemSharedGameData CreateNewInstance(string nameId, IBalancingDataProvider<FlockerPartItemBalancingData> balancingDataProvider)
		{
			return SetBalancingData(balancingDataProvider.GetBalancingData(nameId)).CreateNewInstance();
		}

		/// <summary>
		/// The balancing lookup is keyed by the adopted record's NameId, so that field must be
		/// filled.
		/// </summary>
		public FlockerPartItemSharedGameData CreateFromInstance(FlockerPartItemSharedDataObject instance, IBalancingDataProvider<FlockerPartItemBalancingData> balancingDataProvider)
		{
			return SetInstancedData(instance).SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
		}

		public FlockerPartItemSharedGameData(FlockerPartItemBalancingData balancing, FlockerPartItemSharedDataObject data)
		{
			BalancingData = balancing;
			Data = data;
		}

		/// <summary>
		/// Result discarded; the call fills this instance's BalancingData and a new Data record.
		/// </summary>
		public FlockerPartItemSharedGameData(string nameId, IBalancingDataProvider<FlockerPartItemBalancingData> balancingDataProvider)
		{
			CreateNewInstance(nameId, balancingDataProvider);
		}

		public FlockerPartItemSharedGameData(FlockerPartItemSharedDataObject instance, IBalancingDataProvider<FlockerPartItemBalancingData> balancingDataProvider)
		{
			CreateFromInstance(instance, balancingDataProvider);
		}

		/// <summary>
		/// Passes straight through to Data.Value.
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
		/// Empty hooks for subclasses. The sync method calls the int overload with the incoming
		/// delta.
		/// </summary>
		public virtual void RaiseItemDataChanged(int changedValue)
		{

		}

		public virtual void RaiseItemDataChanged(float delta)
		{

		}

		/// <summary>
		/// Default is zero until a subclass supplies a stat.
		/// </summary>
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
		/// For each incoming record, an item the service finds under its NameId is updated only if
		/// it is a FlockerPartItemSharedGameData; one of another type is skipped. Level and IsNew
		/// are overwritten and Value is added as a delta: a stored 2 and an incoming 4 give 6, and
		/// 4 goes to both the item hook and the inventory event. A record with no match becomes a
		/// new item built by the service and is added to the inventory.
		/// </summary>
		public static void SynchFlockerPartItemsSharedDataDeltas(InventorySharedGameData inventory, IInventoryService inventoryService, List<FlockerPartItemSharedDataObject> FlockerParts)
        {
            foreach (var FlockerPartItemData in FlockerParts)
            {
                IInventoryItemSharedGameData _logicData = null;
                if (inventoryService.TryGetItemGameData(inventory, FlockerPartItemData.NameId, out _logicData))
                {
                    var item = _logicData as FlockerPartItemSharedGameData;
                    if (item == null) continue;
                    item.Data.Level = FlockerPartItemData.Level;
                    item.Data.Value = item.Data.Value + FlockerPartItemData.Value;
                    item.Data.IsNew = FlockerPartItemData.IsNew;
                    item.RaiseItemDataChanged(FlockerPartItemData.Value);
                    inventory.RaiseInventoryChanged(item.BalancingData.ItemType, item, FlockerPartItemData.Value);
                }
                else
                {
                    var newItem = inventoryService.ReinitNewInventoryItemGameData(FlockerPartItemData) as FlockerPartItemSharedGameData;
                    inventory.AddNewItemToInventory(newItem);
                    if (newItem != null)
                    {
                        inventory.RaiseInventoryChanged(newItem.BalancingData.ItemType, newItem, FlockerPartItemData.Value);
                    }
                }
            }
		}
        /// <summary>
        /// Returns false whatever the player or balancing entry.
        /// </summary>
        public bool IsPublic(PlayerSharedGameData player)
        {
            return false;
        }


		public EquipmentSource EquipmentSource { get; set;}
	}
}
