/*
 * Fills a league ranking panel and switches between its own-group and friends tabs. SetData is the
 * entry point: it selects the own-ranking toggle, asks the server for accepted friends and keeps
 * the scores. It then shows either a waiting message or the full ranking in m_RankingContent. The
 * friend answer arrives later in OnReceivedAcceptedFriends, which updates the player's friend
 * list. TabPressed reads that list for the Friends tab, so the tab shows the friends the player
 * holds at the moment it is pressed.
 */
using Chimera.UI;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;

public class ArenaRankingUI : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    TextMeshProUGUI m_WaitingForPlayersLabel;

    [UnityEngine.SerializeField]
    AnimatedToggle m_ownRankingToggle;

    int m_currentLeagueID;
    string m_state = "MyGroup";
    bool m_loaded = false;

    public RankingContent m_RankingContent;
    public RankingContent m_friendRankingContent;

    PELVAVIO.Shared.vLatest.Generic.LeaderboardScores m_leaderBoardScores;

    public void SetData(PELVAVIO.Shared.vLatest.Generic.LeaderboardScores leaderboardScores, int leagueLevel, Dictionary<string, PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData> participants,
        List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> playerRankRewards, PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData league)
    {
        // The toggle is set on and selected each time data arrives, so the panel opens with the
        // own-ranking tab highlighted.
        m_ownRankingToggle.isOn = true;
        m_ownRankingToggle.Select();

        // The friend request goes out before the early return below, so friends are refreshed even
        // when the leaderboard is still waiting for players.
        GetAcceptedFriends();

        m_leaderBoardScores = leaderboardScores;

        // Fewer than three entries counts as not enough players: with two entries the waiting
        // animation and label appear instead of the list. A null score set or null entry list
        // takes the same branch.
        if (m_leaderBoardScores == null || m_leaderBoardScores.LeaderBoardEntries == null || m_leaderBoardScores.LeaderBoardEntries.Count < 3)
        {
            transform.GetComponent<UnityEngine.Animator>().SetTrigger("SetWaitingForPlayers");
            // Players who have not joined a league get the join hint; joined players get the
            // waiting text. Both use a localization key with an English fallback.
            if (!DIContainer.Player.SocialEnvironment.LeagueEnvironment.HasJoinedLeague())
            {
                m_WaitingForPlayersLabel.text = DIContainer.GetLocaService().Tr("arena_not_joined", "Play a Battle to join the Action");
            }
            else
            {
                m_WaitingForPlayersLabel.text = DIContainer.GetLocaService().Tr("arena_waiting_for_players", "Waiting for Players...");
            }

            // In the waiting state only the headers for the league level are drawn, so the list
            // area still shows which league it belongs to.
            m_RankingContent.SetHeaders(leagueLevel);

            return;
        }

        m_RankingContent.SetLeagueData(leaderboardScores, participants, playerRankRewards, league, leagueLevel, DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup);
    }

    public void GetAcceptedFriends()
    {
        DIContainerWeb.LogicLayer.GetAcceptedFriends(OnReceivedAcceptedFriends);
    }

    private void OnReceivedAcceptedFriends(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject obj)
    {
        // When the error handler returns false, the answer is not applied and the player's data
        // stays as it was; only an error is logged.
        if (DIContainerWeb.GetAndHandleServerErrors(obj.ServerError) == false)
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching accepted friends: " + obj.ServerError);
            return;
        }

        // The server changes are applied to the player first, and the friend list is updated from
        // the same response afterwards.
        obj.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        DIContainer.Player.SocialEnvironment.UpdateFriends(obj.FriendPublicPlayerDatas);
    }

    public void TabPressed(string tab)
    {
        m_state = tab;
        // The tab string doubles as the animator trigger name, so every value passed in must match
        // a trigger on this object's Animator.
        transform.GetComponent<UnityEngine.Animator>().SetTrigger(tab);

        if (m_state == "Friends")
        {
            LeaderboardScores leaderBoardScores = new LeaderboardScores();

            m_friendRankingContent.SetFriendData(DIContainer.Player.SocialEnvironment.Friends);
        }
        else
        {
            // Uses the same three-entry threshold as SetData, so returning to the group tab shows
            // the waiting state again when there are too few entries.
            if (m_leaderBoardScores == null || m_leaderBoardScores.LeaderBoardEntries == null || m_leaderBoardScores.LeaderBoardEntries.Count < 3)
            {
                transform.GetComponent<UnityEngine.Animator>().SetTrigger("SetWaitingForPlayers");
                if (!DIContainer.Player.SocialEnvironment.LeagueEnvironment.HasJoinedLeague())
                {
                    m_WaitingForPlayersLabel.text = DIContainer.GetLocaService().Tr("arena_not_joined", "Play a Battle to join the Action");
                }
                else
                {
                    m_WaitingForPlayersLabel.text = DIContainer.GetLocaService().Tr("arena_waiting_for_players", "Waiting for Players...");
                }
                return;
            }
        }
    }

    public void ForceReload()
    {
        m_loaded = false;
    }
}
