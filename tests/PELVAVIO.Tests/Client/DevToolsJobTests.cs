/*
 * Exercises two developer tools. The console's loot-table cheat is run through the client layer
 * against the signed-in player, and the test checks that the change set and the stored inventory
 * both grow by the amount. The wave map editor is given, in a temporary project folder, the
 * smallest object tree it needs; it then creates and saves a one-node map, and the client's
 * balancing is cleared so the map is read back from the saved file through an asset provider
 * pointing at it. The engine's static flags, data path and balancing are reset in a finally block,
 * and the temporary folder is deleted there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bellanor.AssetManagement;
using Chimera.AssetManagement;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    [Collection("EngineHost")]
    public class DevToolsJobTests
    {
        // The console's inventory cheat (DebugInventoryModification.ExecuteAddLootTableOnServer) as it calls the layer.
        [Fact]
        public void TheConsolesLootTableAddedShowsInTheInventory()
        {
            // Disposing the server at the end of the block ends this player's session.
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("console_player");
                // Read before the cheat so the later check is relative to whatever the new player
                // starts with.
                int soft = server.Value("console_player", "item_currency_soft");

                // The item id is passed as the table name, with amount 100 and a reason entry.
                GenericSharedDataObject added = client.Call<GenericSharedDataObject>(done => client.Layer.AddLootTable(
                    new LootDropTable { NameId = "item_currency_soft", Amount = 100 }, new Dictionary<string, string> { { "AddReason", "cheat" } }, 1, done));

                Assert.Equal(SharedDataBaseObject.NetworkError.Success, added.ServerError);
                // The change set carries the added amount, not the new total, while the stored
                // value rises by the same 100.
                Assert.Contains(added.InventoryChanges.BasicItems, i => i.NameId == "item_currency_soft" && i.Value == 100);
                Assert.Equal(soft + 100, server.Value("console_player", "item_currency_soft"));
            }
        }

        // The wave map tool in the editor (not playing): a new map saved under the project's folder is read back by
        // the client's balancing, loaded from that file as the editor imports it.
        [Fact]
        public void TheWaveMapToolsSavedMapIsReadBackByTheBalancing()
        {
            // A unique folder per run keeps repeated runs from reading each other's files; the
            // finally block deletes it.
            string project = Path.Combine(Path.GetTempPath(), "devtools-wavemap-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(project, "Content", "SerializedBalancingData", "SerializedWaveCombatMapBalancingData.bytes");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The tool saves under dataPath, and the editor flags mark an editor that is not in
            // play mode.
            Application.dataPath = project;
            Application.isEditor = true;
            Application.isPlaying = false;
            try
            {
                EngineHost.Reset();
                // The editor out of play mode: no boot scene's registry.
                typeof(MonoBehaviourRegistry).GetProperty("Instance").SetValue(null, null);
                GenericAssetProvider provider = EngineHost.CreateAsset("AssetProviderProject").AddComponent<GenericAssetProvider>();
                // The asset points at the file the tool will write; it is registered before the
                // save, and the map is found in it only once balancing is reloaded after saving.
                provider.m_AssetInfos.Add(new EditorAssetInfo { NameId = "SerializedWaveCombatMapBalancingData", AssetLoadingType = LoadingType.FromMemory, AssetLink = TextAsset.FromFile(file) });
                provider.Initialize();
                DIContainerBalancing.Init(provider, null, null, null, null);
                // Kept inactive until every component and reference is in place, so their wake-up
                // code sees the whole tree when it is turned on.
                var tool = new GameObject("WaveGenerationEditor");
                tool.SetActive(false);
                var mapUi = tool.AddComponent<WaveCombatMapUI>();
                // The map UI's entrance field is private, so it is set by reflection.
                typeof(WaveCombatMapUI).GetField("m_entranceObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(mapUi, new GameObject("Entrance").transform);
                var editor = tool.AddComponent<WaveGenerationEditor>();
                editor.m_tableRoot = new GameObject("Table").transform;
                editor.m_tableRoot.SetParent(tool.transform, false);
                var nodeObject = new GameObject("Node");
                nodeObject.transform.SetParent(editor.m_tableRoot, false);
                nodeObject.AddComponent<UITableElement>();
                nodeObject.AddComponent<UnityEngine.UI.Button>();
                nodeObject.AddComponent<Animator>();
                var node = nodeObject.AddComponent<WaveCombatMapNode>();
                node.m_checkMark = new GameObject("CheckMark");
                node.m_activeNodeObjectList = new GameObject("Active");
                node.m_iconPlacement = new GameObject("Icon").AddComponent<IconPlacementHandler>();
                node.m_arrowList = new List<WaveCombatMapNodeArrow>();
                node.m_arrowTipList = new List<WaveCombatMapNodeArrow>();
                node.m_secretePathList = new List<WaveCombatMapNodeArrow>();
                // Each of the two directions gets one arrow in m_arrowList and one in
                // m_arrowTipList, four arrows in all, each a child of the node.
                foreach (Vector2 direction in new[] { new Vector2(1, 0), new Vector2(-1, 0) })
                {
                    foreach (List<WaveCombatMapNodeArrow> arrows in new[] { node.m_arrowList, node.m_arrowTipList })
                    {
                        var arrow = new GameObject("Arrow").AddComponent<WaveCombatMapNodeArrow>();
                        arrow.transform.SetParent(nodeObject.transform, false);
                        arrow.m_direction = direction;
                        arrows.Add(arrow);
                    }
                }
                tool.SetActive(true);

                editor.m_nameID = "wave_map_test";
                editor.m_enableEditing = true;
                // OnValidate takes up the name and editing flag before a map is created.
                editor.OnValidate();
                editor.CreateNewMap();
                // Marked after CreateNewMap and before saving, so the saved node carries the
                // entrance flag.
                node.m_IsEntrance = true;
                editor.SaveCurrentMap();

                Assert.True(File.Exists(file));
                Assert.Contains("wave_map_test", editor.m_mapNames);
                // Clearing the cached balancing makes the provider below load again, now from the
                // written file.
                DIContainerBalancing.Balancing = null;
                WaveCombatMapBalancing map = DIContainerBalancing.WaveCombatMapBalancingDataProvider.GetBalancingData("wave_map_test");
                WaveCombatMapNodeBalancing saved = Assert.Single(map.Nodes);
                Assert.True(saved.IsEntranceNode);
                Assert.Equal(1f, saved.Position.X);
            }
            finally
            {
                // Restores the flags, so later tests run as in play mode.
                Application.isEditor = false;
                Application.isPlaying = true;
                DIContainerBalancing.Balancing = null;
                Directory.Delete(project, true);
            }
        }
    }
}
