/*
 * Declares the shop contract and an enum of trigger requirement operations. Offers are read per
 * shop id, either filtered for a given player or all of them. They are then checked against the
 * player's data: buy checks can include or skip cost, show checks take a level, and the out
 * variants hand back the requirements that failed. InitializeShopOfferService receives the shop
 * and offer balancing providers, the loot, inventory and requirement services, and a logger, and
 * returns an IShopService.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices
{
    public interface IShopService
    {
        /// <summary>
        /// Get-only, so callers cannot replace the dictionary, though its contents stay mutable
        /// through this reference.
        /// </summary>
        Dictionary<String, List<OfferBalancingData>> PrefilteredShopToOfferBalancing { get; }

        IShopService InitializeShopOfferService(IBalancingDataProvider<ShopBalancingData> shopBalancingDataProvider, IBalancingDataProvider<OfferBalancingData> offerBalancingDataProvider, ILootService lootService, IInventoryService inventoryService, IRequirementService requirementService, ILogger logger);

        /// <summary>
        /// onlyFirst defaults to true here and below. Optional parameter defaults are compiled into
        /// each call site, so changing one needs the callers rebuilt.
        /// </summary>
        List<OfferBalancingData> GetShopOffers(PlayerSharedGameData playerGameData, String shopNameId, bool onlyFirst = true);
        List<OfferBalancingData> GetAllShopOffers(String shopNameId, bool onlyFirst = true);

        List<Requirement> GetBuyRequirementsIgnoreCost(OfferBalancingData offer);

        List<Requirement> GetBuyRequirements(OfferBalancingData offer);
        List<Requirement> GetShowRequirements(int level, OfferBalancingData offer);

        int GetOfferLevel(int playerLevel, OfferBalancingData offerBalancing);

        List<Requirement> GetSummedBuyRequirements(PlayerSharedGameData playerGameData, List<OfferBalancingData> offers);

        bool IsOfferBuyableIgnoreCost(PlayerSharedGameData playerGameData, OfferBalancingData offer);
        bool IsOfferBuyableIgnoreCost(PlayerSharedGameData playerGameData, OfferBalancingData offer, out List<Requirement> failed);
        bool AreOffersBuyable(PlayerSharedGameData playerGameData, List<OfferBalancingData> offers, out List<Requirement> failed);
        bool IsOfferBuyable(PlayerSharedGameData playerGameData, OfferBalancingData offer, out List<Requirement> failed);
        bool IsOfferBuyable(PlayerSharedGameData playerGameData, List<Requirement> requirements, out List<Requirement> failed);

        bool IsOfferShowable(PlayerSharedGameData playerGameData, OfferBalancingData offer);
        bool IsOfferShowable(PlayerSharedGameData playerGameData, OfferBalancingData offer, out List<Requirement> failed);

        List<IInventoryItemSharedGameData> GetShopOfferContent(PlayerSharedGameData player, OfferBalancingData offer);
        int GetInstantBuyPrice(PlayerSharedGameData playerGameData, String shopNameId, int amount);
        List<TimerSharedGameData> GetTimersForOfferShowRequirements(OfferBalancingData currentSpecialOffer, PlayerSharedGameData player, ITimingService timingService);
    }

    /// <summary>
    /// Values sit in two bands: the 10s for adding operations and the 20s for overwriting ones.
    /// Unknown is 0, the enum default, and explicit numbers keep existing values stable when
    /// members are added.
    /// </summary>
    public enum TriggerRequirementOperationType
    {
        Unknown = 0,
        Increment = 10,
        AddValue = 11,
        
        Reset = 20,
        Set = 21,
    }
}
