using System;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class EventJobTests
    {
        /// <summary>
        /// Reads only the first non-stackable item named item_points_eventscore and gives 0 when
        /// the player has none, so a second such item would not be counted.
        /// </summary>
        private static int Points(LogicLayerServer server, string player)
        {
            var found = server.Record(player).Player.Inventory.Data.NonStackableItems.FirstOrDefault(i => i.NameId == "item_points_eventscore");
            return found == null ? 0 : found.Value;
        }

        /// <summary>
        /// Signs in and joins event_setup_01, asserting both the error code and the joined id, so a
        /// failure shows up here rather than in the step a test is really about.
        /// </summary>
        private static LogicLayerServer.Player Joined(LogicLayerServer server, string name)
        {
            LogicLayerServer.Player client = server.SignIn(name);
            // The done callback handed to JoinEvent is the one Call waits for; its argument
            // becomes the return value.
            JoinEventSharedDataObject joined = client.Call<JoinEventSharedDataObject>(done => client.Layer.JoinEvent("event_setup_01", done));
            Assert.Equal(JoinEventRequestError.None, joined.Error);
            Assert.Equal("event_setup_01", joined.JoinedEventSetupNameId);
            return client;
        }

        [Fact]
        public void TheRunningEventsItemOnTheMapCollectedGivesItsPointsAndTheEventTaskCountsThem()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = Joined(server, "event_player");
                // Event tasks are fetched, then campaign and scout targets spawned, before
                // anything is collected; the quest checked at the end is read from the server's
                // quest log.
                client.Call<FetchEventTasksFromRunningEventSharedDataObject>(done => client.Layer.FetchEventTasksFromRunningEvent(done));
                client.Call<SpawnCampaignSharedDataObject>(done => client.Layer.SpawnCampaign(done));
                SpawnScoutTargetsSharedDataObject spawned = client.Call<SpawnScoutTargetsSharedDataObject>(done => client.Layer.SpawnScoutTargets(done));
                // Single fails the test if the spawn holds no event collectible or more than one;
                // the next line likewise requires exactly one hotspot on it.
                var item = spawned.NewScoutTargets.Single(t => t.NameId == "scout_event_collectible_01");
                var hotspot = Assert.Single(item.ScoutTargetHotspots);
                Assert.Equal("hotspot_event_collectible_01", hotspot.NameId);

                // The balancing arguments are null: the shared game data wraps only the data
                // objects the spawn returned, and the cast picks the constructor overload for a
                // null argument.
                ResolveCollectibleSharedDataObject collected = client.Call<ResolveCollectibleSharedDataObject>(done => client.Layer.ResolveCollectibleHotspot(
                    new ScoutTargetSharedGameData((ScoutTargetBalancingData)null, item), new ScoutTargetHotspotSharedGameData((ScoutTargetHotspotBalancingData)null, hotspot), done));

                Assert.Equal(SharedDataBaseObject.NetworkError.Success, collected.ServerError);
                Assert.Equal(5, Points(server, "event_player"));
                var quest = server.Record("event_player").Player.QuestLog.Quests.Single(q => q.BalancingData.NameId == "quest_event_01");
                // One collection moves the task by 5, the same as the points, so the task counts
                // points rather than pickups.
                Assert.Equal(5, quest.Tasks.Single().Data.TriggersDone);
            }
        }

        [Fact]
        public void AJoinedEventThatIsOverIsFinishedWithItsRankAndPaysItsReward()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("event_over");
                // No clock to move: the record says the player joined the event that ended in 2025 and stood on its board.
                var player = server.Record("event_over").Player;
                // The join is written straight into the record, so FinishEvent sees a joined
                // player without a JoinEvent call.
                player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId = "event_setup_00";
                // The event leaderboard's key is event_players_ followed by the setup id; with
                // this player alone on it at 10, the rank asserted below is 1.
                server.Server.World.Leaderboard("event_players_event_setup_00")[player.SocialEnvironment.Data.SocialId] = 10;
                // Hard currency is read before finishing so the reward is checked as a difference,
                // here 20.
                int hard = player.Inventory.Data.BasicItems.Single(i => i.NameId == "item_currency_hard").Value;

                FinishEventSharedDataObject finished = client.Call<FinishEventSharedDataObject>(done => client.Layer.FinishEvent("event_setup_00", done));

                Assert.Equal(FinishEventRequestError.None, finished.Error);
                Assert.Equal("event_setup_00", finished.ResolvedEventSetupNameId);
                Assert.Equal(1, finished.OwnRank);
                Assert.Equal(hard + 20, player.Inventory.Data.BasicItems.Single(i => i.NameId == "item_currency_hard").Value);
                Assert.False(player.SocialEnvironment.EventEnvironment.HasJoinedEvent());
            }
        }

        [Fact]
        public void AJoinedEventWithoutClanQuestsIsFinishedToo()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("event_no_quests");
                var player = server.Record("event_no_quests").Player;
                player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId = "event_setup_00";
                // The setup only names its event balancing; that name leads to the
                // EventBalancingData whose ClanQuests is set to null on the running server.
                string balancing = server.Server.Balancing.GetBalancingDataProvider<EventSetupBalancingData>().GetBalancingData("event_setup_00").EventBalancingNameId;
                server.Server.Balancing.GetBalancingDataProvider<EventBalancingData>().GetBalancingData(balancing).ClanQuests = null;

                FinishEventSharedDataObject finished = client.Call<FinishEventSharedDataObject>(done => client.Layer.FinishEvent("event_setup_00", done));

                Assert.Equal("event_setup_00", finished.ResolvedEventSetupNameId);
                Assert.False(player.SocialEnvironment.EventEnvironment.HasJoinedEvent());
            }
        }

        [Fact]
        public void BeforeItsStartTheEventTeasesAndAJoinIsRefused()
        {
            using (var server = new LogicLayerServer())
            {
                // The server's clock as --now sets it: a day before the event's start, after its teaser's.
                ((GameServer.ServerTimingService)server.Server.Timing).Offset = new DateTime(2025, 12, 31, 0, 0, 0, DateTimeKind.Utc) - DateTime.UtcNow;
                LogicLayerServer.Player client = server.SignIn("event_teased");

                JoinEventSharedDataObject joined = client.Call<JoinEventSharedDataObject>(done => client.Layer.JoinEvent("event_setup_01", done));

                Assert.Equal(JoinEventRequestError.EventNotRunning, joined.Error);
                var player = server.Record("event_teased").Player;
                // The event state is recomputed on the record with the server's own providers and
                // services, to show the state the server judged the join by.
                EventStateSetup state = player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(server.Server.Balancing.GetBalancingDataProvider<EventSetupBalancingData>(),
                    server.Server.Balancing.GetBalancingDataProvider<EventBalancingData>(), server.Server.Inventory, player.Inventory, server.Server.Timing, server.Server.Logger);
                Assert.Equal(EventState.Teasing, state.m_EventState);
                Assert.Equal("event_setup_01", state.m_EventSetup.NameId);
            }
        }

        [Fact]
        public void AnEventItemCollectedTwiceIsRefused()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = Joined(server, "event_twice");
                // Event items must be spawned before any can be collected.
                SpawnEventItemsSharedDataObject spawned = client.Call<SpawnEventItemsSharedDataObject>(done => client.Layer.SpawnEventItems(done));
                Assert.Equal(SpawnEventItemsRequestError.None, spawned.Error);
                CollectEventItemSharedDataObject first = client.Call<CollectEventItemSharedDataObject>(done => client.Layer.CollectEventItem(EventSpawnObjectType.IslandCollectibles, done));
                Assert.Equal(CollectEventItemRequestError.None, first.Error);

                CollectEventItemSharedDataObject again = client.Call<CollectEventItemSharedDataObject>(done => client.Layer.CollectEventItem(EventSpawnObjectType.IslandCollectibles, done));

                Assert.Equal(CollectEventItemRequestError.NoItemsToCollect, again.Error);
                // Points stay at 5 after the refused second collection, so only the first one
                // paid.
                Assert.Equal(5, Points(server, "event_twice"));
            }
        }
    }

    [Collection("EngineHost")]
    public class EventCollectibleSpawnerTests
    {
        [Fact]
        public void TheSpawnerShowsWhatItsSlotsHoldAndLeavesTheRestPending()
        {
            EngineHost.Reset();
            CollectibleSpawner spawner = new GameObject("IslandCollectibleSpawner").AddComponent<CollectibleSpawner>();
            spawner.m_collectablePrefab = EngineHost.CreateAsset("EventCollectable").AddComponent<EventCollectable>();
            spawner.m_slots.Add(new GameObject("CollectibleSlot1").AddComponent<CollectibleSlot>());
            // Two additions and no removals are asked for, against a spawner with one slot.
            var changes = new CollectibleCache.CollectibleChanges(2, 0);

            spawner.ApplyChanges(changes);

            // One collectible is shown, and the same changes object now holds 1 left to add:
            // ApplyChanges lowers the count it was given by what it placed.
            Assert.Equal(1, spawner.GetCollectableCount());
            Assert.Equal(1, changes.toAdd);
            // A second set of changes with one removal takes the shown count from 1 to 0.
            spawner.ApplyChanges(new CollectibleCache.CollectibleChanges(0, 1));
            Assert.Equal(0, spawner.GetCollectableCount());
        }
    }
}
