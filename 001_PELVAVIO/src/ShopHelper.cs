/*
 * Buys shop offers for the player and reports the outcome through the UI and a success callback.
 * Purchases with third-party data go to the payment service, and all others go straight to a
 * server request. The request is sent only after checking that the offer is still listed and that
 * its buy requirements are met. A coroutine then waits for the server's reply, handles errors,
 * applies the changes to the player, refreshes the changed currency displays and invokes the
 * callback. The flag DIContainerWeb.IsRequestRunningOnServer is raised while a request is pending,
 * and TryToBuyOffer refuses to start another purchase until it is cleared.
 */
#region PACKAGES

#region SYSTEM

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

#region UNITY_ENGINE

using UnityEngine;

#endregion

#region TNTSHARED

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

#endregion

#region CHIMERA

using Chimera.UI;

#endregion

#endregion

public class ShopHelper : MonoBehaviour
{
	/// <summary>
	/// BuyOffer stores these and ExecuteOfferPurchase reads them, so ExecuteOfferPurchase always
	/// acts on the most recent BuyOffer call.
	/// </summary>
	string m_shopId;
	OfferBalancingData m_offer;
	Action<OfferBalancingData> m_successCallback;


	/// <summary>
	/// PurchaseConfirmed passes these values to DoBuyOfferFromShop.
	/// </summary>
	OfferBalancingData m_tmpOffer;
	Action<OfferBalancingData> m_tmpSuccessCallback;
	string m_tmpVoucherID;
	#region UNITY_CALLCBACKS


	/// <summary>
	/// Awake is called when the script instance is being loaded.
	/// </summary>
	public void Awake()
	{
		// Registration goes through a coroutine because the registry instance may not exist yet
		// during Awake.
		StartCoroutine(AddToMonoBehaviourRegistry());
	}

	/// <summary>
	/// OnDestroy is called when the MonoBehaviour will be destroyed.
	/// </summary>
	public void OnDestroy()
	{
		// The registry may already be gone when this object is destroyed, for example during
		// teardown, so removal only happens if it still exists.
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<ShopHelper>();
		}
	}


	#endregion


	private IEnumerator AddToMonoBehaviourRegistry()
	{
		// The do-while waits at least one frame even when the registry already exists, so
		// registration never happens within Awake itself.
		do
		{
			yield return null;
		}
		while (MonoBehaviourRegistry.Instance == null);

		MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
	}


	/// <summary>
	/// A null offer only logs an error and leaves the stored fields unchanged. Otherwise the
	/// purchase goes to the payment service when thirdParty is set, or to ExecuteOfferPurchase with
	/// an empty voucher. DoBuyOfferFromShop treats an empty voucher like null and sends the plain
	/// offer request.
	/// </summary>
	public void BuyOffer(string shopId, OfferBalancingData offer, ThirdPartyBalancingData thirdParty, Action<OfferBalancingData> successCallback)
	{
		if (offer == null)
		{
			DIContainer.Logger.Error(GetType(), "Unable to buy special offer since it is null.");
			return;
		}

		m_shopId = shopId;
		m_offer = offer;
		m_successCallback = successCallback;

		if (thirdParty != null)
		{	
			// The success callback and the registry's ContentLoader are handed to the payment
			// service, which completes this path.
			DIContainerHatch.PaymentService.PurchaseProduct(shopId, offer, successCallback, thirdParty, MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>());
		}
		else
		{
			ExecuteOfferPurchase(string.Empty);
		}
	}

	/// <summary>
	/// The bool result of TryToBuyOffer is discarded here, so a rejected purchase is not reported
	/// back to BuyOffer's caller.
	/// </summary>
	private void ExecuteOfferPurchase(string voucher)
	{
		TryToBuyOffer(m_shopId, m_offer, m_successCallback, voucher);
	}

	/// <summary>
	/// Buy an offer from the shop.
	/// </summary>
	public bool TryToBuyOffer(string shopId, OfferBalancingData offer, Action<OfferBalancingData> successCallback, string voucherID = null)
	{
		// if we are running buy offer request prevent showing toast
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			// DoBuyOfferFromShop sets this flag for the whole request, so a second purchase
			// started meanwhile is rejected with no feedback.
			return false;
		}

		// The shop's offer list is fetched fresh, and an offer that is no longer in it is treated
		// as expired.
		var shopOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, shopId, true);
		bool found = shopOffers.Contains(offer);

		if (!found)
		{
			UIRoot.ShowToast("Generic", new Dictionary<string, string> { { "Header", DIContainer.GetLocaService().Tr("shop_toast_offerexpired_header", "Offer expired!") }, { "Content", DIContainer.GetLocaService().Tr("shop_toast_offerexpired_desc", "The offer you tried to buy has already expired.") } });
			return false;
		}

		List<Requirement> missingRequirements = null;
		// Only the first missing requirement decides what feedback is shown. Missing requirements
		// of any other type show nothing but still make the method return false.
		DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, offer.BuyRequirements, out missingRequirements);
		if (missingRequirements.Count > 0)
		{
			switch (missingRequirements[0].RequirementType)
			{
				case RequirementType.HaveItem:
				case RequirementType.PayItem:
					UIRoot.ShowMissingCurrencyInfo(missingRequirements[0]);
					break;

				case RequirementType.CheckTimestamp:
					UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("shop_toast_offerexpired_header"), DIContainer.GetLocaService().Tr("shop_toast_offerexpired_desc"));
					break;
			}
			
			return false;
		}

		// A return of true only means the request coroutine started; success is reported later
		// through successCallback.
		StartCoroutine(DoBuyOfferFromShop(offer, successCallback, voucherID));
		return true;
	}

	public void PurchaseConfirmed()
	{
		StartCoroutine(DoBuyOfferFromShop(m_tmpOffer, m_tmpSuccessCallback, m_tmpVoucherID));
	}

	/// <summary>
	/// Coroutine to start the buying process.
	/// </summary>
	public IEnumerator DoBuyOfferFromShop(OfferBalancingData offer, Action<OfferBalancingData> successCallback, string voucherID = null)
	{
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>().ActivateBuyFeedbackPending();

		// Send the request to the server
		BuyShopOfferSharedDataObject result = null;
		// With no voucher, the offer is bought by its NameId. With a voucher, the external-offer
		// request gets a one-element voucher list, an empty float list and the payment service's
		// provider.
		if (String.IsNullOrEmpty(voucherID))
		{
		DIContainerWeb.LogicLayer.BuyOfferFromShop(offer.NameId, o => { result = o; });
		}
		else
		{
			DIContainerWeb.LogicLayer.BuyExternalOfferFromShop(new List<String> { voucherID }, new List<float>(), DIContainerHatch.PaymentService.m_paymentProvider, o => { result = o; });
		}

		// Yield as long the server has no response
		DIContainerWeb.IsRequestRunningOnServer = true;
		while (result == null)
			yield return null;


		// A false return means a server error was found; buy feedback is turned off here and on
		// the offer-error path below.
		if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
		{
			DIContainer.Logger.Error(GetType(), "ServerError while buying offer from shop: " + result.ServerError);
			DIContainerWeb.IsRequestRunningOnServer = false;

			ShopUI shopUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>();
			if (shopUi != null)
			{
				MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>().DisableBuyFeedback();
			}

			yield break;
		}


		// Do error handling
		if (result.Error != BuyShopOfferError.None)
		{
			// Each known error is only logged; an enum value not listed here throws
			// ArgumentOutOfRangeException.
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

			// Clearing the flag lets TryToBuyOffer accept new purchases after a failed one.
			DIContainerWeb.IsRequestRunningOnServer = false;
			ShopUI shopUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>();
			if (shopUi != null)
			{
				shopUi.DisableBuyFeedback();
			}
			yield break;
		}

		// Changes are applied before the refresh loop, so the currency displays show the updated
		// amounts.
		result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
		foreach (var currencyChange in result.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
		{
			// Each changed currency's key forms an element id, e.g. a change keyed "gold"
			// refreshes "CurrenciesDisplay.gold".
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + currencyChange.Key);
		}

		// The flag is cleared before the callback runs, so the callback can start another
		// purchase.
		DIContainerWeb.IsRequestRunningOnServer = false;

		// everything is fine

		if (successCallback != null)
		{
			successCallback(offer);
		}
	}
}
