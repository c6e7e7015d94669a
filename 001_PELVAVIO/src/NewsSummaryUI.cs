/*
 * Builds a swipeable set of news cards from current shop offers and from the running or teased
 * event, and skips any news the player has already seen according to a semicolon-separated list
 * kept in persistent storage under "ViewedNews". Init resets the element list, loads that list,
 * and runs the gatherers; each gatherer records every current identifier but adds elements only
 * for unseen ones. Init then prunes and saves the list and instantiates one card for each element
 * that has a prefab. The scroll snap's active-element event moves the active card, which drives
 * the "n/total" counter, the speech bubble and the checkout button. Cards can be deleted while at
 * least two remain, and AnimateEntry slides the card root into place and restores input near the
 * end.
 */
using Chimera.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class NewsSummaryUI : BaseUIScene
{
    [SerializeField]
    [Header("UI References")]
    private Transform m_newsCardRoot = null;
    [SerializeField]
    private HorizontalScrollSnap m_scrollSnap = null;
    [SerializeField]
    private TextMeshProUGUI m_commentLabel = null;
    [SerializeField]
    private AnimatedButton m_checkOutButton = null;
    [SerializeField]
    private TextMeshProUGUI m_newsCountLabel = null;
    [SerializeField]
    private Animator m_speechBubbleAnimator = null;

    /// <summary>
    /// Card whose comment and checkout button are shown. CreateNewsCards sets it to the first
    /// created card, and scroll-snap changes or DeleteCard replace it afterwards.
    /// </summary>
    private NewsSummaryCard m_activeNewsCard = null;

    [SerializeField]
    [Header("News Gathering")]
    private List<string> m_shopsToCheck = new List<string>() { "shop_news" };
    [SerializeField]
    private List<NewsSummaryElementMapping> m_elementMappings = new List<NewsSummaryElementMapping>();

    [SerializeField]
    [Header("Entry Animation")]
    private float m_entryThreshold = 0.01f;
    [SerializeField]
    private float m_entryInputThreshold = 0.5f;
    [SerializeField]
    private float m_entrySpeed = 5.0f;

    /// <summary>
    /// Loaded from storage in Init, then cut down to the identifiers that are still current news.
    /// </summary>
    private List<string> m_viewedNewsIdentifiers = new List<string>();
    /// <summary>
    /// All identifiers found in this run. After UpdateViewedNewsIdentifiers it holds only the ones
    /// that were not seen before.
    /// </summary>
    private List<string> m_newNewsIdentifiers = new List<string>();

    private List<NewsSummaryElement> m_newsElements = new List<NewsSummaryElement>();
    private List<NewsSummaryCard> m_newsCardInstances = new List<NewsSummaryCard>();

    /// <summary>
    /// Counts elements, not cards, so it can be true even when no element had a prefab and no card
    /// exists.
    /// </summary>
    public bool HasNews { get { return m_newsElements != null && m_newsElements.Count > 0; } }

    /// <summary>
    /// The registry lets other code fetch this instance. Unsubscribing before subscribing keeps
    /// SetActiveCard from being attached twice if Awake runs again.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<NewsSummaryUI>(this);
        }
        if (m_scrollSnap != null)
        {
            m_scrollSnap.OnActiveElementChanged -= SetActiveCard;
            m_scrollSnap.OnActiveElementChanged += SetActiveCard;
        }
    }

    /// <summary>
    /// Unregisters the instance and detaches the handler, so the scroll snap keeps no reference to
    /// this destroyed scene.
    /// </summary>
    private void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<NewsSummaryUI>();
        }
        if (m_scrollSnap != null)
        {
            m_scrollSnap.OnActiveElementChanged -= SetActiveCard;
        }
    }

    /// <summary>
    /// Returns false when no card was created, which happens with no unseen news or no prefabs; the
    /// scroll snap and labels are then left as they were. The viewed list is saved before any card
    /// exists, so everything gathered now counts as viewed next time.
    /// </summary>
    public bool Init()
    {
        m_newsElements.Clear();
        m_activeNewsCard = null;

        // The order matters. Loading clears m_newNewsIdentifiers, the gatherers fill it while
        // checking the loaded list, and only then can the list be pruned and saved.
        LoadViewedNewsIdentifiers();
        GatherNews();
        UpdateViewedNewsIdentifiers();
        SaveViewedNewsIdentifiers();

        CreateNewsCards();

        if (m_activeNewsCard == null)
        {         
            return false;
        }

        if (m_scrollSnap != null)
        {
            // On the first call the scroll snap builds itself. On later calls it must be given the
            // new card list, because CreateNewsCards destroyed the previous instances.
            if (!m_scrollSnap.IsInitialized)
            {
                m_scrollSnap.Init();
            }
            else
            {
                List<RectTransform> activeCards = new List<RectTransform>();
                foreach (NewsSummaryCard card in m_newsCardInstances)
                {
                    activeCards.Add(card.transform as RectTransform);
                }
                m_scrollSnap.UpdateElementCount(m_activeNewsCard.transform as RectTransform, activeCards, false);
            }
        }

        RectTransform trafo = m_newsCardRoot as RectTransform;
        // With a scroll snap, the root's x is set to its own width; AnimateEntry later eases it to
        // the first card's position. Without a scroll snap, x is left unchanged.
        trafo.anchoredPosition = new Vector2(m_scrollSnap != null ? trafo.sizeDelta.x : trafo.anchoredPosition.x, trafo.anchoredPosition.y);

        SetComment(m_activeNewsCard.GetComment(), m_activeNewsCard.HasCheckOutAction);

        SetNewsAmountLabel();

        return true;
    }

    /// <summary>
    /// Shows the active card's 1-based position, e.g. index 2 of 5 cards gives "3/5". If the active
    /// card is not found, the index stays 0 and the label reads "1/5".
    /// </summary>
    public void SetNewsAmountLabel()
    {
        int activeCardIndex = 0;
        for (int i = 0; i < m_newsCardInstances.Count; ++i)
        {
            if (m_newsCardInstances[i].Equals(m_activeNewsCard))
            {
                activeCardIndex = i;
                break;
            }
        }
        m_newsCountLabel.text = (activeCardIndex + 1) + "/" + m_newsCardInstances.Count;
    }

    private void GatherNews()
    {
        // Elements are appended in gatherer order, and CreateNewsCards follows that order, so
        // sales cards come before event cards.
        GatherSalesNews();
        GatherEventNews();
        GatherFeatureNews();
        GatherCytavikNews();
        GatherStoryReminderNews();
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        // The result of Init is ignored, so the scene opens even when there is no news to show.
        Init();
        base.StartAddUiStateTransition(_eMenuTransition);
        SetSubstate("Default");
    }

    /// <summary>
    /// Split keeps the empty piece after the trailing ';' written by SaveViewedNewsIdentifiers.
    /// That piece never matches a gathered identifier, so the next prune drops it.
    /// </summary>
    private void LoadViewedNewsIdentifiers()
    {
        string data = DIContainer.PersistantKeyValueStorage.GetString("ViewedNews", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            string[] entries = data.Split(';');
            m_viewedNewsIdentifiers = new List<string>(entries);
        }
        else
        {
            m_viewedNewsIdentifiers = new List<string>();
        }
        m_newNewsIdentifiers.Clear();
    }

    /// <summary>
    /// Keeps each viewed identifier that is still current and removes it from the new list.
    /// Example: stored {A,B} and gathered {B,C} give viewed {B} and new {C}. Expired news is
    /// forgotten this way.
    /// </summary>
    private void UpdateViewedNewsIdentifiers()
    {
        List<string> newViewedNews = new List<string>();

        foreach (string viewedNewsIdentifier in m_viewedNewsIdentifiers)
        {
            if (!m_newNewsIdentifiers.Contains(viewedNewsIdentifier))
                continue;

            m_newNewsIdentifiers.Remove(viewedNewsIdentifier);
            newViewedNews.Add(viewedNewsIdentifier);
        }

        m_viewedNewsIdentifiers.Clear();
        m_viewedNewsIdentifiers = newViewedNews;
    }

    /// <summary>
    /// Writes the viewed identifiers, then the new ones, each followed by ';'. Everything gathered
    /// in this run is therefore stored as seen, e.g. "B;C;". The result of the save callback is
    /// ignored.
    /// </summary>
    private void SaveViewedNewsIdentifiers()
    {
        string data = string.Empty;

        foreach (string viewedNewsIdentifier in m_viewedNewsIdentifiers)
        {
            data += viewedNewsIdentifier + ";";
        }

        foreach (string newNewsIdentifier in m_newNewsIdentifiers)
        {
            data += newNewsIdentifier + ";";
        }

        DIContainer.PersistantKeyValueStorage.SetString("ViewedNews", data);
        DIContainer.PersistantKeyValueStorage.Save((success) => { });
    }

    private NewsSummaryElementMapping GetMappingForType(NewsSummaryElementType type)
    {
        foreach (var mapping in m_elementMappings)
        {
            if (mapping.m_Type == type)
                return mapping;
        }
        return null;
    }

    /// <summary>
    /// Each offer's identifier is recorded before the viewed check, so offers already seen stay in
    /// the saved list while they remain on sale. Offers whose category has no shop other than a
    /// "News" one are skipped.
    /// </summary>
    private void GatherSalesNews()
    {
        var sullyMapping = GetMappingForType(NewsSummaryElementType.Offer);
        ShopInvoker invoker = GetComponent<ShopInvoker>();

        foreach (string shopId in m_shopsToCheck)
        {
            var offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, shopId, true);
            foreach (OfferBalancingData offer in offers)
            {
                m_newNewsIdentifiers.Add("News/Offers/" + offer.NameId);
                if (m_viewedNewsIdentifiers.Contains("News/Offers/" + offer.NameId))
                    continue;

                ShopBalancingData shop = GetCorrespondingShop(offer);
                if (shop == null)
                    continue;
                // Shops in the "SpecialOffers" state use the offer's own asset provider and
                // "<AssetId>_Image" with the special-offer opener. Other shops use the shared
                // sprite provider and GetOfferAssetId.
                bool useSpecialUI = shop.ShopStateId.EqualsIgnoreCase("SpecialOffers");

                NewsSummaryElement el = new NewsSummaryElement(sullyMapping);
                el.AssetProviderId = useSpecialUI ? offer.AssetId : "AssetProviderSprites";
                el.AssetId = useSpecialUI ? offer.AssetId + "_Image" : GetOfferAssetId(offer);
                el.Timer = GetOfferTimer(offer);
                el.CommentLocaId = offer.CommentLocaId + "_news";
                if (useSpecialUI)
                {
                    // shop is declared inside the loop, so each closure opens the shop of its own
                    // offer.
                    el.CheckOutAction = new Action(() =>
                    {
                        invoker.OpenSpecialOffer(shop.NameId);
                    });
                }
                else
                {
                    el.CheckOutAction = new Action(() =>
                    {
                        invoker.OpenShop(shop.NameId);
                    });
                }
                m_newsElements.Add(el);
            }
        }
    }

    /// <summary>
    /// Gets every shop in the offer's category and removes those whose state is "News". It walks
    /// backwards so that RemoveAt skips no entry, then returns the first remaining shop, or null.
    /// </summary>
    private ShopBalancingData GetCorrespondingShop(OfferBalancingData offer)
    {
        List<ShopBalancingData> shops = BalancingHelper.GetAllBalancingDatasWithCategory(DIContainerBalancing.ShopBalancingDataProvider, offer.Category, DIContainer.Logger);
        if (shops != null)
        {
            for (int i = shops.Count - 1; i >= 0; i--)
            {
                if (!shops[i].ShopStateId.EqualsIgnoreCase("News"))
                    continue;

                shops.RemoveAt(i);
            }
            return shops.Count > 0 ? shops[0] : null;
        }
        return null;
    }

    /// <summary>
    /// When the offer names no asset, the id is built from its first content item, e.g. item asset
    /// "Coin" gives "Icon_Loot_Coin". The result is empty when the offer has no contents or that
    /// item has no asset name.
    /// </summary>
    private string GetOfferAssetId(OfferBalancingData offer)
    {
        if (offer == null)
            return string.Empty;

        if (!string.IsNullOrEmpty(offer.AssetId))
            return offer.AssetId;

        string assetId = string.Empty;

        if (offer.OfferContents != null && offer.OfferContents.Count > 0)
        {
            List<IInventoryItemSharedGameData> contentGamedatas = DIContainerLogic.ShopService.GetShopOfferContent(DIContainer.Player, offer);
            if (!string.IsNullOrEmpty(contentGamedatas[0].ItemAssetName))
            {
                assetId = "Icon_Loot_" + contentGamedatas[0].ItemAssetName;
            }
        }

        return assetId;
    }

    /// <summary>
    /// Returns the inventory timer of the first OfferVisible show requirement whose NameId resolves
    /// to a timer. Returns null if no such requirement has one.
    /// </summary>
    private TimerSharedGameData GetOfferTimer(OfferBalancingData offer)
    {
        if (offer.ShowRequirements == null || offer.ShowRequirements.Count <= 0)
            return null;

        foreach (Requirement requirement in offer.ShowRequirements)
        {
            if (requirement.RequirementType != RequirementType.OfferVisible)
                continue;

            TimerSharedGameData timer;
            if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, requirement.NameId, string.Empty, out timer))
                continue;

            return timer;
        }

        return null;
    }

    private void GatherEventNews()
    {
        if (DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup == null)
            return;

        NewsSummaryElementType type = NewsSummaryElementType.None;
        // A running event takes precedence over a teased one. If neither applies, no event news is
        // produced.
        if (DIContainer.Player.SocialEnvironment.EventEnvironment.IsEventRunning(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainer.TimingService, DIContainerLogic.InventoryService, DIContainer.Player.Inventory))
        {
            type = NewsSummaryElementType.EventOngoing;
        }
        else if (DIContainer.Player.SocialEnvironment.EventEnvironment.IsEventTeasing(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainer.TimingService, DIContainerLogic.InventoryService, DIContainer.Player.Inventory))
        {
            type = NewsSummaryElementType.EventUpcoming;
        }

        if (type != NewsSummaryElementType.None)
        {
            EventSetupBalancingData currentSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.GetCurrentOrNextEvent(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainer.TimingService);
            if (currentSetup == null)
                return;

            EventBalancingData eventData = DIContainerBalancing.EventBalancingDataProvider.GetBalancingData(currentSetup.EventBalancingNameId);
            if (eventData == null)
                return;

            // The type is part of the identifier, so "News/EventUpcoming/<id>" and
            // "News/EventOngoing/<id>" are tracked apart, and a teased event shows again once it
            // starts.
            m_newNewsIdentifiers.Add("News/" + type.ToString() + "/" + eventData.NameId);
            if (!m_viewedNewsIdentifiers.Contains("News/" + type.ToString() + "/" + eventData.NameId))
            {
                NewsSummaryElement el = new NewsSummaryElement(GetMappingForType(type));
                el.AssetProviderId = "AssetProvider" + eventData.AssetBaseId;
                el.AssetId = "Event_" + eventData.AssetBaseId + "_Image";
                el.Timer = DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventTimer;
                // "EventOngoing" becomes "ongoing" and "EventUpcoming" becomes "upcoming", which
                // gives suffixes such as "_news_ongoing".
                el.CommentLocaId = eventData.LocaBaseId + "_news_" + type.ToString().Replace("Event", string.Empty).ToLower();
                // With no action, SetComment hides the checkout button for event cards.
                el.CheckOutAction = null;
                m_newsElements.Add(el);
            }
        }
    }

    private void GatherFeatureNews()
    {

    }

    private void GatherCytavikNews()
    {

    }

    private void GatherStoryReminderNews()
    {

    }

    /// <summary>
    /// Destroys the previous cards, then instantiates one card per element that has a prefab and
    /// resets its local transform under the root. Elements without a prefab stay in m_newsElements
    /// but get no card.
    /// </summary>
    private void CreateNewsCards()
    {
        foreach (NewsSummaryCard card in m_newsCardInstances)
        {
            Destroy(card.gameObject);
        }
        m_newsCardInstances.Clear();

        int index = 0;
        for (index = 0; index < m_newsElements.Count; ++index)
        {
            if (m_newsElements[index].Prefab == null)
                continue;

            NewsSummaryCard el = Instantiate(m_newsElements[index].Prefab);
            el.transform.SetParent(m_newsCardRoot, false);
            el.transform.localScale = Vector3.one;
            el.transform.localPosition = Vector3.zero;
            el.transform.localRotation = Quaternion.identity;
            m_newsCardInstances.Add(el);
            el.SetData(m_newsElements[index]);
            // The timer coroutine runs on m_UiRoot, not on this component.
            m_UiRoot.StartCoroutine(StartTimerUpdates(el));

            if (m_activeNewsCard == null)
            {
                m_activeNewsCard = el;
            }
        }
    }

    /// <summary>
    /// The timer is initialised only once the card is active in the hierarchy. The check runs every
    /// frame until then.
    /// </summary>
    private IEnumerator StartTimerUpdates(NewsSummaryCard card)
    {
        yield return new WaitWhile(() => { return !card.gameObject.activeInHierarchy; });
        card.InitializeTimer();
    }

    /// <summary>
    /// Handler for the scroll snap's active-element event. It ignores elements without a card and
    /// repeated reports of the current card. It triggers the bubble animation but does not set the
    /// comment text itself.
    /// </summary>
    private void SetActiveCard(RectTransform element)
    {
        if(element == null)
        {
            Debug.LogError("RectTransform element is null");
            return;
        }

        NewsSummaryCard card = element.GetComponent<NewsSummaryCard>();
        if (card == null || m_activeNewsCard == card)
            return;

        m_activeNewsCard = card;
        m_speechBubbleAnimator.SetTrigger("UpdateBubble");

        SetNewsAmountLabel();
    }

    /// <summary>
    /// Waits until the "Visibility" layer reaches the "Hidden_Switch" state, so the text changes
    /// while the bubble is hidden, then triggers "Show".
    /// </summary>
    private IEnumerator SwitchComment(string comment, bool hasAction)
    {
        m_speechBubbleAnimator.SetTrigger("UpdateBubble");

        int layer = m_speechBubbleAnimator.GetLayerIndex("Visibility");

        yield return new WaitWhile(() => { return !m_speechBubbleAnimator.GetCurrentAnimatorStateInfo(layer).IsName("Hidden_Switch"); });

        SetComment(comment, hasAction);

        m_speechBubbleAnimator.SetTrigger("Show");
    }

    /// <summary>
    /// Requires m_activeNewsCard to be set, because it reads the comment and action from that card.
    /// </summary>
    public void SetComment()
    {
        SetComment(m_activeNewsCard.GetComment(), m_activeNewsCard.HasCheckOutAction);
    }

    /// <summary>
    /// The checkout button is visible only when the card has an action to run.
    /// </summary>
    private void SetComment(string comment, bool hasAction)
    {
        if(m_commentLabel != null)
        {
            m_commentLabel.text = comment;
        }
        if(m_checkOutButton != null)
        {
            m_checkOutButton.gameObject.SetActive(hasAction);
        }
    }

    /// <summary>
    /// Reacts only for the active card and just triggers the bubble update; the comment and
    /// hasAction arguments are not applied here.
    /// </summary>
    public void UpdateComment(NewsSummaryCard card, string comment, bool hasAction)
    {
        if (m_activeNewsCard != card)
            return;

        m_speechBubbleAnimator.SetTrigger("UpdateBubble");
    }

    public void OnCheckOutClicked()
    {
        if (m_activeNewsCard != null)
        {
            m_activeNewsCard.ExecuteCheckOut();
        }
    }

    /// <summary>
    /// Turns off swiping while the state closes. EntryAnimation is where the scroll snap and scroll
    /// rect are turned back on.
    /// </summary>
    public void OnCloseClicked()
    {
        m_uiChild.RemoveCurrentUiState();
        m_scrollSnap.enabled = false;
        ScrollRect scrollRect = m_scrollSnap.GetScrollRect();
        if (scrollRect != null)
        {
            scrollRect.enabled = false;
        }
    }

    public void AnimateEntry()
    {
        m_UiRoot.StartCoroutine(EntryAnimation());
    }

    /// <summary>
    /// Places the root at half its width from the first card's x, waits 0.25 s with input off, then
    /// eases toward the first card's position. With the defaults, input returns at 0.5 units of
    /// distance and the loop ends and snaps at 0.01.
    /// </summary>
    private IEnumerator EntryAnimation()
    {
        RectTransform rect = m_newsCardRoot as RectTransform;

        Vector2 endPosition = m_scrollSnap.GetPositionByIndex(0);
        Vector2 startPosition = endPosition;
        startPosition.x = rect.sizeDelta.x / 2.0f;

        m_scrollSnap.enabled = false;
        ScrollRect scroll = m_scrollSnap.GetScrollRect();
        if (scroll != null)
        {
            scroll.enabled = false;
        }
        rect.anchoredPosition = startPosition;

        yield return new WaitForSeconds(0.25f);

        float distance = Mathf.Infinity;
        while(distance > m_entryThreshold)
        {
            rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, endPosition, m_entrySpeed * Time.deltaTime);

            distance = Vector2.Distance(rect.anchoredPosition, endPosition);
            if(!m_scrollSnap.enabled && distance <= m_entryInputThreshold)
            {
                m_scrollSnap.enabled = true;
                if (scroll != null)
                {
                    scroll.enabled = true;
                }
            }

            yield return null;
        }

        rect.anchoredPosition = endPosition;
    }

    /// <summary>
    /// Refuses to delete when one card or fewer remains, so an active card always exists
    /// afterwards.
    /// </summary>
    public void DeleteCard(NewsSummaryCard card)
    {
        if (card == null || m_newsCardInstances == null || m_newsCardInstances.Count <= 1)
            return;

        if (m_newsElements.Contains(card.Data))
        {
            m_newsElements.Remove(card.Data);
        }
        // The index is taken before removal, so the new active card is the one that slid into the
        // gap. Removing the last of 5 (index 4) clamps to index 3.
        int removedIndex = m_newsCardInstances.IndexOf(card);
        if (m_newsCardInstances.Contains(card))
        {
            m_newsCardInstances.Remove(card);
        }
        if (m_activeNewsCard == card)
        {
            m_activeNewsCard = m_newsCardInstances[Mathf.Clamp(removedIndex, 0, m_newsCardInstances.Count - 1)];
            SetComment();
            SetNewsAmountLabel();
        }

        // Swiping is off while the scroll snap is given the shortened list and refocused, then
        // turned back on.
        m_scrollSnap.enabled = false;
        ScrollRect scrollRect = m_scrollSnap.GetScrollRect();
        if (scrollRect != null)
        {
            scrollRect.enabled = false;
        }

        Destroy(card.gameObject);

        List<RectTransform> activeCards = new List<RectTransform>();
        foreach (NewsSummaryCard el in m_newsCardInstances)
        {
            activeCards.Add(el.transform as RectTransform);
        }
        m_scrollSnap.UpdateElementCount(m_activeNewsCard.transform as RectTransform, activeCards, false);
        m_scrollSnap.FocusElement(m_activeNewsCard.transform as RectTransform, false);

        m_scrollSnap.enabled = true;
        if (scrollRect != null)
        {
            scrollRect.enabled = true;
        }
    }
}
