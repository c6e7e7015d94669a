/*
 * Tests of the shop jobs. Each job test signs a player in to LogicLayerServer, runs shop or
 * adventure requests through the client layer and reads the server inventory through Value. The
 * starting balance is 500 soft and 20 hard, so each expected number is a trace of prices and
 * rewards. SpecialOfferScreenTests sets up an inactive SpecialOfferUI with a price label and
 * checks what SetData shows when no offer is given.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    /// <summary>
    /// The shop's job through the client's logic layer against the server stand-in, on the shipped
    /// balancing (SerializedShopBalancingData): a new player has 500 soft and 20 hard currency.
    /// </summary>
    public class ShopJobTests
    {
        [Fact]
        public void OfferIsBoughtForInGameCurrency()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("shop_buyer");
                BuyShopOfferSharedDataObject bought = client.Call<BuyShopOfferSharedDataObject>(done => client.Layer.BuyOfferFromShop("offer_key_dungeon", done));

                Assert.Equal(BuyShopOfferError.None, bought.Error);
                // The dungeon key offer costs 200 soft: 500 becomes 300, and one key is added.
                Assert.Equal(300, Value(server, "shop_buyer", "item_currency_soft"));
                Assert.Equal(1, Value(server, "shop_buyer", "item_key_dungeon"));
                Assert.Contains(bought.InventoryChanges.BasicItems, i => i.NameId == "item_key_dungeon");
            }
        }

        [Fact]
        public void OfferIsRefusedWithTooLittleCurrency()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("shop_poor");
                client.Call<BuyShopOfferSharedDataObject>(done => client.Layer.BuyOfferFromShop("offer_key_dungeon", done));
                // Two buys at 200 soft each: 500 becomes 300, then 100.
                client.Call<BuyShopOfferSharedDataObject>(done => client.Layer.BuyOfferFromShop("offer_key_dungeon", done));
                // The third buy needs 200 soft but only 100 is left.
                BuyShopOfferSharedDataObject refused = client.Call<BuyShopOfferSharedDataObject>(done => client.Layer.BuyOfferFromShop("offer_key_dungeon", done));

                Assert.Equal(BuyShopOfferError.OfferNotBuyable, refused.Error);
                // The answer names soft currency as the requirement that failed.
                Assert.Equal("item_currency_soft", refused.FailedRequirement.NameId);
                // The refused buy takes nothing: 100 soft and two keys remain.
                Assert.Equal(100, Value(server, "shop_poor", "item_currency_soft"));
                Assert.Equal(2, Value(server, "shop_poor", "item_key_dungeon"));

                // The missing-currency popup's way out: the missing 100 soft bought at once for hard
                // currency, at the soft-currency shop's rate (100 for 10).
                GenericSharedDataObject instant = client.Call<GenericSharedDataObject>(done => client.Layer.InstantBuyCurrency("item_currency_soft", 100, done));
                Assert.Equal(GenericSharedError.None, instant.Error);
                // 100 soft is bought for 10 hard: soft goes from 100 to 200 and hard from 20 to
                // 10.
                Assert.Equal(200, Value(server, "shop_poor", "item_currency_soft"));
                Assert.Equal(10, Value(server, "shop_poor", "item_currency_hard"));
            }
        }

        [Fact]
        public void GachaSlotHatchesAFlockerOfItsPool()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("shop_gacha");
                // Slot 0 of the gacha shop is bought directly instead of buying an offer by name.
                BuyShopOfferSharedDataObject rolled = client.Call<BuyShopOfferSharedDataObject>(done => client.Layer.BuyOfferFromShopWithSpecificSlot("shop_gacha", 0, done));

                Assert.Equal(BuyShopOfferError.None, rolled.Error);
                // Exactly one flocker comes back in the inventory changes, drawn from the slot's
                // two-flocker pool.
                string hatched = Assert.Single(rolled.InventoryChanges.Flockers).NameId;
                Assert.Contains(hatched, new[] { "flocker_gacha_green", "flocker_gacha_pink" });
                // The roll costs 10 hard: 20 becomes 10.
                Assert.Equal(10, Value(server, "shop_gacha", "item_currency_hard"));
                PlayerSharedGameData player = server.Record("shop_gacha").Player;
                // The hatched flocker is also stored in the server-side inventory under the
                // Flocker item type.
                Assert.Contains(player.Inventory.Items[InventoryItemType.Flocker], f => f.ItemData.NameId == hatched);
            }
        }

        [Fact]
        public void AdventureRunsItsTimerAndPaysTheTiersItsTeamReached()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("shop_adventurer");
                // The gacha roll supplies the flocker for the team and leaves 10 hard.
                BuyShopOfferSharedDataObject rolled = client.Call<BuyShopOfferSharedDataObject>(done => client.Layer.BuyOfferFromShopWithSpecificSlot("shop_gacha", 0, done));
                // UniqueId 77 is the id FinishAdventure uses below. The other three dropped
                // entries line up with the three tiers: the asserts after the finish pay 50 soft
                // and 5 hard but not the key.
                var hotspot = new ScoutTargetHotspotSharedDataObject
                {
                    NameId = "hotspot_adventure_shop", UniqueId = 77,
                    DroppedLoot = new List<LootDropResult>
                    {
                        new LootDropResult { NameId = "adventure_shop_forest", Value = 1 },
                        new LootDropResult { NameId = "item_currency_soft", Value = 50 },
                        new LootDropResult { NameId = "item_currency_hard", Value = 5 },
                        new LootDropResult { NameId = "item_key_dungeon", Value = 1 }
                    }
                };
                StartAdventureSharedDataObject started = client.Call<StartAdventureSharedDataObject>(done => client.Layer.StartAdventure(hotspot, new List<int> { rolled.InventoryChanges.Flockers[0].UniqueId }, done));
                Assert.Equal(StartAdventureError.None, started.Error);
                // A flocker reaches the first two tiers (power 1 and 2), not the third (100000).
                Assert.Equal(2, started.NewAdventure.Rewards.Count);

                // Finishing right after the start is refused because the timer has not run out.
                FinishAdventureSharedDataObject early = client.Call<FinishAdventureSharedDataObject>(done => client.Layer.FinishAdventure(77, false, done));
                Assert.Equal(FinishAdventureError.AdventureNotFinished, early.Error);

                // Waits 5.5 seconds of real time so the adventure's timer has elapsed before the
                // second finish.
                Thread.Sleep(5500);
                FinishAdventureSharedDataObject finished = client.Call<FinishAdventureSharedDataObject>(done => client.Layer.FinishAdventure(77, false, done));
                Assert.Equal(FinishAdventureError.None, finished.Error);
                // Soft: 500 + 50. Hard: 10 left after the roll + 5 = 15. The third tier's key is
                // not paid, so none is held.
                Assert.Equal(550, Value(server, "shop_adventurer", "item_currency_soft"));
                Assert.Equal(15, Value(server, "shop_adventurer", "item_currency_hard"));
                Assert.Equal(0, Value(server, "shop_adventurer", "item_key_dungeon"));
            }
        }

        /// <summary>
        /// Item value read through the server's inventory service from the player record the server
        /// stores.
        /// </summary>
        private static int Value(LogicLayerServer server, string player, string item)
        {
            return server.Server.Inventory.GetItemValue(server.Record(player).Player.Inventory, item);
        }
    }

    /// <summary>The special offer screen on the engine stand-in.</summary>
    [Collection("EngineHost")]
    public class SpecialOfferScreenTests
    {
        [Fact]
        public void ASpecialOfferScreenWithoutAnOfferShowsNoPrice()
        {
            EngineHost.Reset();
            var screen = new GameObject("SpecialOffer");
            // Deactivated before AddComponent, so the component's own start-up does not run.
            screen.SetActive(false);
            SpecialOfferUI offerUi = screen.AddComponent<SpecialOfferUI>();
            var price = screen.AddComponent<TMPro.TextMeshProUGUI>();
            // The private price label is set by reflection to a text component on the same object.
            typeof(SpecialOfferUI).GetField("m_priceLabel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(offerUi, price);

            offerUi.SetData(null, "shop_specialoffers");

            // With no offer passed to SetData, the price label reads "N/A".
            Assert.Equal("N/A", price.text);
        }
    }
}
