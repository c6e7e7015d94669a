using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.Logic.InventoryService
{
    /// <summary>
    /// Inventory logic shared by client and server. It keeps no inventory of its own: every call
    /// works on the InventorySharedGameData passed in, so items and timers go into both its game
    /// data and its saved data, and timer changes are raised on it, where an
    /// InventoryChangesSharedDataObject observing the inventory records them. Item values are
    /// raised by the callers that change them. The client derives from this class to build its own
    /// item wrappers, so GenerateNewInventoryItemGameData and ReinitNewInventoryItemGameData are
    /// virtual.
    /// </summary>
    public class InventoryServiceSharedImpl : IInventoryService
    {
        /// <summary>
        /// Suffix of the item whose value is the cap of another item: the value of
        /// "item_currency_scout_maximum" is the most "item_currency_scout" can reach.
        /// </summary>
        private const string MaximumItemSuffix = "_maximum";

        public Action<string> Log { get; set; }
        public Action<string> LogError { get; set; }

        protected ITimingService m_timingService;
        protected IBalancingDataProvider<IInventoryItemBalancingData> m_itemBalancingDataProvider;
        protected IBalancingDataProvider<GenericLevelProgressionBalancingData> m_genericLevelingBalancingDataProvider;

        public IBalancingDataProvider<IInventoryItemBalancingData> ItemBalancingDataProvider
        {
            get { return m_itemBalancingDataProvider; }
        }

        public IBalancingDataProvider<BasicItemBalancingData> BasicItemBalancingDataProvider { get; private set; }

        public IBalancingDataProvider<ContainerItemBalancingData> ContainerItemBalancingDataProvider { get; private set; }

        public IBalancingDataProvider<FlockerBalancingData> FlockerBalancingDataProvider { get; private set; }

        public IBalancingDataProvider<QuestItemBalancingData> QuestItemBalancingDataProvider { get; private set; }

        public IBalancingDataProvider<FlockerPartItemBalancingData> FlockerPartItemBalancingDataProvider { get; private set; }

        public IBalancingDataProvider<NonStackableItemBalancingData> NonStackableItemBalancingDataProvider { get; set; }

        public IBalancingDataProvider<TimerBalancingData> TimerBalancingDataProvider { get; set; }

        public IBalancingDataProvider<NpcItemBalancingData> NpcItemBalancingDataProvider { get; set; }

        public IInventoryService InitializeInventoryService(ITimingService timingService,
            IBalancingDataProvider<IInventoryItemBalancingData> itemBalancingDataProvider,
            IBalancingDataProvider<BasicItemBalancingData> basicItemBalancingDataProvider,
            IBalancingDataProvider<ContainerItemBalancingData> containerItemBalancingDataProvider,
            IBalancingDataProvider<FlockerBalancingData> flockerBalancingDataProvider,
            IBalancingDataProvider<QuestItemBalancingData> questItemBalancingDataProvider,
            IBalancingDataProvider<FlockerPartItemBalancingData> flockerPartItemBalancingDataProvider,
            IBalancingDataProvider<NonStackableItemBalancingData> nonStackableItemBalancingDataProvider,
            IBalancingDataProvider<GenericLevelProgressionBalancingData> genericLevelingBalancingDataProvider,
            IBalancingDataProvider<TimerBalancingData> timerBalancingDataProvider,
            IBalancingDataProvider<NpcItemBalancingData> npcItemBalancingDataProvider,
            Action<string> logAction,
            Action<string> logError)
        {
            m_timingService = timingService;
            m_itemBalancingDataProvider = itemBalancingDataProvider;
            m_genericLevelingBalancingDataProvider = genericLevelingBalancingDataProvider;
            BasicItemBalancingDataProvider = basicItemBalancingDataProvider;
            ContainerItemBalancingDataProvider = containerItemBalancingDataProvider;
            FlockerBalancingDataProvider = flockerBalancingDataProvider;
            QuestItemBalancingDataProvider = questItemBalancingDataProvider;
            FlockerPartItemBalancingDataProvider = flockerPartItemBalancingDataProvider;
            NonStackableItemBalancingDataProvider = nonStackableItemBalancingDataProvider;
            TimerBalancingDataProvider = timerBalancingDataProvider;
            NpcItemBalancingDataProvider = npcItemBalancingDataProvider;
            Log = logAction;
            LogError = logError;
            return this;
        }

        #region Items

        /// <summary>
        /// Puts a newly generated item into the inventory (game data and saved data) and returns
        /// it. A null item, whose balancing was missing, is not added.
        /// </summary>
        public IInventoryItemSharedGameData InitItem(InventorySharedGameData inventory, IInventoryItemSharedGameData item)
        {
            if (item == null)
            {
                return null;
            }
            inventory.AddNewItemToInventory(item);
            return item;
        }

        /// <summary>
        /// Finds the one entry of a stackable item by name. Flockers and non-stackable items can be
        /// held several times under one name, so they are not found here: callers add a new copy
        /// for them, or look them up by key (TryGetNonStackableItem) or unique id.
        /// </summary>
        public bool TryGetItemGameData(InventorySharedGameData inventory, string itemName, out IInventoryItemSharedGameData data)
        {
            data = null;
            IInventoryItemBalancingData itemBalancing;
            if (!m_itemBalancingDataProvider.TryGetBalancingData(itemName, out itemBalancing))
            {
                return false;
            }
            return TryGetItemGameData(inventory, itemBalancing, out data);
        }

        public bool TryGetItemGameData(InventorySharedGameData inventory, IInventoryItemBalancingData itembal, out IInventoryItemSharedGameData data)
        {
            data = null;
            List<IInventoryItemSharedGameData> items;
            if (itembal == null || IsNonStackableItem(itembal.ItemType) || inventory == null || inventory.Items == null || !inventory.Items.TryGetValue(itembal.ItemType, out items))
            {
                return false;
            }

            foreach (IInventoryItemSharedGameData item in items)
            {
                if (item != null && item.ItemBalancing.NameId == itembal.NameId)
                {
                    data = item;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Held means present, whatever the value: the campaign start adds item_campaign_chapter at 0
        /// (the first chapter) so that its check sees the campaign started.
        /// </summary>
        public bool CheckForItem(InventorySharedGameData inventory, string itemName)
        {
            IInventoryItemSharedGameData item;
            return TryGetItemGameData(inventory, itemName, out item);
        }

        public bool TryGetNonStackableItem(InventorySharedGameData inventory, string nameId, string keyId, out NonStackableItemSharedGameData nonStackableItem)
        {
            nonStackableItem = null;
            IInventoryItemBalancingData itemBalancing;
            List<IInventoryItemSharedGameData> items;
            if (!m_itemBalancingDataProvider.TryGetBalancingData(nameId, out itemBalancing) || inventory == null || inventory.Items == null || !inventory.Items.TryGetValue(itemBalancing.ItemType, out items))
            {
                return false;
            }

            foreach (IInventoryItemSharedGameData item in items)
            {
                NonStackableItemSharedGameData candidate = item as NonStackableItemSharedGameData;
                // A missing key id and an empty one are the same key.
                if (candidate != null && candidate.Data.NameId == nameId && (candidate.Data.KeyId ?? "") == (keyId ?? ""))
                {
                    nonStackableItem = candidate;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With a key id the non-stackable copy of that key is read, otherwise the stackable entry.
        /// An item the inventory lacks has the value 0.
        /// </summary>
        public int GetItemValue(InventorySharedGameData inventory, string itemName, string keyId = "")
        {
            if (!string.IsNullOrEmpty(keyId))
            {
                NonStackableItemSharedGameData nonStackableItem;
                return TryGetNonStackableItem(inventory, itemName, keyId, out nonStackableItem) ? nonStackableItem.ItemValue : 0;
            }

            IInventoryItemSharedGameData item;
            return TryGetItemGameData(inventory, itemName, out item) ? item.ItemValue : 0;
        }

        public int GetItemValue(InventorySharedGameData inventory, IInventoryItemSharedGameData item)
        {
            NonStackableItemSharedGameData nonStackableItem = item as NonStackableItemSharedGameData;
            return GetItemValue(inventory, item.ItemBalancing.NameId, nonStackableItem != null ? nonStackableItem.Data.KeyId : "");
        }

        /// <summary>
        /// The cap of an item is the value of its "_maximum" item when that item exists in the
        /// balancing (so the cap is raised and lowered by adding and removing that item), else its
        /// entry in the inventory balancing's ItemAmountLimits; an item with neither has no cap
        /// (int.MaxValue).
        /// </summary>
        public int GetItemMaximumAmount(InventorySharedGameData inventory, string itemName)
        {
            IInventoryItemBalancingData maximumItemBalancing;
            if (m_itemBalancingDataProvider.TryGetBalancingData(itemName + MaximumItemSuffix, out maximumItemBalancing))
            {
                return GetItemValue(inventory, itemName + MaximumItemSuffix);
            }

            int limit;
            if (inventory.BalancingData != null && inventory.BalancingData.ItemAmountLimits != null && inventory.BalancingData.ItemAmountLimits.TryGetValue(itemName, out limit))
            {
                return limit;
            }
            return int.MaxValue;
        }

        /// <summary>
        /// Reaching the cap counts: 8 held plus 2 added against a cap of 10 is reached, so a caller
        /// adding past it lowers the amount to the cap minus what is held.
        /// </summary>
        public bool HasReachedItemMaximumAmount(InventorySharedGameData inventory, int addedAmount, string itemName)
        {
            return (long)GetItemValue(inventory, itemName) + addedAmount >= GetItemMaximumAmount(inventory, itemName);
        }

        /// <summary>
        /// Flockers and the two non-stacking types are held as separate copies, one per unique id
        /// or key id.
        /// </summary>
        public bool IsNonStackableItem(InventoryItemType itemType)
        {
            return itemType == InventoryItemType.Flocker
                || itemType == InventoryItemType.LevelableNonStacking
                || itemType == InventoryItemType.PointsNonStacking;
        }

        /// <summary>
        /// Copies (flockers, containers, quest items, flocker parts, points) leave the inventory
        /// at zero. Currencies, unlocks, levelables (which keep their level) and the rest stay
        /// with a value of 0.
        /// </summary>
        public bool ShouldItemBeRemovedFromInventoryWhenEmpty(InventoryItemType itemType)
        {
            switch (itemType)
            {
                case InventoryItemType.Flocker:
                case InventoryItemType.Container:
                case InventoryItemType.Quest:
                case InventoryItemType.FlockerParts:
                case InventoryItemType.PointsNonStacking:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds a new item of the wrapper its balancing type calls for. Returns null when the
        /// item has no balancing, and throws ArgumentOutOfRangeException for a type with no case.
        /// </summary>
        public virtual IInventoryItemSharedGameData GenerateNewInventoryItemGameData(int level, string nameId, int value, EquipmentSource source = EquipmentSource.NoValue)
        {
            IInventoryItemBalancingData balancing = m_itemBalancingDataProvider.GetBalancingData(nameId);
            if (balancing == null)
            {
                LogError("Item Balancing is missing: " + nameId);
                return null;
            }

            IInventoryItemSharedGameData item;
            switch (balancing.ItemType)
            {
                case InventoryItemType.None:
                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.PowerUp:
                    item = new BasicItemSharedGameData(balancing as BasicItemBalancingData, GenerateBasicItem(level, nameId, value));
                    break;
                case InventoryItemType.UnlockNpc:
                    item = new NpcItemSharedGameData(balancing as NpcItemBalancingData, GenerateBasicItem(level, nameId, value));
                    break;
                case InventoryItemType.Container:
                    item = new ContainerItemSharedGameData(balancing as ContainerItemBalancingData, GenerateContainerItem(level, nameId, value));
                    break;
                case InventoryItemType.Quest:
                    item = new QuestItemSharedGameData(balancing as QuestItemBalancingData, GenerateQuestItem(level, nameId, value));
                    break;
                case InventoryItemType.Flocker:
                    item = new FlockerSharedGameData(balancing as FlockerBalancingData, GenerateFlocker(level, nameId, value));
                    break;
                case InventoryItemType.FlockerParts:
                    item = new FlockerPartItemSharedGameData(balancing as FlockerPartItemBalancingData, GenerateFlockerPartItem(level, nameId, value));
                    break;
                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:
                    item = new NonStackableItemSharedGameData(balancing as NonStackableItemBalancingData, GenerateNonStackingItem(level, nameId, value));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            item.EquipmentSource = source;
            return item;
        }

        /// <summary>
        /// A new item like the given one: same name, level, value and source, its own data.
        /// </summary>
        public IInventoryItemSharedGameData GenerateNewInventoryItemGameData(IInventoryItemSharedGameData item)
        {
            return GenerateNewInventoryItemGameData(item.ItemData.Level, item.ItemBalancing.NameId, item.ItemValue, item.EquipmentSource);
        }

        public void AddItem(InventorySharedGameData inventory, IInventoryItemSharedGameData item, out IInventoryItemSharedGameData addedItem)
        {
            addedItem = GenerateNewInventoryItemGameData(item.ItemData.Level, item.ItemBalancing.NameId, 0, item.EquipmentSource);
            inventory.AddNewItemToInventory(addedItem);
        }

        public IInventoryItemSharedGameData GenerateNewInventoryItemGameData(IInventoryItemSharedDataObject item)
        {
            return GenerateNewInventoryItemGameData(item.Level, item.NameId, item.Value, EquipmentSource.Loot);
        }

        public IInventoryItemSharedGameData ReinitNewInventoryItemGameData(IInventoryItemSharedGameData item)
        {
            return ReinitNewInventoryItemGameData(item.ItemData);
        }

        /// <summary>
        /// Wraps the given saved item itself (not a copy), so changes through the wrapper land in
        /// the saved data. Returns null when the item has no balancing.
        /// </summary>
        public virtual IInventoryItemSharedGameData ReinitNewInventoryItemGameData(IInventoryItemSharedDataObject item)
        {
            IInventoryItemBalancingData balancing = m_itemBalancingDataProvider.GetBalancingData(item.NameId);
            if (balancing == null)
            {
                LogError("Item Balancing is missing: " + item.NameId);
                return null;
            }

            switch (balancing.ItemType)
            {
                case InventoryItemType.None:
                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.PowerUp:
                    return new BasicItemSharedGameData(balancing as BasicItemBalancingData, item as BasicItemSharedDataObject);
                case InventoryItemType.UnlockNpc:
                    return new NpcItemSharedGameData(balancing as NpcItemBalancingData, item as BasicItemSharedDataObject);
                case InventoryItemType.Container:
                    return new ContainerItemSharedGameData(balancing as ContainerItemBalancingData, item as ContainerItemSharedDataObject);
                case InventoryItemType.Quest:
                    return new QuestItemSharedGameData(balancing as QuestItemBalancingData, item as QuestItemSharedDataObject);
                case InventoryItemType.Flocker:
                    return new FlockerSharedGameData(balancing as FlockerBalancingData, item as FlockerSharedDataObject);
                case InventoryItemType.FlockerParts:
                    return new FlockerPartItemSharedGameData(balancing as FlockerPartItemBalancingData, item as FlockerPartItemSharedDataObject);
                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:
                    return new NonStackableItemSharedGameData(balancing as NonStackableItemBalancingData, item as NonStackableItemSharedDataObject);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected BasicItemSharedDataObject GenerateBasicItem(int level, string nameId, int value)
        {
            return new BasicItemSharedDataObject { NameId = nameId, Level = level, Value = value, IsNew = true };
        }

        protected ContainerItemSharedDataObject GenerateContainerItem(int level, string nameId, int value)
        {
            return new ContainerItemSharedDataObject { NameId = nameId, Level = level, Value = value, IsNew = true, Content = new List<IInventoryItemSharedDataObject>() };
        }

        protected QuestItemSharedDataObject GenerateQuestItem(int level, string nameId, int value)
        {
            return new QuestItemSharedDataObject { NameId = nameId, Level = level, Value = value, IsNew = true };
        }

        /// <summary>
        /// UniqueId stays 0: the inventory gives the flocker its id when it is added.
        /// </summary>
        protected FlockerSharedDataObject GenerateFlocker(int level, string nameId, int value)
        {
            return new FlockerSharedDataObject { NameId = nameId, Level = level, Value = value, IsNew = true };
        }

        protected FlockerPartItemSharedDataObject GenerateFlockerPartItem(int level, string nameId, int value)
        {
            return new FlockerPartItemSharedDataObject { NameId = nameId, Level = level, Value = value, IsNew = true };
        }

        protected NonStackableItemSharedDataObject GenerateNonStackingItem(int level, string nameId, int value)
        {
            return new NonStackableItemSharedDataObject { NameId = nameId, Level = level, Value = value, IsNew = true, KeyId = "" };
        }

        /// <summary>
        /// Containers give way to what they hold, nested containers included; other items are
        /// kept. The given list is not changed.
        /// </summary>
        public List<IInventoryItemSharedGameData> ResolveContainers(List<IInventoryItemSharedGameData> items)
        {
            List<IInventoryItemSharedGameData> result = new List<IInventoryItemSharedGameData>();
            foreach (IInventoryItemSharedGameData item in items)
            {
                ContainerItemSharedGameData container = item as ContainerItemSharedGameData;
                if (container != null)
                {
                    result.AddRange(ResolveContainers(container.Content));
                }
                else
                {
                    result.Add(item);
                }
            }
            return result;
        }

        #endregion

        #region Levels

        /// <summary>
        /// The progression rows of an item are the GenericLevelProgressionBalancingData whose
        /// LevelableItemId is its name; the row of a level holds the points needed to pass that
        /// level and the loot for passing it. The highest row is the highest level.
        /// </summary>
        public int GetMaxLevelForItem(string itemName)
        {
            int maxLevel = 0;
            foreach (GenericLevelProgressionBalancingData row in m_genericLevelingBalancingDataProvider.GetBalancingDataList())
            {
                if (row.LevelableItemId == itemName && row.Level > maxLevel)
                {
                    maxLevel = row.Level;
                }
            }
            return maxLevel;
        }

        /// <summary>
        /// 0 when the level has no row.
        /// </summary>
        public int GetNeededXPForNextItemLevel(string itemName, int level)
        {
            GenericLevelProgressionBalancingData row = GetLevelRow(itemName, level);
            return row != null ? row.PointsForLevel : 0;
        }

        /// <summary>
        /// Experience is counted within the current level. Example: level 1 with 80 of 100 and a
        /// gain of 100 (level 2 needs 120) passes level 1 only: one level up, 80 left over, and
        /// level 1's loot. Levels stop at the highest level, where the rest stays as remainder.
        /// </summary>
        public LevelUpInformation GetLevelUps(string itemName, int currentLevel, int oldXP, int delta)
        {
            LevelUpInformation levelUpInformation = new LevelUpInformation();
            int experience = oldXP + delta;
            int level = currentLevel;
            int maxLevel = GetMaxLevelForItem(itemName);
            while (level < maxLevel)
            {
                GenericLevelProgressionBalancingData row = GetLevelRow(itemName, level);
                // A level without a row, or one that needs no points, ends the climb rather than
                // passing levels for free.
                if (row == null || row.PointsForLevel <= 0 || experience < row.PointsForLevel)
                {
                    break;
                }
                experience -= row.PointsForLevel;
                if (row.LevelPassedDropTables != null)
                {
                    levelUpInformation.m_LevelUpLoot.AddRange(row.LevelPassedDropTables);
                }
                level++;
                levelUpInformation.m_LevelUpAmount++;
            }
            levelUpInformation.m_RemainderExperience = experience;
            return levelUpInformation;
        }

        /// <summary>
        /// The level's BasicSkipCost for the part of the level still missing, rounded up. Example:
        /// a cost of 50 with 320 of 500 done gives ceil(50 * 180 / 500) = 18.
        /// </summary>
        public int GetLevelUpCostForItem(string itemName, int level, int xpProgresed, int neededXpForNextItemLevel)
        {
            GenericLevelProgressionBalancingData row = GetLevelRow(itemName, level);
            if (row == null)
            {
                return 0;
            }
            if (neededXpForNextItemLevel <= 0)
            {
                return row.BasicSkipCost;
            }
            int missing = Math.Max(0, neededXpForNextItemLevel - xpProgresed);
            return (int)Math.Ceiling(row.BasicSkipCost * (double)missing / neededXpForNextItemLevel);
        }

        private GenericLevelProgressionBalancingData GetLevelRow(string itemName, int level)
        {
            foreach (GenericLevelProgressionBalancingData row in m_genericLevelingBalancingDataProvider.GetBalancingDataList())
            {
                if (row.LevelableItemId == itemName && row.Level == level)
                {
                    return row;
                }
            }
            return null;
        }

        #endregion

        #region Timers

        /// <summary>
        /// A unique timer is found by name alone; other timers by name and unique id.
        /// </summary>
        public bool TryGetTimerGameData(InventorySharedGameData inventory, string itemName, string uniqueId, out TimerSharedGameData data)
        {
            data = null;
            TimerBalancingData balancing;
            if (!TimerBalancingDataProvider.TryGetBalancingData(itemName, out balancing))
            {
                return false;
            }
            if (balancing.Unique)
            {
                return inventory.UniqueTimers.TryGetValue(itemName, out data);
            }

            Dictionary<string, TimerSharedGameData> timers;
            return inventory.InstancedTimers.TryGetValue(itemName, out timers) && timers.TryGetValue(uniqueId ?? "", out data);
        }

        /// <summary>
        /// Every timer of the name keyed by its unique id; empty when there is none.
        /// </summary>
        public Dictionary<string, TimerSharedGameData> TryGetAllTimerGameDatas(InventorySharedGameData inventory, string itemName)
        {
            Dictionary<string, TimerSharedGameData> result = new Dictionary<string, TimerSharedGameData>();
            TimerSharedGameData uniqueTimer;
            if (inventory.UniqueTimers.TryGetValue(itemName, out uniqueTimer))
            {
                result.Add(uniqueTimer.Data.UniqueId ?? "", uniqueTimer);
            }
            Dictionary<string, TimerSharedGameData> timers;
            if (inventory.InstancedTimers.TryGetValue(itemName, out timers))
            {
                foreach (KeyValuePair<string, TimerSharedGameData> timer in timers)
                {
                    result[timer.Key] = timer.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// A timer already there gets the new start; otherwise a timer is made and kept in the
        /// inventory's timers and its saved data. Either way the change is raised on the
        /// inventory. Returns null for a timer name with no balancing.
        /// </summary>
        public TimerSharedGameData AddOrUpdateTimer(InventorySharedGameData inventory, string itemName, long startTimeStamp, string uniqueId = "")
        {
            TimerSharedGameData timer;
            if (TryGetTimerGameData(inventory, itemName, uniqueId, out timer))
            {
                timer.UpdateLastFinishedTimeStamp(inventory, startTimeStamp);
                inventory.RaiseTimerChanged(timer);
                return timer;
            }

            TimerBalancingData balancing;
            if (!TimerBalancingDataProvider.TryGetBalancingData(itemName, out balancing))
            {
                LogError("Timer Balancing is missing: " + itemName);
                return null;
            }

            timer = new TimerSharedGameData(itemName, uniqueId ?? "", startTimeStamp, this, m_timingService);
            if (balancing.Unique)
            {
                inventory.UniqueTimers.Add(itemName, timer);
            }
            else
            {
                if (!inventory.InstancedTimers.ContainsKey(itemName))
                {
                    inventory.InstancedTimers.Add(itemName, new Dictionary<string, TimerSharedGameData>());
                }
                inventory.InstancedTimers[itemName].Add(timer.Data.UniqueId, timer);
            }
            inventory.Data.Timers.Add(timer.Data);
            inventory.RaiseTimerChanged(timer);
            return timer;
        }

        public bool RemoveTimer(InventorySharedGameData inventory, string itemName, string uniqueId = "")
        {
            TimerSharedGameData timer;
            if (!TryGetTimerGameData(inventory, itemName, uniqueId, out timer))
            {
                return false;
            }

            if (timer.Balancing.Unique)
            {
                inventory.UniqueTimers.Remove(itemName);
            }
            else
            {
                inventory.InstancedTimers[itemName].Remove(timer.Data.UniqueId);
            }
            inventory.Data.Timers.Remove(timer.Data);
            inventory.RaiseTimerRemoved(itemName, timer.Data.UniqueId);
            return true;
        }

        /// <summary>
        /// A timer that is not there is left alone.
        /// </summary>
        public void UpdateTimerDuration(InventorySharedGameData inventory, string itemName, int duration, string uniqueId = "")
        {
            TimerSharedGameData timer;
            if (!TryGetTimerGameData(inventory, itemName, uniqueId, out timer))
            {
                return;
            }
            timer.SetDuration(duration);
            inventory.RaiseTimerChanged(timer);
        }

        #endregion
    }
}
