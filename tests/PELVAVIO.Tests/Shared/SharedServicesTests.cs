/*
 * Runs the shared services together on one small balancing set. It covers shop offer contents and
 * loot rolls, level-scaled and level-tiered loot tables, item caps, applying removals, timers,
 * level-up arithmetic and quest triggers. The constructor registers the balancing lists, builds
 * the services with a fixed seed and a fixed clock, then creates a player. The player's inventory
 * is bound to the inventory service, and its quest log holds one daily quest. Changes are checked
 * by running calls inside an Observe callback and then reading what the recording object
 * collected.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using Xunit;

namespace PELVAVIO.Tests.Shared
{
    public class SharedServicesTests
    {
        /// <summary>
        /// Shared by the constructor and a second services instance in the shop test, so both roll
        /// the same sequence.
        /// </summary>
        private const int Seed = 7;
        /// <summary>
        /// Frozen clock: every timestamp read during a test is the same value.
        /// </summary>
        private readonly FixedClock m_clock = new FixedClock();
        private readonly ILogger m_logger;
        private readonly BalancingDataService m_balancing = new BalancingDataService();
        private readonly SharedServices m_services;
        private readonly PlayerSharedGameData m_player;
        private readonly QuestSharedGameData m_quest;

        public SharedServicesTests()
        {
            ErrorLog log;
            m_logger = ErrorLog.Create(out log);
            // Basic items are also added below as a BasicItemBalancingData list, because the
            // inventory service takes one provider for all items and another for basic items.
            var items = new List<IInventoryItemBalancingData>
            {
                Basic("item_gold", InventoryItemType.Currency), Basic("item_gems", InventoryItemType.Currency), Basic("item_key", InventoryItemType.Unlock),
                Basic("item_scout", InventoryItemType.Currency), Basic("item_scout_maximum", InventoryItemType.Currency),
                new ContainerItemBalancingData { NameId = "item_cont_chest_wood", ItemType = InventoryItemType.Container },
                new QuestItemBalancingData { NameId = "item_quest_map", ItemType = InventoryItemType.Quest }
            };
            // item_gold is capped at 100 in player_inventory; item_rank needs 100, 120 and 150
            // points for levels 1 to 3; loot_chest rolls gold, one gems entry with weight 0, and
            // one key-gated gems entry with weight 1000; the daily quest holds the gold-collect
            // task and the key-gated merchant task; the quest log allows one daily quest.
            m_balancing.SetBalancingDataList(items)
                .SetBalancingDataList(items.FindAll(i => i is BasicItemBalancingData).ConvertAll(i => (BasicItemBalancingData)i))
                .SetBalancingDataList(new List<InventoryBalancingData> { new InventoryBalancingData { NameId = "player_inventory", ItemAmountLimits = new Dictionary<string, int> { { "item_gold", 100 } } } })
                .SetBalancingDataList(new List<TimerBalancingData> { new TimerBalancingData { NameId = "timer_gift", TimerType = TimerType.Cooldown, Duration = 60 } })
                .SetBalancingDataList(new List<GenericLevelProgressionBalancingData>
                {
                    new GenericLevelProgressionBalancingData { LevelableItemId = "item_rank", Level = 1, PointsForLevel = 100, BasicSkipCost = 50, LevelPassedDropTables = Tables("item_gems", 1) },
                    new GenericLevelProgressionBalancingData { LevelableItemId = "item_rank", Level = 2, PointsForLevel = 120 },
                    new GenericLevelProgressionBalancingData { LevelableItemId = "item_rank", Level = 3, PointsForLevel = 150 }
                })
                .SetBalancingDataList(new List<LootBalancingData>
                {
                    new LootBalancingData { NameId = "loot_chest", Type = LootTableType.Weighted, ContainerItemId = "item_cont_chest_wood", Content = new List<LootTableEntry>
                    {
                        new LootTableEntry { NameId = "item_gold", Weight = 1, Amount = 10, Range = 5 },
                        new LootTableEntry { NameId = "item_gems", Weight = 0, Amount = 1 },
                        new LootTableEntry { NameId = "item_gems", Weight = 1000, Amount = 50, Requirements = new List<Requirement> { HaveKey() } }
                    } },
                    new LootBalancingData { NameId = "loot_scaled", Type = LootTableType.Inventory, LootTableScalingType = LootTableScalingType.LevelBased, ScalingPercentPerLevel = 5,
                        Content = new List<LootTableEntry> { new LootTableEntry { NameId = "item_gold", Amount = 10 } } },
                    new LootBalancingData { NameId = "loot_tiers", Type = LootTableType.LevelBasedContainers, Content = new List<LootTableEntry>
                    {
                        new LootTableEntry { NameId = "loot_chest", Weight = 1, Amount = 1 },
                        new LootTableEntry { NameId = "item_gems", Weight = 10, Amount = 1 }
                    } }
                })
                .SetBalancingDataList(new List<TaskBalancingData>
                {
                    new TaskBalancingData { NameId = "task_gold", TargetType = TargetType.Collect, TargetFilter = "gold", AppliedFilterRule = FilterRule.Contain, TargetAmount = 2, TaskLoot = Tables("item_gold", 5) },
                    new TaskBalancingData { NameId = "task_merchant", TargetType = TargetType.TalkToNpc, TargetFilter = "merchant", AppliedFilterRule = FilterRule.Contain, TargetAmount = 1,
                        SpawnRequirements = new List<Requirement> { HaveKey() } }
                })
                .SetBalancingDataList(new List<QuestBalancingData>
                {
                    new QuestBalancingData { NameId = "quest_daily", QuestType = QuestType.Daily, QuestTasks = new List<string> { "task_gold", "task_merchant" }, Loot = Tables("item_gold", 100) }
                })
                .SetBalancingDataList(new List<QuestLogBalancingData>
                {
                    new QuestLogBalancingData { NameId = "player_questlog", QuestTypeLimits = new Dictionary<QuestType, int> { { QuestType.Daily, 1 } } }
                });
            // Services are built before the quest and player because the player's inventory is
            // bound to the inventory service below.
            m_services = new SharedServices(m_balancing, new Random(Seed), m_logger, m_clock);

            var questLog = new QuestLogSharedGameData("player_questlog", m_balancing.GetBalancingDataProvider<QuestLogBalancingData>());
            m_quest = new QuestSharedGameData("quest_daily", m_balancing.GetBalancingDataProvider<QuestBalancingData>(), m_balancing.GetBalancingDataProvider<TaskBalancingData>());
            m_quest.Data.Level = 1;
            questLog.AddQuest(m_quest);
            // The player starts from an empty data object, so each test's inventory holds only
            // what it gives through Give.
            m_player = new PlayerSharedGameData().SetInstancedData(new PlayerSharedDataObject())
                .SetInventory(new InventorySharedGameData("player_inventory", m_balancing.GetBalancingDataProvider<InventoryBalancingData>()).SetInventoryService(m_services.Inventory))
                .SetQuestLog(questLog);
        }

        private static BasicItemBalancingData Basic(string nameId, InventoryItemType type)
        {
            return new BasicItemBalancingData { NameId = nameId, ItemType = type };
        }

        private static Requirement HaveKey()
        {
            return new Requirement { RequirementType = RequirementType.HaveItem, NameId = "item_key", Value = 1 };
        }

        private static List<LootDropTable> Tables(string nameId, int amount)
        {
            return new List<LootDropTable> { new LootDropTable { NameId = nameId, Amount = amount } };
        }

        /// <summary>
        /// Creates an item at level 1 with the given value and Loot as its source, then puts it
        /// into the player's inventory through the service.
        /// </summary>
        private void Give(string nameId, int value)
        {
            m_services.Inventory.InitItem(m_player.Inventory, m_services.Inventory.GenerateNewInventoryItemGameData(1, nameId, value, EquipmentSource.Loot));
        }

        /// <summary>
        /// Each offer content is expected to be a container holding exactly one item; the result
        /// lists those items' values in order.
        /// </summary>
        private List<int> ChestGold(SharedServices services, OfferBalancingData offer)
        {
            List<IInventoryItemSharedGameData> chests = services.Shop.GetShopOfferContent(m_player, offer);
            return chests.ConvertAll(c => Assert.Single(Assert.IsType<ContainerItemSharedGameData>(c).Content).ItemValue);
        }

        [Fact]
        public void ShopOfferLootIsRolledFromTheTableWithTheSeededRandom()
        {
            // One offer of three loot_chest rolls.
            var offer = new OfferBalancingData { NameId = "offer_chests", Level = 1, OfferContents = Tables("loot_chest", 3) };

            // Without the key only the gold entry can drop: three chests, each holding 10 to 15 gold.
            List<int> gold = ChestGold(m_services, offer);
            Assert.Equal(3, gold.Count);
            Assert.All(gold, g => Assert.InRange(g, 10, 15));
            // A fresh services instance with the same seed must give the identical list, so the
            // rolls depend only on the seed.
            Assert.Equal(gold, ChestGold(new SharedServices(m_balancing, new Random(Seed), m_logger, m_clock), offer));

            // Resolved chests give their items; the key entry, once open, hands its requirement back.
            Give("item_key", 1);
            List<Requirement> toExecute;
            // toExecute receives the requirements attached to dropped entries, and each of them is
            // expected to name item_key.
            List<LootDropResult> loot = m_services.Loot.GenerateLoot(Tables("loot_chest", 3), 1, m_player, out toExecute);
            // Passing true resolves each dropped chest into its content, giving one item per roll,
            // three in all.
            List<IInventoryItemSharedGameData> items = m_services.Loot.GetItemsFromLoot(loot, true);
            Assert.Equal(3, items.Count);
            Assert.Contains(items, i => i.ItemBalancing.NameId == "item_gems" && i.ItemValue == 50);
            Assert.NotEmpty(toExecute);
            Assert.All(toExecute, r => Assert.Equal("item_key", r.NameId));
        }

        [Fact]
        public void LootScalesWithLevelPicksLevelTiersAndPreviewsWithoutRolling()
        {
            // loot_scaled gives 10 gold at its base level; at level 5, with 5 percent per level,
            // the single drop is expected to be 12.
            Assert.Equal(12, Assert.Single(m_services.Loot.GenerateLoot(Tables("loot_scaled", 1), 5, m_player)).Value);
            // loot_tiers is expected to yield the chest's container at level 3 and the gems entry
            // at level 10.
            Assert.Equal("item_cont_chest_wood", Assert.Single(m_services.Loot.GenerateLoot(Tables("loot_tiers", 1), 3, m_player)).NameId);
            Assert.Equal("item_gems", Assert.Single(m_services.Loot.GenerateLoot(Tables("loot_tiers", 1), 10, m_player)).NameId);

            List<Requirement> toExecute;
            // A preview of three chest rolls is expected as one result holding 10 gold, the
            // entry's base Amount with its Range of 5 not applied.
            LootDropResult chest = Assert.Single(m_services.Loot.GenerateLootPreview(Tables("loot_chest", 3), 1, m_player, out toExecute));
            Assert.Equal(10, Assert.Single(chest.Content).Value);
        }

        [Fact]
        public void AddingPastTheCapIsSeenBeforeTheItemIsAdded()
        {
            // The cap for item_scout is expected to come from the value of item_scout_maximum: 4.
            Give("item_scout", 3);
            Give("item_scout_maximum", 4);

            Assert.Equal(4, m_services.Inventory.GetItemMaximumAmount(m_player.Inventory, "item_scout"));
            // With 3 held and a cap of 4, adding 0 stays under the cap, while adding 2 would give
            // 5, which is past it.
            Assert.False(m_services.Inventory.HasReachedItemMaximumAmount(m_player.Inventory, 0, "item_scout"));
            Assert.True(m_services.Inventory.HasReachedItemMaximumAmount(m_player.Inventory, 2, "item_scout"));
            Assert.True(m_services.Requirements.CheckRequirement(m_player, new Requirement { RequirementType = RequirementType.HaveItemMaximum, NameId = "item_scout", Value = 1 }));
            // item_gold's cap comes from the inventory balancing's ItemAmountLimits; item_gems has
            // no entry there, so its maximum is int.MaxValue.
            Assert.Equal(100, m_services.Inventory.GetItemMaximumAmount(m_player.Inventory, "item_gold"));
            Assert.Equal(int.MaxValue, m_services.Inventory.GetItemMaximumAmount(m_player.Inventory, "item_gems"));
        }

        [Fact]
        public void RemovalsOfItemsThePlayerLacksChangeNothing()
        {
            Give("item_gold", 50);
            Give("item_quest_map", 1);
            var removals = new InventoryChangesSharedDataObject();
            // Removal amounts are negative: 50 gold less 20 leaves 30.
            removals.RemovedItems.Add(new ItemRemoveInfo { NameId = "item_gold", Amount = -20 });
            // The player holds no item_key, so this removal changes nothing and is not recorded.
            removals.RemovedItems.Add(new ItemRemoveInfo { NameId = "item_key", Amount = -1 });
            removals.RemovedItems.Add(new ItemRemoveInfo { NameId = "item_quest_map", Amount = -1 });

            var recorded = new InventoryChangesSharedDataObject();
            // The callback applies the removals while recorded collects the inventory changes they
            // cause; the callback returns true.
            recorded.ObserveInventoryChanges(() => { removals.ApplyChangesOnInventory(m_player.Inventory, m_services.Inventory, m_clock); return true; }, m_player.Inventory, m_logger);

            Assert.Equal(30, m_services.Inventory.GetItemValue(m_player.Inventory, "item_gold"));
            Assert.False(m_services.Inventory.CheckForItem(m_player.Inventory, "item_key"));
            // The quest map is gone from both the grouped Items and the saved QuestItems list.
            Assert.Empty(m_player.Inventory.Items[InventoryItemType.Quest]);
            Assert.Empty(m_player.Inventory.Data.QuestItems);
            // Only the removals of items actually held are recorded, in the order they were given.
            Assert.Equal(new[] { "item_gold", "item_quest_map" }, recorded.RemovedItems.ConvertAll(r => r.NameId));
        }

        [Fact]
        public void TimersAreKeptInTheInventoryAndTheirChangesRecorded()
        {
            long now = m_clock.GetCurrentTimestamp();
            var recorded = new InventoryChangesSharedDataObject();
            recorded.ObserveInventoryChanges(() =>
            {
                // Two timers share one name and are told apart by their unique id; the third call
                // moves friend_1's start to now + 10, and the last call removes friend_2.
                m_services.Inventory.AddOrUpdateTimer(m_player.Inventory, "timer_gift", now, "friend_1");
                m_services.Inventory.AddOrUpdateTimer(m_player.Inventory, "timer_gift", now, "friend_2");
                m_services.Inventory.AddOrUpdateTimer(m_player.Inventory, "timer_gift", now + 10, "friend_1");
                return m_services.Inventory.RemoveTimer(m_player.Inventory, "timer_gift", "friend_2");
            }, m_player.Inventory, m_logger);

            // Only friend_1's timer remains, still keyed under timer_gift.
            TimerSharedGameData timer = Assert.Single(m_services.Inventory.TryGetAllTimerGameDatas(m_player.Inventory, "timer_gift")).Value;
            Assert.Equal(now + 10, timer.Data.StartTimeStamp);
            // The game data wraps the same object that is stored in the inventory's saved Timers
            // list.
            Assert.Same(timer.Data, Assert.Single(m_player.Inventory.Data.Timers));
            // The two adds and the one update are recorded as three timer changes; the removal is
            // recorded separately.
            Assert.Equal(3, recorded.TimerChanges.Count);
            Assert.Equal("friend_2", Assert.Single(recorded.TimerRemoves).UniqueId);
            // A second removal of the same unique id finds nothing and reports false.
            Assert.False(m_services.Inventory.RemoveTimer(m_player.Inventory, "timer_gift", "friend_2"));
        }

        [Fact]
        public void ExperiencePassesLevelsUpToTheHighest()
        {
            // From level 1 with 80 points, gaining 150 gives 230: level 1 takes 100 and level 2
            // takes 120, which leaves 10 with two level-ups.
            LevelUpInformation levelUps = m_services.Inventory.GetLevelUps("item_rank", 1, 80, 150);
            Assert.Equal(2, levelUps.m_LevelUpAmount);
            Assert.Equal(10, levelUps.m_RemainderExperience);
            // Only level 1 has drop tables, so the level-up loot is its single gems table.
            Assert.Equal("item_gems", Assert.Single(levelUps.m_LevelUpLoot).NameId);

            // Level 3 is the highest row, so even 500 points give no further level.
            Assert.Equal(0, m_services.Inventory.GetLevelUps("item_rank", 3, 0, 500).m_LevelUpAmount);
            // Expected 18, which equals the level-1 skip cost of 50 scaled by the 36 points still
            // missing out of 100.
            Assert.Equal(18, m_services.Inventory.GetLevelUpCostForItem("item_rank", 1, 64, 100));
        }

        [Fact]
        public void TriggersCompleteTasksAndResolveTheQuest()
        {
            var recorded = new QuestChangesSharedDataObject();
            // Each item_gold trigger matches task_gold, whose filter "gold" is contained in the
            // id; the second trigger reaches TargetAmount 2, and both calls report true.
            recorded.ObserveQuestChanges(() =>
                m_services.Quests.RegisterClientTriggerAndCheckForQuestUpdate(m_player, new QuestTriggerSetup(TargetType.Collect, "item_gold"))
                && m_services.Quests.RegisterClientTriggerAndCheckForQuestUpdate(m_player, new QuestTriggerSetup(TargetType.Collect, "item_gold")),
                m_player.QuestLog, m_logger);

            TaskSharedGameData goldTask = m_quest.Tasks[0];
            Assert.Equal(TaskDoneState.Completed, goldTask.Data.Status);
            // Completing the task stores its 5-gold loot in the task's data.
            Assert.Equal(5, Assert.Single(goldTask.Data.Loot).Value);
            // The two triggers are recorded as one quest change whose task shows 2 triggers done.
            Assert.Equal(2, Assert.Single(Assert.Single(recorded.QuestChanges).Tasks).TriggersDone);
            // The quest stays unresolved while the merchant task is open.
            Assert.Equal(QuestStatusType.NewAndAccepted, m_quest.Data.Status);

            // Holding the key meets the merchant task's spawn requirement, and "npc_merchant"
            // contains that task's filter "merchant".
            Give("item_key", 1);
            Assert.True(m_services.Quests.RegisterClientTriggerAndCheckForQuestUpdate(m_player, new QuestTriggerSetup(TargetType.TalkToNpc, "npc_merchant")));
            Assert.Equal(QuestStatusType.Resolved, m_quest.Data.Status);
            Assert.Equal(100, Assert.Single(m_quest.Data.Loot).Value);
            // The resolved quest is still in the log and the Daily limit is 1, so no new daily may
            // spawn; Story has no limit set.
            Assert.False(m_services.Quests.IsQuestSpawnPossible(m_player.QuestLog, QuestType.Daily));
            Assert.True(m_services.Quests.IsQuestSpawnPossible(m_player.QuestLog, QuestType.Story));
        }

        [Fact]
        public void TriggersThatMatchNoRunningTaskCountNothing()
        {
            // "item_gems" does not contain "gold", and a Defeat trigger does not match the Collect
            // task.
            Assert.False(m_services.Quests.RegisterClientTriggerAndCheckForQuestUpdate(m_player, new QuestTriggerSetup(TargetType.Collect, "item_gems")));
            Assert.False(m_services.Quests.RegisterClientTriggerAndCheckForQuestUpdate(m_player, new QuestTriggerSetup(TargetType.Defeat, "item_gold")));
            // The merchant task has not spawned: the player lacks the key.
            Assert.False(m_services.Quests.RegisterClientTriggerAndCheckForQuestUpdate(m_player, new QuestTriggerSetup(TargetType.TalkToNpc, "npc_merchant")));
            // After the quest is marked resolved, even a trigger that matches task_gold is no
            // longer counted.
            m_quest.Data.Status = QuestStatusType.Resolved;
            Assert.False(m_services.Quests.RegisterClientTriggerAndCheckForQuestUpdate(m_player, new QuestTriggerSetup(TargetType.Collect, "item_gold")));
            // None of the four calls above advanced any task.
            Assert.All(m_quest.Tasks, t => Assert.Equal(0, t.Data.TriggersDone));
        }
    }
}
