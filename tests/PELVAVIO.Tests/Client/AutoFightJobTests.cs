using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class AutoFightJobTests
    {
        // The random marker's hotspots, scouted as the map does.
        private static List<ScoutTargetHotspotSharedDataObject> Scout(LogicLayerServer.Player client)
        {
            // The campaign is spawned before the scout targets; its result is not used.
            client.Call<SpawnCampaignSharedDataObject>(done => client.Layer.SpawnCampaign(done));
            SpawnScoutTargetsSharedDataObject spawned = client.Call<SpawnScoutTargetsSharedDataObject>(done => client.Layer.SpawnScoutTargets(done));
            // Single fails the test unless exactly one scouted target has this name.
            ScoutTargetSharedDataObject marker = spawned.NewScoutTargets.Single(t => t.NameId == "scout_random_01");
            return client.Call<SpawnScoutTargetHotspotsSharedDataObject>(done => client.Layer.SpawnScoutTargetHotspots(
                new ScoutTargetSharedGameData((ScoutTargetBalancingData)null, marker), done)).NewScoutTargetHotspot;
        }

        [Fact]
        public void AnAutoBattleOnTheOneTemplateHotspotIsWonWithItsLootAndTheWaveMapHotspotIsRefused()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("autofight_player");
                List<ScoutTargetHotspotSharedDataObject> hotspots = Scout(client);
                List<int> team = server.Record("autofight_player").Player.SelectedFlockerList;
                // Read once before both battles, so both the refusal and the win are measured from
                // the same starting amount.
                int soft = server.Value("autofight_player", "item_currency_soft");

                ScoutTargetHotspotSharedDataObject waves = hotspots.Single(h => h.NameId == "hotspot_combat_01");
                CombatEndSharedDataObject refused = client.Call<CombatEndSharedDataObject>(done => client.Layer.ExecuteAutoBattle(
                    waves.NameId, waves.UniqueId, 1, team, string.Empty, "Battleground_Pigs", done));
                Assert.Equal(CombatEndError.InvalidTemplate, refused.Error);
                // The refused battle must leave the soft currency unchanged.
                Assert.Equal(soft, server.Value("autofight_player", "item_currency_soft"));

                ScoutTargetHotspotSharedDataObject auto = hotspots.Single(h => h.NameId == "hotspot_combat_auto_01");
                CombatEndSharedDataObject won = client.Call<CombatEndSharedDataObject>(done => client.Layer.ExecuteAutoBattle(
                    auto.NameId, auto.UniqueId, 1, team, string.Empty, "Battleground_Pigs", done));
                Assert.Equal(CombatEndError.None, won.Error);
                Assert.True(won.Victory);
                // Only the won battle pays: 100 soft currency on top of the amount read before the
                // refusal.
                Assert.Equal(soft + 100, server.Value("autofight_player", "item_currency_soft"));
            }
        }
    }
}
