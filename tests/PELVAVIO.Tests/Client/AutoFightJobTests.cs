/*
 * Tests the auto-battle flow in two ways. AutoFightJobTests signs a player into an in-process
 * LogicLayerServer, scouts one marker's hotspots and asks for an auto battle on two of them: one
 * is refused and gives nothing, the other is won and gives 100 soft currency. AutoFightScreenTests
 * drives the AutoBattleUI screen alone, with DIContainerWeb's static logic layer swapped for a
 * proxy so the test can see which requests were sent. It restores the layer and the player in
 * finally, because the EngineHost collection shares that static state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class AutoFightJobTests
    {
        // The random marker's hotspots, scouted as the map does.
        private static List<ScoutTargetHotspotSharedDataObject> Scout(LogicLayerServer.Player client)
        {
            // Call hands the layer a completion callback and returns the object passed to it. The
            // campaign answer is discarded; only its effect on the server is needed before scout
            // targets are spawned.
            client.Call<SpawnCampaignSharedDataObject>(done => client.Layer.SpawnCampaign(done));
            SpawnScoutTargetsSharedDataObject spawned = client.Call<SpawnScoutTargetsSharedDataObject>(done => client.Layer.SpawnScoutTargets(done));
            // Single throws unless exactly one spawned target is named scout_random_01, so a
            // changed spawn list fails here.
            ScoutTargetSharedDataObject marker = spawned.NewScoutTargets.Single(t => t.NameId == "scout_random_01");
            // The marker's game data is built with null balancing. Only its data object goes into
            // the hotspot request.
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
                // The team comes from the server's own record of the player, so both requests
                // carry the flockers the server gave it.
                List<int> team = server.Record("autofight_player").Player.SelectedFlockerList;
                // This is the balance before both battles. The refusal must leave it unchanged and
                // the win must raise it by exactly 100.
                int soft = server.Value("autofight_player", "item_currency_soft");

                ScoutTargetHotspotSharedDataObject waves = hotspots.Single(h => h.NameId == "hotspot_combat_01");
                CombatEndSharedDataObject refused = client.Call<CombatEndSharedDataObject>(done => client.Layer.ExecuteAutoBattle(
                    waves.NameId, waves.UniqueId, 1, team, string.Empty, "Battleground_Pigs", done));
                // hotspot_combat_01 is refused as InvalidTemplate, and the next line shows no loot
                // was given.
                Assert.Equal(CombatEndError.InvalidTemplate, refused.Error);
                Assert.Equal(soft, server.Value("autofight_player", "item_currency_soft"));

                ScoutTargetHotspotSharedDataObject auto = hotspots.Single(h => h.NameId == "hotspot_combat_auto_01");
                // The arguments match the refused request except for the hotspot, so the different
                // outcome comes from the hotspot alone.
                CombatEndSharedDataObject won = client.Call<CombatEndSharedDataObject>(done => client.Layer.ExecuteAutoBattle(
                    auto.NameId, auto.UniqueId, 1, team, string.Empty, "Battleground_Pigs", done));
                Assert.Equal(CombatEndError.None, won.Error);
                Assert.True(won.Victory);
                Assert.Equal(soft + 100, server.Value("autofight_player", "item_currency_soft"));
            }
        }
    }

    /// <summary>The AutoFight screen (AutoBattleUI) on a hotspot whose balancing gives it no battleground.</summary>
    [Collection("EngineHost")]
    public class AutoFightScreenTests
    {
        // No background filter list: nothing to fight on, so no request; the screen's fight ends at once instead of waiting.
        [Fact]
        public void AHotspotWithoutBackgroundFilterListEndsTheScreensFightWithoutARequest()
        {
            CombatTests.SetUpStage();
            CombatTests.UseBalancing();
            // m_logicLayer is a private static field, reached by reflection. Its old value is kept
            // for the finally block.
            FieldInfo layerField = typeof(DIContainerWeb).GetField("m_logicLayer", BindingFlags.Static | BindingFlags.NonPublic);
            object previousLayer = layerField.GetValue(null);
            PlayerSharedGameData previousPlayer = DIContainer.Player;
            // DispatchProxy.Create returns an ILogicLayer whose calls all go through the
            // Unanswered type. The cast lets the test read Sent afterwards.
            var layer = (ProfileJobTests.Unanswered)(object)DispatchProxy.Create<ILogicLayer, ProfileJobTests.Unanswered>();
            layerField.SetValue(null, layer);
            DIContainer.Player = new PlayerSharedGameData().SetInstancedData(new PlayerSharedDataObject());
            try
            {
                var screen = new GameObject("AutoFight");
                screen.AddComponent<Chimera.UI.UIChild>();
                AutoBattleUI ui = screen.AddComponent<AutoBattleUI>();
                // The balancing carries only a NameId, so there is no background filter list.
                ui.Init(new ScoutTargetHotspotSharedGameData(new ScoutTargetHotspotBalancingData { NameId = "hotspot_combat_auto_01" },
                    new ScoutTargetHotspotSharedDataObject { NameId = "hotspot_combat_auto_01", UniqueId = 7 }), null, 2);

                // MoveNext returning false on the first step means the coroutine ended without
                // yielding, so it waits for no answer.
                Assert.False(ui.StartAutoBattle().MoveNext());
                // PrepareVisualFight is private and returns an IEnumerator. It is invoked by
                // reflection and stepped once.
                var fight = (System.Collections.IEnumerator)typeof(AutoBattleUI).GetMethod("PrepareVisualFight", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ui, null);
                Assert.False(fight.MoveNext());
                Assert.DoesNotContain("ExecuteAutoBattle", layer.Sent);
            }
            finally
            {
                // Putting back the layer and the player keeps later tests in the collection from
                // seeing the proxy or the empty player.
                layerField.SetValue(null, previousLayer);
                DIContainer.Player = previousPlayer;
            }
        }
    }
}
