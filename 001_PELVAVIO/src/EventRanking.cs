/*
 * Registers itself in the MonoBehaviourRegistry on Awake so other code can look it up, unregisters
 * on destroy, and passes event leaderboard data through to its RankingContent.
 */
using System.Collections.Generic;
using Chimera.Library.Components.DotNet;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

public class EventRanking : MonoBehaviour
{
    [SerializeField]
    private RankingContent m_rankingContent;

    protected void Awake()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    protected void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            // Removal names only the type, not this instance.
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<EventRanking>();
        }
    }

    public void SetEventData(string eventId, LeaderboardScores scores, Dictionary<string, FriendSharedGameData> participants, List<KeyedLootDropTable> playerRankRewards, LeaderboardScores clanScores, Dictionary<string, PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject> clans, List<KeyedLootDropTable> clanRankRewards)
    {
        // All seven arguments go to RankingContent unchanged; nothing is filtered or checked here.
        m_rankingContent.SetEventData(eventId, scores, participants, playerRankRewards, clanScores, clans, clanRankRewards);
    }
}
