/*
 * Holds a quest item's data object together with its balancing entry, found by NameId, and exposes
 * both through IInventoryItemSharedGameData. Construction uses chained setters. A new item takes
 * its balancing entry from the provider and then gets a fresh data object at Level 0 and Value 0.
 * A received instance is stored first, and its balancing entry is looked up with the instance's
 * NameId. The static sync merges received quest item objects into the inventory by NameId and
 * raises inventory change notifications.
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
    public class QuestItemSharedGameData : IInventoryItemSharedGameData
    {
        /// <summary>
        /// Returns this so the creation methods can chain setter calls.
        /// </summary>
        public QuestItemSharedGameData SetInstancedData(QuestItemSharedDataObject instance)
        {
            Data = instance;
            return this;
        }

        public QuestItemSharedGameData SetBalancingData(QuestItemBalancingData balancing)
        {
            BalancingData = balancing;
            return this;
        }

        /// <summary>
        /// Reads BalancingData.NameId, so SetBalancingData has to run before it; the new object
        /// starts with Level 0 and Value 0.
        /// </summary>
        public QuestItemSharedGameData CreateNewInstance()
        {
            var item = new QuestItemSharedDataObject
            {
                NameId = BalancingData.NameId,
                Level = 0,
                Value = 0
            };
            return SetInstancedData(item);
        }

        public QuestItemSharedGameData CreateNewInstance(string nameId, IBalancingDataProvider<QuestItemBalancingData> balancingDataProvider)
        {
            // The lookup result is assigned before the parameterless overload builds the data
            // object from it.
            return SetBalancingData(balancingDataProvider.GetBalancingData(nameId)).CreateNewInstance();
        }

        public QuestItemSharedGameData CreateFromInstance(QuestItemSharedDataObject instance, IBalancingDataProvider<QuestItemBalancingData> balancingDataProvider)
        {
            // The balancing key comes from the instance itself, after Data has been assigned.
            return SetInstancedData(instance).SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
        }

        public QuestItemBalancingData BalancingData { get; set; }
        public QuestItemSharedDataObject Data { get; set; }
        public EquipmentSource EquipmentSource { get; set; }

        /// <summary>
        /// Ctor used for deserialization
        /// </summary>
        public QuestItemSharedGameData(QuestItemBalancingData balancing, QuestItemSharedDataObject data)
        {
            BalancingData = balancing;
            Data = data;
        }

        /// <summary>
        /// Ctor used for adding a new item to the player
        /// </summary>
        public QuestItemSharedGameData(string nameId, IBalancingDataProvider<QuestItemBalancingData> balancingDataProvider)
        {
            // Only the side effect of filling BalancingData and Data matters; the returned
            // reference is dropped.
            CreateNewInstance(nameId, balancingDataProvider);
        }

        /// <summary>
        /// Ctor for deserializing from remote party
        /// </summary>
        public QuestItemSharedGameData(QuestItemSharedDataObject instance, IBalancingDataProvider<QuestItemBalancingData> balancingDataProvider)
        {
            // Fills Data and BalancingData from the received instance; the returned reference is
            // unused.
            CreateFromInstance(instance, balancingDataProvider);
        }

        public int ItemValue
        {
            get { return Data.Value; }
            set { Data.Value = value; }
        }

        public void ResetValue()
        {
            // Resets the amount only; Level and IsNew are left alone.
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
        /// Empty in this class, so the sync's call has no effect unless a derived class overrides
        /// it.
        /// </summary>
        public virtual void RaiseItemDataChanged(int changedValue)
        {
            
        }

        public virtual void RaiseItemDataChanged(float delta)
        {
            
        }

        /// <summary>
        /// The display members from here on return constant defaults in this class.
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
        /// For each received object, the inventory item with the same NameId is updated or a new
        /// one is added. Level and IsNew replace the stored values, while Value is added. For
        /// example, a stored 2 plus an incoming 4 becomes 6, and the notifications pass 4.
        /// </summary>
        public static void SynchQuestItemsSharedDataDeltas(InventorySharedGameData inventory, IInventoryService inventoryService, List<QuestItemSharedDataObject> questItemSharedDataObjects)
        {
            //update each item
            foreach (var item in questItemSharedDataObjects)
            {
                IInventoryItemSharedGameData itemGameData = null;
                if (inventoryService.TryGetItemGameData(inventory, item.NameId, out itemGameData)) //"same item found so just update it"
                {
                    var questItem = itemGameData as QuestItemSharedGameData;

                    // An existing item of another type under this NameId is skipped without
                    // changes or events.
                    if (questItem == null)
                    {
                        continue;
                    }

                    questItem.Data.Level = item.Level;
                    questItem.Data.Value = questItem.Data.Value + item.Value;
                    questItem.Data.IsNew = item.IsNew;
                            
                    //Raising item changed event

                    questItem.RaiseItemDataChanged(item.Value);

                    // The notification carries the delta from the received object rather than the
                    // resulting total.
                    inventory.RaiseInventoryChanged(questItem.BalancingData.ItemType, questItem, item.Value);
                }
                else //"new item found so add it"
                {
                    // The cast yields null when the service returns something other than a quest
                    // item.
                    var newItemGameData = inventoryService.ReinitNewInventoryItemGameData(item) as QuestItemSharedGameData;

                    inventory.AddNewItemToInventory(newItemGameData);

                    //Raising item changed event

                    if (newItemGameData != null)
                    {
                        // Raised only when the cast succeeded, using the new item's balancing
                        // ItemType.
                        inventory.RaiseInventoryChanged(newItemGameData.BalancingData.ItemType, newItemGameData, item.Value);
                    }                   
                }
            }
        }

        public bool IsPublic(PlayerSharedGameData player)
        {
            // Returns false for any player.
            return false;
        }
    }
}
