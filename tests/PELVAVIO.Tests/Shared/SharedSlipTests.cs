/*
 * Checks shared game-data code, either on ServerWorld (a player, its services, a settable clock
 * and balancing) or on small balancing sets built inside each test. With adds currency items and
 * timers to ServerWorld's balancing. Stamp turns an hour offset from the clock's Now into a
 * timestamp, so schedules are laid out relative to the test's clock. Several tests move
 * world.Clock.Now forward and query again, to see that a cached event, booster or league selection
 * moves on to the next schedule. Tracker stands in for IAnalyticsSystem through DispatchProxy and
 * records each LogEventWithParameters call for the analytics test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Misc;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.League;
using PELVAVIO.Tests.Server;
using Xunit;

namespace PELVAVIO.Tests.Shared
{
    /// <summary>
    /// The shared data and services (004) at places that once gave wrong results, each
    /// through its own code on ServerWorld's player or on balancing made here.
    /// </summary>
    public class SharedSlipTests
    {
        private static long Stamp(ServerWorld world, double hours)
        {
            // The clock's own conversion is used, so the stamps match the timestamps the code
            // under test reads. For example, Stamp(world, -1) is one hour before Now.
            return world.Clock.GetTimestamp(world.Clock.Now.AddHours(hours));
        }

        /// <summary>Adds currency items and timers to ServerWorld's balancing.</summary>
        private static Action<BalancingDataService> With(string[] items, params TimerBalancingData[] timers)
        {
            return balancing =>
            {
                // Each list starts from what the balancing already holds, gets the new entries,
                // and is then set back whole.
                var all = new List<IInventoryItemBalancingData>(balancing.GetBalancingDataProvider<IInventoryItemBalancingData>().GetBalancingDataList());
                var basics = new List<BasicItemBalancingData>(balancing.GetBalancingDataProvider<BasicItemBalancingData>().GetBalancingDataList());
                foreach (string nameId in items)
                {
                    // Each name becomes a Currency item that goes into both the interface-typed
                    // list and the BasicItemBalancingData list, so lookups through either provider
                    // find it.
                    var item = new BasicItemBalancingData { NameId = nameId, ItemType = InventoryItemType.Currency };
                    all.Add(item);
                    basics.Add(item);
                }
                // The given timers are appended after the timers that are already there.
                balancing.SetBalancingDataList(all).SetBalancingDataList(basics).SetBalancingDataList(
                    balancing.GetBalancingDataProvider<TimerBalancingData>().GetBalancingDataList().Concat(timers).ToList());
            };
        }

        [Fact]
        public void SetTeamRequirementsCountEverySelectedFlockerOfTheSet()
        {
            // set_warm names two flockers, and the player has three selected. The assertions
            // expect exactly two of the selected flockers to belong to the set: "at least 2" and
            // "exactly 2" hold, while "at least 3" and the negated check fail.
            var world = new ServerWorld(b => b.SetBalancingDataList(new List<FlockerSetBalancingData>
                { new FlockerSetBalancingData { NameId = "set_warm", Flockers = new List<string> { "flocker_red", "flocker_green" } } }));
            Assert.Equal(3, world.Player.SelectedFlockerList.Count);
            Func<RequirementType, float, bool> check = (type, value) =>
                world.Services.Requirements.CheckRequirement(world.Player, new Requirement { RequirementType = type, NameId = "set_warm", Value = value });

            Assert.True(check(RequirementType.HaveSetFlockerTeam, 2));
            Assert.True(check(RequirementType.HaveExactSetFlockerTeam, 2));
            Assert.False(check(RequirementType.NotHaveSetFlockerTeam, 2));
            Assert.False(check(RequirementType.HaveSetFlockerTeam, 3));
        }

        [Fact]
        public void CategoryLookupsLeaveTheOtherShopsInTheBalancing()
        {
            IBalancingDataProvider<ShopBalancingData> shops = new BalancingDataService().SetBalancingDataList(new List<ShopBalancingData>
            {
                new ShopBalancingData { NameId = "shop_gems", Categories = new List<string> { "premium" } },
                new ShopBalancingData { NameId = "shop_gold", Categories = new List<string> { "soft" } }
            }).GetBalancingDataProvider<ShopBalancingData>();

            Assert.Equal("shop_gems", shops.GetBalancingDataWithCategory("premium").NameId);
            Assert.Equal("shop_gold", Assert.Single(shops.GetAllBalancingDatasWithCategory("soft")).NameId);
            // Neither category lookup may remove entries, so both shops are still in the list
            // afterwards.
            Assert.Equal(2, shops.GetBalancingDataList().Count);
        }

        [Fact]
        public void FlockerPowerKeepsItsDefaultModifiersAndFollowsThePrestigeLevel()
        {
            // One flocker with a single level-1 progression entry and no combat-value progression
            // data is all that the power calculation gets.
            var balancing = new BalancingDataService()
                .SetBalancingDataList(new List<FlockerBalancingData> { new FlockerBalancingData { NameId = "bird_red", ProgressionType = "flocker", HealthContribution = 300, BaseDamage = 50 } })
                .SetBalancingDataList(new List<LevelProgressionBalancingData> { new LevelProgressionBalancingData { NameId = "flocker_1", ProgressionType = "flocker", Level = 1 } });
            ErrorLog log;
            FlockerSharedGameData bird = FlockerFactory.CreateBird("bird_red", 1, false, balancing.GetBalancingDataProvider<FlockerBalancingData>(),
                balancing.GetBalancingDataProvider<LevelProgressionBalancingData>(), new PlayerSharedDataObject(), ErrorLog.Create(out log));
            var combatValues = balancing.GetBalancingDataProvider<CombatValueProgressionBalancingData>();

            float power = bird.GetFlockerPowerValue(combatValues, new GlobalGamePlayValues());
            // The expected value writes out the power formula that the default game-play values
            // should give: health divided by 3, plus damage, times 3.
            Assert.Equal((bird.GetHealth(combatValues) / 3f + bird.GetDamage(combatValues)) * 3f, power);

            var doubled = new GlobalGamePlayValues();
            // The team power modifier is raised and the prestige level set to 1. The test only
            // checks that the power changes as a result.
            doubled.AddAndParseValue("team_power_total_modifier", "6", GlobalGamePlayValuesType.Float);
            bird.PrestigeLevel = 1;
            Assert.NotEqual(power, bird.GetFlockerPowerValue(combatValues, doubled));
        }

        [Fact]
        public void EventStatesAndSchedulesMoveOnOnceTheCachedOneHasEnded()
        {
            // Adds the booster unlock currency and a zero-length cooldown timer named timer_event,
            // and then gives the player one unlock item.
            var world = new ServerWorld(With(new[] { EventEnvironmentSharedGameData.BoosterEventUnlockItem },
                new TimerBalancingData { NameId = "timer_event", TimerType = TimerType.Cooldown, Duration = 0 }));
            world.Logic.ServerLogicInventory.AddItem(world.Context, 1, EventEnvironmentSharedGameData.BoosterEventUnlockItem, 1, "test");
            // Each list has one schedule running from an hour ago to an hour ahead, and one that
            // runs from two to three hours ahead.
            var events = new BalancingDataService().SetBalancingDataList(new List<EventSetupBalancingData>
            {
                new EventSetupBalancingData { NameId = "event_now", EventStartTimeStamp = Stamp(world, -1), EventEndTimeStamp = Stamp(world, 1) },
                new EventSetupBalancingData { NameId = "event_next", EventStartTimeStamp = Stamp(world, 2), EventEndTimeStamp = Stamp(world, 3) }
            }).SetBalancingDataList(new List<BoosterEventSetupBalancingData>
            {
                new BoosterEventSetupBalancingData { NameId = "booster_now", BoosterEventStartTimeStamp = Stamp(world, -1), BoosterEventEndTimeStamp = Stamp(world, 1) },
                new BoosterEventSetupBalancingData { NameId = "booster_next", BoosterEventStartTimeStamp = Stamp(world, 2), BoosterEventEndTimeStamp = Stamp(world, 3) }
            });
            var boosters = events.GetBalancingDataProvider<BoosterEventSetupBalancingData>();
            var environment = new EventEnvironmentSharedGameData();

            // The returned setup is the same object the environment keeps, and it is expected to
            // be running because booster_now covers Now.
            var booster = environment.UpdateCurrentBoosterEventStateSetup(boosters, world.Services.Inventory, world.Player.Inventory, world.Clock, world.Log as ILogger);
            Assert.Same(environment.BoosterEventStateSetup, booster);
            Assert.Equal(EventState.Running, environment.BoosterEventStateSetup.m_EventState);
            Assert.Equal("event_now", environment.GetCurrentOrNextEvent(events.GetBalancingDataProvider<EventSetupBalancingData>(), world.Clock).NameId);

            // At 1.5 hours on, the current schedules ended half an hour ago and the next ones
            // start in half an hour, so the queries have to move past the cached choice to the
            // next ones.
            world.Clock.Now = world.Clock.Now.AddHours(1.5);
            Assert.Equal("event_next", environment.GetCurrentOrNextEvent(events.GetBalancingDataProvider<EventSetupBalancingData>(), world.Clock).NameId);
            Assert.Equal("booster_next", environment.GetCurrentOrNextBoosterEvent(boosters, world.Clock).NameId);
        }

        [Fact]
        public void AJoinedEventTheBalancingNoLongerHoldsCountsAsNoJoinedEvent()
        {
            // Same setup as the booster test, but with the regular event unlock item.
            var world = new ServerWorld(With(new[] { EventEnvironmentSharedGameData.EventUnlockItem },
                new TimerBalancingData { NameId = "timer_event", TimerType = TimerType.Cooldown, Duration = 0 }));
            world.Logic.ServerLogicInventory.AddItem(world.Context, 1, EventEnvironmentSharedGameData.EventUnlockItem, 1, "test");
            var balancing = new BalancingDataService().SetBalancingDataList(new List<EventSetupBalancingData>
                { new EventSetupBalancingData { NameId = "event_now", EventStartTimeStamp = Stamp(world, -1), EventEndTimeStamp = Stamp(world, 1) } });
            var setups = balancing.GetBalancingDataProvider<EventSetupBalancingData>();
            var events = balancing.GetBalancingDataProvider<EventBalancingData>();
            var environment = new EventEnvironmentSharedGameData();
            // The joined name matches no setup in the balancing.
            environment.Data.JoinedEventSetupNameId = "event_gone";

            // The log text still reports the stale joined name.
            Assert.Contains("Already Joined an Event: event_gone", environment.LogObject(world.Clock, setups, events, world.Services.Inventory, world.Player.Inventory));
            // The update is expected to ignore the stale name and pick event_now, which is
            // running.
            EventStateSetup state = environment.UpdateCurrentEventStateSetup(setups, events, world.Services.Inventory, world.Player.Inventory, world.Clock, world.Log as ILogger);
            Assert.Equal(EventState.Running, state.m_EventState);
            Assert.Equal("event_now", state.m_EventSetup.NameId);
        }

        [Fact]
        public void LeagueScheduleMovesOnOnceTheCachedOneHasEnded()
        {
            var clock = new FixedClock();
            var schedules = new BalancingDataService().SetBalancingDataList(new List<LeagueScheduleBalancingData>
            {
                new LeagueScheduleBalancingData { NameId = "league_now", LeagueStartTimeStamp = clock.GetTimestamp(clock.Now.AddHours(-1)), LeagueEndTimeStamp = clock.GetTimestamp(clock.Now.AddHours(1)) },
                new LeagueScheduleBalancingData { NameId = "league_next", LeagueStartTimeStamp = clock.GetTimestamp(clock.Now.AddHours(2)), LeagueEndTimeStamp = clock.GetTimestamp(clock.Now.AddHours(3)) }
            }).GetBalancingDataProvider<LeagueScheduleBalancingData>();
            // A fresh league environment with an empty data object.
            var league = new LeagueEnvironmentSharedGameData(new LeagueEnvironmentSharedDataObject());

            Assert.Equal("league_now", league.GetCurrentOrNextLeagueSchedule(schedules, clock).NameId);
            // At 1.5 hours on, league_now has ended and league_next is the next to start.
            clock.Now = clock.Now.AddHours(1.5);
            Assert.Equal("league_next", league.GetCurrentOrNextLeagueSchedule(schedules, clock).NameId);
        }

        [Fact]
        public void SpecialOffersAreDeclinedOnlyOnceTheirShowTimeIsOverAndTheTimeoutCountsInDays()
        {
            var world = new ServerWorld();
            // Each offer may only be shown before a timestamp hoursLeft from Now, so with -1 that
            // show time is already over.
            Func<string, double, OfferBalancingData> offer = (nameId, hoursLeft) => new OfferBalancingData { NameId = nameId,
                ShowRequirements = new List<Requirement> { new Requirement { RequirementType = RequirementType.CheckTimestamp, NameId = "before", Value = Stamp(world, hoursLeft) } } };
            var offers = new BalancingDataService().SetBalancingDataList(new List<OfferBalancingData> { offer("offer_over", -1), offer("offer_shown", 1) })
                .GetBalancingDataProvider<OfferBalancingData>();
            // Both displayed entries are dated 24 hours before Now.
            var over = new PaymentHistoryElementDataObject { OfferProductID = "offer_over", Date = Stamp(world, -24) };
            var shown = new PaymentHistoryElementDataObject { OfferProductID = "offer_shown", Date = Stamp(world, -24) };
            PaymentHistorySharedGameData history = world.Player.PaymentHistory;
            history.Data.DisplayedSpecialOffers.AddRange(new[] { over, shown });

            // No new payments are passed in. Only offer_over, whose show time is over, is expected
            // to move to the declined list; offer_shown stays displayed.
            history.UpdatePaymentHistory(world.Player, new List<PaymentHistoryElementDataObject>(), offers, world.Clock, world.Services.Requirements);
            Assert.Same(over, Assert.Single(history.Data.DeclinedSpecialOffers));
            Assert.Same(shown, Assert.Single(history.Data.DisplayedSpecialOffers));

            // The timeout requirement's value counts days. With the declined entry 24 hours old,
            // the test expects one day to have passed but not two.
            Func<float, bool> daysSinceTimeout = days => world.Services.Requirements.CheckRequirement(world.Player,
                new Requirement { RequirementType = RequirementType.AfterLastSpecialOfferTimeout, Value = days });
            Assert.True(daysSinceTimeout(1));
            Assert.False(daysSinceTimeout(2));
        }

        [Fact]
        public void DailyLocalTimerEndsAtThePlayersMidnight()
        {
            // The daily-local timer has a duration of 1 and is the only timer added.
            var world = new ServerWorld(With(new string[0], new TimerBalancingData { NameId = "timer_daily_local", TimerType = TimerType.DailyLocal, Duration = 1 }));
            // The player's offset is six hours from the machine's, so the machine's zone never gives the player's midnight.
            TimeSpan offset = TimeSpan.FromHours((TimeZoneInfo.Local.GetUtcOffset(world.Clock.Now).TotalHours + 30) % 24 - 12);
            // On a machine at UTC the offset works out to (0 + 30) % 24 - 12 = -6 hours, and for
            // any machine offset the result lies between -12 and +11 hours. It is stored in
            // seconds.
            world.Player.Inventory.Data.TimeZoneOffset = (float)offset.TotalSeconds;
            // The timer starts at the clock's current timestamp.
            var timer = new TimerSharedGameData("timer_daily_local", "", world.Clock.GetCurrentTimestamp(), world.Services.Inventory, world.Clock);

            // The expected finish is a fixed UTC midnight minus the player's offset, which is that
            // same midnight as the player's local time.
            Assert.Equal(new DateTime(2020, 6, 2, 0, 0, 0, DateTimeKind.Utc) - offset, timer.GetFinishDateTime(world.Player.Inventory));
        }

        [Fact]
        public void RemovedCurrencyIsReportedNegativeAndAppliedWithoutAnOtherGroup()
        {
            var server = new ServerWorld();
            BuyShopOfferSharedDataObject bought = null;
            server.Logic.ServerLogicShop.BuyOfferFromShop(server.Context, "offer_soft_pack", r => bought = r);
            // Buying offer_soft_pack on one world costs 5 hard currency, and the change is
            // reported as a negative amount.
            Assert.Equal(-5, bought.InventoryChanges.GetCurrencyChanges(server.Balancing.GetBalancingDataProvider<IInventoryItemBalancingData>())["item_currency_hard"]);

            var client = new ServerWorld();
            // A second, fresh world receives the same changes with both group ids empty, to check
            // that the changes are still applied to its player.
            var fetched = new FetchEventCompetitorsSharedDataObject { InventoryChanges = bought.InventoryChanges, OwnGroupId = "", OtherGroupId = "" };
            fetched.ApplyChangesOnPlayer(client.Player, client.Services.Inventory, client.Clock, null, null, client.Log as ILogger);
            Assert.Equal(5, client.Value("item_currency_hard"));
        }

        [Fact]
        public void AnalyticsEventsCarryTheirOwnNamesAndValues()
        {
            var world = new ServerWorld();
            // The proxy is both an IAnalyticsSystem and a Tracker. Casting through object gives
            // the Tracker view for reading the events and the interface view for AnalyticsHelper.
            var logged = (Tracker)(object)DispatchProxy.Create<IAnalyticsSystem, Tracker>();
            var analytics = new AnalyticsHelper((IAnalyticsSystem)(object)logged, world.Services.Inventory, world.Services.Loot, world.Values, world.Balancing);
            var offer = new OfferBalancingData { NameId = "offer_gacha", BuyRequirements = new List<Requirement> { new Requirement { RequirementType = RequirementType.PayItem, NameId = "item_currency_hard", Value = 5 } },
                ShowRequirements = new List<Requirement>
                {
                    new Requirement { RequirementType = RequirementType.CheckTimestamp, NameId = "after", Value = 400 },
                    new Requirement { RequirementType = RequirementType.CheckTimestamp, NameId = "before", Value = 1000 }
                } };

            // This session id is expected to come back as the session_id parameter.
            world.Player.Data.HatchAnalyticsSessionId = 7;
            // The show window runs from the "after" stamp at 400 to the "before" stamp at 1000, so
            // the expected duration is 1000 - 400 = 600.
            analytics.TrackSpecialOfferAnalytics(offer, "timeout", world.Player);
            analytics.TrackGachaUsedAnalytics(new List<FlockerSharedDataObject>(), offer, world.Player);
            analytics.TrackEvolutionAnalytics("flocker_red_e01", "flocker_red_e02", "done", world.Player);
            analytics.TrackSocialInteraction("gift", world.Player);

            // Events are recorded in call order, one for each tracking call.
            Assert.Equal(new[] { "special_offer_result", "gacha_used", "evolution_result", "social_interaction" }, logged.Events.ConvertAll(e => e.Key));
            Assert.Equal("600", logged.Events[0].Value["special_offer_duration"]);
            Assert.Equal("7", logged.Events[0].Value["session_id"]);
            Assert.Equal("", logged.Events[0].Value["social_network"]);
            // The gacha currency type and amount are expected to come from the offer's PayItem buy
            // requirement.
            Assert.Equal("item_currency_hard", logged.Events[1].Value["gacha_currency_type"]);
            Assert.Equal("5", logged.Events[1].Value["gacha_currency_amount"]);
            Assert.Equal("flocker_red_e02", logged.Events[2].Value["evolution_flocker_name"]);
            Assert.Equal("20", logged.Events[2].Value["flocker_level"]);
        }

        /// <summary>An IAnalyticsSystem that keeps every logged event with its parameters.</summary>
        public class Tracker : DispatchProxy
        {
            public List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

            /// <summary>
            /// Every interface call lands here, and only LogEventWithParameters is recorded. Its
            /// parameter dictionary is copied, so later changes by the caller do not alter the
            /// record. The method returns null for every call.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == "LogEventWithParameters")
                    Events.Add(new KeyValuePair<string, Dictionary<string, string>>((string)args[0], new Dictionary<string, string>((Dictionary<string, string>)args[1])));
                return null;
            }
        }
    }
}
