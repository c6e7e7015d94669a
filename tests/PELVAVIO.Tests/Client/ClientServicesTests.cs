/*
 * Builds a small item and loot balancing set in the constructor and wires the client inventory
 * service, the shared requirement service and the client loot service over it in the order each
 * needs the one before. It also makes one player whose inventory is read through that inventory
 * service. Each test checks one seam: which game-data class a new item becomes, what happens to an
 * item with no balancing, that an inventory works on its saved data in place, how chest loot
 * opens, and how a requirement holds back a loot entry until the player owns a key. xUnit builds a
 * new instance for each test, so no test sees another's items.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Client.Logic.InventoryService;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Logic.RequirementService;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Tests.Shared;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    /// <summary>
    /// The client-only inventory and loot services with the shared requirement service, joined as
    /// DIContainerLogic joins them, on balancing built here.
    /// </summary>
    [Collection("EngineHost")]
    public class ClientServicesTests
    {
        /// <summary>
        /// Passed as the clock to both the inventory and the requirement service.
        /// </summary>
        private readonly FixedClock m_clock = new FixedClock();
        /// <summary>
        /// Set by ErrorLog.Create in the constructor; the unknown-item test reads its Errors to
        /// find the reported id.
        /// </summary>
        private readonly ErrorLog m_log;
        /// <summary>
        /// Filled once in the constructor; every provider handed to the services comes from it, so
        /// all three services read the same lists.
        /// </summary>
        private readonly BalancingDataService m_balancing = new BalancingDataService();
        private readonly IInventoryService m_inventory;
        private readonly IRequirementService m_requirements;
        private readonly ILootService m_loot;
        /// <summary>
        /// Holds the inventory built over the empty "player_inventory" data; loot generation and
        /// requirement checks both read items from it.
        /// </summary>
        private readonly PlayerSharedGameData m_player;

        public ClientServicesTests()
        {
            // The logger's Log and Error delegates go to both client services, and every error
            // they report is collected in m_log.
            ILogger logger = ErrorLog.Create(out m_log);
            // One entry for each row of the type theory below; the flocker entry sets no ItemType.
            var items = new List<IInventoryItemBalancingData>
            {
                new BasicItemBalancingData { NameId = "item_gold", ItemType = InventoryItemType.Currency },
                new BasicItemBalancingData { NameId = "item_key", ItemType = InventoryItemType.Unlock },
                new NpcItemBalancingData { NameId = "item_npc_merchant", ItemType = InventoryItemType.UnlockNpc },
                new ContainerItemBalancingData { NameId = "item_cont_chest_wood", ItemType = InventoryItemType.Container },
                new QuestItemBalancingData { NameId = "item_quest_map", ItemType = InventoryItemType.Quest },
                new FlockerBalancingData { NameId = "flocker_red" },
                new FlockerPartItemBalancingData { NameId = "item_part_red", ItemType = InventoryItemType.FlockerParts },
                new NonStackableItemBalancingData { NameId = "item_levelable_friendship", ItemType = InventoryItemType.LevelableNonStacking }
            };
            // The full list is registered under IInventoryItemBalancingData and chosen subsets
            // again under their own types, because the services ask for one provider per type.
            // loot_chest draws item_gold (amount 10) from a single weighted entry packed in the
            // wood chest, and loot_locked's only entry, one quest map, is gated by HaveKey.
            m_balancing.SetBalancingDataList(items)
                .SetBalancingDataList(items.FindAll(i => i is BasicItemBalancingData).ConvertAll(i => (BasicItemBalancingData)i))
                .SetBalancingDataList(items.FindAll(i => i is QuestItemBalancingData).ConvertAll(i => (QuestItemBalancingData)i))
                .SetBalancingDataList(new List<InventoryBalancingData> { new InventoryBalancingData { NameId = "player_inventory" } })
                .SetBalancingDataList(new List<LootBalancingData>
                {
                    new LootBalancingData { NameId = "loot_chest", Type = LootTableType.Weighted, ContainerItemId = "item_cont_chest_wood", Content = new List<LootTableEntry>
                    {
                        new LootTableEntry { NameId = "item_gold", Weight = 1, Amount = 10 }
                    } },
                    new LootBalancingData { NameId = "loot_locked", Type = LootTableType.Inventory, Content = new List<LootTableEntry>
                    {
                        new LootTableEntry { NameId = "item_quest_map", Amount = 1, Requirements = new List<Requirement> { HaveKey() } }
                    } }
                });

            // As DIContainerLogic: client inventory, shared requirements on it, client loot on both.
            m_inventory = new InventoryServiceClientOnlyImpl().InitializeInventoryService(m_clock, m_balancing.GetBalancingDataProvider<IInventoryItemBalancingData>(),
                m_balancing.GetBalancingDataProvider<BasicItemBalancingData>(), m_balancing.GetBalancingDataProvider<ContainerItemBalancingData>(),
                m_balancing.GetBalancingDataProvider<FlockerBalancingData>(), m_balancing.GetBalancingDataProvider<QuestItemBalancingData>(),
                m_balancing.GetBalancingDataProvider<FlockerPartItemBalancingData>(), m_balancing.GetBalancingDataProvider<NonStackableItemBalancingData>(),
                m_balancing.GetBalancingDataProvider<GenericLevelProgressionBalancingData>(), m_balancing.GetBalancingDataProvider<TimerBalancingData>(),
                m_balancing.GetBalancingDataProvider<NpcItemBalancingData>(), logger.Log, logger.Error);
            // Built on m_inventory, so a HaveItem requirement counts items through the client
            // inventory; it has to exist before the loot service that takes it.
            m_requirements = new RequirementService().InitializeRequirementOperations(m_inventory, logger, m_clock, new GlobalGamePlayValues(), m_balancing);
            // A seeded Random keeps weighted draws the same on every run; the loot service takes
            // both the inventory and the requirement service, so it is built last.
            m_loot = new LootServiceClientOnlyImpl().InitializeLootService(new Random(3), m_balancing.GetBalancingDataProvider<LootBalancingData>(),
                m_balancing.GetBalancingDataProvider<IInventoryItemBalancingData>(), m_balancing.GetBalancingDataProvider<GenericLevelProgressionBalancingData>(),
                m_inventory, m_requirements, logger.Log, logger.Error);

            // The inventory starts from empty saved data, so the player owns nothing and HaveKey
            // fails until a test puts a key in.
            var inventory = new InventoryGameData(new InventorySharedDataObject { NameId = "player_inventory" }, m_balancing.GetBalancingDataProvider<InventoryBalancingData>());
            inventory.SetInventoryService(m_inventory);
            inventory.FillDictionary(inventory.Data);
            m_player = new PlayerSharedGameData().SetInstancedData(new PlayerSharedDataObject()).SetInventory(inventory);
        }

        /// <summary>
        /// Passes only when the player holds at least one item_key; used in direct checks and on
        /// loot_locked's entry.
        /// </summary>
        private static Requirement HaveKey()
        {
            return new Requirement { RequirementType = RequirementType.HaveItem, NameId = "item_key", Value = 1 };
        }

        /// <summary>
        /// A single drop table; with loot_chest and amount 2 it yields two chests.
        /// </summary>
        private static List<LootDropTable> Tables(string nameId, int amount)
        {
            return new List<LootDropTable> { new LootDropTable { NameId = nameId, Amount = amount } };
        }

        [Theory]
        [InlineData("item_gold", typeof(BasicItemGameData))]
        [InlineData("item_key", typeof(BasicItemGameData))]
        [InlineData("item_npc_merchant", typeof(NpcItemGameData))]
        [InlineData("item_cont_chest_wood", typeof(ContainerItemGameData))]
        [InlineData("item_quest_map", typeof(QuestItemGameData))]
        [InlineData("flocker_red", typeof(FlockerGameData))]
        [InlineData("item_part_red", typeof(FlockerPartItemGameData))]
        [InlineData("item_levelable_friendship", typeof(NonStackableItemGameData))]
        public void NewItemsAreMadeAsClientGameData(string nameId, Type expected)
        {
            // The factory picks the client game-data class from the type of the item's balancing
            // entry and keeps the source it is given.
            IInventoryItemSharedGameData item = m_inventory.GenerateNewInventoryItemGameData(2, nameId, 5, EquipmentSource.Gacha);

            Assert.IsType(expected, item);
            Assert.Equal(nameId, item.ItemBalancing.NameId);
            Assert.Equal(EquipmentSource.Gacha, item.EquipmentSource);
        }

        [Fact]
        public void AnItemWithoutBalancingIsNotMadeAndIsReported()
        {
            // With no balancing entry the factory returns null and logs an error that names the
            // missing id.
            Assert.Null(m_inventory.GenerateNewInventoryItemGameData(1, "item_unknown", 1, EquipmentSource.Loot));
            Assert.Contains(m_log.Errors, e => e.Contains("item_unknown"));
        }

        [Fact]
        public void ASavedInventoryIsReadInPlaceThroughTheClientInventory()
        {
            // Saved data with 40 gold and one quest map, as a stored inventory would hold.
            var saved = new InventorySharedDataObject { NameId = "player_inventory" };
            saved.BasicItems.Add(new BasicItemSharedDataObject { NameId = "item_gold", Value = 40, Level = 1 });
            saved.QuestItems.Add(new QuestItemSharedDataObject { NameId = "item_quest_map", Value = 1, Level = 1 });

            var inventory = new InventoryGameData(saved, m_balancing.GetBalancingDataProvider<InventoryBalancingData>());
            inventory.SetInventoryService(m_inventory);
            inventory.FillDictionary(saved);

            // The inventory keeps the very object it was given, so changes through it show in the
            // saved data.
            Assert.Same(saved, inventory.Data);
            Assert.Equal("player_inventory", inventory.BalancingData.NameId);
            // item_gold is a Currency and item_quest_map a Quest item, so each of these buckets
            // holds one item.
            Assert.Single(inventory.Items[InventoryItemType.Currency]);
            Assert.Single(inventory.Items[InventoryItemType.Quest]);
            Assert.Equal(40, m_inventory.GetItemValue(inventory, "item_gold"));

            // A client item put in lands in the saved data the inventory was built over.
            m_inventory.InitItem(inventory, m_inventory.GenerateNewInventoryItemGameData(1, "item_key", 1, EquipmentSource.Loot));
            // item_key is a basic item, so it is added to the saved BasicItems list.
            Assert.Contains(saved.BasicItems, i => i.NameId == "item_key");
        }

        [Fact]
        public void LootIsHandedOutAsClientItemsAndChestsHoldClientItems()
        {
            // Two drops from loot_chest at level 1, each a wood chest holding one gold entry.
            List<LootDropResult> loot = m_loot.GenerateLoot(Tables("loot_chest", 2), 1, m_player);

            // With false each drop stays a container whose Content is one gold item; with true the
            // contents come out instead, giving two gold items of value 10.
            List<IInventoryItemSharedGameData> chests = m_loot.GetItemsFromLoot(loot, false);
            Assert.Equal(2, chests.Count);
            Assert.All(chests, c => Assert.IsType<BasicItemGameData>(Assert.Single(Assert.IsType<ContainerItemGameData>(c).Content)));

            List<IInventoryItemSharedGameData> opened = m_loot.GetItemsFromLoot(loot, true);
            Assert.Equal(2, opened.Count);
            Assert.All(opened, i => Assert.Equal(10, Assert.IsType<BasicItemGameData>(i).ItemValue));
        }

        [Fact]
        public void RequirementsAreCheckedAgainstTheClientInventory()
        {
            List<Requirement> failed;
            // The empty inventory fails HaveKey, and the same check drops loot_locked's only
            // entry, so nothing is generated.
            Assert.False(m_requirements.CheckGenericRequirements(m_player, new List<Requirement> { HaveKey() }, out failed));
            Assert.Empty(m_loot.GenerateLoot(Tables("loot_locked", 1), 1, m_player));

            // One key meets the requirement's Value of 1.
            m_inventory.InitItem(m_player.Inventory, m_inventory.GenerateNewInventoryItemGameData(1, "item_key", 1, EquipmentSource.Loot));

            Assert.True(m_requirements.CheckGenericRequirements(m_player, new List<Requirement> { HaveKey() }, out failed));
            Assert.Empty(failed);
            // The gated entry now passes and exactly one quest map drops.
            Assert.Equal("item_quest_map", Assert.Single(m_loot.GenerateLoot(Tables("loot_locked", 1), 1, m_player)).NameId);
        }
    }
}
