/*
 * Developer shortcuts, each a public method with no arguments, that toggle UI states, switch
 * between town and map, and respawn scout targets. Others start debug battles and fuse two
 * flockers. Each UI toggle looks up UIRoot in MonoBehaviourRegistry and calls RemoveUiState when
 * the named state is current, otherwise AddUiState. Battle starters pass a mission balancing name
 * to one coroutine, which queues GoToCombat on the ContentLoader's loading chain. Fusing waits for
 * a server callback before applying the result to the local player.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DebugTeamManagementInvoker : MonoBehaviour
{
    public void ToggleTeamManager()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // Only the current state is compared, so if TeamManager sits beneath another state,
        // AddUiState is called again instead of RemoveUiState.
        if (uiRoot.CurrentState == "TeamManager")
        {
            uiRoot.RemoveUiState();
        }
        else
        {
            uiRoot.AddUiState("TeamManager");
        }
    }

    public void TogglePvPLeagueResult()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot.CurrentState == "PvPLeagueResult")
        {
            uiRoot.RemoveUiState();
        }
        else
        {
            uiRoot.AddUiState("PvPLeagueResult");
        }
    }

    public void TogglePvPArena()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot.CurrentState == "PvPArena")
        {
            uiRoot.RemoveUiState();
        }
        else
        {
            uiRoot.AddUiState("PvPArena");
            var childUIScout = uiRoot.GetUiChildForState("PvPArena");
            var pvpUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PvPArenaUI>();
            // Runs right after AddUiState, so a PvPArenaUI must already be registered by then; it
            // is fetched from the registry, not from the state's child.
            pvpUI.InitializeData(false);           
        }
    }

    public void LoadArtTestScene()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        // UIRoot's GameObject is destroyed explicitly before TestScene loads, so the debug scene
        // starts without it.
        Destroy(uiRoot.gameObject);

        SceneManager.LoadScene("TestScene");
    }

    public void AddScout()
    {
    }

    public void ToggleGacha()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot.CurrentState == "Gacha")
        {
            uiRoot.RemoveUiState();
        }
        else
        {
            uiRoot.AddUiState("Gacha");
            var childUIScout = uiRoot.GetUiChildForState("Gacha");
        }
    }

    public void ToggleBattlePreperation()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot.CurrentState == "StartCombat")
        {
            uiRoot.RemoveUiState();
        }
        else
        {
            uiRoot.AddUiState("StartCombat");
            var childUIScout = uiRoot.GetUiChildForState("StartCombat");
        }
    }

    public void ToggleTown()
    {
        ContentLoader loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        // Town goes to the map; any other game state goes to the town.
        if (loader.m_GameStateNavigation.CurrentGameState == GameState.Town)
            loader.LoadMap();
        else
            loader.LoadTown();

    }

    /// <summary>
    /// Forces scout targets to respawn. Every timer under the scout lifetime key whose ID starts
    /// with scout_target_ gets its last-finished timestamp set to 0, then CoreMapState is asked to
    /// spawn targets.
    /// </summary>
    public void SpawnScoutTarget()
    {
        //Reset timers
        if (DIContainer.Player.Inventory.InstancedTimers.ContainsKey("timer_scout_target_lifetime"))
        {
            // The loop walks a copy of the inner dictionary, so it is unaffected if
            // UpdateLastFinishedTimeStamp changes the original collection.
            Dictionary<string, TimerSharedGameData> dict = new Dictionary<string, TimerSharedGameData>(DIContainer.Player.Inventory.InstancedTimers["timer_scout_target_lifetime"]);
            foreach (KeyValuePair<string, TimerSharedGameData> kvPair in dict)
            {
                if (kvPair.Key.StartsWith("scout_target_"))
                {
                    kvPair.Value.UpdateLastFinishedTimeStamp(DIContainer.Player.Inventory, 0);
                }
            }
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().InvokeSpawnScoutTargets(false, true);
    }

    public void StartBattleOnPlayground()
    {
        StartCoroutine(StartBattleEnumerator("mission_debug_level_01"));
    }
    public void StartBattleOnPvPPlayground()
    {
        StartCoroutine(StartBattleEnumerator("mission_worldmap_pvp"));
    }
    public void StartBattleOnGreyBox()
    {
        StartCoroutine(StartBattleEnumerator("mission_debug_level_05"));
    }

    public void StartDungeon()
    {
        StartCoroutine(StartBattleEnumerator("dungeon_debug"));
    }

    /// <summary>
    /// Shared by the four battle starters. The mission name goes to GoToCombat with 0, 1, the
    /// selected flocker list, null and the same loading chain. This coroutine ends once Execute's
    /// coroutine finishes.
    /// </summary>
    private IEnumerator StartBattleEnumerator(string missionBalancing)
    {
        var loadingChain = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain;

        yield return StartCoroutine(loadingChain.AddChain(()=>
            {
                return MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.GoToCombat(missionBalancing, 0, 1, DIContainer.Player.SelectedFlockerList,null,loadingChain);
            }).Execute());
    }

    public void FuseFirstFlockerWithLastFlocker()
    {
        StartCoroutine(FuseFirstFlockerWithLastFlockerCoroutine());
    }

    /// <summary>
    /// The last entry of the inventory's flocker list is passed first and entry 0 second; with only
    /// one flocker both arguments are the same item.
    /// </summary>
    private IEnumerator FuseFirstFlockerWithLastFlockerCoroutine()
    {
        FuseFlockerResultSharedDataObject fuseResultSharedDataObject = null;

        DIContainerWeb.LogicLayer.FuseFlockers(DIContainer.Player.Inventory.Items[InventoryItemType.Flocker][DIContainer.Player.Inventory.Items[InventoryItemType.Flocker].Count - 1] as FlockerSharedGameData,
            DIContainer.Player.Inventory.Items[InventoryItemType.Flocker][0] as FlockerSharedGameData, DIContainer.Player.SelectedFlockerList,
            (FuseFlockerResultSharedDataObject fuseResult) =>
            {
                fuseResultSharedDataObject = fuseResult;
            });

        // Polls once per frame until the callback stores a result; if the callback never fires,
        // the coroutine keeps waiting.
        while (fuseResultSharedDataObject == null)
        {
            yield return null;
        }

        // The server result is applied to the player first, then the updated flocker is synced
        // into the inventory as a delta.
        fuseResultSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        FlockerSharedGameData.SynchFlockersSharedDataDeltas(DIContainer.Player.Inventory, DIContainerLogic.InventoryService, new List<PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject>() { fuseResultSharedDataObject.UpdatedFlocker });
    }

    public void RemoveClouds()
    {
        CoreMapState coreMapState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        // Unity object truthiness: skips silently when the lookup yields null or a destroyed
        // object.
        if (coreMapState)
        {
            coreMapState.DisableAllClouds();
        }
    }
}
