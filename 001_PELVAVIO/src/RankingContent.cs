/*
 * Fills a leaderboard panel with player rows or clan rows, using leaderboard scores, per-rank
 * reward tables and participant or clan data looked up by unique id. The event and league entry
 * points store the data for both tabs, set the header and subheader, destroy the old rows and
 * start a coroutine that builds the new rows one frame later. The tab click handlers rebuild the
 * list from that stored data. Rows are created from the two prefabs under m_rankingRoot.
 * m_rankingPlayerObject is the local player's row; it survives every rebuild and is moved into
 * place by sibling index. m_currentViewState records the last tab built, so clicking that tab
 * again does nothing.
 */
using Chimera.Library.Components.DotNet;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using UnityEngine;
using UnityEngine.UI;

public class RankingContent : MonoBehaviour
{
    /// <summary>
    /// Shown instead of the list when there are no scores to show; it may be unassigned, and every
    /// use checks it for null first.
    /// </summary>
    [SerializeField] private GameObject m_noRankingLabel;

    [Header("Header")]
    [SerializeField] private TextMeshProUGUI m_headerLabel;

    [SerializeField] private TextMeshProUGUI m_subheaderLabel;
    [SerializeField] private Image m_subheaderIcon;

    [Header("Entries")]
    [SerializeField] private GameObject m_rankingRoot;

    [SerializeField] private GameObject m_rankingEntryPrefab;
    /// <summary>
    /// The local player's row. ClearOldElements never destroys it. The player view moves it to the
    /// player's position, and the clan view hides it.
    /// </summary>
    [SerializeField] private GameObject m_rankingPlayerObject;

    [Header("ClanEntries")]
    [SerializeField] private GameObject m_clanRankingRoot;

    [SerializeField] private GameObject m_clanRankingEntryPrefab;

    /// <summary>
    /// The row components this panel tracks. Awake fills it from the existing children of
    /// m_rankingRoot, and ClearOldElements destroys every tracked row except the player row.
    /// </summary>
    private List<RankingListElement> m_rankingListElements = new List<RankingListElement>();
    private List<ClanListElement> m_clanListElements = new List<ClanListElement>();

    private IconProvider m_iconProvider;

    /// <summary>
    /// Player-tab data from SetEventData or SetLeagueData, kept so that a tab click can rebuild the
    /// list without new input.
    /// </summary>
    private LeaderboardScores m_playerTabScores;
    private Dictionary<string, FriendSharedGameData> m_playerTabFriendDatas;
    private List<KeyedLootDropTable> m_playerTabRewards;

    /// <summary>
    /// Clan-tab data. Only SetEventData sets it, and OnClanRankingClicked reads it.
    /// </summary>
    private LeaderboardScores m_clanTabScores;
    private Dictionary<string, PublicClanSharedDataObject> m_clanTabFriendDatas;
    private List<KeyedLootDropTable> m_clanTabRewards;

    /// <summary>
    /// Set only by PreparePlayerElements and PrepareClanElements, so it holds the enum default
    /// until the first build.
    /// </summary>
    private RankingViewState m_currentViewState;

    /// <summary>
    /// Comes from SetLeagueData. If it is still null when the friends board builds, the current
    /// league state is fetched instead.
    /// </summary>
    private LeagueStateSetup m_leagueStateSetup;

    private Sprite m_clanScoreIcon;
    private Sprite m_playerScoreIcon;

    /// <summary>
    /// Tracks the rows already placed under m_rankingRoot, so the first ClearOldElements can remove
    /// them. m_iconProvider may be null, and SetHeaders checks for that.
    /// </summary>
    protected void Awake()
    {
        m_iconProvider = GetComponent<IconProvider>();
        GatherRankingListElements();
    }

    /// <summary>
    /// If the event has no balancing data, the method logs and returns, and the panel keeps its
    /// previous content. Otherwise it stores the data for both tabs but builds only the player tab;
    /// the clan tab is built on OnClanRankingClicked.
    /// </summary>
    public void SetEventData(string eventId, LeaderboardScores scores,
                             Dictionary<string, FriendSharedGameData> participants,
                             List<KeyedLootDropTable> playerRankRewards,
                             LeaderboardScores clanScores,
                             Dictionary<string, PublicClanSharedDataObject> clans,
                             List<KeyedLootDropTable> clanRankRewards)
    {
        // fetch event
        var evt = DIContainerBalancing.EventBalancingDataProvider.GetBalancingData(eventId);

        if (evt == null)
        {
            DIContainer.Logger.Log(GetType(), "Unable to get balancing for event '" + eventId + "'; closing result ranking UI.");
            return;
        }

        m_playerTabScores = scores;
        m_playerTabFriendDatas = participants;
        m_playerTabRewards = playerRankRewards;

        m_clanTabScores = clanScores;
        m_clanTabFriendDatas = clans;
        m_clanTabRewards = clanRankRewards;

        // The provider name and the key both come from the event's AssetBaseId: "Spring" gives
        // provider "AssetProviderSpring" and key "Event_Spring_Icon". If the object is not a
        // Sprite, the cast gives null and SetSubheader hides the icon.
        Sprite icon = DIContainer.GetAssetProvider("AssetProvider" + evt.AssetBaseId).GetObject("Event_" + evt.AssetBaseId + "_Icon") as Sprite;

        m_playerScoreIcon = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_EventScore") as Sprite;

        SetHeader(DIContainer.GetLocaService().Tr(evt.LocaBaseId + "_name"));
        SetSubheader(DIContainer.GetLocaService().Tr(evt.LocaBaseId + "_rankingresult", "Rewards"), icon);
        ClearOldElements();
        CreatePlayerRankings();
    }

    /// <summary>
    /// The level is padded to two digits, so level 3 gives the key "pvp_league_03_name". The icon
    /// index is level minus one, so level 1 uses the first icon of the set. The icon stays hidden
    /// when there is no IconProvider.
    /// </summary>
    public void SetHeaders(int leagueLevel)
    {
        SetHeader(DIContainer.GetLocaService().Tr("pvp_league_" + leagueLevel.ToString("00") + "_name"));
        SetSubheader(DIContainer.GetLocaService().Tr("pvp_result_subheader", "Rewards"), m_iconProvider != null ? m_iconProvider.GetIconFromSet("LeagueScoreIcons", leagueLevel - 1) : null);
    }

    /// <summary>
    /// Replaces only the player-tab data; the clan-tab fields keep whatever they held before. The
    /// score icon for each row is the LeagueIcons entry at index level minus one.
    /// </summary>
    public void SetLeagueData(LeaderboardScores scores, Dictionary<string, FriendSharedGameData> participants,
                              List<KeyedLootDropTable> playerRankRewards, LeagueBalancingData league,
                              int leagueLevel, LeagueStateSetup leagueStateSetup)
    {
        SetHeaders(leagueLevel);

        m_playerTabScores = scores;
        m_playerTabFriendDatas = participants;
        m_playerTabRewards = playerRankRewards;
        m_leagueStateSetup = leagueStateSetup;

        IconProvider iconProvider = GetComponent<IconProvider>();

        if (iconProvider != null)
        {
            m_playerScoreIcon = iconProvider.GetIconFromSet("LeagueIcons", leagueLevel - 1);
        }
        else
        {
            DIContainer.Logger.Error(GetType(), "Unable to load score icon for league " + league.NameId + " (" + leagueLevel + ")");
        }

        ClearOldElements();
        CreatePlayerRankings();
    }


    /// <summary>
    /// The friends board has no rewards and stores no tab data. Its rows are built from each
    /// participant's own league score in a coroutine.
    /// </summary>
    public void SetFriendData(Dictionary<string, FriendSharedGameData> participants)
    {
        SetHeader(DIContainer.GetLocaService().Tr("pvp_league_friends_name"));
        SetSubheader(DIContainer.GetLocaService().Tr("pvp_result_friends_subheader"), null);

        PopulateBoardWithFriends(participants);
        // GetComponent needs a CanvasGroup on this object; without one, this line throws.
        GetComponent<CanvasGroup>().alpha = 1.1f;
    }

    private void SetHeader(string content)
    {
        if (m_headerLabel == null)
            return;

        m_headerLabel.text = content;
    }

    /// <summary>
    /// A null icon hides the icon object, so an empty image is never shown.
    /// </summary>
    private void SetSubheader(string content, Sprite icon)
    {
        if (m_subheaderLabel != null)
            m_subheaderLabel.text = content;

        if (m_subheaderIcon != null)
        {
            if (icon == null)
                m_subheaderIcon.gameObject.SetActive(false);
            else
            {
                m_subheaderIcon.gameObject.SetActive(true);
                m_subheaderIcon.sprite = icon;
            }
        }
    }

    /// <summary>
    /// Because the list is cleared first, the loop starts at zero and creates count new rows: 10
    /// entries give 10 rows beside any children already under the root.
    /// </summary>
    private void PreparePlayerElements(int count)
    {
        //Destroy clan elements
        m_clanListElements.Clear();

        //Rank elements
        m_rankingListElements.Clear();
        for (int i = m_rankingListElements.Count; i < count; i++)
        {
            //instantiate prefab
            GameObject newEntry = Instantiate(m_rankingEntryPrefab);
            // The local scale, position and rotation are reset after parenting, so the row does
            // not keep offsets from where it was instantiated.
            newEntry.transform.SetParent(m_rankingRoot.transform);

            newEntry.transform.localScale = new Vector3(1f, 1f, 1f);
            newEntry.transform.localPosition = new Vector3(0f, 0f, 0f);
            newEntry.transform.localRotation = Quaternion.identity;

            // A prefab without a RankingListElement is not tracked, so ClearOldElements will never
            // destroy it.
            RankingListElement rankingListElement = newEntry.GetComponent<RankingListElement>();
            if (rankingListElement != null)
            {
                m_rankingListElements.Add(rankingListElement);
            }
        }

        //Set elements active
        foreach (Transform tran in m_rankingRoot.transform)
        {
            tran.gameObject.SetActive(true);
        }

        m_currentViewState = RankingViewState.Players;
    }

    /// <summary>
    /// Skips destroyed rows (Unity objects compare equal to null) and the player row. The lists are
    /// not cleared here; the Prepare methods clear them. Destroy only takes effect at the end of
    /// the frame, which is why each rebuild waits a frame first.
    /// </summary>
    private void ClearOldElements()
    {
        //Destroy clan elements
        foreach (ClanListElement clanListElement in m_clanListElements)
        {
            if (clanListElement == null) continue;
            Destroy(clanListElement.gameObject);
        }
        //Rank elements
        foreach (RankingListElement rankingListElement in m_rankingListElements)
        {
            if (rankingListElement == null || rankingListElement.gameObject == m_rankingPlayerObject) continue;
            Destroy(rankingListElement.gameObject);
        }
    }

    /// <summary>
    /// The fixed player row is put back into the list here, though ClearOldElements never destroys it,
    /// and it is hidden at the end so only clan rows stay active.
    /// </summary>
    private void PrepareClanElements(int count)
    {
        //Destroy clan elements
        m_clanListElements.Clear();

        //Rank elements
        m_rankingListElements.Clear();

        // With the player row back in the list, the next ClearOldElements still finds it, and
        // still skips it.
        m_rankingListElements.Add(m_rankingPlayerObject.GetComponent<RankingListElement>());

        for (int i = 0; i < count; i++)
        {
            //instantiate prefab
            GameObject newEntry = Instantiate(m_clanRankingEntryPrefab);
            // Clan rows share m_rankingRoot with the player rows.
            newEntry.transform.SetParent(m_rankingRoot.transform);

            newEntry.transform.localScale = new Vector3(1f, 1f, 1f);
            newEntry.transform.localPosition = new Vector3(0f, 0f, 0f);
            newEntry.transform.localRotation = Quaternion.identity;

            ClanListElement clanListElement = newEntry.GetComponent<ClanListElement>();
            if (clanListElement != null)
            {
                m_clanListElements.Add(clanListElement);
            }
        }

        //Set elements active
        foreach (Transform tran in m_rankingRoot.transform)
        {
            tran.gameObject.SetActive(true);
        }

        // The player row is hidden after the loop above has activated it. PopulateBoardWithClans
        // counts only active children, so its index lines up with the clan rows.
        m_rankingPlayerObject.SetActive(false);
        m_currentViewState = RankingViewState.Clans;
    }

    /// <summary>
    /// Takes only direct children of the root that have a RankingListElement; other children are
    /// ignored.
    /// </summary>
    private void GatherRankingListElements()
    {
        m_rankingListElements = new List<RankingListElement>();

        foreach (Transform child in m_rankingRoot.transform)
        {
            RankingListElement componentOnChild = child.GetComponent<RankingListElement>();
            if (componentOnChild == null)
                continue;

            m_rankingListElements.Add(componentOnChild);
        }
    }

    /// <summary>
    /// Old rows are destroyed now and the new rows are built next frame, after those destroys have
    /// finished.
    /// </summary>
    private void PopulateBoardWithFriends(Dictionary<string, FriendSharedGameData> participants)
    {
        ClearOldElements();
        StartCoroutine(PopulateBoardWithFriendsAsync(participants));
    }

    private System.Collections.IEnumerator PopulateBoardWithFriendsAsync(Dictionary<string, FriendSharedGameData> participants)
    {
        // Waiting one frame lets the destroyed rows leave the hierarchy before the remaining
        // children are counted.
        yield return null;

        if (m_leagueStateSetup == null)
            m_leagueStateSetup = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(DIContainerBalancing.LeagueSetupBalancingDataProvider,
                                                                                                                            DIContainerBalancing.LeagueBalancingDataProvider,
                                                                                                                            DIContainerBalancing.LeagueScheduleBalancingDataProvider,
                                                                                                                            DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger, false);

        m_rankingRoot.SetActive(true);

        if (m_noRankingLabel != null)
        {
            m_noRankingLabel.SetActive(false);
        }

        // Add the player to the participants list if they don't have scores, to show he is lower ranked than players with scores
        if (participants.ContainsKey(DIContainer.Player.Data.SocialEnvironment.SocialId))
            participants[DIContainer.Player.Data.SocialEnvironment.SocialId] = DIContainer.Player.PlayerAsFriendData;
        else
            participants.Add(DIContainer.Player.Data.SocialEnvironment.SocialId, DIContainer.Player.PlayerAsFriendData);

        // One row per participant, the local player included.
        PreparePlayerElements(participants.Count);

        // Sort Dictionary
        List<LeaderBoardScore> sortedScoreList = new List<LeaderBoardScore>();

        foreach (FriendSharedGameData participant in participants.Values)
        {
            bool currentLeague = false;

            // A participant keeps their score only if CurrentLeagueID equals the running
            // schedule's NameId, an underscore and one of the next used leagues: schedule "S" and
            // league "L" give "S_L". Everyone else scores 0.
            foreach (string league in m_leagueStateSetup.CurrentLeagueSetupBalancing.NextUsedLeagues)
            {
                if (m_leagueStateSetup.m_RunningLeagueSchedule.NameId + "_" + league == participant.Data.CurrentLeagueID)
                {
                    currentLeague = true;
                }
            }

            if (currentLeague)
            {
                sortedScoreList.Add(new LeaderBoardScore()
                {
                    Points = participant.Data.CurrentLeagueScore,
                    UniqueId = participant.Data.SocialId,
                });
            }
            else
            {
                sortedScoreList.Add(new LeaderBoardScore()
                {
                    Points = 0,
                    UniqueId = participant.Data.SocialId,
                });
            }
        }

        // Sorts in descending order of points. List.Sort is not stable, so participants with equal
        // points may come out in any order. Rank is the position plus one, so points 50, 80 and 0
        // become ranks 2, 1 and 3, and tied participants still get different ranks.
        sortedScoreList.Sort(delegate (LeaderBoardScore entry1, LeaderBoardScore entry2)
        {
            return -(entry1.Points.CompareTo(entry2.Points));
        });
        int current = 0;
        List<GameObject> children = new List<GameObject>();

        // The children are read in sibling order; the row at index current receives the i-th
        // sorted entry.
        foreach (Transform tran in m_rankingRoot.transform)
        {
            children.Add(tran.gameObject);
        }

        for (int i = 0; i < sortedScoreList.Count; i++)
        {
            FriendSharedGameData friend = null;
            participants.TryGetValue(sortedScoreList[i].UniqueId, out friend);

            //Fill in existing elements
            if ((current < children.Count) && (children[current] != null) && (children[current].GetComponent<RankingListElement>() != null))
            {
                Sprite scoreIconSprite = null;
                bool leagueFound = false;

                foreach (string league in m_leagueStateSetup.CurrentLeagueSetupBalancing.NextUsedLeagues)
                {
                    if (m_leagueStateSetup.m_RunningLeagueSchedule.NameId + "_" + league == friend.Data.CurrentLeagueID)
                    {
                        // The score icon key is built from the matching league's AssetBaseId.
                        LeagueBalancingData leagueBalancing = DIContainerBalancing.LeagueBalancingDataProvider.GetBalancingData(league);
                        scoreIconSprite = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject("Icon_PvPScore_" + leagueBalancing.AssetBaseId) as Sprite;
                        leagueFound = true;
                        break;
                    }

                    if (!leagueFound)
                    {
                        scoreIconSprite = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject("Icon_PvPScore_NoLeague") as Sprite;
                    }
                }

                // A participant outside the running leagues is shown with 0 points. The fifth
                // argument marks the local player's row.
                children[current].GetComponent<RankingListElement>().SetData(leagueFound ? friend.Data.CurrentLeagueScore : 0, i + 1, null, friend, friend.Data.SocialId == DIContainer.Player.SocialEnvironment.Data.SocialId, scoreIconSprite);
            }

            current++;
        }
    }

    /// <summary>
    /// Null or empty scores show the no-ranking label and hide the list. Otherwise rows are filled
    /// in entry order, and the rank shown comes from entry.Rank, not from the row's position.
    /// </summary>
    private void PopulateBoardWithPlayers(LeaderboardScores scores, Dictionary<string, FriendSharedGameData> participants, List<KeyedLootDropTable> rankRewards, Sprite scoreIcon)
    {
        if ((scores == null) || (scores.LeaderBoardEntries.Count == 0))
        {
            if (m_noRankingLabel != null)
            {
                m_noRankingLabel.gameObject.SetActive(true);
            }

            m_rankingRoot.SetActive(false);
            return;
        }

        m_rankingRoot.SetActive(true);

        if (m_noRankingLabel != null)
            m_noRankingLabel.gameObject.SetActive(false);

        PreparePlayerElements(scores.LeaderBoardEntries.Count);

        int current = 0;
        List<GameObject> children = new List<GameObject>();

        foreach (Transform tran in m_rankingRoot.transform)
        {
            children.Add(tran.gameObject);
        }

        // Entries whose rank has no reward table get null rewards.
        Dictionary<int, List<LootDropTable>> rewardsByRank = GetRankRewards(rankRewards);

        int i = 0;

        foreach (var entry in scores.LeaderBoardEntries)
        {
            FriendSharedGameData friend = null;
            bool hasFriendData = participants.TryGetValue(entry.UniqueId, out friend);
            Debug.LogError("hasFriendData " + hasFriendData + "  uid :" + entry.UniqueId);

            // An entry with no participant data, or the local player's own entry, is shown on the
            // fixed player row, with data built from the local public player.
            if (!hasFriendData || friend.Data.SocialId == DIContainer.Player.SocialEnvironment.Data.SocialId)
            {
                InventorySharedGameData invdata = new InventoryGameData(DIContainer.Player.PublicPlayer.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);

                if (m_rankingPlayerObject != null)
                {
                    // Moving the player row to sibling index i changes the order of the children,
                    // so the list is read again below.
                    m_rankingPlayerObject.transform.SetSiblingIndex(i);
                    m_rankingPlayerObject.SetActive(true);
                }

                children.Clear();
                foreach (Transform tran in m_rankingRoot.transform)
                {
                    children.Add(tran.gameObject);
                }

                invdata.FillDictionary(DIContainer.Player.PublicPlayer.PublicInventory);

                FriendSharedGameData playerScores = new FriendSharedGameData(DIContainer.Player.PublicPlayer);
                playerScores.SetInventory(invdata);

                // current equals i here, so after the move this index points at the player row
                // itself.
                if (current < children.Count && children[current] != null && children[current].GetComponent<RankingListElement>() != null)
                    children[current].GetComponent<RankingListElement>().SetData(entry.Points, entry.Rank, rewardsByRank.ContainsKey(entry.Rank) ? rewardsByRank[entry.Rank] : null, playerScores, true, scoreIcon);

                current++;
            }
            else
            {
                if (current < children.Count && children[current] != null && children[current].GetComponent<RankingListElement>() != null)
                    children[current].GetComponent<RankingListElement>().SetData(entry.Points, entry.Rank, rewardsByRank.ContainsKey(entry.Rank) ? rewardsByRank[entry.Rank] : null, friend, false, scoreIcon);

                current++;
            }

            i++;
        }

        GetComponent<CanvasGroup>().alpha = 1.1f;
    }

    /// <summary>
    /// Uses the same empty-score handling as the player view. The method expects at least one
    /// active child per entry, and PrepareClanElements creates exactly one per entry. A child
    /// without a ClanListElement is skipped, but it still takes up its position.
    /// </summary>
    public void PopulateBoardWithClans(LeaderboardScores scores, Dictionary<string, PublicClanSharedDataObject> clans, List<KeyedLootDropTable> rankRewards, Sprite scoreIcon)
    {
        if ((scores == null) || (scores.LeaderBoardEntries.Count == 0))
        {
            if (m_noRankingLabel != null)
            {
                m_noRankingLabel.gameObject.SetActive(true);
            }

            m_rankingRoot.SetActive(false);
            return;
        }

        m_rankingRoot.SetActive(true);

        if (m_noRankingLabel != null)
            m_noRankingLabel.gameObject.SetActive(false);

        PrepareClanElements(scores.LeaderBoardEntries.Count);

        int current = 0;
        List<GameObject> children = new List<GameObject>();

        foreach (Transform tran in m_rankingRoot.transform)
        {
            // Only active children are counted, which leaves out the player row that
            // PrepareClanElements hid.
            if (tran.gameObject.activeInHierarchy)
            {
                children.Add(tran.gameObject);
            }
        }

        Dictionary<int, List<LootDropTable>> rewardsByRank = GetRankRewards(rankRewards);

        foreach (var entry in scores.LeaderBoardEntries)
        {
            PublicClanSharedDataObject clan;
            // An entry with no matching clan passes a null clan to the row.
            clans.TryGetValue(entry.UniqueId, out clan);

            ClanListElement listElem = children[current].GetComponent<ClanListElement>();

            if (listElem != null)
            {
                listElem.SetRankingData(entry.Points, entry.Rank, rewardsByRank.ContainsKey(entry.Rank) ? rewardsByRank[entry.Rank] : null, clan, scoreIcon);
            }

            current++;
        }
    }
    
    /// <summary>
    /// Groups copies of the reward tables by KeyId, which is used as the rank, and keeps their
    /// order within each rank. KeyIds 1, 1 and 2 give {1: [a, b], 2: [c]}.
    /// </summary>
    private Dictionary<int, List<LootDropTable>> GetRankRewards(List<KeyedLootDropTable> rewards)
    {
        Dictionary<int, List<LootDropTable>> rankRewards = new Dictionary<int, List<LootDropTable>>();

        foreach (KeyedLootDropTable reward in rewards)
        {
            LootDropTable lootDropTable = new LootDropTable();
            lootDropTable.NameId = reward.NameId;
            lootDropTable.Amount = reward.Amount;

            if (rankRewards.ContainsKey(reward.KeyId))
                rankRewards[reward.KeyId].Add(lootDropTable);
            else
            {
                rankRewards.Add(reward.KeyId, new List<LootDropTable>() { lootDropTable });
            }
        }

        return rankRewards;
    }

    /// <summary>
    /// Does nothing if the player view is already shown. Otherwise the score icon becomes entry 0
    /// of the EventScoreIcon set, replacing any league icon.
    /// </summary>
    public void OnPlayerRankingClicked()
    {
        if (m_currentViewState == RankingViewState.Players)
        {
            return;
        }

        IconProvider iconProvider = GetComponent<IconProvider>();

        if (iconProvider != null)
        {
            m_playerScoreIcon = iconProvider.GetIconFromSet("EventScoreIcon", 0);
        }
        else
        {
            DIContainer.Logger.Error(GetType(), "Unable to load event score icon.");
        }

        ClearOldElements();
        CreatePlayerRankings();
    }

    private void CreatePlayerRankings()
    {
        StartCoroutine(CreatePlayerRankingsAsync());
    }

    /// <summary>
    /// The one-frame wait lets the destroys from ClearOldElements finish before the rows are
    /// counted.
    /// </summary>
    private System.Collections.IEnumerator CreatePlayerRankingsAsync()
    {
        yield return null;

        PopulateBoardWithPlayers(m_playerTabScores, m_playerTabFriendDatas, m_playerTabRewards, m_playerScoreIcon);
    }

    /// <summary>
    /// Does nothing if the clan view is already shown. The clan rows are then rebuilt from the data
    /// that SetEventData stored.
    /// </summary>
    public void OnClanRankingClicked()
    {
        if (m_currentViewState == RankingViewState.Clans)
        {
            return;
        }

        IconProvider iconProvider = GetComponent<IconProvider>();

        if (iconProvider != null)
        {
            m_clanScoreIcon = iconProvider.GetIconFromSet("EventScoreIcon", 0);
        }
        else
        {
            DIContainer.Logger.Error(GetType(), "Unable to load event score icon.");
        }

        ClearOldElements();
        CreateClanRankings();
    }

    private void CreateClanRankings()
    {
        StartCoroutine(CreateClanRankingsAsync());
    }

    private System.Collections.IEnumerator CreateClanRankingsAsync()
    {
        yield return null;

        PopulateBoardWithClans(m_clanTabScores, m_clanTabFriendDatas, m_clanTabRewards, m_clanScoreIcon);
    }
}
