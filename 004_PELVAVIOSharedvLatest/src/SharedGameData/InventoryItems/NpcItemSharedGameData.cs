/*
 * Pairs a stored NPC item data object with its balancing entry, looked up by NameId, so inventory
 * code can handle it through IInventoryItemSharedGameData. The constructors go through fluent
 * setters. A new item gets its balancing entry from the provider first and then a fresh data
 * object. An incoming instance is stored first, and its balancing entry is then fetched using that
 * instance's NameId. The static delta sync merges a list of incoming data objects into the
 * inventory and raises inventory change events.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;

namespace PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems
{
    public class NpcItemSharedGameData : IInventoryItemSharedGameData
    {
        /// <summary>
        /// Both setters return this, so CreateNewInstance and CreateFromInstance can chain them.
        /// </summary>
        public NpcItemSharedGameData SetInstancedData(BasicItemSharedDataObject instance)
        {
            Data = instance;
            return this;
        }

        public NpcItemSharedGameData SetBalancingData(NpcItemBalancingData balancing)
        {
            BalancingData = balancing;
            return this;
        }

        /// <summary>
        /// BalancingData must already be set, because the new object's NameId is copied from it;
        /// Level and Value start at 0.
        /// </summary>
        public NpcItemSharedGameData CreateNewInstance()
        {
            var item = new BasicItemSharedDataObject
            {
                NameId = BalancingData.NameId,
                Level = 0,
                Value = 0
            };
            return SetInstancedData(item);
        }

        /// <summary>
        /// Balancing is set before the parameterless overload runs, since that overload reads
        /// BalancingData.NameId.
        /// </summary>
        public NpcItemSharedGameData CreateNewInstance(string nameId, IBalancingDataProvider<NpcItemBalancingData> balancingDataProvider)
        {
            return SetBalancingData(balancingDataProvider.GetBalancingData(nameId)).CreateNewInstance();
        }

        /// <summary>
        /// Data is stored first, and the balancing entry is then chosen by the instance's own
        /// NameId.
        /// </summary>
        public NpcItemSharedGameData CreateFromInstance(BasicItemSharedDataObject instance, IBalancingDataProvider<NpcItemBalancingData> balancingDataProvider)
        {
            return SetInstancedData(instance).SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
        }

        public NpcItemBalancingData BalancingData { get; set; }
        public BasicItemSharedDataObject Data { get; set; }
        public EquipmentSource EquipmentSource { get; set; }

        /// <summary>
        /// Ctor used for deserialization
        /// </summary>
        public NpcItemSharedGameData(NpcItemBalancingData balancing, BasicItemSharedDataObject data)
        {
            BalancingData = balancing;
            Data = data;
        }

        /// <summary>
        /// Ctor used for adding a new inventory item to the player
        /// </summary>
        public NpcItemSharedGameData(string nameId, IBalancingDataProvider<NpcItemBalancingData> balancingDataProvider)
        {
            // The returned reference is discarded; the call fills this object's BalancingData and
            // Data as a side effect.
            CreateNewInstance(nameId, balancingDataProvider);
        }

        /// <summary>
        /// Ctor for deserializing from remote party
        /// </summary>
        public NpcItemSharedGameData(BasicItemSharedDataObject instance, IBalancingDataProvider<NpcItemBalancingData> balancingDataProvider)
        {
            // As above, the fluent result is ignored and only the property assignments matter.
            CreateFromInstance(instance, balancingDataProvider);
        }

        public int ItemValue
        {
            get { return Data.Value; }
            set { Data.Value = value; }
        }

        public void ResetValue()
        {
            // Clears only the amount; Level and IsNew keep their values.
            Data.Value = 0;
        }

        public IInventoryItemBalancingData ItemBalancing
        {
            get { return BalancingData; }
        }

        public IInventoryItemSharedDataObject ItemData
        {
            get { return Data; }
        }

        /// <summary>
        /// Both overloads are empty here, so the call made by the delta sync does nothing unless
        /// overridden.
        /// </summary>
        public virtual void RaiseItemDataChanged(int changedValue)
        {
            
        }

        public virtual void RaiseItemDataChanged(float delta)
        {
            
        }

        /// <summary>
        /// This and the display members below return fixed defaults in this class.
        /// </summary>
        public virtual float ItemMainStat
        {
            get { return 0.0f; }
        }

        public virtual string Name
        {
            get { return ""; }
        }

        public virtual string ItemAssetName
        {
            get { return ""; }
        }

        public virtual string ItemLocalizedName
        {
            get { return ""; }
        }

        public virtual string ItemLocalizedDesc
        {
            get { return ""; }
        }

        public virtual string ItemIconAtlasName
        {
            get { return ""; }
        }

        public virtual string ItemLocalizedTooltipDesc(InventorySharedGameData inventory)
        {
            return "";
        }

        /// <summary>
        /// Matches each incoming object to an inventory item by NameId. Value is treated as a delta
        /// and added to the stored amount, while Level and IsNew are overwritten. For example, a
        /// stored Value of 5 and an incoming Value of 3 give 8, and both notifications receive 3.
        /// </summary>
        public static void SynchBasicItemSharedDataDeltas(InventorySharedGameData inventory, IInventoryService inventoryService, List<BasicItemSharedDataObject> mergedBasicItemDataList)
        {
            //update each item
            foreach (var item in mergedBasicItemDataList)
            {
                IInventoryItemSharedGameData itemGameData = null;
                if (inventoryService.TryGetItemGameData(inventory, item.NameId, out itemGameData)) //"same item found so just update it"
                {
                    var basicItem = itemGameData as NpcItemSharedGameData;

                    // If an item found under this NameId is not an NPC item, it is skipped: no
                    // field changes and no event.
                    if (basicItem == null)
                    {
                        continue;
                    }

                    basicItem.Data.Level = item.Level;
                    basicItem.Data.Value = basicItem.Data.Value + item.Value;
                    basicItem.Data.IsNew = item.IsNew;
                            
                    //Raising item changed event

                    basicItem.RaiseItemDataChanged(item.Value);

                    // The event is keyed by the balancing ItemType and carries the incoming delta,
                    // not the new total.
                    inventory.RaiseInventoryChanged(basicItem.BalancingData.ItemType, basicItem, item.Value);
                }
                else //"new item found so add it"
                {
                    // If the service's result is not an NPC item, nothing is added and no event
                    // fires.
                    var newItemGameData = inventoryService.ReinitNewInventoryItemGameData(item) as NpcItemSharedGameData;

                    if (newItemGameData != null)
                    {
                        // The item is added before the event is raised, so the inventory already
                        // holds it when listeners are notified.
                        inventory.AddNewItemToInventory(newItemGameData);

                        //Raising item changed event

                        inventory.RaiseInventoryChanged(newItemGameData.BalancingData.ItemType, newItemGameData, item.Value);
                    }
                           
                }
            }
        }

        public bool IsPublic(PlayerSharedGameData player)
        {
            // The player argument is unused; visibility comes only from the balancing flag.
            return BalancingData.IsPublic;
        }
    }
}
