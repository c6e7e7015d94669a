/*
 * Fills an event details panel from an event environment and its state setup. Refresh stores both,
 * writes the name, icon, artwork, objective lines and countdown, and then picks an animator
 * trigger, the visible ranking blocks, the scores and the ranks according to the event's score
 * archetype. Scores come from the player's inventory or the current clan's event points. For the
 * leaderboard archetypes, ranks come from the first leaderboard entry whose unique id matches the
 * player's social id or clan id, and fall back to the balancing's max-members values otherwise.
 * For collection events, reward markers are placed along a bar in proportion to their required
 * amounts, and the filled bar is shrunk from its right edge to show the current score. Start
 * registers the component and caches the animator and the bar inset, so Refresh depends on Start
 * having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// contains all the data for an event on the details ui
/// </summary>
public class EventInfo : MonoBehaviour
{
    [SerializeField]
    [Header("General")] private Image m_eventIcon;

    [SerializeField]
    private Image m_eventArtwork;

    [SerializeField]
    private TextMeshProUGUI m_eventName;

    [SerializeField]
    private TimerDisplay m_runTimer;

    [SerializeField]
    private TextMeshProUGUI m_scoutMarkerObjectiveLabel;

    [SerializeField]
    private GameObject m_scoutMarkerObjectiveRoot;

    [SerializeField]
    [Header("RankButtons")] private TextMeshProUGUI m_rankOwnLabel;

    [SerializeField]
    private TextMeshProUGUI m_rankOtherLabel;

    [SerializeField]
    private TextMeshProUGUI m_scoreOwnLabel;

    [SerializeField]
    private TextMeshProUGUI m_scoreOtherLabel;

    [SerializeField]
    private GameObject m_ownRankingRoot;

    [SerializeField]
    private GameObject m_otherRankingRoot;

    [SerializeField]
    private AvatarDisplay m_ownAvatarDisplay;

    [SerializeField]
    private TextMeshProUGUI m_ownName;

    [SerializeField]
    private ClanBannerElement m_otherClanBannerElement;

    [SerializeField]
    private TextMeshProUGUI m_clanName;

    [SerializeField]
    [Header("Collection")] private TextMeshProUGUI m_collectionScore;

    [SerializeField]
    private Transform m_collectionMarkerRoot;

    [SerializeField]
    private Image m_collectionBarEmpty;

    [SerializeField]
    private Image m_collectionBarFilled;

    /// <summary>
    /// Setup passed to Refresh. It supplies the name, artwork, objectives, timer and collection
    /// rewards, while the archetype switch reads the environment's own EventStateSetup.
    /// </summary>
    private EventStateSetup m_currentEventStateSetup;

    /// <summary>
    /// Environment passed to Refresh. The ranking methods read the archetype, the leaderboards, the
    /// competitors and the joined state from it.
    /// </summary>
    private EventEnvironmentSharedGameData m_currentEventEnvironment;

    [SerializeField]
    [Header("Event Objectives")] private List<TextMeshProUGUI> m_objectivesList = new List<TextMeshProUGUI>();

    /// <summary>
    /// Right-edge inset of the filled bar when it shows zero, derived once in Start. Both the
    /// marker positions and the bar fill are scaled by this value.
    /// </summary>
    private float m_collectionBarEmptyX;

    /// <summary>
    /// Cached in Start. The ranking setup fires its archetype triggers on it, so Refresh must not
    /// run before Start.
    /// </summary>
    private Animator m_animator;

    public void Start()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        // Derives the empty-bar inset from the bar's initial right offset. For example, an
        // offsetMax.x of -401 gives 400.
        m_collectionBarEmptyX = -1f + Math.Abs(m_collectionBarFilled.rectTransform.offsetMax.x);
        // Shows 80 percent until SetCollectionBonuses applies the real score ratio. With an inset
        // of 400 this gives a right margin of 80, so offsetMax.x becomes -80.
        SetBarAmount(0.8f);
        m_animator = GetComponent<Animator>();
    }

    /// <summary>
    /// removes this instance from the registry
    /// </summary>
    private void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            // Removal is by type, not by this instance. The check skips it when the registry
            // instance is already null.
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<EventInfo>();
        }
    }

    private void SetEventRankingArchetypeSpecificData()
    {
        // The archetype is read from the environment's setup, not from m_currentEventStateSetup.
        // Each case chooses which ranking roots are visible and which animator trigger fires.
        switch (m_currentEventEnvironment.EventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.PlayerRankings:
                {
                    // hide the other ranking
                    m_otherRankingRoot.SetActive(false);
                    m_ownRankingRoot.SetActive(true);

                    m_animator.SetTrigger("EventType_PlayerRanking");
                    break;
                }

            case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                {
                    m_otherRankingRoot.SetActive(true);
                    m_ownRankingRoot.SetActive(true);

                    m_animator.SetTrigger("EventType_PlayerAndClanRanking");

                    // Only this archetype sets up the clan banner, the clan name and the clan lock
                    // flags on the other ranking block.
                    SetupClanRankingDependentContent();
                    break;
                }

            case EventScoreArchetype.Collection:
                {
                    m_otherRankingRoot.SetActive(false);
                    m_ownRankingRoot.SetActive(false);

                    m_animator.SetTrigger("EventType_Collection");
                    // SetCollectionBonuses fires the same collection trigger again on its own
                    // Animator lookup and then lays out the reward markers.
                    SetCollectionBonuses();
                    break;
                }

            case EventScoreArchetype.GroupVsGroup:
                {
                    m_otherRankingRoot.SetActive(true);
                    m_ownRankingRoot.SetActive(true);

                    m_animator.SetTrigger("EventType_GroupVsGroup");

                    break;
                }
            default:
                // An archetype with no case throws here, so no ranks, scores or names are written
                // for it.
                throw new ArgumentOutOfRangeException();
        }
        // IsRanked follows whether the player has joined the event, for every archetype.
        m_ownRankingRoot.GetComponent<Animator>()
            .SetBool("IsRanked", m_currentEventEnvironment.HasJoinedEvent());
        
        // WaitingForOtherPlayers is true when OwnCompetitors is null or empty.
        m_ownRankingRoot.GetComponent<Animator>()
            .SetBool("WaitingForOtherPlayers", !(m_currentEventEnvironment.OwnCompetitors != null
                                                    && m_currentEventEnvironment.OwnCompetitors.Count > 0));
        

        int currentOwnScore = GetCurrentOwnScore(m_currentEventEnvironment);
        int currentOtherScore = GetCurrentOtherScore(m_currentEventEnvironment);

        // Ranks are computed after the scores because the collection rank compares the own score
        // against the reward amounts.
        int currentOwnRank = GetCurrentOwnRank(m_currentEventEnvironment, currentOwnScore);
        
        int currentOtherRank = GetCurrentOtherRank(m_currentEventEnvironment, currentOtherScore);

        // Ranks get a "#" prefix. A rank without leaderboard data shows the max-members value from
        // the balancing, such as "#50" for a value of 50.
        m_rankOwnLabel.text = "#" + DIContainer.NumberFormatProvider.GetResourceAmountFormat(currentOwnRank);
        m_rankOtherLabel.text = "#" + DIContainer.NumberFormatProvider.GetResourceAmountFormat(currentOtherRank);
        m_scoreOwnLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(currentOwnScore);
        m_scoreOtherLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(currentOtherScore);

        m_ownAvatarDisplay.SetPlayerData(false, false, false);

        m_ownName.text = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
    }

    /// <summary>
    /// sets / (de)activates content depending on the clan status ( in clan, clan feature locked )
    /// </summary>
    private void SetupClanRankingDependentContent()
    {
        Animator otherRankingAnimator = m_otherRankingRoot.GetComponent<Animator>();

        // The other ranking block's animator gets the clan lock and clan membership flags, and it
        // counts as ranked only when the player is in a clan and has joined the event.
        otherRankingAnimator.SetBool("IsClanLocked", !DIContainer.Player.IsClanFeatureUnlocked(DIContainerLogic.InventoryService));
        otherRankingAnimator.SetBool("IsInClan", DIContainer.Player.SocialEnvironment.IsInClan());

        otherRankingAnimator.SetBool("IsRanked", DIContainer.Player.SocialEnvironment.IsInClan() 
                                                                    && m_currentEventEnvironment.HasJoinedEvent());
        
        // Mirrors the own block: it waits while CompetingClans is null or empty.
        otherRankingAnimator.SetBool("WaitingForOtherPlayers", 
                !(m_currentEventEnvironment.CompetingClans != null
                && m_currentEventEnvironment.CompetingClans.Count > 0));
        
        // Without a clan, the banner and the clan name keep whatever they showed before.
        if (!DIContainer.Player.SocialEnvironment.IsInClan())
        {
            return;
        }

        m_otherClanBannerElement.SetData(DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner);

        m_clanName.text = DIContainer.Player.SocialEnvironment.CurrentClan.Data.Name;
    }
    /// <summary>
    /// get current other score based on the event archetype
    /// </summary>
    /// <returns></returns>
    private int GetCurrentOtherScore(EventEnvironmentSharedGameData currentEventEnvironment)
    {
        // Only the player-and-clan archetype has an other score. All other known archetypes return
        // 0.
        switch (currentEventEnvironment.EventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
            {
                // Returns 0 when the player has no current clan.
                if (DIContainer.Player.SocialEnvironment.CurrentClan == null)
                {
                    return 0;
                }

                // Clan points are keyed by the event setup's NameId, and a missing key counts as
                // 0.
                if (DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanEventPoints.ContainsKey(currentEventEnvironment.EventStateSetup.m_EventSetup.NameId))
                {
                    return DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanEventPoints[currentEventEnvironment.EventStateSetup.m_EventSetup.NameId];
                }

                return 0;
            }
            
            case EventScoreArchetype.Collection:
            case EventScoreArchetype.PlayerRankings:
            case EventScoreArchetype.GroupVsGroup:
                return 0;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// get current own score based on the event archetype
    /// </summary>
    /// <returns></returns>
    private int GetCurrentOwnScore(EventEnvironmentSharedGameData currentEventEnvironment)
    {
        switch (currentEventEnvironment.EventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.Collection:
                // The own score is the player's event score item scoped to JoinedEventSetupNameId,
                // and three archetypes share this lookup.
                return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", currentEventEnvironment.Data.JoinedEventSetupNameId);

            case EventScoreArchetype.PlayerRankings:
                return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", currentEventEnvironment.Data.JoinedEventSetupNameId);

            case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", currentEventEnvironment.Data.JoinedEventSetupNameId);

            case EventScoreArchetype.GroupVsGroup:
                // Group-vs-group events show an own score of 0.
                return 0;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// get current other rank depending on the leaderboard and the score
    /// </summary>
    /// <returns></returns>
    private int GetCurrentOtherRank(EventEnvironmentSharedGameData currentEventEnvironment, int score)
    {
        // Without other-leaderboard data, every archetype falls back to OtherRankingMaxMembers.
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
            case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                // Only the player-and-clan archetype searches the other leaderboard. The remaining
                // archetypes show the max-members value.
                return GetRankingFromClanRankings(currentEventEnvironment);
            case EventScoreArchetype.GroupVsGroup:
                return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OtherRankingMaxMembers;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// get current own rank depending on the leaderboard and the score
    /// </summary>
    /// <returns></returns>
    private int GetCurrentOwnRank(EventEnvironmentSharedGameData currentEventEnvironment, int score)
    {
        switch (currentEventEnvironment.EventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.Collection:
                // The collection rank comes from the reward tables and the score rather than from
                // a leaderboard.
                return GetOwnRankingFromCollection(currentEventEnvironment, score);
            case EventScoreArchetype.PlayerRankings:
                return GetOwnRankingFromPlayerRankings(currentEventEnvironment);
            case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                return GetOwnRankingFromPlayerRankings(currentEventEnvironment);
            case EventScoreArchetype.GroupVsGroup:
                // Group-vs-group always shows OwnRankingMaxMembers as the own rank.
                return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OwnRankingMaxMembers;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// gets own ranking from collection
    /// </summary>
    /// <returns></returns>
    private int GetOwnRankingFromCollection(EventEnvironmentSharedGameData currentEventEnvironment, int score)
    {
        foreach (KeyedLootDropTable reward in currentEventEnvironment.EventStateSetup
            .m_EventBalanicng.PrimaryEventLootTablesPerRank)
        {
            // A reached reward amount yields that reward's KeyId as the rank.
            if (reward.Amount <= score)
            {
                return reward.KeyId;
            }
            break;
        }

        // Fallback used when the checked reward amount is not reached or when the table is empty.
        return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OwnRankingMaxMembers;
    }

    /// <summary>
    /// search the leaderboard entries by clan name id
    /// </summary>
    /// <returns></returns>
    private int GetRankingFromClanRankings(EventEnvironmentSharedGameData currentEventEnvironment)
    {
        // Logs and falls back to the last rank while the server has not yet delivered clan scores.
        if (currentEventEnvironment.OtherLeaderboardScores == null)
        {
            DebugLog.Error(GetType(), "Still no Score from Server, therefore return last rank!");
            return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OtherRankingMaxMembers;
        }

        LeaderBoardScore currentClanScore = null;

        if (currentEventEnvironment.OtherLeaderboardScores != null
            && DIContainer.Player.SocialEnvironment.CurrentClan != null)
        {
            foreach (LeaderBoardScore score in currentEventEnvironment.OtherLeaderboardScores.LeaderBoardEntries)
            {
                // Compares the leaderboard entry ids with the current clan's UniqueId and keeps
                // the first match.
                if (score.UniqueId == DIContainer.Player.SocialEnvironment.CurrentClan.Data.UniqueId)
                {
                    currentClanScore = score;
                    break;
                }
            }
        }

        // Returns the max-members value when there is no clan or no matching entry.
        return currentClanScore != null
            ? currentClanScore.Rank 
            : currentEventEnvironment.EventStateSetup.m_EventBalanicng.OtherRankingMaxMembers;
    }

    /// <summary>
    /// search the leaderboard entries by the player's social id
    /// </summary>
    /// <returns></returns>
    private int GetOwnRankingFromPlayerRankings(EventEnvironmentSharedGameData currentEventEnvironment)
    {
        if (currentEventEnvironment.OwnLeaderboardScores == null)
        {
            DebugLog.Error(GetType(), "Still no Score from Server, therefore return last rank!");
            return currentEventEnvironment.EventStateSetup.m_EventBalanicng.OwnRankingMaxMembers;
        }

        LeaderBoardScore currentPlayerScore = null;
        
        if (currentEventEnvironment.OwnLeaderboardScores != null)
        {
            foreach (LeaderBoardScore score in currentEventEnvironment.OwnLeaderboardScores.LeaderBoardEntries)
            {
                // Compares the leaderboard entry ids with the player's SocialId and keeps the
                // first match.
                if (score.UniqueId == DIContainer.Player.SocialEnvironment.Data.SocialId)
                {
                    currentPlayerScore = score;
                    break;
                }
            }
        }

        // Returns OwnRankingMaxMembers when the player is not on the fetched leaderboard.
        return currentPlayerScore != null
            ? currentPlayerScore.Rank 
            : currentEventEnvironment.EventStateSetup.m_EventBalanicng.OwnRankingMaxMembers;
    }

    /// <summary>
    /// updates ui
    /// </summary>
    /// <param name="currentEventEnvironment"></param>
    public void Refresh(EventEnvironmentSharedGameData currentEventEnvironment, EventStateSetup currentEventStateSetup)
    {
        // Both fields must be assigned before the setters run, because both setters read them
        // instead of taking parameters.
        m_currentEventEnvironment = currentEventEnvironment;
        m_currentEventStateSetup = currentEventStateSetup;

        // General data is written before the ranking, so the collection case of the ranking can
        // use the stored setup.
        SetEventArchetypeSpecificData();
        SetEventRankingArchetypeSpecificData();
    }

    /// <summary>
    /// sets event name, icon and artwork
    /// </summary>
    public void SetEventArchetypeSpecificData()
    {
        m_eventName.text = DIContainer.GetLocaService()
            .Tr($"{m_currentEventStateSetup.m_EventBalanicng.LocaBaseId}_name");

        // The icon and the artwork come from the asset provider for the AssetBaseId. A missing or
        // non-sprite asset yields null through the "as" cast.
        Sprite eventIcon = DIContainer.GetAssetProvider($"AssetProvider{m_currentEventStateSetup.m_EventBalanicng.AssetBaseId}").GetObject($"Event_{m_currentEventStateSetup.m_EventBalanicng.AssetBaseId}_Icon_Circle") as Sprite;
        Sprite eventImage = DIContainer.GetAssetProvider($"AssetProvider{m_currentEventStateSetup.m_EventBalanicng.AssetBaseId}").GetObject($"Event_{m_currentEventStateSetup.m_EventBalanicng.AssetBaseId}_Image") as Sprite;
        // Finds the first spawn table that spawns scout targets or island collectibles.
        EventSpawnLootDropTable scoutableMarker =
            m_currentEventStateSetup.m_EventBalanicng.EventSpawnLootDropTables.FirstOrDefault(o =>
                o.SpawnObjectType == EventSpawnObjectType.EventScoutTarget ||
                o.SpawnObjectType == EventSpawnObjectType.IslandCollectibles);

        // The marker objective row is shown only when such a spawn table exists.
        m_scoutMarkerObjectiveRoot.SetActive(!(scoutableMarker == null));

        // The label text is set even when its root is hidden.
        m_scoutMarkerObjectiveLabel.text = DIContainer.GetLocaService()
            .Tr($"events_{m_currentEventStateSetup.m_EventBalanicng.LocaBaseId}_objective_marker");

        m_eventIcon.sprite = eventIcon;
        m_eventArtwork.sprite = eventImage;

        for (int i = 0; i < m_objectivesList.Count; i++)
        {
            TextMeshProUGUI objectiveText = m_objectivesList[i];
            // With four labels and an objective count of 2, labels 0 and 1 get the keys ending in
            // _objective_1 and _objective_2, and labels 2 and 3 are blanked.
            if (i < m_currentEventStateSetup.m_EventBalanicng.AmountOfEventPointObjectives)
            {
                objectiveText.text = DIContainer.GetLocaService()
                    .Tr($"events_{m_currentEventStateSetup.m_EventBalanicng.LocaBaseId}_objective_{i + 1}");
            }
            else
            {
                objectiveText.text = string.Empty;
            }
        }

        if (m_runTimer != null)
        {
            // The countdown runs from the setup's event timer with an empty completion callback.
            // It is skipped when no timer display is assigned.
            m_runTimer.StartCountDown(m_currentEventStateSetup.m_EventTimer, TimerDisplayMode.ShortWithoutSecondsAbrevation, () => {});
        }
    }

    public void SetCollectionBonuses()
    {
        // Looks up the Animator again instead of using the cached one, so it also works when
        // called outside Refresh.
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
        // Only 3 to 5 secondary reward entries are laid out. Any other count logs and returns with
        // the markers left as they were.
        if (m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank.Count < 3
            || m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank.Count > 5)
        {
            DebugLog.Error(GetType(), "Incorrect event reward count");
            return;
        }

        // The largest required amount maps to the full bar width, so it becomes the divisor for
        // all positions.
        int maxAmount = 0;

        for (int i = 0; i < m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank.Count; i++)
        {
            if (m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank[i].Amount > maxAmount)
            {
                maxAmount = m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank[i].Amount;
            }
        }

        // All markers are hidden first, so any marker without a reward stays hidden.
        foreach (Transform child in m_collectionMarkerRoot)
        {
            child.gameObject.SetActive(false);
        }

        int counter = 0;
        foreach (KeyedLootDropTable reward in m_currentEventStateSetup.m_EventBalanicng
            .SecondaryEventLootTablesPerRank)
        {
            // Each secondary reward needs a primary reward with the same KeyId. A missing one
            // stops the layout, and markers already placed stay visible while the bar is not
            // updated.
            KeyedLootDropTable primaryLootDrop = GetPrimaryLootDrop(reward.KeyId);
            if (primaryLootDrop == null)
            {
                DebugLog.Error(GetType(), "No reward found!");
                return;
            }

            Transform marker = null;
            
            // The "bonus" reward always takes the last marker child, and the other rewards fill
            // the children from index 0 in order.
            if (reward.NameId == "bonus")
            {
                marker = m_collectionMarkerRoot.GetChild(m_collectionMarkerRoot.childCount-1);
            }
            else
            {
                marker = m_collectionMarkerRoot.GetChild(counter);
            }
            
            marker.gameObject.SetActive(true);
            // Passes the primary reward, the required amount, whether this is the bonus and
            // whether this is the non-bonus reward with KeyId 1.
            marker.GetComponent<CollectionRewardMarker>().SetData(primaryLootDrop, reward.Amount,
                reward.NameId == "bonus",
                reward.KeyId == 1 && reward.NameId != "bonus");
            // Places the marker in proportion to its amount. With amounts of 100, 250 and 500 and
            // an inset of 400, the x positions are 80, 200 and 400.
            float anchoredX = ((float)reward.Amount / maxAmount) * m_collectionBarEmptyX;
            var newMarkerPosition = marker.GetComponent<RectTransform>().anchoredPosition;
            newMarkerPosition.x = anchoredX;
            marker.GetComponent<RectTransform>().anchoredPosition = newMarkerPosition;

            // The bonus does not advance the counter, so it never shifts the regular markers.
            if (reward.NameId != "bonus")
            {
                counter++;
            }
        }

        // The current score is scoped to the setup's event NameId. With a score of 250 and a
        // maxAmount of 500, the bar fills half and the label shows 250.
        int currentScore = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_points_eventscore", m_currentEventStateSetup.m_EventSetup.NameId);
        SetBarAmount((float)currentScore / maxAmount);
        m_collectionScore.text = currentScore.ToString();
    }

    /// <summary>
    /// Returns the first primary reward whose KeyId matches the key. Otherwise it logs and returns
    /// null.
    /// </summary>
    public KeyedLootDropTable GetPrimaryLootDrop(int key)
    {
        foreach (KeyedLootDropTable reward in m_currentEventStateSetup.m_EventBalanicng
            .PrimaryEventLootTablesPerRank)
        {
            if (reward.KeyId == key)
            {
                return reward;
            }
        }

        DebugLog.Error(GetType(), $"Could not find key with value: {key}");
        return null;
    }

    public void SetBarAmount(float percentage)
    {
        // The percentage is not clamped. With an inset of 400, a value of 1 gives offsetMax.x 0, a
        // value of 0 gives -400 and a value of 1.25 gives +100.
        float rightMargin = (1f - percentage) * m_collectionBarEmptyX;
        m_collectionBarFilled.rectTransform.offsetMax = new Vector2(-rightMargin, m_collectionBarFilled.rectTransform.offsetMax.y);
    }

    /// <summary>
    /// Called when the player button is clicked
    /// </summary>
    public void OnPlayerButtonClicked()
    {
        // Clan members switch the details UI to tab 2. Players outside a clan are taken to the
        // clan manager state.
        if (DIContainer.Player.SocialEnvironment.IsInClan())
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<EventDetailsUI>().TabClicked(2);
        }
        else
        {
            var root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            // The coroutine runs on the UIRoot, so it does not depend on this panel staying active
            // while UI states are removed.
            root.StartCoroutine(SwitchToPlayerProfile());
        }
    }

    private System.Collections.IEnumerator SwitchToPlayerProfile()
    {
        // Removes the current UI state and then checks once per frame until the base root state is
        // current. Only after that is the clan manager state added.
        var root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        // Go back to the root state
        root.RemoveUiState(false, MenuAnimationTransition.None);

        // Wait for the root state to be reached
        while (root.CurrentState != root.BaseRootState)
        {
            yield return null;
        }

        // Now switch to the clan manager
        root.AddUiState("ClanManager", string.Empty, MenuAnimationTransition.None);
    }

    /// <summary>
    /// Called when the clan button was clicked
    /// </summary>
    public void OnClanButtonClicked()
    {
        // Switches the event details UI to tab 1.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<EventDetailsUI>().TabClicked(1);
    }
}
