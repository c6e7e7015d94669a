/*
 * Runs single rules of ServerLogic end to end on a ServerWorld and checks the player's inventory,
 * the returned result objects and their error codes. Each test builds its world with extra
 * balancing, either through the With helper or through its own action. With folds currency items,
 * one-hour cooldown timers and any further setup into one action. That action runs before the
 * services are built, so every rule sees it. Tests then call one logic method with a callback that
 * stores its result, and assert on that result and on item values read through ServerWorld.Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.DotNet.Services;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Tests.Shared;
using Xunit;

namespace PELVAVIO.Tests.Server
{
    /// <summary>
    /// The server's rules (003) at places that once gave wrong results, each through
    /// ServerLogic on ServerWorld's player, with the balancing the rule needs added.
    /// </summary>
    public class ServerRuleSlipTests
    {
        /// <summary>Adds items, timers and other balancing to ServerWorld's.</summary>
        private static Action<BalancingDataService> With(string[] items, string[] timers, Action<BalancingDataService> more = null)
        {
            // The returned action extends rather than rebuilds: each list is read from the
            // service, has the new entries concatenated onto it and is set back, so ServerWorld's
            // own items and timers stay next to the added ones.
            return balancing =>
            {
                // Every name becomes a Currency BasicItemBalancingData and goes into both the
                // IInventoryItemBalancingData list and the BasicItemBalancingData list, the same
                // two lists ServerWorld fills for its own basic items; every timer name becomes a
                // 3600-second cooldown.
                var added = items.Select(i => new BasicItemBalancingData { NameId = i, ItemType = InventoryItemType.Currency }).ToList();
                balancing.SetBalancingDataList(balancing.GetBalancingDataProvider<IInventoryItemBalancingData>().GetBalancingDataList().Concat(added).ToList())
                    .SetBalancingDataList(balancing.GetBalancingDataProvider<BasicItemBalancingData>().GetBalancingDataList().Concat(added).ToList())
                    .SetBalancingDataList(balancing.GetBalancingDataProvider<TimerBalancingData>().GetBalancingDataList()
                        .Concat(timers.Select(t => new TimerBalancingData { NameId = t, TimerType = TimerType.Cooldown, Duration = 3600 })).ToList());
                // more runs last, so any list it reads already holds the items and timers added
                // above.
                more?.Invoke(balancing);
            };
        }

        private static FlockerSharedGameData Flocker(ServerWorld world, string nameId)
        {
            // Looks up one of the player's flockers by its balancing NameId; Find gives null when
            // no flocker matches, and the cast passes that null through.
            return (FlockerSharedGameData)world.Player.Inventory.Items[InventoryItemType.Flocker].Find(f => f.ItemBalancing.NameId == nameId);
        }

        /// <summary>
        /// A collection event runs from an hour before to an hour after the fixed clock's time. The
        /// player joins it and scores 650, and the clock moves two hours on, past the event's end,
        /// before FinishEvent is called.
        /// </summary>
        [Fact]
        public void CollectionEventFinishedWithAScorePaysTheTierItReached()
        {
            long now = new FixedClock().GetCurrentTimestamp();
            // The score item is added as a non-stacking points item both to the inventory-item
            // list that With has already extended and to its own typed list.
            var score = new NonStackableItemBalancingData { NameId = EventEnvironmentSharedGameData.EventScoreItem, ItemType = InventoryItemType.PointsNonStacking };
            // The secondary tables carry amounts 100, 500 and 1000 under keys 1 to 3, and the
            // primary tables map key 1 to loot_day_soft and key 2 to loot_day_hard; a score of 650
            // lies between 500 and 1000.
            var world = new ServerWorld(With(new[] { EventEnvironmentSharedGameData.EventUnlockItem }, new[] { "timer_event" }, b => b
                .SetBalancingDataList(b.GetBalancingDataProvider<IInventoryItemBalancingData>().GetBalancingDataList().Append(score).ToList())
                .SetBalancingDataList(new List<NonStackableItemBalancingData> { score })
                .SetBalancingDataList(new List<EventSetupBalancingData> { new EventSetupBalancingData { NameId = "event_1", EventBalancingNameId = "event_collect", EventStartTimeStamp = now - 3600, EventEndTimeStamp = now + 3600 } })
                .SetBalancingDataList(new List<EventBalancingData> { new EventBalancingData { NameId = "event_collect", EventScoreArchetype = EventScoreArchetype.Collection,
                    ClanQuests = new Dictionary<string, int>(), EventSpawnLootDropTables = new List<EventSpawnLootDropTable>(),
                    PrimaryEventLootTablesPerRank = new List<KeyedLootDropTable> { new KeyedLootDropTable { KeyId = 1, NameId = "loot_day_soft", Amount = 1 }, new KeyedLootDropTable { KeyId = 2, NameId = "loot_day_hard", Amount = 1 } },
                    SecondaryEventLootTablesPerRank = new List<KeyedLootDropTable> { new KeyedLootDropTable { KeyId = 1, Amount = 100 }, new KeyedLootDropTable { KeyId = 2, Amount = 500 }, new KeyedLootDropTable { KeyId = 3, Amount = 1000 } } } })));
            // The player gets the event unlock item and is then marked as joined to event_1
            // directly on the event data, without any join request.
            world.Logic.ServerLogicInventory.AddItem(world.Context, 1, EventEnvironmentSharedGameData.EventUnlockItem, 1, "test");
            world.Player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId = "event_1";
            world.Logic.ServerLogicInventory.AddItem(world.Context, 1, EventEnvironmentSharedGameData.EventScoreItem, 650, "test");
            // Two hours on is one hour past EventEndTimeStamp, so the event counts as over when it
            // is finished.
            world.Clock.Now = world.Clock.Now.AddHours(2);

            FinishEventSharedDataObject finished = null;
            // FinishEvent reports through the callback; if the callback were never called,
            // finished would stay null and the next assert would throw.
            world.Logic.ServerLogicEvent.FinishEvent(world.Context, "event_1", r => finished = r);
            Assert.Equal(FinishEventRequestError.None, finished.Error);
            Assert.Equal("event_1", finished.ResolvedEventSetupNameId);
            Assert.Equal(2, finished.OwnRank);
            Assert.Single(finished.OwnRawDrops);
            // Rank 2's loot_day_hard table gives 5 hard currency, which with the starting 10 from
            // ServerWorld makes 15; soft currency stays at its starting 100, so rank 1's soft loot
            // is not paid as well.
            Assert.Equal(15, world.Value("item_currency_hard"));
            Assert.Equal(100, world.Value("item_currency_soft"));
        }

        /// <summary>
        /// Makes two fusions into the red flocker, which is set to level 10. Only the second fusion
        /// comes after fuse_1 gains prestige points, and only it should raise the prestige level
        /// and set the highest-flocker-level item.
        /// </summary>
        [Fact]
        public void PrestigeFusionFiresTheLevelTriggersOnlyWhenThePrestigeLevelRises()
        {
            // Adds a prestige level 1 step costing 100 points, under progression type
            // ProgressionTypePrestige1, next to ServerWorld's ordinary flocker_2 step.
            var world = new ServerWorld(b => b.SetBalancingDataList(b.GetBalancingDataProvider<LevelProgressionBalancingData>().GetBalancingDataList()
                .Append(new LevelProgressionBalancingData { NameId = "prestige_1", ProgressionType = "ProgressionTypePrestige1", Level = 1, PointsForLevel = 100 }).ToList()));
            world.Values.AddAndParseValue("max_flocker_evolution_state", "0", GlobalGamePlayValuesType.Integer);
            world.Values.AddAndParseValue("max_prestige_level", "3", GlobalGamePlayValuesType.Integer);
            world.Values.AddAndParseValue("prestige_requirements_level1", "", GlobalGamePlayValuesType.RequirementList);
            FlockerSharedGameData red = Flocker(world, "flocker_red");
            // Level 10 matches the max_flocker_level_00 value that ServerWorld sets.
            red.Data.Level = 10;
            // The fuse_1 entry is fetched so the test can change this object between fusions; the
            // second fusion is expected to see that change.
            FlockerFuseValuesBalancingData fuseValues = world.Balancing.GetBalancingDataProvider<FlockerFuseValuesBalancingData>().GetBalancingData("fuse_1");

            FuseFlockerResultSharedDataObject fused = null;
            // Blue is fused into red with no extra ids while fuse_1 still has ServerWorld's
            // values, and no prestige rise and a highest level of 0 are expected.
            world.Logic.ServerLogicTown.FuseFlockers(world.Context, Flocker(world, "flocker_blue"), red, new List<int>(), r => fused = r);
            Assert.Equal(FuseFlockerResult.None, fused.Error);
            Assert.Equal(0, red.PrestigeLevel);
            Assert.Equal(0, world.Value("item_levelable_highest_flocker_level"));

            // 100 prestige points equal prestige_1's PointsForLevel, which should lift red to
            // prestige level 1, after which the highest-flocker-level item holds red's level of
            // 10.
            fuseValues.PrestigeFuseValue = 100;
            world.Logic.ServerLogicTown.FuseFlockers(world.Context, Flocker(world, "flocker_green"), red, new List<int>(), r => fused = r);
            Assert.Equal(FuseFlockerResult.None, fused.Error);
            Assert.Equal(1, red.PrestigeLevel);
            Assert.Equal(10, world.Value("item_levelable_highest_flocker_level"));
        }

        /// <summary>
        /// No event balancing is added, so no event is running; starting a combat on hotspot_pigs
        /// must succeed and leave the battle collectible item at 0.
        /// </summary>
        [Fact]
        public void CombatStartedWithoutARunningEventGivesNoBattleCollectible()
        {
            var world = new ServerWorld();

            CombatStartSharedDataObject start = null;
            // The selected flocker list is copied into a new list before it is handed to
            // StartCombat.
            world.Logic.ServerLogicCombat.StartCombat(world.Context, "hotspot_pigs", 0, 1, new List<int>(world.Player.SelectedFlockerList), "", "map_forest", "", r => start = r);
            Assert.Equal(CombatStartError.None, start.Error);
            Assert.Equal(0, world.Value("item_event_collectible_battle"));
        }

        /// <summary>
        /// Only the goldmine timer balancing is added. Collecting is expected to fail with
        /// RequestError both before the timer exists and just after it starts.
        /// </summary>
        [Fact]
        public void GoldmineCollectAnswersItsErrorBranches()
        {
            var world = new ServerWorld(With(new string[0], new[] { "timer_goldmine_1" }));

            GenericSharedDataObject collected = null;
            world.Logic.ServerLogicMap.CollectGoldmine(world.Context, "goldmine_1", r => collected = r);
            Assert.Equal(GenericSharedError.RequestError, collected.Error);

            // Reset so that the second assert needs a second callback and cannot pass on the first
            // result.
            collected = null;
            // The timer starts at the fixed clock's current time, so its one-hour cooldown has not
            // run out when collecting is tried.
            world.Services.Inventory.AddOrUpdateTimer(world.Player.Inventory, "timer_goldmine_1", world.Clock.GetCurrentTimestamp());
            world.Logic.ServerLogicMap.CollectGoldmine(world.Context, "goldmine_1", r => collected = r);
            Assert.Equal(GenericSharedError.RequestError, collected.Error);
        }

        /// <summary>
        /// Sets up two session slots, each with one spawn rule named after it, and one setup that
        /// runs two slot iterations. That setup lists both slots for random markers and only slot_a
        /// for event markers.
        /// </summary>
        [Fact]
        public void SessionSlotsOfRandomAndEventWithDifferentSlotCountsAreShuffled()
        {
            var world = new ServerWorld(b => b
                .SetBalancingDataList(new List<string> { "slot_a", "slot_b" }.ConvertAll(id => new ScoutTargetSessionSlotBalancingData { NameId = id,
                    SpawnRules = new List<LootDropTable> { new LootDropTable { NameId = "rule_" + id, Amount = 1 } }, MinSpawnRulesPerSession = new Dictionary<string, int>(), MaxSpawnRulesPerSession = new Dictionary<string, int>() }))
                .SetBalancingDataList(new List<SessionSpawnSetupBalancingData> { new SessionSpawnSetupBalancingData { NameId = "setup_1", AmountOfSessionSlotIterations = 2,
                    RandomMarkerSessionSlots = new List<string> { "slot_a", "slot_b" }, EventMarkerSessionSlots = new List<string> { "slot_a" }, StoryMarkerSessionSlots = new List<string>(), SessionSetupRequirements = new List<Requirement>() } }));

            // Refilling should apply setup_1; every random entry is expected to list slot_a then
            // slot_b in that order, and every event entry only slot_a.
            world.Logic.ServerLogicMap.RefillSessionSetup(world.Player);
            Assert.Equal("setup_1", world.Player.Data.AppliedSessionSlotSetup);
            Assert.All(world.Player.Data.CurrentAvailableScoutTargetSessionSlots[SessionSlotTypes.Random], s => Assert.Equal(new[] { "slot_a", "slot_b" }, s.UsedSessionSlotBalancingIds));
            Assert.All(world.Player.Data.CurrentAvailableScoutTargetSessionSlots[SessionSlotTypes.Event], s => Assert.Equal(new[] { "slot_a" }, s.UsedSessionSlotBalancingIds));
        }

        /// <summary>
        /// League unlock 1 is expected to pay 2 free tickets, and league unlock 3 to pay 5, the
        /// value set as daily_ticket_amount_gold.
        /// </summary>
        [Theory]
        [InlineData(1, 2)]
        [InlineData(3, 5)]
        public void DailyArenaTicketsPayTheirLeagueValueOrTwoWithoutIt(int leagueLevel, int tickets)
        {
            // The league unlock, free ticket and paid-entries items are registered as currencies,
            // and the free-ticket timer as a one-hour cooldown.
            var world = new ServerWorld(With(new[] { "item_unlock_league", "item_currency_arena_ticket_free", "item_payed_arena_entrys_today" }, new[] { "timer_pvp_arena_free_tickets" }));
            world.Values.AddAndParseValue("daily_ticket_amount_gold", "5", GlobalGamePlayValuesType.Integer);
            // The unlock item's amount is the league level under test.
            world.Logic.ServerLogicInventory.AddItem(world.Context, 1, "item_unlock_league", leagueLevel, "test");

            GenericSharedDataObject claimed = null;
            world.Logic.ServerLogicLeague.ClaimDailyTickets(world.Context, r => claimed = r);
            Assert.Equal(GenericSharedError.None, claimed.Error);
            Assert.Equal(tickets, world.Value("item_currency_arena_ticket_free"));
        }
    }
}
