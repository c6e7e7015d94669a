/*
 * Each nested class is one server request of OnlineLogicLayer, written as a state object that
 * derives from BaseState. The constructor stores the call's arguments and a typed callback. Start
 * builds the request DTO from those fields and stops if m_owner.ValidateDto rejects it. Otherwise
 * it pairs the request with the callback on the owner and enqueues it on the owner's shared web
 * service client for m_serverUrl. The reply comes back through the matching On...ResponseDTO
 * override, which passes the stored callback, the timeout flag, the status code and a selector for
 * one part of the response to ForwardResponseAndSetStateToLoggedIn.
 */
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.DTO.Clan;

namespace Assets.Scripts.Logic
{
    internal partial class OnlineLogicLayer : ILogicLayer
    {
        private partial class GetAcceptedFriendsState : BaseState
        {
            /// <summary>
            /// Builds a parameterless accepted-friends request and sends it through the same
            /// validate, register and enqueue sequence that every state below uses.
            /// </summary>
            public override void Start()
            {
                var req = new GetAcceptedFriendsRequestDTO();

                // When validation fails, Start returns before anything is registered or enqueued,
                // so no request reaches the web service client for this call.
                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                // The request is paired with m_callback here, before it is handed to the web
                // service client on the next statement; both calls receive the same req instance.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                // The URL and client are owned by the OnlineLogicLayer instance and shared by
                // every state. AddEssentialHeaders is given null rather than a header collection
                // built by the state.
                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// The callback parameter is not used; the reply goes to the stored m_callback, and the
            /// lambda picks FetchFriendsSharedData out of the response for it.
            /// </summary>
            public override void OnGetAcceptedFriendsResponseDTO(GetAcceptedFriendsRequestDTO req, GetAcceptedFriendsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.FetchFriendsSharedData);
            }
        }

        /// <summary>
        /// Requests data for a given set of competitors within one league, identified by both a
        /// league identifier and a league setup id.
        /// </summary>
        private class GetCompetitorsState : BaseState
        {
            private readonly Action<FetchCompetitorsRequestSharedDataObject> m_callback;
            /// <summary>
            /// Holds the caller's list instance itself, not a copy, so any change the caller makes
            /// before Start runs also appears in the request.
            /// </summary>
            private readonly List<string> m_competitorIds;
            private readonly string m_leagueIdentifier;
            private readonly string m_leagueSetupId;

            public GetCompetitorsState(OnlineLogicLayer owner, List<string> competitorIds, string leagueIdentifier, string leagueSetupId,
                Action<FetchCompetitorsRequestSharedDataObject> callback) : base(owner)
            {
                m_competitorIds = competitorIds;
                m_leagueIdentifier = leagueIdentifier;
                m_leagueSetupId = leagueSetupId;
                m_callback = callback;
            }

            /// <summary>
            /// Copies the three stored values into the request unchanged. Whether empty or null
            /// values are accepted is left to ValidateDto.
            /// </summary>
            public override void Start()
            {
                var req = new GetCompetitorsRequestDTO
                {
                    CompetitorIds = m_competitorIds,
                    LeagueIdentifier = m_leagueIdentifier,
                    LeagueSetupId = m_leagueSetupId
                };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// Hands FetchCompetitorsRequestSharedData from the response, together with the timeout
            /// and status code, to the helper along with the competitor callback.
            /// </summary>
            public override void OnGetCompetitorsResponseDTO(GetCompetitorsRequestDTO req, GetCompetitorsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.FetchCompetitorsRequestSharedData);
            }
        }

        /// <summary>
        /// Asks for the current league setup. The request takes no parameters, so the state stores
        /// only the callback.
        /// </summary>
        private class GetCurrentLeagueSetupState : BaseState
        {
            private readonly Action<FinishLeagueSharedDataObject> m_callback;

            public GetCurrentLeagueSetupState(OnlineLogicLayer owner, Action<FinishLeagueSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            /// <summary>
            /// Same sequence as the other states: build, validate, register with the callback, then
            /// enqueue.
            /// </summary>
            public override void Start()
            {
                var req = new GetCurrentLeagueSetupRequestDTO();

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// The selector returns FinishLeagueSharedData, the member whose type matches the
            /// Action&lt;FinishLeagueSharedDataObject&gt; stored by the constructor.
            /// </summary>
            public override void OnGetCurrentLeagueSetupResponseDTO(GetCurrentLeagueSetupRequestDTO req, GetCurrentLeagueSetupResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.FinishLeagueSharedData);
            }
        }

        /// <summary>
        /// Fetches the daily login calendar. The type names use the spelling Calender, and the code
        /// must match them exactly as written.
        /// </summary>
        private class GetDailyLoginCalendarState : BaseState
        {
            private readonly Action<UpdateDailyLoginCalenderSharedDataObject> m_callback;

            public GetDailyLoginCalendarState(OnlineLogicLayer owner, Action<UpdateDailyLoginCalenderSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            /// <summary>
            /// The request carries no fields. Only the callback distinguishes one call from
            /// another.
            /// </summary>
            public override void Start()
            {
                var req = new GetDailyLoginCalendarRequestDTO();

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// Forwards UpdateDailyLoginCalenderSharedData to the stored callback through the
            /// shared helper.
            /// </summary>
            public override void OnGetDailyLoginCalendarResponseDTO(GetDailyLoginCalendarRequestDTO req, GetDailyLoginCalendarResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.UpdateDailyLoginCalenderSharedData);
            }
        }

        /// <summary>
        /// Requests PvP opponents for a league. A single boolean selects the free variant of the
        /// request.
        /// </summary>
        private class GetLeaguePvPOpponentsState : BaseState
        {
            private readonly Action<GetLeaguePvPOpponentsSharedDataObject> m_callback;
            /// <summary>
            /// Stored once by the constructor and copied into IsFree when Start builds the request.
            /// It cannot change between construction and sending.
            /// </summary>
            private readonly bool m_isFree;

            public GetLeaguePvPOpponentsState(OnlineLogicLayer owner, bool isFree, Action<GetLeaguePvPOpponentsSharedDataObject> callback)
                : base(owner)
            {
                m_isFree = isFree;
                m_callback = callback;
            }

            /// <summary>
            /// Only IsFree is set on the request. Everything else the request needs comes from the
            /// owner's registration and headers.
            /// </summary>
            public override void Start()
            {
                var req = new GetLeaguePvPOpponentsRequestDTO { IsFree = m_isFree };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// Passes GetLeaguePvPOpponentsSharedData from the response to the callback stored by
            /// the constructor.
            /// </summary>
            public override void OnGetLeaguePvPOpponentsResponseDTO(GetLeaguePvPOpponentsRequestDTO req, GetLeaguePvPOpponentsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.GetLeaguePvPOpponentsSharedData);
            }
        }

        /// <summary>
        /// Looks up chat-related player data for a list of sender ids.
        /// </summary>
        private class GetPlayerChatDataState : BaseState
        {
            /// <summary>
            /// This is the caller's list reference, assigned unchanged to SenderIds in Start.
            /// </summary>
            private readonly List<string> m_senderIds;
            private readonly Action<PlayerChatInfoSharedDataObject> m_callback;

            public GetPlayerChatDataState(OnlineLogicLayer owner, List<string> senderIds, Action<PlayerChatInfoSharedDataObject> callback)
                : base(owner)
            {
                m_senderIds = senderIds;
                m_callback = callback;
            }

            /// <summary>
            /// An empty or null sender list is not handled here; ValidateDto is the only gate
            /// before the request is registered and sent.
            /// </summary>
            public override void Start()
            {
                var req = new GetPlayerChatDataRequestDTO { SenderIds = m_senderIds };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// The selector picks PlayerChatInfo, whose type matches the
            /// Action&lt;PlayerChatInfoSharedDataObject&gt; held by this state.
            /// </summary>
            public override void OnGetPlayerChatDataResponseDTO(GetPlayerChatDataRequestDTO req, GetPlayerChatDataResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.PlayerChatInfo);
            }
        }

        /// <summary>
        /// Asks the server for recommended clans. The request has no parameters.
        /// </summary>
        private class GetRecommendedClansState : BaseState
        {
            private readonly Action<FetchSpecificPublicClansSharedDataObject> m_callback;

            public GetRecommendedClansState(OnlineLogicLayer owner, Action<FetchSpecificPublicClansSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            /// <summary>
            /// Follows the shared sequence; if validation fails, m_callback is handed to
            /// ValidateDto and nothing is enqueued.
            /// </summary>
            public override void Start()
            {
                var req = new GetRecommendedClansRequestDTO();

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// Maps the response to FetchSpecificPublicClansSharedData for the clan callback.
            /// </summary>
            public override void OnGetRecommendedClansResponseDTO(GetRecommendedClansRequestDTO req, GetRecommendedClansResponseDTO res, bool timeout,
                int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.FetchSpecificPublicClansSharedData);
            }
        }

        /// <summary>
        /// Requests friend recommendations built from social network ids plus two count limits.
        /// </summary>
        private class GetRecommendedFriendsState : BaseState
        {
            private readonly Action<FetchFriendsSharedDataObject> m_callback;
            private readonly List<string> m_socialNetworkFriendsIds;
            /// <summary>
            /// Stored unchanged and sent as MatchmakedFriendsAmount. This state applies no range
            /// check of its own.
            /// </summary>
            private readonly int m_matchmakedFriendsAmount;
            /// <summary>
            /// Sent as MaxSummedAmount. Nothing here relates it to the other amount or to the list
            /// length, so any such rule lives outside this class.
            /// </summary>
            private readonly int m_maxSummedAmount;

            public GetRecommendedFriendsState(OnlineLogicLayer owner, List<string> socialNetworkFriendsIds, int matchmakedFriendsAmount, int maxSummedAmount, Action<FetchFriendsSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
                m_socialNetworkFriendsIds = socialNetworkFriendsIds;
                m_matchmakedFriendsAmount = matchmakedFriendsAmount;
                m_maxSummedAmount = maxSummedAmount;
            }

            /// <summary>
            /// Copies all three inputs into the request. The list goes by reference, so request and
            /// state share one instance.
            /// </summary>
            public override void Start()
            {
                var req = new GetRecommendedFriendsRequestDTO
                {
                    SocialNetworkFriendsIds = m_socialNetworkFriendsIds,
                    MatchmakedFriendsAmount = m_matchmakedFriendsAmount,
                    MaxSummedAmount = m_maxSummedAmount,
                };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// Uses the same selector as GetAcceptedFriendsState and GetSpecificFriendsState,
            /// because all three responses expose FetchFriendsSharedData of the same type.
            /// </summary>
            public override void OnGetRecommendedFriendsResponseDTO(GetRecommendedFriendsRequestDTO req, GetRecommendedFriendsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.FetchFriendsSharedData);
            }
        }

        /// <summary>
        /// Requests friend data for an explicit list of social ids.
        /// </summary>
        private class GetSpecificFriendsState : BaseState
        {
            private readonly Action<FetchFriendsSharedDataObject> m_callback;
            /// <summary>
            /// Assigned unchanged to SocialIds in Start; the list is shared with the caller.
            /// </summary>
            private readonly List<string> m_socialIds;

            public GetSpecificFriendsState(OnlineLogicLayer owner, List<string> socialIds,
                Action<FetchFriendsSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
                m_socialIds = socialIds;
            }

            /// <summary>
            /// Builds a request with SocialIds and then runs the usual validate, register and
            /// enqueue steps.
            /// </summary>
            public override void Start()
            {
                var req = new GetSpecificFriendsRequestDTO { SocialIds = m_socialIds };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// Forwards FetchFriendsSharedData to the callback, as the other friend states do.
            /// </summary>
            public override void OnGetSpecificFriendsResponseDTO(GetSpecificFriendsRequestDTO req, GetSpecificFriendsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.FetchFriendsSharedData);
            }
        }

        /// <summary>
        /// Sends a request to raise the inventory limit. The request itself carries no amount or
        /// other parameters.
        /// </summary>
        private class IncreaseInventoryLimitState : BaseState
        {
            private readonly Action<InventoryIncreaseSharedDataObject> m_callback;

            public IncreaseInventoryLimitState(OnlineLogicLayer owner, Action<InventoryIncreaseSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            /// <summary>
            /// Same sequence as the other states; the callback alone carries the outcome back to
            /// the caller.
            /// </summary>
            public override void Start()
            {
                var req = new IncreaseInventoryLimitRequestDTO();

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// Passes InventoryIncreaseSharedData from the response, with timeout and status code,
            /// to the helper.
            /// </summary>
            public override void OnIncreaseInventoryLimitResponseDTO(IncreaseInventoryLimitRequestDTO req, IncreaseInventoryLimitResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.InventoryIncreaseSharedData);
            }
        }

        /// <summary>
        /// Sends an instant currency purchase for a currency type and an amount.
        /// </summary>
        private class InstantBuyCurrencyState : BaseState
        {
            private readonly Action<GenericSharedDataObject> m_callback;
            /// <summary>
            /// The currency type is a plain string, copied unchanged into CurrencyType. This state
            /// performs no checks on it.
            /// </summary>
            private readonly string m_currencyType;
            /// <summary>
            /// Sent as CurrencyAmount; zero or negative values pass through unchanged unless
            /// ValidateDto rejects them.
            /// </summary>
            private readonly int m_currencyAmount;

            public InstantBuyCurrencyState(OnlineLogicLayer owner, string currencyType, int currencyAmount, Action<GenericSharedDataObject> callback) : base(owner)
            {
                m_currencyType = currencyType;
                m_currencyAmount = currencyAmount;
                m_callback = callback;
            }

            /// <summary>
            /// Builds the purchase request from both stored values. After that it follows the same
            /// validate, register and enqueue sequence.
            /// </summary>
            public override void Start()
            {
                var req = new InstantBuyCurrencyRequestDTO { CurrencyType = m_currencyType, CurrencyAmount = m_currencyAmount };

                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                m_owner.m_webServiceClient.Enqueue(
                    m_owner.m_serverUrl,
                    m_owner.AddEssentialHeaders(null),
                    1,
                    false,
                    req);
            }

            /// <summary>
            /// Unlike the other states, the callback receives the generic GenericSharedData member
            /// rather than a type specific to this request.
            /// </summary>
            public override void OnInstantBuyCurrencyResponseDTO(InstantBuyCurrencyRequestDTO req, InstantBuyCurrencyResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.GenericSharedData);
            }
        }
    }
}
