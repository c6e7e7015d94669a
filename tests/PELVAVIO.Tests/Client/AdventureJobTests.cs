using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    /// <summary>
    /// The adventure's spawn on the map through the client's logic layer against the server stand-in, on the
    /// shipped balancing (SerializedAdventureBalancingData: with scouts of level 2 the random marker's session
    /// slots add an adventure rule and a video chest rule; the chest spawns while the client has not blocked it).
    /// </summary>
    public class AdventureJobTests
    {
        [Fact]
        public void ScoutingWithLevelTwoScoutsSpawnsAnAdventureCarryingItsRewardTiersAndAVideoChest()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("adventure_scout");
                client.Call<UpgradeScoutLevelSharedDataObject>(done => client.Layer.UpgradeScoutLevel(done));
                SpawnScoutTargetsSharedDataObject spawned = client.Call<SpawnScoutTargetsSharedDataObject>(done => client.Layer.SpawnScoutTargets(done));
                ScoutTargetSharedDataObject marker = spawned.NewScoutTargets.Single(t => t.NameId == "scout_random_01");

                SpawnScoutTargetHotspotsSharedDataObject scouted = client.Call<SpawnScoutTargetHotspotsSharedDataObject>(done => client.Layer.SpawnScoutTargetHotspots(
                    new ScoutTargetSharedGameData((ScoutTargetBalancingData)null, marker), done));

                Assert.Equal(SpawnScoutTargetHotspotsError.None, scouted.Error);
                ScoutTargetHotspotSharedDataObject adventure = scouted.NewScoutTargetHotspot.Single(h => h.NameId == "hotspot_adventure_shop");
                Assert.Equal(new[] { "adventure_shop_forest", "item_currency_soft", "item_currency_hard", "item_key_dungeon" }, adventure.DroppedLoot.Select(l => l.NameId));
                Assert.Contains(scouted.NewScoutTargetHotspot, h => h.NameId == "hotspot_combat_01");
                Assert.Contains(scouted.NewScoutTargetHotspot, h => h.NameId == "hotspot_collectable_chest_video");
            }
        }
    }
}
