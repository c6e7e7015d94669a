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
    /// in a ServerContextNullImpl.
    /// </summary>
    public class ServerWorld
    {
        public readonly BalancingDataService Balancing = new BalancingDataService();
        public readonly FixedClock Clock = new FixedClock();
        public readonly GlobalGamePlayValues Values = new GlobalGamePlayValues();
        public readonly ServerContextNullImpl Context = new ServerContextNullImpl();
        public readonly ErrorLog Log;
        public readonly SharedServices Services;
        public readonly ServerLogic Logic;

        public PlayerSharedGameData Player { get { return Context.Player; } }

        public ServerWorld()
        {
            ILogger logger = ErrorLog.Create(out Log);
            var items = new List<IInventoryItemBalancingData>
            {
                Basic("item_currency_soft", InventoryItemType.Currency), Basic("item_currency_hard", InventoryItemType.Currency),
                Basic("item_levelable_player_rank", InventoryItemType.Levelable), Basic("item_unlock_flocker_slots", InventoryItemType.Unlock),
                Basic("item_unlock_fusioncount", InventoryItemType.Unlock), Basic("item_revive_token", InventoryItemType.Unlock), Basic("item_inventory_limit", InventoryItemType.Unlock),
                Flocker("flocker_red"), Flocker("flocker_blue")
            };
            Balancing.SetBalancingDataList(items)
                .SetBalancingDataList(items.FindAll(i => i is BasicItemBalancingData).ConvertAll(i => (BasicItemBalancingData)i))
                .SetBalancingDataList(items.FindAll(i => i is FlockerBalancingData).ConvertAll(i => (FlockerBalancingData)i))
                .SetBalancingDataList(new List<InventoryBalancingData> { new InventoryBalancingData { NameId = "player_start_inventory", InitializingLevel = 1, InventoryStartingLimit = 50,
                    DefaultInventoryContent = Tables("item_currency_soft", 100, "item_currency_hard", 10, "item_unlock_flocker_slots", 3, "item_inventory_limit", 20, "flocker_red", 1, "flocker_blue", 1) } })
                .SetBalancingDataList(new List<QuestLogBalancingData> { new QuestLogBalancingData { NameId = "player_start_questlog" } })
                .SetBalancingDataList(new List<SocialEnvironmentBalancingData> { new SocialEnvironmentBalancingData { NameId = "player_start_socialenvironment", InitialAvatarAsset = "avatar_default" } })
                .SetBalancingDataList(new List<TimerBalancingData>
                {
                    new TimerBalancingData { NameId = "timer_dailylogin_day_counter", TimerType = TimerType.Cooldown, Duration = 86400 },
                    new TimerBalancingData { NameId = "timer_dailylogin_claim_counter", TimerType = TimerType.Cooldown, Duration = 86400 }
                })
                .SetBalancingDataList(new List<DailyLoginBalancingData> { new DailyLoginBalancingData { NameId = "calendar_start", LootPerDay = Tables("loot_day_soft", 1, "loot_day_hard", 1) } })
                .SetBalancingDataList(new List<LootBalancingData> { Loot("loot_day_soft", "item_currency_soft", 50), Loot("loot_day_hard", "item_currency_hard", 5) });
            Services = new SharedServices(Balancing, new Random(7), logger, Clock);
            Logic = new ServerLogic(logger, Services.Loot, Services.Inventory, Services.Requirements, Services.Shop, Clock, Services.Quests, Values, Balancing);
            Logic.ServerLogicPlayer.CreateNewPlayer(Context, "player_1", 0f, data => { });
        }

        public int Value(string nameId)
        {
            return Services.Inventory.GetItemValue(Player.Inventory, nameId);
        }

        /// <summary>Loot tables from name, amount pairs.</summary>
        public static List<LootDropTable> Tables(params object[] nameAmountPairs)
        {
            var tables = new List<LootDropTable>();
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
            return new FlockerBalancingData { NameId = nameId, ItemType = InventoryItemType.Flocker, RarityStars = 1, ProgressionType = "flocker", FuseValueType = "fuse", BirdType = nameId, AssetBaseId = nameId };
        }

        private static LootBalancingData Loot(string nameId, string item, int amount)
        {
            return new LootBalancingData { NameId = nameId, Type = LootTableType.Weighted, Content = new List<LootTableEntry> { new LootTableEntry { NameId = item, Weight = 1, Amount = amount } } };
        }
    }
}
