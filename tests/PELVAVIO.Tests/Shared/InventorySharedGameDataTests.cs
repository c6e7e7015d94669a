/*
 * Checks that an inventory's in-memory item groups stay matched with its saved data object when
 * items are added and removed, when items are rebuilt from saved entries, and when collection
 * rewards are queued and claimed. Each test gets a fresh inventory from the constructor. That
 * inventory is built on a balancing service holding only the one inventory entry it names, so no
 * test sees another's items or rewards.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Services;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using Xunit;

namespace PELVAVIO.Tests.Shared
{
    public class InventorySharedGameDataTests
    {
        private readonly InventorySharedGameData m_inventory;
        /// <summary>
        /// Currency balancing used only by the first test, where it is paired with a saved object
        /// of the same NameId so the game data and its saved data agree.
        /// </summary>
        private readonly BasicItemBalancingData m_gold = new BasicItemBalancingData { NameId = "item_currency_soft", ItemType = InventoryItemType.Currency };

        public InventorySharedGameDataTests()
        {
            BalancingDataService balancing = new BalancingDataService()
                .SetBalancingDataList(new List<InventoryBalancingData> { new InventoryBalancingData { NameId = "player_start_inventory" } });
            // The name passed here is the only InventoryBalancingData entry registered above.
            m_inventory = new InventorySharedGameData("player_start_inventory", balancing.GetBalancingDataProvider<InventoryBalancingData>());
        }

        [Fact]
        public void AddedAndRemovedItemsStayInStepWithTheSavedData()
        {
            var item = new BasicItemSharedGameData(m_gold, new BasicItemSharedDataObject { NameId = m_gold.NameId, Value = 100 });

            m_inventory.AddNewItemToInventory(item);
            // Items groups entries by item type, and the test expects the very instance that was
            // added, not a copy.
            Assert.Same(item, Assert.Single(m_inventory.Items[InventoryItemType.Currency]));
            Assert.Equal(100, Assert.Single(m_inventory.Data.BasicItems).Value);

            // The first removal reports true and clears the entry from both Items and
            // Data.BasicItems; the second removal at the end finds nothing and reports false.
            Assert.True(m_inventory.RemoveItemFromInventory(item));
            Assert.Empty(m_inventory.Items[InventoryItemType.Currency]);
            Assert.Empty(m_inventory.Data.BasicItems);
            Assert.False(m_inventory.RemoveItemFromInventory(item));
        }

        [Fact]
        public void ASavedNonStackableItemIsRebuiltInItsOwnCategoryOnly()
        {
            var friendship = new NonStackableItemBalancingData { NameId = "item_levelable_friendship", ItemType = InventoryItemType.LevelableNonStacking };
            // The friendship item is registered under both the generic item provider and the
            // non-stackable provider, because the inventory service takes a separate provider for
            // each.
            BalancingDataService balancing = new BalancingDataService()
                .SetBalancingDataList(new List<IInventoryItemBalancingData> { friendship })
                .SetBalancingDataList(new List<NonStackableItemBalancingData> { friendship });
            ErrorLog log;
            // Rebuilding needs an inventory service bound to the inventory; only its Inventory
            // member is used here.
            m_inventory.SetInventoryService(new SharedServices(balancing, new Random(1), ErrorLog.Create(out log), new FixedClock()).Inventory);
            m_inventory.Data.NonStackableItems.Add(new NonStackableItemSharedDataObject { NameId = friendship.NameId });

            // FillDictionary rebuilds Items from the given saved data; the entry is expected under
            // the category set in its balancing ItemType and under no other non-stacking category.
            m_inventory.FillDictionary(m_inventory.Data);
            Assert.Single(m_inventory.Items[InventoryItemType.LevelableNonStacking]);
            Assert.Empty(m_inventory.Items[InventoryItemType.PointsNonStacking]);
        }

        [Fact]
        public void CollectionRewardsAreQueuedOnceAndClaimedOnce()
        {
            var claimed = new List<int>();
            // Each claimed reward id raised by the event is appended here, so duplicate claims
            // would show up as repeated entries.
            m_inventory.FlockerCollectionRewardClaimed += claimed.Add;

            // Adding id 4 twice and id 0 once leaves a single 4 in CollectedFlockers: the
            // duplicate and the 0 are not recorded.
            m_inventory.AddFlockerToCollection(4);
            m_inventory.AddFlockerToCollection(4);
            m_inventory.AddFlockerToCollection(0);
            Assert.Equal(new[] { 4 }, m_inventory.Data.CollectedFlockers);

            // Claiming 4 twice raises the event only once and empties the unclaimed list.
            m_inventory.ClaimFlockerCollectionReward(4);
            m_inventory.ClaimFlockerCollectionReward(4);
            Assert.Equal(new[] { 4 }, claimed);
            Assert.Empty(m_inventory.Data.UnclaimedFlockerCollectionRewards);
        }
    }
}
