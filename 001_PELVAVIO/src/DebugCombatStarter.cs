/*
 * Starts a debug PvE combat straight from a test scene by running a loading sequence on top of
 * ContentLoader. Start waits for the infrastructure asset provider and runs one long LoadingChain
 * of login, asset, balancing, profile and UI scene steps. It then grants the configured flockers,
 * the spectator unlock and the story progress through the logic layer before building the combat
 * chain. The flocker step must finish first, since it fills m_selectedFlockers with the inventory
 * ids that the combat request reads. PlayerPrefs are wiped both on start and on destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Client;

using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;
using Chimera.UI;
using PELVAVIO.Client.AssetManagement;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

/// <summary>
/// Debug starter class that allows us to start combats on battlegrounds with predetermined flockers quickly without loading the complete game.
/// This requires the web server and the logic server to be reachable.
/// </summary>
public class DebugCombatStarter : ContentLoader
{
    /// <summary>
    /// Passed as the template argument to StartCombatOnBattleground; m_Battleground names both the
    /// level that is loaded and the battleground sent with the combat request.
    /// </summary>
    [Space(10)]
    public string m_Template;
    public string m_Battleground;
    /// <summary>
    /// Sent unchanged as the difficulty of the combat request.
    /// </summary>
    public int m_Difficulty;
    /// <summary>
    /// Target value of item_levelable_player_progress; UnlockPlayerProgress tops the inventory up
    /// to it but never lowers it.
    /// </summary>
    public int m_StoryProgress;
    public int m_ZoneIndex;

    [Space(10)]
    public int m_FlockerLevel = 1;

    /// <summary>
    /// Flocker name ids to fight with; blank entries are dropped, only the first five are granted,
    /// and matched names are removed from this list during selection.
    /// </summary>
    public List<string> m_SelectedFlockerNames = new List<string>();

    /// <summary>
    /// Inventory unique ids of the chosen flockers, filled by PrepareFlockerSelection and passed to
    /// the combat request.
    /// </summary>
    List<int> m_selectedFlockers = new List<int>();

    protected IEnumerator Start()
    {
        if (m_LoadingBar != null)
        {
            m_LoadingBar.Init();
            DIContainer.LoadingBar = m_LoadingBar;
        }

        // Clears every stored PlayerPrefs key before loading, so each debug run starts without
        // saved values.
        PlayerPrefs.DeleteAll();

        FetchSettings();

        // Checks once per frame until the infrastructure provider is registered and reports
        // m_Initialized; the null test comes first because the provider may not exist yet.
        while (DIContainer.GetAssetProvider("AssetProviderInfrastructure") == null || DIContainer.GetAssetProvider("AssetProviderInfrastructure").m_Initialized == false)
        {
            yield return null;
        }

        yield return StartCoroutine(DelayedInit());

        if (m_LoadingBar != null)
        {
            m_LoadingBar.Init();
        }

        // Localisation is set up with the "startup_" prefix here and set up again with an empty
        // prefix once the additional asset providers have loaded.
        DIContainer.GetLocaService().InitDefaultLoca(null, null, "startup_");

        // Execute starts the built chain, and Start resumes only once the coroutine it returns has
        // finished.
        yield return StartCoroutine(
            m_LoadingChain
            .AddSynchronous(m_LoadingChain.InitFacebook())
            .AddSynchronous(m_LoadingChain.ConnectToHatch(HatchLoginMethod.FirstConnect))
            .AddSynchronous(m_LoadingChain.FetchHatchAccessToken())
            .AddSynchronous(m_LoadingChain.LoadExternalInfrastructureAssets(GetComponent<AssetManager>()))
            .AddSynchronous(m_LoadingChain.LoadExternalInfrastructureIntoCache(GetComponent<AssetManager>()))
            .AddSynchronous(m_LoadingChain.LoadExternalAdditionalAssetsProvider(GetComponent<AssetManager>()))
            .AddSynchronous(m_LoadingChain.LoadExternalAdditionalAssetsProviderIntoCache(GetComponent<AssetManager>()))
            .AddSynchronous(m_LoadingChain.LoadExternalAdditionalAssetsProviderContent(GetComponent<AssetManager>()))
            .AddSynchronous(m_LoadingChain.LoadExternalAdditionalAssetsProviderContentIntoCache(GetComponent<AssetManager>()))
            .AddSynchronous(() =>
            {
                DIContainer.GetLocaService().InitDefaultLoca(null, null, string.Empty);
            })
            .AddSynchronous(m_LoadingChain.LoadBalancing())
            .AddParallel(m_LoadingChain.LoadExternalAssetBundles(GetComponent<AssetManager>()))
            .AddSynchronous(() =>
            {
                m_LoadingChain.InitializeClientConfigBalancing();
            })
            .AddSynchronous(m_LoadingChain.LoadExternalAssetBundlesIntoCache(GetComponent<AssetManager>()))
            .AddSynchronous(m_LoadingChain.FetchPlayerProfile())
            .AddSynchronous(m_LoadingChain.LoadLevelCoroutine("UIRoot", true, true))
            .AddChain(() => { return LoadNecessaryUIScenes(m_LoadingChain); })
            .AddSynchronous(() =>
            {
                DIContainer.ItemAssetFactory.Initialize();
            })
            .Execute()
        );


        // Order matters here: PrepareFlockerSelection fills m_selectedFlockers, which
        // StartCombatOnBattleground reads when it builds the combat request.
        yield return StartCoroutine(PrepareFlockerSelection());
        yield return StartCoroutine(UnlockSpectators());
        yield return StartCoroutine(UnlockPlayerProgress());

        yield return StartCoroutine(m_LoadingChain
            .AddChain(() => { return StartCombatOnBattleground(m_LoadingChain, m_Template, m_Battleground); }).Execute());

        // Accelerometer input is optional; Init runs only if this GameObject has the component.
        var accelerometerControl = GetComponent<AccelerometerControl>();
        if (accelerometerControl)
        {
            accelerometerControl.Init();
        }
    }

    public void OnDestroy()
    {
        // Wipes PlayerPrefs again so nothing from the debug run remains, then runs ContentLoader's
        // own cleanup.
        PlayerPrefs.DeleteAll();
        base.OnDestroy();
    }

    private void FetchSettings()
    {
    }

    /// <summary>
    /// Restarts the combat on the same template and battleground through the shared m_LoadingChain.
    /// </summary>
    public override void LoadMap()
    {
        StartCoroutine(m_LoadingChain.AddChain(() => { return StartCombatOnBattleground(m_LoadingChain, m_Template, m_Battleground); }).Execute());
    }

    private LoadingChain LoadNecessaryUIScenes(LoadingChain loadingChain)
    {
        // The first five scenes load through blocking calls one after another; FlockerDetails is
        // added as a synchronous step, with PigDetails and DialogSequence added as parallel steps.
        return loadingChain
            .AddSynchronous(() => { loadingChain.LoadUiSceneBlocking("WarningPopup"); })
            .AddSynchronous(() => { loadingChain.LoadUiSceneBlocking("CurrenciesDisplay"); })
            .AddSynchronous(() => { loadingChain.LoadUiSceneBlocking("CombatLootDisplay"); })
            .AddSynchronous(() => { loadingChain.LoadUiSceneBlocking("DeveloperConsole"); })
            .AddSynchronous(() => { loadingChain.LoadUiSceneBlocking("LoadingScreen"); })
            .AddSynchronous(loadingChain.LoadUiScene("FlockerDetails"))
            .AddParallel(loadingChain.LoadUiScene("PigDetails"))
            .AddParallel(loadingChain.LoadUiScene("DialogSequence"));
    }

    /// <summary>
    /// Loads everything necessary to start a combat on a battleground and starts it.
    /// </summary>
    /// <returns>The loading chain.</returns>
    /// <param name="loadingChain">Loading chain.</param>
    protected LoadingChain StartCombatOnBattleground(LoadingChain loadingChain, string template, string battleground)
    {
        // The loot clearing runs as soon as this method is called, before any step it appends to
        // the chain has executed.
        var visualLootManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<VisualLootManager>();
        if (visualLootManager != null)
        {
            visualLootManager.Clear();
        }

        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot != null)
        {
            var uiElement = uiRoot.GetUIElementForState("CombatLootDisplay") as CombatLootUIElement;
            if (uiElement != null)
            {
                uiElement.Clear();
            }
        }

        // Step order: enter the Loading state, clear the asset providers, load the combat UI
        // scenes and request the combat, load the battleground level, start the PvE combat, begin
        // it, remove the splash screen and switch to the Combat state. The request gets the list
        // held in m_selectedFlockers at the time the chain is built.
        return loadingChain
            .AddSynchronous(m_GameStateNavigation.GoToGameState(GameState.Loading))
            .AddSynchronous(loadingChain.ClearAllAssetProviders)
            .AddSynchronous(loadingChain.LoadUiScene("Combat"))
            .AddParallel(loadingChain.LoadUiScene("WaveCombatMap"))
            .AddParallel(loadingChain.LoadUiScene("CombatWon"))
            .AddParallel(loadingChain.LoadUiScene("CombatLost"))
            .AddParallel(loadingChain.LoadUiScene("CombatPause"))
            .AddParallel(loadingChain.FetchCombatToStart("combattemplate_debug", 0, m_Difficulty, m_selectedFlockers, null, battleground, template))
            .AddSynchronous(loadingChain.LoadLevelCoroutine(battleground, false, true))
            .AddSynchronous(loadingChain.StartCombatPvE(null, null))
            .AddSynchronous(() =>
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().BeginCombat();
            })
            .AddSynchronous(() =>
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().DestroySplashScreen();
            })
            .AddSynchronous(m_GameStateNavigation.GoToGameState(GameState.Combat));
    }

    private IEnumerator PrepareFlockerSelection()
    {
        // Remove all empty strings from the flocker list.
        for (int i = m_SelectedFlockerNames.Count - 1; i >= 0; i--)
        {
            // Walking backwards keeps RemoveAt from shifting entries not yet visited.
            if (string.IsNullOrEmpty(m_SelectedFlockerNames[i]))
                m_SelectedFlockerNames.RemoveAt(i);
        }

        // Without a selection use the strongest flocker, or fall back to a standard flocker.
        if (m_SelectedFlockerNames == null || m_SelectedFlockerNames.Count <= 0)
        {
            // The strongest flocker already in the inventory is used as is: its id goes straight
            // into m_selectedFlockers, and nothing is granted or matched by name.
            FlockerSharedGameData flocker = FlockerSharedGameData.GetStrongestFlocker(DIContainer.Player.Inventory, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            if (flocker != null && flocker.Data != null)
            {
                m_selectedFlockers.Add(flocker.Data.UniqueId);
                yield break;
            }
            else
                m_SelectedFlockerNames.Add("flocker_ray_red_e0");
        }

        // Grant the selected flockers, at most 5 can fight alongside each other in a combat.
        int max = Mathf.Min(5, m_SelectedFlockerNames.Count);
        for (int i = 0; i < max; i++)
        {
            // Each grant is one loot request for a single flocker at m_FlockerLevel, sent with
            // empty extra parameters; with seven names, only the first five are requested.
            LootDropTable loot = new LootDropTable();
            loot.Amount = 1;
            loot.NameId = m_SelectedFlockerNames[i];
            GenericSharedDataObject result = null;

            DIContainerWeb.LogicLayer.AddLootTable(loot,
                new Dictionary<string, string>(),
                m_FlockerLevel,
                (obj) =>
                {
                    result = obj;
                }
            );

            // Waits one frame at a time until the callback stores a result, so the grants happen
            // strictly one after another.
            while (result == null)
            {
                yield return null;
            }

            // Each result is applied to DIContainer.Player before the next grant is requested.
            result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        }

        // Convert the flocker names into the ids of the matching flockers in the inventory.
        Dictionary<string, int> flockerIds = new Dictionary<string, int>();
        // m_SelectedFlockerNames is passed by ref and loses each name that finds a match.
        FetchFlockerIdsFromInventory(ref m_SelectedFlockerNames, ref flockerIds);
        m_selectedFlockers = new List<int>(flockerIds.Values); // switched to ids of flockers to actually use in calls
        // The player's selected list gets its own copy of the ids.
        DIContainer.Player.SelectedFlockerList = new List<int>(m_selectedFlockers);
    }

    /// <summary>
    /// Fetches the ids of the flockers in the player inventory whose names and level match the selection.
    /// Matched names are removed from the list.
    /// </summary>
    private void FetchFlockerIdsFromInventory(ref List<string> flockerNames, ref Dictionary<string, int> flockerIds)
    {
        // For each inventory flocker not yet picked, compares its name case-insensitively against
        // the first five remaining names at most and requires its level to equal m_FlockerLevel. A
        // match records the id under a key that joins id and name, such as "42:flocker_x", and
        // removes that name. A name listed twice therefore needs two matching flockers: names
        // "a","a" with three level-1 "a" flockers pick the first two.
        float max = 0;
        foreach (FlockerSharedGameData flocker in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
        {
            // ContainsValue skips flockers already picked.
            if (flocker == null || flocker.Data == null || flockerIds.ContainsValue(flocker.Data.UniqueId))
                continue;

            // The window is recomputed per flocker because matches shrink the list; once every
            // name is matched, the inner loop no longer runs.
            max = Mathf.Min(5, flockerNames.Count);
            for (int j = 0; j < (int)max; j++)
            {
                if (flocker.Data.NameId.ToLower().Equals(flockerNames[j].ToLower()) && flocker.Data.Level == m_FlockerLevel)
                {
                    flockerIds.Add(flocker.Data.UniqueId + ":" + flockerNames[j].ToLower(), flocker.Data.UniqueId);
                    flockerNames.RemoveAt(j);
                    break;
                }
            }
        }
    }

    private IEnumerator UnlockSpectators()
    {
        // Nothing is requested when the unlock item's value is already above zero.
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_spectators", string.Empty) > 0)
            yield break;

        LootDropTable loot = new LootDropTable();
        loot.Amount = 1;
        loot.NameId = "item_unlock_spectators";
        GenericSharedDataObject result = null;

        // This grant passes m_FlockerLevel as its level argument and waits for the callback the
        // same way the flocker grants do.
        DIContainerWeb.LogicLayer.AddLootTable(loot,
            new Dictionary<string, string>(),
            m_FlockerLevel,
            (obj) =>
            {
                result = obj;
            }
        );

        while (result == null)
            yield return null;

        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }

    private IEnumerator UnlockPlayerProgress()
    {
        // Example: m_StoryProgress 10 against a current value of 4 gives increase 6 and a grant of
        // 6.
        int increase = m_StoryProgress - DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_levelable_player_progress", string.Empty);

        // When progress already meets or passes the target, as with 12 against 10 giving -2, no
        // request is sent.
        if (increase <= 0)
            yield break;

        LootDropTable loot = new LootDropTable();
        loot.Amount = increase;
        loot.NameId = "item_levelable_player_progress";

        GenericSharedDataObject result = null;

        // Progress is granted with a level argument of 1 and applied to the player once the
        // callback delivers the result.
        DIContainerWeb.LogicLayer.AddLootTable(loot,
            new Dictionary<string, string>(),
            1,
            (obj) =>
            {
                result = obj;
            }
        );

        while (result == null)
            yield return null;

        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }
}
