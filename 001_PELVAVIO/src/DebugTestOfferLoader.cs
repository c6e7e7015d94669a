/*
 * Debug combo box that lists the offers of one test shop and buys the picked offer through the
 * server. GetComboBoxItemActions asks ShopService for the offers of shop_test_soft_currency and
 * maps each offer's NameId to an action. Choosing an item starts the AddOffer coroutine. AddOffer
 * holds the global IsRequestRunningOnServer flag while it waits for the buy callback and checks
 * server and offer errors. It then applies the result to the player and refreshes the currency
 * displays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

public class DebugTestOfferLoader : ComboBoxAction
{
    [SerializeField] private TMPro.TextMeshProUGUI m_label;
    public void Awake()
    {
        m_label.text = "Buy test offer";
    }

    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        List<PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData> offerData = new List<PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData>();
        // The empty list created above is replaced here; a null return leaves the action map
        // empty.
        offerData = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_test_soft_currency",true);
        Dictionary<string, ComboBoxItemAction> offers = new Dictionary<string, ComboBoxItemAction>();
        if (offerData == null)
            return offers;

        for (int i = 0; i < offerData.Count; i++)
        {
            OfferBalancingData offer = offerData[i];
            // offer is declared inside the loop body, so each lambda captures its own offer rather
            // than the last one.
            ComboBoxItemAction action = new ComboBoxItemAction(() => { RollLootTableAction(offer.NameId); });
            // Dictionary.Add throws ArgumentException if two offers share a NameId.
            offers.Add(offer.NameId, action);
        }
        return offers;
    }
    public void RollLootTableAction(string offerName)
    {
        StartCoroutine(AddOffer(offerName));
    }

    private IEnumerator AddOffer(string offerName)
    {
        // A click is dropped while any server request is in flight; nothing is queued for later.
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;
        BuyShopOfferSharedDataObject buyShopOfferSharedDataObject = null;
        DIContainerWeb.LogicLayer.BuyOfferFromShop(offerName, (BuyShopOfferSharedDataObject o) =>
        {
            buyShopOfferSharedDataObject = o;
        });
        while (buyShopOfferSharedDataObject == null)
        {
            yield return null;
        }

        // Server-level errors are checked first; the offer-specific Error is only inspected when
        // that check succeeds.
        bool success = DIContainerWeb.GetAndHandleServerErrors(buyShopOfferSharedDataObject.ServerError);

        if (success)
        {
            switch (buyShopOfferSharedDataObject.Error)
            {
                case BuyShopOfferError.None:
                    {
                        //OK
                        break;
                    }
                case BuyShopOfferError.BalancingMissing:
                    {
                        DIContainer.Logger.Log(GetType(), "Buy failed balancing missing");
                        success = false;
                        break;
                    }
                case BuyShopOfferError.OfferNotShowable:
                    {
                        DIContainer.Logger.Log(GetType(), "Buy failed not show-able");
                        success = false;
                        break;
                    }
                case BuyShopOfferError.OfferNotBuyable:
                    {
                        DIContainer.Logger.Log(GetType(), "Buy failed not buy-able");
                        success = false;
                        break;
                    }
                // Any Error value not listed above throws here, before any change is applied to
                // the player.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        // Each handled failure clears the flag before leaving, so later requests are not blocked.
        if (!success)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        buyShopOfferSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        // Both the hard and the soft currency display are refreshed, whichever one the offer
        // changed.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

        DIContainerWeb.IsRequestRunningOnServer = false;
    }
}
