/*
 * Runs the event popup, which shows either a teaser countdown or the result of an ended event.
 * StartAddUiStateTransition picks the view from the event state and its score archetype. A caller
 * first supplies the event through SetEventStateSetup or through SetFinishedResults.
 * SetFinishedResults snapshots the shared event setup, keeps the leaderboard competitors, clears
 * the shared event data and applies the finish results to the player. The result views build
 * reward displays into m_rewardDisplays; OnClaimClicked plays these out and closes the popup, and
 * OnLeaderboardClicked opens the ranking screen from the same cached data. m_claimRunning stops a
 * claim from overlapping another claim or a leaderboard opening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class EventPopupUI : BaseUIScene
{
    [SerializeField, Header("General")] private TextMeshProUGUI m_header;

    [SerializeField] private Image m_eventIcon;
    [SerializeField] private Image m_eventArtwork;
    [SerializeField] private TextMeshProUGUI m_eventName;

    [Header("Finished")] [SerializeField] private TextMeshProUGUI m_rankOwnLabel;
    [SerializeField] private GameObject m_rewardOwnFirstRewardRoot;
    [SerializeField] private GameObject m_rewardOwnSecondRewardRoot;
    [SerializeField] private TextMeshProUGUI m_rewardOwnSecondLabel;
    [SerializeField] private TextMeshProUGUI m_rankOtherLabel;
    [SerializeField] private GameObject m_rewardOtherFirstRewardRoot;
    [SerializeField] private GameObject m_rewardOtherSecondRewardRoot;
    [SerializeField] private TextMeshProUGUI m_rewardOtherSecondLabel;

    [Header("Preview")] [SerializeField] private TimerDisplay m_previewTimer;
    [SerializeField] private TextMeshProUGUI m_previewDescription;

    [Header("Collection")] [SerializeField]
    private Transform m_collectionMarkerRoot;

    [SerializeField] private Image m_collectionBarEmpty;
    [SerializeField] private Image m_collectionBarFilled;
    /// <summary>
    /// Holds the event this popup shows, set by SetEventStateSetup or snapshotted in
    /// SetFinishedResults. StartAddUiStateTransition and SetEventIconAndDescription dereference it
    /// without a null check, so it must be set before the state is added.
    /// </summary>
    private EventStateSetup m_currentEventStateSetup;
    /// <summary>
    /// Full travel of the filled bar's right edge in offset units, measured once in Start; marker
    /// positions and bar fill are both scaled by it.
    /// </summary>
    private float m_collectionBarEmptyX;
    private float m_collectionBarFilledX;
    /// <summary>
    /// Kept after SetFinishedResults clears the shared copy, so the result views and the ranking
    /// screen can still read ranks, drops and group members.
    /// </summary>
    private FinishEventSharedDataObject m_finishEventData;
    /// <summary>
    /// True from a claim click until the reward animation ends; both click handlers return early
    /// while it is set, and every popup opening resets it.
    /// </summary>
    private bool m_claimRunning;

    /// <summary>
    /// Every reward display built by SetFinishedEventData, for both own and other drops;
    /// ResolveEventRewards animates all of them on claim.
    /// </summary>
    private List<BaseItemAsset> m_rewardDisplays = new List<BaseItemAsset>();
    /// <summary>
    /// Copies of the shared competitor dictionaries, taken before SetFinishedResults replaces the
    /// shared ones with empty dictionaries.
    /// </summary>
    private Dictionary<string, FriendSharedGameData> m_ownLeaderboardCompetitors = new Dictionary<string, FriendSharedGameData>();
    private Dictionary<string, PublicClanSharedDataObject> m_clanLeaderboardCompetitors = new Dictionary<string, PublicClanSharedDataObject>();

    protected override void Awake()
    {
        base.Awake();
    }

    public void Start()
    {
        // Registers the popup so other code can find it through MonoBehaviourRegistry; OnDestroy
        // removes it again.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        m_collectionBarFilledX = -1;
        // Reads the bar width from the filled image's design-time right offset before any
        // SetBarAmount call changes that offset. For example, an offsetMax.x of -401 gives a
        // travel of 400.
        m_collectionBarEmptyX = -1 + Math.Abs(m_collectionBarFilled.rectTransform.offsetMax.x);
        // With a travel of 400, 0.8 moves the right edge in by 80 units.
        SetBarAmount(0.8f);
    }

    private void OnDestroy()
    {
        // Skips deregistration when the registry is already gone.
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<EventPopupUI>();
        }
    }

    public void SetFinishedResults(FinishEventSharedDataObject finishEventSharedDataObject)
    {
        m_finishEventData = finishEventSharedDataObject;

        // Copies the shared setup's fields into a new object, because the steps below reset the
        // shared finish state and re-derive the current setup.
        var es = DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup;
        m_currentEventStateSetup = new EventStateSetup()
        {
            m_AssetCompletionState = es.m_AssetCompletionState,
            m_EventBalanicng = es.m_EventBalanicng,
            m_EventFinishState = es.m_EventFinishState,
            m_EventSetup = es.m_EventSetup,
            m_EventState = es.m_EventState,
            m_EventTimer = es.m_EventTimer
        };

        if (m_finishEventData != null)
        {
            // The competitor dictionaries must be captured here, before the reset below swaps them
            // for empty ones; otherwise the leaderboard would have no names.
            if (DIContainer.Player.SocialEnvironment.EventEnvironment.OwnCompetitors != null)
            {
                m_ownLeaderboardCompetitors = DIContainer.Player.SocialEnvironment.EventEnvironment.OwnCompetitors;
            }

            if (DIContainer.Player.SocialEnvironment.EventEnvironment.CompetingClans != null)
            {
                m_clanLeaderboardCompetitors = DIContainer.Player.SocialEnvironment.EventEnvironment.CompetingClans;
            }

            // Clears the shared leaderboard and finish data so the finished event is not presented
            // again, then applies the finish results to the player's state.
            DIContainer.Player.SocialEnvironment.EventEnvironment.OwnLeaderboardScores = null;
            DIContainer.Player.SocialEnvironment.EventEnvironment.OwnCompetitors = new Dictionary<string, FriendSharedGameData>();
            DIContainer.Player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores = null;
            DIContainer.Player.SocialEnvironment.EventEnvironment.OtherCompetitors = new Dictionary<string, FriendSharedGameData>();
            DIContainer.Player.SocialEnvironment.EventEnvironment.CompetingClans = new Dictionary<string, PublicClanSharedDataObject>();
            DIContainer.Player.SocialEnvironment.EventEnvironment.FinishEventSharedData = null;
            DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventFinishState = EventFinishState.NotStarted;

            m_finishEventData.ApplyChangesOnPlayer(
                DIContainer.Player,
                DIContainerLogic.InventoryService,
                DIContainer.TimingService,
                DIContainerBalancing.QuestBalancingDataProvider,
                DIContainerBalancing.TaskBalancingDataProvider,
                DIContainer.Logger);


            DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventFinishState = EventFinishState.NotStarted;
            // Re-derives the shared current event setup from balancing, inventory and time now
            // that the finished event is cleared.
            DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(
                DIContainerBalancing.EventSetupBalancingDataProvider,
                DIContainerBalancing.EventBalancingDataProvider,
                DIContainerLogic.InventoryService,
                DIContainer.Player.Inventory,
                DIContainer.TimingService,
                DIContainer.Logger,
                true);
        }
        DebugLog.Error("Finishing the event");
    }

    private void SetFinishedEventData()
    {
        if (m_finishEventData == null)
        {
            return;
        }

        // A rank of zero or below leaves the label empty instead of showing a number.
        m_rankOwnLabel.text = m_finishEventData.OwnRank > 0 ? "#" + DIContainer.NumberFormatProvider.GetResourceAmountFormat(m_finishEventData.OwnRank) : string.Empty;
        m_rankOtherLabel.text = m_finishEventData.OtherRank > 0 ? "#" + DIContainer.NumberFormatProvider.GetResourceAmountFormat(m_finishEventData.OtherRank) : string.Empty;

        // Destroys the displays from an earlier opening, so reopening the popup does not stack
        // duplicate rewards.
        foreach (BaseItemAsset itemDisplay in m_rewardDisplays)
        {
            if (itemDisplay != null)
            {
                Destroy(itemDisplay.gameObject);
            }
        }

        m_rewardDisplays.Clear();

        int i = 0;
        // Only the first two generated items are parented to the own reward roots. A drop whose
        // item cannot be generated is skipped without advancing i, so the next drop takes its
        // slot. Displays past the second are still tracked and claimed.
        foreach (LootDropResult drop in m_finishEventData.OwnRawDrops)
        {
            IInventoryItemSharedGameData item = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(drop.Level, drop.NameId, drop.Value, EquipmentSource.NoValue);
            if (item == null)
            {
                continue;
            }

            BaseItemAsset itemDisplay = DIContainer.ItemAssetFactory.LoadItemAsset(item, ItemVisualizationType.UI);
            if (i == 0)
            {
                itemDisplay.transform.SetParent(m_rewardOwnFirstRewardRoot.transform, false);
            }
            if (i == 1)
            {
                itemDisplay.transform.SetParent(m_rewardOwnSecondRewardRoot.transform, false);
            }

            m_rewardDisplays.Add(itemDisplay);
            i++;
        }
        // Restarts the slot counter so the other group's drops fill their own first and second
        // roots.
        i = 0;

        foreach (LootDropResult drop in m_finishEventData.OtherRawDrops)
        {
            IInventoryItemSharedGameData item = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(drop.Level, drop.NameId, drop.Value, EquipmentSource.NoValue);
            if (item == null)
            {
                continue;
            }

            BaseItemAsset itemDisplay = DIContainer.ItemAssetFactory.LoadItemAsset(item, ItemVisualizationType.UI);
            if (i == 0)
            {
                itemDisplay.transform.SetParent(m_rewardOtherFirstRewardRoot.transform, false);
            }
            if (i == 1)
            {
                itemDisplay.transform.SetParent(m_rewardOtherSecondRewardRoot.transform, false);
            }

            m_rewardDisplays.Add(itemDisplay);
            i++;
        }
    }

    public void OnLeaderboardClicked()
    {
        if (m_claimRunning)
        {
            return;
        }

        if (m_finishEventData == null)
        {
            DebugLog.Error(GetType(), $"Unable to load the leaderboard. Finish data is null.");
            return;
        }

        StartCoroutine(OpenRankingCoroutine());
    }

    /// <summary>
    /// Loads the Ranking scene on demand and pushes its UI state, then hands the ranking screen the
    /// cached event name, both groups' members and competitors, and the per-rank loot tables.
    /// "EventPopup" is passed as the last argument.
    /// </summary>
    IEnumerator OpenRankingCoroutine()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        if (uiRoot != null)
        {
            yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("Ranking"));
            uiRoot.AddUiState("Ranking", "", MenuAnimationTransition.None);
        }

        MonoBehaviourRegistry.Instance
            .GetMonoBehaviour<RankingResultUI>()
            .SetEventData(m_currentEventStateSetup.m_EventBalanicng.NameId,
                m_finishEventData.OwnGroupMembers,
                m_ownLeaderboardCompetitors, m_currentEventStateSetup.m_EventBalanicng.PrimaryEventLootTablesPerRank,
                m_finishEventData.OtherGroupMembers,
                m_clanLeaderboardCompetitors, m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank,
                "EventPopup");
    }

    public void OnClaimClicked()
    {
        if (m_claimRunning)
        {
            return;
        }

        // Set before the coroutine starts, so a second click in the same frame is already
        // rejected.
        m_claimRunning = true;

        StartCoroutine(ResolveEventRewards());
    }

    /// <summary>
    /// Plays out the claim in two waves. Soft and hard currency displays are flagged as currency
    /// and resolved first, and after 0.75 s the matching "CurrenciesDisplay." elements are
    /// refreshed. Then every other display is resolved, and after another 0.75 s the flag clears
    /// and the popup removes its UI state.
    /// </summary>
    IEnumerator ResolveEventRewards()
    {
        List<BaseItemAsset> currencyAssets = new List<BaseItemAsset>();
        List<BaseItemAsset> otherAssets = new List<BaseItemAsset>();

        foreach (BaseItemAsset itemDisplay in m_rewardDisplays)
        {
            if (itemDisplay.GetItem().ItemBalancing.NameId == "item_currency_soft"
                || itemDisplay.GetItem().ItemBalancing.NameId == "item_currency_hard")
            {
                itemDisplay.GetComponent<Animator>().SetBool("IsCurrency", true);
                currencyAssets.Add(itemDisplay);
            }
            else
            {
                otherAssets.Add(itemDisplay);
            }
        }

        List<string> currenciesToUpdate = new List<string>();
        foreach (BaseItemAsset currencyAsset in currencyAssets)
        {
            StartCoroutine(currencyAsset.ResolveCollection());
            currenciesToUpdate.Add(currencyAsset.GetItem().ItemBalancing.NameId);
        }

        yield return new WaitForSeconds(0.75f);

        foreach (string itemName in currenciesToUpdate)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + itemName);
        }

        foreach (BaseItemAsset baseItemAsset in otherAssets)
        {
            StartCoroutine(baseItemAsset.ResolveCollection());
        }

        yield return new WaitForSeconds(0.75f);

        m_claimRunning = false;

        base.m_UiRoot.RemoveUiState();
    }

    public EventPopupUI SetEventStateSetup(EventStateSetup eventStateSetup)
    {
        m_currentEventStateSetup = eventStateSetup;
        return this;
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        // Resets the claim flag so a popup closed during a claim can be opened and claimed again.
        m_claimRunning = false;
        base.StartAddUiStateTransition(_eMenuTransition);
        SetEventIconAndDescription();

        // Teasing events show the countdown view, whatever the archetype.
        if (m_currentEventStateSetup.m_EventState == EventState.Teasing)
        {
            SetSubstate("State_Preview");
            RefreshStateTeaser();
            return;
        }

        // Any archetype outside these four throws ArgumentOutOfRangeException.
        switch (m_currentEventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.PlayerRankings:
                RefreshStatePlayerRankings();
                break;
            case EventScoreArchetype.ClanRankings:
                RefreshStateClanRankings();
                break;
            case EventScoreArchetype.Collection:
                RefreshStateCollection();
                break;
            case EventScoreArchetype.GroupVsGroup:
                RefreshStateGroupVsGroup();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void RefreshStateGroupVsGroup()
    {
        m_header.text = DIContainer.GetLocaService().Tr("events_popup_completed_label");
        SetSubstate("State_GroupVs");
    }

    private void RefreshStateCollection()
    {
        m_header.text = DIContainer.GetLocaService().Tr("events_popup_completed_label");
        SetCollectionBonuses();
        SetSubstate("State_Collection");
    }

    /// <summary>
    /// Lays out the collection view. It takes the largest threshold among the secondary rank
    /// tables, places one marker per table at its threshold's share of the bar, and fills the bar
    /// with the player's event score over that largest threshold.
    /// </summary>
    public void SetCollectionBonuses()
    {
        GetComponent<Animator>().SetTrigger("EventType_Collection");

        if (m_currentEventStateSetup == null)
        {
            DebugLog.Error("setup is null");
            return;
        }

        if (m_currentEventStateSetup.m_EventBalanicng == null)
        {
            DebugLog.Error("Event balancing null");
            return;
        }

        // Only three to five reward thresholds are accepted; otherwise it logs and returns with
        // the markers untouched.
        if (m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank.Count < 3 ||
            m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank.Count > 5)
        {
            DebugLog.Error(GetType(), "Incorrect event reward count");
            return;
        }

        int maxAmount = 0;
        for (int i = 0; i < m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank.Count; i++)
        {
            if (m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank[i].Amount > maxAmount)
            {
                maxAmount = m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank[i].Amount;
            }
        }

        // Hides every marker first, so slots not used by this event stay hidden.
        foreach (Transform child in m_collectionMarkerRoot)
        {
            child.gameObject.SetActive(false);
        }

        int markerIndex = 0;
        foreach (KeyedLootDropTable rankLoot in m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank)
        {
            // Each secondary table is paired with the primary table that has the same KeyId; a
            // missing pair logs and stops placing further markers.
            KeyedLootDropTable rewardTable = GetPrimaryLootDrop(rankLoot.KeyId);
            if (rewardTable == null)
            {
                DebugLog.Error(GetType(), "No reward found!");
                return;
            }

            Transform markerRoot = null;

            // A "bonus" entry always uses the last child marker and does not advance markerIndex.
            // Other entries take children 0, 1, 2 in list order.
            if (rankLoot.NameId == "bonus")
            {
                markerRoot = m_collectionMarkerRoot.GetChild(m_collectionMarkerRoot.childCount - 1);
            }
            else
            {
                markerRoot = m_collectionMarkerRoot.GetChild(markerIndex);
            }

            markerRoot.gameObject.SetActive(true);
            // The last flag is true only for the non-bonus entry with KeyId 1.
            markerRoot.GetComponent<CollectionRewardMarker>().SetData(rewardTable, rankLoot.Amount, rankLoot.NameId == "bonus", rankLoot.KeyId == 1 && rankLoot.NameId != "bonus");

            // For example, thresholds 100, 250 and 500 give a maxAmount of 500. With a travel of
            // 400, the markers sit at x = 80, 200 and 400.
            float xpos = (rankLoot.Amount / (float)maxAmount) * m_collectionBarEmptyX;
            Vector2 myPosition = markerRoot.GetComponent<RectTransform>().anchoredPosition;
            myPosition.x = xpos;
            markerRoot.GetComponent<RectTransform>().anchoredPosition = myPosition;

            if (rankLoot.NameId != "bonus")
            {
                markerIndex++;
            }
        }

        int score = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", m_currentEventStateSetup.m_EventSetup.NameId);
        // For example, a score of 300 against a maxAmount of 500 fills 0.6 of the bar.
        SetBarAmount(score / (float)maxAmount);
    }

    /// <summary>
    /// Returns the first primary rank table whose KeyId matches, or logs and returns null.
    /// </summary>
    public KeyedLootDropTable GetPrimaryLootDrop(int key)
    {
        foreach (KeyedLootDropTable kv in m_currentEventStateSetup.m_EventBalanicng.PrimaryEventLootTablesPerRank)
        {
            if (kv.KeyId == key)
            {
                return kv;
            }
        }

        DebugLog.Error(GetType(), $"Could not find key with value: {key}");
        return null;
    }

    public void SetBarAmount(float percentage)
    {
        // Pulls the right edge in by the unfilled share of the travel. With a travel of 400, 0.6
        // gives an offsetMax.x of -160 and 1 gives 0. The value is not clamped, so scores above
        // the top threshold push the edge outward.
        float xdif = (1 - percentage) * m_collectionBarEmptyX;
        m_collectionBarFilled.rectTransform.offsetMax = new Vector2(-xdif, m_collectionBarFilled.rectTransform.offsetMax.y);
    }

    private void RefreshStateClanRankings()
    {
        m_header.text = DIContainer.GetLocaService().Tr("events_popup_completed_label");
        SetFinishedEventData();
        SetSubstate("State_PlayerAndClanRanking");
    }

    private void RefreshStatePlayerRankings()
    {
        m_header.text = DIContainer.GetLocaService().Tr("events_popup_completed_label");
        SetFinishedEventData();
        SetSubstate("State_PlayerRanking");
    }

    private void RefreshStateTeaser()
    {
        SetSubstate("State_Preview");
        m_header.text = DIContainer.GetLocaService().Tr("events_popup_preview_label");
        // The teaser text key is the event's loca base id followed by "_teaserdesc".
        m_previewDescription.text = DIContainer.GetLocaService().Tr(m_currentEventStateSetup.m_EventBalanicng.LocaBaseId + "_teaserdesc");

        if (m_previewTimer != null)
        {
            // When the countdown ends, the popup switches to the "EventDetails" state.
            m_previewTimer.StartCountDown(m_currentEventStateSetup.m_EventTimer, TimerDisplayMode.ShortWithoutSeconds, () =>
            {
                base.m_UiRoot.SwitchUiState("EventDetails", false, MenuAnimationTransition.None);
            });
        }
    }

    public void SetEventIconAndDescription()
    {
        m_eventName.text = DIContainer.GetLocaService().Tr(m_currentEventStateSetup.m_EventBalanicng.LocaBaseId + "_name");
        // Icon and artwork come from the asset provider named "AssetProvider" plus the event's
        // asset base id, under keys built from that same id.
        Sprite icon = DIContainer.GetAssetProvider("AssetProvider" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId).GetObject("Event_" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId + "_Icon") as Sprite;
        Sprite artwork = DIContainer.GetAssetProvider("AssetProvider" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId).GetObject("Event_" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId + "_Image") as Sprite;
        m_eventIcon.sprite = icon;
        m_eventArtwork.sprite = artwork;
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartRemoveUiStateTransition(_eMenuTransition);

        // Notifies the quest log, if one is registered, that this window is closing.
        QuestLogUIElement qle = MonoBehaviourRegistry.Instance.GetMonoBehaviour<QuestLogUIElement>();
        if (qle != null)
        {
            qle.OnCloseWindow();
        }
    }
}
