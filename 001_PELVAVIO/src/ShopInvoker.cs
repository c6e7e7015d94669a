/*
 * Opens the shop screen or the special-offer screen through the UIRoot cached in Start. Each
 * shop-opening method takes the ShopUI from the UIRoot's "Shop" child and closes an open chat. If
 * the shop is inactive, it sets the model and pushes the "Shop" state. If the shop is already
 * showing a different shop, ReopenShop pops the state, waits until the shop deactivates, sets the
 * new model and pushes the state again. The variants differ only in guards: an overlay override, a
 * full-scout-energy check, transition checks or a comment text id.
 */
using System;
using System.Collections;
using Chimera.UI;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;
using Bellanor.UI;

public class ShopInvoker : MonoBehaviour
{
	/// <summary>
	/// This is null if the registry did not exist when Start ran, and every open method
	/// dereferences it without a check.
	/// </summary>
	UIRoot m_uiRoot;



	#region UNITY_CALLBACKS


	/// <summary>
	/// Start is called on the frame when a script is enabled just before any of the Update methods is called the first time.
	/// </summary>
	void Start()
	{
		if (MonoBehaviourRegistry.Instance != null)
		{
			m_uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		}
	}


	#endregion

	/// <summary>
	/// This passes overrideOverlay to AddUiState and skips both the scout-energy check and the
	/// transition checks.
	/// </summary>
	public void OpenShop(string shopId, string overrideOverlay)
	{
		ShopUI shopUI = m_uiRoot.GetUiChildForState("Shop").GetComponent<ShopUI>();
		if (shopUI == null)
		{
			return;
		}

		HideChat();

		if (!shopUI.gameObject.activeInHierarchy)
		{
			// A null result from SetModel means the model could not be set, so the shop state is
			// not pushed.
			if (shopUI.SetModel(shopId) == null)
			{
				return;
			}
			m_uiRoot.AddUiState("Shop", overrideOverlay);
		}
		else
		{
			// If the requested shop is already open, the method does nothing.
			if (shopUI.ShopID == shopId)
			{
				return;
			}
		
			// The reopen coroutine runs on the UIRoot object rather than on this component.
			m_uiRoot.StartCoroutine(ReopenShop(shopId, null, shopUI));
		}
	}

	public void OpenShopIgnoreTransition(string shopId)
	{
		// The scout-energy shop is not opened when the scout currency is full; for example, with a
		// maximum of 10 and a current value of 10, the method returns at once.
		if (shopId == "shop_scoutenergy" && DIContainerLogic.InventoryService.GetItemMaximumAmount(DIContainer.Player.Inventory, "item_currency_scout") == DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_scout"))
		{
			return;
		}

		ShopUI shopUI = m_uiRoot.GetUiChildForState("Shop").GetComponent<ShopUI>();

		if (shopUI == null)
		{
			return;
		}

		HideChat();

		if (!shopUI.gameObject.activeInHierarchy)
		{
			if (shopUI.SetModel(shopId) == null)
			{
				return;
			}
			m_uiRoot.AddUiState("Shop");
		}
		else
		{
			if (shopUI.ShopID == shopId)
			{
				return;
			}

			Debug.LogError("ReopenShop with "+shopId);
			m_uiRoot.StartCoroutine(ReopenShop(shopId, null, shopUI));
		}
	}

	public void OpenShop(string shopId)
	{
		if (shopId == "shop_scoutenergy" && DIContainerLogic.InventoryService.GetItemMaximumAmount(DIContainer.Player.Inventory, "item_currency_scout") == DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_scout"))
		{
			return;
		}

		ShopUI shopUI = m_uiRoot.GetUiChildForState("Shop").GetComponent<ShopUI>();
		
		if (shopUI == null)
		{
			return;
		}

		// No opening happens during a menu transition. During any other transition, a closed shop
		// is not opened, but an already open shop can still switch to another shop.
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning)
		{
			return;
		}

		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInTransition() && !shopUI.gameObject.activeInHierarchy)
		{
			return;
		}

		HideChat();


		if (!shopUI.gameObject.activeInHierarchy)
		{
			if (shopUI.SetModel(shopId) == null)
			{
				return;
			}
			m_uiRoot.AddUiState("Shop");
		}
		else
		{
			if (shopUI.ShopID == shopId)
			{
				return;
			}

			Debug.LogError("ReopenShop with " + shopId);
			m_uiRoot.StartCoroutine(ReopenShop(shopId, null, shopUI));
		}
	}

	/// <summary>
	/// The comment text id reaches SetModel both on a fresh open and through ReopenShop.
	/// </summary>
	public void OpenShopWithComment(string shopId, string commentLocaId)
	{
		ShopUI shopUI = m_uiRoot.GetUiChildForState("Shop").GetComponent<ShopUI>();

		if (shopUI == null)
		{
			return;
		}

		HideChat();

		if (!shopUI.gameObject.activeInHierarchy)
		{
			if (shopUI.SetModel(shopId, commentLocaId) == null)
			{
				return;
			}
			m_uiRoot.AddUiState("Shop");
		}
		else
		{
			if (shopUI.ShopID == shopId)
			{
				return;
			}

			m_uiRoot.StartCoroutine(ReopenShop(shopId, commentLocaId, shopUI));
		}
	}

	IEnumerator ReopenShop(string shopId, string commentLocaId, ShopUI shop)
	{
		m_uiRoot.RemoveUiState();
		// RemoveUiState may take several frames to deactivate the shop, so the loop polls once per
		// frame.
		while (shop.gameObject.activeInHierarchy)
		{
			yield return null;
		}
		// If SetModel fails, the shop's overlay is removed using the child's overlay type and its
		// canvas sorting layer, and the state is not pushed.
		if (shop.SetModel(shopId, commentLocaId) == null)
		{
			DIContainer.Logger.Error(GetType(), "Opening shop failed, removing overlay.");
			UIChild child = m_uiRoot.GetUiChildForState("Shop");
			Canvas canvas = child.GetComponent<Canvas>();
			if (child != null && canvas != null)
			{
				m_uiRoot.RemoveOverlay(child.OverlayType, canvas.sortingLayerID, canvas.sortingLayerName);
			}
			yield break;
		}
		m_uiRoot.AddUiState("Shop");
	}

	private void HideChat()
	{
		// The chat is closed only when a chat element exists and is open, by switching off its
		// window toggle.
		ChatUIElement chatUi = m_uiRoot.GetUIElementForState("Chat") as ChatUIElement;
		if (chatUi == null || !chatUi.IsChatOpen)
		{
			return;
		}

		chatUi.m_WindowToggle.isOn = false;
	}

	public void OpenSpecialOffer(string shop)
	{
		StartCoroutine(ShowSpecialOfferCoroutine(shop));
	}

	IEnumerator ShowSpecialOfferCoroutine(string shop)
	{
		// The lookup of the "SpecialOffer" child waits until any on-demand scene load for it has
		// finished.
		yield return StartCoroutine(m_uiRoot.LoadUISceneOnDemandIfNecessary("SpecialOffer"));

		UIChild child = m_uiRoot.GetUiChildForState("SpecialOffer");
		if (child == null)
		{
			DIContainer.Logger.Error(GetType(), "Unable to locate UIChild \"SpecialOffer\".");
			UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("shop_specialoffer_expired_header"), DIContainer.GetLocaService().Tr("shop_specialoffer_expired_desc"));
			yield break;
		}

		SpecialOfferUI ui = child.GetComponent<SpecialOfferUI>();
		if (ui == null)
		{
			DIContainer.Logger.Error(GetType(), "Unable to locate SpecialOfferUI component on UIChild \"SpecialOffer\".");
			UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("shop_specialoffer_expired_header"), DIContainer.GetLocaService().Tr("shop_specialoffer_expired_desc"));
			yield break;
		}

		// A null or empty offer list shows the expired popup; otherwise only the first offer is
		// displayed.
		System.Collections.Generic.List<OfferBalancingData> offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, shop, true);
		if (offers == null || offers.Count < 1)
		{
			DIContainer.Logger.Error(GetType(), "There are no offers in the shop \"shop_specialoffers\" to populate the UI with.");
			UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("shop_specialoffer_expired_header"), DIContainer.GetLocaService().Tr("shop_specialoffer_expired_desc"));
			yield break;
		}

		// The state is pushed before SetData fills the screen with the offer and shop id.
		m_uiRoot.AddUiState("SpecialOffer");
		ui.SetData(offers[0], shop);
	}
}
