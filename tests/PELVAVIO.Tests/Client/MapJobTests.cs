using System.Linq;
using System.Reflection;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Misc;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    [Collection("EngineHost")]
    public class MapJobTests
    {
        [Fact]
        public void TheCampaignDoorsChestResolvedPutsItsLootInTheInventory()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("map_player");
                // A new player's campaign spawns chapter 01 with exactly one scout target, the
                // door, which holds the chest.
                SpawnCampaignSharedDataObject campaign = client.Call<SpawnCampaignSharedDataObject>(done => client.Layer.SpawnCampaign(done));
                Assert.Equal("campaign_chapter_01", campaign.CampaignBalancingID);
                ScoutTargetSharedDataObject door = Assert.Single(campaign.NewScoutTargets);
                ScoutTargetHotspotSharedDataObject chest = door.ScoutTargetHotspots.Single(h => h.NameId == "hotspot_collectable_chest_common");
                // Soft currency is read before resolving so the loot is checked as a difference of
                // 40.
                int soft = server.Value("map_player", "item_currency_soft");

                ResolveCollectibleSharedDataObject resolved = client.Call<ResolveCollectibleSharedDataObject>(done => client.Layer.ResolveCollectibleHotspot(
                    new ScoutTargetSharedGameData((ScoutTargetBalancingData)null, door), new ScoutTargetHotspotSharedGameData((ScoutTargetHotspotBalancingData)null, chest), done));

                Assert.Equal(SharedDataBaseObject.NetworkError.Success, resolved.ServerError);
                Assert.Equal(soft + 40, server.Value("map_player", "item_currency_soft"));
                // The answer's inventory changes carry the same 40 soft currency that reached the
                // record.
                Assert.Contains(resolved.InventoryChanges.BasicItems, i => i.NameId == "item_currency_soft" && i.Value == 40);
                // The resolved chest is gone from the record's single scout target, matched by its
                // unique id.
                Assert.DoesNotContain(server.Record("map_player").Player.ScoutTargets.Single().Data.ScoutTargetHotspots, h => h.UniqueId == chest.UniqueId);
            }
        }

        [Fact]
        public void TheScoutLevelUpgradeIsRefusedWithTooLittleHardCurrency()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("scout_player");
                // The first upgrade must succeed so that the second is refused for cost alone.
                UpgradeScoutLevelSharedDataObject first = client.Call<UpgradeScoutLevelSharedDataObject>(done => client.Layer.UpgradeScoutLevel(done));
                Assert.Equal(UpdateScoutLevelError.None, first.Error);
                // Hard currency is read between the two upgrades: the refused one must leave it
                // unchanged.
                int hard = server.Value("scout_player", "item_currency_hard");

                UpgradeScoutLevelSharedDataObject second = client.Call<UpgradeScoutLevelSharedDataObject>(done => client.Layer.UpgradeScoutLevel(done));

                Assert.Equal(UpdateScoutLevelError.NotEnoughCurrency, second.Error);
                Assert.Equal(hard, server.Value("scout_player", "item_currency_hard"));
                // The scout level stays at 2, where the first upgrade left it.
                Assert.Equal(2, server.Record("scout_player").Player.Inventory.Data.BasicItems.Single(i => i.NameId == "item_levelable_scouts").Level);
            }
        }
            [Fact]
        public void ScoutingARandomMarkerPaysAScoutAndRevealsItsHotspotsAndTheGoldmineFills()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("scouting_player");
                client.Call<SpawnCampaignSharedDataObject>(done => client.Layer.SpawnCampaign(done));
                // The campaign is spawned before the scout targets, as in the event test.
                SpawnScoutTargetsSharedDataObject spawned = client.Call<SpawnScoutTargetsSharedDataObject>(done => client.Layer.SpawnScoutTargets(done));
                ScoutTargetSharedDataObject marker = spawned.NewScoutTargets.Single(t => t.NameId == "scout_random_01");
                Assert.False(marker.IsScouted);
                int soft = server.Value("scouting_player", "item_currency_soft");

                SpawnScoutTargetHotspotsSharedDataObject scouted = client.Call<SpawnScoutTargetHotspotsSharedDataObject>(done => client.Layer.SpawnScoutTargetHotspots(
                    new ScoutTargetSharedGameData((ScoutTargetBalancingData)null, marker), done));

                Assert.Equal(SpawnScoutTargetHotspotsError.None, scouted.Error);
                // The names are sorted before comparing, so the order the server returns hotspots
                // in does not matter.
                Assert.Equal(new[] { "hotspot_collectable_autocollect_common", "hotspot_collectable_chest_common", "hotspot_combat_01", "hotspot_combat_auto_01", "hotspot_social_encounter_01" }, scouted.NewScoutTargetHotspot.Select(h => h.NameId).OrderBy(n => n));
                // After scouting the player holds 2 scout currency and 25 more soft currency.
                Assert.Equal(2, server.Value("scouting_player", "item_currency_scout"));
                Assert.Equal(soft + 25, server.Value("scouting_player", "item_currency_soft"));

                client.Call<GenericSharedDataObject>(done => client.Layer.SpawnGoldmine("goldmine_island", done));
                // A real wait of 2.1 s lets the goldmine fill on the server's clock; soft currency
                // is read again after it.
                System.Threading.Thread.Sleep(2100);
                soft = server.Value("scouting_player", "item_currency_soft");
                client.Call<GenericSharedDataObject>(done => client.Layer.CollectGoldmine("goldmine_island", done));
                // At least 2 more is required rather than an exact amount, since the mine keeps
                // filling during the calls.
                Assert.True(server.Value("scouting_player", "item_currency_soft") >= soft + 2);
            }
        }

        // A chest's tap sets the map's collecting flag (OnMarkerClick) and resolves it; a failed resolve frees the map again.
        [Fact]
        public void AFailedChestResolveLetsTheMapsHotspotsBeTappedAgain()
        {
            EngineHost.Reset();
            new GameObject("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();
            // The UI root with its loader and the registered map are what the marker reaches when
            // it resolves.
            new GameObject("UIRoot").AddComponent<UILoader>().gameObject.AddComponent<UIRoot>();
            var map = new GameObject("Map").AddComponent<CoreMapState>();
            // The map is registered so the marker finds it through the registry.
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(map);
            FieldInfo layerField = typeof(DIContainerWeb).GetField("m_logicLayer", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo analyticsField = typeof(DIContainer).GetField("m_analyticsHelper", BindingFlags.Static | BindingFlags.NonPublic);
            // The old static values are kept so finally can put them back for later tests.
            object previousLayer = layerField.GetValue(null), previousAnalytics = analyticsField.GetValue(null);
            // DispatchProxy.Create gives an ILogicLayer whose every call runs
            // FailedResolve.Invoke.
            layerField.SetValue(null, DispatchProxy.Create<ILogicLayer, FailedResolve>());
            // Analytics use the same proxy class, whose calls other than the resolve return null.
            analyticsField.SetValue(null, DispatchProxy.Create<IAnalyticsHelper, FailedResolve>());
            try
            {
                var chest = new GameObject("Hotspot_Chest").AddComponent<ScoutTargetHotspotMarker>();
                // m_parent is set by reflection so the chest has a scout target above it, as on a
                // real map.
                typeof(ScoutTargetHotspotMarker).GetField("m_parent", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(chest, new GameObject("ScoutTarget").AddComponent<ScoutTargetMarker>());
                // The flag is set as OnMarkerClick would set it before resolving.
                map.IsCollectingHotspot = true;

                // The proxy answers the resolve at once with TryAgain, so the flag has already
                // been cleared by the time the assert runs.
                chest.AwardMissionLoot();

                Assert.False(map.IsCollectingHotspot);
            }
            finally
            {
                layerField.SetValue(null, previousLayer);
                analyticsField.SetValue(null, previousAnalytics);
            }
        }

        // A chest tapped while another request runs is refused (OnMarkerClick sets both flags around the call); both are freed again.
        [Fact]
        public void AChestTappedWhileAnotherRequestRunsCanBeTappedAgain()
        {
            EngineHost.Reset();
            new GameObject("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();
            new GameObject("UIRoot").AddComponent<UILoader>().gameObject.AddComponent<UIRoot>();
            var map = new GameObject("Map").AddComponent<CoreMapState>();
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(map);
            var chest = new GameObject("Hotspot_Chest").AddComponent<ScoutTargetHotspotMarker>();
            FieldInfo collected = typeof(ScoutTargetHotspotMarker).GetField("m_collected", BindingFlags.Instance | BindingFlags.NonPublic);
            // With this static flag set, the marker's request is refused; finally clears it for
            // later tests.
            DIContainerWeb.IsRequestRunningOnServerSilent = true;
            try
            {
                map.IsCollectingHotspot = true;
                chest.AwardMissionLoot();
                // m_collected is set after the call, matching the order in which OnMarkerClick
                // sets both flags around it.
                collected.SetValue(chest, true);
                // One frame of 0.02 s runs the marker's per-frame code before the checks.
                EngineHost.RunFrame(0.02f);

                Assert.False(map.IsCollectingHotspot);
                Assert.False((bool)collected.GetValue(chest));
            }
            finally
            {
                DIContainerWeb.IsRequestRunningOnServerSilent = false;
            }
        }

        /// <summary>An ILogicLayer whose collectible resolve fails at once (and analytics that track nothing).</summary>
        public class FailedResolve : DispatchProxy
        {
            /// <summary>
            /// Only ResolveCollectibleHotspot is answered: its third argument is the callback,
            /// called at once with TryAgain. Every other call returns null without answering.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == "ResolveCollectibleHotspot")
                    ((System.Action<ResolveCollectibleSharedDataObject>)args[2])(new ResolveCollectibleSharedDataObject { ServerError = SharedDataBaseObject.NetworkError.TryAgain });
                return null;
            }
        }
    }
}
