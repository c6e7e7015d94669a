using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class EventJobTests
    {
        private static int Value(LogicLayerServer server, string player, string item)
        {
            var found = server.Record(player).Player.Inventory.Data.BasicItems.FirstOrDefault(i => i.NameId == item);
            return found == null ? 0 : found.Value;
        }

        // Joins the running event, fetches its tasks and spawns its island item (the shipped event allows one at a time).
        private static LogicLayerServer.Player JoinedWithAnItem(LogicLayerServer server, string name)
        {
            LogicLayerServer.Player client = server.SignIn(name);
            JoinEventSharedDataObject joined = client.Call<JoinEventSharedDataObject>(done => client.Layer.JoinEvent("event_setup_01", done));
            Assert.Equal(JoinEventRequestError.None, joined.Error);
            Assert.Equal("event_setup_01", joined.JoinedEventSetupNameId);
            client.Call<FetchEventTasksFromRunningEventSharedDataObject>(done => client.Layer.FetchEventTasksFromRunningEvent(done));
            SpawnEventItemsSharedDataObject spawned = client.Call<SpawnEventItemsSharedDataObject>(done => client.Layer.SpawnEventItems(done));
            Assert.Equal(SpawnEventItemsRequestError.None, spawned.Error);
            Assert.Equal(1, Value(server, name, "item_event_collectible_island"));
            return client;
        }

        [Fact]
        public void AJoinedPlayerCollectsAnEventItemForPointsAndTheEventTaskCountsThem()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = JoinedWithAnItem(server, "event_player");

                CollectEventItemSharedDataObject collected = client.Call<CollectEventItemSharedDataObject>(done => client.Layer.CollectEventItem(EventSpawnObjectType.IslandCollectibles, done));

                Assert.Equal(SharedDataBaseObject.NetworkError.Success, collected.ServerError);
                Assert.Equal(CollectEventItemRequestError.None, collected.Error);
                Assert.Equal(0, Value(server, "event_player", "item_event_collectible_island"));
                var player = server.Record("event_player").Player;
                Assert.Equal(5, player.Inventory.Data.NonStackableItems.Single(i => i.NameId == "item_points_eventscore").Value);
                Assert.Equal(5, player.QuestLog.Quests.Single(q => q.BalancingData.NameId == "quest_event_01").Tasks.Single().Data.TriggersDone);
            }
        }

        [Fact]
        public void AnEventItemCollectedTwiceIsRefused()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = JoinedWithAnItem(server, "event_twice");
                client.Call<CollectEventItemSharedDataObject>(done => client.Layer.CollectEventItem(EventSpawnObjectType.IslandCollectibles, done));

                CollectEventItemSharedDataObject again = client.Call<CollectEventItemSharedDataObject>(done => client.Layer.CollectEventItem(EventSpawnObjectType.IslandCollectibles, done));

                Assert.Equal(CollectEventItemRequestError.NoItemsToCollect, again.Error);
                Assert.Equal(5, server.Record("event_twice").Player.Inventory.Data.NonStackableItems.Single(i => i.NameId == "item_points_eventscore").Value);
            }
        }
    }
}
