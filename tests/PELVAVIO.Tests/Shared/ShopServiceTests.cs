/*
 * Checks three things in the shop service: how it picks offers for display slots, how it tests buy
 * requirements while leaving out the price, and how it derives an instant-buy price from a
 * category's offers. The service is built over a requirement service with null inventory, null
 * loot and a fixed clock. The player has a session count of 3, so the session requirements of 5
 * and 10 used here fail while offers without them pass. Errors go to an ErrorLog, so a test can
 * count them.
 */
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Logic.RequirementService;
using PELVAVIO.Shared.vLatest.Logic.ShopService;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Xunit;

namespace PELVAVIO.Tests.Shared
{
    public class ShopServiceTests
    {
        private readonly ErrorLog m_log;
        private readonly IShopService m_shop;
        private readonly PlayerSharedGameData m_player;

        public ShopServiceTests()
        {
            // m_log keeps the error messages so a test can assert how many were logged.
            ILogger logger = ErrorLog.Create(out m_log);
            // shop_daily shows two slots. Slot 1 has three offers: priorities 5 and 1 both need 10
            // sessions, and priority 2 has no requirement. Slot 2 has a single offer. The gold
            // shop has two price points, and the crystal shop's category has no offers.
            BalancingDataService balancing = new BalancingDataService()
                .SetBalancingDataList(new List<ShopBalancingData>
                {
                    new ShopBalancingData { NameId = "shop_daily", ShowableSlots = 2, Categories = new List<string> { "daily" } },
                    new ShopBalancingData { NameId = "shop_gold", Categories = new List<string> { "gold" } },
                    new ShopBalancingData { NameId = "shop_crystal", Categories = new List<string> { "crystal" } }
                })
                .SetBalancingDataList(new List<OfferBalancingData>
                {
                    Offer("offer_slot1_late", "daily", 1, 5, Session(10)),
                    Offer("offer_slot1_regular", "daily", 1, 2),
                    Offer("offer_slot1_hidden", "daily", 1, 1, Session(10)),
                    Offer("offer_slot2", "daily", 2, 0),
                    GoldOffer("offer_gold_10", 10, 50),
                    GoldOffer("offer_gold_100", 100, 300)
                });
            // The requirement service is given null in place of an inventory service.
            IRequirementService requirements = new RequirementService().InitializeRequirementOperations(null, logger, new FixedClock(), new GlobalGamePlayValues(), balancing);
            // The shop is given null for both the loot and the inventory service.
            m_shop = new ShopService().InitializeShopOfferService(balancing.GetBalancingDataProvider<ShopBalancingData>(), balancing.GetBalancingDataProvider<OfferBalancingData>(), null, null, requirements, logger);
            m_player = new PlayerSharedGameData().SetInstancedData(new PlayerSharedDataObject());
            // Three sessions: below the minimums of 5 and 10 used by the Session requirements.
            m_player.SessionCount = 3;
        }

        private static Requirement Session(int minimum)
        {
            // Value holds the minimum session count the player must reach.
            return new Requirement { RequirementType = RequirementType.Session, NameId = "", Value = minimum };
        }

        /// <summary>
        /// The show requirements are copied into a new list, which is empty when none are passed.
        /// </summary>
        private static OfferBalancingData Offer(string nameId, string category, int slot, int sortPriority, params Requirement[] show)
        {
            return new OfferBalancingData { NameId = nameId, Category = category, SlotId = slot, SortPriority = sortPriority, ShowRequirements = new List<Requirement>(show) };
        }

        /// <summary>
        /// Sells the given amount of item_currency_soft for a PayItem price in item_currency_hard,
        /// with no show requirements.
        /// </summary>
        private static OfferBalancingData GoldOffer(string nameId, int amount, int price)
        {
            return new OfferBalancingData
            {
                NameId = nameId,
                Category = "gold",
                OfferContents = new List<LootDropTable> { new LootDropTable { NameId = "item_currency_soft", Amount = amount } },
                BuyRequirements = new List<Requirement> { new Requirement { RequirementType = RequirementType.PayItem, NameId = "item_currency_hard", Value = price } },
                ShowRequirements = new List<Requirement>()
            };
        }

        [Fact]
        public void EachSlotShowsItsFirstShowableOfferByPriority()
        {
            List<OfferBalancingData> offers = m_shop.GetShopOffers(m_player, "shop_daily");

            // At 3 sessions, offer_slot1_regular is the only slot-1 offer whose show requirement
            // passes; slot 2's single offer has none.
            Assert.Equal(new[] { "offer_slot1_regular", "offer_slot2" }, offers.ConvertAll(o => o.NameId));
            // With false, all four daily-category offers are returned, the two that fail their
            // show requirement included.
            Assert.Equal(4, m_shop.GetAllShopOffers("shop_daily", false).Count);
        }

        [Fact]
        public void BuyRequirementsIgnoringCostSkipOnlyThePrice()
        {
            OfferBalancingData offer = GoldOffer("offer_gold_vip", 10, 50);
            List<Requirement> failed;

            // The offer's only buy requirement is its PayItem price, which this check leaves out,
            // so it passes.
            Assert.True(m_shop.IsOfferBuyableIgnoreCost(m_player, offer, out failed));
            offer.BuyRequirements.Add(Session(5));
            // The added Session(5) fails at 3 sessions and is the single entry reported in failed.
            Assert.False(m_shop.IsOfferBuyableIgnoreCost(m_player, offer, out failed));
            Assert.Equal(RequirementType.Session, Assert.Single(failed).RequirementType);
        }

        /// <summary>
        /// offer_gold_10 costs 5 per unit and offer_gold_100 costs 3. An amount of 5 at 5 each
        /// gives 25, and 200 at 3 each gives 600. For 40, the straight line between (10, 50) and
        /// (100, 300) gives 133.33, rounded up to 134.
        /// </summary>
        [Theory]
        [InlineData(40, 134)]
        [InlineData(5, 25)]
        [InlineData(200, 600)]
        public void InstantBuyPriceFollowsTheNearestOffers(int amount, int price)
        {
            Assert.Equal(price, m_shop.GetInstantBuyPrice(m_player, "gold", amount));
        }

        [Fact]
        public void InstantBuyPriceOfAnUnknownShopIsUnpayable()
        {
            // No shop has the gems category: the price is int.MaxValue and exactly one error is
            // logged.
            Assert.Equal(int.MaxValue, m_shop.GetInstantBuyPrice(m_player, "gems", 10));
            Assert.Single(m_log.Errors);
        }

        [Fact]
        public void InstantBuyPriceOfAShopWithoutOffersIsUnpayable()
        {
            // The crystal shop exists but no offer carries its category, so the price is again
            // int.MaxValue.
            Assert.Equal(int.MaxValue, m_shop.GetInstantBuyPrice(m_player, "crystal", 10));
        }
    }
}
