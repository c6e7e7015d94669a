using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.BalancingData;

using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

/// <summary>
/// Runs the gacha hut screen. It fills roll options from the "shop_gacha" offers and buys an offer
/// on the server. It then steps through the hatched flockers one at a time, while CoreTownState
/// plays the eggs in the town scene.
/// </summary>
public class GachaHutUI : BaseUIScene
{
    [SerializeField] private List<GachaCurrencyDisplay> m_currencies = new List<GachaCurrencyDisplay>();
	/// <summary>
	/// Slots 0 to 2 take offers by list position in Init. Slot 3 is the reward-video option: Init
	/// skips it, and the reward verification callbacks drive it.
	/// </summary>
	[SerializeField] private List<GachaRollOption> m_rollOptions = new List<GachaRollOption>();
	[SerializeField] private GameObject m_videoGachaButton;
	/// <summary>
	/// FinishCurrentHatch clears this. When a purchase yields more than one flocker,
	/// FinishCurrentHatch only continues while it is true. EvaluateHatchingProcessFast sets it back
	/// to true once a result is shown.
	/// </summary>
	public bool m_WaitForHatch = true;
	/// <summary>
	/// While this is true, the hatch coroutines keep looping and FinishCurrentHatch returns at
	/// once. Inside this class only EvaluateHatchingProcessFast clears it.
	/// </summary>
	public bool m_WaitForHatchExplosion = false;
	[SerializeField] private TextMeshProUGUI m_FlockerName;
	[SerializeField] private Animator m_RarityStarsAnimator;
    /// <summary>
    /// Index 0 shows the newest preview. UpdateFlockerPreviewPicture moves each older sprite up one
    /// index before it loads a new one.
    /// </summary>
    [SerializeField] private List<Image> m_flockerPreviewImage; 
    /// <summary>
    /// Five star objects for the newest preview. Both star lists are indexed 0 to 4 with no count
    /// check, so each needs at least five entries.
    /// </summary>
    [SerializeField] List<GameObject> m_flcokerPreviewStars = new List<GameObject>();
    [SerializeField] List<GameObject> m_flcokerPreviewStarsOld = new List<GameObject>();
    [SerializeField] private AnimatedToggle m_startUpState;
    [SerializeField] private Animator m_rollOptionsAnimator;
    [SerializeField] private List<AnimatedToggle> m_eggSlotToggles = new List<AnimatedToggle>();



    [SerializeField] private List<Transform> m_eggAnchors;
    /// <summary>
    /// Holds the result of the current purchase. Inventory flockers come first, sorted; flockers
    /// built from gift messages are appended after them.
    /// </summary>
    List<FlockerSharedGameData> m_hatchedFlockers = new List<FlockerSharedGameData>();
    List<string> m_currentFlockerPreviewList = new List<string>();
    /// <summary>
    /// Its positions match m_rollOptions slots. An offer at index i is only bought if its SlotId is
    /// i + 1.
    /// </summary>
    List<PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData> m_currentGachaOffersList;
    private bool m_firstGachaHatch = false;
    private bool IsBuying = false;
    /// <summary>
    /// Slot 0 picks the premium egg visualization in the slow hatch path. Slot 2 picks the fast
    /// path.
    /// </summary>
    private int m_lastPressedSlot;
    /// <summary>
    /// The index in m_hatchedFlockers of the flocker to show next. FinishCurrentHatch compares it
    /// with the list count to decide whether to continue or finish.
    /// </summary>
    private int m_currentHatchIndex;
    /// <summary>
    /// When set, the next hatch coroutine fires "EndHatching", resets this flag and stops before
    /// showing a flocker.
    /// </summary>
    private bool m_abortHatchingProcess = false;
    /// <summary>
    /// Holds the number of inventory flockers, which is also the first index of the
    /// message-delivered flockers. Example: 2 inventory flockers and 1 gift give a value of 2, so
    /// the inventory-full popup appears when index 2 is hatched.
    /// </summary>
    private int m_indexOfSentByMessageFlockers;
    /// <summary>
    /// The next position to read in the current preview list. It wraps to 0 once it reaches the
    /// list count.
    /// </summary>
    private int m_flockerPreviewIndex;
    /// <summary>
    /// Starts as Failed. A purchase sets it to Running, and the server callback sets Succesfull or
    /// Failed. The hatch coroutines poll it and only go on at Succesfull.
    /// </summary>
    private CriticalCoroutineRunningState m_runningState = CriticalCoroutineRunningState.Failed;
    private bool m_showGachaResult = false;
    List<string> m_flockerPreviewListSocial = new List<string>();
    List<string> m_flockerPreviewListPremium = new List<string>();
    /// <summary>
    /// Set when hatching ends, so all buy and close buttons stay blocked. EggsEnteredDelayed clears
    /// it.
    /// </summary>
    private bool m_waitForEggsEntered;

    /// <summary>
    /// Decided in StartAddUiStateTransition: true when the player holds no "item_unlock_gacha".
    /// Init passes it to each roll option.
    /// </summary>
    public bool IsFirstGachaRoll()
    {
        return m_firstGachaHatch;
    }

    /// <summary>
    /// Registers this instance so that other components can look it up by type through the
    /// registry.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<GachaHutUI>(this);
    }

    /// <summary>
    /// Checks the registry instance for null before unregistering.
    /// </summary>
    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<GachaHutUI>();
        }
    }

    /// <summary>
    /// Each frame, sets every egg anchor's local X rotation to zero and keeps Y and Z. Example:
    /// (30, 90, 5) becomes (0, 90, 5).
    /// </summary>
    public void Update()
    {
        foreach (Transform eggAnchor in m_eggAnchors)
        {
            Vector3 tempRot = eggAnchor.localEulerAngles;
            tempRot.x = 0.0f;
            eggAnchor.localEulerAngles = tempRot;
        }
    }

	/// <summary>
	/// Runs each time the screen is added. The first-roll flag must be computed before Init,
	/// because Init hands it to the roll options. The premium tab is then selected as the default.
	/// </summary>
	public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        SetSubstate("Default");
        // A count of zero or less counts as a first roll.
        m_firstGachaHatch = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_gacha", string.Empty) <= 0 ? true : false;
        Init();
        SetPremiumState();
    }

    /// <summary>
    /// Polls the "Visibility" layer each frame until its state has the name or tag "Visible". It
    /// then turns off the gacha exterior and town camera and waits 0.5 s before reporting the add
    /// as finished.
    /// </summary>
    protected override IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
    {
		if (anim.runtimeAnimatorController != null)
		{
			yield return null;
			anim.SetTrigger("Show");
			// Turned on only when a reference is assigned.
			if (m_impacter != null)
			{
				m_impacter.enabled = true;
			}
			AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));
			while (!stateInfo.IsName("Visible") && !stateInfo.IsTag("Visible"))
			{
				yield return null;
				stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));
			}
		}
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().DisableGachaExteriorAndTownCamera();
        yield return new WaitForSeconds(0.5f);
        m_uiChild.OnAddFinished();
    }

    /// <summary>
    /// Assigns the list by reference, so the next preview update cycles through the social list.
    /// </summary>
    public void SetSocialPreview()
    {
        m_currentFlockerPreviewList = m_flockerPreviewListSocial;
    }

    public void SetPremiumPreview()
    {
        m_currentFlockerPreviewList = m_flockerPreviewListPremium;
    }

    /// <summary>
    /// A timeout of 0 with an ad that is not "Ready" disables the video option, asks for a new ad
    /// and retries the check after 1 s. In every other case the timeout becomes the duration of a
    /// "timer_gacha_video" timer that starts now. The timer is handed to the notification manager
    /// and to the video option, and the attention marker on slot 0 is turned off.
    /// </summary>
    public void OnVerifySucess(string productId, int timeout)
    {
        if (timeout == 0)
        {
            string adState = DIContainerHatch.HatchAdsManager.GetAdState("RewardVideo.Gacha");
            if (adState != "Ready")
            {
                m_rollOptions[3].DeactivateButtonsAndLabels();
                DIContainerHatch.HatchAdsManager.RefreshAd("RewardVideo.Gacha");
                Invoke("UpdateVideoGachaStatus", 1.0f);
                return;
            }
        }
        TimerSharedGameData timerSharedGameData = new TimerSharedGameData("timer_gacha_video", string.Empty, DIContainer.TimingService.GetCurrentTimestamp(), DIContainerLogic.InventoryService, DIContainer.TimingService);
        timerSharedGameData.SetDuration(timeout);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<NotificationMgr>().SetPremiumGachaTimer(timerSharedGameData);
            m_rollOptions[3].OverrideTimer(timerSharedGameData);
            m_rollOptions[0].DisableAttentionMarker();
    }

    /// <summary>
    /// Disables the video option and retries the check after 1 s. As long as checks fail, this
    /// repeats once a second.
    /// </summary>
    public void OnVerifyFailed(Rcs.Payment.ErrorCode error, string message)
    {
        m_rollOptions[3].DeactivateButtonsAndLabels();
        Debug.LogError("Verify Product failed with error : " + error + " and message " + message);
        Invoke("UpdateVideoGachaStatus", 1.0f);
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke, so renaming it breaks those calls without a
    /// compile error.
    /// </summary>
    private void UpdateVideoGachaStatus()
    {
        DIContainerHatch.PaymentService.VerifyReward("RewardVideo.Gacha", OnVerifySucess, OnVerifyFailed);
    }

    /// <summary>
    /// Keeps the video option inactive until the reward check answers. It reloads offers and
    /// preview lists, shows the preview, gives slots 0 to 2 their offers (null where there are
    /// fewer offers than slots) and refreshes every currency display.
    /// </summary>
    public void Init()
    {
		m_rollOptions[3].DeactivateButtonsAndLabels();
		DIContainerHatch.PaymentService.VerifyReward("RewardVideo.Gacha", OnVerifySucess, OnVerifyFailed);
        m_currentGachaOffersList = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_gacha", true);
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetStringList("gacha_flocker_preview_social", out m_flockerPreviewListSocial))
        {
            Debug.LogError("could not get stringList \"gacha_flocker_preview_social\" from globalBalancing");
        }
        // The premium preview list is only fetched while it is still empty; the social list is
        // fetched on every Init.
        if( m_flockerPreviewListPremium.Count == 0 )
        {
            if( !DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetStringList("gacha_flocker_preview_premium", out m_flockerPreviewListPremium))
            {
                Debug.LogError("could not get stringList \"gacha_flocker_preview_premium\" from globalBalancing");
            }
        }
        InitFlockerPreview();


        for (int i = 0; i < m_rollOptions.Count; ++i)
        {
            if (i == 3) continue;
            m_rollOptions[i].SetOffer(i < m_currentGachaOffersList.Count ? m_currentGachaOffersList[i] : null, IsFirstGachaRoll());
        }

        foreach (GachaCurrencyDisplay currency in m_currencies)
        {
            currency.UpdateCurrency();
        }
    }

    /// <summary>
    /// Three calls fill three preview images. Each call moves the earlier sprites up one slot
    /// before it loads the next flocker.
    /// </summary>
    public void InitFlockerPreview()
    {
        for(int i = 0; i < 3; i++)
        {
            UpdateFlockerPreviewPicture();
        }
    }

    /// <summary>
    /// Returns at once on an empty list, leaving images and index as they are. Otherwise it works
    /// like a shift register: with three images, image 1 goes to image 2, then image 0 to image 1,
    /// then a new sprite goes into image 0.
    /// </summary>
    public void UpdateFlockerPreviewPicture()
    {   
        if ( m_currentFlockerPreviewList.Count == 0) return;

        // Runs from the end toward the front so that no sprite is overwritten before it has been
        // copied.
        for (int i = m_flockerPreviewImage.Count-2; i >= 0; i--)
        {
            m_flockerPreviewImage[i + 1].sprite = m_flockerPreviewImage[i].sprite;
        }


        // Copies the current stars into the old row before the new flocker's rarity replaces them,
        // so the stars follow the shifted image.
        for (int i = 0; i < 5; i++)
        {
            m_flcokerPreviewStarsOld[i].SetActive( m_flcokerPreviewStars[i].activeInHierarchy );
        }

        // Wraps around: with 4 entries, index 4 returns to 0.
        if (m_flockerPreviewIndex >= m_currentFlockerPreviewList.Count)
        {
            m_flockerPreviewIndex = 0;
        }

        FlockerBalancingData data = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(m_currentFlockerPreviewList[m_flockerPreviewIndex]);
        m_flockerPreviewImage[0].sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(data.AssetBaseId) as Sprite;

        for (int i = 0; i < 5; i++)
        {
            // Example: RarityStars 3 turns on stars 0 to 2 and turns off stars 3 and 4.
            m_flcokerPreviewStars[i].SetActive( i < data.RarityStars );
        }

        m_flockerPreviewIndex++;
    }

    /// <summary>
    /// Sets the menu transition flag first, so the buy and close guards reject input while the ad
    /// is shown. VideoGachaWatchedFailed clears it again, and so does a successful
    /// BuyOfferFromSlot.
    /// </summary>
    public void VideoGachaClicked()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
        DIContainerHatch.HatchAdsManager.ShowAd("RewardVideo.Gacha");
    }

    /// <summary>
    /// Like the other slot and close handlers, it ignores presses while eggs are settling, a UI
    /// transition is running or a purchase is in progress.
    /// </summary>
    public void BuySlotOneOffer()
    {
        if (m_waitForEggsEntered || m_UiRoot.IsInTransition() || m_UiRoot.IsInMenuTransitionRunning || IsBuying)
        {
            return;
        }
        BuyOfferFromSlot(0);
    }

    public void BuySlotTwoOffer()
    {
        if (m_waitForEggsEntered || m_UiRoot.IsInTransition() || m_UiRoot.IsInMenuTransitionRunning || IsBuying)
        {
            return;
        }
        BuyOfferFromSlot(1);
    }

    public void BuySlotThreeOffer()
    {
        if (m_waitForEggsEntered || m_UiRoot.IsInTransition() || m_UiRoot.IsInMenuTransitionRunning || IsBuying)
        {
            return;
        }
        BuyOfferFromSlot(2);
    }

    public void OnCloseButtonPressed()
    {
        if (m_waitForEggsEntered || m_UiRoot.IsInTransition() || m_UiRoot.IsInMenuTransitionRunning || IsBuying)
        {
            return;
        }
        m_uiChild.RemoveCurrentUiState();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().LeaveGacha();
    }

    /// <summary>
    /// Cancels any pending call first, so repeated calls restart the 0.5 s delay instead of
    /// stacking.
    /// </summary>
    public void EggsEntered()
    {
        CancelInvoke("EggsEnteredDelayed");
        Invoke("EggsEnteredDelayed", 0.5f);
    }

    private void EggsEnteredDelayed()
    {
        m_waitForEggsEntered = false;
        m_UiRoot.IsInMenuTransitionRunning = false;
    }

    /// <summary>
    /// Skips the button guards, because the flag that VideoGachaClicked set is still up at this
    /// point. Slot 3 is then checked like any other slot.
    /// </summary>
    public void VideoGachaWatchedSuccessful()
    {
        BuyOfferFromSlot(3);
    }

    /// <summary>
    /// Clears the transition and buying flags and rebuilds the whole screen through Init.
    /// </summary>
    public void VideoGachaWatchedFailed()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
        IsBuying = false;
        m_rollOptions[3].DeactivateButtonsAndLabels();
        Init();
    }

    /// <summary>
    /// A buyable offer is also checked against its slot: index 0 must carry SlotId 1. On success
    /// the method starts the server request and the hatch coroutine at the same time. The hatch
    /// coroutine blocks on m_runningState until the request reports Succesfull.
    /// </summary>
    private void BuyOfferFromSlot(int slotId)
    {
        List<Requirement> unfulfilledRequirements = new List<Requirement>();

        // The out argument replaces the empty list created above.
        if (DIContainerLogic.ShopService.IsOfferBuyable(DIContainer.Player, m_currentGachaOffersList[slotId], out unfulfilledRequirements)
                && slotId + 1 == m_currentGachaOffersList[slotId].SlotId)
        {
            // if slot is premium or video premium
            if (slotId == 0 || slotId == 3)
            {
                anim.SetTrigger("PremiumEggSelected");
            }
            // if slot is regular
            else if (slotId == 1 || slotId == 3)
            {
                anim.SetTrigger("RegularEggSelected");
            }
			else if (slotId == 2)
			{
				anim.SetTrigger("Premium10EggSelected");
			}

            // Clears the flag set by VideoGachaClicked. From here IsBuying is what blocks the
            // other buttons.
            m_UiRoot.IsInMenuTransitionRunning = false;
            IsBuying = true;

			m_lastPressedSlot = slotId;
            m_hatchedFlockers.Clear();
			m_currentHatchIndex = 0;

            ContentLoader loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
            // Must be set before the coroutines start, or they would read the Failed value left by
            // an earlier purchase.
            m_runningState = CriticalCoroutineRunningState.Running;

            // Gives the loading chain three things: a getter for the state, the server request
            // (its callback writes the state) and the popup to show when it gives up.
            StartCoroutine(loader.m_LoadingChain.DoCoroutineUntilSuccesfullElseShowError(() => m_runningState,
                                                                                            () => EvaluateBuyGachaOfferOnServer(slotId, (CriticalCoroutineRunningState state) => { m_runningState = state; }),
                                                                                            () => ShowNoInternetConnectionPopup(loader)));
          
                
			m_WaitForHatch = true;

     
        

			if( m_lastPressedSlot == 2)
			{
				var town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
				town.SetupFastEggHatchVisualization();
				StartCoroutine(EvaluateHatchingProcessFast());
				
			}
			else
			{
				// m_hatchedFlockers was just cleared and the index is 0, so this argument
				// evaluates to 0 + 1 < 0, which is false. The slow, one-by-one path runs.
				StartCoroutine(EvaluateHatchingProcess (  (m_currentHatchIndex + 1 < m_hatchedFlockers.Count)  )   );
			}

		}
        else if (unfulfilledRequirements.Count > 0)
        {
            Requirement reqFirstUnfulfilled = unfulfilledRequirements[0];
            switch (reqFirstUnfulfilled.RequirementType)
            {
                case RequirementType.PayAll:
                case RequirementType.PayItem:
                    {
                        if (reqFirstUnfulfilled.NameId == "item_currency_hard")
                        {
                            GetComponent<ShopInvoker>().OpenShop("shop_hardcurrency");
                        }
                        else
                        {
                            UIRoot.ShowMissingCurrencyInfo(reqFirstUnfulfilled, false);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Has no yield, so it runs as soon as it is called: it clears the transition flag and then
    /// returns the popup coroutine for the caller to run.
    /// </summary>
    private static IEnumerator ShowNoInternetConnectionPopup(ContentLoader contentLoader)
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
        return contentLoader.m_LoadingChain.ShowWarningPopupTillClicked(DIContainer.GetLocaService().Tr("gacha_request_failed_header"),
                                                                        DIContainer.GetLocaService().Tr("gacha_request_failed_desc"),
                                                                        DIContainer.GetLocaService().Tr("scouting_request_failed_button"));
    }

    /// <summary>
    /// A global request flag stops two server calls from overlapping. While one is running, this
    /// reports Failed at once without sending anything.
    /// </summary>
    private IEnumerator EvaluateBuyGachaOfferOnServer(int slotId, System.Action<CriticalCoroutineRunningState> callback)
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            callback(CriticalCoroutineRunningState.Failed);
            yield break;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;

        BuyShopOfferSharedDataObject buyShopObject = null;
        DIContainerWeb.LogicLayer.BuyOfferFromShopWithSpecificSlot("shop_gacha", slotId, (BuyShopOfferSharedDataObject o) => { buyShopObject = o; });

        // Checks every frame until the logic layer's callback has stored the response object.
        while (buyShopObject == null)
        {
            yield return null;
        }

        // Waits until the tutorial manager no longer reports a pending finish before the response
        // is processed.
        yield return new WaitWhile(() => DIContainer.TutorialMgr.IsFinishPending);

        bool succes = DIContainerWeb.GetAndHandleServerErrors(buyShopObject.ServerError);
        ContentLoader loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        if( loader != null )
        {
            loader.m_LoadingChain.EnableInputInstantly(true);
        }

		// Only the listed shop errors mark the purchase as failed. An unrecognized error value is
		// logged, but succes stays true and processing goes on.
		if ( succes )
		{
            switch (buyShopObject.Error)
            {
                case BuyShopOfferError.None:
                    {
                    }
                    break;
                case BuyShopOfferError.BalancingMissing:
                    {
                        DIContainer.Logger.Log(GetType(), "Buy failed balancing missing");
                        succes = false;
                    }
                    break;
                case BuyShopOfferError.OfferNotShowable:
                    {
                        DIContainer.Logger.Log(GetType(), "Buy failed not show-able");
                        succes = false;
                    }
                    break;
                case BuyShopOfferError.OfferNotBuyable:
                    {
                        DIContainer.Logger.Log(GetType(), "Buy failed not buy-able");
                        succes = false;
                    }
                    break;
                default:
                    {
                        DIContainer.Logger.Log(GetType(), "Buy failed - unknown error (switch case default)");
                    }
                    break;
            }
        }
        // Clears the global flag before reporting Failed, so the next retry is not rejected as
        // already running.
        if (!succes)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            callback(CriticalCoroutineRunningState.Failed);
            yield break;
        }

        // Changes must be applied first, because the flockers are then looked up in the player's
        // inventory by unique id.
        buyShopObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        // An analytics exception is logged and swallowed, so it cannot stop the purchase from
        // finishing.
        try
        {
            DIContainer.GetAnalyticsHelper().TrackGachaUsedAnalytics(buyShopObject.InventoryChanges.Flockers, m_currentGachaOffersList[slotId], DIContainer.Player);
        }
        catch
        {
            Debug.LogError("Exception while trying to log analytics");
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

        foreach (FlockerSharedDataObject flocker in buyShopObject.InventoryChanges.Flockers)
        {
            m_hatchedFlockers.Add(FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flocker.UniqueId));
        }

        // Sorting happens before the count is stored and before gift flockers are added, so
        // message-delivered flockers stay at the end in arrival order.
        m_hatchedFlockers.Sort((birdX, birdY) => FlockerSharedGameData.CompareByNumber(birdX, birdY, DIContainerLogic.RequirementService, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider));
        m_indexOfSentByMessageFlockers = m_hatchedFlockers.Count;

        bool triggeredAppRating = false;
        // Only GenericGift messages whose loot yields at least one item become extra flockers. The
        // first one with 4 or more stars asks the app rating handler for a prompt, and only once
        // per purchase.
        foreach (MailboxMessageSharedDataObject message in buyShopObject.SocialChanges.NewMessages)
        {
            IMailboxMessageSharedGameData messageGameData = DIContainer.Player.SocialEnvironment.GenerateMessage(DIContainer.Player.SocialEnvironment, message);
            if (messageGameData.BalancingData.MessageType == MessageType.GenericGift)
            {
                List<IInventoryItemSharedGameData> items = DIContainerLogic.LootService.GetItemsFromLoot(messageGameData.Loot, false, EquipmentSource.NoValue);

                if (items.Count > 0)
                {
                    FlockerSharedGameData flocker = new FlockerSharedGameData(DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(messageGameData.Data.Flocker.NameId),
                                                                              messageGameData.Data.Flocker);
                    if (flocker != null)
                    {
                        m_hatchedFlockers.Add(flocker);
                        if (flocker.BalancingData.RarityStars >= 4 && !triggeredAppRating)
                        {
                            AppRatingHandler rating = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
                            if (rating != null)
                            {
                                rating.TriggerPromptWhenPossible(AppRatingHandler.AppRatingTrigger.RareFlockerGacha);
                            }
                            triggeredAppRating = true;
                        }
                    }
                }
            }
        }
        // Joins the inventory flocker name ids with a ";" after each, e.g. two flockers give
        // "a;b;". The quest trigger amount counts only inventory flockers.
        string flockerTaskData = string.Empty;
        foreach (FlockerSharedDataObject flocker in buyShopObject.InventoryChanges.Flockers)
        {
            flockerTaskData += flocker.NameId + ";";
        }
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.OpenChest,
                                                                                                                                                // task data
                                                                                                                                                flockerTaskData,
                                                                                                                                                // type
                                                                                                                                                PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType.AddValue,
                                                                                                                                                // amount
                                                                                                                                                buyShopObject.InventoryChanges.Flockers.Count));

        // Clears the flag and then reports Succesfull, which releases the waiting hatch coroutine.
        DIContainerWeb.IsRequestRunningOnServer = false;
        callback(CriticalCoroutineRunningState.Succesfull);
    }

    /// <summary>
    /// Shows one flocker per call. It waits for the server, then shows the inventory-full popup if
    /// the first gift flocker has been reached. It handles an abort, starts the egg visualization,
    /// fills in name and rarity, waits while the explosion flag is set, may show a tutorial, shows
    /// the result and then moves the index on.
    /// </summary>
    private IEnumerator EvaluateHatchingProcess(bool fast)
    {
        m_WaitForHatchExplosion = true;
        float timeElapsed = 0.0f;

        while (m_runningState != CriticalCoroutineRunningState.Succesfull)
        {
			yield return null;
			timeElapsed += Time.deltaTime;
        }

        bool warningPopupShown = false;
        if (m_currentHatchIndex == (m_indexOfSentByMessageFlockers))
        {
            warningPopupShown = true;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
            string locaHead = DIContainer.GetLocaService().Tr("common_warning_notification_inventoryfull_header");
            string locaDesc = DIContainer.GetLocaService().Tr("common_warning_notification_inventoryfull_label");
            UIRoot.ShowNotificationPopup(locaHead, locaDesc);
        }


        if (m_abortHatchingProcess)
        {
            anim.SetTrigger("EndHatching");
            m_abortHatchingProcess = false;
            Init();
            yield break;
        }


        // The fast branch adds no visualization here; the fast flow is driven by
        // EvaluateHatchingProcessFast.
        if( fast )
        {
           
        }
        else
        {
                // Passes true for the premium egg only when slot 0 was pressed.
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().SimpleEggHatchVisualization(m_hatchedFlockers[m_currentHatchIndex],(m_lastPressedSlot==0));
        }

        m_FlockerName.text = DIContainer.GetLocaService().Tr(m_hatchedFlockers[m_currentHatchIndex].BalancingData.LocaBaseId + "_name");
        m_RarityStarsAnimator.SetInteger("Rarity", m_hatchedFlockers[m_currentHatchIndex].BalancingData.RarityStars);
        // The rarity is set before "Reset" fires, so the animator restarts with the new star
        // count.
        m_RarityStarsAnimator.SetTrigger("Reset");

		// While waiting, keeps the transition flag up to block input. It lowers the flag only
		// while the inventory-full popup is the current UI state.
		while ( !fast && m_WaitForHatchExplosion)
		{
            if (warningPopupShown && MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState == "WarningPopup")
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
            }
            else
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
            }
			yield return null;
		}
		
        FlockerSharedGameData flocker = m_hatchedFlockers[m_currentHatchIndex];


        m_UiRoot.IsInMenuTransitionRunning = false;
        m_showGachaResult = true;
        // The set-flocker tutorial takes priority; the shiny tutorial is only checked when it does
        // not apply, so at most one of them is shown per flocker.
        if (flocker != null && flocker.IsSetFlocker(DIContainerBalancing.FlockerSetBalancingDataProvider) &&
            (DIContainer.TutorialMgr.CanSpawnValidTutorials("GotSetFlocker") || DIContainer.TutorialMgr.IsTutorialGuideNecessary("GotSetFlocker", PELVAVIO.Tutorial.Steps.TutorialExecutionState.Executed)))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
            DIContainer.Player.CachedDialogFlocker = flocker;
            yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("GotSetFlocker", string.Empty));
            DIContainer.Player.CachedDialogFlocker = flocker;
        }
        else
        {
            if (flocker != null && flocker.IsShiny(ShinyType.Any) &&
                (DIContainer.TutorialMgr.CanSpawnValidTutorials("GotShiny") || DIContainer.TutorialMgr.IsTutorialGuideNecessary("GotShiny", PELVAVIO.Tutorial.Steps.TutorialExecutionState.Executed)))
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
                DIContainer.Player.CachedDialogFlocker = flocker;
                yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("GotShiny", string.Empty));
                DIContainer.Player.CachedDialogFlocker = null;
            }
        }


        // Update(0) applies the trigger in this frame rather than on the animator's next tick.
        anim.SetTrigger("ShowGachaResult");
        anim.Update(0.0f);

        // Moved on after the result is shown. FinishCurrentHatch then uses the new value to choose
        // between continuing and finishing.
        m_currentHatchIndex++;
    }

    /// <summary>
    /// Used for slot 2 and by ContinueHatching. Unlike the slow path, it starts the visualization
    /// before the popup check and moves the index on before waiting. It also sets m_WaitForHatch to
    /// true and clears the explosion flag at the end.
    /// </summary>
    private IEnumerator EvaluateHatchingProcessFast()
    {
        Debug.LogError("EvaluateHatchingProcessFast");
        float timeElapsed = 0.0f;
        while (m_runningState != CriticalCoroutineRunningState.Succesfull)
        {
            yield return null;
            timeElapsed += Time.deltaTime;
        }

        CoreTownState town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        town.FastEggHatchVisualization(m_hatchedFlockers[m_currentHatchIndex]);
        m_WaitForHatchExplosion = true;

        bool warningPopupShown = false;
        if (m_currentHatchIndex == (m_indexOfSentByMessageFlockers))
        {
            warningPopupShown = true;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
            string locaHead = DIContainer.GetLocaService().Tr("common_warning_notification_inventoryfull_header");
            string locaDesc = DIContainer.GetLocaService().Tr("common_warning_notification_inventoryfull_label");
            UIRoot.ShowNotificationPopup(locaHead, locaDesc);
        }


        if (m_abortHatchingProcess)
        {
            anim.SetTrigger("EndHatching");
            m_abortHatchingProcess = false;
            yield break;
        }



        m_FlockerName.text = DIContainer.GetLocaService().Tr(m_hatchedFlockers[m_currentHatchIndex].BalancingData.LocaBaseId + "_name");
        m_RarityStarsAnimator.SetInteger("Rarity", m_hatchedFlockers[m_currentHatchIndex].BalancingData.RarityStars);
        m_RarityStarsAnimator.SetTrigger("Reset");
        FlockerSharedGameData flocker = m_hatchedFlockers[m_currentHatchIndex];
        m_currentHatchIndex++;



        // Same input blocking as in the slow path: the flag is lowered only while the
        // inventory-full popup is the current UI state.
        while (m_WaitForHatchExplosion)
        {
            if (warningPopupShown && MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState == "WarningPopup")
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
            }
            else
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
            }
            yield return null;
        }


        // Raises the flag again before the tutorial checks; each tutorial branch lowers it before
        // it shows its guide.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
        if (flocker != null && flocker.IsSetFlocker(DIContainerBalancing.FlockerSetBalancingDataProvider) &&
            (DIContainer.TutorialMgr.CanSpawnValidTutorials("GotSetFlocker") || DIContainer.TutorialMgr.IsTutorialGuideNecessary("GotSetFlocker", PELVAVIO.Tutorial.Steps.TutorialExecutionState.Executed)))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
            DIContainer.Player.CachedDialogFlocker = flocker;
            yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("GotSetFlocker", string.Empty));
            DIContainer.Player.CachedDialogFlocker = flocker;
        }
        else
        {
            if (flocker != null && flocker.IsShiny(ShinyType.Any) &&
                (DIContainer.TutorialMgr.CanSpawnValidTutorials("GotShiny") || DIContainer.TutorialMgr.IsTutorialGuideNecessary("GotShiny", PELVAVIO.Tutorial.Steps.TutorialExecutionState.Executed)))
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
                DIContainer.Player.CachedDialogFlocker = flocker;
                yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("GotShiny", string.Empty));
                DIContainer.Player.CachedDialogFlocker = flocker;
            }
        }

        m_showGachaResult = true;
        anim.SetTrigger("ShowGachaResult");
        anim.Update(0.0f);
        // These two values let the next FinishCurrentHatch pass its guards for a multi-flocker
        // purchase.
        m_WaitForHatch = true;
        m_WaitForHatchExplosion = false;
    }

    public bool IsGachaResultShown()
    {
        return m_showGachaResult;
    }

    /// <summary>
    /// Ignored while an explosion is pending, during a multi-flocker hatch that is not waiting, or
    /// when no purchase is active. Otherwise it either moves to the next egg or ends hatching.
    /// Example: with 10 flockers and index 10 it ends; single and multi-flocker finishes use a
    /// delay of 0 s and 1 s.
    /// </summary>
    public void FinishCurrentHatch()
    {
        if (m_WaitForHatchExplosion)
        {
            return;
        }
        if (m_hatchedFlockers.Count > 1 && m_WaitForHatch != true)
        {
            return;
        }
        if (!IsBuying)
        {
            return;
        }
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
        m_showGachaResult = false;
        m_WaitForHatch = false;
        m_WaitForHatchExplosion = true;
        if (m_currentHatchIndex < m_hatchedFlockers.Count)
        {
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().ContinueHatch(m_hatchedFlockers.Count>1);
			anim.SetTrigger("ContinueHatching");
			anim.Update(0.0f);
			// The trigger is reset right after Update(0) has applied it, so it cannot fire a
			// second transition later.
			anim.ResetTrigger("ContinueHatching");

        }
        else // done
        {
            anim.SetTrigger("EndHatching");
			// Blocks buttons until EggsEntered is called and its 0.5 s delay has run out.
			m_waitForEggsEntered = true;
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().FinishHatch(m_hatchedFlockers.Count>1);
			StartCoroutine(FinalizeGachaWhenReady(m_hatchedFlockers.Count == 1 ? 0.0f : 1.0f));
        }
    }

    public void ContinueHatching()
    {
		StartCoroutine(EvaluateHatchingProcessFast());
    }

    /// <summary>
    /// Clears IsBuying before the delay. After the delay it shows the "GachaFinished" guide if
    /// needed, then runs Init to refresh offers, previews and currencies.
    /// </summary>
    IEnumerator FinalizeGachaWhenReady(float delay = 1.0f)
    {
        IsBuying = false;
        yield return new WaitForSeconds(delay);

        if( DIContainer.TutorialMgr != null )
        {
            yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("GachaFinished", string.Empty));
        }
        Init();
    }

    /// <summary>
    /// Acts only when the "States" layer is in "GachaResult". It ends hatching, clears IsBuying and
    /// shows the finish guide at once rather than as a coroutine.
    /// </summary>
    private void FinalizeGacha()
    {
        if (anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("GachaResult"))
        {
            anim.SetTrigger("EndHatching");
            IsBuying = false;
            if( DIContainer.TutorialMgr != null )
            {
                DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("GachaFinished", string.Empty);
            }
        }
    }
    /// <summary>
    /// Checks every frame until the "States" layer reaches "ShowGachaMachines", then runs the close
    /// handler. That handler still applies its own guards.
    /// </summary>
    private IEnumerator WaitTillEndOfHatching()
    {
        while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("ShowGachaMachines"))
        {
            yield return null;
        }
        OnCloseButtonPressed();
    }


    /// <summary>
    /// Each of the three tab methods turns on exactly one animator bool and selects the egg toggle
    /// with that slot's index. Select is called before isOn is set. The two premium tabs share the
    /// premium preview list, and the regular tab uses the social list.
    /// </summary>
    public void SetPremium10State()
    {
        m_rollOptionsAnimator.SetBool("Premium10State", true);
        m_rollOptionsAnimator.SetBool("PremiumState", false);
        m_rollOptionsAnimator.SetBool("RegularState", false);
		m_eggSlotToggles[2].Select();
		m_eggSlotToggles[2].isOn = true;
		SetPremiumPreview();
    }

    public void SetPremiumState()
    {
        m_rollOptionsAnimator.SetBool("Premium10State", false);
        m_rollOptionsAnimator.SetBool("PremiumState", true);
        m_rollOptionsAnimator.SetBool("RegularState", false);
		m_eggSlotToggles[0].Select();
		m_eggSlotToggles[0].isOn = true;
		SetPremiumPreview();
    }

    public void SetRegularState()
    {
        m_rollOptionsAnimator.SetBool("Premium10State", false);
        m_rollOptionsAnimator.SetBool("PremiumState", false);
        m_rollOptionsAnimator.SetBool("RegularState", true);
		m_eggSlotToggles[1].Select();
		m_eggSlotToggles[1].isOn = true;
		SetSocialPreview();
    }
}
