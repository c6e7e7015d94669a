/*
 * Keeps one inventory in two matching forms. The first is a persisted data object, Data, which
 * holds a typed list for each kind of item. The second is Items, a runtime dictionary that maps
 * every InventoryItemType to wrapper objects built from those lists using item balancing looked up
 * through the inventory service. Setup is done with chainable setters and creation methods, and
 * AddNewItemToInventory and RemoveItemFromInventory then update both forms together. Timers read
 * from the instance are split into unique timers, keyed by name, and instanced timers, keyed by
 * name and then by unique id. Flocker and pig collections each track collected ids plus a set of
 * unclaimed reward ids, and events fire on single additions and claims.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    /// <summary>
    /// Set the inventory service before building Items from a non-empty instance or loading timers.
    /// Both paths read balancing through m_inventoryService, and building Items needs BalancingData
    /// or Data to be in place first.
    /// </summary>
    public class InventorySharedGameData
    {
        #region Inner

        /// <summary>
        /// Highest flocker UniqueId seen while building Items. It only rises: FillDictionary and
        /// CreateNewInstance never reset it, so it keeps the maximum across rebuilds.
        /// </summary>
        public int LastMaxUniqueId;

        protected IInventoryService m_inventoryService;
        protected ITimingService m_timingService;

        /// <summary>
        /// Runtime view: one list per InventoryItemType. It must stay in step with the typed lists
        /// in data.
        /// </summary>
        private Dictionary<InventoryItemType,List<IInventoryItemSharedGameData>> items;
        private InventoryBalancingData balancingData;
        /// <summary>
        /// Persisted form. It is held by reference, so every change made here lands in the object
        /// the caller passed in.
        /// </summary>
        private InventorySharedDataObject data;

        /// <summary>
        /// Timers whose balancing marks them Unique, keyed by balancing NameId. Only one is kept
        /// per name.
        /// </summary>
        private Dictionary<string, TimerSharedGameData> m_uniqueTimers = new Dictionary<string, TimerSharedGameData>();
        /// <summary>
        /// Non-unique timers: the outer key is balancing NameId and the inner key is the timer
        /// data's UniqueId.
        /// </summary>
        private Dictionary<string, Dictionary<string, TimerSharedGameData>> m_instancedTimers = new Dictionary<string, Dictionary<string, TimerSharedGameData>>();

        public Dictionary<int, FlockerSharedGameData> m_temporaryFlockers = new Dictionary<int, FlockerSharedGameData>();

        #endregion

        #region Properties

        /// <summary>
        /// The setter replaces the whole view without touching Data, so a replacement must match
        /// Data's lists.
        /// </summary>
        public Dictionary<InventoryItemType, List<IInventoryItemSharedGameData>> Items
        {
            get { return items; }
            set { items = value; }
        }

        public Dictionary<string, Dictionary<string, TimerSharedGameData>> InstancedTimers
        {
            get { return m_instancedTimers; }
            private set { m_instancedTimers = value; }
        }

        public Dictionary<string, TimerSharedGameData> UniqueTimers
        {
            get { return m_uniqueTimers; }
            private set { m_uniqueTimers = value; }
        }


        public InventoryBalancingData BalancingData
        {
            get { return balancingData; }
            private set { balancingData = value; }
        }

        public InventorySharedDataObject Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// TimeZoneOffset is read as seconds, so a stored 3600 becomes an offset of one hour.
        /// </summary>
        public TimeSpan UTCOffset
        {
            get { return TimeSpan.FromSeconds(Data.TimeZoneOffset); }
        }
        #endregion

        #region Functions

        public IInventoryService GetInventoryService()
        {
            return m_inventoryService;
        }

        /// <summary>
        /// The flocker in this inventory with that UniqueId, or null.
        /// </summary>
        public FlockerSharedGameData GetFlockerByUniqueId(int uniqueID)
        {
            // Delegates to the static lookup, passing this inventory as the search scope.
            return FlockerSharedGameData.GetFlockerByUniqueId(this, uniqueID);
        }

        public InventorySharedGameData SetInventoryService(IInventoryService inventoryService)
        {
            m_inventoryService = inventoryService;
            return this;
        }

        public InventorySharedGameData SetTimingService(ITimingService timingService)
        {
            m_timingService = timingService;
            return this;
        }

        public InventorySharedGameData SetInstancedData(InventorySharedDataObject instance)
        {
            Data = instance;
            return this;
        }

        /// <summary>
        /// Builds each timer with m_inventoryService and the timingService argument, not the stored
        /// m_timingService. Entries are added to the existing dictionaries rather than replacing
        /// them.
        /// </summary>
        public InventorySharedGameData SetTimersFromInstance(InventorySharedDataObject instance, ITimingService timingService)
        {
            foreach (var timerDataObject in instance.Timers)
            {
                var timer = new TimerSharedGameData(timerDataObject, m_inventoryService, timingService);
                // For unique timers, the first timer with a given NameId wins and later ones with
                // the same name are dropped without error.
                if (timer.Balancing.Unique)
                {
                    if (!UniqueTimers.ContainsKey(timer.Balancing.NameId))
                    {
                        UniqueTimers.Add(timer.Balancing.NameId, timer);
                    }
                }
                else
                {
                    if (!InstancedTimers.ContainsKey(timer.Balancing.NameId))
                    {
                        InstancedTimers.Add(timer.Balancing.NameId, new Dictionary<string, TimerSharedGameData>());
                    }
                    // Dictionary.Add throws ArgumentException if this NameId already holds the
                    // same UniqueId, so loading the same instance twice fails here.
                    InstancedTimers[timer.Balancing.NameId].Add(timer.Data.UniqueId, timer);
                }
            }
            return this;
        }

        public InventorySharedGameData SetBalancingData(InventoryBalancingData balancing)
        {
            BalancingData = balancing;
            return this;
        }

        /// <summary>
        /// Needs BalancingData set beforehand, because the new instance takes its NameId from it.
        /// All lists start empty, so each Items category ends up empty and no balancing lookup
        /// happens.
        /// </summary>
        public InventorySharedGameData CreateNewInstance()
        {
            //instance init
            SetInstancedData(new InventorySharedDataObject
            {
                NameId = BalancingData.NameId,
                Containers = new List<SharedDataObjects.InventoryItems.ContainerItemSharedDataObject>(),
                BasicItems = new List<SharedDataObjects.InventoryItems.BasicItemSharedDataObject>(),
                FlockerParts = new List<SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject>(),
                Flockers = new List<FlockerSharedDataObject>(),
                QuestItems = new List<SharedDataObjects.InventoryItems.QuestItemSharedDataObject>(),
                NonStackableItems = new List<SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject>(),
                CollectedFlockers = new List<int>(),
                CollectedPigs = new List<int>()
            });
            //logic instance init
            Items = new Dictionary<InventoryItemType, List<IInventoryItemSharedGameData>>();

            // Each enum value gets its list before generation runs, because
            // GenerateGameDatasFromItemDatas adds into Items[itemcategory] and needs the key to
            // exist.
            foreach (InventoryItemType itemtype in Enum.GetValues(typeof(InventoryItemType)))
            {
                List<IInventoryItemSharedGameData> ilist = new List<IInventoryItemSharedGameData>();
                Items.Add(itemtype, ilist);
                GenerateGameDatasFromItemDatas(Data, itemtype);
            }

            return this;
        }

        public InventorySharedGameData CreateNewInstance(string nameId, IBalancingDataProvider<InventoryBalancingData> balancingDataProvider)
        {
            // Looks up balancing by name, stores it, then builds an empty instance; the steps are
            // chained because each returns this.
            return SetBalancingData(balancingDataProvider.GetBalancingData(nameId)).CreateNewInstance();
        }

        public InventorySharedGameData CreateFromInstance(InventorySharedDataObject instance, IBalancingDataProvider<InventoryBalancingData> balancingDataProvider)
        {
            // Only stores the instance and its balancing. Items and timers are not built here, so
            // callers must follow up with FillDictionary and SetTimersFromInstance.
            return SetInstancedData(instance).SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
        }

        //for serializers
        public InventorySharedGameData()
        {
        }

        /// <summary>
        /// Stores both objects as given without building Items.
        /// </summary>
        public InventorySharedGameData(InventoryBalancingData balancing, InventorySharedDataObject data)
        {
            BalancingData = balancing;
            this.Data = data;
        }

        public InventorySharedGameData(string nameId, IBalancingDataProvider<InventoryBalancingData> balancingDataProvider)
        {
            // No inventory service is set at this point. This works because a fresh instance has
            // only empty lists, so GenerateGameDatasFromItemDatas makes no balancing lookup.
            CreateNewInstance(nameId, balancingDataProvider);
        }

        /// <summary>
        /// Can be used in UI for temporary inventory usage, this keeps reference
        /// </summary>
        public InventorySharedGameData(InventorySharedDataObject instance, IBalancingDataProvider<InventoryBalancingData> balancingDataProvider)
        {
            // Items stays null after this constructor until FillDictionary is called.
            CreateFromInstance(instance, balancingDataProvider);
        }

        /// <summary>
        /// Rebuilds Items from the instance argument rather than from Data. Any null list on that
        /// instance is replaced with an empty one, which changes the argument. Override it to
        /// change how the runtime view is filled.
        /// </summary>
        public virtual void FillDictionary(InventorySharedDataObject instance)
        {
            //logic instance init
            Items = new Dictionary<InventoryItemType, List<IInventoryItemSharedGameData>>();

            foreach (InventoryItemType itemtype in Enum.GetValues(typeof(InventoryItemType)))
            {
                List<IInventoryItemSharedGameData> ilist = new List<IInventoryItemSharedGameData>();
                Items.Add(itemtype, ilist);
                GenerateGameDatasFromItemDatas(instance, itemtype);
            }
        }

        /// <summary>
        /// The category comes from the item's balancing. The wrapper goes into Items and its data
        /// object into the matching Data list. For None and PowerUp only Items changes, since those
        /// have no persisted list. Neither this method nor the remove method raises
        /// InventoryOfTypeChanged, so callers use RaiseInventoryChanged.
        /// </summary>
        public virtual void AddNewItemToInventory(IInventoryItemSharedGameData itemGameData)
        {
            Items[itemGameData.ItemBalancing.ItemType].Add(itemGameData);
            AddItemDataToCategory(itemGameData.ItemBalancing.ItemType, Data, itemGameData.ItemData);
        }

        public virtual bool RemoveItemFromInventory(IInventoryItemSharedGameData itemGameData)
        {
            // Short-circuit: the Data list is only touched when the wrapper was actually in Items,
            // and the result is true only when both removals succeed.
            return Items[itemGameData.ItemBalancing.ItemType].Remove(itemGameData) &&
                RemoveItemDataFromCategory(itemGameData.ItemBalancing.ItemType, Data, itemGameData.ItemData);
        }

        /// <summary>
        /// Maps an item data object to its wrapper class by the ItemType in its balancing, and
        /// returns null when the NameId has no balancing. The item must be the data class that its
        /// case casts to, or the cast throws InvalidCastException.
        /// </summary>
        public IInventoryItemSharedGameData ReinitNewInventoryItemGameData(InventorySharedGameData inventory, IInventoryItemSharedDataObject item)
        {
            var itemBalancingData = m_inventoryService.ItemBalancingDataProvider.GetBalancingData(item.NameId);
            if (itemBalancingData == null)
                return null;

            switch (itemBalancingData.ItemType)
            {
                case InventoryItemType.None:
                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.PowerUp:
                    return new BasicItemSharedGameData((SharedDataObjects.InventoryItems.BasicItemSharedDataObject)item, m_inventoryService.BasicItemBalancingDataProvider);
                // NPC unlocks are stored as basic item data but wrapped with the NPC wrapper and
                // its own balancing provider.
                case InventoryItemType.UnlockNpc:
                    return new NpcItemSharedGameData((SharedDataObjects.InventoryItems.BasicItemSharedDataObject)item, m_inventoryService.NpcItemBalancingDataProvider);
                case InventoryItemType.Container:
                    return new ContainerItemSharedGameData((SharedDataObjects.InventoryItems.ContainerItemSharedDataObject)item, m_inventoryService.ContainerItemBalancingDataProvider);
                case InventoryItemType.Quest:
                    return new QuestItemSharedGameData((SharedDataObjects.InventoryItems.QuestItemSharedDataObject)item, m_inventoryService.QuestItemBalancingDataProvider);
                case InventoryItemType.Flocker:
                    return new FlockerSharedGameData((FlockerSharedDataObject)item, m_inventoryService.FlockerBalancingDataProvider);
                case InventoryItemType.FlockerParts:
                    return new FlockerPartItemSharedGameData((SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject)item, m_inventoryService.FlockerPartItemBalancingDataProvider);
                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:
                    return new NonStackableItemSharedGameData((SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject)item, m_inventoryService.NonStackableItemBalancingDataProvider);
                default:
                    // Any type with no case here throws, CampaignProgress among them;
                    // GenerateGameDatasFromItemDatas never asks for CampaignProgress.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Fills Items[itemcategory] from the instance list that stores that category. A new
        /// InventoryItemType value needs a case here, because Enum.GetValues feeds every value in
        /// and an unhandled one throws.
        /// </summary>
        private void GenerateGameDatasFromItemDatas(InventorySharedDataObject instance, InventoryItemType itemcategory)
        {
            switch (itemcategory)
            {
                case InventoryItemType.None:
                    break;
                case InventoryItemType.PowerUp:
                    break;
                // CampaignProgress has no saved list either; its category stays empty.
                case InventoryItemType.CampaignProgress:
                    break;
                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.UnlockNpc:
                    if (instance.BasicItems == null)
                    {
                        instance.BasicItems = new List<SharedDataObjects.InventoryItems.BasicItemSharedDataObject>();
                    }

                    // Four categories share BasicItems, so each pass keeps only items whose
                    // balancing type matches. For example, with a currency item and an unlock item
                    // in the list, the Currency pass adds the first and the Unlock pass adds the
                    // second.
                    foreach (var item in instance.BasicItems)
                    {
                        var itemBalancingData = m_inventoryService.ItemBalancingDataProvider.GetBalancingData(item.NameId);
                        if (itemBalancingData.ItemType == itemcategory)
                            Items[itemcategory].Add(ReinitNewInventoryItemGameData(this, item));
                    }

                    break;
                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:
                    if (instance.NonStackableItems == null)
                    {
                        instance.NonStackableItems = new List<SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject>();
                    }

                    foreach (SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject item in instance.NonStackableItems)
                    {
                        var nonStackableBalancingData = m_inventoryService.ItemBalancingDataProvider.GetBalancingData(item.NameId);
                        // The null-conditional skips non-stackable items with no balancing,
                        // because null never equals itemcategory.
                        if (nonStackableBalancingData?.ItemType == itemcategory)
                            Items[itemcategory].Add(ReinitNewInventoryItemGameData(this, item));
                    }

                    break;
                case InventoryItemType.Quest:
                    if (instance.QuestItems == null)
                    {
                        instance.QuestItems = new List<SharedDataObjects.InventoryItems.QuestItemSharedDataObject>();
                    }

                    // Quest, Container, Flocker and FlockerParts have lists of their own, so every
                    // entry is wrapped without a type filter.
                    foreach (SharedDataObjects.InventoryItems.QuestItemSharedDataObject item in instance.QuestItems)
                    {
                        Items[itemcategory].Add(ReinitNewInventoryItemGameData(this, item));
                    }

                    break;
                case InventoryItemType.Container:
                    if (instance.Containers == null)
                    {
                        instance.Containers = new List<SharedDataObjects.InventoryItems.ContainerItemSharedDataObject>();
                    }

                    foreach (SharedDataObjects.InventoryItems.ContainerItemSharedDataObject item in instance.Containers)
                    {
                        Items[itemcategory].Add(ReinitNewInventoryItemGameData(this, item));
                    }

                    break;
                case InventoryItemType.Flocker:
                    if (instance.Flockers == null)
                    {
                        instance.Flockers = new List<FlockerSharedDataObject>();
                    }

                    foreach (FlockerSharedDataObject item in instance.Flockers)
                    {
                        Items[itemcategory].Add(ReinitNewInventoryItemGameData(this, item));

                        // With flocker UniqueIds 3, 7 and 5 and LastMaxUniqueId at 0, the field
                        // ends at 7.
                        if (item.UniqueId > LastMaxUniqueId)
                        {
                            LastMaxUniqueId = item.UniqueId;
                        }
                    }

                    break;
                case InventoryItemType.FlockerParts:
                    if (instance.FlockerParts == null)
                    {
                        instance.FlockerParts = new List<SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject>();
                    }

                    foreach (SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject item in instance.FlockerParts)
                    {
                        Items[itemcategory].Add(ReinitNewInventoryItemGameData(this, item));
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(itemcategory));
            }
        }

        /// <summary>
        /// Appends the data object to the Data list matching the category, using the same
        /// category-to-list mapping as GenerateGameDatasFromItemDatas. None and PowerUp record
        /// nothing.
        /// </summary>
        private void AddItemDataToCategory(InventoryItemType itemcategory, InventorySharedDataObject inventoryData, IInventoryItemSharedDataObject itemData)
        {
            switch (itemcategory)
            {
                case InventoryItemType.None:
                    break;
                case InventoryItemType.PowerUp:
                    break;
                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.UnlockNpc:
                    inventoryData.BasicItems.Add(itemData as SharedDataObjects.InventoryItems.BasicItemSharedDataObject);
                    break;
                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:
                    inventoryData.NonStackableItems.Add(itemData as SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject);
                    break;
                case InventoryItemType.Flocker:
                    inventoryData.Flockers.Add(itemData as FlockerSharedDataObject);
                    break;
                case InventoryItemType.Quest:
                    inventoryData.QuestItems.Add(itemData as SharedDataObjects.InventoryItems.QuestItemSharedDataObject);
                    break;
                case InventoryItemType.Container:
                    inventoryData.Containers.Add(itemData as SharedDataObjects.InventoryItems.ContainerItemSharedDataObject);
                    break;
                case InventoryItemType.FlockerParts:
                    inventoryData.FlockerParts.Add(itemData as SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(itemcategory));
            }
        }

        /// <summary>
        /// Removes the data object from the Data list matching the category and returns
        /// List.Remove's result.
        /// </summary>
        private bool RemoveItemDataFromCategory(InventoryItemType itemcategory, InventorySharedDataObject inventoryData, IInventoryItemSharedDataObject itemData)
        {
            switch (itemcategory)
            {
                case InventoryItemType.None:
                    // None and PowerUp have no persisted list, so there is nothing to remove and
                    // the step counts as a success.
                    return true;
                case InventoryItemType.PowerUp:
                    return true;
                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.UnlockNpc:
                    return inventoryData.BasicItems.Remove(itemData as SharedDataObjects.InventoryItems.BasicItemSharedDataObject);
                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:
                    return inventoryData.NonStackableItems.Remove(itemData as SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject);
                case InventoryItemType.Flocker:
                    return inventoryData.Flockers.Remove(itemData as FlockerSharedDataObject);
                case InventoryItemType.Quest:
                    return inventoryData.QuestItems.Remove(itemData as SharedDataObjects.InventoryItems.QuestItemSharedDataObject);
                case InventoryItemType.Container:
                    return inventoryData.Containers.Remove(itemData as SharedDataObjects.InventoryItems.ContainerItemSharedDataObject);
                case InventoryItemType.FlockerParts:
                    return inventoryData.FlockerParts.Remove(itemData as SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject);
                default:
                    throw new ArgumentOutOfRangeException(nameof(itemcategory));
            }
        }


        /// <summary>
        /// Removes every item of one type from both Items and Data, ignoring each removal's result.
        /// </summary>
        public virtual void ClearInventoryOfType(InventoryItemType inventoryItemType)
        {
            // Copies the list first, because RemoveItemFromInventory deletes from
            // Items[inventoryItemType]; enumerating the live list while it changes would throw
            // InvalidOperationException.
            var list = new List<IInventoryItemSharedGameData>(Items[inventoryItemType]);
            foreach (IInventoryItemSharedGameData gameData in list)
            {
                RemoveItemFromInventory(gameData);
            }
        }

        #endregion Functions

        #region Events

        /// <summary>
        /// The int is the change in amount, as passed to RaiseInventoryChanged.
        /// </summary>
        public event Action<InventoryItemType, IInventoryItemSharedGameData, int> InventoryOfTypeChanged;
        public event Action<TimerSharedGameData> TimerChanged;
        public event Action<string, string> TimerRemoved;

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        public void RaiseTimerChanged(TimerSharedGameData changedTimer)
        {
            if (TimerChanged != null)
                TimerChanged(changedTimer);
        }

        /// <summary>
        /// Raises TimerRemoved with the timer's name id and unique id; does nothing with no
        /// subscribers.
        /// </summary>
        public void RaiseTimerRemoved(string nameId, string uniqueId)
        {
            if (TimerRemoved != null)
                TimerRemoved(nameId, uniqueId);
        }

        /// <summary>
        /// Callers pass the category, the item and the signed change in amount, since the add and
        /// remove methods raise nothing themselves.
        /// </summary>
        public void RaiseInventoryChanged(InventoryItemType itype, IInventoryItemSharedGameData item, int changeInAmount)
        {
            if (InventoryOfTypeChanged != null)
                InventoryOfTypeChanged(itype, item, changeInAmount);
        }

        #endregion

        /// <summary>
        /// Both branches return whatever TryGetRequirements wrote to its out argument. The empty
        /// list assigned first is always overwritten, because an out parameter must be assigned by
        /// the callee.
        /// </summary>
        public List<Requirement> GetInventoryIncreaseCostRequirement(PlayerSharedGameData player, GlobalGamePlayValues globalGamePlay)
        {
            List<Requirement> requirement = new List<Requirement>();

            if (globalGamePlay.TryGetRequirements("inventory_size_increase_cost", out requirement))
                return requirement;

            return requirement;
        }

        public bool HasReachedInventoryMaximum(GlobalGamePlayValues globalGamePlay)
        {
            // Compares two values of the same item: its current value and its maximum amount. For
            // example, a current limit of 40 against a maximum of 40 returns true.
            int maximum = m_inventoryService.GetItemMaximumAmount(this, "item_inventory_limit");
            return GetCurrentInventoryLimit() >= maximum;
        }

        /// <summary>
        /// Gets the current inventory limit
        /// </summary>
        public int GetCurrentInventoryLimit()
        {
            // Reads the value of the inventory limit item through the inventory service.
            return m_inventoryService.GetItemValue(this, "item_inventory_limit", "");
        }

        public event Action<int> FlockerAddedToCollection;
        public event Action<int> FlockerCollectionRewardClaimed;

        /// <summary>
        /// Ignores ids already collected and id 0. A new id goes into both the collected list and
        /// the unclaimed rewards, and only then is FlockerAddedToCollection raised.
        /// </summary>
        public void AddFlockerToCollection(int collectionId)
        {
            if (Data.CollectedFlockers.Contains(collectionId))
                return;

            if (collectionId == 0)
                return;

            Data.CollectedFlockers.Add(collectionId);
            Data.UnclaimedFlockerCollectionRewards.Add(collectionId);
            this.FlockerAddedToCollection?.Invoke(collectionId);
        }

        /// <summary>
        /// Bulk form with no event and no check for id 0. A duplicate within the input is added
        /// once, because the first copy is already in CollectedFlockers when the second is checked.
        /// </summary>
        public void ApplyFlockerCollectionAdditions(List<int> flockers)
        {
            foreach (var collectionId in flockers)
            {
                if (Data.CollectedFlockers.Contains(collectionId))
                {
                    continue;
                }
                Data.CollectedFlockers.Add(collectionId);
                Data.UnclaimedFlockerCollectionRewards.Add(collectionId);
            }
        }

        /// <summary>
        /// Raises FlockerCollectionRewardClaimed only when the id was unclaimed; the collected list
        /// is left as it is.
        /// </summary>
        public void ClaimFlockerCollectionReward(int collectionId)
        {
            if (!Data.UnclaimedFlockerCollectionRewards.Contains(collectionId))
                return;

            Data.UnclaimedFlockerCollectionRewards.Remove(collectionId);
            this.FlockerCollectionRewardClaimed?.Invoke(collectionId);
        }

        /// <summary>
        /// Bulk removal of unclaimed rewards with no event. Unknown ids are skipped and
        /// CollectedFlockers is left unchanged.
        /// </summary>
        public void RemoveFlockerCollectionRewards(List<int> flockers)
        {
            foreach (var collectionId in flockers)
            {
                if (!Data.UnclaimedFlockerCollectionRewards.Contains(collectionId))
                {
                    continue;
                }
                Data.UnclaimedFlockerCollectionRewards.Remove(collectionId);
            }
        }

        public event Action<int> PigAddedToCollection;
        public event Action<int> PigCollectionRewardClaimed;

        /// <summary>
        /// Same rules as AddFlockerToCollection, applied to CollectedPigs and
        /// UnclaimedPigCollectionRewards and raising PigAddedToCollection.
        /// </summary>
        public void AddPigToCollection(int collectionId)
        {
            if (Data.CollectedPigs.Contains(collectionId))
                return;

            if (collectionId == 0)
                return;

            Data.CollectedPigs.Add(collectionId);
            Data.UnclaimedPigCollectionRewards.Add(collectionId);
            this.PigAddedToCollection?.Invoke(collectionId);
        }

        /// <summary>
        /// Bulk form with no event and no check for id 0; repeated ids in the input are added once.
        /// </summary>
        public void ApplyPigCollectionAdditions(List<int> pigs)
        {
            foreach (var collectionId in pigs)
            {
                if (Data.CollectedPigs.Contains(collectionId))
                {
                    continue;
                }
                Data.CollectedPigs.Add(collectionId);
                Data.UnclaimedPigCollectionRewards.Add(collectionId);
            }
        }

        /// <summary>
        /// Raises PigCollectionRewardClaimed only when the id was still unclaimed.
        /// </summary>
        public void ClaimPigCollectionReward(int collectionId)
        {
            if (!Data.UnclaimedPigCollectionRewards.Contains(collectionId))
                return;

            Data.UnclaimedPigCollectionRewards.Remove(collectionId);
            this.PigCollectionRewardClaimed?.Invoke(collectionId);
        }

        /// <summary>
        /// Drops unclaimed pig rewards silently; CollectedPigs is not touched.
        /// </summary>
        public void RemovePigCollectionRewards(List<int> pigs)
        {
            foreach (var collectionId in pigs)
            {
                if (!Data.UnclaimedPigCollectionRewards.Contains(collectionId))
                {
                    continue;
                }
                Data.UnclaimedPigCollectionRewards.Remove(collectionId);
            }
        }
    }
}
