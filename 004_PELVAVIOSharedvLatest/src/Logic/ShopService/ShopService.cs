/*
 * Picks which shop offers a player may see and buy, prices arbitrary amounts from a shop's offers,
 * and builds the items of a bought offer. InitializeShopOfferService must run before any other
 * call. It stores the providers and services and fills PrefilteredShopToOfferBalancing, a map from
 * a shop's NameId to the offers whose Category is in that shop's Categories. The offer listing and
 * pricing methods read that map. Show and buy checks all end in the requirement service's
 * CheckGenericRequirements and differ only in which requirement list they pass. Buy requirements
 * of several offers can be merged by type and NameId, so a basket is checked as one sum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.Logic.ShopService
{
    public class ShopService : IShopService
    {
        /// <summary>
        /// Filled once during initialization and not changed later by this class. A shop with no
        /// matching offers still has an entry, holding an empty list.
        /// </summary>
        public Dictionary<string, List<OfferBalancingData>> PrefilteredShopToOfferBalancing { get; private set; }

        private IBalancingDataProvider<ShopBalancingData> m_shopBalancingDataProvider;
        private IBalancingDataProvider<OfferBalancingData> m_offerBalancingDataProvider;
        private ILootService m_lootService;
        private IInventoryService m_inventoryService;
        private IRequirementService m_requirementService;

        private ILogger m_logger;

        /// <summary>
        /// Returns this so creation and initialization can be chained. The shop list is read from
        /// the provider twice: once for the dictionary capacity and once to iterate.
        /// </summary>
        public IShopService InitializeShopOfferService(IBalancingDataProvider<ShopBalancingData> shopBalancingDataProvider,
            IBalancingDataProvider<OfferBalancingData> offerBalancingDataProvider,
            ILootService lootService,
            IInventoryService inventoryService,
            IRequirementService requirementService,
            ILogger logger)
        {
            m_logger = logger;
            m_shopBalancingDataProvider = shopBalancingDataProvider;
            m_offerBalancingDataProvider = offerBalancingDataProvider;
            m_lootService = lootService;
            m_inventoryService = inventoryService;
            m_requirementService = requirementService;

            PrefilteredShopToOfferBalancing = new Dictionary<string, List<OfferBalancingData>>(m_shopBalancingDataProvider.GetBalancingDataList().Count);
            foreach (ShopBalancingData shopBalancing in m_shopBalancingDataProvider.GetBalancingDataList())
            {
                // A repeated shop NameId is logged and skipped, so the first shop with that name
                // keeps its offer list.
                if (PrefilteredShopToOfferBalancing.ContainsKey(shopBalancing.NameId))
                {
                    //we should not have multiple shops with same names
                    m_logger.Error(GetType(), "Shop with the same name already contained in the filtered dictionary!");
                    continue;
                }

                List<OfferBalancingData> shopOffers = new List<OfferBalancingData>();
                // The list is stored before it is filled; it is the same instance, so the offers
                // added below show up in the dictionary.
                PrefilteredShopToOfferBalancing.Add(shopBalancing.NameId, shopOffers);
                // Every offer is tested against every shop, so one offer can belong to several
                // shops. A shop with null Categories gets an empty list.
                foreach (OfferBalancingData offerBalancingData in m_offerBalancingDataProvider.GetBalancingDataList())
                {
                    if (shopBalancing.Categories != null && shopBalancing.Categories.Contains(offerBalancingData.Category))
                    {
                        shopOffers.Add(offerBalancingData);
                    }
                }

                //sort the offers by custom rules
                shopOffers.Sort((o1, o2) => o1.Compare(o2));
            }

            return this;
        }

        /// <summary>
        /// Collects the timers that decide when an offer may be shown: existing cooldown timers
        /// from the player's inventory, plus new countdown timers for each "before" timestamp
        /// requirement. Nothing is stored; the new timers exist only in the returned list.
        /// </summary>
        public List<TimerSharedGameData> GetTimersForOfferShowRequirements(OfferBalancingData currentSpecialOffer, PlayerSharedGameData player, ITimingService timingService)
        {
            List<TimerSharedGameData> result = new List<TimerSharedGameData>();

            List<Requirement> cooldownRequirements = currentSpecialOffer.ShowRequirements.Where(r => r.RequirementType == RequirementType.CooldownActive).ToList();
            TimerSharedGameData gdi;
            foreach (Requirement requirement in cooldownRequirements)
            {
                // Reset so a failed lookup never leaves the previous iteration's timer in the out
                // variable; only successful lookups are added.
                gdi = null;
                if (m_inventoryService.TryGetTimerGameData(player.Inventory, requirement.NameId, "", out gdi))
                {
                    result.Add(gdi);
                }
            }
            List<Requirement> beforeTimestampRequirements = currentSpecialOffer.ShowRequirements.Where(r => r.RequirementType == RequirementType.CheckTimestamp && r.NameId == "before").ToList();
            TimerSharedGameData toTimer;
            foreach (Requirement requirement in beforeTimestampRequirements)
            {                
                // A new timer starting now is built for each requirement instead of being read
                // from the inventory, and it is keyed to the offer's NameId.
                toTimer = new TimerSharedGameData("timer_special_offer_from_to", currentSpecialOffer.NameId, timingService.GetCurrentTimestamp(), m_inventoryService, timingService);
                // requirement.Value holds the end timestamp; the time left until then becomes the
                // duration in whole seconds, with fractions dropped by the int cast.
                toTimer.SetDuration((int)timingService.TimeLeftUntil(timingService.GetDateTimeFromTimestamp((long)requirement.Value)).TotalSeconds);
                result.Add(toTimer);
            }

            return result;
        }
        /// <summary>
        /// Passes a null player, which makes GetShopOffers skip every show-requirement check and
        /// return all prefiltered offers, still reduced per slot.
        /// </summary>
        public List<OfferBalancingData> GetAllShopOffers(string shopNameId, bool onlyFirst = true)
        {
            return GetShopOffers(null, shopNameId, onlyFirst);
        }

        /// <summary>
        /// Returns null when the shop has no prefiltered entry. The shop's balancing data is
        /// fetched before that check, and only its ShowableSlots is read later.
        /// </summary>
        public List<OfferBalancingData> GetShopOffers(PlayerSharedGameData playerGameData, string shopNameId, bool onlyFirst = true)
        {
            ShopBalancingData shopBalancing = m_shopBalancingDataProvider.GetBalancingData(shopNameId);
            List<OfferBalancingData> allShopOffers = null;
            if (!PrefilteredShopToOfferBalancing.TryGetValue(shopNameId, out allShopOffers))
            {
                m_logger.Error(GetType(), "Shop not found in the prefiltered list: " + shopNameId);
                return null;
            }
            List<OfferBalancingData> showableOffers = new List<OfferBalancingData>();

            if (allShopOffers != null)
            {
                foreach (OfferBalancingData offerBalancingData in allShopOffers)
                {
                    // With a player, an offer is kept only when its show requirements pass; the
                    // order set during initialization is kept.
                    if (playerGameData == null || m_requirementService.CheckGenericRequirements(playerGameData, GetShowRequirements(playerGameData.GetProgressionLevel(m_inventoryService), offerBalancingData)))
                    {
                        showableOffers.Add(offerBalancingData);
                    }
                }
            }

            // ShowableSlots only turns slot grouping on; its value does not limit how many slots
            // are returned.
            if (shopBalancing.ShowableSlots > 0)
            {
                //group by slots
                Dictionary<int, List<OfferBalancingData>> slottedOffers = new Dictionary<int, List<OfferBalancingData>>();
                List<OfferBalancingData> joinedListOfSlottedOffers = new List<OfferBalancingData>();
                foreach (OfferBalancingData showableOffer in showableOffers)
                {
                    // Groups offers by SlotId; each slot list keeps the order set during
                    // initialization.
                    if (!slottedOffers.ContainsKey(showableOffer.SlotId))
                    {
                        slottedOffers.Add(showableOffer.SlotId, new List<OfferBalancingData>());
                    }
                    slottedOffers[showableOffer.SlotId].Add(showableOffer);
                }


                foreach (KeyValuePair<int, List<OfferBalancingData>> slot in slottedOffers)
                {
                    if (onlyFirst)
                    {
                        OfferBalancingData sortedAndFilteredFirstOffer = null;
                        // OrderBy is a stable sort, so offers with equal SortPriority keep their
                        // earlier order, and the loop takes the first, the lowest SortPriority.
                        // Example: priorities 3 and 1 in one slot yield the priority-1 offer. A
                        // slot is created only when an offer is added, so null is never appended.
                        foreach (OfferBalancingData offer in slot.Value.OrderBy(a => a.SortPriority).ToList())
                        {
                            sortedAndFilteredFirstOffer = offer;
                            break;
                        }
                        joinedListOfSlottedOffers.Add(sortedAndFilteredFirstOffer);
                    }
                    else
                    {
                        // Without onlyFirst, every offer of each slot is returned, sorted by
                        // SortPriority within its slot.
                        joinedListOfSlottedOffers.AddRange(slot.Value.OrderBy(a => a.SortPriority).ToList());
                    }
                }
                return joinedListOfSlottedOffers;
            }
            else
            {
                return showableOffers;
            }
        }

        /// <summary>
        /// Estimates a price for amount units from the single-content, single-cost offers of the
        /// shop whose Categories contain shopNameId. Returns Int32.MaxValue when no such shop or no
        /// usable offer is found.
        /// </summary>
        public int GetInstantBuyPrice(PlayerSharedGameData playerGameData, string shopNameId, int amount)
        {
            ShopBalancingData shopBalancing = null;
            // The loop does not stop at a match, so the last matching shop in provider order wins.
            foreach (ShopBalancingData shopBalancingData in m_shopBalancingDataProvider.GetBalancingDataList())
            {
                if (shopBalancingData.Categories != null && shopBalancingData.Categories.Contains(shopNameId))
                {
                    shopBalancing = shopBalancingData;
                }
            }
            if (shopBalancing == null)
            {
                m_logger.Error(GetType(), "Unable to find the shop for the specified item!");
                return Int32.MaxValue;
            }
            // all single "content-only" offers from the shop
            // "content-only": buyrequirements = price and nothing else, showrequirements usually none, one rewarditem, maybe some count relations
            m_shopBalancingDataProvider.GetBalancingData(shopNameId);
            List<OfferBalancingData> shopOffersCategories = null;
            // The offers are looked up under the found shop's own NameId, not under shopNameId.
            if (!PrefilteredShopToOfferBalancing.TryGetValue(shopBalancing.NameId, out shopOffersCategories))
            {
                m_logger.Error(GetType(), "Shop not found in the prefiltered list: " + shopBalancing.NameId);
                return Int32.MaxValue;
            }

            // The loop finds the two offers that bracket the request: the largest content amount
            // not above it (max) and the smallest not below it (min). Each one's price is the
            // Value of its single buy requirement.
            float minOfferAmount = float.MaxValue;
            float priceForMin = 0;
            float maxOfferAmount = float.MinValue;
            float priceForMax = 0;

            foreach (OfferBalancingData offerBalancingData in shopOffersCategories)
            {

                // don't use offers that fulfill any of these criteria:
                // has more than 1 reward content
                // has more than 1 buy-requirements or less than 1
                // !NOTE: offers that have a CheckAttributes-Requirement will also be evaluated when not fulfilling that Requirement!
                if (offerBalancingData.OfferContents.Count != 1 || GetBuyRequirements(offerBalancingData).Count != 1)
                    continue;

                // BuyRequirements[0] is reachable here because the filter above lets through only
                // offers whose buy list, with null read as empty, has exactly one entry. An offer
                // whose amount equals the request falls into this branch first.
                if (offerBalancingData.OfferContents[0].Amount > maxOfferAmount && offerBalancingData.OfferContents[0].Amount <= amount)
                {
                    maxOfferAmount = offerBalancingData.OfferContents[0].Amount;
                    priceForMax = offerBalancingData.BuyRequirements[0].Value;
                }
                else if (offerBalancingData.OfferContents[0].Amount < minOfferAmount && offerBalancingData.OfferContents[0].Amount >= amount)
                {
                    minOfferAmount = offerBalancingData.OfferContents[0].Amount;
                    priceForMin = offerBalancingData.BuyRequirements[0].Value;
                }

                // don't attempt to fix potential mistakes in the data, root Cause fix has to be mistake/missing offer/missing data in the balancing files
                else
                    continue;
            }

            // No offer at or above the request: the lower offer's unit price is scaled. Example:
            // 10 for 50 and a request of 25 gives 50/10*25 = 125, truncated. If no offer qualifies
            // at all, Int32.MaxValue is returned before this branch.
            if (minOfferAmount == float.MaxValue && maxOfferAmount == float.MinValue)
            {
                return Int32.MaxValue;
            }
            if (minOfferAmount == float.MaxValue)
            {
                float pricePerAmountMax = priceForMax / maxOfferAmount;
                return (int) (pricePerAmountMax * amount);
            } else if (maxOfferAmount == float.MinValue)
            {
                float pricePerAmountMin = priceForMin / minOfferAmount;
                return (int)(pricePerAmountMin * amount);
            }
            else
            {
                // Linear interpolation between the two bracketing offers, rounded up and never
                // below 1. Example: 10 for 50 and 100 for 400 with a request of 40 gives
                // (40-10)/(90/350)+50 ≈ 166.7, returned as 167.
                float calcedPrice = ((amount - maxOfferAmount) / ((minOfferAmount - maxOfferAmount) / (priceForMin - priceForMax))) + priceForMax;
                return Math.Max(1, (int)Math.Ceiling(calcedPrice));
            }
        }

        /// <summary>
        /// Drops every PayItem requirement, so the remaining checks test everything except the
        /// price.
        /// </summary>
        public List<Requirement> GetBuyRequirementsIgnoreCost(OfferBalancingData offer)
        {
            List<Requirement> result = new List<Requirement>();
            foreach (Requirement requirement in GetBuyRequirements(offer))
            {
                if (requirement.RequirementType == RequirementType.PayItem)
                {
                    continue;
                }
                result.Add(requirement);
            }
            return result;
        }

        public List<Requirement> GetBuyRequirements(OfferBalancingData offer)
        {
            // A null list is read as empty, so callers can count and iterate without a null check.
            // The list returned may be the offer's own list.
            return offer.BuyRequirements ?? new List<Requirement>();
        }

        /// <summary>
        /// The level argument is not used; the offer's ShowRequirements list is returned as is, and
        /// it may be null.
        /// </summary>
        public List<Requirement> GetShowRequirements(int level, OfferBalancingData offer)
        {
            return offer.ShowRequirements;
        }

        /// <summary>
        /// Example: RelativeToPlayer with player level 5 and offer Level -7 gives max(1, -2) = 1.
        /// ExactLevel and any other type return Level unchanged.
        /// </summary>
        public int GetOfferLevel(int playerLevel, OfferBalancingData offerBalancing)
        {
            switch (offerBalancing.LevelType)
            {
                case RelativeLevelType.ExactLevel:
                    return offerBalancing.Level;
                case RelativeLevelType.RelativeToPlayer:
                    return Math.Max(1, (playerLevel + offerBalancing.Level));
                default:
                    return offerBalancing.Level;
            }
        }

        /// <summary>
        /// A null offer list yields an empty requirement list; the player argument is not read.
        /// </summary>
        public List<Requirement> GetSummedBuyRequirements(PlayerSharedGameData playerGameData, List<OfferBalancingData> offers)
        {
            List<Requirement> summedRequirements = new List<Requirement>();
            if (offers == null) return summedRequirements;

            foreach (var offer in offers)
            {
                List<Requirement> requirementsList = GetBuyRequirements(offer);
                AccumulateRequirements(requirementsList, summedRequirements);
            }

            return summedRequirements;
        }

        /// <summary>
        /// Merges requirements with the same RequirementType and NameId by adding their Values.
        /// Example: two offers, each with a PayItem requirement of the same NameId and Value 100,
        /// give one entry of 200. Only new Requirement copies are added and summed, so the offers'
        /// own requirements stay unchanged.
        /// </summary>
        private static void AccumulateRequirements(List<Requirement> modifiedBuyRequirements, List<Requirement> summedRequirements)
        {
            foreach (Requirement requirement in modifiedBuyRequirements)
            {
                bool found = false;
                foreach (Requirement requirement2 in summedRequirements)
                {
                    if (requirement2.RequirementType == requirement.RequirementType && requirement2.NameId == requirement.NameId)
                    {
                        requirement2.Value += requirement.Value;
                        found = true;
                    }
                }
                if (!found)
                {
                    summedRequirements.Add(new Requirement()
                    {
                        NameId = requirement.NameId,
                        RequirementType = requirement.RequirementType,
                        Value = requirement.Value
                    });
                }
            }
        }

        /// <summary>
        /// Checks every buy requirement except the PayItem ones and discards the list of failures.
        /// </summary>
        public bool IsOfferBuyableIgnoreCost(PlayerSharedGameData playerGameData, OfferBalancingData offer)
        {
            List<Requirement> failed;
            return IsOfferBuyableIgnoreCost(playerGameData, offer, out failed);
        }

        public bool IsOfferBuyableIgnoreCost(PlayerSharedGameData playerGameData, OfferBalancingData offer, out List<Requirement> failed)
        {
            return m_requirementService.CheckGenericRequirements(playerGameData, GetBuyRequirementsIgnoreCost(offer), out failed);
        }

        /// <summary>
        /// Checks the combined cost of all offers at once, so a player who can afford each offer
        /// alone can still fail the total.
        /// </summary>
        public bool AreOffersBuyable(PlayerSharedGameData playerGameData, List<OfferBalancingData> offers, out List<Requirement> failed)
        {
            return m_requirementService.CheckGenericRequirements(playerGameData, GetSummedBuyRequirements(playerGameData, offers), out failed);
        }

        public bool IsOfferBuyable(PlayerSharedGameData playerGameData, OfferBalancingData offer, out List<Requirement> failed)
        {
            return m_requirementService.CheckGenericRequirements(playerGameData, GetBuyRequirements(offer), out failed);
        }
        public bool IsOfferBuyable(PlayerSharedGameData playerGameData, List<Requirement> requirements, out List<Requirement> failed)
        {
            return m_requirementService.CheckGenericRequirements(playerGameData, requirements, out failed);
        }

        public bool IsOfferShowable(PlayerSharedGameData playerGameData, OfferBalancingData offer)
        {
            List<Requirement> failed;
            return IsOfferShowable(playerGameData, offer, out failed);
        }

        /// <summary>
        /// The progression level is computed and passed, although GetShowRequirements does not use
        /// it.
        /// </summary>
        public bool IsOfferShowable(PlayerSharedGameData playerGameData, OfferBalancingData offer, out List<Requirement> failed)
        {
            return m_requirementService.CheckGenericRequirements(playerGameData, GetShowRequirements(playerGameData.GetProgressionLevel(m_inventoryService), offer), out failed);
        }

        /// <summary>
        /// Loot is generated from the offer contents at the level GetOfferLevel gives for the
        /// player's progression level. It is then turned into inventory items tagged with
        /// EquipmentSource.Loot.
        /// </summary>
        public List<IInventoryItemSharedGameData> GetShopOfferContent(PlayerSharedGameData player, OfferBalancingData offer)
        {
            return m_lootService.GetItemsFromLoot(m_lootService.GenerateLoot(offer.OfferContents, GetOfferLevel(player.GetProgressionLevel(m_inventoryService), offer), player), false, EquipmentSource.Loot);
        }
    }
}
