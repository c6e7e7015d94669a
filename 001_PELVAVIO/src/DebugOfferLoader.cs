/*
 * Builds a debug combo box of story-progress offers and, when one is picked, buys it through the
 * server logic layer as a coroutine. The shared DIContainerWeb.IsRequestRunningOnServer flag gates
 * the purchase. It is set before the request, and cleared when the purchase is rejected and again
 * after the result is applied. A successful purchase updates the player and refreshes the two
 * currency displays. It then restarts the content loader and, on the map, refreshes lock states
 * and scout targets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.Generic;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;

public class DebugOfferLoader : ComboBoxAction
{
    /// <summary>
    /// Label whose text Awake replaces with a fixed caption.
    /// </summary>
    [SerializeField]
    private TMPro.TextMeshProUGUI m_label;

    public void Awake()
    {
        m_label.text = "Force progress state";
    }

    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        List<OfferBalancingData> offers = new List<OfferBalancingData>();

        // Copies every balancing entry into a list first; only entries whose Category is exactly
        // "story_progress" become combo box items below.
        foreach (var balancingData in DIContainerBalancing.OfferBalancingDataProvider.GetBalancingDataList())
        {
            offers.Add(balancingData);
        }
        
        Dictionary<string, ComboBoxItemAction> returnValue = new Dictionary<string, ComboBoxItemAction>();

        foreach (var offer in offers)
        {
            var loc = offer;
            if (loc.Category == "story_progress")
            {
                // Each item captures its own offer, so picking an entry starts a purchase of that
                // offer's NameId.
                var itemAction = new ComboBoxItemAction(() => RollLootTableAction(loc.NameId));
                // Keys are offer NameIds; Dictionary.Add throws ArgumentException if two
                // story_progress offers share one, so NameIds in that category must be unique.
                returnValue.Add(loc.NameId, itemAction);
            }
        }

        return returnValue;
    }

    public void RollLootTableAction(string offerName)
    {
        StartCoroutine(AddOffer(offerName));
    }

    private IEnumerator AddOffer(string offerName)
    {
        // Another request is in flight, or the flag was toggled on, so the coroutine returns
        // without buying; picks made meanwhile are dropped rather than queued.
        if (DIContainerWeb.IsRequestRunningOnServer)
            yield break;

        DIContainerWeb.IsRequestRunningOnServer = true;

        BuyShopOfferSharedDataObject buyShopOfferSharedDataObject = null;
        DIContainerWeb.LogicLayer.BuyOfferFromShop(offerName, o =>
        {
            buyShopOfferSharedDataObject = o;
        });

        // The callback only stores the response; this loop yields one frame at a time until it is
        // non-null.
        while (buyShopOfferSharedDataObject == null)
            yield return null;

        // Server errors are handled first, and only if that succeeds are offer-specific errors
        // checked; each of those logs and turns the result into a failure.
        var succes = DIContainerWeb.GetAndHandleServerErrors(buyShopOfferSharedDataObject.ServerError);
        if (succes)
        {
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

        // A failure releases the flag before leaving, otherwise every later purchase or quest
        // spawn would exit at the gate.
        if (!succes)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // Applies the purchase result to the player's state, then refreshes both currency displays
        // so the new balances show.
        buyShopOfferSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider);

        var ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        ui.RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        ui.RefreshUIElement("CurrenciesDisplay.item_currency_soft");

        // The flag is released before the content loader restart, so requests issued from there
        // are not turned away by this one.
        DIContainerWeb.IsRequestRunningOnServer = false;

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().Restart(HatchLoginMethod.FirstConnect);

        // Lock states and scout targets are refreshed only while the game state is Map and a
        // CoreMapState is registered.
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().GetComponent<GameStateNavigation>().CurrentGameState == GameState.Map)
        {
            if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>() != null)
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().RefreshAllLockStates(false);
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().RespawnScoutTargets(true);
            }
        }
    }
}
