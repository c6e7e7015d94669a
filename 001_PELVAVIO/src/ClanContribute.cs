/*
 * Batches clan contributions. Each AddPurchase checks that one more unit is affordable, counts it,
 * updates the currency display and adds clan score locally at once. Update sends the whole batch
 * as one shop purchase a second after the last tap, or earlier once another unit could not be
 * paid. Cost, currency item and points per unit come from the first clan shop offer at Start. The
 * response is applied to the player, the currency displays are refreshed and a clan update is
 * triggered.
 */
using System.Collections.Generic;

using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using UnityEngine.UI;

public class ClanContribute : MonoBehaviour
{
	private float m_submitDelayCur;
	private bool m_active;
	private int m_contriutionCount;
	private int m_currentCost;
	private bool m_processingRequest;

	[SerializeField]
	private ClanUI m_clanUI;

	private string m_contributionItem;
	private int m_contributionCost;
	private int m_contributionPoints;

	private float m_submitDelay = 1f;

	private void Start ()
	{
		MonoBehaviourRegistry.Instance.AddMonoBehaviour<ClanContribute> (this);
		List<OfferBalancingData> offers = DIContainerLogic.ShopService.GetShopOffers (DIContainer.Player, "shop_clan", true);

		// Only the first offer, with its first requirement and first content, is read; without
		// offers the cost and points stay 0.
		if (offers.Count > 0)
		{
			if (offers [0].BuyRequirements.Count > 0)
			{
				m_contributionCost = (int)offers [0].BuyRequirements [0].Value;
				m_contributionItem = offers [0].BuyRequirements [0].NameId;
			}
			if (offers [0].OfferContents.Count > 0)
			{
				m_contributionPoints = offers [0].OfferContents [0].Amount;
			}
		}
	}

	public void Update ()
	{
		if (!m_active)
			return;

		m_submitDelayCur += Time.deltaTime;

		// Each AddPurchase resets m_submitDelayCur, so the batch is sent one second after the last
		// tap.
		if (m_submitDelayCur >= m_submitDelay)
		{
			SubmitPurchases ();
		}

		else if (m_contributionCost > DIContainerLogic.InventoryService.GetItemValue (DIContainer.Player.Inventory, m_contributionItem) - (m_contributionCost * m_contriutionCount)
			&& m_contriutionCount != 0)
		{
			// Sends early when the inventory minus the pending batch cannot pay another unit.
			// Example: 250 held, cost 100, 2 pending gives 250 - 200 = 50, which is below 100.
			SubmitPurchases ();
		}
	}

	public void AddPurchase ()
	{
		// Checks the batch plus one more unit. With cost 100, 2 pending and 250 held, 300 > 250
		// opens the missing-currency popup, with SubmitPurchases as its callback.
		if ((m_contriutionCount + 1) * m_contributionCost > DIContainerLogic.InventoryService.GetItemValue (DIContainer.Player.Inventory, m_contributionItem))
		{
			UIRoot.ShowMissingCurrencyPopup (m_contributionItem, m_contributionCost * (m_contriutionCount + 1), "shop_softcurrency", SubmitPurchases);

			return;
		}

		m_active = true;
		m_submitDelayCur = 0f;
		m_contriutionCount++;
		m_currentCost += m_contributionCost;

		var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot> ();
		UICurrenciesElement uiCurrencies = uiRoot.GetUIElementForState ("CurrenciesDisplay") as UICurrenciesElement;
		if (uiCurrencies != null)
		{
			var valueObj = uiCurrencies.GetValueObjectForSubstate (m_contributionItem);
			if (valueObj != null)
			{
				UICurrency currency = valueObj.GetComponentInParent<UICurrency> ();

				if (currency != null)
				{
					// The display shows the balance as if the pending batch were already paid,
					// since the inventory is not changed here.
					currency.SetCurrency (DIContainerLogic.InventoryService.GetItemValue (DIContainer.Player.Inventory, m_contributionItem) - m_currentCost, true);
				}
			}
		}

		// Score is added to the local clan at once, before the purchase reaches the server.
		DIContainer.Player.SocialEnvironment.CurrentClan.AddScore (m_contributionPoints, DIContainer.Player.SocialEnvironment.Data.SocialId, DIContainerLogic.InventoryService,
			DIContainerLogic.LootService, DIContainerLogic.ShopService, DIContainerBalancing.TimerBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
		m_clanUI.SetData ();
	}

	public void SubmitPurchases ()
	{
		if (m_contriutionCount == 0)
			return;

		m_active = false;
		m_submitDelayCur = 0f;

		DIContainerWeb.IsRequestRunningOnServer = true;
		m_processingRequest = true;
		DIContainerWeb.LogicLayer.BuyOfferWithCountFromShopWithSpecificSlot ("shop_clan", 0, m_contriutionCount, SubmitPurchasesResponse);
		// Counters are cleared as soon as the request is sent, so taps during the request start a
		// new batch.
		m_contriutionCount = 0;
		m_currentCost = 0;
	}

	private void SubmitPurchasesResponse (BuyShopOfferSharedDataObject response)
	{
		DIContainerWeb.IsRequestRunningOnServer = false;
		m_processingRequest = false;
		DebugLog.Error ("Response:" + response.Error.ToString ());
		response.ApplyChangesOnPlayer (DIContainer.Player,
			DIContainerLogic.InventoryService,
			DIContainer.TimingService,
			DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot> ().RefreshUIElement ("CurrenciesDisplay.item_currency_hard");
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot> ().RefreshUIElement ("CurrenciesDisplay.item_currency_soft");

		var cron = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CronJobInvoker> ();
		if (cron != null)
		{
			cron.InvokeUpdateClan ();
		}
	}

	public bool HasPendingContributions ()
	{
		return m_contriutionCount != 0;
	}

	public bool IsProcessingRequest ()
	{
		return m_processingRequest;
	}
}
