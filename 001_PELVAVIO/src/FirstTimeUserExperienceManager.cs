/*
 * Runs a first-time tutorial driven by the player's "item_unlock_ftuestep" inventory counter, with
 * a separate "item_unlock_ftuecombatstep" counter for combat dialogs. Each step checks the
 * counter's value, shows a dialog, asks the server to raise the counter, and applies the returned
 * changes to the local player. The component registers itself with MonoBehaviourRegistry once that
 * exists, and Init must run before any dialog coroutine because those use m_uiRoot. All server
 * coroutines share the DIContainerWeb.IsRequestRunningOnServer flag: while it is set, a new
 * request returns at once without doing anything, and each path that ends normally clears it
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using Chimera.UI;

public class FirstTimeUserExperienceManager : MonoBehaviour
{
    /// <summary>
    /// Assigned by Init and null until then, so the dialog and marker methods need Init to have run
    /// first.
    /// </summary>
    private UIRoot m_uiRoot;

    /// <summary>
    /// Runs as a coroutine and checks once per frame, because the registry may not exist yet when
    /// this component starts.
    /// </summary>
    private IEnumerator Start()
    {
        while(MonoBehaviourRegistry.Instance == null)
        {
            yield return null;
        }
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<FirstTimeUserExperienceManager>(this);
    }

    public void Init()
    {
        m_uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
    }

    /// <summary>
    /// Removes the entry that Start added, so the registry no longer resolves this type to a
    /// destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<FirstTimeUserExperienceManager>();
    }

    /// <summary>
    /// The restart runs after the purchase coroutine ends, whether the purchase succeeded, failed,
    /// or was skipped because another request held the flag.
    /// </summary>
    public IEnumerator SkipFtue()
    {
        yield return StartCoroutine(EvaluateBuyOfferOnServer("offer_debug_skip_ftue"));
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().Restart(HatchLoginMethod.FirstConnect);
    }

    /// <summary>
    /// Buys a shop offer by its id and applies the result to the local player. It returns early and
    /// changes nothing if another request already holds the shared flag.
    /// </summary>
    private IEnumerator EvaluateBuyOfferOnServer(string offer)
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }

        DIContainerWeb.IsRequestRunningOnServer = true;

        BuyShopOfferSharedDataObject buyShopOfferSharedDataObject = null;
        // The callback stores the server's result, and the loop below checks once per frame until
        // that result is non-null.
        DIContainerWeb.LogicLayer.BuyOfferFromShop(offer, o => buyShopOfferSharedDataObject = o);

        while (buyShopOfferSharedDataObject == null)
        {
            yield return null;
        }

        // Server-level errors are checked first. The offer-specific Error is read only when that
        // check reports success.
        bool succes = DIContainerWeb.GetAndHandleServerErrors(buyShopOfferSharedDataObject.ServerError);

        if (succes)
        {
            // None keeps success. The three known errors log a message and turn the result into
            // failure. Any other enum value throws.
            switch (buyShopOfferSharedDataObject.Error)
            {
                case BuyShopOfferError.None:
                    break;
                case BuyShopOfferError.BalancingMissing:
                    DIContainer.Logger.Log(GetType(), "Buy failed balancing missing");
                    succes = false;
                    break;

                case BuyShopOfferError.OfferNotShowable:
                    DIContainer.Logger.Log(GetType(), "Buy failed not show-able");
                    succes = false;
                    break;

                case BuyShopOfferError.OfferNotBuyable:
                    DIContainer.Logger.Log(GetType(), "Buy failed not buy-able");
                    succes = false;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }          
        }

        // Clearing the flag here lets later requests run after a failed buy. Nothing is applied to
        // the player on this path.
        if (!succes)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // The server result is applied locally first, so the hard and soft currency displays then
        // refresh from the updated player.
        buyShopOfferSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        DIContainerWeb.IsRequestRunningOnServer = false;
        yield break;
    }

    /// <summary>
    /// Moves the counter to an absolute value by sending the difference from its current value. For
    /// example, at 4 with value 6 the amount is 2, and at 5 it is 1. A current value above the
    /// target gives a negative amount.
    /// </summary>
    public IEnumerator SetFtueItemOnServer(int value)
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;

        GenericSharedDataObject addLootTableSharedDataObject = null;
        // The loot is sent with the "AddReason" = "FTUE" metadata and the argument 1. The callback
        // fills the result that the loop below waits for.
        DIContainerWeb.LogicLayer.AddLootTable(
            new LootDropTable
            {
                NameId = "item_unlock_ftuestep",
                Amount = value - DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuestep", string.Empty)
            },
            new Dictionary<string, string>()
            {
                { "AddReason", "FTUE" }
            }, 1, o => addLootTableSharedDataObject = o);

        while (addLootTableSharedDataObject == null)
        {
            yield return null;
        }

        bool succes = DIContainerWeb.GetAndHandleServerErrors(addLootTableSharedDataObject.ServerError);
        if (!succes)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        addLootTableSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        // Analytics are recorded only after the server reports success and the changes are
        // applied.
        DIContainerWeb.AnalyticsHelper.TrackTutorialStepForAnalytics("item_unlock_ftuestep", DIContainer.Player);

        DIContainerWeb.IsRequestRunningOnServer = false;
        yield break;
    }

    /// <summary>
    /// Adds exactly 1 of the named item on the server. If another request holds the flag, nothing
    /// is added, so the counter stays the same and the step's check passes again next time.
    /// </summary>
    public IEnumerator IncrementFtueItemOnServer(string ftueItem)
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;

        GenericSharedDataObject addLootTableSharedDataObject = null;
        DIContainerWeb.LogicLayer.AddLootTable(
            new LootDropTable
            {
                NameId = ftueItem,
                Amount = 1
            },
            new Dictionary<string, string>()
            {
                { "AddReason", "FTUE" }
            }, 1, o => addLootTableSharedDataObject = o);

        while (addLootTableSharedDataObject == null)
        {
            yield return null;
        }

        bool succes = DIContainerWeb.GetAndHandleServerErrors(addLootTableSharedDataObject.ServerError);
        if (!succes)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        addLootTableSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        DIContainerWeb.AnalyticsHelper.TrackTutorialStepForAnalytics(ftueItem, DIContainer.Player);

        DIContainerWeb.IsRequestRunningOnServer = false;
        yield break;
    }

    //==========
    // Ftue for enter town for the first time
    //==========
    public bool HasInspectedTownForTheFirstTime()
    {
        // A value of 1 or more means the first town visit is done. The first step raises the
        // counter from 0 to 1.
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuestep", string.Empty) >= 1;
    }

    public IEnumerator InspectTownFirstTime()
    {
        // Having the guard inside the coroutine makes repeated calls harmless once the counter
        // reaches 1.
        if (HasInspectedTownForTheFirstTime())
        {
            yield break;
        }

        yield return StartCoroutine(m_uiRoot.ShowDialogAndWaitTillFinished("dialog_ftue_entered_town", true, false));

        yield return StartCoroutine(IncrementFtueItemOnServer("item_unlock_ftuestep"));

        // After the dialog and increment, the marker goes on the map button of the "Map" UI child.
        UIChild mapRoot = m_uiRoot.GetUiChildForState("Map");
        MapUI mapUi = mapRoot.GetComponent<MapUI>();
        ShowTutorialMarker(mapUi.m_mapButtonRoot, new Vector3(65f,84f), true);
    }


    //==========
    // Ftue after returning to map first time after ftue
    //==========
    public bool HasSpawnedFirstCampaign()
    {
        // This step moves the counter from 1 to 2. Its guard lets it run whenever the value is
        // below 2, including 0.
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuestep", string.Empty) >= 2;
    }

    public IEnumerator SpawnFirstCampaignOnReturn()
    {
        if (HasSpawnedFirstCampaign())
        {
            yield break;
        }

        // The campaign is spawned on the server and then animated before the counter goes up, so
        // an interrupted run repeats both.
        yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().SpawnCampaignOnServer());

        yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().DoAnimateSpawnedCampaign());

        yield return StartCoroutine(IncrementFtueItemOnServer("item_unlock_ftuestep"));
    }



    //==========
    // First time enter town for gacha
    //==========
    public bool HasToShowGachaDialog()
    {
        // The check is an exact match on 3, so this step runs only when the counter is exactly 3.
        // It then moves the counter to 4, after which HasSeenGachaDialog is true.
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuestep", string.Empty) == 3;
    }

    public bool HasSeenGachaDialog()
    {
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuestep", string.Empty) >= 4;
    }

    public IEnumerator ShowGachaTutorial()
    {
        if (!HasToShowGachaDialog())
        {
            yield break;
        }

        yield return StartCoroutine(m_uiRoot.ShowDialogAndWaitTillFinished("dialog_ftue_entered_town_gacha", true, false));

        yield return StartCoroutine(IncrementFtueItemOnServer("item_unlock_ftuestep"));

        CoreTownState townState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        // The marker is placed on the town's gacha interior with isUi false, unlike the map-button
        // markers.
        ShowTutorialMarker(townState.m_gachaInteriorRoot, new Vector3(34f, 50f), false);
    }


    //==========
    // First time enter town for team manager
    //==========
    public bool HasSeenTeamManagerDialog()
    {
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuestep", string.Empty) >= 5;
    }

    public bool HasToShowTeamManagerDialog()
    {
        // The check is an exact match on 4, so the gacha step must come first. Passing this step
        // moves the counter to 5.
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuestep", string.Empty) == 4;
    }

    public IEnumerator ShowTeamManagerTutorial()
    {
        if (!HasToShowTeamManagerDialog())
        {
            yield break;
        }

        yield return StartCoroutine(m_uiRoot.ShowDialogAndWaitTillFinished("dialog_ftue_entered_town_team", true, false));

        yield return StartCoroutine(IncrementFtueItemOnServer("item_unlock_ftuestep"));

        CoreTownState townState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        // Uses the first team slot, so m_FlockerTeamSlots must have at least one entry.
        ShowTutorialMarker(townState.m_FlockerTeamSlots[0].transform, new Vector3(85f, 129f), false);
    }

    /// <summary>
    /// Places the map-button marker only when the counter is exactly 7, the same value that gates
    /// ShowFusionTutorial.
    /// </summary>
    public void SpawnMarkerForEnterTownForFusion()
    {
        if (!HasToShowFusionDialog())
        {
            return;
        }

        UIChild mapRoot = m_uiRoot.GetUiChildForState("Map");
        MapUI mapUi = mapRoot.GetComponent<MapUI>();
        ShowTutorialMarker(mapUi.m_mapButtonRoot, new Vector3(65f, 84f), true);
    }

    /// <summary>
    /// Places the map-button marker only when the counter is exactly 3, the same value that gates
    /// ShowGachaTutorial.
    /// </summary>
    public void SpawnMarkerForEnterTown()
    {
        if(!HasToShowGachaDialog())
        {
            return;
        }

        UIChild mapRoot = m_uiRoot.GetUiChildForState("Map");
        MapUI mapUi = mapRoot.GetComponent<MapUI>();
        ShowTutorialMarker(mapUi.m_mapButtonRoot, new Vector3(65f, 84f), true);
    }

    private bool HasToShowFusionDialog()
    {
        // The check is an exact match on 7. ShowFusionTutorial moves the counter to 8, which turns
        // this check off.
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuestep", string.Empty) == 7;
    }

    public void ShowTutorialMarker(Transform root, Vector3 offset, bool isUi)
    {
    }


    //==========
    // Ftue for revealing the second campaign steps
    //==========
    public bool HasToRevealedSecondCampaignSteps()
    {
        int value = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuestep", string.Empty);
        // The range includes both 4 and 5, so the reveal can run after the gacha step whether or
        // not the team manager step has run.
        return value >= 4 && value <= 5;
    }

    public IEnumerator RevealeSecondCampaignSteps()
    {
        if (!HasToRevealedSecondCampaignSteps())
        {
            yield break;
        }

        yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().SpawnCampaignOnServer());

        yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().DoAnimateSpawnedCampaign());

        // Sets the counter to 6 instead of incrementing it, so both 4 and 5 end at 6. From 4 the
        // amount sent is 2, and from 5 it is 1.
        yield return StartCoroutine(SetFtueItemOnServer(6));
    }


    //==========
    // First time enter town for fusion
    //==========
    public IEnumerator ShowFusionTutorial()
    {
        // Fusion runs only at counter value 7. The reveal step leaves the counter at 6.
        if (!HasToShowFusionDialog())
        {
            yield break;
        }

        yield return StartCoroutine(m_uiRoot.ShowDialogAndWaitTillFinished("dialog_ftue_entered_town_fusion", true, false));

        yield return StartCoroutine(IncrementFtueItemOnServer("item_unlock_ftuestep"));

        CoreTownState townState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        ShowTutorialMarker(townState.m_fusionBuildingRoot, new Vector3(34f, 50f), false);

    }


    //==========
    // Ftue for enemy timers in combat
    //==========
    public bool HasToShowEnemyTimerDialog()
    {
        // The check uses <= 0, so a player without the combat item, whose value is read as 0, sees
        // this dialog. Passing it moves the combat counter to 1.
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuecombatstep", string.Empty) <= 0;
    }

    public IEnumerator ShowEnemyTimerDialog()
    {
        if (!HasToShowEnemyTimerDialog())
        {
            yield break;
        }

        yield return StartCoroutine(m_uiRoot.ShowDialogAndWaitTillFinished("dialog_ftue_combat_enemy_timer", true, false));

        yield return StartCoroutine(IncrementFtueItemOnServer("item_unlock_ftuecombatstep"));
    }


    //==========
    // Ftue tutorial for boss encounters
    //==========
    public bool HasToShowEnemyBossDialog()
    {
        // The check is an exact match on 2 of the combat counter, and passing it moves the counter
        // to 3.
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_ftuecombatstep", string.Empty) == 2;
    }

    public IEnumerator ShowEnemyBossDialog()
    {
        if (!HasToShowEnemyBossDialog())
        {
            yield break;
        }

        yield return StartCoroutine(m_uiRoot.ShowDialogAndWaitTillFinished("dialog_ftue_combat_enemy_boss", true, false));

        yield return StartCoroutine(IncrementFtueItemOnServer("item_unlock_ftuecombatstep"));
    }
}
