/*
 * Drives the post-battle victory screen. It takes the stored combat-end result, applies it to the
 * player unless that was done already, sorts raw drops into currency totals and item rewards, and
 * builds one reward tile per currency, egg, chest, clan egg, optional video-ad offer and dungeon
 * key part under a scrolling root. The screen opens on a side that animates the rank XP bar
 * through any level-ups. The first confirm flips to the loot and reveals the tiles one at a time
 * while counting the currency display up. A later confirm leaves, possibly through a friend
 * invitation.
 */
using Chimera.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Chimera.PiggyMonetizationPlus;

/// <summary>
/// Members such as anim, m_uiChild, m_UiRoot, m_impacter and SetSubstate are inherited from
/// BaseUIScene; the avatar and XP-bar fields are declared in the region at the end of the class.
/// </summary>
public class CombatRewardsUI : BaseUIScene
{
    /// <summary>
    /// Tile prefabs, one per reward kind. The coin, social, hard, PvP and event prefabs go through
    /// CreateCurrencyDisplay, while egg and chest prefabs are instantiated by HandleEggLoot and
    /// HandleChestLoot.
    /// </summary>
    [SerializeField] private CombatRewardDisplay m_coinRewardDisplayPrefab;
    [SerializeField] private CombatRewardDisplay m_chestRewardDisplayPrefab;
    [SerializeField] private CombatRewardDisplay m_eggRewardDisplayPrefab;
    [SerializeField] private CombatRewardDisplay m_socialCurrencyRewardDisplayPrefab;
    [SerializeField] private CombatRewardDisplay m_hardCurrencyRewardDisplayPrefab;
    [SerializeField] private CombatRewardDisplay m_pvpPointsRewardDisplayPrefab;
    [SerializeField] private CombatRewardDisplay m_eventPointsRewardDisplayPrefab;
    /// <summary>
    /// Parent of every reward tile. Sibling order is reveal order, because ExecuteLootPresentation
    /// walks the children by index.
    /// </summary>
    [SerializeField] private Transform m_rewardRoot;
    /// <summary>
    /// Disabled while the reveal moves content.anchoredPosition by script, then enabled again so
    /// the player can scroll.
    /// </summary>
    [SerializeField] private ScrollRect m_rewardScrollRect;

    /// <summary>
    /// Easing applied by MoveRewardContentToPosition to the time fraction 0..1; the curve value
    /// scales the distance covered.
    /// </summary>
    [SerializeField] private AnimationCurve m_rewardSwitchCurve;

    /// <summary>
    /// Optional: null-checked before its Focus trigger is set.
    /// </summary>
    [SerializeField] private Animator m_focusAnimator;

    /// <summary>
    /// Content ids handed to the render texture manager to draw each currency tile's model.
    /// </summary>
    [SerializeField] private string m_coinRewardDisplayContent = "Currency_Coin";
    [SerializeField] private string m_socialCurrencyRewardDisplayContent = "Currency_Social";
    [SerializeField] private string m_hardCurrencyRewardDisplayContent = "Currency_Jewel";
    [SerializeField] private string m_dungeonKeyRewardDisplayContent = "item_key_dungeon_part";
    [SerializeField] private string m_pvpPointsRewardDisplayContentBaseString = "Currency_League_{value}";
    [SerializeField] private string m_eventPointsRewardDisplayContent = "Currency_Event";

    /// <summary>
    /// Seconds for each slide from one revealed tile to the next.
    /// </summary>
    [SerializeField] private float m_rewardSwitchDuration = 0.5f;
    /// <summary>
    /// Seconds of the final centering slide per two tiles; the duration is computed at the end of
    /// ExecuteLootPresentation.
    /// </summary>
    [SerializeField] private float m_rewardCenterMotion = 0.25f;

    /// <summary>
    /// Per-battle totals summed from raw drops and from currency inside containers. They are zeroed
    /// at the start of EvaluateServerBattleEnd and truncated to int when tiles are built.
    /// </summary>
    private float m_rewardedGold;
    private float m_rewardedSocialCurrency;
    private float m_rewardedHardCurrency;
    private float m_rewardedPvPScore;
    private float m_rewardedEventScore;
    private Vector3 m_initialLocalPos;

    /// <summary>
    /// Seconds waited after the flip before the first tile is revealed.
    /// </summary>
    private float m_initialDelay = 0.4f;

    /// <summary>
    /// Values the currency display shows during the reveal. They are seeded from the inventory
    /// before the battle changes are applied, then raised by each currency tile's amount.
    /// </summary>
    private int m_cachedGoldForUI;
    private int m_cachedSocialCurrencyForUI;
    private int m_cachedHardCurrencyForUI;

    /// <summary>
    /// True until the first confirm. It decides whether OnConfirmClicked flips to the loot or
    /// leaves the screen.
    /// </summary>
    private bool m_onFrontSide = true;

    /// <summary>
    /// Counts how often each render id has been drawn, so repeated eggs or chests of the same asset
    /// get distinct render slots: first use 0, second 1, and so on.
    /// </summary>
    private Dictionary<string, int> m_renderingDuplicates;
    /// <summary>
    /// Set by SetCombatEndData when the caller already applied the result. In that case
    /// EvaluateServerBattleEnd skips ApplyChangesOnPlayer, and the reveal does not add tile amounts
    /// to the cached currency values, because the inventory read already holds them.
    /// </summary>
    private bool m_alreadyAppliedChanges;
    /// <summary>
    /// Non-currency items converted from the drops; replaced on each evaluation.
    /// </summary>
    private List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData> m_rewardItems = new List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>();

    protected override void Awake()
    {
        // scene is already loaded
        base.Awake();

        // Registers this instance so other code can fetch it from the registry; OnDestroy removes
        // it again.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<CombatRewardsUI>(this);
        // Removing each handler before adding it keeps a single subscription per event, even if
        // one was already attached.
        m_uiChild.AddStarted.RemoveListener(OnAddStarted);
        m_uiChild.AddStarted.AddListener(OnAddStarted);
        m_uiChild.AddFinished.RemoveListener(OnAddFinished);
        m_uiChild.AddFinished.AddListener(OnAddFinished);
        m_uiChild.RemoveFinished.RemoveListener(OnRemoveFinished);
        m_uiChild.RemoveFinished.AddListener(OnRemoveFinished);

        // Created once here and cleared at the start of each reveal.
        m_renderingDuplicates = new Dictionary<string, int>();

        // get a reference to the full bar position
        m_barFilledPositionX = -1f;
        // figure out the position of the empty bar
        m_barEmptyPositionX = -1f + m_xpBarOriginal.rectTransform.rect.width;
    }

    /// <summary>
    /// Runs when the screen has finished closing. It stops the 3D renders behind the tiles and
    /// resets the applied flag, so a later opening counts as not applied unless SetCombatEndData
    /// says otherwise.
    /// </summary>
    private void OnRemoveFinished()
    {
        m_uiChild.m_RenderTextureManager.StopRenderAllContent();
        m_alreadyAppliedChanges = false;
    }

    private void OnAddFinished()
    {
        // AnimateXPBar waits on this flag before it starts filling the bar.
        m_windowInPlace = true;
    }

    /// <summary>
    /// Entry point for claiming the video-ad tile; does nothing while the tile has no offer.
    /// </summary>
    public void ClaimBonusReward()
    {
        if (m_freeVideoAdReward.Offer != null)
        {
            StartCoroutine(DoBuyVideoOfferFromShop(m_freeVideoAdReward.Offer));
        }
    }

    /// <summary>
    /// Asks the server for the coin-doubler video reward on this battle's gold, truncated to int.
    /// The answer arrives in OnClaimVideoCoinDoublerCallback.
    /// </summary>
    private void ClaimVideoCoinDoubler()
    {
        DIContainerWeb.LogicLayer.CollectCoinDoublerVideoReward((int)m_rewardedGold, OnClaimVideoCoinDoublerCallback);
    }

    public void OnClaimVideoCoinDoublerCallback(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject data)
    {
        // On any error the ad stays unclaimed and no changes are applied.
        if (data.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None)
        {
            Debug.LogError("expected error " + data.Error + "  " + data.ErrorText);
            return;
        }
        m_freeVideoAdReward.Claim();
        // The server's changes reach the local player before the coin display is refreshed, so the
        // refresh reads the new value.
        data.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        var currencyPanel = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().GetUIElementForState("CurrenciesDisplay").GetComponent<UICurrenciesElement>();
        currencyPanel.RefreshCurrenciesWithoutChangeIndikator("item_currency_soft");
    }

    /// <summary>
    /// Buys a shop offer and waits frame by frame until the request callback stores the result.
    /// IsRequestRunningOnServer stays true for the whole wait. It is cleared on every exit: server
    /// error, purchase error, or success after the changes are applied.
    /// </summary>
    private System.Collections.IEnumerator DoBuyOfferFromShop(PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData offer)
    {
        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject result = null;
        DIContainerWeb.LogicLayer.BuyOfferFromShop(offer.NameId, (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject o) =>
        {
            result = o;
        });
        DIContainerWeb.IsRequestRunningOnServer = true;
        while (result == null)
        {
            yield return null;
        }

        // A false return from the shared server-error handler aborts before the offer-specific
        // error is examined.
        if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while buying offer from shop: " + result.ServerError);
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // Offer errors are only logged; an error value outside the listed cases throws.
        if (result.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.None)
        {
            switch (result.Error)
            {
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.None:
                    break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.BalancingMissing:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, balancing missing");
                    break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotShowable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not showable");
                    break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.OfferNotBuyable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not buyable");
                    break;
                case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError.InvalidSlot:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, invalid slot");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // Only a fully successful purchase reaches this apply.
        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    /// <summary>
    /// The claim and the soft currency refresh follow once the purchase coroutine has finished, on
    /// whichever of its paths it ended.
    /// </summary>
    private System.Collections.IEnumerator DoBuyVideoOfferFromShop(PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData offer)
    {
        yield return StartCoroutine(DoBuyOfferFromShop(offer));

        m_freeVideoAdReward.Claim();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
    }

    /// <summary>
    /// Reveals the reward tiles left to right after the flip. Each tile after the first is preceded
    /// by a slide of the content. A CombatRewardDisplay then plays its open animation; a video-ad
    /// tile only waits for its own open. Special flockers in eggs can bring up a guide, and each
    /// currency tile moves the matching currency counter up by its amount.
    /// </summary>
    private System.Collections.IEnumerator ExecuteLootPresentation()
    {
        // reset our rewards
        m_renderingDuplicates.Clear();

        yield return new WaitForSeconds(m_initialDelay);

        // reset animator
        anim.SetTrigger("ResetLevelUp");

        // Scrolling stays off so user drags do not compete with the scripted slides; it is turned
        // back on after the last tile.
        m_rewardScrollRect.enabled = false;
        // reset scroll position
        m_rewardScrollRect.content.anchoredPosition = new Vector2(0, m_rewardScrollRect.content.anchoredPosition.y);

        // The layout group's spacing is part of every slide distance.
        float spacing = m_rewardScrollRect.content.GetComponent<HorizontalLayoutGroup>().spacing;
        for (int childIndex = 0; childIndex < m_rewardRoot.childCount; childIndex++)
        {
            var child = m_rewardRoot.GetChild(childIndex);
            // The tiles were hidden by the flip in OnConfirmClicked and are shown again one at a
            // time here.
            child.gameObject.SetActive(true);

            var rewardDisplay = child.GetComponent<CombatRewardDisplay>();
            if (childIndex > 0)
            {
                var layout = child.GetComponent<LayoutElement>();
                float childWidth = layout.minWidth;
                // Example with content width 200, child width 200 and spacing 20: contentWidth is
                // 420 and target.x is -(210 - 100) = -110. The content is first placed at 110,
                // then slides left by one tile width plus spacing to -110.
                float contentWidth = m_rewardScrollRect.content.sizeDelta.x + childWidth + spacing;

                var target = m_rewardScrollRect.content.anchoredPosition;
                target.x = -(contentWidth / 2 - childWidth / 2);

                var current = target;
                current.x += childWidth + spacing;
                m_rewardScrollRect.content.anchoredPosition = current;
                yield return StartCoroutine(MoveRewardContentToPosition(target.x, m_rewardSwitchDuration));
            }

            // A child without CombatRewardDisplay is handled as the video-ad tile; any other such
            // child is passed over.
            if(rewardDisplay == null)
            {
                var videoAd = child.GetComponent<RewardItemVideoAd>();
                if(videoAd)
                {
                    yield return StartCoroutine(videoAd.WaitTillFinishedOpen());
                }
            }
            else
            {
                rewardDisplay.PlayActivateItem();

                if(m_focusAnimator != null)
                {
                    m_focusAnimator.SetTrigger("Focus");
                }

                // The next tile is not shown until this one's open animation has ended.
                yield return StartCoroutine(rewardDisplay.WaitTillFinishedOpen());

                // For an egg whose flocker is a set member or shiny, the flocker is stored in
                // CachedDialogFlocker and a guide may be shown through
                // ShowTutorialGuideIfNecessary before the reveal continues.
                if (IsOfContainerType(PELVAVIO.Shared.vLatest.Generic.ContainerType.Egg, rewardDisplay.GetItem()))
                {
                    PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData flocker = rewardDisplay.GetContainedBird();
                    if (flocker != null && flocker.IsSetFlocker(DIContainerBalancing.FlockerSetBalancingDataProvider))
                    {
                        DIContainer.Player.CachedDialogFlocker = flocker;
                        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("GotSetFlocker", string.Empty));
                        DIContainer.Player.CachedDialogFlocker = flocker;
                    }
                    if (flocker != null && flocker.IsShiny(PELVAVIO.Shared.vLatest.BalancingData.ShinyType.Any))
                    {
                        DIContainer.Player.CachedDialogFlocker = flocker;
                        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("GotShiny", string.Empty));
                        DIContainer.Player.CachedDialogFlocker = null;
                    }
                }

                int amount = rewardDisplay.GetAmount();
                // Tiles with amount 0, such as the dungeon key parts, leave the currency counter
                // alone.
                if(amount > 0)
                {
                    int cache = 0;
                    switch(rewardDisplay.ContentType)
                    {
                        case "item_currency_soft":
                            // If the result was applied before the screen opened, the cached value
                            // already includes this tile and is shown unchanged. Otherwise it
                            // grows: 500 coins cached plus a 120 coin tile shows 620.
                            if (!m_alreadyAppliedChanges)
                            {
                                m_cachedGoldForUI += amount;
                            }
                            cache = m_cachedGoldForUI;
                            break;
                        case "item_currency_social":
                            if (!m_alreadyAppliedChanges)
                            {
                                m_cachedSocialCurrencyForUI += amount;
                            }
                            cache = m_cachedSocialCurrencyForUI;
                            break;
                        case "item_currency_hard":
                            if (!m_alreadyAppliedChanges)
                            {
                                m_cachedHardCurrencyForUI += amount;
                            }
                            cache = m_cachedHardCurrencyForUI;
                            break;
                    }

                    // The display is looked up fresh for every tile. If any link in the chain is
                    // missing, the counter update is skipped without error.
                    UICurrenciesElement currencies = m_UiRoot.GetUIElementForState("CurrenciesDisplay") as UICurrenciesElement;
                    if (currencies != null)
                    {
                        var go = currencies.GetValueObjectForSubstate(rewardDisplay.ContentType);
                        if (go != null)
                        {
                            UICurrency currency = go.GetComponentInParent<UICurrency>();
                            if (currency != null)
                            {
                                currency.SetCurrency(cache, false);
                            }
                        }
                    }
                }
            }
        }

        // After the last tile come a one-second pause, a slide back to x = 0 when there is more
        // than one tile, and then scrolling is handed back.
        yield return new WaitForSeconds(1f);
        if (m_rewardRoot.childCount > 1)
        {
            // Duration grows with the tile count: six tiles give 6 / 2 * 0.25 = 0.75 seconds at
            // the default center motion.
            yield return StartCoroutine(MoveRewardContentToPosition(0f, m_rewardRoot.childCount / 2f * m_rewardCenterMotion));
        }
        m_rewardScrollRect.enabled = true;
        m_rewardScrollRect.horizontalNormalizedPosition = 0.5f;

        // Brings the three currency counters back in line with the inventory after the animated
        // counting.
        m_UiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        m_UiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_social");
        m_UiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_hard");

        // The finishing trigger fires only with four or more tiles.
        if(m_rewardRoot.childCount > 3)
        {
            anim.SetTrigger("RewardSequenceFinished");
        }
    }

    /// <summary>
    /// Slides the content's x from its current value to xPosition over duration seconds, shaping
    /// progress with m_rewardSwitchCurve. With a linear curve from 110 to -110, half the duration
    /// places x at 0. After the loop x is set to xPosition exactly, so the end point holds whatever
    /// the curve's last value. A duration of 0 or less skips the loop and jumps at once.
    /// </summary>
    private System.Collections.IEnumerator MoveRewardContentToPosition(float xPosition, float duration = 0.5f)
    {
        float start = m_rewardScrollRect.content.anchoredPosition.x;
        float offset = xPosition - start;
        var position = m_rewardScrollRect.content.anchoredPosition;
        float timer = 0f;
        while (timer < duration)
        {
            timer += Time.deltaTime;
            position.x = start + offset * m_rewardSwitchCurve.Evaluate(Mathf.Clamp01(timer / duration));
            m_rewardScrollRect.content.anchoredPosition = position;
            yield return null;
        }
        position.x = xPosition;
        m_rewardScrollRect.content.anchoredPosition = position;
    }

    /// <summary>
    /// True only for a non-null container item whose balancing asset base id is set and whose
    /// container type matches. Loot is null-checked first, so null returns false without touching
    /// ItemBalancing.
    /// </summary>
    private bool IsOfContainerType(PELVAVIO.Shared.vLatest.Generic.ContainerType containerType, PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData loot)
    {
        PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.ContainerItemSharedGameData con = loot as PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.ContainerItemSharedGameData;
        return loot != null && loot.ItemBalancing.AssetBaseId != null && con != null &&
               con.BalancingData.ContainerType == containerType;
    }

    /// <summary>
    /// The work runs in a coroutine so its first step can wait a frame.
    /// </summary>
    public override void StartAddUiStateTransition(Chimera.UI.MenuAnimationTransition _eMenuTransition)
    {
        StartCoroutine(AddUiStateCoroutine(_eMenuTransition));
    }

    /// <summary>
    /// Opening sequence: a one-frame wait, avatar and initial XP fraction, evaluation of the battle
    /// result, then the Show animation. m_uiChild.OnAddFinished is called once the Visibility layer
    /// reaches Visible, or at once when the animator has no controller.
    /// </summary>
    private System.Collections.IEnumerator AddUiStateCoroutine(Chimera.UI.MenuAnimationTransition menuTransition)
    {
        yield return null;

        m_avatar.SetPlayerData(false, false, false);
        // Taken before EvaluateServerBattleEnd applies the result, so unless the changes were
        // applied earlier this is the pre-battle fill. Example: 30 XP toward a 120 XP level gives
        // 0.25.
        m_barInitialPosition = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_levelable_player_rank") / (float)DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_player_rank", DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));
        // Every opening starts on the XP side, so the first confirm flips again.
        m_onFrontSide = true;

        yield return StartCoroutine(EvaluateServerBattleEnd());


        SetSubstate("Default");

        if (anim.runtimeAnimatorController != null)
        {
            yield return null;
            anim.SetTrigger("Show");
            // m_impacter is optional; it is enabled only when assigned.
            if(m_impacter != null)
            {
                m_impacter.enabled = true;
            }
            while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Visible"))
            {
                yield return null;
            }
        }

        m_uiChild.OnAddFinished();
    }

    /// <summary>
    /// Clears the previous opening's state. The reward-sequence animation is reset at once by
    /// setting the trigger, forcing a zero-time animator update and clearing the trigger, so it
    /// cannot fire later. Render textures are released and the old tiles destroyed.
    /// </summary>
    private void OnAddStarted()
    {
        anim.SetTrigger("RewardSequenceReset");
        anim.Update(0f);
        anim.ResetTrigger("RewardSequenceReset");

        m_windowInPlace = false;

        m_uiChild.m_RenderTextureManager.ClearRenderTextures();

        // Destroy takes effect at the end of the frame, so the old tiles still count in childCount
        // during this frame.
        foreach (Transform child in m_rewardRoot)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Turns the stored combat result into tiles and bar data. Currency caches, level and
    /// pre-battle XP are read from the inventory before ApplyChangesOnPlayer. Tiles are appended in
    /// this order: currencies (soft, social, hard, PvP, event), then eggs and chests as they occur
    /// in the items, clan eggs, the optional video-ad tile, and one tile per dungeon key part item.
    /// </summary>
    private System.Collections.IEnumerator EvaluateServerBattleEnd()
    {

        CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

        // Totals are zeroed first because drops and containers only add to them.
        m_cachedGoldForUI = 0;
        m_rewardedGold = 0;
        m_cachedSocialCurrencyForUI = 0;
        m_rewardedSocialCurrency = 0;
        m_cachedHardCurrencyForUI = 0;
        m_rewardedHardCurrency = 0;
        m_rewardedPvPScore = 0;
        m_rewardedEventScore = 0;

        m_cachedGoldForUI = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_soft");
        m_cachedSocialCurrencyForUI = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_social");
        m_cachedHardCurrencyForUI = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_hard");

        // Level and XP here are the values before this battle's changes are applied below, unless
        // they were applied already.
        m_barCurrentLevel = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
        int xpBefore = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_levelable_player_rank");
        int xpForLevel = DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_player_rank", DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));

        if (!m_alreadyAppliedChanges)
        {
            // Skipped when SetCombatEndData reported the changes as applied, so this screen does
            // not apply them a second time.
            m_endDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
        }

        List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> nonCurrencyLoot = new List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>();

        // get soft loot
        for (int i = 0; i < m_endDataObject.RawDrops.Count; i++)
        {
            // Currency and score drops are summed by id, and both event score ids feed one total.
            // Every other drop goes on to item conversion. Example: soft drops of 40 and 60 give
            // m_rewardedGold 100 and one coin tile showing 100.
            switch (m_endDataObject.RawDrops[i].NameId)
            {
                case "item_currency_soft":
                    m_rewardedGold += m_endDataObject.RawDrops[i].Value;
                    break;
                case "item_currency_social":
                    m_rewardedSocialCurrency += m_endDataObject.RawDrops[i].Value;
                    break;
                case "item_currency_hard":
                    m_rewardedHardCurrency += m_endDataObject.RawDrops[i].Value;
                    break;
                case "item_points_pvpscore":
                    m_rewardedPvPScore += m_endDataObject.RawDrops[i].Value;
                    break;
                case "item_currency_eventscore":
                    m_rewardedEventScore += m_endDataObject.RawDrops[i].Value;
                    break;
                case "item_points_eventscore":
                    m_rewardedEventScore += m_endDataObject.RawDrops[i].Value;
                    break;
                default:
                    nonCurrencyLoot.Add(m_endDataObject.RawDrops[i]);
                    break;
            }
        }

        // get all loot items excluding currencies and convert them to TNT classes
        var drops = DIContainerLogic.LootService.GetItemsFromLoot(nonCurrencyLoot, false, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue);
        m_rewardItems = drops;

        // Containers may hold currency. Their content is added to the totals before the currency
        // tiles are built, so one tile shows battle and container currency together.
        foreach (var itemData in m_rewardItems)
        {
            HandleCurrencyContainer(itemData);
        }

        // create a display for each currency that is rewarded
        if (m_rewardedGold > 0)
        {
            CreateCurrencyDisplay("item_currency_soft", m_coinRewardDisplayPrefab, m_coinRewardDisplayContent, (int)m_rewardedGold);
        }
        if (m_rewardedSocialCurrency > 0)
        {
            CreateCurrencyDisplay("item_currency_social", m_socialCurrencyRewardDisplayPrefab, m_socialCurrencyRewardDisplayContent, (int)m_rewardedSocialCurrency);
        }
        if (m_rewardedHardCurrency > 0)
        {
            CreateCurrencyDisplay("item_currency_hard", m_hardCurrencyRewardDisplayPrefab, m_hardCurrencyRewardDisplayContent, (int)m_rewardedHardCurrency);
        }
        if (m_rewardedPvPScore > 0)
        {
            CreateCurrencyDisplay("item_points_pvpscore", m_pvpPointsRewardDisplayPrefab, m_pvpPointsRewardDisplayContentBaseString, (int)m_rewardedPvPScore);
        }
        if (m_rewardedEventScore > 0)
        {
            CreateCurrencyDisplay("item_points_eventscore", m_eventPointsRewardDisplayPrefab, m_eventPointsRewardDisplayContent, (int)m_rewardedEventScore);
        }

        //convert loot to displayable items, gather all flockers which have been gained and aren't in an egg
        int eggAmount = 0;
        int chestAmount = 0;

        // gather all flockers gained in battle
        List<PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData> gainedFlockers = new List<PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData>();
        // Each flocker the battle added is looked up in the inventory by unique id. HandleEggLoot
        // takes one out of this list for every egg that contains a matching flocker.
        foreach (var flockerSharedData in m_endDataObject.InventoryChanges.Flockers)
        {
            gainedFlockers.Add(PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flockerSharedData.UniqueId));
        }

        CombatRewardDisplay reward = null;

        // Every item is offered to both handlers. Each builds a tile only for its own container
        // type and returns its count, raised by one when it built a tile.
        foreach (var itemData in m_rewardItems)
        {
            eggAmount = HandleEggLoot(itemData, eggAmount, chestAmount, gainedFlockers, out reward);
            chestAmount = HandleChestLoot(itemData, chestAmount, out reward);
        }

        // The clan egg items get their own list, so the XP and key-part scan below sees drops.
        if (m_endDataObject.BonusClanEgg != null)
        {
            var clanEggDrops = DIContainerLogic.LootService.GetItemsFromLoot(m_endDataObject.BonusClanEgg, false, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue);
            foreach (var itemData in clanEggDrops)
            {
                // Clan eggs share the egg counter, so their tile indexes continue after the battle
                // eggs.
                eggAmount = HandleClanEggLoot(itemData, eggAmount, gainedFlockers, chestAmount);
            }
        }

        // Added after all item tiles, so it is revealed after them.
        CreateFreeVideoAdItem();

        int xpAmount = 0;
        // If several XP entries exist, the last one wins; each key part entry adds its own tile.
        for (int a = 0; a < drops.Count; a++)
        {
            if (drops[a].ItemData.NameId == "item_levelable_player_rank")
            {
                xpAmount = drops[a].ItemData.Value;
            }
            else if (drops[a].ItemData.NameId == "item_key_dungeon_part")
            {
                CreateKeyPart();
            }
        }

        // Level-up info from level and XP before the battle plus the earned amount; it decides how
        // often the bar wraps in AnimateXPBar.
        m_levelUpInfo = DIContainerLogic.InventoryService.GetLevelUps("item_levelable_player_rank", m_barCurrentLevel, xpBefore, xpAmount);

        m_xpEarned.text = "+" + xpAmount.ToString();
        m_barCurrentPosition = xpBefore / (float)DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_player_rank", DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));
        SetBarAmount(m_xpBarOriginal, m_barCurrentPosition);
        m_levelUpBarValue.text = xpBefore + "/" + xpForLevel;

        // playerrank freeze at the beginning
        SetBarAmount(m_xpBarOriginal, 0);
        SetBarAmount(m_xpBarNew, 0);

        // Starts the bar animation, which itself waits until the window is in place.
        SetFrontSideData();

        // With ten or more key parts, the fuse offer is bought in a coroutine that is not awaited,
        // so the WonBattle guide below starts while the purchase may still be pending.
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_key_dungeon_part") >= 10)
        {
            var offer = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("offer_dungeon_key_fuse");
            StartCoroutine(DoBuyOfferFromShop(offer));
        }

        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("WonBattle", string.Empty));
    }

    /// <summary>
    /// Key part tiles use a prefab from the asset provider. They pass an empty type and amount 0,
    /// so the reveal leaves every currency counter alone for them.
    /// </summary>
    private void CreateKeyPart()
    {
        var obj = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("RewardListItem_DungeonKey") as GameObject;
        var display = obj.GetComponent<CombatRewardDisplay>();
        CreateCurrencyDisplay(string.Empty, display, "item_key_dungeon_part", 0);
    }

    /// <summary>
    /// Moves rendered objects by offset in world space. For each object it climbs to the nearest
    /// ancestor whose name contains RewardRenderer and moves that ancestor, or the object itself
    /// when there is none. The handled list makes sure several objects under one renderer shift it
    /// only once. Null or empty input does nothing; every caller passes 1000 units down.
    /// </summary>
    private void AddRenderedContentOffset(List<GameObject> renderedContent, Vector3 offset)
    {
        if (renderedContent == null || renderedContent.Count <= 0)
            return;

        List<Transform> handled = new List<Transform>();
        foreach (var item in renderedContent)
        {
            Transform parent = item.transform.parent;
            while (parent != null)
            {
                if (parent.name.Contains("RewardRenderer"))
                    break;
                parent = parent.parent;
            }

            if (parent == null)
            {
                if (handled.Contains(item.transform))
                    continue;

                item.transform.position += offset;
                handled.Add(item.transform);
            }
            else
            {
                if (handled.Contains(parent))
                    continue;

                parent.position += offset;
                handled.Add(parent);
            }
        }
    }

    /// <summary>
    /// Builds one tile under m_rewardRoot as its last child and sets its amount. It renders
    /// contentToRender into image 0 with duplicate index 0 and shifts the rendered objects 1000
    /// units down. It hands the first rendered object to the tile, mirrors image 0's texture into
    /// image 1, and records type as ContentType for the reveal's currency switch.
    /// </summary>
    private void CreateCurrencyDisplay(string type, CombatRewardDisplay prefab, string contentToRender, int amount)
    {
        var newRewardDisplayObj = GameObject.Instantiate(prefab);
        if (newRewardDisplayObj != null)
        {
            // With false, the instance keeps its local position, rotation and scale rather than
            // its world placement.
            newRewardDisplayObj.transform.SetParent(m_rewardRoot, false);
            newRewardDisplayObj.transform.SetAsLastSibling();
            newRewardDisplayObj.transform.localScale = Vector3.one;

            newRewardDisplayObj.SetAmount(amount);

            m_uiChild.m_RenderTextureManager.RenderContent(contentToRender, 0, new List<ContentNameAndModelPair>(), newRewardDisplayObj.GetImage(0));

            var content = m_uiChild.m_RenderTextureManager.GetRenderedContent(contentToRender, 0);
            AddRenderedContentOffset(content, Vector3.up * -1000f);

            if (content.Count > 0)
            {
                GameObject prefab2 = content[0];

                newRewardDisplayObj.SetRenderedGameObject(0, prefab2, null);
                newRewardDisplayObj.GetImage(1).texture = newRewardDisplayObj.GetImage(0).texture;
            }

            newRewardDisplayObj.GetImage(1).texture = newRewardDisplayObj.GetImage(0).texture;
            newRewardDisplayObj.ContentType = type;
        }
    }

    /// <summary>
    /// Adds the video-ad tile only when every gate passes. An ad state for RewardVideo.Win must
    /// exist with status Ready. The mission must not be a tutorial, checked only when a
    /// CoreGamePlayBase and its hotspot balancing are found. The player must hold
    /// item_unlock_video_ads, and the first combat video shop offer needs at least one content,
    /// whose amount the tile shows.
    /// </summary>
    private void CreateFreeVideoAdItem()
    {
        AdEntity adRuntimeState;
        bool hasAdState = DIContainerHatch.HatchAdsManager.TryGetAdState("RewardVideo.Win", out adRuntimeState);
        if (!hasAdState)
        {
            return;
        }

        if(adRuntimeState.status != "Ready")
        {
            return;
        }
        CoreGamePlayBase old = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        if (old != null)
        {
            //check if it's the training ground
            var terrainBalancing = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(old.m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId);
            if (terrainBalancing != null)
            {
                //no video ad reward in training arena
                if (terrainBalancing.MissionType == PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType.Tutorial)
                {
                    return;
                }
            }
        }

        List<PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData> offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_combat_videoreward_win");

        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_video_ads") > 0 &&
            offers != null && offers.Count > 0 &&
            offers[0] != null && offers[0].OfferContents != null && offers[0].OfferContents.Count > 0)
        {
            GameObject prefab = Instantiate(DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("RewardListItem_Ad")) as GameObject;
            if (prefab != null)
            {
                prefab.transform.SetParent(m_rewardRoot, false);
                prefab.transform.SetAsLastSibling();
                prefab.transform.localScale = Vector3.one;
            }

            // Stored so ClaimBonusReward and DoBuyVideoOfferFromShop can reach the tile.
            m_freeVideoAdReward = prefab.GetComponent<RewardItemVideoAd>();
            if (m_freeVideoAdReward != null)
            {
                m_freeVideoAdReward.SetRenderedContent(m_uiChild.m_RenderTextureManager);
                m_freeVideoAdReward.Offer = offers[0];
                m_freeVideoAdReward.SetCoinAmount(m_freeVideoAdReward.Offer.OfferContents[0].Amount);
            }
        }
    }

    /// <summary>
    /// Adds soft, social and hard currency found inside a container to the battle totals;
    /// non-containers and other contents are ignored. Contents are first summed per id, so soft 50
    /// and soft 30 add 80 at once.
    /// </summary>
    private void HandleCurrencyContainer(PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData itemData)
    {
        PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.ContainerItemSharedGameData con = itemData as PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.ContainerItemSharedGameData;

        if (con == null)
        {
            return;
        }

        Dictionary<string, int> uniqueItems = new Dictionary<string, int>();

        foreach (var item in con.Content)
        {
            if (uniqueItems.ContainsKey(item.ItemBalancing.NameId))
            {
                uniqueItems[item.ItemBalancing.NameId] += item.ItemValue;
            }
            else
            {
                uniqueItems.Add(item.ItemBalancing.NameId, item.ItemValue);
            }
        }

        foreach (var item in uniqueItems)
        {
            if (item.Key.Equals("item_currency_soft"))
            {
                m_rewardedGold += item.Value;
                continue;
            }
            if (item.Key.Equals("item_currency_social"))
            {
                m_rewardedSocialCurrency += item.Value;
                continue;
            }
            if (item.Key.Equals("item_currency_hard"))
            {
                m_rewardedHardCurrency += item.Value;
                continue;
            }
        }
    }

    /// <summary>
    /// Builds an egg tile for an egg container and returns eggAmount plus one; any other item
    /// returns eggAmount unchanged with eggReward null. The egg's contents are scanned in order for
    /// the first id that matches a gained flocker. That flocker is removed from gainedFlockers, so
    /// a second egg of the same kind claims a different instance.
    /// </summary>
    private int HandleEggLoot(PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData itemData, int eggAmount, int chestAmount, List<PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData> gainedFlockers, out CombatRewardDisplay eggReward, string renderId = "")
    {
        eggReward = null;
        if (IsOfContainerType(PELVAVIO.Shared.vLatest.Generic.ContainerType.Egg, itemData))
        {
            eggReward = UnityEngine.Object.Instantiate(m_eggRewardDisplayPrefab) as CombatRewardDisplay;
            var content = itemData as PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.ContainerItemSharedGameData;
            PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData bird = null;

            foreach (var item in content.Content)
            {
                bird = gainedFlockers.FirstOrDefault((f) => f.BalancingData.NameId == item.ItemBalancing.NameId);
                gainedFlockers.Remove(bird);

                if (bird != null)
                {
                    break;
                }
            }

            if (eggReward != null)
            {
                eggReward.SetItem(itemData);
                eggReward.transform.SetParent(m_rewardRoot, false);
                eggReward.transform.SetAsLastSibling();
                eggReward.transform.localScale = Vector3.one;

                // Only eggs with a matched flocker get a 3D render; the tile itself is created
                // either way.
                if (bird != null)
                {
                    // renderId defaults to the egg's asset base id; HandleClanEggLoot passes a
                    // fixed id instead.
                    if (string.IsNullOrEmpty(renderId))
                        renderId = content.BalancingData.AssetBaseId;

                    // The first use of a render id gets slot 0 and each repeat the next slot.
                    // Three eggs with the same asset base id render into slots 0, 1 and 2.
                    if (!m_renderingDuplicates.ContainsKey(renderId))
                        m_renderingDuplicates.Add(renderId, 0);
                    else
                        m_renderingDuplicates[renderId]++;

                    eggReward.SetContainedFlocker(bird);
                    // The flocker's model is requested under its asset base id with the _UI
                    // suffix.
                    m_uiChild.m_RenderTextureManager.RenderContent(renderId, m_renderingDuplicates[renderId], new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(bird.BalancingData.AssetBaseId + "_UI", bird) }, eggReward.GetImage(0));
                    var content2 = m_uiChild.m_RenderTextureManager.GetRenderedContent(renderId, m_renderingDuplicates[renderId]);
                    AddRenderedContentOffset(content2, Vector3.up * -1000f);

                    // Index 0 of the rendered content is used as the egg object and index 1 as the
                    // flocker model. With fewer than two objects the tile gets no rendered
                    // objects, but the textures are still mirrored below.
                    if (content2.Count > 1)
                    {
                        GameObject prefab = content2[0];

                        GameObject model = content2[1];
                        AssetController assetController = model.GetComponent<AssetController>();
                        if (assetController != null)
                        {
                            assetController.SetModel(bird);
                        }

                        // eggAmount is passed as this egg's index to the tile.
                        eggReward.SetRenderedGameObject(eggAmount, prefab, model);
                    }

                    eggReward.GetImage(1).texture = eggReward.GetImage(0).texture;
                }
            }

            eggAmount++;
        }
        return eggAmount;
    }

    /// <summary>
    /// Builds a clan egg tile through HandleEggLoot under the shared render id Egg_Clan, then skins
    /// its rendered object with the current clan's banner. Children whose name contains pattern or
    /// border, in any letter case, get those sprites; every other TextureFromSprite child gets the
    /// icon. Each banner id is passed plus one, so pattern id 0 becomes sprite 1.
    /// </summary>
    private int HandleClanEggLoot(PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData itemData, int eggAmount, List<PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData> gainedFlockers, int chestAmount)
    {
        CombatRewardDisplay eggReward = null;

        int nextEggAmount = HandleEggLoot(itemData, eggAmount, chestAmount, gainedFlockers, out eggReward, "Egg_Clan");

        if (eggReward != null)
        {
            var rend = eggReward.GetRenderedGameObject();
            TextureFromSprite[] sprites = rend.GetComponentsInChildren<TextureFromSprite>();
            foreach (var s in sprites)
            {
                if (s.name.ToLower().Contains("pattern"))
                {
                    s.SetSprite("pattern", DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner.PatternID + 1);
                }
                else if (s.name.ToLower().Contains("border"))
                {
                    s.SetSprite("border", DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner.BorderID + 1);
                }
                else
                {
                    s.SetSprite("icon", DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner.IconID + 1);
                }
            }
        }

        return nextEggAmount;
    }

    /// <summary>
    /// Builds a chest tile for a chest container and returns chestAmount plus one; other items
    /// return it unchanged. All contents are handed to the tile, and the chest is rendered without
    /// models under its asset base id, with the same slot counting as eggs. When the render yields
    /// at least one object, the tile gets the first one.
    /// </summary>
    private int HandleChestLoot(PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData itemData, int chestAmount, out CombatRewardDisplay chestReward, string renderId = "")
    {
        chestReward = null;
        if (IsOfContainerType(PELVAVIO.Shared.vLatest.Generic.ContainerType.Chest, itemData))
        {
            chestReward = UnityEngine.Object.Instantiate(m_chestRewardDisplayPrefab) as CombatRewardDisplay;
            var content = itemData as PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.ContainerItemSharedGameData;

            List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData> flockers = new List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData>();

            foreach (var item in content.Content)
            {
                flockers.Add(item);
            }


            if (chestReward != null)
            {
                chestReward.SetItem(itemData);
                chestReward.transform.SetParent(m_rewardRoot, false);
                chestReward.transform.SetAsLastSibling();
                chestReward.transform.localScale = Vector3.one;

                if (flockers != null)
                {
                    chestReward.SetContainedItems(flockers);

                    //check if multiple battle rewards of the same category are used
                    if (string.IsNullOrEmpty(renderId))
                        renderId = content.BalancingData.AssetBaseId;

                    if (!m_renderingDuplicates.ContainsKey(renderId))
                        m_renderingDuplicates.Add(renderId, 0);
                    else
                        m_renderingDuplicates[renderId]++;

                    m_uiChild.m_RenderTextureManager.RenderContent(renderId, m_renderingDuplicates[renderId], new List<ContentNameAndModelPair>(), chestReward.GetImage(0));
                    var renderedContent = m_uiChild.m_RenderTextureManager.GetRenderedContent(renderId, m_renderingDuplicates[renderId]);
                    AddRenderedContentOffset(renderedContent, Vector3.up * -1000f);

                    if (renderedContent.Count >= 1)
                    {
                        GameObject prefab = renderedContent[0];

                        chestReward.SetRenderedGameObject(chestAmount, prefab, null);
                    }

                    chestReward.GetImage(1).texture = chestReward.GetImage(0).texture;
                }

                chestAmount++;
            }
        }

        return chestAmount;
    }

    /// <summary>
    /// Undoes Awake: unregisters from the registry while it still exists and detaches the three UI
    /// child listeners.
    /// </summary>
    private void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CombatRewardsUI>();
        }

        m_uiChild.AddStarted.RemoveListener(OnAddStarted);
        m_uiChild.AddFinished.RemoveListener(OnAddFinished);
        m_uiChild.RemoveFinished.RemoveListener(OnRemoveFinished);
    }

    /// <summary>
    /// Removes the current UI state and reloads the map through ContentLoader.
    /// </summary>
    public void Restart()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RemoveUiState(true);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().LoadMap();
    }

    /// <summary>
    /// The first call flips to the loot: it hides every tile, starts the reveal and returns. Later
    /// calls leave the screen. With a co-op partner who is a friend, a borrowed-flocker message is
    /// sent and the map reloads. With a partner who is not a friend, the invite screen opens unless
    /// an invitation is still pending, in which case the map reloads. Without a CoreGamePlayBase
    /// the UI state is simply removed.
    /// </summary>
    public void OnConfirmClicked()
    {
        if (m_onFrontSide)
        {
            anim.SetTrigger("Flip");
            foreach (Transform child in m_rewardRoot)
            {
                child.gameObject.SetActive(false);
            }

            StartCoroutine(ExecuteLootPresentation());
            m_onFrontSide = false;
            return;
        }

        // send flocker back
        CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        if (coreGame != null)
        {
            PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData coopPartner = coreGame.CoopPartner;
            if (coopPartner == null || DIContainer.Player.SocialEnvironment.IsFriend(coopPartner))
            {
                if (coopPartner != null)
                {
                    List<FlockerCharacterController> flockerList =
                        coreGame.m_PlayerFlockerTeam.GetFlockerList();
                    // The last entry of the player's flocker team is named in the borrowed-flocker
                    // message.
                    FlockerCharacterController lastAddedFlocker = flockerList[flockerList.Count - 1];

                    DIContainerWeb.LogicLayer.SendMessages("message_general_friend_borrowed", lastAddedFlocker.BalancingData.NameId, lastAddedFlocker.FlockerCombatant.Level, new List<string>() { coopPartner.Data.SocialId}, OnBorrowFlockerMessageSent);
                }
                Restart();
            }
            else
            {
                PELVAVIO.Shared.vLatest.SharedGameData.TimerSharedGameData invitationTimer;
                // Inviting is blocked only while a pending-invitation timer for this partner
                // exists and is unfinished; no timer, or a finished one, allows the invite.
                bool friendCanBeInvited = !(DIContainerLogic.InventoryService.TryGetTimerGameData(
                            DIContainer.Player.Inventory,
                            "timer_pending_friend_invitation",
                            coopPartner.Data.SocialId, out invitationTimer) &&
                        !invitationTimer.IsFinished(DIContainer.Player.Inventory));

                if (friendCanBeInvited)
                {
                    var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
                    uiRoot.SwitchUiState("InvitePlayer");
                    var invUi = uiRoot.GetUiChildForState("InvitePlayer").GetComponent<InviteFriendUI>();
                    invUi.SetData(coopPartner);
                }
                else
                {
                    Restart();
                }
            }
        }
        else
        {
            var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
            uiRoot.RemoveUiState(false);
        }

        // Reached on every leaving path, so the currency counters end in line with the inventory.
        m_UiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        m_UiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_social");
        m_UiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_hard");
    }

    /// <summary>
    /// Applies the message request's changes only when the shared error handler reports no server
    /// error; otherwise it logs and returns.
    /// </summary>
    void OnBorrowFlockerMessageSent(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while sending \"message_general_friend_borrowed\" message: " + genericSharedDataObject.ServerError);
            return;
        }

        genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }

    /// <summary>
    /// Must be called before the screen is added, because EvaluateServerBattleEnd and
    /// SetFrontSideData read the stored result.
    /// </summary>
    public void SetCombatEndData(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject endData, bool alreadyAppliedChanges)
    {
        m_endDataObject = endData;
        m_alreadyAppliedChanges = alreadyAppliedChanges;
    }

    /// <summary>
    /// Prepares the XP side and starts AnimateXPBar. The XP reward is read from the basic item
    /// changes only to log when it is missing. The level-up count comes from m_levelUpInfo, so this
    /// must follow the GetLevelUps call in EvaluateServerBattleEnd.
    /// </summary>
    public void SetFrontSideData()
    {
        int xpReward = 0;

        foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject basicItem in m_endDataObject.InventoryChanges.BasicItems)
        {
            if (basicItem.NameId == "item_levelable_player_rank")
            {
                xpReward = basicItem.Value;
            }
        }

        m_barRemainingLevels = m_levelUpInfo.m_LevelUpAmount;

        if (xpReward == 0)
        {
            DebugLog.Error(GetType(), "XP reward is empty!");
        }

        // Both bars start from the fraction recorded when the opening began.
        m_barCurrentPosition = m_barInitialPosition;
        SetBarAmount(m_xpBarNew, m_barInitialPosition);
        SetBarAmount(m_xpBarOriginal, m_barInitialPosition);

        StartCoroutine(AnimateXPBar());
    }

    /// <summary>
    /// Fills the new XP bar once the window is in place and the Experience layer has reached
    /// XP_Consume. Each frame adds speed times frame time to the fraction. At 1 the bar wraps to 0,
    /// a level is counted, and the loop waits for the LevelUp layer to return to Idle. It stops at
    /// endPos once no levels remain.
    /// </summary>
    public System.Collections.IEnumerator AnimateXPBar()
    {
        while (!m_windowInPlace)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.25f);
        anim.SetTrigger("ConsumeXp");
        m_consumingXP = true;

        float endPos = 0f;
        // Without level-ups the end is the post-battle XP fraction. With level-ups endPos stays 0
        // until the first wrap and is recalculated at each wrap.
        if (m_levelUpInfo.m_LevelUpAmount == 0)
        {
            endPos = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_levelable_player_rank") / (float)DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_player_rank", DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));
        }
        m_xpForLevel = DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_player_rank", m_barCurrentLevel);
        // Fill fraction per second, scaled by the canvas scale factor; at factor 1 a full bar
        // takes about 1.5 seconds.
        float speed = 0.665f * GetComponent<Canvas>().scaleFactor;

        bool done = false;

        bool levelUp = false;
        while (!done)
        {
            while (levelUp)
            {
                var stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("LevelUp"));
                if (stateInfo.IsName("Idle"))
                {
                    levelUp = false;
                }

                yield return null;
            }

            while (m_consumingXP)
            {
                if (m_consumingXP)
                {
                    var stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Experience"));

                    if (stateInfo.IsName("XP_Consume"))
                    {
                        m_consumingXP = false;
                    }
                }

                yield return null;
            }

            // The end check below applies only once no level-ups remain. Example with one level-up
            // from 0.8: the bar reaches 1 and wraps to 0, leaving 0 levels and a new endPos such
            // as 0.3 for 36 of 120 XP, and it then stops at 0.3.
            m_barCurrentPosition += speed * Time.deltaTime;

            // limit value at end, not together with level up though.
            if ((m_barCurrentPosition > endPos) && m_barRemainingLevels == 0)
            {
                m_barCurrentPosition = endPos;
                done = true;
            }

            if (m_barCurrentPosition >= 1)
            {
                m_barCurrentPosition = 0;
                SetBarAmount(m_xpBarOriginal, 0); // instantly set the original bar to 0 to prevent flicker
                m_barRemainingLevels--;

                levelUp = true;
                anim.SetTrigger("LevelUp");

                // update bar for each level
                m_barCurrentLevel++;
                // The label's maximum follows each new level's requirement.
                m_xpForLevel = DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_player_rank", m_barCurrentLevel);
                m_avatar.SetLevelLabel(m_barCurrentLevel);

                if (m_levelUpInfo.m_LevelUpAmount > 0)
                {
                    endPos = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_levelable_player_rank") / (float)DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_player_rank", DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));
                }
            }

            // update XP bar and num
            SetBarAmount(m_xpBarNew, m_barCurrentPosition);
            UpdateXPLabel(m_barCurrentPosition);

            yield return null;
        }
    }

    /**
     * Handle the filling of the XP bar and switching from empty to full, in order to let
     * the program know which number is required to render the right portion of the bar.
     */
    public void SetBarAmount(UnityEngine.UI.Image image, float percentage)
    {
        // m_barEmptyPositionX is the bar width minus one, set in Awake. With width 401, a fraction
        // of 0.25 gives value 300, pulling the right edge in by 300; 1 leaves it at 0, and 0 pulls
        // it in by 400.
        float value = (1 - percentage) * m_barEmptyPositionX;

        image.rectTransform.offsetMax = new Vector2(-value, image.rectTransform.offsetMax.y);
    }

    public void UpdateXPLabel(float percentage)
    {
        // A fraction of 0.5 with 120 XP for the level shows 60/120; both parts are truncated to
        // int.
        m_levelUpBarValue.text = (int)(percentage * m_xpForLevel) + "/" + (int)m_xpForLevel;
    }

    #region Exclusive to AvatarDisplay
    /// <summary>
    /// Avatar and XP bar references assigned in the inspector.
    /// </summary>
    [Header("New Additions")]

    [SerializeField]
    private AvatarDisplay m_avatar;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_xpEarned;
    [SerializeField]
    private Image m_xpBarOriginal;
    [SerializeField]
    private Image m_xpBarNew;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_levelUpBarValue;

    /// <summary>
    /// Result of GetLevelUps in EvaluateServerBattleEnd. Its level-up count seeds
    /// m_barRemainingLevels and decides how AnimateXPBar finds its end.
    /// </summary>
    private PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.LevelUpInformation m_levelUpInfo;

    private float m_barFilledPositionX;
    private float m_barEmptyPositionX;
    /// <summary>
    /// Current fill fraction of the new bar, from 0 to 1.
    /// </summary>
    private float m_barCurrentPosition;
    /// <summary>
    /// Wraps still to animate, decremented on each wrap.
    /// </summary>
    private int m_barRemainingLevels;
    /// <summary>
    /// Fill recorded when the opening began.
    /// </summary>
    private float m_barInitialPosition;
    private float m_xpForLevel;
    private int m_barCurrentLevel;
    /// <summary>
    /// Set when ConsumeXp fires and cleared once the Experience layer is in XP_Consume; the bar
    /// does not advance while it is set.
    /// </summary>
    private bool m_consumingXP = false;
    /// <summary>
    /// Cleared in OnAddStarted and set in OnAddFinished.
    /// </summary>
    private bool m_windowInPlace = false;

    /// <summary>
    /// Assigned only when CreateFreeVideoAdItem builds the ad tile.
    /// </summary>
    private RewardItemVideoAd m_freeVideoAdReward;
    /// <summary>
    /// Set by SetCombatEndData and read throughout the evaluation and the XP side.
    /// </summary>
    private PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject m_endDataObject;
    #endregion
}
