/*
 * Wraps a Payment store session, handling initialization with a chosen provider, catalog and
 * wallet fetches, store purchases, reward verification, and the server-side redemption of
 * vouchers. The main purchase path runs PurchaseProduct, then PurchaseProductAndHandleResult on a
 * caller-supplied MonoBehaviour, which runs PurchaseProductCoroutine to completion and then
 * HandlePurchaseResult. A single ExternalPaymentState object carries a purchase's progress: store
 * callbacks write its type and error fields, and the coroutine polls them with WaitUntil to
 * resume. DIContainerWeb.IsRequestRunningOnServer serves as a lock shared across the purchase
 * steps, while m_requestRunning reports whether a PurchaseProduct flow is still open. The voucher
 * paths (purchase, wallet consumption, restore) all send voucher IDs with catalog reference prices
 * to BuyExternalOfferFromShop and apply the returned changes to the player. Initalize must have
 * created m_payment before any other member is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using Rcs;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;


public class SkynestPaymentService
{
    /// <summary>
    /// Store session created by Initalize and released by Destroy or Dispose; every other member
    /// calls into it.
    /// </summary>
    public Payment m_payment;
    /// <summary>
    /// Provider name handed to the Payment constructor and sent with each BuyExternalOfferFromShop
    /// call from the voucher paths; Initalize overwrites the initial value.
    /// </summary>
    public string m_paymentProvider = "Simulator";
    /// <summary>
    /// Set by PurchaseProduct and cleared by HandlePurchaseResult, so it covers the whole coroutine
    /// chain, including its early-exit cases.
    /// </summary>
    private bool m_requestRunning;

    public SkynestPaymentService()
    {

    }
    /// <summary>
    /// Bundle identifier passed to the Payment constructor in Initalize.
    /// </summary>
    private static string bundleID = "com.cytavik.tnt";

    /// <summary>
    /// Returns false only when Payment.Initialize reports an error. Otherwise it starts a wallet
    /// refresh and returns true. The Initialize success callback reads the catalog into a local
    /// that nothing uses, and the error and info callbacks are empty.
    /// </summary>
    public bool Initalize(string paymentProvider)
    {
        // Disposes the earlier session first, so calling this again does not leave two sessions
        // open.
        if (m_payment != null)
        {
            m_payment.Dispose();
        }

        var providers = Payment.GetProviders();
        m_paymentProvider = paymentProvider;
        // A new session is created only when the requested provider is in the list from
        // Payment.GetProviders.
        if (providers.Contains(m_paymentProvider))
        {
                m_payment = new Payment(DIContainerHatch.ServiceSession, Payment.CatalogBackend.ApcatalogBackend, bundleID, m_paymentProvider, true);
        }

        // Initialization is skipped for a session that already reports it is initialized.
        if (!m_payment.IsInitialized())
        {
            Payment.ErrorCode initializeStatus = m_payment.Initialize(
                delegate (string provider)
                {
                    List<Payment.Product> products = m_payment.GetCatalog();
                },
                delegate (Payment.ErrorCode status, string error)
                {
                },
                delegate (Payment.Info info)
                {
                });

            if (initializeStatus != Payment.ErrorCode.NoError)
            {
                Debug.LogError("ERROR!!: error status is " + initializeStatus);

                return false;
            }

        }
        // Passing false with no callback only refreshes the store wallet, and nothing consumes
        // vouchers here.
        FetchWallet(false);
        return true;
    }

    public bool IsRequestRunning()
    {
        return m_requestRunning;
    }

    /// <summary>
    /// Marks the state as progressing and fetches the catalog. On success it sets
    /// ClientFetchCatalogFinished and passes the state and mainCallback on to callback. The
    /// callback's signature matches PurchaseAfterCatalogFetch, so that method can be chained here.
    /// On failure mainCallback gets the state directly, with its type still progressing and no
    /// error field set.
    /// </summary>
    public void FetchCatalogue(ExternalPaymentState paymentState, Action<ExternalPaymentState, Action<ExternalPaymentState>> callback,Action<ExternalPaymentState> mainCallback)
    {
        paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStorePurchaseProgressing;
        Payment.ErrorCode fetchStatus = m_payment.FetchCatalog(
        delegate (string provider)
        {
            paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientFetchCatalogFinished;

            if (callback != null)
                callback(paymentState, mainCallback);



        },
        delegate (Payment.ErrorCode status, string error)
        {
            Debug.LogError("error fetching Catalogue " + error);
            mainCallback(paymentState);
        }
    );

        // A failed start of the fetch is only logged here; the caller is not told through the
        // return value.
        if (fetchStatus != Payment.ErrorCode.NoError)
        {
            Debug.LogError("error fetching : " + fetchStatus);
        }

    }
    /// <summary>
    /// Reports its outcome only through paymentState: the error field holds the result, and None at
    /// the end means the server granted the offer. Each exit after the lock is taken clears
    /// DIContainerWeb.IsRequestRunningOnServer again. The lock is taken once here and released only
    /// at these exits.
    /// </summary>
    public IEnumerator PurchaseProductCoroutine(string shopId, OfferBalancingData offer, ExternalPaymentState paymentState)
    {
        Debug.LogError("PurchaseProductCoroutine " + Time.time);
        // If another request already holds the lock, it exits with RequestAlreadyRunning and
        // leaves the flag untouched, because the flag belongs to that other request.
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            paymentState.ExternalPaymentStateError = ExternalPaymentStateError.RequestAlreadyRunning;
            Debug.LogError("Request running skip");
            yield break;
        }

        //LockRequestOnServer
        DIContainerWeb.IsRequestRunningOnServer = true;

        //check Ownership
        Debug.LogError("Check Offers " + Time.time);
        // The offer must still be among the offers the shop currently returns for shopId;
        // otherwise it is treated as not buyable.
        List<OfferBalancingData> shopData = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, shopId, true);
        if (!shopData.Contains(offer))
        {
            paymentState.ExternalPaymentStateError = ExternalPaymentStateError.OfferNotBuyable;
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }
        Debug.LogError("Check Requirements " + Time.time);
        List<Requirement> failedRequirement = null;
        // Any failed requirement in the out list makes the offer unbuyable, even if it passed the
        // shop list check.
        DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, offer.BuyRequirements, out failedRequirement);
        if (failedRequirement.Count > 0)
        {
            paymentState.ExternalPaymentStateError = ExternalPaymentStateError.OfferNotBuyable;
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        Debug.LogError("ExternalPaymentStateType.ClientStorePurchaseProgressing " + Time.time);
        paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStorePurchaseProgressing;

        Debug.LogError("FetchCatalogue " + Time.time);
        // The fetch callbacks only write to paymentState; the WaitUntil below picks up their
        // result.
        Payment.ErrorCode errorCode = m_payment.FetchCatalog(
            delegate (string provider)
            {
                Debug.LogError("FetchCatalogue success" + Time.time);
                paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientFetchCatalogFinished;
            },
            delegate (Payment.ErrorCode status, string error)
            {
                Debug.LogError("error fetching Catalogue " + error);
                // The failure callback also sets ClientFetchCatalogFinished so the wait ends. The
                // error field is what tells failure apart from success.
                paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientFetchCatalogFinished;
                paymentState.ExternalPaymentStateError = ExternalPaymentStateError.ClientFetchCatalogFailed;
            }
        );

        Debug.LogError("yield wait for CatalogueFetchfinished " + Time.time);
        // WaitUntil checks the predicate once per frame until one of the two fetch callbacks has
        // run.
        yield return new WaitUntil(() => paymentState.ExternalPaymentStateType == ExternalPaymentStateType.ClientFetchCatalogFinished);

        if (paymentState.ExternalPaymentStateError != ExternalPaymentStateError.None)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }
        
        Debug.LogError("CleintStoreProductMapping " + Time.time);
        // Maps the store product by exact Equals on ProductId, and the first match wins. With no
        // match, the purchase stops with ClientProductMappingFailed before anything is charged.
        List<Payment.Product> products = m_payment.GetCatalog();
        paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStoreProductMapping;
        Payment.Product purchaseProduct = null;
        foreach (Payment.Product p in products)
        {
            if (!p.GetId().Equals(paymentState.ProductId))
                continue;

            purchaseProduct = p;
            break;
        }
        if (purchaseProduct == null)
        {
            paymentState.ExternalPaymentStateError = ExternalPaymentStateError.ClientProductMappingFailed;
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        Debug.LogError("ClientStorePurchaseProgressing " + Time.time);
        paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStorePurchaseProgressing;

        // The success callback records the voucher ID and status for the server step. The failure
        // callback records the status and the initial error code, and sets ClientPurchaseFailed.
        Payment.ErrorCode errorCode2 = m_payment.PurchaseProduct(
            purchaseProduct,
            delegate (Payment.Info info)
            {
                Debug.LogError("ClientStorePurchaseFinished " + Time.time);
                paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStorePurchaseFinished;
                paymentState.VoucherId = info.GetVoucherId();
                paymentState.ExternalPurchaseStatus = info.GetStatus();
                // Refreshes the store wallet after a successful store purchase, with no
                // consumption callback.
                FetchWallet(false);
            },
            delegate (Payment.ErrorCode status, Payment.Info info)
            {
                ShopUI shopUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>();
                // Hides the shop's buy feedback as soon as the store reports failure;
                // HandleClientPurchaseFailed later calls RemoveBuyIndicator as well.
                shopUI.DisableBuyFeedback();
                paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStorePurchaseFinished;
                Debug.LogError("Purchase failed " + info.GetProductId() + "with error: " + info.GetStatus());
                paymentState.ExternalPurchaseStatus = info.GetStatus();
                paymentState.ExternalPaymentStateError = ExternalPaymentStateError.ClientPurchaseFailed;
                paymentState.ExternalPurchaseInitialError = status;
            },
            delegate (Payment.Info info)
            {
            });
        // If the purchase call itself fails to start, the state is marked finished right away so
        // the wait below ends without a callback. The call's error code is kept for
        // HandleClientPurchaseInitiationFailed.
        if (errorCode2 != Payment.ErrorCode.NoError)
        {
            paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStorePurchaseFinished;
            paymentState.ExternalPaymentStateError = ExternalPaymentStateError.ClientPurchaseInitiationFailed;
            paymentState.ExternalPurchaseInitialError = errorCode2;
            Debug.LogError("Initiate Purchase failed " + purchaseProduct.GetName() + "with error: " + errorCode2);
        }

        Debug.LogError("Wait for ClientStorePurchaseFinished " + Time.time);
        // Both store outcomes set ClientStorePurchaseFinished, so the error field checked below
        // decides whether the server step runs.
        yield return new WaitUntil(() => paymentState.ExternalPaymentStateType == ExternalPaymentStateType.ClientStorePurchaseFinished);

        if (paymentState.ExternalPaymentStateError != ExternalPaymentStateError.None)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // Filled by the server callback through the closure; the wait below polls it each frame
        // until it is no longer null.
        BuyShopOfferSharedDataObject result = null;
        Debug.LogError("ClientStorePurchaseProgressing " + Time.time);
        paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStorePurchaseProgressing;

        // Sends one voucher ID with one price, the reference price of the same catalog product, so
        // the two lists line up at index 0.
        DIContainerWeb.LogicLayer.BuyExternalOfferFromShop(new List<string>(new[] {paymentState.VoucherId}),
            new List<float>(new[] {GetProduct(paymentState.ProductId).GetReferencePrice()}),
            DIContainerHatch.PaymentService.m_paymentProvider, delegate(BuyShopOfferSharedDataObject sharedDataObject)
            {
                result = sharedDataObject;
            });

        // Keeps the lock set while the server answer is pending.
        DIContainerWeb.IsRequestRunningOnServer = true;
        Debug.LogError("Wait for result " + Time.time);
        yield return new WaitUntil(()=> result != null);
        Debug.LogError("ServerPurchaseFinished " + Time.time);
        paymentState.ExternalPaymentStateType = ExternalPaymentStateType.ServerPurchaseFinished;

        // A false return from GetAndHandleServerErrors means a server or network error, which
        // becomes ServerPurchaseFailed.
        if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while buying offer from shop: " + result.ServerError);
            DIContainerWeb.IsRequestRunningOnServer = false;
            paymentState.ExternalPaymentStateError = ExternalPaymentStateError.ServerPurchaseFailed;
            yield break;
        }

        // The None case inside the switch is only reached through the enclosing check, which
        // excludes it. An enum value missing from the cases throws ArgumentOutOfRangeException.
        if (result.Error != BuyShopOfferError.None)
        {
            switch (result.Error)
            {
                case BuyShopOfferError.None:
                    break;
                case BuyShopOfferError.BalancingMissing:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, balancing missing");
                    break;
                case BuyShopOfferError.OfferNotShowable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not showable");
                    break;
                case BuyShopOfferError.OfferNotBuyable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not buyable");
                    break;
                case BuyShopOfferError.InvalidSlot:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, invalid slot");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            DIContainerWeb.IsRequestRunningOnServer = false;
            paymentState.ExternalPaymentStateError = ExternalPaymentStateError.ServerPurchaseFailed;
            yield break;
        }

        Debug.LogError("Apply changes on player " + Time.time);
        // Applies the granted changes to the player first. Then it refreshes one UI element per
        // changed currency, named "CurrenciesDisplay." plus the currency key.
        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider,DIContainerBalancing.TaskBalancingDataProvider);
        foreach (var currency in result.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay." + currency.Key);
        }

        DIContainerWeb.IsRequestRunningOnServer = false;
        // Explicitly leaves the error at None, so HandlePurchaseResult takes the success branch.
        paymentState.ExternalPaymentStateError = ExternalPaymentStateError.None;
        Debug.LogError("all done " + Time.time);
    }

    /// <summary>
    /// Forwards to the session. If the start status is an error, the method just returns, and
    /// results reach the caller only through the passed callbacks.
    /// </summary>
    public void VerifyReward(string rewardID, Payment.VerifySuccessCallback success, Payment.ErrorCallback failed)
    {
        Payment.ErrorCode status = m_payment.VerifyReward(rewardID,success, failed);
        if (status != Payment.ErrorCode.NoError)
        {
            return;
        }
    }

    /// <summary>
    /// Marks a purchase as running and builds a new state with NotStarted and the product ID from
    /// thirdParty.PaymentProductId. It runs the flow as a coroutine on syncMonoBehaviour, so the
    /// flow lives only as long as that object runs coroutines.
    /// </summary>
    public void PurchaseProduct(string shopId, OfferBalancingData offer, Action<OfferBalancingData> finishedCallback, ThirdPartyBalancingData thirdParty,MonoBehaviour syncMonoBehaviour)
    {
        Debug.LogError("PurchaseProdict " + Time.time);
        m_requestRunning = true;
        syncMonoBehaviour.StartCoroutine(PurchaseProductAndHandleResult(shopId, offer,
            new ExternalPaymentState
            {
                ExternalPaymentStateType = ExternalPaymentStateType.NotStarted,
                ProductId = thirdParty.PaymentProductId
            }, finishedCallback, syncMonoBehaviour));

    }

    /// <summary>
    /// Yielding each StartCoroutine waits for it to finish. HandlePurchaseResult therefore only
    /// sees the final state written by PurchaseProductCoroutine.
    /// </summary>
    public IEnumerator PurchaseProductAndHandleResult(string shopId, OfferBalancingData offer,
        ExternalPaymentState paymentState, Action<OfferBalancingData> finishedCallback,
        MonoBehaviour syncMonoBehaviour)
    {
        Debug.LogError("PurchaseProductAndHandleResult " + Time.time);
        yield return syncMonoBehaviour.StartCoroutine(PurchaseProductCoroutine(shopId, offer,  paymentState));
        yield return syncMonoBehaviour.StartCoroutine(HandlePurchaseResult(paymentState,offer, finishedCallback));
    }

    private IEnumerator HandlePurchaseResult(ExternalPaymentState paymentState, OfferBalancingData offer,Action<OfferBalancingData> finishedCallback)
    {
        Debug.LogError("HandlePurchaseResult " + Time.time);
        // Cleared before the outcome is handled, so every result, including an exception thrown
        // below, leaves IsRequestRunning false.
        m_requestRunning = false;
        // RequestAlreadyRunning is silent, because another purchase owns the UI feedback. An error
        // value without a case throws.
        switch (paymentState.ExternalPaymentStateError)
        {
            case ExternalPaymentStateError.None:
                HandleSuccesfullPurchase(paymentState, offer, finishedCallback);
                break;
            case ExternalPaymentStateError.OfferNotBuyable:
                HandleOfferNotBuyable();
                break;
            case ExternalPaymentStateError.ClientFetchCatalogFailed:
                HandleFetchCatalogFailed();
                break;
            case ExternalPaymentStateError.ClientProductMappingFailed:
                HandleCatalogMappingFailed();
                break;
            case ExternalPaymentStateError.ClientPurchaseInitiationFailed:
                HandleClientPurchaseInitiationFailed(paymentState);
                break;
            case ExternalPaymentStateError.ClientPurchaseFailed:
                HandleClientPurchaseFailed(paymentState);
                break;
            case ExternalPaymentStateError.ServerPurchaseFailed:
                HandleServerPurchaseFailed();
                break;
            case ExternalPaymentStateError.RequestAlreadyRunning:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        Debug.LogError("Done " + Time.time);
        yield break;
    }

    private void HandleFetchCatalogFailed()
    {
        UIRoot.ShowToast("Generic", new Dictionary<string,string>(){{"Header",DIContainer.GetLocaService().Tr("shop_toast_notfetchedcatalog_header", "Synchronize Catalog failed!")},{"Content",DIContainer.GetLocaService().Tr("shop_toast_notfetchedcatalog_desc","Unable to synchronize the catalog, maybe your internet connectivity is not ideal.")}});
    }

    /// <summary>
    /// Only PurchaseSucceeded invokes finishedCallback. PurchaseWaiting is logged without a
    /// callback, and any other status does nothing.
    /// </summary>
    private void HandleSuccesfullPurchase(ExternalPaymentState paymentState, OfferBalancingData offer, Action<OfferBalancingData> finishedCallback)
    {
        switch (paymentState.ExternalPurchaseStatus)
        {
            case Payment.Info.PurchaseStatus.PurchaseSucceeded:
                DebugLog.Log(GetType(),"Payment finished succesfully");
                finishedCallback(offer);
                break;
            case Payment.Info.PurchaseStatus.PurchaseWaiting:
                DebugLog.Log(GetType(),"Payment finished succesfully, but is in state waiting!");
                break;
        }
    }

    private static void HandleOfferNotBuyable()
    {
        UIRoot.ShowToast("Generic", new Dictionary<string,string>(){{"Header",DIContainer.GetLocaService().Tr("shop_toast_offerexpired_header", "Offer expired!")},{"Content",DIContainer.GetLocaService().Tr("shop_toast_offerexpired_desc","The offer you tried to buy has already expired.")}});
        RemoveBuyIndicator();
    }

    /// <summary>
    /// Does nothing when no ShopUI is registered.
    /// </summary>
    private static void RemoveBuyIndicator()
    {
        ShopUI shopUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>();
        if (shopUI != null)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>().DisableBuyFeedback();
        }
    }

    private static void HandleCatalogMappingFailed()
    {
        UIRoot.ShowToast("Generic", new Dictionary<string,string>(){{"Header",DIContainer.GetLocaService().Tr("shop_toast_offernotincatalog_header", "Offer not registered!")},{"Content",DIContainer.GetLocaService().Tr("shop_toast_offernotincatalog_desc","The offer you tried to buy is not setuped correctly.")}});
        RemoveBuyIndicator();
    }

    /// <summary>
    /// NoError shows nothing, and each listed failure code shows the same purchase-restricted
    /// toast. Both paths end with the error log, and an unlisted code throws before reaching it.
    /// </summary>
    private void HandleClientPurchaseInitiationFailed(ExternalPaymentState paymentState)
    {
        switch (paymentState.ExternalPurchaseInitialError)
        {
            case Payment.ErrorCode.NoError:
                break;
            case Payment.ErrorCode.ErrorNotInitialized:
            case Payment.ErrorCode.ErrorMethodNotAvailable:
            case Payment.ErrorCode.ErrorInvalidCallback:
            case Payment.ErrorCode.ErrorOperationRunning:
            case Payment.ErrorCode.ErrorOperationCanceled:
            case Payment.ErrorCode.ErrorOperationFailed:
                UIRoot.ShowToast("Generic", new Dictionary<string,string>(){{"Header",DIContainer.GetLocaService().Tr("shop_toast_clientpurchasenotallowed_header", "Purchase restricted!")},{"Content",DIContainer.GetLocaService().Tr("shop_toast_clientpurchasenotallowed_desc","You are not allowed to purchase offers. Check your App restrictions to activate purchases.")}});
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        DebugLog.Error("ClientPurchaseInitiationFailed", "With error: " + paymentState.ExternalPurchaseInitialError);
    }

    /// <summary>
    /// PurchaseCanceled shows no toast, and statuses without a case are ignored. The buy indicator
    /// is removed in every case.
    /// </summary>
    private void HandleClientPurchaseFailed(ExternalPaymentState paymentState)
    {
        switch (paymentState.ExternalPurchaseStatus)
        {
            case Payment.Info.PurchaseStatus.PurchaseFailed:
                UIRoot.ShowToast("Generic", new Dictionary<string,string>(){{"Header",DIContainer.GetLocaService().Tr("shop_toast_clientpurchasefailed_header", "Offer buy failed!")},{"Content",DIContainer.GetLocaService().Tr("shop_toast_clientpurchasefailed_desc","The offer was not purchased succefully from the external store.")}});
                break;
            case Payment.Info.PurchaseStatus.PurchaseCanceled:
                break;
            case Payment.Info.PurchaseStatus.PurchasePending:
                UIRoot.ShowToast("Generic", new Dictionary<string,string>(){{"Header",DIContainer.GetLocaService().Tr("shop_toast_clientpurchasepending_header", "Offer buy pending!")},{"Content",DIContainer.GetLocaService().Tr("shop_toast_clientpurchasepending_desc","The offer was not purchased succefully from the external store. Please try to restore your purchases!")}});
                break;
        }
        RemoveBuyIndicator();
    }

    private static void HandleServerPurchaseFailed()
    {
        UIRoot.ShowToast("Generic", new Dictionary<string,string>(){{"Header",DIContainer.GetLocaService().Tr("shop_toast_serverpurchasefailed_header", "Offer buy failed!")},{"Content",DIContainer.GetLocaService().Tr("shop_toast_serverpurchasefailed_desc","The offer was not purchased succefully from the external store. Please try to restore your purchases!")}});

        RemoveBuyIndicator();
    }

    /// <summary>
    /// Linear search of the session's current catalog by exact ID; returns null when no product
    /// matches.
    /// </summary>
    public Payment.Product GetProduct(string productID)
    {
        List<Payment.Product> products =  m_payment.GetCatalog();

        foreach (Payment.Product product in products)
        {
            if (product.GetId().Equals(productID))
            {
                return product;
            }
        }
        return null;
    }

    /// <summary>
    /// Purchases the first catalog product whose ID matches ProductId. With no match the state
    /// stays ClientStoreProductMapping and callback is never invoked. The failure callback records
    /// only the status and sets neither the type nor the error field.
    /// </summary>
    public void PurchaseAfterCatalogFetch(ExternalPaymentState externalPaymentState, Action<ExternalPaymentState> callback)
    {
        
        List<Payment.Product> products = m_payment.GetCatalog();
        externalPaymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStoreProductMapping;
        foreach (Payment.Product p in products)
        {
            if (!p.GetId().Equals(externalPaymentState.ProductId ))
                continue;

            externalPaymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStorePurchaseProgressing;
            Payment.ErrorCode errorCode = m_payment.PurchaseProduct(
                    p,
                    delegate (Payment.Info info)
                    {
                        externalPaymentState.ExternalPaymentStateType = ExternalPaymentStateType.ClientStorePurchaseFinished;
                        externalPaymentState.VoucherId = info.GetVoucherId();
                        externalPaymentState.ExternalPurchaseStatus = info.GetStatus();
                        FetchWallet(false);
                        // The success path refreshes the wallet before handing the state back.
                        if (callback !=null)
                            callback(externalPaymentState);
                    },
                    delegate (Payment.ErrorCode status, Payment.Info info)
                    {
                        Debug.LogError("Purchase failed " + info.GetProductId() + "with error: " + info.GetStatus());
                        externalPaymentState.ExternalPurchaseStatus = info.GetStatus();
                        if (callback != null)
                            callback(externalPaymentState);
                    },
                    delegate (Payment.Info info)
                    {
                    });
            // Stops after starting one purchase, so duplicate IDs in the catalog never cause a
            // second purchase.
            break;
        }
    }

    /// <summary>
    /// Logs the product ID of each voucher in the wallet.
    /// </summary>
    private void DebugVouchers()
    {
        List<Payment.Voucher> vouchers = m_payment.GetVouchers();
        foreach (Payment.Voucher v in vouchers)
        {
            Debug.LogError("Unconsumed voucher : " + v.GetProductId());
        }
    }

    /// <summary>
    /// The flag is not sent to the store; it is only passed back to callback. That is how
    /// ConsumeVouchersInWalletAfterWalletFetch learns whether to include non-consumables. A fetch
    /// error is only logged, and callback is not called from the error delegate.
    /// </summary>
    public void FetchWallet(bool useNonConsumables, Action<bool> callback = null)
    {
        Payment.ErrorCode fetchStatus = m_payment.FetchWallet(
                   delegate (string provider)
                   {
                       if (callback != null)
                           callback(useNonConsumables);
                   },
                   delegate (Payment.ErrorCode status, string error)
                   {
                       Debug.LogError("Error fetching wallet");
                   }
               );
        if (fetchStatus != Payment.ErrorCode.NoError)
        {
            return;
        }
    }

    /// <summary>
    /// Only non-null consumable vouchers are sent for consumption. The success callback is empty
    /// and errors are only logged.
    /// </summary>
    public void ConsumeVoucher(Payment.Voucher voucher)
    {
        if (voucher != null && voucher.IsConsumable())
        {

            Payment.ErrorCode consumeStatus = m_payment.ConsumeVoucher(voucher,
                    delegate (string voucherId)
                    {
                    },
                    delegate (Payment.ErrorCode status, string error)
                    {
                        Debug.LogError("Error consuming Voucher " + error);
                    }
                );
            if (consumeStatus != Payment.ErrorCode.NoError)
            {
                return;
            }
        }
    }
    /// <summary>
    /// Fetches with false, so the follow-up call selects consumable vouchers only.
    /// </summary>
    public void ConsumeVouchersInWallet()
    {
        FetchWallet(false, ConsumeVouchersInWalletAfterWalletFetch);
        
    }

    /// <summary>
    /// Collects voucher IDs from the wallet and redeems them on the server. Example: for a wallet
    /// of A (consumable) and B (non-consumable), false selects [A] and true selects [A, B]. Null
    /// entries are skipped by both branches.
    /// </summary>
    private void ConsumeVouchersInWalletAfterWalletFetch(bool useNonConsumables = false)
    {
        List<Payment.Voucher> walletVouchers = m_payment.GetVouchers();

        List<string> voucherIDs = new List<string>();
        foreach (Payment.Voucher v in walletVouchers)
        {
            if (v != null && v.IsConsumable())
            {
                voucherIDs.Add(v.GetId());
            }
            else if (v != null && useNonConsumables &&  !v.IsConsumable())
            {
                voucherIDs.Add(v.GetId());
            }


        }
        // The server call is made only when at least one voucher was selected.
        if (voucherIDs.Count > 0)
        {

            // Re-filters the wallet in its own order, so the price list below pairs index for
            // index with voucherIDs, which was built in that same order.
            var wallet = from v in walletVouchers
                where voucherIDs.Contains(v.GetId())
                select v;
            // The query is deferred, so GetProduct and GetReferencePrice run when ToList executes
            // at the call.
            var vouchers = from walletVoucher in wallet select GetProduct(walletVoucher.GetProductId()).GetReferencePrice();


            DIContainerWeb.LogicLayer.BuyExternalOfferFromShop(voucherIDs, vouchers.ToList(),
                m_paymentProvider, ConsumevoucherCallback);
        }
    }

    /// <summary>
    /// Handles the server answer for redeemed vouchers the same way the end of
    /// PurchaseProductCoroutine does, but without the lock or a payment state. Errors are only
    /// logged, and changes are applied only when both checks pass.
    /// </summary>
    public void ConsumevoucherCallback(BuyShopOfferSharedDataObject result)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while buying offer from shop: " + result.ServerError);
            return;
        }

        if (result.Error != BuyShopOfferError.None)
        {
            switch (result.Error)
            {
                case BuyShopOfferError.None:
                    break;
                case BuyShopOfferError.BalancingMissing:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, balancing missing");
                    break;
                case BuyShopOfferError.OfferNotShowable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not showable");
                    break;
                case BuyShopOfferError.OfferNotBuyable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not buyable");
                    break;
                case BuyShopOfferError.InvalidSlot:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, invalid slot");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return;
        }

        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider,DIContainerBalancing.TaskBalancingDataProvider);
        foreach (var currency in result.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay." + currency.Key);
        }

    }

    /// <summary>
    /// True when the session's capability mask has the restore flag set.
    /// </summary>
    public bool IsRestoreSupported()
    {
        return (m_payment.GetCapabilities() & Payment.PaymentCapabilities.CapabilityFlagRestore) ==Payment. PaymentCapabilities.CapabilityFlagRestore;
    }

    /// <summary>
    /// True when the capability mask has the interactive-restore flag set.
    /// </summary>
    public bool IsRestoreInteractive()
    {
        return (m_payment.GetCapabilities() & Payment.PaymentCapabilities.CapabilityFlagRestoreInteractive) == Payment.PaymentCapabilities.CapabilityFlagRestoreInteractive;
    }

    /// <summary>
    /// On success it refreshes the wallet with true and then redeems non-consumable vouchers
    /// through ConsumeNonConsumableAfterWalletFetch. On failure the store error code is mapped to a
    /// network error and passed to GetAndHandleServerErrors. ErrorOperationFailed shows a toast
    /// instead, and an unlisted code throws.
    /// </summary>
    public void RestorePurchases()
    {
        Payment.ErrorCode restoreStatus = m_payment.RestorePurchases(
            delegate (string info)
            {
                FetchWallet(true, ConsumeNonConsumableAfterWalletFetch);
            },
            delegate (Payment.ErrorCode status, string error)
            {
                Debug.LogError("Restore Purchase failed with status = " + status + " and error = " + error);
                switch (status)
                {
                    case Payment.ErrorCode.NoError:
                        DIContainerWeb.GetAndHandleServerErrors(SharedDataBaseObject.NetworkError.Success);
                        break;
                    case Payment.ErrorCode.ErrorNotInitialized:
                    case Payment.ErrorCode.ErrorMethodNotAvailable:
                    case Payment.ErrorCode.ErrorInvalidCallback:
                        DIContainerWeb.GetAndHandleServerErrors(SharedDataBaseObject.NetworkError.BadRequest);
                        break;
                    case Payment.ErrorCode.ErrorOperationRunning:
                    case Payment.ErrorCode.ErrorOperationCanceled:
                        DIContainerWeb.GetAndHandleServerErrors(SharedDataBaseObject.NetworkError.TryAgain);
                        break;
                    case Payment.ErrorCode.ErrorOperationFailed:
                        UIRoot.ShowToast("Generic", new Dictionary<string,string>(){{"Header",DIContainer.GetLocaService().Tr("shop_toast_restorepurchasefailed_header", "Restore Offers not successfull!")},{"Content",DIContainer.GetLocaService().Tr("shop_toast_restorepurchasefailed_desc","There was either an error on restore or the process was cancelled!")}});
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("status");
                }
            },
            delegate (Payment.Info info)
            { });

        // A restore that fails to start is only logged; neither restore callback handles this
        // case.
        if (restoreStatus != Payment.ErrorCode.NoError)
        {
            Debug.LogError("Error when starting RestorePurchase " + restoreStatus);
        }
    }

    /// <summary>
    /// Ignores its flag and runs the redemption coroutine on the registered UIRoot.
    /// </summary>
    private void ConsumeNonConsumableAfterWalletFetch(bool useNonConsumables = false)
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.StartCoroutine(ConsumeNonConsumableCoroutine());
    }

    /// <summary>
    /// Selects non-consumable vouchers only and sends them with their reference prices, built in
    /// the same wallet order so the two lists pair up. The request is sent whether or not any
    /// voucher was selected.
    /// </summary>
    private IEnumerator ConsumeNonConsumableCoroutine()
    {
        List<Payment.Voucher> walletVouchers = m_payment.GetVouchers();
        List<string> voucherIDs = new List<string>();
        foreach (Payment.Voucher v in walletVouchers)
        {
            if (v != null && !v.IsConsumable())
            {
                voucherIDs.Add(v.GetId());
            }
        }

        var wallet = from v in walletVouchers
            where voucherIDs.Contains(v.GetId())
            select v;
        var vouchers = from walletVoucher in wallet select GetProduct(walletVoucher.GetProductId()).GetReferencePrice();

        BuyShopOfferSharedDataObject result = null;

        DIContainerWeb.LogicLayer.BuyExternalOfferFromShop(voucherIDs, vouchers.ToList(),
            m_paymentProvider, sharedDataObject => result = sharedDataObject);

        DebugLog.Debug(GetType(), "Waiting for response");
        // Polls once per frame until the server callback assigns result.
        while (result == null)
        {
            yield return null;
        }

        DebugLog.Debug(GetType(), "Response received");

        // Same result handling as ConsumevoucherCallback: server errors and offer errors are
        // logged, and then the coroutine stops.
        if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while buying offer from shop: " + result.ServerError);
            yield break;
        }

        if (result.Error != BuyShopOfferError.None)
        {
            switch (result.Error)
            {
                case BuyShopOfferError.None:
                    DebugLog.Debug(GetType(), "Success");
                    break;
                case BuyShopOfferError.BalancingMissing:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, balancing missing");
                    break;
                case BuyShopOfferError.OfferNotShowable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not showable");
                    break;
                case BuyShopOfferError.OfferNotBuyable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not buyable");
                    break;
                case BuyShopOfferError.InvalidSlot:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, invalid slot");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            yield break;
        }

        // Applies the granted changes and refreshes the display of each changed currency.
        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider,DIContainerBalancing.TaskBalancingDataProvider);
        foreach (var currency in result.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay." + currency.Key);
        }
    }

    /// <summary>
    /// Releases the session when one exists, the same as Dispose.
    /// </summary>
    internal void Destroy()
    {
        if (m_payment !=null)
            m_payment.Dispose();
    }

    public void Dispose()
    {
        if (m_payment != null)
            m_payment.Dispose();
    }
}
