/*
 * Tests the hand-fought battle path and the client rules around it. BattleJobTests runs a
 * start-then-end exchange against an in-process LogicLayerServer. A started battle is marked fully
 * won by hand and ended, and an end for a battle the server never started is refused without loot.
 * BattleRuleTests works on engine objects with small hand-made balancing: shooting by wave type,
 * the battleground chosen for an unfiltered hotspot, two loads of one battleground at once, and
 * the zone bonus display. Where a test replaces the tutorial manager or the player, it restores
 * the old one in finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class BattleJobTests
    {
        [Fact]
        public void ABattleFromTheCampaignDoorStartedAndEndedAsWonPutsItsLootInTheInventory()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("battle_player");
                // The campaign answer must hold exactly one scout target with exactly one hotspot
                // of that name. Otherwise Single fails the test here.
                SpawnCampaignSharedDataObject campaign = client.Call<SpawnCampaignSharedDataObject>(done => client.Layer.SpawnCampaign(done));
                ScoutTargetHotspotSharedDataObject combat = campaign.NewScoutTargets.Single().ScoutTargetHotspots.Single(h => h.NameId == "hotspot_combat_01");
                List<int> team = server.Record("battle_player").Player.SelectedFlockerList;
                // Pins the four flockers the battle is started with, as read from the server's
                // record.
                Assert.Equal(4, team.Count);

                // StartCombat takes the hotspot's name and id, the team and the battleground name.
                // Its answer holds the first wave and the follow-up wave that the end request must
                // account for.
                CombatStartSharedDataObject start = client.Call<CombatStartSharedDataObject>(done => client.Layer.StartCombat(
                    combat.NameId, combat.UniqueId, 1, team, string.Empty, "Battleground_Pigs", done));

                Assert.Equal(CombatStartError.None, start.Error);
                Assert.Equal(new[] { "pig_minion", "pig_minion" }, start.Wave.Participants.Select(p => p.NameId));
                // Follow-up participants are sorted by name before comparing, so only the mix of
                // pigs is checked. The first wave is compared in the order it was sent.
                Assert.Equal(new[] { "pig_brute", "pig_minion", "pig_minion" }, start.Wave.FollowUpWaves.Single().Participants.Select(p => p.NameId).OrderBy(n => n));

                // Both waves won: every pig defeated, no wave left (as CoreGamePlayPvE.GameEnd leaves it).
                foreach (CombatParticipantSharedDataObject pig in start.Wave.Participants.Concat(start.Wave.FollowUpWaves.Single().Participants))
                {
                    // Each pig is both flagged and listed in DefeatedParticipants. That gives five
                    // defeated pigs in all: two from the first wave and three from the follow-up.
                    pig.Defeated = true;
                    start.DefeatedParticipants.Add(pig);
                }
                start.WavesLeft = 0;
                // The balance is read after the start, so only the credit from ending the battle
                // is measured.
                int soft = server.Value("battle_player", "item_currency_soft");

                // The changed start object itself goes back to the server as the end request.
                CombatEndSharedDataObject end = client.Call<CombatEndSharedDataObject>(done => client.Layer.EndCombat(start, done));

                Assert.Equal(SharedDataBaseObject.NetworkError.Success, end.ServerError);
                Assert.Equal(CombatEndError.None, end.Error);
                Assert.True(end.Victory);
                // The balance rises by exactly 100, and the answer's inventory changes list the
                // same 100, so client and server figures agree.
                Assert.Equal(soft + 100, server.Value("battle_player", "item_currency_soft"));
                Assert.Contains(end.InventoryChanges.BasicItems, i => i.NameId == "item_currency_soft" && i.Value == 100);
            }
        }

        [Fact]
        public void EndCombatIsRefusedForABattleTheServerNeverStarted()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("no_battle_player");
                int soft = server.Value("no_battle_player", "item_currency_soft");

                // A start object the server never handed out: no mission of that name, a pig claimed defeated with loot.
                CombatStartSharedDataObject never = new CombatStartSharedDataObject { MissionBalancingId = "mission_never_started", CombatMapName = "Battleground_Pigs" };
                // The participant is filled in as a defeated pig with loot. The only thing unknown
                // to the server is the mission.
                never.DefeatedParticipants.Add(new CombatParticipantSharedDataObject { NameId = "pig_minion", PartType = PELVAVIO.Shared.vLatest.Generic.ParticipantType.Pig, Defeated = true });

                CombatEndSharedDataObject end = client.Call<CombatEndSharedDataObject>(done => client.Layer.EndCombat(never, done));

                // Any non-success network error passes. The test pins only that the request fails
                // and that no currency is credited.
                Assert.NotEqual(SharedDataBaseObject.NetworkError.Success, end.ServerError);
                Assert.Equal(soft, server.Value("no_battle_player", "item_currency_soft"));
            }
        }
    }

    /// <summary>
    /// The battle's rule on aiming: a boss wave is fought by hand like any other, only a final boss wave
    /// takes no shots (CoreGamePlayBase.CheckIfCanShootFlocker, which the battle's input asks).
    /// </summary>
    [Collection("EngineHost")]
    public class BattleRuleTests
    {
        [Fact]
        public void FlockersAreShotInABossWaveButNotInAFinalBossWave()
        {
            CombatTests.SetUpStage();
            var coreObject = new GameObject("Combat");
            // The object is deactivated before CoreGamePlayBase is added, so Unity holds back its
            // Awake. The combat container is then set by hand.
            coreObject.SetActive(false);
            CoreGamePlayBase core = coreObject.AddComponent<CoreGamePlayBase>();
            core.m_persistentCombatContainer = new PersistentCombatContainer(new CombatStartSharedDataObject { Wave = new WaveSharedDataObject { WaveType = WaveType.Boss } });

            Assert.True(core.CheckIfCanShootFlocker());
            // Only WaveType changes between the two checks, so the flip from true to false comes
            // from FinalBoss alone.
            core.m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType = WaveType.FinalBoss;
            Assert.False(core.CheckIfCanShootFlocker());
        }

        // A hotspot without a background filter list may fight on every battleground (GameStateNavigation.GoToCombat).
        [Fact]
        public void AHotspotWithoutBackgroundFilterListGoesToCombatOnAnyBattleground()
        {
            CombatTests.SetUpStage();
            // The fresh balancing holds one hotspot without a filter list and one battleground.
            // Whatever battleground is chosen can only be this one.
            var balancing = new Chimera.Library.Components.DotNet.Services.BalancingDataService();
            balancing.SetBalancingDataList(new List<ScoutTargetHotspotBalancingData> { new ScoutTargetHotspotBalancingData { NameId = "hotspot_unfiltered" } });
            balancing.SetBalancingDataList(new List<CombatBackgroundBalancingData> { new CombatBackgroundBalancingData { NameId = "battleground_pigs", AssetId = "Battleground_Pigs" } });
            DIContainerBalancing.Balancing = balancing;
            var content = new GameObject("ContentLoader");
            LoadingChain chain = content.AddComponent<LoadingChain>();
            ITutorialMgr previousTutorial = DIContainer.TutorialMgr;
            // The tutorial manager is replaced for the call, and the previous one is restored in
            // finally.
            DIContainer.TutorialMgr = content.AddComponent<TutorialMgrNullImpl>();
            try
            {
                // Besides the hotspot, GoToCombat gets 1, 1, an empty team and null. The chain
                // records the battleground it picks.
                content.AddComponent<GameStateNavigation>().GoToCombat("hotspot_unfiltered", 1, 1, new List<int>(), null, chain);

                // The chain caches the asset id, not the balancing name battleground_pigs.
                Assert.Equal("Battleground_Pigs", chain.CachedBattleground);
            }
            finally
            {
                DIContainer.TutorialMgr = previousTutorial;
            }
        }

        // Two loads of one battleground started together (LoadingChain.DownloadBattlegroundFromWebAndCache): the
        // stand-in's asset loads answer at once, so the second takes the cache stage before the first one's web
        // wait looks again, and each still ends.
        [Fact]
        public void TwoLoadsOfOneBattlegroundStartedTogetherBothEnd()
        {
            CombatTests.SetUpStage();
            var content = new GameObject("ContentLoader");
            AssetManager assetManager = content.AddComponent<AssetManager>();
            // The chain and the asset manager share one object, and the chain runs every coroutine
            // here, so both loads advance on the same frames.
            LoadingChain chain = content.AddComponent<LoadingChain>();
            var battleground = new CombatBackgroundBalancingData { NameId = "battleground_pigs", AssetId = "Battleground_Pigs", AssetProviderId = "AssetProviderBattleground_Pigs" };
            // Counts the loads that got past the download coroutine.
            int ended = 0;
            System.Collections.IEnumerator Load()
            {
                // Yielding a started coroutine waits for it to finish, so ended rises only after
                // the download ends.
                yield return chain.StartCoroutine(chain.DownloadBattlegroundFromWebAndCache(assetManager, battleground));
                ended++;
            }

            // Both loads start before any frame has run, so neither has reached the cache stage
            // when the other begins.
            chain.StartCoroutine(Load());
            chain.StartCoroutine(Load());
            // Five frames of 0.02 seconds each. A load still waiting after them leaves ended below
            // 2.
            for (int frame = 0; frame < 5; frame++)
                EngineHost.RunFrame(0.02f);

            Assert.Equal(2, ended);
        }

        // A region bonus perk for all flockers is no zone bonus the battle preparation shows: the bonus is hidden.
        [Fact]
        public void ARegionBonusOfOnlySkippedTypesHidesTheZoneBonus()
        {
            CombatTests.SetUpStage();
            var balancing = new Chimera.Library.Components.DotNet.Services.BalancingDataService();
            // The perk maps skill_region to AllFlockers and has an empty unlock requirement list.
            balancing.SetBalancingDataList(new List<PerkBalancingData> { new PerkBalancingData { NameId = "perk_region", PerkType = PELVAVIO.Shared.vLatest.Generic.PerkType.RegionCombatBonus,
                PerkParameters = new Dictionary<string, string> { { "skill_region", "AllFlockers" } }, UnlockRequirements = new List<PELVAVIO.Shared.vLatest.Generic.Requirement>() } });
            // The skill named in the perk exists, with one effect.
            balancing.SetBalancingDataList(new List<CombatSkillBalancingData> { new CombatSkillBalancingData { NameId = "skill_region", Effects = new List<string> { "effect_region" } } });
            DIContainerBalancing.Balancing = balancing;
            PlayerSharedGameData previousPlayer = DIContainer.Player;
            DIContainer.Player = new PlayerSharedGameData().SetInstancedData(new PlayerSharedDataObject());
            try
            {
                var preparation = new GameObject("StartCombat").AddComponent<BattlePreperationUI>();
                var zoneBonus = new GameObject("ZoneBonus");
                // m_zoneBonusRoot is private, so reflection sets it to a fresh object that starts
                // active.
                typeof(BattlePreperationUI).GetField("m_zoneBonusRoot", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(preparation, zoneBonus);

                // SetZoneBonus is private and is invoked directly, without the screen's other
                // setup.
                typeof(BattlePreperationUI).GetMethod("SetZoneBonus", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(preparation, null);

                // activeSelf being false shows SetZoneBonus deactivated the root it was handed.
                Assert.False(zoneBonus.activeSelf);
            }
            finally
            {
                DIContainer.Player = previousPlayer;
            }
        }
    }
}
