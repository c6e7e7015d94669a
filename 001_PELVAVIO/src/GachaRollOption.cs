/*
 * Drives one gacha roll option's UI, switching between a free state and a paid state from the
 * offer's requirements and a cooldown timer. SetOffer must run first: it stores the offer that the
 * price, timer-name and countdown code later read. It then checks whether the offer is free and
 * its show requirements pass. If so, SetTimer looks up the cooldown timer named by the offer and
 * starts a countdown that reschedules itself once per second. When that timer finishes, StartTimer
 * reinitialises the GachaHutUI, or for video offers polls until a reward ad is ready.
 * OverrideTimer lets a caller swap in its own timer.
 */
using System;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

public class GachaRollOption : MonoBehaviour
{
    [SerializeField] GameObject m_FreeButton;
    [SerializeField] GameObject m_VoucherObject;
    [SerializeField] TextMeshProUGUI m_VoucherAmount;
    [SerializeField] string m_VoucherID;
    [SerializeField] GameObject m_PayedButton;
    [SerializeField] GameObject m_FreeLabelOnEgg;
    [SerializeField] GameObject m_FreeTimerObject; //shows that the current product cannot be acquired until some time has passed
    [SerializeField] TextMeshProUGUI m_YouHaveLabel;
    [SerializeField] Image m_YouHaveImage;
    [SerializeField] GameObject m_BestValueObject;
    [SerializeField] TextMeshProUGUI m_timerLabel;
    [SerializeField] TextMeshProUGUI m_costLabel;
    [SerializeField] Image m_costImage;
    [SerializeField] bool m_payAndFreeTogether;//True if both messages should be shown at the same time , false if one should replace the other

    OfferBalancingData m_offer;
    TimerSharedGameData m_timer;
    bool m_firstGachaRoll;

    public void SetOffer(OfferBalancingData offer, bool isFirstGachaRoll)
    {
        m_firstGachaRoll = isFirstGachaRoll;
        // && binds tighter than ||, so this hides both buttons when there is no offer, or when a
        // video offer is met on the first roll.
        if (offer == null || offer.NameId.Contains("video") && IsFirstOffer())
        {
            if (m_PayedButton != null) m_PayedButton.SetActive(false);
            if (m_FreeButton != null) m_FreeButton.SetActive(false);
            return;
        }
        // The best-value badge is shown only once the player is past the first roll.
        if (m_BestValueObject) m_BestValueObject.SetActive(!IsFirstOffer());

        m_offer = offer;

        bool freeOffer = IsFreeOffer(offer);

        if (freeOffer && DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, offer.ShowRequirements))
        {
            // True means a named, unfinished cooldown exists, so the free roll is on cooldown and
            // the paid button and timer are shown instead.
            bool timerStarted = SetTimer(GetTimerNameForFreeOffer());
            SetFreeState(timerStarted);
        }
        else
        {
            SetPayedState();
        }
    }

    public void DeactivateButtonsAndLabels()
    {
        if (m_FreeButton != null) m_FreeButton.SetActive(false);
        if (m_PayedButton != null) m_PayedButton.SetActive(false);
        if (m_FreeLabelOnEgg != null) m_FreeLabelOnEgg.SetActive(false);
        if (m_FreeTimerObject != null) m_FreeTimerObject.SetActive(false);
    }

    /// <summary>
    /// Free elements stay visible beside the paid button only when m_payAndFreeTogether is set. The
    /// cooldown countdown is started here as well, so the timer object can show time left.
    /// </summary>
    void SetPayedState()
    {
        if (m_payAndFreeTogether == false)
        {
            if (m_FreeButton != null) m_FreeButton.SetActive(false);
            if (m_FreeLabelOnEgg != null) m_FreeLabelOnEgg.SetActive(false);
        }

        if (m_PayedButton != null) m_PayedButton.SetActive(true);
        if (m_FreeTimerObject != null) m_FreeTimerObject.SetActive(true);

        int voucherAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, m_VoucherID);

        // The voucher badge appears only for a positive count, though the amount text is set even
        // for zero.
        m_VoucherObject.SetActive(voucherAmount > 0);
        m_VoucherAmount.text = voucherAmount.ToString();

        SetTimer(GetTimerNameForFreeOffer());
        SetIconAndPrice();
    }

    void SetIconAndPrice()
    {
        // Stays empty when no PayItem or PayAll requirement exists. The method then logs an error
        // and stops, leaving the "you have" label and icon as they were.
        string itemToPay = "";

        if (m_costImage != null)
        {
            m_costImage.gameObject.SetActive(true);
        }

        if (m_costLabel != null)
        {
            m_costLabel.gameObject.SetActive(true);
        }

        // Only the first PayItem or PayAll requirement sets the price and currency; later
        // ones are ignored.
        if (m_offer.BuyRequirements != null)
        foreach (var buyReq in m_offer.BuyRequirements)
        {
            if (buyReq.RequirementType == RequirementType.PayItem ||
                buyReq.RequirementType == RequirementType.PayAll)
            {
                m_costLabel.text = buyReq.Value.ToString();
                itemToPay = buyReq.NameId;
                break;
            }
        }

        if (string.IsNullOrEmpty(itemToPay))
        {
            Debug.LogError("ItemToPay is null or Empty - that should not happen");
            return;
        }

        if (m_YouHaveLabel != null)
        {
            // Shows how much of the paying currency the player owns, formatted by the number
            // format provider.
            m_YouHaveLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, itemToPay));
        }

        var itemData = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(itemToPay);

        // Reloads the sprite only when the current one's name differs case-insensitively from
        // "icon_" plus AssetBaseId; with AssetBaseId "Gold" and a sprite named "Icon_Gold",
        // nothing is reloaded. The "you have" image follows only on a reload.
        if (m_costImage != null && (m_costImage.sprite == null || m_costImage.sprite.name.ToLower() != "icon_" + itemData.AssetBaseId.ToLower()))
        {
            m_costImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_" + itemData.AssetBaseId) as Sprite;

            if (m_YouHaveImage != null)
            {
                m_YouHaveImage.sprite = m_costImage.sprite;
            }
        }
    }

    /// <summary>
    /// Ignored on the first roll. Otherwise the supplied timer replaces m_timer and decides between
    /// cooldown and available display.
    /// </summary>
    public void OverrideTimer(TimerSharedGameData timer)
    {
        if (IsFirstOffer())
        {
            return;
        }
        m_timer = timer;

        if (!m_timer.IsFinished(DIContainer.Player.Inventory))
        {
            SetFreeState(true);
            // Cancels any pending StartTimer call so that two once-per-second countdown loops
            // never run together.
            CancelInvoke("StartTimer");
            StartTimer();
        }
        else
        {
            SetFreeState(false);
        }
    }

    /// <summary>
    /// Returns false for an empty name, a timer missing from the inventory, or a finished timer.
    /// Because m_timer is an out argument, it is overwritten even when the lookup fails.
    /// </summary>
    bool SetTimer(string timerName)
    {
        if (string.IsNullOrEmpty(timerName))
        {
            return false;
        }

        if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, timerName, "", out m_timer))
        {
            return false;
        }

        if (m_timer.IsFinished(DIContainer.Player.Inventory))
        {
            return false;
        }

        StartTimer();
        return true;
    }

    /// <summary>
    /// Re-invokes itself every second until the timer finishes, then refreshes the hut UI once.
    /// </summary>
    void StartTimer()
    {
        if (m_timer.IsFinished(DIContainer.Player.Inventory))
        {
            if (m_offer.NameId.Contains("video"))
            {
                WaitForVideoGachaAvailable();
            }
            else
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<GachaHutUI>().Init();
            }
        }
        else
        {
            var timeLeft = m_timer.TimeLeftTillFinished(DIContainer.Player.Inventory);
            // Uses total hours, so a remainder of 27h 5m 9s shows as "27:05:09" rather than
            // wrapping at 24.
            m_timerLabel.text = ((int)timeLeft.TotalHours).ToString("00") + ":" + timeLeft.Minutes.ToString("00") + ":" + timeLeft.Seconds.ToString("00");
            Invoke("StartTimer", 1f);
        }
    }

    /// <summary>
    /// Polls once per second, asking for an ad refresh on every miss, until a GachaHutUI is
    /// registered and the gacha reward video is ready.
    /// </summary>
    void WaitForVideoGachaAvailable()
    {
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<GachaHutUI>() != null && DIContainerHatch.HatchAdsManager.IsAdReadyToShow("RewardVideo.Gacha"))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<GachaHutUI>().Init();
        }
        else
        {
            DIContainerHatch.HatchAdsManager.RefreshAd("RewardVideo.Gacha");
            Invoke("WaitForVideoGachaAvailable", 1f);
        }
    }

    public void DisableAttentionMarker()
    {
        if (m_VoucherObject != null)
        {
            m_VoucherObject.SetActive(false);
        }
    }

    /// <summary>
    /// timerStarted true means the free roll is cooling down: the paid button and timer show while
    /// free and cost elements hide. False is the reverse. The voucher badge is hidden whenever a
    /// free button exists.
    /// </summary>
    void SetFreeState(bool timerStarted)
    {
        if (m_FreeButton != null)
        {
            m_FreeButton.SetActive(!timerStarted);

            if (m_VoucherObject != null)
            {
                m_VoucherObject.SetActive(false);
            }
        }

        // The free label on the egg is also suppressed during the first roll.
        if (m_FreeLabelOnEgg != null) m_FreeLabelOnEgg.SetActive(!timerStarted && !IsFirstOffer());

        if (m_costImage != null)
        {
            m_costImage.gameObject.SetActive(!timerStarted);
        }

        if (m_costLabel != null)
        {
            m_costLabel.gameObject.SetActive(!timerStarted);
        }

        if (m_PayedButton != null) m_PayedButton.SetActive(timerStarted);
        if (m_FreeTimerObject != null) m_FreeTimerObject.SetActive(timerStarted);
    }

    bool IsFirstOffer()
    {
        // Counts as the first offer when the player holds no positive "item_unlock_gacha" amount,
        // or the caller flagged the first roll.
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_gacha") <= 0 || m_firstGachaRoll;
    }

    /// <summary>
    /// An offer is free unless some buy requirement is PayItem or PayAll; null BuyRequirements
    /// therefore counts as free.
    /// </summary>
    bool IsFreeOffer(PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData offer)
    {
        if (offer.BuyRequirements != null)
        {
            foreach (var buyRequirement in offer.BuyRequirements)
            {
                if (buyRequirement.RequirementType == RequirementType.PayItem || buyRequirement.RequirementType == RequirementType.PayAll)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Show requirements are searched before buy requirements, and the first CooldownFinished or
    /// NotHasTimer entry wins. An empty result makes SetTimer return false.
    /// </summary>
    string GetTimerNameForFreeOffer()
    {
        if (m_offer.ShowRequirements != null)
        {
            foreach (var showRequirement in m_offer.ShowRequirements)
            {
                if (showRequirement.RequirementType == RequirementType.CooldownFinished ||
                    showRequirement.RequirementType == RequirementType.NotHasTimer)
                {
                    return showRequirement.NameId;
                }
            }
        }

        if (m_offer.BuyRequirements != null)
        {
            foreach (var buyRequirement in m_offer.BuyRequirements)
            {
                if (buyRequirement.RequirementType == RequirementType.CooldownFinished ||
                    buyRequirement.RequirementType == RequirementType.NotHasTimer)
                {
                    return buyRequirement.NameId;
                }
            }
        }

        return string.Empty;
    }

}
