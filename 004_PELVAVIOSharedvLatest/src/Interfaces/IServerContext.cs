/*
 * Server context that the shared logic calls for leaderboards, event rankings, clans, mailbox
 * messages, friends and voucher consumption. Every request method returns void, and all of them
 * except the two game notification sends take a callback, so a caller goes on inside that callback
 * and not after the call. The context also exposes a global lock manager, an analytics system and
 * helper, and the current player's shared game data.
 */
using Chimera.Library.Components.Interfaces;
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Misc;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.League;

namespace PELVAVIO.Shared.vLatest.Interfaces
{
    public interface IServerContext
    {
        /// <summary>
        /// Uses SubmitScoreCallback, as do the two event ranking submits below, so one handler can
        /// serve all three.
        /// </summary>
        void SubmitLeaderboardScoreCallbackRequest(string leagueId, string socialId, long score, SubmitScoreCallback submitScoreCallback);        
        void SubmitEventPlayerRankingLeaderboardScoreCallbackRequest(string eventSetupNameId, string socialId, long score, SubmitScoreCallback submitScoreCallback);
        /// <summary>
        /// Unlike the player variant, this one takes a clan id and a value named scoreDelta in
        /// place of a social id and a score.
        /// </summary>
        void SubmitEventClanRankingLeaderboardScoreCallbackRequest(string eventSetupNameId, string clanId, long scoreDelta, SubmitScoreCallback submitScoreCallback);
        void FetchScoresCallbackRequest(string levelName, List<string> socialIds, FetchScoresCallback fetchScoresCallback);
        void FetchEventClanRankingScoresCallbackRequest(string eventSetupNameId, List<string> clanIds, FetchScoresCallback fetchScoresCallback);
        void FetchEventPlayerRankingScoresCallbackRequest(string eventSetupNameId, List<string> socialIds, FetchScoresCallback fetchScoresCallback);
        /// <summary>
        /// Fetches player and clan scores in one request and answers through
        /// FetchClanAndPlayerScoresCallback instead of FetchScoresCallback.
        /// </summary>
        void FetchEventPlayerAndClanRankingScoresCallbackRequest(string eventSetupNameId, List<string> socialIds, List<string> clanIds, FetchClanAndPlayerScoresCallback fetchScoresCallback);
        /// <summary>
        /// Needs the league's group, setup and identifier together with the player's current league
        /// state setup, rank and league level; maxAmount sets how many competitors are requested.
        /// </summary>
        void FetchCompetitorsCallbackRequest(string groupId, string leagueSetupId, string leagueIdentifier, string socialId, LeagueStateSetup currentleagueStateSetup, int rank, int leagueLevel, int maxAmount, FetchCompetitorsCallback competitorsCallback);
        void FetchEventPlayerRankingsCompetitorsCallbackRequest(string groupId, string eventSetupNameId, string socialId, int maxAmount, FetchCompetitorsCallback competitorsCallback);
        void FetchEventClanRankingsCompetitorsCallbackRequest(string clanGroupId, string eventSetupNameId, string socialId, int maxAmount, FetchCompetitorsCallback competitorsCallback);
        /// <summary>
        /// Merges the two competitor fetches above into one call: it takes separate group ids and
        /// amounts for players and clans and answers through a single callback.
        /// </summary>
        void FetchEventPlayerAndClanRankingsCompetitorsCallbackRequest(string groupId, string clanGroupId, string eventSetupNameId, string socialId, int maxAmount, int maxClanAmount, FetchClanAndPlayerCompetitorsCallback competitorsCallback);
        void GetMatchmakingOpponentsServerCallbackRequest(Dictionary<string, int> matchmakeActionIds, GetMatchmakingOpponentsCallback opponentsCallback);
        void GetRecommendedClans(string matchmakingStrategy, FetchSpecificPublicClansCallback recommendedClans);
        /// <summary>
        /// Takes the same kind of id list as FetchSpecificPublicClans but answers through a
        /// different callback type; GetRecommendedClans and the filtered search use the public one.
        /// </summary>
        void FetchSpecificClans(List<string> clanIds, FetchSpecificClansCallback fetchSpecificClanCallback);
        void FetchSpecificPublicClans(List<string> clanIds, FetchSpecificPublicClansCallback fetchSpecificClanCallback);
        void FetchTopRankedClans(int amount, FetchRankedClansCallback fetchSpecificClanCallback);
        void FetchRankedClansRelativeToClan(string clanId, int amount, FetchRankedClansCallback fetchSpecificClanCallback);
        void FetchSpecificPublicClansFiltered(ClanSearchFilterRule filterRule, string filter, FetchSpecificPublicClansCallback fetchSpecificClanCallback);
        /// <summary>
        /// Takes a player id in addition to the clan id, which the UpdateClanContributionRequest
        /// delegate does not, yet reports through the same callback.
        /// </summary>
        void UpdateClanScore(string clanId, int scoreChange, string playerID, UpdateClanContributionCallback updateClanContributionCallback);
        void RemoveClan(string clanId, RemoveClanCallback removeClanCallback);
        /// <summary>
        /// Reports through a plain Action of error and text and not through a named delegate.
        /// </summary>
        void JoinMemberToClan(string clanIdToJoin, ClanJoinType joinType, string socialId, Action<JoinClanRequestError, string> callback);
        void SendMessageCallbackRequest(List<string> receiverList, MailboxMessageSharedDataObject message, SendMessageCallback sendMessageCallback);
        void FetchMessagesCallbackRequest(FetchMessageCallback fetchMessageCallback);
        void GetRecommendedFriendsCallbackRequest(int amount, string matchmakingActionId, GetRecommendedFriendsCallback recommendedFriendsCallback);
        void GetFriendPublicDatasCallbackRequest(List<string> friendSocialIdList, GetFriendPublicDatasCallback getFriendPublicDatasCallback);

        /// <summary>
        /// Takes voucher ids and their reference prices as two lists, plus the consumed products
        /// and the payment history; it has two callbacks: ConsumeVoucherCallback and a main
        /// callback that receives a BuyShopOfferSharedDataObject.
        /// </summary>
        void ConsumeRCSVoucher(List<string> voucherID, List<float> voucherReferencePrices, string provider, List<string> consumedVoucherProducts, List<PaymentHistoryElementDataObject> paymentHistoryList, ConsumeVoucherCallback callback, Action<BuyShopOfferSharedDataObject> mainCallback);
        /// <summary>
        /// These two notification sends take no callback, so the caller gets no result from them.
        /// </summary>
        void SendGameNotificationToGlobalRoom(MailboxMessageSharedDataObject message);

        void SendGameNotificationToPlayerClanRoom(MailboxMessageSharedDataObject message);

        /// <summary>
        /// Getter only, like the analytics members below; only Player also has a setter.
        /// </summary>
        IReentrantLockManager GlobalLockManager { get; }

        IAnalyticsSystem AnalyticsSystem { get; }
        IAnalyticsHelper AnalyticsHelper { get; }
        /// <summary>
        /// The one settable member, so the context's player can be replaced without creating a new
        /// context.
        /// </summary>
        PlayerSharedGameData Player { get; set; }
    }
}
