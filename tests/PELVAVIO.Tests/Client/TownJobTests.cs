/*
 * Drives the town's flocker fusion and evolution through the client logic layer and checks the
 * results on the server's own player record. Helpers give items by rolling a loot table named
 * after each item through AddLootTable, then read the white flockers and the soft currency
 * straight from the server inventory. The flocker objects handed to the layer are those server
 * objects, and a player object read once still shows later changes. Each test signs in a player
 * with its own id on its own server, fuses two whites, and for evolution starts the kept white's
 * quest before either claiming it or paying to finish it.
 */
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    /// <summary>
    /// The town's fusion and evolution through the client's logic layer against the server stand-in, on the
    /// shipped town balancing (flocker_white_e0: fusing one into another costs 600 soft currency, the start
    /// gives 500; at level 2 it is at its maximum and evolves to flocker_white_e1 for one white material;
    /// finishing a started evolution at once costs 10 hard currency).
    /// </summary>
    public class TownJobTests
    {
        // Two flocker_white_e0 plus the soft currency given; returns the player's flocker_white_e0 on the server.
        private static List<FlockerSharedGameData> TwoWhiteFlockers(LogicLayerServer server, LogicLayerServer.Player client, string id, int softCurrency)
        {
            // Each loot gives one white; the returned list holds every white on the server, so
            // callers compare with its count rather than assuming two.
            Loot(client, "flocker_white_e0", 1);
            Loot(client, "flocker_white_e0", 1);
            // With no currency asked, no loot call is made, leaving the player on the start's 500
            // soft, below the 600 a fusion costs.
            if (softCurrency > 0)
            {
                Loot(client, "item_currency_soft", softCurrency);
            }
            return Whites(server, id);
        }

        private static void Loot(LogicLayerServer.Player client, string nameId, int amount)
        {
            // Call blocks until the layer's callback comes, and the assert stops a test at once if
            // an item was never given.
            GenericSharedDataObject added = client.Call<GenericSharedDataObject>(done => client.Layer.AddLootTable(
                new LootDropTable { NameId = nameId, Amount = amount }, new Dictionary<string, string>(), 1, done));
            Assert.Equal(GenericSharedError.None, added.Error);
        }

        private static List<FlockerSharedGameData> Whites(LogicLayerServer server, string id)
        {
            // Filters on the balancing name, so an evolved flocker (flocker_white_e1) drops out of
            // this list.
            return server.Record(id).Player.Inventory.Items[InventoryItemType.Flocker].OfType<FlockerSharedGameData>()
                .Where(f => f.BalancingData.NameId == "flocker_white_e0").ToList();
        }

        private static int Soft(LogicLayerServer server, string id)
        {
            // First throws when the player has no soft currency item at all, unlike
            // LogicLayerServer.Value, which gives 0.
            return server.Record(id).Player.Inventory.Items[InventoryItemType.Currency].First(i => i.ItemBalancing.NameId == "item_currency_soft").ItemValue;
        }

        [Fact]
        public void FusingOneWhiteFlockerIntoAnotherPaysTheGoldAndLeavesOneAtMaxLevel()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("town_fuse");
                // 500 given on top of the start's 500 makes 1000, enough for the 600 fusion; soft
                // is read after the loot so the check below sees only the fusion's cost.
                List<FlockerSharedGameData> whites = TwoWhiteFlockers(server, client, "town_fuse", 500);
                int soft = Soft(server, "town_fuse");

                // whites[0] is the source that gets consumed and whites[1] the target that levels
                // up, as the asserts below show.
                FuseFlockerResultSharedDataObject fused = client.Call<FuseFlockerResultSharedDataObject>(done =>
                    client.Layer.FuseFlockers(whites[0], whites[1], new List<int> { whites[1].Data.UniqueId }, done));

                Assert.Equal(FuseFlockerResult.None, fused.Error);
                // The client syncs the target from the answer (FusionUI).
                Assert.Equal(2, fused.UpdatedFlocker.Level);
                // The whites are read again from the server: one fewer and the target at level 2
                // show the source was merged into it.
                List<FlockerSharedGameData> after = Whites(server, "town_fuse");
                Assert.Equal(whites.Count - 1, after.Count);
                Assert.DoesNotContain(after, f => f.Data.UniqueId == whites[0].Data.UniqueId);
                Assert.Equal(2, after.Single(f => f.Data.UniqueId == whites[1].Data.UniqueId).Data.Level);
                // From 1000 before the fusion, 400 is left after it.
                Assert.Equal(soft - 600, Soft(server, "town_fuse"));
            }
        }

        [Fact]
        public void FusingWithTooLittleGoldIsRefusedAndKeepsBothFlockers()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("town_poor");
                // Only the start's 500 soft remains, 100 short of the fusion's 600.
                List<FlockerSharedGameData> whites = TwoWhiteFlockers(server, client, "town_poor", 0);
                int soft = Soft(server, "town_poor");

                FuseFlockerResultSharedDataObject fused = client.Call<FuseFlockerResultSharedDataObject>(done =>
                    client.Layer.FuseFlockers(whites[0], whites[1], new List<int> { whites[1].Data.UniqueId }, done));
                // The refusal changes nothing: both whites stay and the soft currency is as read
                // before the call.
                Assert.Equal(FuseFlockerResult.NotEnoughCurrency, fused.Error);
                Assert.Equal(whites.Count, Whites(server, "town_poor").Count);
                Assert.Equal(soft, Soft(server, "town_poor"));
            }
        }

        // Fuses the two whites (the second, now at its maximum level, kept), gives the white material and
        // starts the kept white's evolution quest; returns the kept white.
        private static FlockerSharedGameData StartEvolution(LogicLayerServer server, LogicLayerServer.Player client, string id,
            out StartEvolveFlockerQuestSharedDataObject started)
        {
            // Fusion brings the kept white to level 2, its maximum; the fusion's answer is not
            // checked here, so a failed fusion shows only in the started result.
            List<FlockerSharedGameData> whites = TwoWhiteFlockers(server, client, id, 500);
            client.Call<FuseFlockerResultSharedDataObject>(done =>
                client.Layer.FuseFlockers(whites[0], whites[1], new List<int> { whites[1].Data.UniqueId }, done));
            // The one white material is what starting the evolution quest takes; the next test
            // sees it drop to 0.
            Loot(client, "item_currency_evolution_white", 1);
            // The quest is started on the kept white, whites[1], and the result goes back through
            // the out parameter so tests can check its error and quest id.
            started = client.Call<StartEvolveFlockerQuestSharedDataObject>(done => client.Layer.StartEvolveFlockerQuest(whites[1], 1, done));
            return whites[1];
        }

        [Fact]
        public void AFusedWhiteFlockerStartsItsEvolutionQuestForTheMaterialAndTheAbortEndsIt()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("town_evolve");
                StartEvolveFlockerQuestSharedDataObject started;
                StartEvolution(server, client, "town_evolve", out started);

                Assert.Equal(StartEvolveQuestError.None, started.Error);
                // The started quest's id names the evolved form, flocker_white_e1.
                Assert.Equal("quest_evolve_flocker_white_e1", started.CurrentEvolutionProgressQuestId);
                // This is the server's player object itself, so reading it after the abort below
                // sees the abort's changes.
                PlayerSharedGameData player = server.Record("town_evolve").Player;
                // First throws if the material item is gone entirely; the assert needs the item
                // kept with value 0.
                Assert.Equal(0, player.Inventory.Items[InventoryItemType.Currency].First(i => i.ItemBalancing.NameId == "item_currency_evolution_white").ItemValue);

                // The abort takes no flocker argument; it acts on whichever evolution is in
                // progress.
                EvolveFlockerResultSharedDataObject aborted = client.Call<EvolveFlockerResultSharedDataObject>(done => client.Layer.AbortFlockerEvolveQuest(done));

                Assert.Equal(EvolveFlockerResult.None, aborted.Error);
                // 0 marks no flocker as in evolution, and no evolution quest is left in the log.
                Assert.Equal(0, player.Data.CurrentEvolutionProgressFlockerId);
                Assert.DoesNotContain(player.QuestLog.Quests, q => q.BalancingData.QuestType == QuestType.Evolution);
            }
        }

        // The evolution quest's task is a talk with the white NPC (the white's collection reward); the quest
        // details' claim then evolves the flocker free (QuestDetailsUI: EvolveFlocker after ConfirmAndRewardQuest).
        [Fact]
        public void ATalkWithTheWhiteNpcDoesTheEvolutionQuestAndItsClaimLetsTheFlockerEvolveFree()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("town_quest");
                StartEvolveFlockerQuestSharedDataObject started;
                FlockerSharedGameData white = StartEvolution(server, client, "town_quest", out started);
                // Gives the white NPC item, which the Single below expects to be the player's only
                // NPC item.
                Loot(client, "item_npc_town_white", 1);
                PlayerSharedGameData player = server.Record("town_quest").Player;
                // Hard currency is read before the talk so the free evolution can be shown to cost
                // none.
                int hard = server.Value("town_quest", "item_currency_hard");
                NpcItemSharedGameData npc = player.Inventory.Items[InventoryItemType.UnlockNpc].OfType<NpcItemSharedGameData>().Single();

                // The talk's own result is not checked; the quest's Resolved status below is the
                // proof that it counted.
                client.Call<GenericSharedDataObject>(done => client.Layer.TalkWithNpcFlocker(npc, done));
                QuestSharedGameData quest = player.QuestLog.Quests.Single(q => q.BalancingData.QuestType == QuestType.Evolution);
                Assert.Equal(QuestStatusType.Resolved, quest.Data.Status);
                // Claiming the resolved quest is the step the free evolution below needs.
                ConfirmAndRewardQuestSharedDataObject claimed = client.Call<ConfirmAndRewardQuestSharedDataObject>(done => client.Layer.ConfirmAndRewardQuest(quest, done));
                Assert.Equal(ConfirmAndRewardQuestError.None, claimed.Error);

                // false asks for the free evolution; the selected flockers are taken from the
                // server's data.
                EvolveFlockerResultSharedDataObject evolved = client.Call<EvolveFlockerResultSharedDataObject>(done =>
                    client.Layer.EvolveFlocker(false, player.Data.SelectedFlockers, done));

                Assert.Equal(EvolveFlockerResult.None, evolved.Error);
                // Looked up by the same unique id, the flocker now has the e1 balancing, so the
                // evolution changes the flocker in place.
                Assert.Equal("flocker_white_e1", FlockerSharedGameData.GetFlockerByUniqueId(player.Inventory, white.Data.UniqueId).BalancingData.NameId);
                Assert.Equal(hard, server.Value("town_quest", "item_currency_hard"));
            }
        }

        // The team manager evolves a started evolution on opening once its requirement holds: not before the
        // quest is done (claimed), unless the player pays the instant cost.
        [Fact]
        public void AStartedEvolutionIsRefusedUntilItsQuestIsDoneAndThePaidEvolutionFinishesIt()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("town_finish");
                StartEvolveFlockerQuestSharedDataObject started;
                FlockerSharedGameData white = StartEvolution(server, client, "town_finish", out started);
                PlayerSharedGameData player = server.Record("town_finish").Player;
                int hard = server.Value("town_finish", "item_currency_hard");

                // Without the quest claimed, the free evolution is refused and the flocker stays
                // marked as in evolution.
                EvolveFlockerResultSharedDataObject free = client.Call<EvolveFlockerResultSharedDataObject>(done =>
                    client.Layer.EvolveFlocker(false, player.Data.SelectedFlockers, done));

                Assert.Equal(EvolveFlockerResult.NotFinishedEvolutionQuest, free.Error);
                Assert.Equal(white.Data.UniqueId, player.Data.CurrentEvolutionProgressFlockerId);

                // true pays the instant cost: hard falls by 10, the flocker becomes e1 and the
                // in-evolution mark is cleared to 0.
                EvolveFlockerResultSharedDataObject paid = client.Call<EvolveFlockerResultSharedDataObject>(done =>
                    client.Layer.EvolveFlocker(true, player.Data.SelectedFlockers, done));

                Assert.Equal(EvolveFlockerResult.None, paid.Error);
                Assert.Equal("flocker_white_e1", FlockerSharedGameData.GetFlockerByUniqueId(player.Inventory, white.Data.UniqueId).BalancingData.NameId);
                Assert.Equal(hard - 10, server.Value("town_finish", "item_currency_hard"));
                Assert.Equal(0, player.Data.CurrentEvolutionProgressFlockerId);
            }
        }
    }
}
