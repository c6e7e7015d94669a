/*
 * Builds an event's player and clan leaderboards from leaderboard scores. SetData toggles the clan
 * tab for clan-ranking events, sets the ranked flag and the event icons, then rebuilds the player
 * board; SetClanData rebuilds the clan board on its own. Each board clears its root and groups the
 * keyed reward tables by rank through GetRankRewards. It then instantiates one prefab row per
 * leaderboard entry and passes that rank's rewards to the row.
 */
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;

public class EventRankingUI : MonoBehaviour
{
    [SerializeField]
    private Animator m_animator;

    [SerializeField]
    private Image m_eventIconTop;
    [SerializeField]
    private Image m_eventIconBottom;

    [SerializeField]
    private Transform m_rankingRoot;
    [SerializeField]
    private Transform m_clanRankingRoot;

    [SerializeField]
    private GameObject m_clanTab;

    [SerializeField] 
    private GameObject m_RankingListElementPrefab;
    [SerializeField]
    private GameObject m_ClanRankingListElementPrefab;

    private List<RankingListElement> m_rankingList = new List<RankingListElement>();

    public void SetData(EventScoreArchetype type, string eventId, LeaderboardScores scores, Dictionary<string, FriendSharedGameData> participants, List<KeyedLootDropTable> playerRankRewards)
    {
        m_clanTab.SetActive(type == EventScoreArchetype.ClanRankings);
        // PlayerIsRanked needs non-null scores with at least one entry; a null or empty
        // leaderboard shows the unranked state.
        m_animator.SetBool("PlayerIsRanked", scores != null && scores.LeaderBoardEntries.Count > 0);

        EventStateSetup eventSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup;

        // Provider and sprite names come from AssetBaseId: an id of spring gives provider
        // AssetProviderspring and sprite Event_spring_Icon_Upper, with _Icon_Lower for the bottom
        // icon.
        m_eventIconTop.sprite = DIContainer.GetAssetProvider("AssetProvider" + eventSetup.m_EventBalanicng.AssetBaseId).GetObject("Event_" + eventSetup.m_EventBalanicng.AssetBaseId + "_Icon_Upper") as Sprite;
        m_eventIconBottom.sprite = DIContainer.GetAssetProvider("AssetProvider" + eventSetup.m_EventBalanicng.AssetBaseId).GetObject("Event_" + eventSetup.m_EventBalanicng.AssetBaseId + "_Icon_Lower") as Sprite;

        PopulateBoard(participants, scores, playerRankRewards, m_rankingRoot, m_RankingListElementPrefab);
    }

    public void SetClanData(LeaderboardScores clanScores, Dictionary<string, PublicClanSharedDataObject> clans, List<KeyedLootDropTable> clanRankRewards)
    {
        PopulateClanBoard(clans, clanScores, clanRankRewards, m_clanRankingRoot, m_ClanRankingListElementPrefab);
    }

    private void PopulateBoard(Dictionary<string, FriendSharedGameData> participants, LeaderboardScores scores, List<KeyedLootDropTable> playerRankRewards, Transform root, GameObject prefab)
    {
        // Old rows are cleared before the null check, so a null score list leaves the board empty;
        // Unity's Destroy takes effect at the end of the frame, not immediately.
        foreach (Transform child in root)
        {
            Destroy(child.gameObject);
        }

        if (scores == null)
        {
            Debug.LogError("There are no scores");
            return;
        }

        Dictionary<int, List<LootDropTable>> rewards = GetRankRewards(playerRankRewards);
        foreach (LeaderBoardScore rankingEntry in scores.LeaderBoardEntries)
        {
            FriendSharedGameData friend = null;
            // The player's own entry is taken from the player's own friend data, so the player
            // need not appear in participants.
            if (rankingEntry.UniqueId == DIContainer.Player.SocialEnvironment.Data.SocialId)
            {
                friend = DIContainer.Player.PlayerAsFriendData;
            }
            else if (!participants.TryGetValue(rankingEntry.UniqueId, out friend))
            {
                // An entry with no matching participant is logged and gets no row, so the board
                // can have fewer rows than the leaderboard has entries.
                Debug.LogError("Could not get FriendSharedGameData for " + rankingEntry.UniqueId + " with score " + rankingEntry.Points + " and rank " + rankingEntry.Rank);
                continue;
            }

            GameObject rankingElementPrefab = Instantiate(prefab);
            rankingElementPrefab.transform.SetParent(root, false);
            List<LootDropTable> lootTable = new List<LootDropTable>();
            // TryGetValue overwrites lootTable: it becomes the rank's grouped list, or null for a
            // rank with no rewards.
            rewards.TryGetValue(rankingEntry.Rank, out lootTable);
            Sprite rankingIcon = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_EventScore") as Sprite;
            RankingListElement rankingListElement = rankingElementPrefab.GetComponent<RankingListElement>();        
            // The own-player flag compares the row's SocialId with the player's, so only the
            // player's own row is marked.
            rankingListElement.SetData(rankingEntry.Points, rankingEntry.Rank, lootTable, friend, friend.Data.SocialId == DIContainer.Player.SocialEnvironment.Data.SocialId, rankingIcon);
        }
    }

    private void PopulateClanBoard(Dictionary<string, PublicClanSharedDataObject> clans, LeaderboardScores scores, List<KeyedLootDropTable> playerRankRewards, Transform root, GameObject prefab)
    {
        foreach (Transform child in root)
        {
            Destroy(child.gameObject);
        }

        if (scores == null)
        {
            return;
        }

        Dictionary<int, List<LootDropTable>> rewards = GetRankRewards(playerRankRewards);
        foreach (LeaderBoardScore rankingEntry in scores.LeaderBoardEntries)
        {
            PublicClanSharedDataObject clan = null;
            // A clan missing from the dictionary is logged, but its row is still created, with a
            // null clan passed to the row.
            if (!clans.TryGetValue(rankingEntry.UniqueId, out clan))
            {
                Debug.LogError("Could not get FriendSharedGameData for " + rankingEntry.UniqueId + " with score " + rankingEntry.Points + " and rank " + rankingEntry.Rank);
            }

            GameObject rankingElementPrefab = Instantiate(prefab);
            rankingElementPrefab.transform.SetParent(root, false);
            List<LootDropTable> lootTable = new List<LootDropTable>();
            rewards.TryGetValue(rankingEntry.Rank, out lootTable);
            RankingListElementClan rankingListElement = rankingElementPrefab.GetComponent<RankingListElementClan>();
            rankingListElement.SetData(rankingEntry.Points, rankingEntry.Rank, lootTable, clan);
        }
    }

    /// <summary>
    /// Groups reward entries by KeyId and keeps their order: entries keyed 1, 1 and 2 give rank 1 a
    /// list of two tables and rank 2 a list of one. Each entry becomes a new LootDropTable that
    /// carries only NameId and Amount. The reward list must be non-null, since it is enumerated
    /// directly.
    /// </summary>
    private Dictionary<int, List<LootDropTable>> GetRankRewards(List<KeyedLootDropTable> rewards)
    {
        Dictionary<int, List<LootDropTable>> convertedList = new Dictionary<int, List<LootDropTable>>();

        foreach (KeyedLootDropTable item in rewards)
        {
            LootDropTable ldt = new LootDropTable();
            ldt.NameId = item.NameId;
            ldt.Amount = item.Amount;
            if (convertedList.ContainsKey(item.KeyId))
            {
                convertedList[item.KeyId].Add(ldt);
            }
            else
            {
                convertedList.Add(item.KeyId, new List<LootDropTable>{ldt});
            }
        }
        return convertedList;
    }
}
