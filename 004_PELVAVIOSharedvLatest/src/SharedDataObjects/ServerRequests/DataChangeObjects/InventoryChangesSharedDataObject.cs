/*
 * Records inventory changes as protobuf-serializable lists and can replay such a record onto an
 * inventory. ObserveInventoryChanges attaches handlers to an InventorySharedGameData's events,
 * runs a caller's action, and turns each event into entries: gains and levelable changes become
 * copied data objects whose Value is the change, other losses become ItemRemoveInfo entries, and
 * timer and collection events fill their own lists. ApplyChangesOnInventory reads the lists back
 * in a fixed order: removals, then item deltas, then timers, then collection updates.
 * GetCurrencyChanges and MergeWithOtherChanges summarize or combine records, and ToString gives
 * the text that observation logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects
{
    /// <summary>
    /// The ProtoMember numbers on the properties below are the protobuf field tags. Changing or
    /// reusing one breaks reading data written with the old numbering.
    /// </summary>
    [ProtoContract]
    public class InventoryChangesSharedDataObject
    {
        /// <summary>
        /// Each backing list is created at its declaration, so every list property starts non-null.
        /// The constructor then replaces eight of these with fresh empty lists, while both timer
        /// lists and both claimed-reward lists keep the instances made here.
        /// </summary>
        private List<BasicItemSharedDataObject> m_basicItems               = new List<BasicItemSharedDataObject    > ();
        private List<QuestItemSharedDataObject> m_questItems               = new List<QuestItemSharedDataObject    > ();
        private List<FlockerPartItemSharedDataObject> m_flockerParts       = new List<FlockerPartItemSharedDataObject    > ();
        private List<FlockerSharedDataObject> m_flockers                   = new List<FlockerSharedDataObject      > ();
        private List<ItemRemoveInfo> m_removedItems                        = new List<ItemRemoveInfo               > ();
        private List<TimerSharedDataObject> m_timerChanges                 = new List<TimerSharedDataObject        > ();
        private List<TimerReference> m_timerRemoves                        = new List<TimerReference               > ();
        private List<NonStackableItemSharedDataObject> m_nonStackableItems = new List<NonStackableItemSharedDataObject> ();

        /// <summary>
        /// These four int lists hold collection ids exactly as the inventory's collection events
        /// report them. Duplicates are kept, and the ids are passed on unchanged to the inventory's
        /// collection methods when the record is applied.
        /// </summary>
        private List<int>                              m_flockerCollectionAdditions = new List<int>();
        private List<int>                              m_pigCollectionAdditions    = new List<int>();
        private List<int>                              m_claimedFlockerCollectionRewards = new List<int>();
        private List<int>                              m_claimedPigCollectionRewards = new List<int>();

        public InventoryChangesSharedDataObject ()
        {
            FlockerParts           = new List<FlockerPartItemSharedDataObject    > ();
            Flockers               = new List<FlockerSharedDataObject            > ();
            QuestItems             = new List<QuestItemSharedDataObject          > ();
            BasicItems             = new List<BasicItemSharedDataObject          > ();
            RemovedItems           = new List<ItemRemoveInfo                     > ();
            NonStackableItems      = new List<NonStackableItemSharedDataObject > ();
            FlockerCollectionAdditions = new List<int>();
            PigCollectionAdditions = new List<int>();
        }

        /// <summary>
        /// Writes one line per category, with the header present even when the list is empty. Item
        /// entries show name, value and level; flocker, non-stackable and removal entries add their
        /// unique or key id, and timers show their start timestamp. ObserveInventoryChanges logs
        /// this text after every observation.
        /// </summary>
        public override string ToString ()
        {
            var builder = new StringBuilder("[InventoryChangesSharedDataObject] ");

            builder.AppendLine().Append("BasicItems:");

            foreach (var basicItem in BasicItems) {
                builder.Append(" ").Append(basicItem.NameId).Append(" ").Append(basicItem.Value).Append(" Level: ").Append(basicItem.Level);
            }
            builder.AppendLine().Append("QuestItems:");
            foreach (var questItem in QuestItems) {
                builder.Append(" ").Append(questItem.NameId).Append(" ").Append(questItem.Value).Append(" Level: ").Append(questItem.Level);
            }

            builder.AppendLine().Append("FlockerParts:");
            foreach (var basicItem in FlockerParts) {
                builder.Append(" ").Append(basicItem.NameId).Append(" ").Append(basicItem.Value).Append(" Level: ").Append(basicItem.Level);
            }

            builder.AppendLine().Append("Flockers:");
            foreach (var flocker in Flockers) {
                builder.Append(" ").Append("UniqueId: ").Append(flocker.UniqueId).Append(" ").Append(flocker.NameId).Append(" ").Append(flocker.Value).Append(" Level: ").Append(flocker.Level);
            }

            builder.AppendLine().Append("NonStackables:");
            foreach (var flocker in NonStackableItems) {
                builder.Append(" ").Append("KeyId: ").Append(flocker.KeyId).Append(" ").Append(flocker.NameId).Append(" ").Append(flocker.Value).Append(" Level: ").Append(flocker.Level);
            }

            builder.AppendLine().Append("Removals:");
            foreach (var removeItem in RemovedItems) {
                builder.Append(" ").Append(removeItem.NameId).Append(" ").Append(removeItem.Amount).Append(" Unique: ").Append(removeItem.UniqueId);
            }

            builder.AppendLine().Append("Timer changes:");
            foreach (var change in TimerChanges) {
                builder.Append(" ").Append(change.NameId).Append(" ").Append(change.StartTimeStamp);
            }

            builder.AppendLine().Append("Timer removes:");
            foreach (var removed in TimerRemoves) {
                builder.Append(" ").Append(removed.NameId).Append(" Unique Id: ").Append(removed.UniqueId);
            }

            builder.AppendLine().Append("Flocker collection additions:");
            foreach (var id in FlockerCollectionAdditions) {
                builder.Append(" ").Append(id);
            }

            builder.AppendLine().Append("Pig collection additions:");
            foreach (var id in PigCollectionAdditions) {
                builder.Append(" ").Append(id);
            }

            builder.AppendLine().Append("Claimed flocker collection rewards:");
            foreach (var id in ClaimedFlockerCollectionRewards) {
                builder.Append(" ").Append(id);
            }

            builder.AppendLine().Append("Claimed pig collection rewards:");
            foreach (var id in ClaimedPigCollectionRewards) {
                builder.Append(" ").Append(id);
            }
            
            return builder.ToString();
        }

        /// <summary>
        /// Each setter stores the given list reference itself rather than a copy, so a list
        /// assigned from outside is shared with whoever passed it in.
        /// </summary>
        [ProtoMember(1)]
        public List<BasicItemSharedDataObject> BasicItems {
            get {
                return m_basicItems;
            }
            set {
                m_basicItems = value;
            }
        }

        [ProtoMember(2)]
        public List<NonStackableItemSharedDataObject> NonStackableItems {
            get {
                return m_nonStackableItems;
            }
            set {
                m_nonStackableItems = value;
            }
        }

        [ProtoMember(3)]
        public List<QuestItemSharedDataObject> QuestItems {
            get {
                return m_questItems;
            }
            set {
                m_questItems = value;
            }
        }

        [ProtoMember(4)]
        public List<FlockerPartItemSharedDataObject> FlockerParts {
            get {
                return m_flockerParts;
            }
            set {
                m_flockerParts = value;
            }
        }

        [ProtoMember(5)]
        public List<FlockerSharedDataObject> Flockers {
            get {
                return m_flockers;
            }
            set {
                m_flockers = value;
            }
        }

        [ProtoMember(6)]
        public List<ItemRemoveInfo> RemovedItems {
            get {
                return m_removedItems;
            }
            set {
                m_removedItems = value;
            }
        }

        [ProtoMember(7)]
        public List<TimerSharedDataObject> TimerChanges {
            get {
                return m_timerChanges;
            }
            set {
                m_timerChanges = value;
            }
        }

        [ProtoMember(8)]
        public List<TimerReference> TimerRemoves {
            get {
                return m_timerRemoves;
            }
            set {
                m_timerRemoves = value;
            }
        }

        [ProtoMember(9)]
        public List<int> FlockerCollectionAdditions
        {
            get
            {
                return m_flockerCollectionAdditions;
            }
            set
            {
                m_flockerCollectionAdditions = value;
            }
        }

        [ProtoMember(10)]
        public List<int> PigCollectionAdditions
        {
            get
            {
                return m_pigCollectionAdditions;
            }
            set
            {
                m_pigCollectionAdditions = value;
            }
        }
        [ProtoMember(11)]
        public List<int> ClaimedFlockerCollectionRewards
        {
            get
            {
                return m_claimedFlockerCollectionRewards;
            }
            set
            {
                m_claimedFlockerCollectionRewards = value;
            }
        }

        [ProtoMember(12)]
        public List<int> ClaimedPigCollectionRewards
        {
            get
            {
                return m_claimedPigCollectionRewards;
            }
            set
            {
                m_claimedPigCollectionRewards = value;
            }
        }

        /// <summary>
        /// Sums the net currency change per NameId. BasicItems values and RemovedItems amounts
        /// (stored negative) are added. Names with no balancing data, or whose ItemType is not Currency,
        /// are skipped. For example, two BasicItems entries for one name with values 5 and 3 give
        /// 8. An object with no currency entries gives an empty dictionary.
        /// </summary>
        public Dictionary<string, int> GetCurrencyChanges(IBalancingDataProvider<IInventoryItemBalancingData> itemBalancingDataProvider)
        {
			// The same name can appear many times in both lists, so amounts are accumulated per
			// NameId. For example, a BasicItems entry of 10 and a RemovedItems entry of -4 for one
			// currency give 6.
			var dictionary = new Dictionary<string, int>();
            IInventoryItemBalancingData itemBalancingData = null;

            foreach (var sharedDataObjectBasic in BasicItems)
            {
                // The out variable is reset before each lookup, so a failed lookup never reuses
                // the previous item's balancing data in the type check.
                itemBalancingData = null;
                if(!itemBalancingDataProvider.TryGetBalancingData(sharedDataObjectBasic.NameId, out itemBalancingData) || itemBalancingData.ItemType != InventoryItemType.Currency) {
                    continue;
                }

                // A name that is already present is summed into its existing entry, and a new name
                // is inserted with its first amount.
                if (dictionary.ContainsKey(sharedDataObjectBasic.NameId))
                {
                    dictionary[sharedDataObjectBasic.NameId] += sharedDataObjectBasic.Value;
                }
                else
                {
                    dictionary.Add(sharedDataObjectBasic.NameId, sharedDataObjectBasic.Value);
                }
            }


            // RemovedItems entries hold the amount exactly as it was reported when the removal was
            // observed, which is negative.
            foreach (var sharedDataObjectBasic in RemovedItems)
            {
                itemBalancingData = null;
                if (!itemBalancingDataProvider.TryGetBalancingData(sharedDataObjectBasic.NameId, out itemBalancingData) || itemBalancingData.ItemType != InventoryItemType.Currency)
                {
                    continue;
                }

                // Removals are folded into the same dictionary, so gains and losses of one
                // currency net out.
                if (dictionary.ContainsKey(sharedDataObjectBasic.NameId))
                {
                    dictionary[sharedDataObjectBasic.NameId] += sharedDataObjectBasic.Amount;
                }
                else
                {
                    dictionary.Add(sharedDataObjectBasic.NameId, sharedDataObjectBasic.Amount);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Appends every list of this object onto the matching list of other and returns other, so
        /// this object is left unchanged. In each list, other's own entries come first and this
        /// object's entries follow them. The element objects themselves are shared by reference
        /// between the two records.
        /// </summary>
        public InventoryChangesSharedDataObject MergeWithOtherChanges(InventoryChangesSharedDataObject other)
        {
            other.BasicItems.AddRange(BasicItems);
            other.ClaimedFlockerCollectionRewards.AddRange(ClaimedFlockerCollectionRewards);
            other.ClaimedPigCollectionRewards.AddRange(ClaimedPigCollectionRewards);
            other.FlockerCollectionAdditions.AddRange(FlockerCollectionAdditions);
            other.FlockerParts.AddRange(FlockerParts);
            other.Flockers.AddRange(Flockers);
            other.NonStackableItems.AddRange(NonStackableItems);
            other.PigCollectionAdditions.AddRange(PigCollectionAdditions);
            other.QuestItems.AddRange(QuestItems);
            other.RemovedItems.AddRange(RemovedItems);
            other.TimerChanges.AddRange(TimerChanges);
            other.TimerRemoves.AddRange(TimerRemoves);
            return other;
        }

        /// <summary>
        /// Records only the events that the inventory raises while inventoryModifyingActions runs,
        /// and returns that action's result. Entries are appended to this object's lists, so
        /// calling it repeatedly on the same object accumulates changes from every run.
        /// </summary>
        public bool ObserveInventoryChanges(
                Func<bool>                 inventoryModifyingActions,
                InventorySharedGameData    inventory,
                ILogger                    logger
        )
        {
            var result = true;
            // Each lambda is kept in a local so that the same delegate instance can be removed
            // later. A second lambda written at the unsubscribe step would not match the one
            // subscribed, and the handler would stay attached.
            Action<InventoryItemType, IInventoryItemSharedGameData, int> onInventoryOfTypeChanged = (type, data, amount) => OnInventoryOfTypeChanged(type, data, amount, logger);
            Action<TimerSharedGameData> onTimerChanged = (timer) => OnTimerChanged(timer, logger);
            Action<string, string> onTimerRemoved = (timerName, timerUniqueId) => OnTimerRemoved(timerName, timerUniqueId, logger);
            Action<int> onFlockerCollectionAddition = (id) => OnFlockerCollectionAddition(id, logger);
            Action<int> onPigCollectionAddition = (id) => OnPigCollectionAddition(id, logger);
            Action<int> onClaimFlockerCollectionReward = (id) => OnClaimFlockerCollectionReward(id, logger);
            Action<int> onClaimPigCollectionReward = (id) => OnClaimPigCollectionReward(id, logger);

            inventory.InventoryOfTypeChanged           += onInventoryOfTypeChanged;
            inventory.TimerChanged                     += onTimerChanged;
            inventory.TimerRemoved                     += onTimerRemoved;
            inventory.FlockerAddedToCollection         += onFlockerCollectionAddition;
            inventory.PigAddedToCollection             += onPigCollectionAddition;
            inventory.FlockerCollectionRewardClaimed   += onClaimFlockerCollectionReward;
            inventory.PigCollectionRewardClaimed       += onClaimPigCollectionReward;
            // With no action, result stays true and nothing is recorded, but the handlers are
            // still attached and detached and the log is still written.
            if (inventoryModifyingActions != null)
            {
                result = inventoryModifyingActions.Invoke();
            }
            // Detaching here stops later inventory events from being appended to this record after
            // the observed action has finished.
            inventory.InventoryOfTypeChanged           -= onInventoryOfTypeChanged;
            inventory.TimerChanged                     -= onTimerChanged;
            inventory.TimerRemoved                     -= onTimerRemoved;
            inventory.FlockerAddedToCollection         -= onFlockerCollectionAddition;
            inventory.PigAddedToCollection             -= onPigCollectionAddition;
            inventory.FlockerCollectionRewardClaimed   -= onClaimFlockerCollectionReward;
            inventory.PigCollectionRewardClaimed       -= onClaimPigCollectionReward;

            logger.Log(ToString());
            return result;
        }


        /// <summary>
        /// Sorts one inventory event into either a copied change entry or a removal entry. The type
        /// argument comes from the event, while the levelable checks read the item's own balancing
        /// type.
        /// </summary>
        private void OnInventoryOfTypeChanged(
            InventoryItemType          type,
            IInventoryItemSharedGameData item,
            int                        value,
            ILogger                    logger)
        {
            logger.Log(GetType(), "Got Inventory change: " + item.ItemBalancing.NameId + " value: " + value);
            
            // Gains and zero changes, plus any change to a Levelable or LevelableNonStacking item,
            // are recorded as copied data through AddChange. Because of this, a levelable item's
            // negative change lands in BasicItems or NonStackableItems rather than RemovedItems.
            if (value >= 0 ||
                item.ItemBalancing.ItemType == InventoryItemType.Levelable ||
                item.ItemBalancing.ItemType == InventoryItemType.LevelableNonStacking
            )
            {
                // Flocker events are recorded as changes only when positive. A Flocker event with
                // value 0 is dropped, because it also fails the later value < 0 test.
                if (type != InventoryItemType.Flocker || value > 0)
                {
                    AddChange(item, value);
                }
            }
            else if(value < 0)
            {
                // A negative flocker change keeps the flocker's UniqueId, which lets
                // ApplyChangesOnInventory remove that exact flocker. For example, value -1 on a
                // flocker with UniqueId 7 gives NameId, Amount -1 and UniqueId 7.
                if (type == InventoryItemType.Flocker)
                {
                    var flockerData = item as FlockerSharedGameData;
                    if (flockerData != null)
                    {
                        RemovedItems.Add(new ItemRemoveInfo
                            {
                                NameId = item.ItemBalancing.NameId,
                                Amount = value,
                                UniqueId = flockerData.Data.UniqueId,
                            });
                        // Returning here prevents the generic name-only removal below from adding
                        // a second entry for the same event.
                        return;
                    }
                }

                // Any other loss is stored by name with its negative amount, for example -3 for a
                // currency, and the UniqueId is left at its default.
                RemovedItems.Add(new ItemRemoveInfo
                {
                    NameId = item.ItemBalancing.NameId,
                    Amount = value
                });
            }
        }

        /// <summary>
        /// Stores a reference to the timer's current Data object through AddTimerChange.
        /// </summary>
        private void OnTimerChanged(TimerSharedGameData timer, ILogger logger)
        {
            logger.Log(GetType(), "Timer: " + timer.Data.NameId + " changed!");
            AddTimerChange(timer);
        }

        /// <summary>
        /// Records the removed timer by name and unique id, which is enough for
        /// ApplyChangesOnInventory to call RemoveTimer later.
        /// </summary>
        private void OnTimerRemoved(string timerNameId, string timerUniqueId, ILogger logger)
        {
            logger.Log(GetType(), "Timer: " + timerNameId + " removed!");
            AddTimerRemove(timerNameId, timerUniqueId);
        }

        /// <summary>
        /// Each collection handler logs the event and appends the id to its matching list, without
        /// checking for duplicates.
        /// </summary>
        private void OnFlockerCollectionAddition(int id, ILogger logger)
        {
            logger.Log(GetType(), "Collection: Flocker added: " + id);
            FlockerCollectionAdditions.Add(id);
        }

        private void OnPigCollectionAddition(int id, ILogger logger)
        {
            logger.Log(GetType(), "Collection: Pig added: " + id);
            PigCollectionAdditions.Add(id);
        }

        private void OnClaimFlockerCollectionReward(int id, ILogger logger)
        {
            logger.Log(GetType(), "Collection: Flocker reward claimed: " + id);
            ClaimedFlockerCollectionRewards.Add(id);
        }

        private void OnClaimPigCollectionReward(int id, ILogger logger)
        {
            logger.Log(GetType(), "Collection: Pig reward claimed: " + id);
            ClaimedPigCollectionRewards.Add(id);
        }

        /// <summary>
        /// Removals are applied before the Synch calls, then timers, then collections. A removal
        /// entry therefore acts on the inventory as it stood before the record's additions are
        /// merged in.
        /// </summary>
        public void ApplyChangesOnInventory(InventorySharedGameData inventory, IInventoryService inventoryService, ITimingService timingService)
        {
            foreach (var itemRemoveInfo in RemovedItems) {
                // A positive UniqueId marks a flocker removal recorded by
                // OnInventoryOfTypeChanged. Such an entry is matched by identity across the whole
                // Flocker list rather than by name.
                if(itemRemoveInfo.UniqueId > 0) {
                    // The loop runs from the end of the list so that removing an element does not
                    // shift the indices of the elements still to be checked.
                    for(int i = inventory.Items[InventoryItemType.Flocker].Count - 1; i >= 0; i--) {
                        var iterItem = inventory.Items[InventoryItemType.Flocker][i];
                        var iterData = iterItem as FlockerSharedGameData;
                        if(iterData != null && iterData.Data.UniqueId == itemRemoveInfo.UniqueId) {
                            inventory.RemoveItemFromInventory(iterData);
                            // The item-changed and inventory-changed events are raised after the
                            // flocker has been removed from the inventory, each with the negative
                            // amount.
                            iterData.RaiseItemDataChanged(itemRemoveInfo.Amount);
                            inventory.RaiseInventoryChanged(iterData.ItemBalancing.ItemType, iterData, itemRemoveInfo.Amount);
                        }
                    }
                } else {
                    IInventoryItemSharedGameData itemSharedGameData = null;

                    // A name-only removal for an item that is not in the inventory is skipped
                    // silently.
                    if (!inventoryService.TryGetItemGameData(inventory, itemRemoveInfo.NameId, out itemSharedGameData))
                    {
                        continue;
                    }

                    // Amount is negative, so this subtracts. For example, Value 5 with Amount -5
                    // gives 0, and the item then becomes eligible for removal below.
                    itemSharedGameData.ItemData.Value += itemRemoveInfo.Amount;

                    itemSharedGameData.RaiseItemDataChanged(itemRemoveInfo.Amount);
                    inventory.RaiseInventoryChanged(itemSharedGameData.ItemBalancing.ItemType, itemSharedGameData, itemRemoveInfo.Amount);
                    // The item stays in the inventory unless its value reached exactly 0 and the
                    // service says items of this type are removed when empty. A value left
                    // negative or positive keeps the item.
                    if (itemSharedGameData.ItemData.Value != 0 ||
                        !inventoryService.ShouldItemBeRemovedFromInventoryWhenEmpty(itemSharedGameData.ItemBalancing.ItemType)
                        )
                    {
                        continue;
                    }

                    inventory.RemoveItemFromInventory(itemSharedGameData);
                }
            }

            // The same BasicItems list is passed to both the basic-item and the NPC-item synch, so
            // each of those routines sees every basic entry.
            BasicItemSharedGameData.SynchBasicItemSharedDataDeltas(inventory, inventoryService, BasicItems);
            NpcItemSharedGameData.SynchBasicItemSharedDataDeltas(inventory, inventoryService, BasicItems);
            NonStackableItemSharedGameData.SynchNonStackableItemSharedDataDeltas(inventory, inventoryService, NonStackableItems);
            QuestItemSharedGameData.SynchQuestItemsSharedDataDeltas(inventory, inventoryService, QuestItems);
            FlockerPartItemSharedGameData.SynchFlockerPartItemsSharedDataDeltas(inventory, inventoryService, FlockerParts);
            FlockerSharedGameData.SynchFlockersSharedDataDeltas(inventory, inventoryService, Flockers);

            
            // Timer removals run before timer changes, so a timer listed in both is handed to
            // AddOrUpdateTimer after RemoveTimer has already been called for it.
            foreach (var timerRemove in TimerRemoves)
            {
                inventoryService.RemoveTimer(inventory, timerRemove.NameId, timerRemove.UniqueId);
            }

            foreach (var timerChange in TimerChanges)
            {
                // The start timestamp is set first and the duration is updated second, both keyed
                // by name and unique id.
                inventoryService.AddOrUpdateTimer(inventory, timerChange.NameId, timerChange.StartTimeStamp, timerChange.UniqueId);
                inventoryService.UpdateTimerDuration(inventory, timerChange.NameId, timerChange.DurationInSec, timerChange.UniqueId);
            }

            // Collection additions are applied first, and then the claimed reward ids are passed
            // to the removal methods, each list in the order it was recorded.
            inventory.ApplyFlockerCollectionAdditions(FlockerCollectionAdditions);
            inventory.ApplyPigCollectionAdditions(PigCollectionAdditions);
            inventory.RemoveFlockerCollectionRewards(ClaimedFlockerCollectionRewards);
            inventory.RemovePigCollectionRewards(ClaimedPigCollectionRewards);
        }

        /// <summary>
        /// Adds each item's current data object, rather than a delta, to the matching list. This
        /// differs from AddChange, which records a new copy that carries the change amount.
        /// </summary>
        public void FillChangesContainer(List<IInventoryItemSharedGameData> changes)
        {
            foreach (var change in changes)
            {
                AddSingleChange(change);
            }
        }

        /// <summary>
        /// The ItemData object itself is added here, so later changes to that object also show up
        /// in this record.
        /// </summary>
        private void AddSingleChange(IInventoryItemSharedGameData item)
        {
            switch (item.ItemBalancing.ItemType)
            {
                // None, Container and PowerUp items record nothing, while any value outside the
                // listed cases throws.
                case InventoryItemType.None:
                    break;

                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.UnlockNpc:
                    BasicItems.Add(item.ItemData as BasicItemSharedDataObject);
                    break;

                case InventoryItemType.Flocker:
                    Flockers.Add(item.ItemData as FlockerSharedDataObject);
                    break;

                case InventoryItemType.Quest:
                    QuestItems.Add(item.ItemData as QuestItemSharedDataObject);
                    break;

                case InventoryItemType.Container:
                    // Not implemeted
                    break;

                case InventoryItemType.PowerUp:
                    // Not implemented
                    break;

                case InventoryItemType.FlockerParts:
                    FlockerParts.Add(item.ItemData as FlockerPartItemSharedDataObject);
                    break;

                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:
                    NonStackableItems.Add(item.ItemData as NonStackableItemSharedDataObject);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Stores timer.Data by reference, so the entry reflects the timer's state at the time it
        /// is serialized or applied.
        /// </summary>
        public void AddTimerChange(TimerSharedGameData timer)
        {
            TimerChanges.Add(timer.Data);
        }

        /// <summary>
        /// Builds a reference that holds only the name and unique id, which is what RemoveTimer
        /// needs.
        /// </summary>
        public void AddTimerRemove(string nameId, string uniqueId)
        {
            TimerRemoves.Add(new TimerReference {NameId = nameId, UniqueId = uniqueId});
        }

        /// <summary>
        /// Records a new copy of the item's data whose Value is the given change instead of the
        /// item's stored total. For example, an item holding 10 that gains 3 is recorded with Value
        /// 3. Types are routed the same way as in AddSingleChange.
        /// </summary>
        public void AddChange(IInventoryItemSharedGameData item, int value)
        {
            switch (item.ItemBalancing.ItemType)
            {
                case InventoryItemType.None:
                    break;

                case InventoryItemType.Currency:
                case InventoryItemType.Unlock:
                case InventoryItemType.Levelable:
                case InventoryItemType.UnlockNpc:
                    BasicItems.Add(AddNewBasicItemDataChange(item.ItemData as BasicItemSharedDataObject, value));
                    break;

                case InventoryItemType.Flocker:
                    Flockers.Add(AddNewFlockerDataChange(item.ItemData as FlockerSharedDataObject, value));
                    break;

                case InventoryItemType.Quest:
                    QuestItems.Add(AddNewQuestItemDataChange(item.ItemData as QuestItemSharedDataObject, value));
                    break;

                case InventoryItemType.Container:
                    // Not implemeted
                    break;

                case InventoryItemType.PowerUp:
                    // Not implemented
                    break;

                case InventoryItemType.FlockerParts:
                    FlockerParts.Add(AddNewFlockerPartItemDataChange(item.ItemData as FlockerPartItemSharedDataObject, value));
                    break;

                case InventoryItemType.LevelableNonStacking:
                case InventoryItemType.PointsNonStacking:
                    NonStackableItems.Add(AddNewNonStackableItemDataChange(item.ItemData as NonStackableItemSharedDataObject, value));
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Copies the identifying fields, including KeyId, and replaces Value with the change
        /// amount.
        /// </summary>
        private NonStackableItemSharedDataObject AddNewNonStackableItemDataChange(NonStackableItemSharedDataObject nonStackableItemSharedDataObject, int value)
        {
            return new NonStackableItemSharedDataObject
            {
                IsNew = nonStackableItemSharedDataObject.IsNew,
                Level = nonStackableItemSharedDataObject.Level,
                NameId = nonStackableItemSharedDataObject.NameId,
                Value = value,
                KeyId = nonStackableItemSharedDataObject.KeyId
            };
        }

        private BasicItemSharedDataObject AddNewBasicItemDataChange(BasicItemSharedDataObject basicItemSharedDataObject, int value)
        {
            return new BasicItemSharedDataObject
            {
                IsNew = basicItemSharedDataObject.IsNew,
                Level = basicItemSharedDataObject.Level,
                NameId = basicItemSharedDataObject.NameId,
                Value = value
            };
        }

        /// <summary>
        /// Besides the common fields, this copies UniqueId, experience, the shiny flags, skill
        /// level and prestige values, so the recorded flocker can be matched and restored as a
        /// whole.
        /// </summary>
        private FlockerSharedDataObject AddNewFlockerDataChange(FlockerSharedDataObject basicItemSharedDataObject, int value)
        {
            return new FlockerSharedDataObject
            {
                IsNew = basicItemSharedDataObject.IsNew,
                Level = basicItemSharedDataObject.Level,
                NameId = basicItemSharedDataObject.NameId,
                Value = value,
                Experience = basicItemSharedDataObject.Experience,
                IsShinyExp = basicItemSharedDataObject.IsShinyExp,
                IsShinyGold = basicItemSharedDataObject.IsShinyGold,
                UniqueId = basicItemSharedDataObject.UniqueId,
                SkillLevel = basicItemSharedDataObject.SkillLevel,
                PrestigeLevel = basicItemSharedDataObject.PrestigeLevel,
                PrestigeExperience = basicItemSharedDataObject.PrestigeExperience
            };
        }

        /// <summary>
        /// Quest and flocker-part copies carry only IsNew, Level and NameId, with Value set to the
        /// change.
        /// </summary>
        private QuestItemSharedDataObject AddNewQuestItemDataChange(QuestItemSharedDataObject basicItemSharedDataObject, int value)
        {
            return new QuestItemSharedDataObject
            {
                IsNew = basicItemSharedDataObject.IsNew,
                Level = basicItemSharedDataObject.Level,
                NameId = basicItemSharedDataObject.NameId,
                Value = value
            };
        }

        private FlockerPartItemSharedDataObject AddNewFlockerPartItemDataChange(FlockerPartItemSharedDataObject basicItemSharedDataObject, int value)
        {
            return new FlockerPartItemSharedDataObject
            {
                IsNew = basicItemSharedDataObject.IsNew,
                Level = basicItemSharedDataObject.Level,
                NameId = basicItemSharedDataObject.NameId,
                Value = value,
            };
        }
    }
}
