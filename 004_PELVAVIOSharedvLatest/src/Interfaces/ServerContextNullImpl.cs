/*
 * Stands in for the server context with no server behind it: nothing is sent or stored, and only
 * the Player property holds state. The score submissions and score or competitor fetches report
 * success at once by calling their callback on the caller's thread, with empty strings, zero,
 * nulls or an empty list as results. The remaining requests, from the combined player-and-clan
 * competitor fetch to the end, return without calling any callback they are given. The lock
 * manager is null and the analytics members hand out no-op objects, so code written against the
 * interface can run here without a server.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Misc;

namespace PELVAVIO.Shared.vLatest.Interfaces
{
	public class ServerContextNullImpl : IServerContext
	{
		public IReentrantLockManager GlobalLockManager
		{
			// Gives null, not a lock manager, so any caller that uses the result without checking
			// gets a NullReferenceException.
			get { return null; }
		}

		public void SubmitLeaderboardScoreCallbackRequest(string leagueId, string socialId, long score, SubmitScoreCallback submitScoreCallback)
		{
			// Calls the callback synchronously before returning, with LeagueRequestError.None, an
			// empty string and a score of 0; a null callback throws a NullReferenceException here.
			submitScoreCallback.Invoke(LeagueRequestError.None, "", 0);
		}

		public void SubmitEventPlayerRankingLeaderboardScoreCallbackRequest(string eventSetupNameId, string socialId, long score, SubmitScoreCallback submitScoreCallback)
		{
			submitScoreCallback.Invoke(LeagueRequestError.None, "", 0);
		}

		public void SubmitEventClanRankingLeaderboardScoreCallbackRequest(string eventSetupNameId, string clanId, long scoreDelta, SubmitScoreCallback submitScoreCallback)
		{
			submitScoreCallback.Invoke(LeagueRequestError.None, "", 0);
		}

		public void FetchScoresCallbackRequest(string levelName, List<string> socialIds, FetchScoresCallback fetchScoresCallback)
		{
			// Reports success but passes null for the scores, so the callback has to cope with
			// null rather than an empty collection.
			fetchScoresCallback.Invoke(LeagueRequestError.None, "", null);
		}

		public void FetchEventClanRankingScoresCallbackRequest(string eventSetupNameId, List<string> clanIds, FetchScoresCallback fetchScoresCallback)
		{
			fetchScoresCallback.Invoke(LeagueRequestError.None, "", null);
		}

		public void FetchEventPlayerRankingScoresCallbackRequest(string eventSetupNameId, List<string> socialIds, FetchScoresCallback fetchScoresCallback)
		{
			fetchScoresCallback.Invoke(LeagueRequestError.None, "", null);
		}

		public void FetchEventPlayerAndClanRankingScoresCallbackRequest(string eventSetupNameId, List<string> socialIds, List<string> clanIds, FetchClanAndPlayerScoresCallback fetchScoresCallback)
		{
			// Both result arguments are null, one for player scores and one for clan scores, even
			// though the error is None.
			fetchScoresCallback.Invoke(LeagueRequestError.None, "", null, null);
		}

		public void FetchCompetitorsCallbackRequest(string groupId, string leagueSetupId, string leagueIdentifier, string socialId, SharedGameData.League.LeagueStateSetup currentleagueStateSetup, int rank, int leagueLevel, int maxAmount, FetchCompetitorsCallback competitorsCallback)
		{
			// Unlike the score fetches, this passes a new empty list rather than null, so the
			// callback can iterate the competitors directly; both string arguments are empty.
			competitorsCallback.Invoke("", LeagueRequestError.None, "", new List<string>());
		}

		public void FetchEventPlayerRankingsCompetitorsCallbackRequest(string groupId, string eventSetupNameId, string socialId, int maxAmount, FetchCompetitorsCallback competitorsCallback)
		{
			competitorsCallback.Invoke("", LeagueRequestError.None, "", new List<string>());
		}

		public void FetchEventClanRankingsCompetitorsCallbackRequest(string clanGroupId, string eventSetupNameId, string socialId, int maxAmount, FetchCompetitorsCallback competitorsCallback)
		{
			competitorsCallback.Invoke("", LeagueRequestError.None, "", new List<string>());
		}

		/// <summary>
		/// From here on no method calls its callback, so any continuation passed in never runs and
		/// nothing reports completion.
		/// </summary>
		public void FetchEventPlayerAndClanRankingsCompetitorsCallbackRequest(string groupId, string clanGroupId, string eventSetupNameId, string socialId, int maxAmount, int maxClanAmount, FetchClanAndPlayerCompetitorsCallback competitorsCallback)
		{
		}

		public void GetMatchmakingOpponentsServerCallbackRequest(Dictionary<string, int> matchmakeActionIds, GetMatchmakingOpponentsCallback opponentsCallback)
		{
		}

		public void GetRecommendedClans(string matchmakingStrategy, FetchSpecificPublicClansCallback recommendedClans)
		{
		}

		public void FetchSpecificClans(List<string> clanIds, FetchSpecificClansCallback fetchSpecificClanCallback)
		{
		}

		public void FetchSpecificPublicClans(List<string> clanIds, FetchSpecificPublicClansCallback fetchSpecificClanCallback)
		{
		}

		public void FetchTopRankedClans(int amount, FetchRankedClansCallback fetchSpecificClanCallback)
		{
		}

		public void FetchRankedClansRelativeToClan(string clanId, int amount, FetchRankedClansCallback fetchSpecificClanCallback)
		{
		}

		public void FetchSpecificPublicClansFiltered(ClanSearchFilterRule filterRule, string filter, FetchSpecificPublicClansCallback fetchSpecificClanCallback)
		{
		}

		public void UpdateClanScore(string clanId, int scoreChange, string playerID, UpdateClanContributionCallback updateClanContributionCallback)
		{
		}

		public void RemoveClan(string clanId, RemoveClanCallback removeClanCallback)
		{
		}

		/// <summary>
		/// The join callback is never called, so no JoinClanRequestError is ever reported.
		/// </summary>
		public void JoinMemberToClan(string clanIdToJoin, ClanJoinType joinType, string socialId, Action<SharedDataObjects.ServerRequests.Clan.JoinClanRequestError, string> callback)
		{

		}

		public void SendMessageCallbackRequest(List<string> receiverList, SharedDataObjects.MailboxMessageSharedDataObject message, SendMessageCallback sendMessageCallback)
		{
		}

		public void FetchMessagesCallbackRequest(FetchMessageCallback fetchMessageCallback)
		{
		}

		public void GetRecommendedFriendsCallbackRequest(int amount, string matchmakingActionId, GetRecommendedFriendsCallback recommendedFriendsCallback)
		{
		}

		public void GetFriendPublicDatasCallbackRequest(List<string> friendSocialIdList, GetFriendPublicDatasCallback getFriendPublicDatasCallback)
		{
		}

		/// <summary>
		/// Neither callback nor mainCallback is called, and none of the voucher, price or
		/// payment-history arguments is read or changed.
		/// </summary>
		public void ConsumeRCSVoucher(List<string> voucherID, List<float> voucherReferencePrices, string provider, List<string> consumedVoucherProducts, List<SharedDataObjects.PaymentHistoryElementDataObject> paymentHistoryList, ConsumeVoucherCallback callback, Action<SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject> mainCallback)
		{
		}

		/// <summary>
		/// Does nothing with the message; the same holds for the clan-room variant below.
		/// </summary>
		public void SendGameNotificationToGlobalRoom(SharedDataObjects.MailboxMessageSharedDataObject message)
		{
		}

		public void SendGameNotificationToPlayerClanRoom(SharedDataObjects.MailboxMessageSharedDataObject message)
		{
		}

		/// <summary>
		/// Each read builds a new AnalyticsSystemNullImpl, so two reads give two different objects;
		/// the private setter throws away whatever it is given.
		/// </summary>
		public IAnalyticsSystem AnalyticsSystem { get { return new AnalyticsSystemNullImpl(); } private set { } }
		public IAnalyticsHelper AnalyticsHelper { get { return new AnalyticsHelperNullImpl(); } private set { } }
		/// <summary>
		/// The only member that stores anything: a plain auto-property that stays null until
		/// something assigns it.
		/// </summary>
		public SharedGameData.PlayerSharedGameData Player { get; set; }
	}
}
