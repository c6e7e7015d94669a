/*
 * Shows the result of a finished event when its UI state is added, then applies that result to the
 * player. StartAddUiStateTransition reads the finish data, resolves setup and balancing data, sets
 * header and artwork, and instantiates a result prefab chosen by the event's score archetype.
 * After analytics it applies the result and resets the finish state. Score and rank helpers switch
 * on the same archetype. They fall back to the balancing's maximum member counts when a
 * leaderboard is missing or has no entry for the player or clan. The buttons close the scene, open
 * the Ranking scene with the event's leaderboards, or refresh currency displays and close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class EventResultUI : BaseUIScene
{
    [SerializeField]
    private TextMeshProUGUI m_headerLabel;
    [SerializeField]
    private Image m_eventArtwork;
    [SerializeField]
    private Transform m_rankingRoot;

    /// <summary>
    /// Holds the instantiated result prefab so the next generation can destroy it before making
    /// another.
    /// </summary>
    private GameObject m_rankingObject;

    /// <summary>
    /// These three are set in StartAddUiStateTransition and read afterwards by the score and rank
    /// helpers and the leaderboard button.
    /// </summary>
    private FinishEventSharedDataObject m_eventData;
    private PELVAVIO.Shared.vLatest.BalancingData.EventBalancingData m_eventBalancing;
    private PELVAVIO.Shared.vLatest.BalancingData.EventSetupBalancingData m_eventSetupData;

    private bool m_claimRunning;

    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<EventResultUI>();
        }
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        SetSubstate("Default");
        base.StartAddUiStateTransition(_eMenuTransition);

        // The finish data is read after the base transition starts and kept in m_eventData for the
        // helpers and the leaderboard button.
        m_eventData = DIContainer.Player.SocialEnvironment.EventEnvironment.FinishEventSharedData;
        m_eventSetupData = DIContainerBalancing.EventSetupBalancingDataProvider.GetBalancingData(m_eventData.ResolvedEventSetupNameId);
        if (m_eventSetupData == null)
        {
            Debug.LogError("could not get EventSetupBalancingData for id: " + m_eventData.ResolvedEventSetupNameId);
            ApplyAndConsumeEventResult();
            return;
        }

        // Balancing is resolved through the setup data, which is non-null here because a missing
        // one applies and consumes the event's result and returns just above.
        m_eventBalancing = DIContainerBalancing.EventBalancingDataProvider.GetBalancingData(m_eventSetupData.EventBalancingNameId);

        SetEventIconAndDescription();
        GenerateResultPrefab();

        // Any exception from analytics tracking is caught and logged, so a tracking failure cannot
        // stop the result from being applied below.
        try
        {
            DIContainer.GetAnalyticsHelper().TrackEventResultAnalytics(m_eventSetupData.EventBalancingNameId, m_eventData.OwnRank.ToString(), DIContainer.Player.SocialEnvironment.Data.EventEnvironmentData.EventOwnGroupId, DIContainer.Player);
        }
        catch
        {
            Debug.LogError("Exception while trying to log analytics");
        }

        // Applying comes last, after the prefab has read the own score from the inventory and the
        // ranks from the finish data.
        ApplyAndConsumeEventResult();
    }

    private void ApplyAndConsumeEventResult()
    {
        // Reads FinishEventSharedData from the event environment directly rather than from
        // m_eventData, so the same call also serves the early return when setup data is missing.
        DIContainer.Player.SocialEnvironment.EventEnvironment.FinishEventSharedData.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
        // The finish is consumed: its state opens again and the event state is recomputed, so the
        // finished event's result is not shown (and applied) again.
        DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventFinishState = EventFinishState.NotStarted;
        DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger, true);
    }

    /// <summary>
    /// GroupVsGroup and any archetype not listed build no prefab, which leaves any earlier
    /// m_rankingObject in place.
    /// </summary>
    private void GenerateResultPrefab()
    {
        switch (m_eventBalancing.EventScoreArchetype)
        {
            case EventScoreArchetype.ClanRankings:
                GenerateClanRanking();
                break;
            case EventScoreArchetype.Collection:
                GenerateCollectionRanking();
                break;
            case EventScoreArchetype.GroupVsGroup:
                break;
            case EventScoreArchetype.PlayerRankings:
                GeneratePlayerRankings();
                break;
            default:
                break;
        }
    }

    private void GenerateClanRanking()
    {
        // Each generator destroys the previous result object first, so showing the scene again
        // replaces the prefab instead of stacking a second one.
        if (m_rankingObject != null)
        {
            Destroy(m_rankingObject);
        }
        m_rankingObject = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("EventResult_PlayerAndClan") as GameObject);
        m_rankingObject.transform.SetParent(m_rankingRoot, false);
        EventProgressPlayerAndClan playerAndClan = m_rankingObject.GetComponent<EventProgressPlayerAndClan>();

        // Own score comes from the inventory, own rank from the own-group leaderboard, clan score
        // from the current clan's event points and clan rank from the other-group leaderboard.
        int myScore = GetCurrentOwnScore();
        int myRank = GetCurrentOwnRank(myScore);
        int otherScore = GetCurrentOtherScore();
        int otherRank = GetCurrentOtherRank(otherScore);
        // With no current clan the banner stays null and the clan score falls back to 0.
        ClanBanner clanBanner = null;
        if (DIContainer.Player.SocialEnvironment.CurrentClan != null)
        {
            clanBanner = DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner;
        }

        // Primary tables are the player's per-rank rewards and secondary tables the clan's.
        List<LootDropTable> playerRewards = GetRewardsForRank(myRank, m_eventBalancing.PrimaryEventLootTablesPerRank);
        List<LootDropTable> clanRewards = GetRewardsForRank(otherRank, m_eventBalancing.SecondaryEventLootTablesPerRank);

        // SetData takes the clan rank before the clan score, matching its parameter order.
        playerAndClan.SetData(DIContainer.Player.PublicPlayer, myScore, myRank, playerRewards, clanBanner, otherRank, otherScore, clanRewards);
    }

    private void GenerateCollectionRanking()
    {
        if (m_rankingObject != null)
        {
            Destroy(m_rankingObject);
        }
        m_rankingObject = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("EventResult_SoloScoring") as GameObject);
        m_rankingObject.transform.SetParent(m_rankingRoot, false);
        EventProgressCollection playerAndClan = m_rankingObject.GetComponent<EventProgressCollection>();

        int myScore = GetCurrentOwnScore();

        // Collection results pass the score and both whole table lists; no rank is computed here.
        playerAndClan.SetData(myScore, m_eventBalancing.PrimaryEventLootTablesPerRank, m_eventBalancing.SecondaryEventLootTablesPerRank);
    }

    private void GeneratePlayerRankings()
    {
        if (m_rankingObject != null)
        {
            Destroy(m_rankingObject);
        }
        m_rankingObject = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("EventResult_Player") as GameObject);
        m_rankingObject.transform.SetParent(m_rankingRoot, false);
        EventProgressPlayer player = m_rankingObject.GetComponent<EventProgressPlayer>();
        // Without the component the instantiated object stays under the root but receives no data.
        if (player == null)
        {
            Debug.LogError("could not get EventProgressPlayer script");
            return;
        }

        int score = GetCurrentOwnScore();
        int rank = GetCurrentOwnRank(score);
        List<LootDropTable> rewards = GetRewardsForRank(rank, m_eventBalancing.PrimaryEventLootTablesPerRank);

        player.SetData(DIContainer.Player.PublicPlayer, score, rank, rewards);
    }

    private int GetCurrentOwnScore()
    {
        // Collection, PlayerRankings and ClanRankings all read the same score item, scoped by the
        // finished event's setup id; GroupVsGroup scores 0 and an unlisted archetype throws.
        switch (m_eventBalancing.EventScoreArchetype)
        {
            case EventScoreArchetype.Collection:
                return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", m_eventData.ResolvedEventSetupNameId);
            case EventScoreArchetype.PlayerRankings:
                return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", m_eventData.ResolvedEventSetupNameId);
            case EventScoreArchetype.ClanRankings:
                return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", m_eventData.ResolvedEventSetupNameId);
            case EventScoreArchetype.GroupVsGroup:
                return 0;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Copies NameId and Amount of every entry keyed to the rank: for rank 3 and entries keyed 1, 3
    /// and 3 it returns two tables. A rank with no entries gives an empty list, not null.
    /// </summary>
    private List<LootDropTable> GetRewardsForRank(int rank, List<KeyedLootDropTable> rewards)
    {
        List<LootDropTable> actualRewards = new List<LootDropTable>();

        foreach (KeyedLootDropTable reward in rewards)
        {
            if (reward.KeyId != rank)
            {
                continue;
            }
            LootDropTable ldt = new LootDropTable();
            ldt.NameId = reward.NameId;
            ldt.Amount = reward.Amount;
            actualRewards.Add(ldt);
        }
        return actualRewards;
    }

    private int GetCurrentOwnRank(int score)
    {
        // Collection ranks are derived from the score's thresholds; PlayerRankings and
        // ClanRankings both take the player's own entry in the own-group leaderboard.
        switch (m_eventBalancing.EventScoreArchetype)
        {
            case EventScoreArchetype.Collection:
                return GetOwnRankingFromCollection(score);
            case EventScoreArchetype.PlayerRankings:
                return GetOwnRankingFromPlayerRankings();
            case EventScoreArchetype.ClanRankings:
                return GetOwnRankingFromPlayerRankings();
            case EventScoreArchetype.GroupVsGroup:
                return 0;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Returns the key of the first primary table whose amount is reached, otherwise
    /// OwnRankingMaxMembers as the last rank. An empty table list gives the last rank as well.
    /// </summary>
    private int GetOwnRankingFromCollection(int score)
    {
        // The first entry in list order whose Amount is reached wins, so the list order decides
        // the rank: with entries (rank 1, 1000), (rank 2, 500), (rank 3, 100), a score of 600
        // gives rank 2 and a score of 50 gives the last rank.
        foreach (KeyedLootDropTable reward in m_eventBalancing.PrimaryEventLootTablesPerRank)
        {
            if (reward.Amount <= score)
            {
                return reward.KeyId;
            }
        }
        return m_eventBalancing.OwnRankingMaxMembers;
    }

    private int GetCurrentOtherScore()
    {
        // Only ClanRankings has an other score: the current clan's points for this event setup's
        // NameId, or 0 when there is no clan or no points entry.
        switch (m_eventBalancing.EventScoreArchetype)
        {
            case EventScoreArchetype.GroupVsGroup:
                return 0;
            case EventScoreArchetype.PlayerRankings:
                return 0;
            case EventScoreArchetype.ClanRankings:
                if (DIContainer.Player.SocialEnvironment.CurrentClan != null)
                {
                    if (DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanEventPoints.ContainsKey(m_eventSetupData.NameId))
                    {
                        return DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanEventPoints[m_eventSetupData.NameId];
                    }
                }

                return 0;
            case EventScoreArchetype.Collection:
                return 0;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private int GetCurrentOtherRank(int score)
    {
        // Without the other-group leaderboard every archetype gets the last other rank; otherwise
        // only ClanRankings looks up a real rank.
        if (m_eventData.OtherGroupMembers == null)
        {
            return m_eventBalancing.OtherRankingMaxMembers;
        }
        switch (m_eventBalancing.EventScoreArchetype)
        {
            case EventScoreArchetype.GroupVsGroup:
                return m_eventBalancing.OtherRankingMaxMembers;
            case EventScoreArchetype.PlayerRankings:
                return m_eventBalancing.OtherRankingMaxMembers;
            case EventScoreArchetype.ClanRankings:
                return GetRankingFromClanRankings();
            case EventScoreArchetype.Collection:
                return m_eventBalancing.OtherRankingMaxMembers;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private int GetRankingFromClanRankings()
    {
        if (m_eventData.OtherGroupMembers == null)
        {
            DebugLog.Error(GetType(), "Still no Score from Server, therefore return last rank!");
            return m_eventBalancing.OtherRankingMaxMembers;
        }
        LeaderBoardScore ownScore = null;

        if (m_eventData.OtherGroupMembers != null && DIContainer.Player.SocialEnvironment.CurrentClan != null)
        {
            // The clan's entry is matched by the current clan's UniqueId; with no current clan or
            // no match, the rank falls back to OtherRankingMaxMembers.
            foreach (LeaderBoardScore rank in m_eventData.OtherGroupMembers.LeaderBoardEntries)
            {
                if (rank.UniqueId == DIContainer.Player.SocialEnvironment.CurrentClan.Data.UniqueId)
                {
                    ownScore = rank;
                    break;
                }
            }
        }
        return ownScore != null ? ownScore.Rank : m_eventBalancing.OtherRankingMaxMembers;
    }

    private int GetOwnRankingFromPlayerRankings()
    {
        if (m_eventData.OwnGroupMembers == null)
        {
            DebugLog.Error(GetType(), "Still no Score from Server, therefore return last rank!");
            return m_eventBalancing.OwnRankingMaxMembers;
        }
        LeaderBoardScore ownScore = null;

        if (m_eventData.OwnGroupMembers != null)
        {
            // The player's entry is matched by SocialId; if none matches, the rank falls back to
            // OwnRankingMaxMembers.
            foreach (LeaderBoardScore rank in m_eventData.OwnGroupMembers.LeaderBoardEntries)
            {
                if (rank.UniqueId == DIContainer.Player.SocialEnvironment.Data.SocialId)
                {
                    ownScore = rank;
                    break;
                }
            }
        }
        return ownScore != null ? ownScore.Rank : m_eventBalancing.OwnRankingMaxMembers;
    }

    public void SetEventIconAndDescription()
    {
        // The header is localized from LocaBaseId plus _name, and the artwork sprite is named
        // Event_ plus AssetBaseId plus _Image in that id's asset provider.
        m_headerLabel.text = DIContainer.GetLocaService().Tr(m_eventBalancing.LocaBaseId + "_name");
        Sprite artwork = DIContainer.GetAssetProvider("AssetProvider" + m_eventBalancing.AssetBaseId).GetObject("Event_" + m_eventBalancing.AssetBaseId + "_Image") as Sprite;
        m_eventArtwork.sprite = artwork;
    }

    public void OnCloseClicked()
    {
        // An open quest log window is closed first, then the UI state is removed through UIRoot.
        QuestLogUIElement questLog = MonoBehaviourRegistry.Instance.GetMonoBehaviour<QuestLogUIElement>();
        if (questLog != null)
        {
            questLog.OnCloseWindow();
        }
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState(false);
    }

    public void OnLeaderboardClicked()
    {
        // Clicks are ignored while m_claimRunning is set.
        if (m_claimRunning)
        {
            return;
        }

        StartCoroutine(OpenRankingCoroutine());
    }

    private IEnumerator OpenRankingCoroutine()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot != null)
        {          
            // The coroutine waits for the Ranking scene to load before adding its state, so the
            // scene is in place before RankingResultUI is looked up; without a UIRoot the load is
            // skipped but the lookup still runs.
            yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("Ranking"));
            uiRoot.AddUiState("Ranking", string.Empty, MenuAnimationTransition.None);
        }
        // The ranking scene gets the finish data's own and other leaderboards, the competitors and
        // competing clans from the event environment, and both reward table lists.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<RankingResultUI>().SetEventData(m_eventBalancing.NameId, m_eventData.OwnGroupMembers, DIContainer.Player.SocialEnvironment.EventEnvironment.OwnCompetitors, m_eventBalancing.PrimaryEventLootTablesPerRank, m_eventData.OtherGroupMembers, DIContainer.Player.SocialEnvironment.EventEnvironment.CompetingClans, m_eventBalancing.SecondaryEventLootTablesPerRank, "EventResult");
    }
    
    public void OnClaimClicked()
    {
        // The result was already applied when the scene opened, so claiming only refreshes the
        // hard and soft currency displays and closes the state.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        m_UiRoot.RemoveUiState(false);
    }
}
