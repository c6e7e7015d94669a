/*
 * Fills an event panel from the player's current event environment. SetData caches the environment
 * and its state setup, fills the name, marker and artwork sprites, the objective labels and the
 * timer, and then spawns one ranking prefab that matches the event's score archetype. Each ranking
 * builder replaces the prefab spawned before it under the ranking root. It reads the player's
 * score from the inventory and a rank from thresholds or leaderboards, picks the loot tables keyed
 * to that rank, and hands all of it to the prefab's component. Ranks fall back to the configured
 * maximum member count whenever there is no leaderboard data or no matching entry.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

public class EventUI : MonoBehaviour
{
    [SerializeField]
    private TimerDisplay                m_timer;
    [SerializeField]
    private TextMeshProUGUI             m_eventName;
    [SerializeField]
    private List<TextMeshProUGUI>       m_objectivesList = new List<TextMeshProUGUI>();
    [SerializeField]
    private Image                       m_eventArtwork;
    [SerializeField]
    private Image                       m_eventMarkerTop;
    [SerializeField]
    private Image                       m_eventMarkerBottom;
    [SerializeField]
    private Transform                   m_rankingRoot;

    /// <summary>
    /// SetData caches these two fields, and every ranking builder and SetEventArchetypeSpecificData
    /// reads them, so SetData must run before any of those.
    /// </summary>
    private EventStateSetup             m_currentEventStateSetup;
    private EventEnvironmentSharedGameData m_currentEventEnvironment;
    /// <summary>
    /// The one ranking prefab currently spawned under m_rankingRoot. Each builder destroys it
    /// before spawning a new one, so repeated SetData calls do not stack panels.
    /// </summary>
    private GameObject                  m_rankingObject;

    public void SetData()
    {
        // Both fields must be set before the next call, which reads the state setup for names,
        // sprites and objectives.
        m_currentEventEnvironment = DIContainer.Player.SocialEnvironment.EventEnvironment;
        m_currentEventStateSetup = m_currentEventEnvironment.EventStateSetup;
        SetEventArchetypeSpecificData();
        // At most one ranking prefab is built per call. GroupVsGroup and unknown archetypes leave
        // any prefab spawned earlier in place.
        switch (m_currentEventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.ClanRankings:
                GenerateClanRanking();
                break;
            case EventScoreArchetype.Collection:
                GenerateCollectionRanking();
                break;
            case EventScoreArchetype.GroupVsGroup:
                //do nothing! No ranking UI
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
        if (m_rankingObject != null)
        {
            // Unity's Destroy is deferred to the end of the frame, so the old panel still exists
            // briefly next to the new one.
            Destroy(m_rankingObject);
        }

        m_rankingObject = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("EventProgress_PlayerAndClan") as GameObject);
        // Passing false keeps the prefab's local layout relative to the ranking root instead of
        // preserving its world position.
        m_rankingObject.transform.SetParent(m_rankingRoot, false);

        EventProgressPlayerAndClan eventProgressPlayerAndClan = m_rankingObject.GetComponent<EventProgressPlayerAndClan>();

        //player part
        int currentOwnScore = GetCurrentOwnScore(m_currentEventEnvironment);
        // For ClanRankings the player's own rank comes from the player leaderboard, not from the
        // clan board.
        int currentOwnRank = GetCurrentOwnRank(m_currentEventEnvironment, currentOwnScore);
        //clan part
        int currentOtherScore = GetCurrentOtherScore(m_currentEventEnvironment);
        // The clan rank is looked up on the other leaderboard by clan id; the clan score passed
        // here does not change it.
        int currentOtherRank = GetCurrentOtherRank(m_currentEventEnvironment, currentOtherScore);

        // Stays null when the player has no clan, and is passed on as null in that case.
        ClanBanner currentBanner = null;
        if (DIContainer.Player.SocialEnvironment.CurrentClan != null)
        {
            currentBanner = DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner;
        }
        //get rewards
        List<LootDropTable> currentPlayerRewards = GetRewardsForRank(currentOwnRank, m_currentEventStateSetup.m_EventBalanicng.PrimaryEventLootTablesPerRank);
        // Player rewards use the primary rank tables and clan rewards use the secondary ones.
        List<LootDropTable> currentClanRewards = GetRewardsForRank(currentOtherRank, m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank);

        eventProgressPlayerAndClan.SetData(DIContainer.Player.PublicPlayer, currentOwnScore, currentOwnRank, currentPlayerRewards, currentBanner,
            currentOtherRank, currentOtherScore, currentClanRewards);
    }

    private void GenerateCollectionRanking()
    {
        if (m_rankingObject != null)
        {
            Destroy(m_rankingObject);
        }

        m_rankingObject = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("EventProgress_SoloScoring") as GameObject);
        m_rankingObject.transform.SetParent(m_rankingRoot, false);

        EventProgressCollection eventProgressCollection = m_rankingObject.GetComponent<EventProgressCollection>();

        int currentOwnScore = GetCurrentOwnScore(m_currentEventEnvironment);
        // The collection panel gets the raw score and both full reward table lists rather than a
        // computed rank.
        eventProgressCollection.SetData(currentOwnScore, m_currentEventStateSetup.m_EventBalanicng.PrimaryEventLootTablesPerRank, m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank);
    }

    private void GeneratePlayerRankings()
    {
        if (m_rankingObject != null)
        {
            Destroy(m_rankingObject);
        }

        m_rankingObject = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("EventProgress_Player") as GameObject);
        m_rankingObject.transform.SetParent(m_rankingRoot, false);

        EventProgressPlayer eventProgressPlayer = m_rankingObject.GetComponent<EventProgressPlayer>();

        // If the component is missing, the spawned prefab stays under the root without data and
        // the error is logged.
        if (eventProgressPlayer == null)
        {
            Debug.LogError("could not get EventProgressPlayer script");
            return;
        }
        int currentOwnScore = GetCurrentOwnScore(m_currentEventEnvironment);
        int currentOwnRank = GetCurrentOwnRank(m_currentEventEnvironment, currentOwnScore);
        List<LootDropTable> currentReward = GetRewardsForRank(currentOwnRank, m_currentEventStateSetup.m_EventBalanicng.PrimaryEventLootTablesPerRank);

        eventProgressPlayer.SetData(DIContainer.Player.PublicPlayer, currentOwnScore, currentOwnRank, currentReward);
    }

    /// <summary>
    /// Collects every keyed table whose KeyId equals the rank and copies only NameId and Amount
    /// into new LootDropTable objects. For example, rank 3 with entries keyed 1, 3, 3 yields two
    /// tables, and a rank with no entry yields an empty list.
    /// </summary>
    private List<LootDropTable> GetRewardsForRank(int rank, List<KeyedLootDropTable> rewards)
    {
        var returnRewards = new List<LootDropTable>();
        foreach (KeyedLootDropTable keyedRewards in rewards)
        {
            if (keyedRewards.KeyId != rank)
                continue;

            var keyedReward = new LootDropTable();
            keyedReward.NameId    = keyedRewards.NameId;
            keyedReward.Amount    = keyedRewards.Amount;

            returnRewards.Add(keyedReward);
        }
        return returnRewards;
    }

    /// <summary>
    /// Relies on m_currentEventStateSetup having been cached by SetData. Sprites are loaded from an
    /// asset provider named after the event's AssetBaseId, using names built from Event_, the id
    /// and a suffix.
    /// </summary>
    public void SetEventArchetypeSpecificData()
    {
        m_eventName.text = DIContainer.GetLocaService().Tr(m_currentEventStateSetup.m_EventBalanicng.LocaBaseId + "_name");
        Sprite eventIcon = DIContainer.GetAssetProvider("AssetProvider" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId)
            .GetObject("Event_" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId + "_Icon_Circle") as Sprite;

        m_eventMarkerTop.sprite = DIContainer.GetAssetProvider("AssetProvider" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId)
            .GetObject("Event_" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId + "_Icon_Upper") as Sprite;

        m_eventMarkerBottom.sprite = DIContainer.GetAssetProvider("AssetProvider" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId)
            .GetObject("Event_" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId + "_Icon_Lower") as Sprite;

        Sprite eventArtwork = DIContainer.GetAssetProvider("AssetProvider" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId)
            .GetObject("Event_" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId + "_Image") as Sprite;
        m_eventArtwork.sprite = eventArtwork;

        EventSpawnLootDropTable spawnDrop = m_currentEventStateSetup.m_EventBalanicng.EventSpawnLootDropTables
            .FirstOrDefault(o=> o.SpawnObjectType == EventSpawnObjectType.EventScoutTarget || o.SpawnObjectType == EventSpawnObjectType.IslandCollectibles);

        for (int i = 0; i < m_objectivesList.Count; i++)
        {
            TextMeshProUGUI objective = m_objectivesList[i];
            // Example: with AmountOfEventPointObjectives 2 and four labels, labels 0 and 1 show
            // the loca keys ending in _objective_01 and _objective_02, and labels 2 and 3 are
            // hidden. Objectives beyond the label count are not shown.
            if (i < m_currentEventStateSetup.m_EventBalanicng.AmountOfEventPointObjectives)
            {
                objective.gameObject.SetActive(true);
                objective.text = DIContainer.GetLocaService().Tr("events_" + m_currentEventStateSetup.m_EventBalanicng.LocaBaseId + "_objective_" + (i + 1).ToString("00"));
            }
            else
            {
                objective.gameObject.SetActive(false);
            }
        }

        // The timer is optional. The countdown gets an empty completion callback, so nothing
        // happens when it runs out.
        if (m_timer != null)
            m_timer.StartCountDown(m_currentEventStateSetup.m_EventTimer, TimerDisplayMode.ShortWithoutSecondsAbrevation, () => { });
    }

    /// <summary>
    /// For every ranked archetype the score is the player's inventory amount of
    /// "item_points_eventscore" for the joined event setup. GroupVsGroup gives 0, and an unknown
    /// archetype throws.
    /// </summary>
    private int GetCurrentOwnScore(EventEnvironmentSharedGameData currentEventEnvironment)
    {
        switch (currentEventEnvironment.EventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.Collection:
                return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", currentEventEnvironment.Data.JoinedEventSetupNameId);
            case EventScoreArchetype.PlayerRankings:
                return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", currentEventEnvironment.Data.JoinedEventSetupNameId);
            case EventScoreArchetype.ClanRankings:
                return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", currentEventEnvironment.Data.JoinedEventSetupNameId);
            case EventScoreArchetype.GroupVsGroup:
                return 0;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Collection ranks come from score thresholds, and PlayerRankings and ClanRankings ranks come
    /// from the player leaderboard. GroupVsGroup always reports the maximum own rank, and unknown
    /// archetypes throw.
    /// </summary>
    private int GetCurrentOwnRank(EventEnvironmentSharedGameData currentEventEnvironment, int score)
    {
        switch (currentEventEnvironment.EventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.Collection:
                return GetOwnRankingFromCollection(currentEventEnvironment, score);
            case EventScoreArchetype.PlayerRankings:
                return GetOwnRankingFromPlayerRankings(currentEventEnvironment);
            case EventScoreArchetype.ClanRankings:
                return GetOwnRankingFromPlayerRankings(currentEventEnvironment);
            case EventScoreArchetype.GroupVsGroup:
                return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OwnRankingMaxMembers;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Returns the KeyId of the first primary table, in list order, whose Amount is at most the
    /// score, so the result depends on list order. For example, entries (KeyId 1, Amount 500) then
    /// (KeyId 2, Amount 200) with score 300 skip the first and return 2. If no threshold is reached
    /// it returns OwnRankingMaxMembers.
    /// </summary>
    private int GetOwnRankingFromCollection(EventEnvironmentSharedGameData currentEventEnvironment, int score)
    {
        foreach (KeyedLootDropTable collectionRewards in currentEventEnvironment.EventStateSetup.m_EventBalanicng.PrimaryEventLootTablesPerRank)
        {
            if (collectionRewards.Amount <= score)
            {
                return collectionRewards.KeyId;
            }
            else
            {
                continue;
            }
        }
        return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OwnRankingMaxMembers;
    }

    /// <summary>
    /// Only ClanRankings has an other score: the current clan's points stored under the event
    /// setup's NameId. It is 0 when there is no clan or no such entry.
    /// </summary>
    private int GetCurrentOtherScore(EventEnvironmentSharedGameData currentEventEnvironment)
    {
        switch (currentEventEnvironment.EventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.Collection:
                return 0;
            case EventScoreArchetype.PlayerRankings:
                return 0;
            case EventScoreArchetype.ClanRankings:
                {
                    if (DIContainer.Player.SocialEnvironment.CurrentClan == null)
                        return 0;

                    if (DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanEventPoints.ContainsKey(currentEventEnvironment.EventStateSetup.m_EventSetup.NameId))
                        return DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanEventPoints[currentEventEnvironment.EventStateSetup.m_EventSetup.NameId];
                    else
                        return 0;
                }
            case EventScoreArchetype.GroupVsGroup:
                return 0;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }
    /// <summary>
    /// Without other leaderboard data every archetype gets OtherRankingMaxMembers. Only
    /// ClanRankings looks up an actual rank.
    /// </summary>
    private int GetCurrentOtherRank(EventEnvironmentSharedGameData currentEventEnvironment, int score)
    {
        if (currentEventEnvironment.OtherLeaderboardScores == null)
        {
            return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OtherRankingMaxMembers;
        }
        switch (currentEventEnvironment.EventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.Collection:
                return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OtherRankingMaxMembers;
            case EventScoreArchetype.PlayerRankings:
                return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OtherRankingMaxMembers;
            case EventScoreArchetype.ClanRankings:
                return GetRankingFromClanRankings(currentEventEnvironment);
            case EventScoreArchetype.GroupVsGroup:
                return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OtherRankingMaxMembers;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Finds the leaderboard entry whose UniqueId equals the current clan's UniqueId and returns
    /// its Rank. No data, no clan or no matching entry all give OtherRankingMaxMembers, which
    /// counts as last place.
    /// </summary>
    private int GetRankingFromClanRankings(EventEnvironmentSharedGameData currentEventEnvironment)
    {
        if (currentEventEnvironment.OtherLeaderboardScores == null)
        {
            DebugLog.Error(GetType(), "Still no Score from Server, therefore return last rank!");
            return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OtherRankingMaxMembers;
        }

        LeaderBoardScore currentOwnLeaderBoardScore = null;
        if (currentEventEnvironment.OtherLeaderboardScores != null && DIContainer.Player.SocialEnvironment.CurrentClan != null)
        {
            foreach (LeaderBoardScore leaderBoardScore in currentEventEnvironment.OtherLeaderboardScores.LeaderBoardEntries)
            {
                if (leaderBoardScore.UniqueId == DIContainer.Player.SocialEnvironment.CurrentClan.Data.UniqueId)
                {
                    currentOwnLeaderBoardScore = leaderBoardScore;
                    break;
                }
            }
        }
        return currentOwnLeaderBoardScore != null ? currentOwnLeaderBoardScore.Rank : currentEventEnvironment.EventStateSetup.m_EventBalanicng.OtherRankingMaxMembers;
    }

    /// <summary>
    /// Does the same lookup as the clan version but on the own leaderboard, matching the player's
    /// SocialId. Missing data or no matching entry gives OwnRankingMaxMembers.
    /// </summary>
    private int GetOwnRankingFromPlayerRankings(EventEnvironmentSharedGameData currentEventEnvironment)
    {
        if (currentEventEnvironment.OwnLeaderboardScores == null)
        {
            DebugLog.Error(GetType(), "Still no Score from Server, therefore return last rank!");
            return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OwnRankingMaxMembers;
        }

        LeaderBoardScore currentOwnLeaderBoardScore = null;
        if (currentEventEnvironment.OwnLeaderboardScores != null)
        {
            foreach (LeaderBoardScore leaderBoardScore in currentEventEnvironment.OwnLeaderboardScores.LeaderBoardEntries)
            {
                if (leaderBoardScore.UniqueId == DIContainer.Player.SocialEnvironment.Data.SocialId)
                {
                    currentOwnLeaderBoardScore = leaderBoardScore;
                    break;
                }
            }
        }
        return currentOwnLeaderBoardScore != null ? currentOwnLeaderBoardScore.Rank : currentEventEnvironment.EventStateSetup.m_EventBalanicng.OwnRankingMaxMembers;
    }
}
