/*
 * Shows the player's scout count against its maximum, animates changes to that count, and runs a
 * countdown to the next scout refresh. The panel may be shown only while the player holds either
 * of two unlock items. OnShown and OnStartRefresh both call UpdateScoutDisplay, which compares the
 * inventory with the last amount seen and then refreshes the label, the refresh controls and the
 * timer. UpdateTimerDisplay picks the first scout-refresh shop offer whose requirements pass,
 * other than its cooldown, and starts a countdown on that cooldown's timer. When the countdown
 * ends it calls TryFireForcedUpdate, which asks for an immediate scout update at most once per
 * m_delay.
 */
using System;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using UnityEngine;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using UnityEngine.UI;
using Bellanor.UI;

public class AvailableScoutsDisplay : BaseUIElement
{
	[SerializeField]
	[Header("Amount")]
	private Animator m_scoutAmountAnimator;

	[SerializeField]
	private TextMeshProUGUI m_scoutAmountLabel;

	[SerializeField]
	private TextMeshProUGUI m_scoutAmountDeltaLabel;

    [SerializeField]
    [Header("Refresh")]
    private TimerDisplay m_scoutRefreshTimerDisplay;

    [SerializeField]
    private GameObject m_scoutRefreshButton; 

    [SerializeField]
    private GameObject m_scoutRefreshTimer;

    [SerializeField]
    private Button m_scoutRefreshButtonOnWholeLabel;

    /// <summary>
    /// Amount shown at the last refresh; UpdateScoutDisplay uses it to work out how much the count
    /// changed.
    /// </summary>
    private int m_lastScoutAmount;

    /// <summary>
    /// Set when a timer refresh is due while the object is inactive; OnEnable runs it and clears
    /// it.
    /// </summary>
    private bool m_scheduledUpdateTimer;
    private bool m_shownOnce;
    /// <summary>
    /// Timestamp of the last forced update request; starting at 0 lets the first request through.
    /// </summary>
    private long m_lastFiredForcedUpdate;
    /// <summary>
    /// Minimum gap between forced update requests, in the units of
    /// TimingService.GetCurrentTimestamp.
    /// </summary>
    private long m_delay = 10;
    public override bool IsShowAllowed
    {
        get
        {
            return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_random_markers") > 0 || DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_tutorial_random_marker") > 0;
        }
    }


    protected override void Awake()
    {
        base.Awake();
        // Registers this instance so other code can find it through the registry; OnDestroy
        // removes it by type.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    private void OnEnable()
    {
        if (m_scheduledUpdateTimer)
        {
            m_scheduledUpdateTimer = false;
            UpdateTimerDisplay();
        }
    }


    public void OnDestroy()
    {
        // During shutdown the registry may already be gone, so the removal is skipped.
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<AvailableScoutsDisplay>();
        }
    }

    public override void OnShown(string substate)
    {
        base.OnShown(substate);

        if (!m_shownOnce)
        {
            m_shownOnce = true;
            // Seeding the last amount on the first show means the UpdateScoutDisplay call below
            // sees no change, so no delta animation or sound plays for the starting amount.
            m_lastScoutAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_scout");
            SetScoutAmount(m_lastScoutAmount);

            var scoutCapacityReached = DIContainerLogic.InventoryService.HasReachedItemMaximumAmount(DIContainer.Player.Inventory, 0, "item_currency_scout");
            m_scoutRefreshButton.SetActive(true);
            m_scoutRefreshTimer.SetActive(!scoutCapacityReached);
            // A timer display cannot be started on an inactive object, so the update is deferred
            // to OnEnable.
            if (gameObject.activeInHierarchy)
            {
                this.UpdateTimerDisplay();
            }
            else
            {
                m_scheduledUpdateTimer = true;
            }
        }  
        
        UpdateScoutDisplay();        
    }

    public override void OnStartRefresh(string substate)
    {
        base.OnStartRefresh(substate);
        this.UpdateScoutDisplay();
    }

    private void SetScoutAmount(int scoutAmount)
    {
        if (m_scoutAmountLabel == null)
        {
            return;
        }

        m_scoutAmountLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(scoutAmount) + "/" + DIContainer.NumberFormatProvider.GetResourceAmountFormat(DIContainerLogic.InventoryService.GetItemMaximumAmount(DIContainer.Player.Inventory, "item_currency_scout"));
    }

    public void UpdateScoutDisplay()
    {
        if (m_scoutAmountLabel == null || m_scoutAmountDeltaLabel == null)
        {
            return;
        }

        var currentScoutAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_scout");

        if (currentScoutAmount != m_lastScoutAmount)
        {
            var deltaValue = currentScoutAmount - m_lastScoutAmount;

            // The sound plays only for a gain of two or more; for example, going from 3 to 5 gives
            // a delta of 2 and plays it. A gain of 1 or a loss (shown as "-1") only sets the delta
            // label and the animation trigger.
            if (deltaValue > 1)
            {       
                DIContainer.GetAudioManager().PlayFromAsset("UI_Spawn_Scout");
            }

            m_scoutAmountDeltaLabel.text = deltaValue.ToString();
            m_scoutAmountAnimator.SetTrigger("Update");
        }

        SetScoutAmount(currentScoutAmount);

        m_lastScoutAmount = currentScoutAmount;
       
        var scoutCapacityReached = DIContainerLogic.InventoryService.HasReachedItemMaximumAmount(DIContainer.Player.Inventory, 0, "item_currency_scout");

        // The refresh button and timer are hidden once scout capacity is reached, because no
        // refresh is pending then.
        m_scoutRefreshButton.SetActive(!scoutCapacityReached);

        m_scoutRefreshButtonOnWholeLabel.interactable = true;

        m_scoutRefreshTimer.SetActive(!scoutCapacityReached);

        if (this.gameObject.activeInHierarchy)
        {
            UpdateTimerDisplay();
        }
        else
        {
            m_scheduledUpdateTimer = true;
        }
    }

    private void UpdateTimerDisplay()
    {
        List<PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData> shopOffers = DIContainerLogic.ShopService.GetAllShopOffers("shop_scout_regular_update", false);

        Requirement timerRequirement = null;

        bool foundRefreshOffer = false;
        foreach (var shopOffer in shopOffers)
        {
            // The requirements are copied so that removing the cooldown entry leaves the offer
            // data untouched.
            var remainingRequirements = new List<Requirement>(shopOffer.ShowRequirements);
            // Scans from the end, so if an offer has several cooldown requirements, the last one
            // is the timer.
            for (int i = remainingRequirements.Count - 1; i >= 0; i--)
            {
                if (remainingRequirements[i].RequirementType == RequirementType.CooldownActive)
                {
                    timerRequirement = remainingRequirements[i];
                    remainingRequirements.RemoveAt(i);
                    break;
                }
            }

            // The cooldown is left out of the check, so an offer still counts while its cooldown
            // runs; the first offer that passes ends the search.
            if (DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, remainingRequirements) == true)
            {
                foundRefreshOffer = true;
                break;
            }
        }

        if (shopOffers.Count <= 0 || foundRefreshOffer == false )
        {
            return;
        }
        if (timerRequirement == null)
        {
            return;
        }

        TimerSharedGameData timer;
        if (DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, timerRequirement.NameId, string.Empty, out timer))
        {
            // The countdown calls TryFireForcedUpdate when the timer runs out.
            m_scoutRefreshTimerDisplay.StartCountDown(timer, TimerDisplayMode.Detailed, TryFireForcedUpdate);
        }
    }

    private void TryFireForcedUpdate()
    {
        // Throttle: with m_delay 10 and a last request at 1000, calls before 1010 return early,
        // and a call at 1010 goes through.
        if (m_lastFiredForcedUpdate + m_delay > DIContainer.TimingService.GetCurrentTimestamp())
        {
            return;
        }
        DIContainer.CronJobInvoker.InvokeManagedFrequentUpdateJob(new List<FrequentUpdateJob> { FrequentUpdateJob.UpdateScouts });
        m_lastFiredForcedUpdate = DIContainer.TimingService.GetCurrentTimestamp();
    }

    public void SetScouting(bool flag)
    {
        // m_Animator is inherited from BaseUIElement; "Scouting" is an animator bool parameter.
        m_Animator.SetBool("Scouting", flag);
    }

    public bool GetScouting()
    {
        return m_Animator.GetBool("Scouting");
    }
}
