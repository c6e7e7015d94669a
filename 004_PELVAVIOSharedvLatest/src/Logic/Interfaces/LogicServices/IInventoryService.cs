/*
 * Contract for logic that reads and changes an InventorySharedGameData: looking up items and
 * timers, adding items, checking maximum amounts and computing item level-ups. Inventory methods
 * take the inventory as a parameter, while the level methods take only item names and numbers and
 * so depend on balancing data alone. InitializeInventoryService receives the timing service, the
 * balancing data providers and the two log actions, and returns an IInventoryService.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices
{
    public interface IInventoryService
    {
        /// <summary>
        /// Log and LogError are settable and are also passed to InitializeInventoryService.
        /// </summary>
        Action<string> Log { get; set; }
        Action<string> LogError { get; set; }

        /// <summary>
        /// This provider and the five after it are getter only; the last three providers also have
        /// setters.
        /// </summary>
        IBalancingDataProvider<IInventoryItemBalancingData> ItemBalancingDataProvider { get; }
        
        IBalancingDataProvider<BasicItemBalancingData> BasicItemBalancingDataProvider { get; }

        IBalancingDataProvider<ContainerItemBalancingData> ContainerItemBalancingDataProvider { get; }

        IBalancingDataProvider<FlockerBalancingData> FlockerBalancingDataProvider { get; }

        IBalancingDataProvider<QuestItemBalancingData> QuestItemBalancingDataProvider { get; }

        IBalancingDataProvider<FlockerPartItemBalancingData> FlockerPartItemBalancingDataProvider { get; }

        IBalancingDataProvider<NonStackableItemBalancingData> NonStackableItemBalancingDataProvider { get; set; }

        IBalancingDataProvider<TimerBalancingData> TimerBalancingDataProvider { get; set; }

        IBalancingDataProvider<NpcItemBalancingData> NpcItemBalancingDataProvider { get; set; }

        /// <summary>
        /// Also takes a generic level progression provider, which has no property of its own here.
        /// </summary>
        IInventoryService InitializeInventoryService(ITimingService timingService, IBalancingDataProvider<IInventoryItemBalancingData> itemBalancingDataProvider, IBalancingDataProvider<BasicItemBalancingData> basicItemBalancingDataProvider, IBalancingDataProvider<ContainerItemBalancingData> containerItemBalancingDataProvider, IBalancingDataProvider<FlockerBalancingData> flockerBalancingDataProvider, IBalancingDataProvider<QuestItemBalancingData> questItemBalancingDataProvider, IBalancingDataProvider<FlockerPartItemBalancingData> flockerPartItemBalancingDataProvider, IBalancingDataProvider<NonStackableItemBalancingData> nonStackableItemBalancingDataProvider, IBalancingDataProvider<GenericLevelProgressionBalancingData> genericLevelingBalancingDataProvider, IBalancingDataProvider<TimerBalancingData> timerBalancingDataProvider, IBalancingDataProvider<NpcItemBalancingData> npcItemBalancingDataProvider, Action<string> logAction, Action<string> logError);

        /// <summary>
        /// Takes both the inventory and an item, and returns an item.
        /// </summary>
        IInventoryItemSharedGameData InitItem(InventorySharedGameData inventory, IInventoryItemSharedGameData item);

        /// <summary>
        /// Looks up an item by name; the overload below looks it up by balancing data. Both return
        /// success as a bool and give the item through data.
        /// </summary>
        bool TryGetItemGameData(InventorySharedGameData inventory, string itemName, out IInventoryItemSharedGameData data);

        bool TryGetItemGameData(InventorySharedGameData inventory, IInventoryItemBalancingData itembal, out IInventoryItemSharedGameData data);

        bool CheckForItem(InventorySharedGameData inventory, string itemName);

        /// <summary>
        /// A non-stackable item needs a keyId as well as its name id.
        /// </summary>
        bool TryGetNonStackableItem(InventorySharedGameData inventory, string nameId, string keyId, out NonStackableItemSharedGameData nonStackableItem);

        /// <summary>
        /// Looks up a timer by item name plus a unique id; TryGetAllTimerGameDatas returns the
        /// timers for one name.
        /// </summary>
        bool TryGetTimerGameData(InventorySharedGameData inventory, string itemName, string uniqueId, out TimerSharedGameData data);

        /// <summary>
        /// Takes addedAmount, so the check can count an amount that has not been added yet.
        /// </summary>
        bool HasReachedItemMaximumAmount(InventorySharedGameData inventory, int addedAmount, string itemName);

        /// <summary>
        /// Despite the Try prefix, this method returns the dictionary directly and has no bool
        /// result.
        /// </summary>
        Dictionary<string, TimerSharedGameData> TryGetAllTimerGameDatas(InventorySharedGameData inventory, string itemName);

        int GetItemMaximumAmount(InventorySharedGameData inventory, string itemName);

        /// <summary>
        /// The name overload takes an optional keyId, like the non-stackable lookup.
        /// </summary>
        int GetItemValue(InventorySharedGameData inventory, string itemName, string keyId = "");

        /// <summary>
        /// This overload takes the item itself instead of a name.
        /// </summary>
        int GetItemValue(InventorySharedGameData inventory, IInventoryItemSharedGameData item);

        bool IsNonStackableItem(InventoryItemType itemType);

        /// <summary>
        /// Like IsNonStackableItem, decides from the InventoryItemType alone, with no inventory or
        /// item.
        /// </summary>
        bool ShouldItemBeRemovedFromInventoryWhenEmpty(InventoryItemType itemType);

        /// <summary>
        /// source defaults to EquipmentSource.NoValue.
        /// </summary>
        IInventoryItemSharedGameData GenerateNewInventoryItemGameData(int level, string nameId, int value, EquipmentSource source = EquipmentSource.NoValue);

        IInventoryItemSharedGameData GenerateNewInventoryItemGameData(IInventoryItemSharedGameData item);

        /// <summary>
        /// Puts a new item like the given one (same name, level and source) into the inventory
        /// with a value of 0, for the caller to raise; addedItem is the inventory's item.
        /// </summary>
        void AddItem(InventorySharedGameData inventory, IInventoryItemSharedGameData item, out IInventoryItemSharedGameData addedItem);

        /// <summary>
        /// Builds game data from a data object; ReinitNewInventoryItemGameData below also comes in
        /// a game data form and a data object form.
        /// </summary>
        IInventoryItemSharedGameData GenerateNewInventoryItemGameData(IInventoryItemSharedDataObject item);

        IInventoryItemSharedGameData ReinitNewInventoryItemGameData(IInventoryItemSharedGameData item);

        IInventoryItemSharedGameData ReinitNewInventoryItemGameData(IInventoryItemSharedDataObject item);

        /// <summary>
        /// These level methods take an item name and numbers, with no inventory.
        /// </summary>
        int GetMaxLevelForItem(string itemName);

        int GetNeededXPForNextItemLevel(string itemName, int level);

        /// <summary>
        /// Takes the current level, the old XP and a delta, and returns a LevelUpInformation.
        /// </summary>
        LevelUpInformation GetLevelUps(string itemName, int currentLevel, int oldXP, int delta);

        /// <summary>
        /// Takes the XP already progressed and the XP needed for the next level, as
        /// GetNeededXPForNextItemLevel gives it.
        /// </summary>
        int GetLevelUpCostForItem(string itemName, int level, int xpProgresed, int neededXpForNextItemLevel);

        /// <summary>
        /// Both adds and updates a timer; uniqueId lets one item name hold several timers, and
        /// RemoveTimer and UpdateTimerDuration match on it in the same way.
        /// </summary>
        TimerSharedGameData AddOrUpdateTimer(InventorySharedGameData inventory, string itemName, long startTimeStamp, string uniqueId = "");

        bool RemoveTimer(InventorySharedGameData inventory, string itemName, string uniqueId = "");

        void UpdateTimerDuration(InventorySharedGameData inventory, string itemName, int duration, string uniqueId = "");

        /// <summary>
        /// Takes no inventory, only a list of items, and returns a list of items.
        /// </summary>
        List<IInventoryItemSharedGameData> ResolveContainers(List<IInventoryItemSharedGameData> items);
    }
}
