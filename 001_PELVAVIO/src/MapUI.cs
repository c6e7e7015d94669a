/*
 * Drives the world-map overlay: it toggles animator parameters for navigation, news and gacha
 * shortcut buttons, and routes button presses through ContentLoader to town, map, gacha or battle
 * loads. It registers itself in MonoBehaviourRegistry on Awake, and most navigation entry points
 * look up that registered MapUI and UIRoot to refuse input while scouting, while input is locked,
 * or outside the base root state. Scouting state lives in the "Scouting" animator bool, which
 * SetScouting writes and GetScouting reads. ScoutLevelingProgress animates the scout XP bar, and
 * ShowStoryStepInfo shows a timed chapter or episode banner.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using Chimera.Library.Components.Interfaces;
using Chimera.UI;
using TMPro;

public class MapUI : BaseUIScene
{
	#region Animation
	[SerializeField] private Transform m_markerRoot = null;
	[SerializeField] private Transform m_scoutingMarkerRoot = null;
	[SerializeField] private Animator  m_scoutLevelingAnimator = null;
	[SerializeField] private Image     m_scoutLevelingXPBarCurrent = null;
	[SerializeField] private Image     m_scoutLevelingXPBarDelta = null;
    [SerializeField] private TextMeshProUGUI m_chapterNameText = null;
    [SerializeField] private TextMeshProUGUI m_chapterDescText = null;
    [SerializeField] private Animator m_chapterAnimator = null;

	[SerializeField] private GameObject m_scoutXPUp = null;
	#endregion

	private int m_lastScoutAmount = -1;
	private bool m_scheduledUpdateTimer = false;

	/// <summary>
	/// Last value passed to SetSubstate; IsInTownSubstate compares it to "Town", and it stays null
	/// until SetSubstate runs.
	/// </summary>
	private string m_substate;

	#region Buttons
	[Header("Buttons")]
	[SerializeField] private Animator  m_buttonRootAnimator = null;
	public Transform m_mapButtonRoot = null;
	public Transform m_townButtonRoot = null;
    [SerializeField] TextMeshProUGUI m_newsAttentionMarker = null;
    [SerializeField] Image m_gachaImage;
    private int m_newNewsAmount = 0;
    #endregion

    #region Private Variables
	/// <summary>
	/// Rebuilt as a new list on every AddAndSortScoutTarget call, so a reference obtained earlier
	/// from GetScoutMarkerList does not see later additions.
	/// </summary>
	private List<ScoutTargetMarker> m_ScoutMarkerList = new List<ScoutTargetMarker>();
    [SerializeField]
    private float m_storyStepInfoShowTime = 2;
    /// <summary>
    /// Starts as Premium and is overwritten only when SetGachaShortCut finds a matching voucher;
    /// GoToGacha passes whatever it holds.
    /// </summary>
    private GachaRoolOptionState m_gachaRoolOptionState = GachaRoolOptionState.Premium;
	#endregion

    protected override void Awake()
	{
		base.Awake();
		MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
	}

	public IEnumerator HideNavigationButton(bool hide)
	{
        // Equivalent to !hide && IsTownButtonAvailable(), so navigation is shown only when not
        // hidden and the unlock item allows it.
        bool navigationPossible = !(hide || !IsTownButtonAvailable());

        anim.SetBool("NavigationPossible", navigationPossible);

        if (navigationPossible)
        {
            // When navigation is possible, the coroutine finishes only once the "Visibility" layer
            // has reached the "NavigationPossible" state; otherwise it returns immediately.
            yield return new WaitUntil(() => anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("NavigationPossible"));
        }
	}

	public bool IsTownButtonAvailable()
	{
		// Without a player the town button is treated as unavailable.
		if (DIContainer.Player == null)
		{
			return false;
		}
		// The button is available only while the player's "item_unlock_lock_mapui" value is zero
		// or negative.
		return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_mapui", string.Empty) <= 0;
	}

	public bool IsInTownSubstate()
	{
		return m_substate == "Town";
	}

	public bool IsNavigationHidden()
	{
		return anim.GetBool("HideNavigationButton");
	}

	public void OnDestroy()
	{
		// Unregisters only while the registry instance still exists.
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<MapUI>();
		}
	}

	// Legacy
	public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		// Lock states are refreshed only if a CoreMapState is registered; the add is then reported
		// as finished at once, with no transition animation awaited.
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>() != null)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().RefreshAllLockStates(false);
		}
		m_uiChild.OnAddFinished();
		Input.multiTouchEnabled = true;
	}

	public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		m_uiChild.OnRemoveFinished();
    }

	public void SetGachaShortCut(bool set)
	{
		// Turning the shortcut off clears both animator flags without touching the stored roll
		// option or icon.
		if (!set)
		{
			m_buttonRootAnimator.SetBool("HasGachaVoucher", false);
			m_buttonRootAnimator.SetBool("HasFreeGacha", false);
			return;
		}

		PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData itemData = GetGachaShortcutItem();
		bool hasPremiumGacha = itemData != null;
		m_buttonRootAnimator.SetBool("HasFreeGacha", IsFreeGachaAvailable());
		m_buttonRootAnimator.SetBool("HasGachaVoucher", hasPremiumGacha);

		if (hasPremiumGacha)
		{
			// NameIds other than these three leave m_gachaRoolOptionState at its previous value.
			switch (itemData.ItemBalancing.NameId)
			{
				case "item_currency_gacha_voucher_basic": m_gachaRoolOptionState = GachaRoolOptionState.Basic; break;
				case "item_currency_gacha_voucher": m_gachaRoolOptionState = GachaRoolOptionState.Premium; break;
				case "item_currency_gacha_voucher_multiple": m_gachaRoolOptionState = GachaRoolOptionState.Premium10; break;
			}

			if (m_gachaImage != null)
			{
				// The sprite is fetched only when the current sprite name differs,
				// case-insensitively, from "icon_" plus the asset base id, so repeated calls with
				// the same voucher skip the asset lookup.
				if (m_gachaImage.sprite == null || m_gachaImage.sprite.name.ToLower() != ("icon_" + itemData.ItemBalancing.AssetBaseId.ToLower()))
				{
					m_gachaImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_" + itemData.ItemBalancing.AssetBaseId) as Sprite;
				}
			}
		}
	}

	/// <summary>
	/// Returns true for the first shop_gacha offer that passes the player's requirement check and
	/// is either without buy requirements or has at least one requirement that is neither
	/// MaxPurchase nor MaxInvalid.
	/// </summary>
	bool IsFreeGachaAvailable()
	{
		List<OfferBalancingData> shopOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_gacha", true);

		foreach (OfferBalancingData offer in shopOffers)
		{
			if (offer == null || DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, offer.BuyRequirements) == false)
			{
				continue;
			}

			// Unlimited gachas are free
			if (offer.BuyRequirements == null)
			{
				// Offers in slot 4 count only while the gacha reward video reports "Ready";
				// otherwise the loop moves on to the next offer.
				if (offer.SlotId == 4 && IsGachaVideoAdReady() == false) continue;
				return true;
			}

			// Skip if we don't have a free gacha
			foreach (var itemRequirement in offer.BuyRequirements)
			{
				if (itemRequirement.RequirementType == PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxPurchase || itemRequirement.RequirementType == PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxInvalid)
				{
					continue;
				}

				if (offer.SlotId == 4 && IsGachaVideoAdReady() == false) continue;
				return true;
			}
		}

		return false;
	}

	private bool IsGachaVideoAdReady()
	{
		string state = DIContainerHatch.HatchAdsManager.GetAdState ("RewardVideo.Gacha");
		// Any state string other than exactly "Ready" counts as not ready.
		if (state != "Ready") {
			return false;
		}
		return true;
	}

	public void UpdateNewsButton()
	{
		if(m_buttonRootAnimator != null)
		{
			m_buttonRootAnimator.SetBool("HasNews", (m_newNewsAmount > 0));
		}
	}

    /// <summary>
    /// Stores the count, writes it into the marker text, and refreshes the "HasNews" flag, which is
    /// set only for counts above zero.
    /// </summary>
    public void SetNewNewsFeedContentAmount(int numberOfNewContent)
    {
        // due to multi-update per fame at app resume, this can be bigger than 0
        m_newNewsAmount = numberOfNewContent;
        if (m_newsAttentionMarker != null)
        {
            m_newsAttentionMarker.text = numberOfNewContent.ToString();
        }
        UpdateNewsButton();
    }

	public void OnNewsClicked()
	{
		// Pressing the button does nothing while scouting, while base-state input is locked, or
		// while another UI state is on top of the base root state.
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().GetScouting())
			return;

		// input lock by e.g. Checking video ads availability
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInputLockedInBaseState
		    || MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState != MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().BaseRootState)
		{
			return;
		}

		// hide can remain till re-entering map, otherwise user cannot decide whether and how many time it happened that newsfeed was tapped
        SetNewNewsFeedContentAmount (0);
        m_UiRoot.AddUiState("NewsRadioStation", string.Empty, MenuAnimationTransition.None);
	}

	#region SubState methods
	/// <summary>
	/// The substate string is also fired as an animator trigger, so it must match a trigger name in
	/// the controller; the news flag is reapplied afterwards.
	/// </summary>
	public override void SetSubstate(string substate)
	{
		m_substate = substate;
		anim.SetTrigger(substate);
		m_uiChild.AdjustElementInfoToSubstate(substate);

		UpdateNewsButton();
	}

	// Destinations
	public void GoToGacha()
	{
		GoToTownAndGachaAfterwards(m_gachaRoolOptionState);
	}

	private PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData GetGachaShortcutItem ()
	{
		var item = (PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData)null;

		// prefer multiple over single voucher
		if (DIContainerLogic.InventoryService.TryGetItemGameData (DIContainer.Player.Inventory, "item_currency_gacha_voucher_multiple", out item) && item.ItemValue > 0)
			return item;
		if (DIContainerLogic.InventoryService.TryGetItemGameData (DIContainer.Player.Inventory, "item_currency_gacha_voucher", out item) && item.ItemValue > 0)
			return item;
		if (DIContainerLogic.InventoryService.TryGetItemGameData (DIContainer.Player.Inventory, "item_currency_gacha_voucher_basic", out item) && item.ItemValue > 0)
			return item;

		return null;
	}

	public void GoToTown()
	{
		// Uses the same three input guards as OnNewsClicked, and also returns silently when no
		// ContentLoader is registered.
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().GetScouting())
			return;

		// input lock by e.g. Checking video ads availability
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInputLockedInBaseState
		    || MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState != MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().BaseRootState)
		{
			return;
		}

		ContentLoader cl = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
		if (cl == null)
		{
			return;
		}
		cl.LoadTown();
	}

	public void GoToTownAndGachaAfterwards(GachaRoolOptionState gachaRollOption)
	{
		// Same guards as GoToTown; the chosen roll option is passed to the loader so gacha opens
		// after the town loads.
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().GetScouting())
			return;

		// input lock by e.g. Checking video ads availability
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInputLockedInBaseState
		    || MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState != MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().BaseRootState)
		{
			return;
		}

		ContentLoader cl = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
		if (cl == null)
		{
			return;
		}
		cl.LoadTownAndGachaAfterwards(gachaRollOption);
	}

	public void GoToMap()
	{
		// Unlike GoToTown, this applies no input or scouting guard; it resets the town input state
		// to Undefined before loading the map.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>().SetState(TownStates.Undefined);
		ContentLoader cl = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
		cl.LoadMap();
	}

	public void StartBattleOnPlayground(string hotspotID, int hotspotUID, int difficulty, PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData coopPartner = null)
	{
		ContentLoader cl = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
		cl.StartBattleOnPlayground(hotspotID, hotspotUID, difficulty, coopPartner);
	}
	#endregion

	#region Scout specific methods.
	public Transform GetMarkerRoot()
	{
		return m_markerRoot;
	}

	public List<ScoutTargetMarker> GetScoutMarkerList()
	{
		return m_ScoutMarkerList;
	}

	/// <summary>
	/// Null entries are dropped during the copy, and the list is sorted by descending world z.
	/// Sibling indices then follow that order, so markers with lower z are drawn later and appear
	/// on top. Because OrderByDescending is stable, markers with equal z keep their insertion
	/// order.
	/// </summary>
	public void AddAndSortScoutTarget(ScoutTargetMarker scoutTarget)
	{
		m_ScoutMarkerList.Add(scoutTarget);
		List<ScoutTargetMarker> tmp = new List<ScoutTargetMarker>();

		// for sorting, we should not use scout targets not yet added to list so duplicate list
		foreach (ScoutTargetMarker sTarget in m_ScoutMarkerList)
		{
			if (sTarget != null)
			{
				tmp.Add(sTarget);
			}
		}

		m_ScoutMarkerList = tmp.OrderByDescending(o => o.GetWorldPos().z).ToList();

		for (int i=0; i < m_ScoutMarkerList.Count; i++)
		{
			m_ScoutMarkerList[i].GetRectTransform().SetSiblingIndex(i);
		}
	}

	public void UpdateScoutDisplay()
	{
		m_UiRoot.GetUIElementForState("AvailableScoutsDisplay").RefreshUIElement("AvailableScoutsDisplay");
	}

	/// <summary>
	/// markerToExclude must be non-null, because it is reparented under the scouting root while
	/// scouting and back under the marker root afterwards.
	/// </summary>
	public void SetScouting(bool flag, ScoutTargetMarker markerToExclude)
	{
		AvailableScoutsDisplay aSD = m_UiRoot.GetUIElementForState("AvailableScoutsDisplay") as AvailableScoutsDisplay;
		if (aSD != null)
		{
			aSD.SetScouting(flag);
		}

		markerToExclude.transform.parent = flag ? m_scoutingMarkerRoot : m_markerRoot;
		// This bool is what GetScouting reads, so it also blocks GoToTown,
		// GoToTownAndGachaAfterwards and OnNewsClicked while set.
		anim.SetBool("Scouting", flag);

		if (flag)
		{
			m_uiChild.AdjustElementInfoToSubstate("Scouting");
		}
		else
		{
			// stabilize animator
			m_uiChild.AdjustElementInfoToSubstate("Island");
		}
	}

	public bool GetScouting()
	{
		return anim.GetBool("Scouting");
	}

	public void StartScoutLevelingSequence(Transform targetTransform)
	{
		StartCoroutine(ScoutLevelingProgress(targetTransform));
	}

	IEnumerator ScoutLevelingProgress(Transform targetTransform)
	{
		PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData data;
		if (!DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, "item_levelable_scouts", out data))
		{
			Debug.LogError("could not get scout item data");
			yield break;
		}

		int curLevel = data.ItemData.Level;
		int curXP = data.ItemData.Value;

		// The balancing key uses the next level padded to two digits; for example, level 2 looks
		// up "level_scout_03".
		GenericLevelProgressionBalancingData nextLevelBalancing = DIContainerBalancing.GenericLevelProgressionBalancingDataProvider.GetBalancingData("level_scout_" + (curLevel + 1).ToString("00"));
		if (nextLevelBalancing == null)
		{
			yield break;
		}

		// The bar animates from one point below the current XP to the current XP. For example,
		// with 3 XP and 10 points for the level, it fills from 0.2 to 0.3; 0 XP clamps the start
		// to 0.
		float currentXPValue = Mathf.Max(0, (curXP - 1)) / (float)nextLevelBalancing.PointsForLevel;
		float nextXPValue = (float)curXP / (float)nextLevelBalancing.PointsForLevel;

		// for levelups, cur progress is one tick less and next is the cur full one
		if (curXP == 0 && curLevel > 0)
		{
			// level progress is not yet reset to 0, so get the last XP steps
			nextLevelBalancing = DIContainerBalancing.GenericLevelProgressionBalancingDataProvider.GetBalancingData("level_scout_" + curLevel.ToString("00"));
			currentXPValue = (float)(nextLevelBalancing.PointsForLevel - 1) / (float)nextLevelBalancing.PointsForLevel;
			nextXPValue = 1;
		}

		m_scoutLevelingXPBarCurrent.fillAmount = currentXPValue;
		m_scoutLevelingXPBarDelta.fillAmount = nextXPValue;

		float tweenTime = 0.75f;
		float lerpPos = 0f;
		m_scoutLevelingAnimator.SetTrigger("Show");

		// Get the MotionTween and Animator components from the particle system gameObject.
		CHMotionTween motionTween = null;
		Animator particleAnimator = null;
		if (m_scoutXPUp != null)
		{
			motionTween = m_scoutXPUp.GetComponent<CHMotionTween>();
			particleAnimator = m_scoutXPUp.GetComponent<Animator>();
			m_scoutXPUp.transform.localScale = Vector3.one;
		}

		Camera mainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		Camera uiCam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();

		// The target's world position is turned into main-camera viewport coordinates, divided by
		// the canvas scale, then mapped to UI-camera screen coordinates, with z flattened to 0.
		Vector3 screenPos = mainCam.WorldToViewportPoint(targetTransform.position) / m_uiChild.CanvasScale;
		screenPos = uiCam.ViewportToScreenPoint(screenPos);
		screenPos.z = 0;

		if (m_scoutXPUp != null)
		{
			RectTransform xpRectTransform = m_scoutXPUp.GetComponent<RectTransform>();
			xpRectTransform.anchoredPosition = screenPos;
			xpRectTransform.localPosition = new Vector3(xpRectTransform.localPosition.x, xpRectTransform.localPosition.y, 0f);

			// Wait for XP "up" effect after given delay
			if (motionTween != null)
			{
				motionTween.Play();
				// The bar tween starts only after the XP "up" motion tween has played for its full
				// duration.
				yield return new WaitForSeconds(motionTween.m_DurationInSeconds);
			}
		}

		while (lerpPos < 1f)
		{
			// The bar fill lasts about 0.75 s; Mathf.Lerp clamps its factor, so the final frame's
			// overshoot past 1 still ends exactly at nextXPValue.
			lerpPos += Time.deltaTime / tweenTime;
			m_scoutLevelingXPBarCurrent.fillAmount = Mathf.Lerp(currentXPValue, nextXPValue, lerpPos);
			yield return null;
		}

		// trigger level up visualization
		if (nextXPValue >= 1f)
		{
			m_scoutLevelingAnimator.SetTrigger("LevelUp");
			// Updating the animator with zero time applies the LevelUp trigger immediately, so the
			// wait loop below does not see the old Idle state before the transition starts.
			m_scoutLevelingAnimator.Update(0f);
			// Waits until the "LevelUp" layer has finished transitioning and is back in "Idle"
			// before hiding.
			while (m_scoutLevelingAnimator.IsInTransition(m_scoutLevelingAnimator.GetLayerIndex("LevelUp")) || !m_scoutLevelingAnimator.GetCurrentAnimatorStateInfo(m_scoutLevelingAnimator.GetLayerIndex("LevelUp")).IsName("Idle"))
			{
				yield return null;
			}
		}

		m_scoutLevelingAnimator.SetTrigger("Hide");
	}

	#endregion

	public void SetMapUIShowState(bool state)
	{
		if (state)
		{
			anim.SetTrigger("Show");
		}
		else
		{
			anim.SetTrigger("Hide");
		}

		// This bool is the one IsNavigationHidden reads, so hiding the map UI also reports
		// navigation as hidden.
		anim.SetBool("HideNavigationButton", !state);
	}

    public void ShowStoryStepInfo()
    {
        List<OfferBalancingData> shopOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_story_progress_lookup", true);
        if (shopOffers == null || shopOffers.Count <= 0)
        {
            return;
        }

        // While "item_story_episode_unlock" is zero, the banner shows the chapter number, which is
        // the item value plus one (a value of 0 shows chapter 1), with the first lookup offer's
        // name. Otherwise, it shows the current episode.
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_story_episode_unlock", string.Empty) == 0)
        {
            m_chapterNameText.text = DIContainer.GetLocaService().Tr("progress_chapter_name") + (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_campaign_chapter", string.Empty) + 1).ToString();
            m_chapterDescText.text = DIContainer.GetLocaService().Tr(shopOffers.FirstOrDefault().LocaId + "_name");

        }
        else
        {
            if (DIContainer.Player.Data.CurrentEpisode == null)
            {
                return;
            }
            m_chapterNameText.text = DIContainer.GetLocaService().Tr("progress_episode_name");
            string levelId = DIContainer.Player.Data.CurrentEpisode;
            if (levelId == string.Empty)
            {
                return;
            }
            // The last three characters of the episode id are dropped before "_name" is appended
            // to form the localisation key.
            string trimmedId = levelId.Substring(0, levelId.Length - 3);
            m_chapterDescText.text = DIContainer.GetLocaService().Tr(trimmedId + "_name");
        }
        m_chapterAnimator.SetTrigger("Show");
        // The hide is scheduled by method name, so renaming HideStoryStepInfo would silently stop
        // the banner from closing; the default delay is 2 seconds.
        Invoke("HideStoryStepInfo", m_storyStepInfoShowTime);
    }

    public void HideStoryStepInfo()
    {
        m_chapterAnimator.SetTrigger("Hide");
    }
}
