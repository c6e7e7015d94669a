// Stands in for the game server: the server context 003's rules run in, answered from the players and clans held in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.DotNet.Services.Serializer;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Misc;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;

namespace GameServer
{
    /// <summary>
    /// One player as the server keeps it: the game data, the token issued at its last login, its
    /// daily login calendar and the messages sent to it that it has not fetched yet.
    /// </summary>
    public class PlayerRecord
    {
        public string SocialId;
        public PlayerSharedGameData Player;
        public string Token;
        public DailyLoginSharedDataObject Calendar;
        public readonly List<MailboxMessageSharedDataObject> Inbox = new List<MailboxMessageSharedDataObject>();
    }

    /// <summary>
    /// Everything the server holds, in memory (the players also in the --state file): players by social id (the sign-in id their
    /// login carries) and by token, clans by id, and leaderboards (scores by player or clan id).
    /// </summary>
    public class GameWorld
    {
        public readonly Dictionary<string, PlayerRecord> Players = new Dictionary<string, PlayerRecord>();
        public readonly Dictionary<string, PlayerRecord> PlayersByToken = new Dictionary<string, PlayerRecord>();
        public readonly Dictionary<string, ClanSharedGameData> Clans = new Dictionary<string, ClanSharedGameData>();
        public readonly Dictionary<string, Dictionary<string, long>> Leaderboards = new Dictionary<string, Dictionary<string, long>>();
        public int NextClanId = 1;

        public Dictionary<string, long> Leaderboard(string name)
        {
            Dictionary<string, long> board;
            if (!Leaderboards.TryGetValue(name ?? string.Empty, out board))
            {
                board = new Dictionary<string, long>();
                Leaderboards[name ?? string.Empty] = board;
            }
            return board;
        }
    }

    /// <summary>
    /// The context of one request: the requesting player, and the callback requests of 003
    /// answered at once from the world. Leaderboards rank by score among the ids asked for;
    /// league and event groups hold every known player (the asking one first) up to the size
    /// asked for, and event clan groups every clan; matchmaking and recommended friends pick
    /// other players. Messages sent to a player wait in its inbox until it fetches them. There is
    /// no billing behind the server, so no voucher is ever valid. Game notifications are posted in
    /// the chat server's global room or the player's clan room.
    /// </summary>
    public class InMemoryServerContext : IServerContext
    {
        private readonly GameServerHost m_host;
        private readonly GameWorld m_world;

        public InMemoryServerContext(GameServerHost host, PlayerRecord record)
        {
            m_host = host;
            m_world = host.World;
            Record = record;
            Player = record.Player;
        }

        public PlayerRecord Record { get; private set; }

        public PlayerSharedGameData Player { get; set; }

        public IReentrantLockManager GlobalLockManager
        {
            get { return null; }
        }

        public IAnalyticsSystem AnalyticsSystem { get; } = new AnalyticsSystemNullImpl();
        public IAnalyticsHelper AnalyticsHelper { get; } = new AnalyticsHelperNullImpl();

        #region leaderboards

        public void SubmitLeaderboardScoreCallbackRequest(string leagueId, string socialId, long score, SubmitScoreCallback submitScoreCallback)
        {
            m_world.Leaderboard(leagueId)[socialId] = score;
            submitScoreCallback(LeagueRequestError.None, string.Empty, score);
        }

        public void SubmitEventPlayerRankingLeaderboardScoreCallbackRequest(string eventSetupNameId, string socialId, long score, SubmitScoreCallback submitScoreCallback)
        {
            SubmitLeaderboardScoreCallbackRequest(PlayerBoard(eventSetupNameId), socialId, score, submitScoreCallback);
        }

        public void SubmitEventClanRankingLeaderboardScoreCallbackRequest(string eventSetupNameId, string clanId, long scoreDelta, SubmitScoreCallback submitScoreCallback)
        {
            Dictionary<string, long> board = m_world.Leaderboard(ClanBoard(eventSetupNameId));
            long score;
            board.TryGetValue(clanId, out score);
            board[clanId] = score + scoreDelta;
            submitScoreCallback(LeagueRequestError.None, string.Empty, score + scoreDelta);
        }

        public void FetchScoresCallbackRequest(string levelName, List<string> socialIds, FetchScoresCallback fetchScoresCallback)
        {
            fetchScoresCallback(LeagueRequestError.None, string.Empty, Scores(levelName, levelName, socialIds));
        }

        public void FetchEventClanRankingScoresCallbackRequest(string eventSetupNameId, List<string> clanIds, FetchScoresCallback fetchScoresCallback)
        {
            fetchScoresCallback(LeagueRequestError.None, string.Empty, Scores(ClanBoard(eventSetupNameId), eventSetupNameId, clanIds));
        }

        public void FetchEventPlayerRankingScoresCallbackRequest(string eventSetupNameId, List<string> socialIds, FetchScoresCallback fetchScoresCallback)
        {
            fetchScoresCallback(LeagueRequestError.None, string.Empty, Scores(PlayerBoard(eventSetupNameId), eventSetupNameId, socialIds));
        }

        public void FetchEventPlayerAndClanRankingScoresCallbackRequest(string eventSetupNameId, List<string> socialIds, List<string> clanIds, FetchClanAndPlayerScoresCallback fetchScoresCallback)
        {
            fetchScoresCallback(LeagueRequestError.None, string.Empty, Scores(PlayerBoard(eventSetupNameId), eventSetupNameId, socialIds),
                Scores(ClanBoard(eventSetupNameId), eventSetupNameId, clanIds));
        }

        public void FetchCompetitorsCallbackRequest(string groupId, string leagueSetupId, string leagueIdentifier, string socialId, LeagueStateSetup currentleagueStateSetup, int rank, int leagueLevel, int maxAmount, FetchCompetitorsCallback competitorsCallback)
        {
            competitorsCallback(Group(groupId, "league_" + leagueIdentifier), LeagueRequestError.None, string.Empty, Members(socialId, maxAmount));
        }

        public void FetchEventPlayerRankingsCompetitorsCallbackRequest(string groupId, string eventSetupNameId, string socialId, int maxAmount, FetchCompetitorsCallback competitorsCallback)
        {
            competitorsCallback(Group(groupId, PlayerBoard(eventSetupNameId)), LeagueRequestError.None, string.Empty, Members(socialId, maxAmount));
        }

        public void FetchEventClanRankingsCompetitorsCallbackRequest(string clanGroupId, string eventSetupNameId, string socialId, int maxAmount, FetchCompetitorsCallback competitorsCallback)
        {
            competitorsCallback(Group(clanGroupId, ClanBoard(eventSetupNameId)), LeagueRequestError.None, string.Empty, ClanIds(maxAmount));
        }

        public void FetchEventPlayerAndClanRankingsCompetitorsCallbackRequest(string groupId, string clanGroupId, string eventSetupNameId, string socialId, int maxAmount, int maxClanAmount, FetchClanAndPlayerCompetitorsCallback competitorsCallback)
        {
            competitorsCallback(Group(groupId, PlayerBoard(eventSetupNameId)), Group(clanGroupId, ClanBoard(eventSetupNameId)), LeagueRequestError.None, string.Empty,
                Members(socialId, maxAmount), ClanIds(maxClanAmount));
        }

        public void GetMatchmakingOpponentsServerCallbackRequest(Dictionary<string, int> matchmakeActionIds, GetMatchmakingOpponentsCallback opponentsCallback)
        {
            var opponents = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, int> action in matchmakeActionIds)
            {
                opponents[action.Key] = OtherPlayers().Take(action.Value).ToList();
            }
            opponentsCallback(GetPvPOpponentError.None, string.Empty, opponents);
        }

        private static string PlayerBoard(string eventSetupNameId)
        {
            return "event_players_" + eventSetupNameId;
        }

        private static string ClanBoard(string eventSetupNameId)
        {
            return "event_clans_" + eventSetupNameId;
        }

        private static string Group(string groupId, string board)
        {
            return string.IsNullOrEmpty(groupId) ? "group_" + board : groupId;
        }

        private LeaderboardScores Scores(string board, string levelName, List<string> ids)
        {
            Dictionary<string, long> scores = m_world.Leaderboard(board);
            List<string> ranked = (ids ?? new List<string>()).Distinct().OrderByDescending(id => scores.ContainsKey(id) ? scores[id] : 0).ToList();
            return new LeaderboardScores
            {
                LevelName = levelName,
                LeaderBoardEntries = ranked.Select((id, i) => new LeaderBoardScore { Rank = i + 1, UniqueId = id, Points = scores.ContainsKey(id) ? scores[id] : 0 }).ToList()
            };
        }

        private List<string> Members(string socialId, int maxAmount)
        {
            var members = new List<string> { socialId };
            members.AddRange(m_world.Players.Keys.Where(id => id != socialId));
            return members.Take(maxAmount > 0 ? maxAmount : members.Count).ToList();
        }

        private List<string> ClanIds(int maxAmount)
        {
            return m_world.Clans.Keys.Take(maxAmount > 0 ? maxAmount : m_world.Clans.Count).ToList();
        }

        private IEnumerable<string> OtherPlayers()
        {
            return m_world.Players.Keys.Where(id => id != Record.SocialId);
        }

        #endregion

        #region clans

        public void GetRecommendedClans(string matchmakingStrategy, FetchSpecificPublicClansCallback recommendedClans)
        {
            recommendedClans(FetchClanRequestError.None, string.Empty,
                m_world.Clans.Values.Where(c => !c.IsMember(Record.SocialId) && !c.HasReachedMaxMembers(m_host.Values)).Select(c => c.Data.PublicClanData).ToList());
        }

        public void FetchSpecificClans(List<string> clanIds, FetchSpecificClansCallback fetchSpecificClanCallback)
        {
            fetchSpecificClanCallback(FetchClanRequestError.None, string.Empty, FindClans(clanIds).Select(c => c.Data).ToList());
        }

        public void FetchSpecificPublicClans(List<string> clanIds, FetchSpecificPublicClansCallback fetchSpecificClanCallback)
        {
            fetchSpecificClanCallback(FetchClanRequestError.None, string.Empty, FindClans(clanIds).Select(c => c.Data.PublicClanData).ToList());
        }

        public void FetchTopRankedClans(int amount, FetchRankedClansCallback fetchSpecificClanCallback)
        {
            fetchSpecificClanCallback(FetchClanRequestError.None, string.Empty, RankedClans().Take(amount).ToList());
        }

        public void FetchRankedClansRelativeToClan(string clanId, int amount, FetchRankedClansCallback fetchSpecificClanCallback)
        {
            List<ClanRankEntry> ranked = RankedClans();
            int index = ranked.FindIndex(r => r.Clan.ID == clanId);
            if (index < 0)
            {
                fetchSpecificClanCallback(FetchClanRequestError.ClanNotFound, "No clan " + clanId, new List<ClanRankEntry>());
                return;
            }
            fetchSpecificClanCallback(FetchClanRequestError.None, string.Empty, ranked.Skip(Math.Max(0, index - amount / 2)).Take(amount).ToList());
        }

        public void FetchSpecificPublicClansFiltered(ClanSearchFilterRule filterRule, string filter, FetchSpecificPublicClansCallback fetchSpecificClanCallback)
        {
            Func<string, bool> matches;
            switch (filterRule)
            {
                case ClanSearchFilterRule.StartsWithIgnoreCase:
                    matches = name => name.StartsWith(filter ?? string.Empty, StringComparison.OrdinalIgnoreCase);
                    break;
                case ClanSearchFilterRule.ContainsIgnoreCase:
                    matches = name => name.IndexOf(filter ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
                    break;
                default:
                    matches = name => string.Equals(name, filter, StringComparison.OrdinalIgnoreCase);
                    break;
            }
            fetchSpecificClanCallback(FetchClanRequestError.None, string.Empty,
                m_world.Clans.Values.Where(c => matches(c.Data.Name ?? string.Empty)).Select(c => c.Data.PublicClanData).ToList());
        }

        public void UpdateClanScore(string clanId, int scoreChange, string playerID, UpdateClanContributionCallback updateClanContributionCallback)
        {
            ClanSharedGameData clan;
            if (!m_world.Clans.TryGetValue(clanId ?? string.Empty, out clan))
            {
                updateClanContributionCallback(FetchClanRequestError.ClanNotFound, "No clan " + clanId);
                return;
            }
            clan.AddScore(scoreChange, playerID, m_host.Inventory, m_host.Loot, m_host.Shop, m_host.Balancing.GetBalancingDataProvider<TimerBalancingData>(), m_host.Values);
            updateClanContributionCallback(FetchClanRequestError.None, string.Empty);
        }

        public void RemoveClan(string clanId, RemoveClanCallback removeClanCallback)
        {
            bool removed = m_world.Clans.Remove(clanId ?? string.Empty);
            removeClanCallback(removed ? RemoveClanRequestError.None : RemoveClanRequestError.ClanNotFound, removed ? string.Empty : "No clan " + clanId);
        }

        /// <summary>
        /// The member joins through 003's JoinClan in its own context; an unknown clan reaches
        /// JoinClan as none, which answers NoValidClan.
        /// </summary>
        public void JoinMemberToClan(string clanIdToJoin, ClanJoinType joinType, string socialId, Action<JoinClanRequestError, string> callback)
        {
            PlayerRecord member;
            if (!m_world.Players.TryGetValue(socialId ?? string.Empty, out member))
            {
                callback(JoinClanRequestError.NoValidClan, "No player " + socialId);
                return;
            }
            ClanSharedGameData clan;
            m_world.Clans.TryGetValue(clanIdToJoin ?? string.Empty, out clan);
            IServerContext context = member == Record ? this : new InMemoryServerContext(m_host, member);
            m_host.Logic.ServerLogicClan.JoinClan(context, clan, joinType, callback);
        }

        private IEnumerable<ClanSharedGameData> FindClans(List<string> clanIds)
        {
            return (clanIds ?? new List<string>()).Where(id => id != null && m_world.Clans.ContainsKey(id)).Select(id => m_world.Clans[id]);
        }

        private List<ClanRankEntry> RankedClans()
        {
            return m_world.Clans.Values.OrderByDescending(c => c.Data.XpTotal)
                .Select((c, i) => new ClanRankEntry { ClanRank = (uint)(i + 1), Clan = c.Data.PublicClanData }).ToList();
        }

        #endregion

        #region messages and friends

        /// <summary>
        /// Each known receiver gets its own copy of the message in its inbox; unknown receivers
        /// are skipped.
        /// </summary>
        public void SendMessageCallbackRequest(List<string> receiverList, MailboxMessageSharedDataObject message, SendMessageCallback sendMessageCallback)
        {
            foreach (string receiver in receiverList ?? new List<string>())
            {
                PlayerRecord record;
                if (m_world.Players.TryGetValue(receiver ?? string.Empty, out record))
                {
                    record.Inbox.Add(m_host.Serializer.DeserializeFromBytes<MailboxMessageSharedDataObject>(m_host.Serializer.SerializeToBytes(message)));
                }
            }
            sendMessageCallback(SocialChangeError.None, string.Empty);
        }

        /// <summary>
        /// Hands over and empties the player's inbox. There are no server broadcasts.
        /// </summary>
        public void FetchMessagesCallbackRequest(FetchMessageCallback fetchMessageCallback)
        {
            List<IMailboxMessageSharedGameData> messages = Record.Inbox
                .Select(m => m_host.Logic.ServerLogicMessages.GenerateMailboxMessageSharedGameDataFromInstance(this, m)).ToList();
            Record.Inbox.Clear();
            fetchMessageCallback(SocialChangeError.None, string.Empty, messages, new List<ServerBroadcastMessageSharedDataObject>());
        }

        public void GetRecommendedFriendsCallbackRequest(int amount, string matchmakingActionId, GetRecommendedFriendsCallback recommendedFriendsCallback)
        {
            List<string> friends = Player.SocialEnvironment.Data.AcceptedFriendIds ?? new List<string>();
            recommendedFriendsCallback(FetchFriendError.None, string.Empty, OtherPlayers().Where(id => !friends.Contains(id)).Take(amount).ToList());
        }

        public void GetFriendPublicDatasCallbackRequest(List<string> friendSocialIdList, GetFriendPublicDatasCallback getFriendPublicDatasCallback)
        {
            getFriendPublicDatasCallback(FetchFriendError.None, string.Empty, m_host.PublicPlayers(friendSocialIdList));
        }

        public void SendGameNotificationToGlobalRoom(MailboxMessageSharedDataObject message)
        {
            PostGameNotification(GameServerHost.GlobalChatRoom, message);
        }

        /// <summary>
        /// A player in no clan has no clan room: the notification goes to the log only.
        /// </summary>
        public void SendGameNotificationToPlayerClanRoom(MailboxMessageSharedDataObject message)
        {
            ClanSharedGameData clan = m_host.Clan(this);
            if (clan == null)
            {
                m_host.Logger.Log(GetType(), "Notification for the clan room (the player is in no clan): " + message.NameId);
                return;
            }
            PostGameNotification(clan.Data.ChatRoomName, message);
        }

        /// <summary>
        /// Posts the notification in the room as the client's chat reads one: "[gamenotification]"
        /// and the message written with the serializer of the client's player prefs.
        /// </summary>
        private void PostGameNotification(string room, MailboxMessageSharedDataObject message)
        {
            m_host.Chat.Post(room + "@" + GameServerHost.ChatConferenceHost, "[gamenotification]" + new StringSerializerProtoBufPrecompiledImpl().Serialize(message));
            m_host.Logger.ForceLog(GetType(), "Notification in the chat room " + room + ": " + message.NameId);
        }

        #endregion

        /// <summary>
        /// Billing is not rebuilt and nothing is paid: no voucher is valid, so every voucher
        /// comes back unconsumed and no offer is bought.
        /// </summary>
        public void ConsumeRCSVoucher(List<string> voucherID, List<float> voucherReferencePrices, string provider, List<string> consumedVoucherProducts, List<PaymentHistoryElementDataObject> paymentHistoryList, ConsumeVoucherCallback callback, Action<BuyShopOfferSharedDataObject> mainCallback)
        {
            callback(this, false, new List<string>(), voucherReferencePrices, provider, consumedVoucherProducts, paymentHistoryList, mainCallback);
        }
    }
}
