/*
 * Wraps one basic inventory item as two parts: a balancing entry, looked up by NameId, and a
 * per-player data object that holds Level, Value and IsNew. It exposes both through
 * IInventoryItemSharedGameData. Construction either builds a fresh data object from the balancing
 * entry with Level and Value at zero, or adopts an existing data object and fetches its balancing
 * by that object's NameId. Both paths chain the Set methods, which return this. The static sync
 * method merges incoming item records into an inventory, treating each record's Value as a delta,
 * and raises change notifications. Display members are virtual stubs returning empty strings or
 * zero.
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
	public class BasicItemSharedGameData : IInventoryItemSharedGameData
	{
		/// <summary>
		/// Static definition for the item. CreateNewInstance reads its NameId, so it must be set
		/// before that call. IsPublic and the sync method read IsPublic and ItemType from it.
		/// </summary>
		public BasicItemBalancingData BalancingData { get; set; }
		public BasicItemSharedDataObject Data { get; set; }
		/// <summary>
		/// Stores the given reference as the live record and returns this so the call can be
		/// chained with SetBalancingData.
		/// </summary>
		public BasicItemSharedGameData SetInstancedData(BasicItemSharedDataObject instance)
		{
			Data = instance;
			return this;
		}

		public BasicItemSharedGameData SetBalancingData(BasicItemBalancingData balancing)
		{
			BalancingData = balancing;
			return this;
		}

		/// <summary>
		/// Builds a fresh record for the current balancing entry: NameId is copied from
		/// BalancingData, and Level and Value start at zero. BalancingData must already be set,
		/// which the two-argument overload ensures.
		/// </summary>
		public BasicItemSharedGameData CreateNewInstance()
		{
			SetInstancedData(new BasicItemSharedDataObject()
			{
				NameId = BalancingData.NameId,
				Level = 0,
				Value = 0
			});
			return this;
		}

		public BasicItemSharedGameData CreateNewInstance(string nameId, IBalancingDataProvider<BasicItemBalancingData> balancingDataProvider)
		{
			return SetBalancingData(balancingDataProvider.GetBalancingData(nameId)).CreateNewInstance();
		}

		/// <summary>
		/// The balancing lookup uses instance.NameId. The instance is stored as given, so later
		/// writes to Value land in that same object.
		/// </summary>
		public BasicItemSharedGameData CreateFromInstance(BasicItemSharedDataObject instance, IBalancingDataProvider<BasicItemBalancingData> balancingDataProvider)
		{
			return SetInstancedData(instance).SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
		}

		public BasicItemSharedGameData(BasicItemBalancingData balancing, BasicItemSharedDataObject data)
		{
			BalancingData = balancing;
			Data = data;
		}

		/// <summary>
		/// The returned reference is discarded. The call mutates this object, leaving it with a new
		/// zeroed record for nameId.
		/// </summary>
		public BasicItemSharedGameData(string nameId, IBalancingDataProvider<BasicItemBalancingData> balancingDataProvider)
		{
			CreateNewInstance(nameId, balancingDataProvider);
		}

		public BasicItemSharedGameData(BasicItemSharedDataObject instance, IBalancingDataProvider<BasicItemBalancingData> balancingDataProvider)
		{
			CreateFromInstance(instance, balancingDataProvider);
		}

		/// <summary>
		/// Reads and writes Data.Value directly, so Data must be set.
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
		/// Empty hooks that subclasses can override. The sync method passes an int delta, which
		/// selects this overload.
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
		/// Handles each incoming record in one of three ways. If the service finds an item under
		/// the record's NameId and it is a BasicItemSharedGameData, Level and IsNew are overwritten
		/// and Value is added: a stored 5 plus an incoming 3 gives 8, and both notifications
		/// receive 3. A found item of another type is skipped. If nothing is found, the service
		/// builds a new item; it is added and announced only if it is a BasicItemSharedGameData.
		/// </summary>
		public static void SynchBasicItemSharedDataDeltas(InventorySharedGameData inventory, IInventoryService inventoryService, List<BasicItemSharedDataObject> mergedBasicItemDataList)
        {
            foreach (var basicItemData in mergedBasicItemDataList)
            {
                IInventoryItemSharedGameData _logicData = null;
                if (inventoryService.TryGetItemGameData(inventory, basicItemData.NameId, out _logicData))
                {
                    var item = _logicData as BasicItemSharedGameData;
                    if (item == null) continue;
                    item.Data.Level = basicItemData.Level;
                    item.Data.Value = item.Data.Value + basicItemData.Value;
                    item.Data.IsNew = basicItemData.IsNew;
                    item.RaiseItemDataChanged(basicItemData.Value);
                    inventory.RaiseInventoryChanged(item.BalancingData.ItemType, item, basicItemData.Value);
                }
                else
                {
                    var newItem = inventoryService.ReinitNewInventoryItemGameData(basicItemData) as BasicItemSharedGameData;
                    if (newItem != null)
                    {
                        inventory.AddNewItemToInventory(newItem);
                        inventory.RaiseInventoryChanged(newItem.BalancingData.ItemType, newItem, basicItemData.Value);
                    }
                }
            }
        }
        /// <summary>
        /// The player argument is not consulted; the answer comes from the balancing entry alone.
        /// </summary>
        public bool IsPublic(PlayerSharedGameData player)
        {
            return BalancingData.IsPublic;
        }


		public EquipmentSource EquipmentSource { get; set;}
	}
}
