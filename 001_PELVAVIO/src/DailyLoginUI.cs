/*
 * Runs the daily login calendar screen: it fetches the calendar from the server, builds a bar with
 * one small reward element per loot day, fills the large special-day rewards, shows the next
 * reward, and lets the player claim it. It can also offer a rewarded video ad for the claim.
 * `m_Calendar` is shared state. Its `Progression` is the number of days already claimed and also
 * the index of the next day's entry in `DailyLoot`. Every server response replaces `m_Calendar`,
 * and the views are then redrawn from it. The `m_embedded` flag changes the flow: embedded, it
 * builds the calendar as soon as the data arrives, drives a claim bubble animator, claims on its
 * own after an ad, and retries failed claims without the player. Otherwise it relies on buttons.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using TMPro;
using UnityEngine;
using System;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using Chimera.PiggyMonetizationPlus;

/// <summary>
/// Screen controller. The `Invoke` by name in `InitCalendar` needs the parameterless public
/// `SetActiveReward` to exist.
/// </summary>
public class DailyLoginUI : BaseUIScene
{
    [SerializeField]
    private Transform m_rewardBarRoot;
    [SerializeField]
    private GameObject m_rewardSmallPrefab;
    /// <summary>
    /// One element per `DailyLoot` entry, in order. `Progression` is used directly as an index into
    /// this list.
    /// </summary>
    private List<SmallRewardElement> m_dailyRewardList = new List<SmallRewardElement>();
    [SerializeField]
    private GameObject m_buttonClaim;
    [SerializeField]
    private GameObject m_buttonVideoAd;
    [SerializeField]
    private GameObject m_buttonContinue;
    /// <summary>
    /// Overlay element that is moved and resized onto the current day's element and shows that
    /// day's model.
    /// </summary>
    [SerializeField]
    private SmallRewardElement m_activeReward;
    [SerializeField]
    private TextMeshProUGUI m_daysLeftLabel;
    [SerializeField]
    private TextMeshProUGUI m_speechBubbleLabel;
    [SerializeField]
    private Transform m_lootDisplayAnchor;
    /// <summary>
    /// Paired by index with `m_Calendar.SpecialLootDays`, so that list needs at least as many
    /// entries as this one.
    /// </summary>
    [SerializeField]
    private List<LargeRewardElement> m_specialRewardList;

    /// <summary>
    /// Replaced by each calendar or claim response. When null, `SetData` and `RefreshDayCount` skip
    /// their calendar work.
    /// </summary>
    public PELVAVIO.Shared.vLatest.SharedDataObjects.DailyLoginSharedDataObject m_Calendar;

    /// <summary>
    /// When set, the calendar builds as soon as data arrives, the claim bubble replaces the video
    /// ad button, and failed claims retry without the player.
    /// </summary>
    [Space(5)]
    [SerializeField]
    private bool m_embedded;
    [ShowIfEnabled("m_embedded")]
    [SerializeField]
    private Animator m_nextClaimBubbleAnimator;
    /// <summary>
    /// Number of `NoInternet` claim failures that are retried before the screen closes itself.
    /// </summary>
    [SerializeField]
    private int m_retryRequestMaximum = 2;
    /// <summary>
    /// Count of claim retries already made after `NoInternet` errors; compared with
    /// `m_retryRequestMaximum`.
    /// </summary>
    private int serverRequests;
    /// <summary>
    /// Set in both ad outcome handlers. While true, the ad offer is not shown again.
    /// </summary>
    private bool m_videoAdWatchedToday;
    /// <summary>
    /// True from `WatchAd` until an ad outcome handler runs. The pause and focus callbacks use it
    /// to spot an ad that never reported back.
    /// </summary>
    private bool m_addWatchingNow;

    protected override void Awake()
    {
        base.Awake();
        // Kept so that `LargeRewardElement.SetData` can reach this child's render texture manager.
        this.AssociatedUIChild = this.m_uiChild;
    }

    public UIChild AssociatedUIChild { get; set; }

    public void OnDestroy()
    {
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        // Registers this instance so other code can get it through `GetMonoBehaviour`. It is
        // removed again when the remove transition starts.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<DailyLoginUI>(this);

        base.StartAddUiStateTransition(_eMenuTransition);
        SetSubstate("Default");
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartRemoveUiStateTransition(_eMenuTransition);
        MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<DailyLoginUI>();
    }

    /// <summary>
    /// Resets the screen for a fresh calendar request: old bar elements are destroyed, the claim
    /// button is shown and the video ad and continue buttons are hidden.
    /// </summary>
    public void SetData()
    {
        foreach (var child in m_dailyRewardList)
        {
            Destroy(child.gameObject);
        }

        m_dailyRewardList.Clear();

        // The callback replaces `m_Calendar`. The check at the end of this method uses whatever
        // calendar is set once this call returns.
        DIContainerWeb.LogicLayer.GetDailyLoginCalendar(OnCalendarReceived);

        if (m_buttonVideoAd != null)
        {
            m_buttonVideoAd.SetActive(false);
        }

        if (m_buttonContinue != null)
        {
            m_buttonContinue.SetActive(false);
        }

        if (m_buttonClaim != null)
        {
            m_buttonClaim.SetActive(true);
        }

        if (anim != null)
        {
            anim.SetBool("OkVisible", false);
        }

        RefreshDayCount();

        // In the non-embedded flow, the calendar is built here from the calendar already held, if
        // any.
        if (m_Calendar != null)
            InitCalendar();
    }

    private void InitCalendar()
    {
        CreateRewardBar();
        UpdateSpecialLoot();

        SetButtonLoot(m_lootDisplayAnchor);

        RefreshDayCount();

        // The call is made later by name, 0.25 s after embedded builds and 0.1 s otherwise. It
        // resolves to the parameterless overload, which activates the reward.
        Invoke("SetActiveReward", m_embedded ? 0.25f : 0.1f);
    }

    /// <summary>
    /// Stops on a server error or a missing calendar and leaves `m_Calendar` as it was. Otherwise
    /// it applies the response to the player before storing the calendar.
    /// </summary>
    public void OnCalendarReceived(UpdateDailyLoginCalenderSharedDataObject calendarData)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(calendarData.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching daily login calendar: " + calendarData.ServerError);
            return;
        }

        if (calendarData.DailyLoginCalender == null)
        {
            return;
        }

        calendarData.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        m_Calendar = calendarData.DailyLoginCalender;

        // Only the embedded flow builds on arrival. The other flow builds in `SetData`.
        if (m_embedded)
        {
            InitCalendar();
        }
    }

    /// <summary>
    /// Reapplies claimed and big-reward states to the existing elements without rebuilding them.
    /// </summary>
    private void UpdateRewardBar()
    {
        for (int i = 0; i < m_dailyRewardList.Count; i++)
        {
            SmallRewardElement obj = m_dailyRewardList[i];
            // Element indices are 0-based and special days are 1-based. With `Progression` 3,
            // elements 0 to 2 are claimed, and element 6 is big if day 7 is special.
            obj.RefreshState(i < m_Calendar.Progression, m_Calendar.SpecialLootDays.Contains(i + 1));
        }
    }

    /// <summary>
    /// Rebuilds the bar from scratch, one prefab instance per `DailyLoot` entry.
    /// </summary>
    private void CreateRewardBar()
    {
        // Destroys every child under the root, not just the ones tracked in `m_dailyRewardList`.
        foreach (Transform child in m_rewardBarRoot)
        {
            Destroy(child.gameObject);
        }

        m_dailyRewardList.Clear();

        for (int i = 0; i < m_Calendar.DailyLoot.Count; i++)
        {
            GameObject obj = Instantiate(m_rewardSmallPrefab);
            obj.transform.SetParent(m_rewardBarRoot);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;

            var element = obj.GetComponent<SmallRewardElement>();

            // This is ugly since it returns the IInventoryItemSharedGameData in a list, but it works for this case and only gets one item.
            IInventoryItemSharedGameData invItem = null;
            foreach (IInventoryItemSharedGameData item in DIContainerLogic.LootService.GetItemsFromLoot(new List<LootDropResult> {m_Calendar.DailyLoot[i]}, true))
            {
                invItem = item;
                break;
            }

            // When the loot yields no item, the element still gets added without data, so list
            // indices stay in step with `DailyLoot`.
            if (invItem != null)
            {
                element.SetData(invItem);
            }
            element.RefreshState(i < m_Calendar.Progression, m_Calendar.SpecialLootDays.Contains(i + 1));

            m_dailyRewardList.Add(element);
        }
    }

    /// <summary>
    /// Shows the next day's reward, `DailyLoot[Progression]`, under `lootRoot`. Flocker rewards use
    /// the `Loot_Flocker` display prefab; other items use the item asset factory.
    /// </summary>
    private void SetButtonLoot(Transform lootRoot)
    {
        foreach (Transform child in lootRoot)
        {
            Destroy(child.gameObject);
        }

        // Needs `Progression` to be less than the `DailyLoot` count and the loot to yield at least
        // one item.
        var itemList = DIContainerLogic.LootService.GetItemsFromLoot(new List<LootDropResult> { m_Calendar.DailyLoot[m_Calendar.Progression] }, true);

        var item = itemList[0];

        Transform lootTransform = null;
        
        if (item is FlockerSharedGameData)
        {
            GameObject loot = DIContainer.GetAssetProvider("AssetProviderItemsUI").GetObject("Loot_Flocker") as GameObject;
            loot = Instantiate(loot);

            var flocker = loot.GetComponent<FlockerUIItemDisplay>();

            flocker.SetItem(item);

            lootTransform = loot.transform;
        }
        else
        {
            var itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(item, ItemVisualizationType.UI);

            lootTransform = itemAsset.transform;
        }

        // Parenting is followed by resetting the local transform, so the asset sits at the anchor
        // with unit scale.
        lootTransform.SetParent(lootRoot);
        lootTransform.localPosition = Vector3.zero;
        lootTransform.localEulerAngles = Vector3.zero;
        lootTransform.localScale = Vector3.one;
    }

    /// <summary>
    /// Sets each large reward's state. With `Progression` 3, special day 2 is claimed, because 3
    /// &gt; 1. Special day 4 is claimable when not embedded, because 3 == 4 - 1. Special day 6 is
    /// neither.
    /// </summary>
    private void UpdateSpecialLoot()
    {
        for (int i = 0; i < m_specialRewardList.Count; i++)
        {
            // `DailyLoot[day - 1]` turns the 1-based special day into a loot index. The render key
            // `RewardBig` plus the index keeps each element's render separate.
            m_specialRewardList[i].SetData(m_Calendar.DailyLoot[m_Calendar.SpecialLootDays[i] - 1], m_Calendar.SpecialLootDays[i], m_Calendar.SpecialLootDays[i] <= m_Calendar.Progression, AssociatedUIChild, "RewardBig" + i);

            if (m_Calendar.Progression > m_Calendar.SpecialLootDays[i] - 1)
            {
                m_specialRewardList[i].SetClaimed();
            }
            else if (!m_embedded && m_Calendar.Progression == m_Calendar.SpecialLootDays[i] - 1)
            {
                m_specialRewardList[i].SetClaimable();
            }
        }
    }

    public void SetActiveReward()
    {
        SetActiveReward(true);
    }

    /// <summary>
    /// With `enableActiveReward`, the overlay is first snapped to the current day's element and
    /// copies its model and width. Nothing after the bounds check runs once every day is claimed.
    /// </summary>
    private void SetActiveReward(bool enableActiveReward)
    {
        if (enableActiveReward)
        {
            m_activeReward.transform.position = m_dailyRewardList[m_Calendar.Progression].transform.position;
            m_activeReward.SetData(m_dailyRewardList[m_Calendar.Progression].Model);
            m_activeReward.GetComponent<RectTransform>().SetWidth(m_dailyRewardList[m_Calendar.Progression].GetComponent<RectTransform>().GetWidth());
        }

        RectTransform activeRewardTransform = m_activeReward.GetComponent<RectTransform>();

        // `Progression` equal to the bar count means every day is claimed and there is no current
        // element to show.
        if (m_Calendar.Progression >= m_dailyRewardList.Count)
        {
            return;
        }

        var goalRewardTransform = m_dailyRewardList[m_Calendar.Progression].GetComponent<RectTransform>();
        var activeAnimator = m_activeReward.GetComponent<Animator>();

        activeRewardTransform.sizeDelta = goalRewardTransform.sizeDelta;

        // `Unclaim` fires on every call. The activate or deactivate trigger follows only outside
        // the embedded flow.
        activeAnimator.SetTrigger("Unclaim");

        if (!m_embedded)
        {
            var animator = m_activeReward.GetComponent<Animator>();
            animator.SetTrigger(enableActiveReward ? "Activate" : "Deactivate");
        }

        if (m_speechBubbleLabel != null)
        {
            var itemList = DIContainerLogic.LootService.GetItemsFromLoot(new List<LootDropResult> { m_Calendar.DailyLoot[m_Calendar.Progression] }, true);

            var item = itemList[0];

            Dictionary<string, string> ressplit = new Dictionary<string, string>();

            string s = string.Empty;

            // Flocker rewards fill `{reward}` with the flocker's localized name and `{stars}` with
            // its rarity stars. Other items fill only `{reward}`, using a different text key.
            if (item is FlockerSharedGameData)
            {
                FlockerSharedGameData flock = item as FlockerSharedGameData;
                ressplit.Add("{reward}", DIContainer.GetLocaService().Tr(flock.BalancingData.LocaBaseId + "_name"));
                ressplit.Add("{stars}", flock.BalancingData.RarityStars.ToString("0"));
                s = DIContainer.GetLocaService().Tr("dailyreward_flockerreward_desc", ressplit);
            }
            else
            {
                ressplit.Add("{reward}", item.ItemLocalizedName);
                s = DIContainer.GetLocaService().Tr("dailyreward_itemreward_desc", ressplit);
            }

            m_speechBubbleLabel.text = s;
        }

        if (m_embedded && m_nextClaimBubbleAnimator != null)
        {
            SetNextClaimBubble();
        }
    }

    /// <summary>
    /// Moves the bubble horizontally over the current day's element, picks its alignment, and shows
    /// the ad state only if the player can claim with an ad, none was watched, and the ad reports
    /// `Ready`.
    /// </summary>
    private void SetNextClaimBubble()
    {
        Vector3 targetPosition = m_nextClaimBubbleAnimator.transform.position;
        targetPosition.x = m_dailyRewardList[m_Calendar.Progression].transform.position.x;
        m_nextClaimBubbleAnimator.transform.position = targetPosition;

        // The side is chosen from the world-space x after the move. A position at or left of 0
        // counts as left.
        if (m_nextClaimBubbleAnimator.transform.position.x <= 0)
        {
            m_nextClaimBubbleAnimator.SetTrigger("LeftAligned");
        }
        else
        {
            m_nextClaimBubbleAnimator.SetTrigger("RightAligned");
        }

        bool showVideoBubble = DIContainer.Player.IsDailyLoginBonusClaimableWithAd(DIContainerLogic.InventoryService, m_Calendar);

        AdEntity refreshAdState;

        // Ad readiness is checked on the daily-calendar placement, the one WatchAd shows.
        DIContainerHatch.HatchAdsManager.TryGetAdState("RewardVideo.Dailycalendar", out refreshAdState);

        // All four conditions are needed. If the ad state lookup fails, the state stays null and
        // the normal bubble is shown.
        if (!m_videoAdWatchedToday && showVideoBubble && refreshAdState != null && refreshAdState.status == "Ready")
        {
            m_nextClaimBubbleAnimator.SetTrigger("State_Ad");
        }
        else
        {
            m_nextClaimBubbleAnimator.SetTrigger("State_Normal");
        }
    }

    /// <summary>
    /// Marks an ad as in progress and hides the continue button. It also clears the ad offer from
    /// the bubble or the video ad button, depending on the flow.
    /// </summary>
    public void WatchAd()
    {
        m_addWatchingNow = true;

        if (m_buttonContinue != null)
        {
            m_buttonContinue.SetActive(false);
        }

        if (m_embedded)
        {
            m_nextClaimBubbleAnimator.SetTrigger("State_Normal");
        }
        else if (m_buttonVideoAd != null)
        {
            m_buttonVideoAd.SetActive(false);
        }

        DIContainerHatch.HatchAdsManager.ShowAd("RewardVideo.Dailycalendar");
    }

    /// <summary>
    /// Re-shows the claim button. In the embedded flow it then claims at once, which passes the
    /// active-button check in `CollectReward`.
    /// </summary>
    public void WatchAdSuccessful()
    {
        m_addWatchingNow = false;
        m_videoAdWatchedToday = true;

        if (m_buttonClaim != null)
        {
            m_buttonClaim.SetActive(true);
        }

        if (m_embedded)
        {
            CollectReward();
        }
    }

    /// <summary>
    /// Also counts the ad as watched. `SetDataAfterClaim` therefore takes its no-ad branch and
    /// shows the claimed state.
    /// </summary>
    public void WatchAdFailed()
    {
        m_addWatchingNow = false;
        m_videoAdWatchedToday = true;

        if (m_buttonClaim != null)
        {
            m_buttonClaim.SetActive(true);
        }

        SetDataAfterClaim();
    }

    /// <summary>
    /// The pause callback with false means the app resumed. If the ad flag is still set at that
    /// point, no outcome arrived, and the ad is treated as failed.
    /// </summary>
    public void OnApplicationPause(bool flag)
    {
        if (!flag && m_addWatchingNow)
        {
            WatchAdFailed();
        }
    }

    /// <summary>
    /// Focus regained while the ad flag is still set is treated as a failed ad, the same way as a
    /// resume.
    /// </summary>
    public void OnApplicationFocus(bool flag)
    {
        if (flag && m_addWatchingNow)
        {
            WatchAdFailed();
        }
    }

    /// <summary>
    /// Sends the claim request. The claim button works as a lock: it is hidden before the request,
    /// so a second call returns early until something shows it again.
    /// </summary>
    public void CollectReward()
    {
        // With no claim button assigned, this check is skipped and every call sends a request.
        if (m_buttonClaim != null && !m_buttonClaim.activeInHierarchy)
        {
            return;
        }

        if (m_buttonClaim != null)
        {
            m_buttonClaim.SetActive(false);
        }

        DIContainerWeb.LogicLayer.ClaimDailyLoginReward(OnClaimReward);
    }

    /// <summary>
    /// On error: `NoInternet` retries, and `InvalidToken` or `Critical` close the screen. Other
    /// errors just return. On success it plays the claim animations and then stores the new
    /// calendar.
    /// </summary>
    public void OnClaimReward(UpdateDailyLoginCalenderSharedDataObject result)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while claiming daily login reward: " + result.ServerError);
            switch (result.ServerError)
            {

                case PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.NoInternet:

                    // With the default maximum of 2, the first two `NoInternet` failures retry and
                    // the third closes the screen.
                    if (serverRequests >= m_retryRequestMaximum)
                    {
                        m_uiChild.RemoveCurrentUiState();
                        return;
                    }
                    else
                    {
                        serverRequests++;
                        // The embedded flow retries at once. The other flow re-shows the claim
                        // button so the player can try again.
                        if (m_embedded)
                        {
                            DIContainerWeb.LogicLayer.ClaimDailyLoginReward(OnClaimReward);
                        }
                        else if (m_buttonClaim != null)
                        {
                            m_buttonClaim.SetActive(true);
                        }
                    }
                    break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.InvalidToken:
                case PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.Critical:
                    m_uiChild.RemoveCurrentUiState();
                    break;
            }
            return;
        }

        // These animations run before `m_Calendar` is replaced, so `Progression` still points at
        // the day just claimed.
        if (m_activeReward != null)
        {
            m_activeReward.GetComponent<Animator>().SetTrigger("Claim");
        }

        m_dailyRewardList[m_Calendar.Progression].GetComponent<Animator>().SetTrigger("Claimed");

        for (int i = 0; i < m_specialRewardList.Count; i++)
        {
            if (m_Calendar.Progression == m_Calendar.SpecialLootDays[i] - 1)
            {
                m_specialRewardList[i].Claim();
            }
        }

        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        // After this, `Progression` points at the next day, or equals the bar count once all days
        // are claimed.
        m_Calendar = result.DailyLoginCalender;

        // Refreshes the currency display for each currency the claim changed, keyed by currency.
        foreach (var entry in result.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + entry.Key);
        }

        // The bounds check keeps `SetNextClaimBubble` from indexing past the last element.
        if (m_embedded && m_Calendar.Progression < m_dailyRewardList.Count)
        {
            SetNextClaimBubble();
        }
    }

    public bool IsOkVisible()
    {
        return m_buttonContinue.activeInHierarchy;
    }

    /// <summary>
    /// Redraws the bar and special rewards from the stored calendar, then either offers the video
    /// ad or shows the claimed state. In both cases it shows the continue button, reports analytics
    /// and updates the day count.
    /// </summary>
    public void SetDataAfterClaim()
    {
        UpdateRewardBar();
        UpdateSpecialLoot();

        bool showVideoBubble = DIContainer.Player.IsDailyLoginBonusClaimableWithAd(DIContainerLogic.InventoryService, m_Calendar);

        AdEntity refreshAdState;

        DIContainerHatch.HatchAdsManager.TryGetAdState("RewardVideo.Dailycalendar", out refreshAdState);

        // Same ad conditions as `SetNextClaimBubble`. When they hold, the video ad button replaces
        // the claim button.
        if (!m_videoAdWatchedToday && showVideoBubble && refreshAdState != null && refreshAdState.status == "Ready")
        {
            if (m_buttonVideoAd != null)
            {
                m_buttonVideoAd.SetActive(true);
            }

            if (m_buttonClaim != null)
            {
                m_buttonClaim.SetActive(false);
            }

            if (anim != null)
            {
                anim.SetBool("OKVisible", true);
            }

            SetActiveReward();
        }
        else
        {
            if (m_buttonVideoAd != null)
            {
                m_buttonVideoAd.SetActive(false);
            }

            if (m_buttonClaim)
            {
                m_buttonClaim.SetActive(false);
            }

            if (anim != null)
            {
                anim.SetBool("OKVisible", true);
            }

            // Only the shared tail runs here, since the false flag skips the snapping to the
            // current element.
            SetActiveReward(false);

            if (m_speechBubbleLabel != null)
            {
                // The second argument is presumably the text used when the key cannot be
                // translated.
                m_speechBubbleLabel.text = DIContainer.GetLocaService().Tr("dailyreward_rewarddisplay_rewardclaimed_desc", "Thanks for tuning in today! Come back tomorrow for another great reward!");
            }
        }

        if (m_buttonContinue != null)
        {
            m_buttonContinue.SetActive(true);
        }

        // An analytics exception is logged and swallowed, so `RefreshDayCount` still runs.
        try
        {
            DIContainer.GetAnalyticsHelper().TrackDailyLoginAnalytics(m_Calendar, DIContainer.Player);
        }
        catch
        {
            Debug.LogError("Exception while trying to log analytics");
        }

        RefreshDayCount();
    }

    /// <summary>
    /// Shows the days left based on how many times the day counter timer has finished in the
    /// player's inventory. It returns early when no calendar is held.
    /// </summary>
    private void RefreshDayCount()
    {
        TimerSharedGameData dayCounter = null;

        if (m_Calendar == null)
            return;

        // If the timer is missing, a local one is built from the calendar's start date and used
        // for this count.
        if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_dailylogin_day_counter", string.Empty, out dayCounter))
        {
            Debug.LogError("create timer because it was not found in profile");

            dayCounter = new TimerSharedGameData("timer_dailylogin_day_counter", string.Empty, m_Calendar.StartDate, DIContainerLogic.InventoryService, DIContainer.TimingService);
        }

        if (m_Calendar == null)
        {
            Debug.LogError("Calendar is null");
        }
        else if (m_Calendar.DailyLoot == null)
        {
            Debug.LogError("Daily Loot is null");
        }

        if (DIContainer.Player == null)
        {
            Debug.LogError("player is null");
        }
        else if (DIContainer.Player.Inventory == null)
        {
            Debug.LogError("Inventory is null");
        }

        // Days left after today. For example, with 7 loot days and 2 finished, this shows 7 - 2 -
        // 1 = 4, and 0 once finished reaches the count.
        int daysLeft = Mathf.Max(m_Calendar.DailyLoot.Count - dayCounter.GetTimesFinished(DIContainer.Player.Inventory) - 1, 0);

        m_daysLeftLabel.text = daysLeft.ToString("0");
    }
}

/// <summary>
/// Large display for a special-day reward. It renders the reward as a flocker model into a raw
/// image, shows its rarity stars and claimed mark, and plays claim animations.
/// </summary>
public class LargeRewardElement : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_dayLabel;
    [SerializeField]
    private GameObject m_checkMark;
    [SerializeField]
    private RawImage m_renderImage;
    [SerializeField]
    private List<GameObject> m_starList;
    [SerializeField]
    private TextMeshProUGUI m_valueLabel;

    private PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData m_flockerModel;

    internal void SetData(PELVAVIO.Shared.vLatest.Generic.LootDropResult lootDropResult, int day, bool claimed, Chimera.UI.UIChild uiChild, string renderManager)
    {
        m_dayLabel.text = day.ToString();

        m_checkMark.SetActive(claimed);
        
        var itemList = DIContainerLogic.LootService.GetItemsFromLoot(new List<LootDropResult> { lootDropResult }, true);

        // Builds a flocker model from the first loot item's name id, so the special-day loot needs
        // to yield at least one item with flocker balancing.
        m_flockerModel = new FlockerSharedGameData(itemList.FirstOrDefault().ItemBalancing.NameId, DIContainerBalancing.FlockerBalancingDataProvider);

        uiChild.m_RenderTextureManager.RenderContent(renderManager, 0, new List<ContentNameAndModelPair> { new ContentNameAndModelPair(itemList[0].ItemAssetName + "_UI", m_flockerModel) }, m_renderImage);

        m_valueLabel.text = string.Empty;

        // Stars up to the rarity are shown. With 3 rarity stars and 5 star objects, the first
        // three are active and the last two are hidden.
        for (int i = 0; i < m_starList.Count; i++)
        {
            m_starList[i].SetActive(i < m_flockerModel.BalancingData.RarityStars);
        }

        m_checkMark.SetActive(claimed);
    }

    internal void SetClaimed()
    {
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetTrigger("Claimed");
        }
    }

    internal void SetClaimable()
    {
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetTrigger("Claimable");
        }
    }

    internal void Claim()
    {
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetTrigger("Claim");
        }
    }

    public void OpenFlockerDetails()
    {
        if (m_flockerModel == null)
        {
            return;
        }

        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        UIChild uiChild = uiRoot.GetUiChildForState("FlockerDetails");

        // The state is added before the `FlockerDetailsUI` lookup, so the lookup happens after the
        // add transition has started.
        uiRoot.AddUiState("FlockerDetails");
        FlockerDetailsUI ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();
        ui.SetData(m_flockerModel.BalancingData);
    }
}

/// <summary>
/// Small bar element for one loot day. It holds the item model, sets its icon and drives its
/// animator states.
/// </summary>
public class SmallRewardElement : MonoBehaviour
{
    private Animator m_animator;
    [SerializeField]
    private Image m_Icon;

    private PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData m_model;
    public PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData Model
    {
        get { return m_model; }
        private set { m_model = value; }
    }

    public void SetData(PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData item)
    {
        Model = item;

        var tex = m_Icon.GetComponent<IconPlacementHandler>();

        // The icon is set only when an `IconPlacementHandler` is present. Flockers get the gift
        // sprite; other items get a sprite named from their asset base id.
        if (tex)
        {
            if (item is FlockerSharedGameData)
            {
                m_Icon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_MessageType_Gift") as Sprite;

                tex.SetIcon(m_Icon.sprite);
            }
            else
            {
                m_Icon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(tex.GetIconNameAdjustments(item.ItemBalancing.AssetBaseId)) as Sprite;

                tex.SetIcon(m_Icon.sprite);
            }
        }
    }

    /// <summary>
    /// `Claimed` is triggered only when true, so this method never resets a claimed look.
    /// `IsBigReward` is set on every call.
    /// </summary>
    public void RefreshState(bool claimed, bool specialLoot)
    {
        m_animator = GetComponent<Animator>();
        if (m_animator)
        {
            if (claimed)
            {
                m_animator.SetTrigger("Claimed");
            }
            m_animator.SetBool("IsBigReward", specialLoot);
        }
    }
}
