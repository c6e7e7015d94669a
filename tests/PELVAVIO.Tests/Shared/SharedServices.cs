/*
 * Builds the inventory, requirement, loot, quest and shop services over one balancing service and
 * keeps them in public fields, so tests can call each one directly or pass one on. Construction
 * order follows the dependencies: inventory first, requirements over inventory, loot over
 * inventory and requirements, quests over requirements and loot, and shop over loot, inventory and
 * requirements. Moving a line earlier would hand a still-null field to the service being built.
 * The given Random, logger and timing service are shared by whichever services take them.
 */
using System;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Logic.InventoryService;
using PELVAVIO.Shared.vLatest.Logic.LootService;
using PELVAVIO.Shared.vLatest.Logic.QuestService;
using PELVAVIO.Shared.vLatest.Logic.RequirementService;
using PELVAVIO.Shared.vLatest.Logic.ShopService;

namespace PELVAVIO.Tests.Shared
{
    /// <summary>
    /// The five shared services, made and joined as the client's DIContainerLogic does it
    /// (inventory, loot, requirement, quest, shop), on the given balancing.
    /// </summary>
    public class SharedServices
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so every caller sees the same
        /// wired-together instances.
        /// </summary>
        public readonly IInventoryService Inventory;
        public readonly IRequirementService Requirements;
        public readonly ILootService Loot;
        public readonly IQuestService Quests;
        public readonly IShopService Shop;

        public SharedServices(BalancingDataService balancing, Random random, ILogger logger, ITimingService timing)
        {
            // The logger's Log and Error methods are passed as delegates. With ErrorLog as the
            // logger, only the Error calls are kept.
            Inventory = new InventoryServiceSharedImpl().InitializeInventoryService(timing, balancing.GetBalancingDataProvider<IInventoryItemBalancingData>(),
                balancing.GetBalancingDataProvider<BasicItemBalancingData>(), balancing.GetBalancingDataProvider<ContainerItemBalancingData>(),
                balancing.GetBalancingDataProvider<FlockerBalancingData>(), balancing.GetBalancingDataProvider<QuestItemBalancingData>(),
                balancing.GetBalancingDataProvider<FlockerPartItemBalancingData>(), balancing.GetBalancingDataProvider<NonStackableItemBalancingData>(),
                balancing.GetBalancingDataProvider<GenericLevelProgressionBalancingData>(), balancing.GetBalancingDataProvider<TimerBalancingData>(),
                balancing.GetBalancingDataProvider<NpcItemBalancingData>(), logger.Log, logger.Error);
            // Requirement checks get the inventory built just above, which lets HaveItem and
            // similar requirements read the player's items, plus a default GlobalGamePlayValues.
            Requirements = new RequirementService().InitializeRequirementOperations(Inventory, logger, timing, new GlobalGamePlayValues(), balancing);
            // Loot rolls use the given Random, so two instances built with the same seed and
            // balancing produce the same rolls.
            Loot = new LootServiceImpl().InitializeLootService(random, balancing.GetBalancingDataProvider<LootBalancingData>(), balancing.GetBalancingDataProvider<IInventoryItemBalancingData>(),
                balancing.GetBalancingDataProvider<GenericLevelProgressionBalancingData>(), Inventory, Requirements, logger.Log, logger.Error);
            Quests = new QuestService().InitializeQuestService(Requirements, Loot, balancing.GetBalancingDataProvider<QuestLogBalancingData>(),
                balancing.GetBalancingDataProvider<QuestBalancingData>(), balancing.GetBalancingDataProvider<TaskBalancingData>());
            // Unlike the other services, the shop receives the logger object itself rather than
            // its Log and Error delegates.
            Shop = new ShopService().InitializeShopOfferService(balancing.GetBalancingDataProvider<ShopBalancingData>(), balancing.GetBalancingDataProvider<OfferBalancingData>(),
                Loot, Inventory, Requirements, logger);
        }
    }
}
