/*
 * Builds a whole in-memory game server for tests on a small fixed balancing set. The set holds
 * currencies, three flockers, a start inventory, timers, offers, a fusion step, a tutorial, a
 * quest, map and combat data, daily login loot and two loot tables. After the test's own balancing
 * is applied, SharedServices is made with a seeded random source and the fixed clock, and
 * ServerLogic is built from those services. A new player is then created in the null context.
 * Player always reads Context.Player, and Value reads any item amount from that player's
 * inventory.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Tests.Shared;
using TNTServerLogic.vLatest;

namespace PELVAVIO.Tests.Server
{
    /// <summary>
    /// A game server on small balancing built here: 004's services joined as DIContainerLogic
    /// joins them, a ServerLogic on top, and one player made by ServerLogicPlayer.CreateNewPlayer
    /// in a ServerContextNullImpl. A test may add balancing (moreBalancing) before the services
    /// are joined.
    /// </summary>
    public class ServerWorld
    {
        /// <summary>
        /// Filled in the constructor; a test's moreBalancing extends it before the services are
        /// made from it.
        /// </summary>
        public readonly BalancingDataService Balancing = new BalancingDataService();
        /// <summary>
        /// Tests move Clock.Now forward to pass timers and event ends; this one clock is handed to
        /// both the services and the logic.
        /// </summary>
        public readonly FixedClock Clock = new FixedClock();
        /// <summary>
        /// The global values handed to ServerLogic; tests add more entries after construction, as
        /// the constructor does itself for max_flocker_level_00.
        /// </summary>
        public readonly GlobalGamePlayValues Values = new GlobalGamePlayValues();
        /// <summary>
        /// Holds the player created at the end of the constructor, and is passed to every
        /// ServerLogic call the tests make.
        /// </summary>
        public readonly ServerContextNullImpl Context = new ServerContextNullImpl();
        /// <summary>
        /// Collects what the shared logger reports, filled by ErrorLog.Create in the constructor.
        /// </summary>
        public readonly ErrorLog Log;
        public readonly SharedServices Services;
        public readonly ServerLogic Logic;

        /// <summary>
        /// Read through the context on each access rather than kept as a separate reference.
        /// </summary>
        public PlayerSharedGameData Player { get { return Context.Player; } }

        public ServerWorld(Action<BalancingDataService> moreBalancing = null)
        {
            ILogger logger = ErrorLog.Create(out Log);
            // This list is registered three times below: whole as IInventoryItemBalancingData, and
            // filtered down to its BasicItemBalancingData and its FlockerBalancingData members, so
            // each typed provider finds its own entries.
            var items = new List<IInventoryItemBalancingData>
            {
                Basic("item_currency_soft", InventoryItemType.Currency), Basic("item_currency_hard", InventoryItemType.Currency),
                Basic("item_levelable_player_rank", InventoryItemType.Levelable), Basic("item_unlock_flocker_slots", InventoryItemType.Unlock),
                Basic("item_unlock_fusioncount", InventoryItemType.Unlock), Basic("item_revive_token", InventoryItemType.Unlock), Basic("item_inventory_limit", InventoryItemType.Unlock), Basic("item_levelable_highest_flocker_level", InventoryItemType.Unlock),
                Basic("item_event_collectible_battle", InventoryItemType.Currency),
                Flocker("flocker_red"), Flocker("flocker_blue"), Flocker("flocker_green")
            };
            // The start inventory gives 100 soft, 10 hard, 3 flocker slots, an inventory limit of
            // 20 and one of each flocker, and tests count from these amounts. Each loot table at
            // the end has one weighted entry of weight 1, so loot_day_soft yields 50 soft and
            // loot_day_hard 5 hard; 10 hard plus one loot_day_hard draw gives 15.
            Balancing.SetBalancingDataList(items)
                .SetBalancingDataList(items.FindAll(i => i is BasicItemBalancingData).ConvertAll(i => (BasicItemBalancingData)i))
                .SetBalancingDataList(items.FindAll(i => i is FlockerBalancingData).ConvertAll(i => (FlockerBalancingData)i))
                .SetBalancingDataList(new List<InventoryBalancingData> { new InventoryBalancingData { NameId = "player_start_inventory", InitializingLevel = 1, InventoryStartingLimit = 50,
                    DefaultInventoryContent = Tables("item_currency_soft", 100, "item_currency_hard", 10, "item_unlock_flocker_slots", 3, "item_inventory_limit", 20, "flocker_red", 1, "flocker_blue", 1, "flocker_green", 1) } })
                .SetBalancingDataList(new List<QuestLogBalancingData> { new QuestLogBalancingData { NameId = "player_start_questlog" } })
                .SetBalancingDataList(new List<SocialEnvironmentBalancingData> { new SocialEnvironmentBalancingData { NameId = "player_start_socialenvironment", InitialAvatarAsset = "avatar_default" } })
                .SetBalancingDataList(new List<TimerBalancingData>
                {
                    new TimerBalancingData { NameId = "timer_dailylogin_day_counter", TimerType = TimerType.Cooldown, Duration = 86400 },
                    new TimerBalancingData { NameId = "timer_dailylogin_claim_counter", TimerType = TimerType.Cooldown, Duration = 86400 },
                    new TimerBalancingData { NameId = ServerLogicManagedFrequentUpdate.TIMER_FETCH_MESSAGES_ID, TimerType = TimerType.Cooldown, Duration = 600 },
                    new TimerBalancingData { NameId = ServerLogicManagedFrequentUpdate.TIMER_UPDATE_SCOUT_TARGETS_ID, TimerType = TimerType.Cooldown, Duration = 600 },
                    new TimerBalancingData { NameId = ServerLogicManagedFrequentUpdate.TIMER_UPDATE_ACCEPTED_FRIENDS_ID, TimerType = TimerType.Cooldown, Duration = 600 },
                    new TimerBalancingData { NameId = ServerLogicManagedFrequentUpdate.TIMER_NEXT_FREQUENT_UPDATE_ID, TimerType = TimerType.Cooldown, Duration = 0 }
                })
                .SetBalancingDataList(new List<OfferBalancingData>
                {
                    new OfferBalancingData { NameId = "offer_soft_pack", Level = 1, OfferContents = Tables("loot_day_soft", 1), BuyRequirements = new List<Requirement> { Pay("item_currency_hard", 5) } },
                    new OfferBalancingData { NameId = "offer_big_pack", Level = 1, OfferContents = Tables("loot_day_soft", 10), BuyRequirements = new List<Requirement> { Pay("item_currency_hard", 50) } }
                })
                .SetBalancingDataList(new List<FlockerFuseValuesBalancingData> { new FlockerFuseValuesBalancingData { NameId = "fuse_1", FuseType = "fuse", Level = 1, FuseValue = 150, GoldValue = 40 } })
                .SetBalancingDataList(new List<LevelProgressionBalancingData> { new LevelProgressionBalancingData { NameId = "flocker_2", ProgressionType = "flocker", Level = 2, PointsForLevel = 100, FuseGoldCost = 30 } })
                .SetBalancingDataList(new List<TutorialBalancingData> { new TutorialBalancingData { NameId = "tutorial_intro", TutorialFinishLoot = Tables("loot_day_hard", 1),
                    TutorialFinishRequirment = new List<Requirement> { new Requirement { RequirementType = RequirementType.HaveItem, NameId = "item_currency_soft", Value = 1 } } } })
                .SetBalancingDataList(new List<TaskBalancingData> { new TaskBalancingData { NameId = "task_buy", TargetType = TargetType.BuyOffer, TargetFilter = "offer_soft_pack", AppliedFilterRule = FilterRule.Contain, TargetAmount = 1 } })
                .SetBalancingDataList(new List<QuestBalancingData> { new QuestBalancingData { NameId = "quest_buy", QuestType = QuestType.Daily, NotSpawnable = true, QuestTasks = new List<string> { "task_buy" }, Loot = Tables("loot_day_hard", 1) } })
                .SetBalancingDataList(new List<RegionBalancingData> { new RegionBalancingData { NameId = "region_1", RegionIndex = 1, ContainedZones = new List<int> { 1 } } })
                .SetBalancingDataList(new List<SpawnLocationBalancingData> { new SpawnLocationBalancingData { NameId = "location_1", ZoneId = 1, SoutingAreaId = "area_1", HotspotSlotCount = 1 } })
                .SetBalancingDataList(new List<ScoutTargetBalancingData> { new ScoutTargetBalancingData { NameId = "scout_pigs", MissionType = MissionTemplateType.Combat, Weight = 1,
                    OpenFilters = new List<string> { "zone_01" }, SpawnPositionTags = new List<string> { "random" }, LifeTimeInSeconds = 3600 } })
                .SetBalancingDataList(new List<PigBalancingData> { new PigBalancingData { NameId = "pig_small", SpawnType = PigTypeEnum.PvE, SizeType = CharacterSizeType.SmallPig, Power = 1, Tags = new List<string>(), PassiveSkill = new List<string>() } })
                .SetBalancingDataList(new List<CombatTemplateBalancing> { new CombatTemplateBalancing { NameId = "template_pigs", Weight = 1, EntryFilters = new List<string> { "pigs" },
                    CombatParticipants = new List<CombatParticipantBalancingEntry> { new CombatParticipantBalancingEntry { NameId = "pig_small", ParticipantType = ParticipantType.Pig } } } })
                .SetBalancingDataList(new List<ScoutTargetHotspotBalancingData> { new ScoutTargetHotspotBalancingData { NameId = "hotspot_pigs", MissionType = MissionTemplateType.Combat, Level = 1,
                    TemplateFilterList = new List<string> { "pigs" }, HiddenLootTable = Tables("loot_day_soft", 1) } })
                .SetBalancingDataList(new List<DailyLoginBalancingData> { new DailyLoginBalancingData { NameId = "calendar_start", LootPerDay = Tables("loot_day_soft", 1, "loot_day_hard", 1) } })
                .SetBalancingDataList(new List<LootBalancingData> { Loot("loot_day_soft", "item_currency_soft", 50), Loot("loot_day_hard", "item_currency_hard", 5) });
            // Runs after the fixed balancing and before SharedServices is built, so whatever it
            // adds is in place when the services read the lists.
            moreBalancing?.Invoke(Balancing);
            // Seed 7 makes the sequence of random draws repeat on every run.
            Services = new SharedServices(Balancing, new Random(7), logger, Clock);
            Logic = new ServerLogic(logger, Services.Loot, Services.Inventory, Services.Requirements, Services.Shop, Clock, Services.Quests, Values, Balancing);
            // Set after ServerLogic exists but before the player is created, so player creation
            // and every later rule find it.
            Values.AddAndParseValue("max_flocker_level_00", "10", GlobalGamePlayValuesType.Integer);
            // The result callback is ignored; the new player is read afterwards through
            // Context.Player.
            Logic.ServerLogicPlayer.CreateNewPlayer(Context, "player_1", 0f, data => { });
        }

        public int Value(string nameId)
        {
            // Asks the inventory service for nameId's amount in the current player's inventory.
            return Services.Inventory.GetItemValue(Player.Inventory, nameId);
        }

        /// <summary>Loot tables from name, amount pairs.</summary>
        public static List<LootDropTable> Tables(params object[] nameAmountPairs)
        {
            var tables = new List<LootDropTable>();
            // Steps two at a time: an even index holds a name and the odd index after it holds the
            // amount, so Tables("loot_day_soft", 1, "loot_day_hard", 1) gives two tables of amount
            // 1. An odd count makes nameAmountPairs[i + 1] throw IndexOutOfRangeException, and a
            // value of another boxed type makes its cast throw InvalidCastException.
            for (int i = 0; i < nameAmountPairs.Length; i += 2)
            {
                tables.Add(new LootDropTable { NameId = (string)nameAmountPairs[i], Amount = (int)nameAmountPairs[i + 1] });
            }
            return tables;
        }

        private static BasicItemBalancingData Basic(string nameId, InventoryItemType type)
        {
            return new BasicItemBalancingData { NameId = nameId, ItemType = type };
        }

        private static FlockerBalancingData Flocker(string nameId)
        {
            // ProgressionType "flocker" ties each bird to the flocker_2 progression step, and
            // FuseValueType "fuse" ties it to the fuse_1 fusion entry; the name also serves as
            // bird type and asset id.
            return new FlockerBalancingData { NameId = nameId, ItemType = InventoryItemType.Flocker, RarityStars = 1, ProgressionType = "flocker", FuseValueType = "fuse", BirdType = nameId, AssetBaseId = nameId };
        }

        private static Requirement Pay(string nameId, int value)
        {
            // A PayItem requirement for value units of nameId, used as the price of the two
            // offers.
            return new Requirement { RequirementType = RequirementType.PayItem, NameId = nameId, Value = value };
        }

        private static LootBalancingData Loot(string nameId, string item, int amount)
        {
            // A weighted table with a single entry of weight 1, so every draw picks that item and
            // amount.
            return new LootBalancingData { NameId = nameId, Type = LootTableType.Weighted, Content = new List<LootTableEntry> { new LootTableEntry { NameId = item, Weight = 1, Amount = amount } } };
        }
    }
}
