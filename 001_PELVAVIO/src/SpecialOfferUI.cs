/*
 * Shows one shop offer with its title, store price, discount, countdown and item slots, and
 * handles buying it and closing. SetData must be called with the offer and shop id before the
 * screen is useful; it fills the labels and arms the timer. Update then polls the timer each frame
 * while time remains, and once it runs out shows an expiry popup whose button calls Close.
 * BuyOffer hands the offer to the shop helper and passes EvaluateOfferAvailability as the
 * callback, which closes the screen when the shop has no offers left.
 */
using System;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

public class SpecialOfferUI : BaseUIScene
{
	[SerializeField][Header("Timer")]
	private GameObject m_timerRoot;
	[SerializeField]
	private TextMeshProUGUI m_timerValueLabel;
	[SerializeField][Header("Buy Button")]
	private TextMeshProUGUI m_priceLabel;
	[SerializeField]
	private TextMeshProUGUI m_priceDiscountLabel;
	[SerializeField][Header("Content")]
	private TextMeshProUGUI m_titleLabel;
	[SerializeField]
	private List<SpecialOfferHorizontalSlice> m_horizontalSlices;

	private string m_shopId;

	private OfferBalancingData m_offer;

	private ThirdPartyBalancingData m_thirdParty;

	private DateTime m_endTime;

	private double m_remainingOfferTime;

	private ShopHelper m_shopHelper;

	protected override void Awake()
	{
		base.Awake();
		// Cached once; BuyOffer does nothing if it isn't registered.
		this.m_shopHelper = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopHelper>();
	}

	public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		base.StartAddUiStateTransition(_eMenuTransition);
		// Each time the screen is added, its substate is reset to "Default".
		base.SetSubstate("Default");
	}

	public void SetData(OfferBalancingData offer, string shopId)
	{
		this.m_shopId = shopId;
		this.m_offer = offer;
		if (this.m_offer != null)
		{
			// Without an offer the title stays, the price shows "N/A" and the timer is hidden.
			this.m_titleLabel.text = DIContainer.GetLocaService().Tr(this.m_offer.LocaId + "_title");
		}
		// The store entry is found by the offer's name id. Without it the price can't be read from
		// the payment service.
		this.m_thirdParty = (this.m_offer != null) ? DIContainerBalancing.ThirdPartyBalancingDataProvider.GetBalancingData(this.m_offer.NameId) : null;
		if (this.m_thirdParty != null)
		{
			this.SetCashOfferPrice(this.m_priceLabel, this.m_priceDiscountLabel);
		}
		else
		{
			this.m_priceLabel.text = "N/A";
		}
		this.SetDiscount(this.m_priceDiscountLabel);
		this.SetOfferTimer();
		this.FillSlots();
	}

	protected void SetCashOfferPrice(TextMeshProUGUI label, TextMeshProUGUI discountLabel)
	{
		// If the payment service has no such product, the price label keeps its previous text.
		Rcs.Payment.Product product = DIContainerHatch.PaymentService.GetProduct(this.m_thirdParty.PaymentProductId);
		if (product == null)
		{
			return;
		}
		if (label != null)
		{
			label.text = product.GetPrice();
		}
	}

	protected void SetDiscount(TextMeshProUGUI discountLabel)
	{
		if (discountLabel != null && this.m_offer != null)
		{
			// The formatted discount value is followed by a percent sign.
			discountLabel.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(this.m_offer.Discount) + "%";
		}
	}

	protected void SetOfferTimer()
	{
		// With no offer or no show requirements there is nothing to count down to, so the timer
		// stays hidden.
		if (this.m_offer == null || this.m_offer.ShowRequirements.Count < 1 || this.m_timerValueLabel == null)
		{
			if (this.m_timerRoot != null)
			{
				this.m_timerRoot.SetActive(false);
			}
			return;
		}
		// The first matching requirement decides the timer. A "before" timestamp check gives a
		// fixed end time, and an active cooldown uses that cooldown's finish time; other
		// requirement types are passed over.
		foreach (Requirement current in this.m_offer.ShowRequirements)
		{
			if (current.RequirementType == RequirementType.CheckTimestamp && current.NameId.EqualsIgnoreCase("before"))
			{
				this.SetOfferTimerTimestamp((long)current.Value);
				return;
			}
			if (current.RequirementType == RequirementType.CooldownActive)
			{
				this.SetOfferTimerCooldown(current.NameId);
				return;
			}
		}
		if (this.m_timerRoot != null)
		{
			this.m_timerRoot.SetActive(false);
		}
	}

	private void SetOfferTimerTimestamp(long timestamp)
	{
		// A negative timestamp hides the timer.
		if (timestamp < 0L)
		{
			if (this.m_timerRoot != null)
			{
				this.m_timerRoot.SetActive(false);
			}
			return;
		}
		this.m_endTime = DIContainer.TimingService.GetDateTimeFromTimestamp(timestamp);
		this.UpdateOfferTimer();
	}

	private void SetOfferTimerCooldown(string timerId)
	{
		TimerSharedGameData timerSharedGameData = null;
		// If the player's inventory holds no timer for that cooldown, the timer is hidden.
		if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, timerId, string.Empty, out timerSharedGameData))
		{
			if (this.m_timerRoot != null)
			{
				this.m_timerRoot.SetActive(false);
			}
			return;
		}
		this.m_endTime = timerSharedGameData.GetFinishDateTime(DIContainer.Player.Inventory);
		this.UpdateOfferTimer();
	}

	/// <summary>
	/// Recomputes the remaining seconds against the timing service clock and returns true once the
	/// offer has expired. For example, an end of 12:00:30 with now at 12:00:00 leaves 30 seconds,
	/// shows the timer and returns false.
	/// </summary>
	protected bool UpdateOfferTimer()
	{
		DateTime dateTime = DIContainer.TimingService.GetDateTimeFromTimestamp(DIContainer.TimingService.GetCurrentTimestamp());
		TimeSpan timeSpan = this.m_endTime.Subtract(dateTime);
		this.m_remainingOfferTime = timeSpan.TotalSeconds;
		if (this.m_remainingOfferTime <= 0.0)
		{
			if (this.m_timerRoot != null)
			{
				this.m_timerRoot.SetActive(false);
			}
			return true;
		}
		if (this.m_timerRoot != null)
		{
			this.m_timerRoot.SetActive(true);
		}
		if (this.m_timerValueLabel != null)
		{
			this.m_timerValueLabel.text = DIContainer.NumberFormatProvider.GetDurationFormatShortDual(timeSpan);
		}
		return false;
	}

	private void Update()
	{
		// Polling stops once the remaining time reaches zero, so the expiry popup is raised only
		// once. If no timer was ever set, the remaining time stays zero and nothing is polled.
		if (this.m_remainingOfferTime > 0.0 && this.UpdateOfferTimer())
		{
			this.CloseWithPopup();
		}
	}

	private void FillSlots()
	{
		if (this.m_offer == null)
		{
			return;
		}
		List<IInventoryItemSharedGameData> shopOfferContent = DIContainerLogic.ShopService.GetShopOfferContent(DIContainer.Player, this.m_offer);
		if (shopOfferContent == null || shopOfferContent.Count <= 0)
		{
			return;
		}
		// The content index runs across all slices, so each slice continues where the previous one
		// stopped. For example, content [currency, sword, shield] with a first slice of two slots
		// fills them with sword and shield, and every later slice is hidden.
		int num = 0;
		foreach (SpecialOfferHorizontalSlice current in this.m_horizontalSlices)
		{
			if (!(current == null) && !(current.m_Container == null))
			{
				if (num >= shopOfferContent.Count)
				{
					current.m_Container.SetActive(false);
				}
				else
				{
					int num2 = 0;
					foreach (BaseSpecialOfferSlot current2 in current.m_OfferSlots)
					{
						if (!(current2 == null))
						{
							// Currency items and null entries never take a slot; the index skips
							// past them to the next item.
							while (num < shopOfferContent.Count && (shopOfferContent[num] == null || shopOfferContent[num].ItemBalancing.ItemType == InventoryItemType.Currency)) num++;
							// Reached when the content ran out, leaving that slot hidden.
							if (num >= shopOfferContent.Count || shopOfferContent[num] == null || shopOfferContent[num].ItemBalancing.ItemType == InventoryItemType.Currency)
							{
								current2.gameObject.SetActive(false);
							}
							else
							{
								current2.gameObject.SetActive(true);
								current2.SetData(shopOfferContent[num]);
								num++;
								num2++;
							}
						}
					}
					// A slice is shown only if at least one of its slots got an item.
					current.m_Container.SetActive(num2 > 0);
				}
			}
		}
	}

	private void CloseWithPopup()
	{
		UIRoot.ShowLinkNotificationPopup(DIContainer.GetLocaService().Tr("shop_specialoffer_expired_header"), DIContainer.GetLocaService().Tr("shop_specialoffer_expired_desc"), new Action(this.Close), DIContainer.GetLocaService().Tr("common_checkout_label"));
	}

	public void Close()
	{
		this.m_shopId = null;
		this.m_offer = null;
		this.m_thirdParty = null;
		// Zeroing the remaining time stops Update from polling after the screen closes.
		this.m_remainingOfferTime = 0.0;
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().LeaveMerchant();
		this.m_uiChild.RemoveCurrentUiState();
	}

	public void BuyOffer()
	{
		if (this.m_shopHelper == null)
		{
			return;
		}
		this.m_shopHelper.BuyOffer(this.m_shopId, this.m_offer, this.m_thirdParty, new Action<OfferBalancingData>(this.EvaluateOfferAvailability));
	}

	private void EvaluateOfferAvailability(OfferBalancingData offer)
	{
		// Offers are fetched again for the same shop; if any remain, the screen stays open.
		List<OfferBalancingData> shopOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, this.m_shopId, true);
		if (shopOffers == null || shopOffers.Count < 1)
		{
			this.m_uiChild.RemoveCurrentUiState();
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().LeaveMerchant();
			UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("shop_specialoffer_test_purchase_header"), DIContainer.GetLocaService().Tr("shop_specialoffer_test_purchase_desc"));
		}
	}
}
