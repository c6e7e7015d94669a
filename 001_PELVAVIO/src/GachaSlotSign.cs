/*
 * Drives an animated gacha offer sign. SetOffer fires an animator trigger named after the offer's
 * asset id, finds the matching serialized slot state, and fills its price, owned-amount,
 * description and timer labels from the offer's buy and show requirements. A CooldownFinished
 * requirement starts a coroutine that redraws the remaining time every second and, once the finish
 * time has passed, asks the parent GachaUI to refresh. Awake caches the animator, so it must run
 * before SetOffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

public class GachaSlotSign : MonoBehaviour
{
    [SerializeField]
    private List<GachaSlotState> m_gachaSlotStates = new List<GachaSlotState>();
    private Animator m_animator;
    private GachaUI m_parentUI;

    private void Awake()
    {
        this.m_animator = this.GetComponent<Animator>();
    }

    public void SetOffer(OfferBalancingData offer, GachaUI gachaUi, bool setInstant)
    {
        this.m_parentUI = gachaUi;
        // For example, asset id X gives the trigger "SetX" when setInstant is true and "X"
        // otherwise.
        this.m_animator.SetTrigger((setInstant ? "Set" : string.Empty) + offer.AssetId);
        var targetedSlotState = this.m_gachaSlotStates.LastOrDefault(s => s.m_StateRoot.name == offer.AssetId);
        // If no slot state matches, only the animation trigger is applied and the labels keep
        // their old values.
        if (targetedSlotState != null)
        {
            this.SetSlotStateByRequirements(targetedSlotState, offer);
        }
    }

    private void SetSlotStateByRequirements(GachaSlotState targetedSlotState, OfferBalancingData offer)
    {
        // Buy requirements are added before show requirements, so a later requirement of the same
        // type overwrites label values set by an earlier one.
        List<Requirement> requirements = new List<Requirement>();
        var buyReqs = DIContainerLogic.ShopService.GetBuyRequirements(offer);
        var showReqs = DIContainerLogic.ShopService.GetShowRequirements(offer.Level, offer);

        if (buyReqs != null)
        {
            requirements.AddRange(buyReqs);
        }

        if (showReqs != null)
        {
            requirements.AddRange(showReqs);
        }

        if (targetedSlotState.m_YouHaveLabel != null)
        {
            // Hidden first so that it reappears only if a requirement of this offer shows it.
            targetedSlotState.m_YouHaveLabel.gameObject.SetActive(false);
        }

        Dictionary<string, string> replacements = new Dictionary<string, string>();
        foreach (var requirement in requirements)
        {
            switch (requirement.RequirementType)
            {
                case RequirementType.PayItem:
                    if (targetedSlotState.m_YouHaveLabel != null)
                    {
                        // Only an inactive label is toggled, so a soft or hard currency price
                        // cannot hide a label that a HaveItem or a non-currency PayItem already
                        // showed.
                        if (!targetedSlotState.m_YouHaveLabel.gameObject.activeInHierarchy)
                        {
                            targetedSlotState.m_YouHaveLabel.gameObject.SetActive(!(requirement.NameId == "item_currency_soft" || requirement.NameId == "item_currency_hard"));
                        }

                        if (requirement.NameId != "item_currency_soft" && requirement.NameId != "item_currency_hard")
                        {
                            targetedSlotState.m_YouHaveLabel.UpdateValue(DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, requirement.NameId, string.Empty));
                        }
                    }

                    // The requirement value is truncated to an int for display.
                    targetedSlotState.m_PriceLabel.UpdateValue((int)requirement.Value);
                    break;
                case RequirementType.HaveItem:
                    if (targetedSlotState.m_YouHaveLabel != null)
                    {
                        targetedSlotState.m_YouHaveLabel.gameObject.SetActive(true);
                        targetedSlotState.m_YouHaveLabel.UpdateValue(DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, requirement.NameId, string.Empty));
                    }

                    break;
                case RequirementType.SetCooldown:
                    TimerBalancingData timerBalancingData = DIContainerBalancing.TimerBalancingDataProvider.GetBalancingData(requirement.NameId);
                    // Dictionary.Add throws if a second SetCooldown requirement adds the same key.
                    replacements.Add("{cooldownfinish}", DIContainer.NumberFormatProvider.GetDurationFormatHours(TimeSpan.FromSeconds(timerBalancingData.Duration), true));
                    break;
                case RequirementType.CooldownFinished:
                    TimerSharedGameData startTimer = null;
                    if (DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, requirement.NameId, string.Empty, out startTimer)
                        && targetedSlotState.m_TimerText != null)
                    {
                        // The callback uses m_parentUI, which SetOffer assigns before this method
                        // runs.
                        this.StartCoroutine(this.StartCountdown(startTimer, requirement.Value, targetedSlotState.m_TimerText, () =>
                        {
                            this.m_parentUI.StartRefreshUiTransition();
                        }));
                    }

                    break;
            }
        }

        // The key is the offer's loca id plus "_desc"; {cooldownfinish} is replaced only when a
        // SetCooldown requirement was present.
        targetedSlotState.m_DescriptionText.text = DIContainer.GetLocaService().Tr(offer.LocaId + "_desc", replacements);
    }

    private IEnumerator StartCountdown(TimerSharedGameData startTimer, float cooldown, TMPro.TextMeshProUGUI textLabel, Action callback)
    {
        // Polls every half second until the timer reports IsTrusted before its finish time is
        // read.
        while (!startTimer.IsTrusted)
        {
            yield return new WaitForSeconds(0.5f);
        }

        var targetTime = startTimer.GetFinishDateTime(DIContainer.Player.Inventory);
        textLabel.text = DIContainer.NumberFormatProvider.GetDurationFormatStandard(DIContainer.TimingService.TimeLeftUntil(targetTime), true);
        yield return new WaitForSeconds(1F);
        if (DIContainer.TimingService.IsAfter(targetTime))
        {
            callback();
        }
        else
        {
            // Each tick ends by starting a new coroutine with the same arguments, which checks
            // IsTrusted again and redraws the label.
            this.StartCoroutine(this.StartCountdown(startTimer, cooldown, textLabel, callback));
        }
    }
}
