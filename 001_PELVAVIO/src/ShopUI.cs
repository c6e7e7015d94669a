/*
 * Drives a shop screen. SetModel loads a shop's balancing, picks the matching ShopState layout and
 * caches its offer blinds. The show transition then fills one blind per offer from the shop
 * service. While auto refresh is on, Update re-queries the offers on a fixed interval and re-fills
 * the blinds. A shopkeeper speech bubble shows localized comments, taken either from the first
 * offer with its own comment text or from the state's texts. Purchases go through ShopHelper with
 * FinishPurchase as the completion callback, which updates feedback, comments and a delayed
 * refresh, and a rewarded-ad path grants a free energy offer in the "ScoutEnergy" state.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using Chimera.PiggyMonetizationPlus;

public class ShopUI : BaseUIScene
{
	#region EnumsAndStructs

	/// <summary>
	/// Selects which text set SetShopkeeperComment uses: Initial and SpecialOffer resolve the same
	/// way, Purchase uses the purchase texts and Empty uses the state's empty text.
	/// </summary>
	public enum CommentType
	{
		Initial,
		Purchase,
		SpecialOffer,
		Empty,
	}

	#endregion

	#region InspectorFields

	[Header ("General")]
	[SerializeField]
	private TMPro.TextMeshProUGUI m_shopNameLabel;
    [SerializeField]
    private int m_staticScrollContentLimit = 4;
    [SerializeField]
    private GameObject m_freeReviveButton;

	[Header ("Shopkeeper References")]
	[SerializeField]
	private Animator m_shopCommentAnimator;
	[SerializeField]
	private TMPro.TextMeshProUGUI m_shopCommentLabel;
	[SerializeField]
	private RawImage m_shopkeeperIcon;
	[SerializeField]
	private float m_commentDelay = 5.0f;

	[SerializeField, Space(10)]
	List<ShopState> m_stateRootMappings = new List<ShopState>();

	#endregion

	#region PrivateFields

	private string m_shopId;
	private ShopBalancingData m_model;
    private ShopState m_usedShopState;
    private bool m_doRefresh;
    /// <summary>
    /// Seconds between automatic refreshes, read in Awake from the global value
    /// "shop_refresh_intervall" and set to 10 when that value is absent.
    /// </summary>
    private float m_refreshIntervall;
    private float m_refreshTimer;
	/// <summary>
	/// The UI child that was active before the shop opened; FinishPurchase refreshes it after each
	/// purchase.
	/// </summary>
	private UIChild m_previousInterface;
	/// <summary>
	/// The offer whose comment is shown, with its loca id and tags, kept so UpdateCommentOffer can
	/// refresh the {time_left} tag; all three are null when the comment comes from the state's
	/// texts.
	/// </summary>
	private OfferBalancingData m_commentOffer;
	private string m_commentLocaId;
	private Dictionary<string, string> m_commentLocaTags;
	private Coroutine m_delayedCommentCoroutine;
    private ScrollRect m_blindsScrollRect;
    private List<OfferBalancingData> m_offerBalancings = new List<OfferBalancingData>();
    /// <summary>
    /// Per-state cache of non-fixed blinds keyed by ShopState.m_State, so reopening a state reuses
    /// both the scanned blinds and any instantiated later.
    /// </summary>
    private Dictionary<string, List<BaseShopOfferBlind>> m_offerBlinds = new Dictionary<string, List<BaseShopOfferBlind>>();
    private List<BaseShopOfferBlind> m_usedOfferBlinds = new List<BaseShopOfferBlind>();
	private ShopHelper m_shopHelper;
    private GameObject m_buyFeedback;
	private int m_offersBought;
	/// <summary>
	/// True while a rewarded ad is showing; the pause and focus callbacks use it to treat a return
	/// to the app as a failed ad.
	/// </summary>
	private bool m_addWatchingNow;
	/// <summary>
	/// False while a comment change is pending or animating, which stops Update from overwriting
	/// the text with a time tag refresh.
	/// </summary>
	private bool m_updateOfferComment = true;

    #endregion

    #region Properties

    public string ShopID
    {
        get { return m_shopId; }
    }

    public ShopBalancingData CurrentModel
    {
        get { return m_model; }
    }

	#endregion

	#region UIScene

	protected override void Awake()
	{
		base.Awake();

		MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);

        if( !DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("shop_refresh_intervall", out m_refreshIntervall))
        {
            m_refreshIntervall = 10f;
        }

        m_doRefresh = false;
        m_shopHelper = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopHelper>();
	}
	/// <summary>
	/// Time counts only while auto refresh is on. Each full interval re-queries the offers and, if
	/// an offer comment is shown and not mid-animation, re-renders it so its remaining time stays
	/// current.
	/// </summary>
	private void Update()
	{
        if(!m_doRefresh)
        {
            return;
        }
        
        m_refreshTimer += Time.deltaTime;

        if(m_refreshTimer >= m_refreshIntervall)
        {
            m_refreshTimer = 0f;
            RefreshOfferBlinds(true);

            if(m_updateOfferComment &&
            m_commentOffer != null)
            {
                UpdateCommentOffer();
            }
        }
	}
	/// <summary>
	/// Replaces the current feedback object and destroys any previous one, so only one exists at a
	/// time.
	/// </summary>
	public void SetBuyFeedback(GameObject buyFeedback)
    {
        if(m_buyFeedback != null)
        {
            Destroy(m_buyFeedback);
        }
        
        m_buyFeedback = buyFeedback;
    }
	public void ActivateBuyFeedbackPending()
	{
		if(m_buyFeedback != null)
		{
			m_buyFeedback.GetComponent<Animator>().SetTrigger("Pending");
		}
	}
	public void DisableBuyFeedback()
	{
		if(m_buyFeedback != null)
		{
			GameObject.Destroy(m_buyFeedback);
		}
	}
    /// <summary>
    /// Must run before the screen is shown, because the transition and refresh paths use the chosen
    /// ShopState. Returns null when the shop has no balancing or no state mappings exist, and
    /// otherwise this instance for chaining. An explicit commentLocaId is shown as is with no tags;
    /// without one, the comment is derived from the offers.
    /// </summary>
    public ShopUI SetModel(string shopId, string commentLocaId = null)
    {
        m_shopId = shopId;
        m_model = DIContainerBalancing.ShopBalancingDataProvider.GetBalancingData(m_shopId);

        if(m_model == null)
        {
            DIContainer.Logger.Error(GetType(), $"Unable to get balancing for shopId: {m_shopId}");
            return null;
        }
        
        // Special blinds are disabled on states that come before the match; the loop stops at the
        // first match and leaves later states untouched.
        foreach(ShopState state in m_stateRootMappings)
        {
            if(state.m_State != m_model.ShopStateId)
            {
                state.EnableSpecialBlinds(false, this);
            }
            else
            {
                m_usedShopState = state;
                break;
            }
        }

        if(m_usedShopState == null)
        {
            if(m_stateRootMappings.Count > 0)
            {
                m_usedShopState = m_stateRootMappings[0];
            }
            else
            {
                return null;
            }
        }

        m_usedShopState.EnableSpecialBlinds(true, this);

        if(m_shopNameLabel != null)
        {
            m_shopNameLabel.text = DIContainer.GetLocaService().Tr(m_model.LocaId);
        }

        // The first use of a state scans its root's children and skips those without a blind
        // component and fixed-content blinds, so RefreshOfferBlinds never overwrites fixed
        // content.
        if(!m_offerBlinds.TryGetValue(m_usedShopState.m_State, out m_usedOfferBlinds))
        {
            m_usedOfferBlinds = new List<BaseShopOfferBlind>();

            foreach(Transform child in m_usedShopState.m_Root)
            {
                BaseShopOfferBlind blind = child.GetComponent<BaseShopOfferBlind>();

                if(blind == null ||
                blind.HasFixedContent)
                {
                    continue;
                }

                m_usedOfferBlinds.Add(blind);
            }

            m_offerBlinds.Add(m_usedShopState.m_State, m_usedOfferBlinds);
        }

        Debug.LogError($"m_usedShopState.m_State {m_usedShopState.m_State} has {m_usedOfferBlinds.Count} Blinds");

        // These offers are what the first RefreshOfferBlinds(false) shows when the screen opens.
        m_offerBalancings = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, m_shopId, true);

        if(string.IsNullOrEmpty(commentLocaId))
        {
            SetShopkeeperComment(GetFirstSpecialOffer(), GetFittingShopkeeperComment(), false);
        }
        else
        {
            SetShopkeeperComment(commentLocaId, new Dictionary<string, string>(), false);
        }

        // The ScrollRect may sit on the root or on its parent; its position is reset to the start
        // for every new model.
        m_blindsScrollRect = m_usedShopState.m_Root.GetComponent<ScrollRect>();

        if(m_blindsScrollRect == null)
        {
            m_blindsScrollRect = m_usedShopState.m_Root.parent.GetComponent<ScrollRect>();
        }

        if(m_blindsScrollRect != null)
        {
            m_blindsScrollRect.horizontalNormalizedPosition = 0f;
        }

        return this;
    }
    
    /// <summary>
    /// Resets per-visit state (feedback and purchase count), remembers the previous UI child for
    /// post-purchase refresh, plays the state's animation trigger and starts auto refresh with a
    /// zeroed timer. The blinds are filled from the offers loaded in SetModel, without a new query.
    /// </summary>
    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
		if(m_buyFeedback)
		{
			GameObject.Destroy(m_buyFeedback);
		}

		m_offersBought = 0;
		
		m_previousInterface = m_UiRoot.GetUiChildForState(m_UiRoot.m_PreviousState);

        base.StartAddUiStateTransition(_eMenuTransition);
        SetSubstate("Default");
		anim.SetTrigger(m_usedShopState.m_AnimationTrigger);
        m_refreshTimer = 0;
        m_doRefresh = true;
        RefreshOfferBlinds(false);
    }

    /// <summary>
    /// The hide runs as a coroutine, a pending delayed refresh scheduled by FinishPurchase is
    /// cancelled, and the visit's purchase count is reported to analytics.
    /// </summary>
    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
		if(m_impacter != null)
		{
			m_impacter.enabled = false;
		}

        StartCoroutine(RemoveUiStateCoroutine(_eMenuTransition));
        CancelInvoke(nameof(RefreshOfferBlindsDelayed));
		DIContainerWeb.AnalyticsHelper.TrackShopLeftAnalytics(m_shopId, m_UiRoot.m_PreviousState, m_offersBought, DIContainer.Player);
	}

    /// <summary>
    /// Waits until the Visibility layer reaches "Hidden", then disables special blinds, stops the
    /// shopkeeper render and signals that removal is finished; without an animator controller these
    /// steps run at once.
    /// </summary>
    private IEnumerator RemoveUiStateCoroutine(MenuAnimationTransition menuTransition)
	{
        if(anim.runtimeAnimatorController != null)
		{
            anim.SetTrigger("Hide");

            while(!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Hidden"))
            {
                yield return null;
            }
        }

        m_usedShopState.EnableSpecialBlinds(false, this);
        
		m_uiChild.m_RenderTextureManager.StopRenderContent("Shopkeeper");
        m_uiChild.OnRemoveFinished();
	}

    /// <summary>
    /// Renders the given shopkeeper's "_UI" asset into the shopkeeper icon through the render
    /// texture manager; an empty id leaves the icon unchanged.
    /// </summary>
    private void SetShopkeeper(string flockerId)
    {
        if(string.IsNullOrEmpty(flockerId))
        {
            return;
        }
        
        var model = new FlockerSharedGameData(flockerId, DIContainerBalancing.FlockerBalancingDataProvider);
        
        if(model == null)
        {
            Debug.LogError($"Unable to load FlockerSharedGameData for specified shopkeeper \"{flockerId}\"!");
            return;
        }

        List<ContentNameAndModelPair> content = new List<ContentNameAndModelPair>();
        content.Add(new ContentNameAndModelPair(model.BalancingData.AssetBaseId + "_UI", model));

		m_uiChild.m_RenderTextureManager.RenderContent("Shopkeeper", content, m_shopkeeperIcon);
    }

	/// <summary>
	/// The comment is reset only when the offer list differs. A periodic refresh with unchanged
	/// offers keeps the current comment and any pending delayed comment; a change stops that delay
	/// and sets a new animated comment.
	/// </summary>
	private void RefreshOffers()
    {
        var offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, m_shopId, true);
        bool haveOffersChanged = HaveOffersChanged(offers);
        m_offerBalancings = offers;

        if(haveOffersChanged)
        {
            if(m_delayedCommentCoroutine != null)
            {
                StopCoroutine(m_delayedCommentCoroutine);
            }
            
            SetShopkeeperComment(GetFirstSpecialOffer(), GetFittingShopkeeperComment());
        }
    }

    /// <summary>
    /// Compares by position: the offers are equal only with the same count and the same NameId at
    /// each index, so a reorder such as [A,B] to [B,A] counts as a change.
    /// </summary>
    private bool HaveOffersChanged(List<OfferBalancingData> newOffers)
    {
        if(m_offerBalancings.Count != newOffers.Count)
        {
            return true;
        }

        for(int i = 0; i < newOffers.Count; ++i)
        {
            if(newOffers[i].NameId == m_offerBalancings[i].NameId)
            {
                continue;
            }

            return true;
        }

        return false;
    }

	public override void StartRefreshUiTransition()
    {
        RefreshOfferBlinds(true);
        base.StartRefreshUiTransition();
    }
    
    /// <summary>
    /// With refreshOffers false the current offer list is reused. previousOffersCount is taken
    /// before the refresh so the scroll position can be scaled to the new count.
    /// </summary>
    private void RefreshOfferBlinds(bool refreshOffers)
    {
		int previousOffersCount = m_offerBalancings.Count;

        if(refreshOffers)
        {
            RefreshOffers();
        }

        // With no offers and not yet in "State_NoOffers", the shop plays NoOffers, shows the empty
        // comment and closes itself, but only when it is the settled current "Shop" state;
        // otherwise it returns and tries again on the next refresh. Once in State_NoOffers, the
        // method continues with zero offers and hides all root children.
        if(m_offerBalancings.Count <= 0)
        {
            if(!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("States")).IsName("State_NoOffers"))
            {
                if(m_UiRoot.IsInTransition() || m_UiRoot.CurrentState != "Shop")
                {
                    return;
                }

                anim.SetTrigger("NoOffers");
                SetShopkeeperComment(null, CommentType.Empty);
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState(false, MenuAnimationTransition.None);
                return;
            }
        }

        float previousPosition = 0f;

        if(m_blindsScrollRect != null)
        {
            previousPosition = m_blindsScrollRect.horizontalNormalizedPosition;
        }

        // A ShowableSlots value of 0 or less means no limit. Example: 5 offers with 3 slots gives
        // 3, 5 offers with 0 slots gives 5, and 2 offers with 3 slots gives 2.
        int offerCount = m_offerBalancings.Count < m_model.ShowableSlots || m_model.ShowableSlots <= 0 ? m_offerBalancings.Count : m_model.ShowableSlots;

        for(int i = 0; i < offerCount; ++i)
        {
            var offerModel = m_offerBalancings[i];
            BaseShopOfferBlind blind;
            
            // Blinds are reused by index; missing ones are instantiated from the state's prefab
            // under the root with a reset local transform and added to the cached list.
            if(m_usedOfferBlinds.Count > i)
            {
                blind = m_usedOfferBlinds[i];
            }
            else
            {
                blind = Instantiate(m_usedShopState.m_BlindPrefab);
                blind.transform.SetParent(m_usedShopState.m_Root);
                blind.transform.localPosition = Vector3.zero;
                blind.transform.localEulerAngles = Vector3.zero;
                blind.transform.localScale = Vector3.one;
                m_usedOfferBlinds.Add(blind);
            }

            blind.SetModel(this, offerModel);
        }

        // Root children from index offerCount onward are deactivated, counting by child index over
        // the whole root.
        if(m_usedShopState.m_Root.childCount >= offerCount)
        {
            for(int i = offerCount; i < m_usedShopState.m_Root.childCount; ++i)
            {
                m_usedShopState.m_Root.GetChild(i).gameObject.SetActive(false);
            }
        }
        
        UpdateBlindScrolling(previousOffersCount, previousPosition);

        // The "ScoutEnergy" state shows the free ad button instead of re-enabling special blinds.
        // "Available" is true only when the ad state "RewardVideo.Energyrefresh" exists and its
        // status equals "Ready", ignoring case.
        if(m_usedShopState.m_State == "ScoutEnergy")
        {
            Debug.LogError($"Shop ScoutEnergy");
            SetSubstate("Energy");
            m_freeReviveButton.SetActive(true);

            if(!DIContainerHatch.HatchAdsManager.TryGetAdState("RewardVideo.Energyrefresh", out AdEntity entity))
            {
                Animator buttonAnim = m_freeReviveButton.GetComponent<Animator>();

                if(buttonAnim != null)
                {
                    buttonAnim.SetBool("Available", false);
                }
            }
            else
            {
                Animator buttonAnim = m_freeReviveButton.GetComponent<Animator>();

                if(buttonAnim != null)
                {
                    buttonAnim.SetBool("Available", entity.status.EqualsIgnoreCase("Ready"));
                }
            }
        }
        else
        {
            m_freeReviveButton.SetActive(false);
            m_usedShopState.EnableSpecialBlinds(true, this);
        }
    }

    /// <summary>
    /// Starts the rewarded ad flow: blocks menu transitions, shows buy feedback from the button's
    /// blind and marks the ad as showing until ExecuteFreeEnergyOffer or FreeEnergyOfferFailed
    /// clears the flag.
    /// </summary>
    public void FreeEnergyOffer()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
        m_freeReviveButton.GetComponent<LargeShopOfferBlind>().GenerateBuyFeedback();
        m_addWatchingNow = true;
        DIContainerHatch.HatchAdsManager.ShowAd("RewardVideo.Energyrefresh");
    }

    /// <summary>
    /// Completes the ad flow by buying the fixed offer "shop_offer_scoutenergy_video" through
    /// ShopHelper's coroutine, followed by FinishPurchase.
    /// </summary>
    public void ExecuteFreeEnergyOffer()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
        m_addWatchingNow = false;
        var offer = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("shop_offer_scoutenergy_video");
        StartCoroutine(DoBuyOfferFromShop(offer));
    }

    public void FreeEnergyOfferFailed()
    {
        m_addWatchingNow = false;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
    }

    /// <summary>
    /// Ignored while a server request runs or while the comment bubble is not in its "Visible"
    /// state, so buying waits for comment animations to end. On success ShopHelper later calls
    /// FinishPurchase. A false return plays the "Failure" trigger, re-queries the offers and
    /// removes the feedback.
    /// </summary>
    public void TryToBuyOffer(OfferBalancingData offer, string voucherID = null)
    {
		if(DIContainerWeb.IsRequestRunningOnServer
		|| !m_shopCommentAnimator.GetCurrentAnimatorStateInfo(m_shopCommentAnimator.GetLayerIndex("Base Layer")).IsName("Visible"))
		{
			return;
		}

		if(m_shopHelper == null)
		{
			DebugLog.Error("ShopHelper is null");
			return;
		}

        if(!m_shopHelper.TryToBuyOffer(m_shopId, offer, FinishPurchase, voucherID))
        {
            if(m_buyFeedback != null)
            {
                m_buyFeedback.GetComponent<Animator>().SetTrigger("Failure");
            }

            RefreshOfferBlinds(true);
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShopUI>().DisableBuyFeedback();
        }
    }

	private IEnumerator DoBuyOfferFromShop(OfferBalancingData offer, string voucherID = null)
	{
		yield return StartCoroutine(m_shopHelper.DoBuyOfferFromShop(offer, null, voucherID));

		FinishPurchase(offer);
	}

    /// <summary>
    /// Unity calls these on app pause and focus changes; returning to the app (unpause or focus
    /// gain) while an ad is marked as showing ends the ad flow as failed.
    /// </summary>
    public void OnApplicationPause(bool flag)
    {
        if(!flag &&
        m_addWatchingNow)
        {
            FreeEnergyOfferFailed();
        }
    }

    public void OnApplicationFocus(bool flag)
    {
        if(flag &&
        m_addWatchingNow)
        {
            FreeEnergyOfferFailed();
        }
    }

    /// <summary>
    /// A null offer plays "Failure" on the buy feedback, and any other offer plays "Success".
    /// Analytics exceptions are swallowed so the UI update still runs.
    /// </summary>
    public void FinishPurchase(PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData offer)
    {
		try
		{
            DIContainer.GetAnalyticsHelper().TrackOfferBoughtAnalytics(offer, DIContainer.Player);
		}
		catch
		{
			UnityEngine.Debug.LogError("Exception while trying to log analytics");
		}

        m_buyFeedback.GetComponent<Animator>().SetTrigger(offer == null ? "Failure" : "Success");

        if(m_previousInterface != null)
        {
            m_previousInterface.RefreshUiTransition();
        }
		
		m_offersBought++;

        // When offers remain and a purchase text is configured, a purchase comment plays and is
        // replaced by the regular comment after m_commentDelay; any earlier pending delay is
        // stopped first so only one swap is queued.
        if(m_offerBalancings.Count > 0 && !string.IsNullOrEmpty(m_usedShopState.m_PurchaseLocaId))
        {
            SetShopkeeperComment(offer, CommentType.Purchase, true);

            if(m_delayedCommentCoroutine != null)
            {
                StopCoroutine(m_delayedCommentCoroutine);
            }

            m_delayedCommentCoroutine = StartCoroutine(SetShopkeeperCommentDelayed());
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
        // The refresh runs after one second and turns auto refresh back on.
        Invoke(nameof(RefreshOfferBlindsDelayed), 1f);
        m_usedShopState.FireCallbacks();
    }

    private void RefreshOfferBlindsDelayed()
    {
        EnableAutoRefresh(true);
        RefreshOfferBlinds(true);
    }

    public void EnableAutoRefresh(bool refresh)
    {
        m_doRefresh = refresh;
    }

    /// <summary>
    /// Unregisters the registration made in Awake, after checking that the registry still exists.
    /// </summary>
    public void OnDestroy()
    {
        if(MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<ShopUI>();
        }
    }

	private IEnumerator SetShopkeeperCommentDelayed()
	{
		yield return new WaitForSeconds(m_commentDelay);
		SetShopkeeperComment(GetFirstSpecialOffer(), GetFittingShopkeeperComment());
	}

	/// <summary>
	/// Sets m_updateOfferComment false until the text is applied. An offer counts as a comment
	/// offer only with a non-empty CommentLocaId; its id then has "{type}" replaced by "initial" or
	/// "purchased" and gets tags from the offer. Otherwise the state's id gets a random "{id}"
	/// variation with no tags, and the stored comment offer is cleared so Update stops refreshing
	/// it.
	/// </summary>
	private void SetShopkeeperComment(OfferBalancingData offer, CommentType comment, bool animate = true)
	{
		m_updateOfferComment = false;

		bool isCommentOffer = offer != null && !string.IsNullOrEmpty(offer.CommentLocaId);
		string commentLocaId = string.Empty;
		Dictionary<string, string> commentLocaTags = new Dictionary<string, string>();

		switch(comment)
		{
			case CommentType.Initial:
			case CommentType.SpecialOffer:
				commentLocaId = !isCommentOffer ? GetLocaVariation(m_usedShopState.m_InitialLocaId, $"{m_shopId}_initial_texts") : offer.CommentLocaId.Replace("{type}", "initial");
				break;
			case CommentType.Purchase:
				commentLocaId = !isCommentOffer ? GetLocaVariation(m_usedShopState.m_PurchaseLocaId, $"{m_shopId}_purchase_texts") : offer.CommentLocaId.Replace("{type}", "purchased");
				break;
			case CommentType.Empty:
				commentLocaId = m_usedShopState.m_EmptyLocaId;
				break;
		}

		if(isCommentOffer)
        {
			m_commentOffer = offer;
			GetLocaTagsFromOffer(m_commentOffer, out commentLocaTags);
            m_commentLocaId = commentLocaId;
            m_commentLocaTags = commentLocaTags;
        }
        else
        {
            m_commentOffer = null;
            m_commentLocaId = null;
            m_commentLocaTags = null;
        }

		SetShopkeeperComment(commentLocaId, commentLocaTags, animate);
	}

	/// <summary>
	/// Without animation, or without a comment animator, the text is set at once and timed updates
	/// are re-enabled; otherwise the coroutine swaps the text.
	/// </summary>
	private void SetShopkeeperComment(string locaId, Dictionary<string, string> tags, bool animate)
	{
		string shopComment = DIContainer.GetLocaService().Tr(locaId, tags);

		if(!animate || m_shopCommentAnimator == null)
		{
			m_shopCommentLabel.text = shopComment;
            m_updateOfferComment = true;
		}
		else
		{
			StartCoroutine(AnimateShopkeeperComment(shopComment));
		}	
	}

	/// <summary>
	/// Swaps the text while the bubble is out of view. It triggers MoveOut, waits until MoveOut
	/// reaches 10% normalized time, and triggers MoveIn. It then waits until MoveOut reaches 95% or
	/// is left, and only then sets the text and re-enables timed updates.
	/// </summary>
	private IEnumerator AnimateShopkeeperComment(string comment)
	{
		int layer = m_shopCommentAnimator.GetLayerIndex("Base Layer");

		m_shopCommentAnimator.SetTrigger("MoveOut");
		yield return new WaitUntil(() => m_shopCommentAnimator.GetCurrentAnimatorStateInfo(layer).IsName("MoveOut") && m_shopCommentAnimator.GetCurrentAnimatorStateInfo(layer).normalizedTime >= 0.1f);
		m_shopCommentAnimator.SetTrigger("MoveIn");
		yield return new WaitWhile(() => m_shopCommentAnimator.GetCurrentAnimatorStateInfo(layer).IsName("MoveOut") && m_shopCommentAnimator.GetCurrentAnimatorStateInfo(layer).normalizedTime < 0.95f);
		m_shopCommentLabel.text = comment;
        m_updateOfferComment = true;
	}

	/// <summary>
	/// Returns Initial when any offer exists and Empty otherwise.
	/// </summary>
	private CommentType GetFittingShopkeeperComment()
	{
        if(m_offerBalancings.Count > 0)
        {
            return CommentType.Initial;
        }
        else
        {
            return CommentType.Empty;
        }
	}
    
	/// <summary>
	/// Returns the first offer, in service order, that has its own comment text, or null when none
	/// does.
	/// </summary>
	private OfferBalancingData GetFirstSpecialOffer()
	{
		foreach(var offer in m_offerBalancings)
        {
            if(string.IsNullOrEmpty(offer.CommentLocaId))
            {
                continue;
            }

            return offer;
        }

        return null;
	}

	/// <summary>
	/// Replaces "{id}" in identifier with a random two-digit number from 1 up to the global int
	/// named by balancing, using 1 when that value is missing. Example: a value of 3 yields "01",
	/// "02" or "03".
	/// </summary>
	private string GetLocaVariation(string identifier, string balancing)
	{
		int maxBalancing = 1;

        if(!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt(balancing, out maxBalancing))
        {
            maxBalancing = 1;
        }

        return identifier.Replace("{id}", UnityEngine.Random.Range(1, maxBalancing + 1).ToString("00"));
	}
	
	/// <summary>
	/// Builds placeholder-to-text tags from the first content entry and the first buy requirement
	/// only; empty lists give an empty type and an amount of 0. The original_* tags are added only
	/// when OriginalOffer names an offer the provider returns.
	/// </summary>
	private void GetLocaTagsFromOffer(OfferBalancingData offer, out Dictionary<string, string> tags)
	{	
        OfferBalancingData originalOffer = null;

		if(!string.IsNullOrEmpty(offer.OriginalOffer))
		{
			originalOffer = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData(offer.OriginalOffer);
		}

		tags = new Dictionary<string, string>();

		tags.Add("{name}", DIContainer.GetLocaService().Tr(offer.LocaId));
		
		BasicItemBalancingData itemBalancing = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(offer.OfferContents.Count > 0 ? offer.OfferContents[0].NameId : string.Empty);
		tags.Add("{content_type}", itemBalancing != null ? DIContainer.GetLocaService().Tr(itemBalancing.LocaBaseId + "_name") : string.Empty);

		int offerContent = offer.OfferContents.Count > 0 ? offer.OfferContents[0].Amount : 0;
		tags.Add("{content_amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(offerContent));

		if(originalOffer != null)
		{
			itemBalancing = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(originalOffer.OfferContents.Count > 0 ? originalOffer.OfferContents[0].NameId : string.Empty);
			tags.Add("{original_content_type}", itemBalancing != null ? DIContainer.GetLocaService().Tr(itemBalancing.LocaBaseId + "_name") : string.Empty);
			
			int originalOfferContent = originalOffer.OfferContents.Count > 0 ? originalOffer.OfferContents[0].Amount : 0;
			tags.Add("{original_content_amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(originalOfferContent));
			tags.Add("{content_amount_difference}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(offerContent - originalOfferContent));
			// Example: 120 units now against 100 originally gives 1 - 100/120 = 0.167, shown as
			// "17".
			tags.Add("{content_amount_increase}", Mathf.RoundToInt((1f - ((float)originalOfferContent / (float)offerContent)) * 100f).ToString());
		}

		itemBalancing = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(offer.BuyRequirements.Count > 0 ? offer.BuyRequirements[0].NameId : string.Empty);
		tags.Add("{price_type}", itemBalancing != null ? DIContainer.GetLocaService().Tr(itemBalancing.LocaBaseId + "_name") : string.Empty);

		// The requirement value is cast to int, which drops any fraction.
		int buyRequiredAmount = offer.BuyRequirements.Count > 0 ? (int)offer.BuyRequirements[0].Value : 0;
		tags.Add("{price_amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(buyRequiredAmount));

		if(originalOffer != null)
		{
			itemBalancing = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(originalOffer.BuyRequirements.Count > 0 ? originalOffer.BuyRequirements[0].NameId : string.Empty);
			tags.Add("{original_price_type}", itemBalancing != null ? DIContainer.GetLocaService().Tr(itemBalancing.LocaBaseId + "_name") : string.Empty);
			
			int originalBuyRequiredAmount = originalOffer.BuyRequirements.Count > 0 ? (int)originalOffer.BuyRequirements[0].Value : 0;
			tags.Add("{original_price_amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(originalBuyRequiredAmount));
			tags.Add("{price_difference}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(originalBuyRequiredAmount - buyRequiredAmount));
			// Example: a price of 80 against an original 100 gives 1 - 0.8 = 0.2, shown as "20".
			tags.Add("{discount_percentage}", Mathf.RoundToInt((1f - (float)buyRequiredAmount / (float)originalBuyRequiredAmount) * 100f).ToString());
		}

		UpdateOfferTimeLocaTag(offer, ref tags);
	}

	/// <summary>
	/// {time_left} defaults to "~" and is replaced only when the offer has show requirements and
	/// the shop service returns a timer; the first timer's remaining time is formatted with a
	/// one-minute minimum.
	/// </summary>
	private void UpdateOfferTimeLocaTag(OfferBalancingData offer, ref Dictionary<string, string> tags)
	{
        if(!tags.ContainsKey("{time_left}"))
        {
            tags.Add("{time_left}", "~");
        }
        
        if(offer.ShowRequirements == null
        || offer.ShowRequirements.Count <= 0)
        {
            return;
        }
        
        List<TimerSharedGameData> timer = DIContainerLogic.ShopService.GetTimersForOfferShowRequirements(offer, DIContainer.Player,
        DIContainer.TimingService);
        TimerSharedGameData usedTimer = timer.FirstOrDefault<TimerSharedGameData>();

        if(usedTimer == null)
        {
            return;
        }

        TimeSpan timeLeft = usedTimer.TimeLeftTillFinished(DIContainer.Player.Inventory);

        tags["{time_left}"] = DIContainer.NumberFormatProvider.GetDurationFormatOneMinuteMinimum(timeLeft, true);
	}

    /// <summary>
    /// Refreshes only the time tag on the stored tags and re-renders without animation, so the
    /// chosen text variant stays the same.
    /// </summary>
    private void UpdateCommentOffer()
    {
        if(m_commentOffer == null ||
        m_commentLocaTags == null)
        {
            return;
        }

        UpdateOfferTimeLocaTag(m_commentOffer, ref m_commentLocaTags);
        SetShopkeeperComment(m_commentLocaId, m_commentLocaTags, false);
    }

    /// <summary>
    /// Example with a limit of 4: 3 offers plus 1 special blind keeps the list static at position
    /// 0, while 5 offers turn scrolling on.
    /// </summary>
    private void UpdateBlindScrolling(int previousOfferCount, float previousPosition)
    {
        if(m_blindsScrollRect == null)
        {
            return;
        }

        bool isStaticScroll = m_offerBalancings.Count + m_usedShopState.GetSpecialBlindsCount() <= m_staticScrollContentLimit;

        m_blindsScrollRect.enabled = !isStaticScroll;
        m_blindsScrollRect.horizontalNormalizedPosition = isStaticScroll ? 0f : GetAdjustedScrollingPosition(previousOfferCount, previousPosition);
    }

    /// <summary>
    /// Scales the old position by the old count over the new count, so the view stays near the same
    /// blinds. Example: 0.5 with 4 offers before and 5 now gives 0.4.
    /// </summary>
    private float GetAdjustedScrollingPosition(int previousOfferCount, float previousPosition)
    {
        float adjustedPosition = previousPosition * ((float)previousOfferCount / m_offerBalancings.Count);
        return adjustedPosition;
    }

    /// <summary>
    /// Ignored during server requests. When the previous UI child shares this child's non-empty
    /// overlay type, the removal is told so. The overlay of that type, if it is a
    /// UIOverlayPreviousStateHookedTransparent, then gets its depth set to the child before the
    /// previous one.
    /// </summary>
    public void OnCloseClicked()
    {
        if(DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }
        
        bool hasOverlayNeighbor = m_uiChild.PreviousUIChild != null
            							&& !string.IsNullOrEmpty(m_uiChild.PreviousUIChild.OverlayType)
        								&& m_uiChild.PreviousUIChild.OverlayType == m_uiChild.OverlayType;

        m_uiChild.RemoveCurrentUiState(hasOverlayNeighbor);

        if(hasOverlayNeighbor)
        {
            BaseUIOverlay overlay = m_UiRoot.GetUiOverlayByType(m_uiChild.OverlayType);

            if(overlay is UIOverlayPreviousStateHookedTransparent)
            {
                (overlay as UIOverlayPreviousStateHookedTransparent).SetDepthTo(m_uiChild.PreviousUIChild.PreviousUIChild);
            }
        }
    }

    #endregion
}
