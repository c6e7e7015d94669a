/*
 * Holds request states of the online logic layer, one per server operation, together with the
 * listener that routes responses back to them. A state's Start builds a request DTO and validates
 * it, returning early if validation fails. Otherwise it gives the DTO and a callback to the owner
 * and queues the web call. The matching On...Response override then passes a slice of the response
 * to the stored callback, mostly through ForwardResponseAndSetStateToLoggedIn, or moves the owner
 * to logged-in idle. GenericResponseListener pairs each incoming response with the oldest pending
 * request and callback and records round-trip times. The token state reads and writes the owner's
 * m_appJustResumed, m_chimeraAccessToken and m_lastChimeraAccessTokenRefreshTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.DTO.Misc;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using UnityEngine;
using Chimera.Library.Components.DotNet.Types;

namespace Assets.Scripts.Logic
{
    /// <summary>
    ///     The logic layer for Online mode, it uses web services.
    /// </summary>
    internal partial class OnlineLogicLayer : ILogicLayer
    {
        private partial class StartCombatState : BaseState
        {
            /// <summary>
            /// Hands CombatStartSharedData to the state's stored m_callback; the per-request
            /// callback argument is not used here, as in the other handlers of this file.
            /// </summary>
            public override void OnCombatStartResponse(WaveSetupRequestDTO req, WaveSetupResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.CombatStartSharedData);
            }
        }

        /// <summary>
        /// Asks the server to start an evolve quest for one flocker on the branch given by
        /// m_branchIndex, and returns StartEvolveFlockerQuestSharedData to the caller.
        /// </summary>
        private class StartEvolveFlockerQuestState : BaseState
        {
            private readonly Action<StartEvolveFlockerQuestSharedDataObject> m_callback;
            private readonly FlockerSharedGameData m_evolvableFlocker;
            private readonly int m_branchIndex;

            public StartEvolveFlockerQuestState(OnlineLogicLayer owner, FlockerSharedGameData evolvableFlocker, int branchIndex, Action<StartEvolveFlockerQuestSharedDataObject> callback) : base(owner)
            {
                m_evolvableFlocker = evolvableFlocker;
                m_branchIndex = branchIndex;
                m_callback = callback;
            }

            public override void Start()
            {
                // The flocker is referenced only by Data.UniqueId; a null m_evolvableFlocker
                // throws here, before validation runs.
                var request = new StartEvolveFlockerQuestRequestDTO
                {
                    BranchIndex = m_branchIndex,
                    FlockerUniqueId = m_evolvableFlocker.Data.UniqueId
                };

                // A false result ends Start before anything is registered or sent, so no response
                // handler runs for this state.
                var validationResult = m_owner.ValidateDto(request, m_callback);
                if (!validationResult)
                    return;

                // Runs before the web-service Enqueue below, so the DTO and its callback are with
                // the owner before any response can arrive.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                // Every state in this file sends with these same arguments; only the request DTO
                // differs.
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, request);
            }

            public override void OnStartEvolveFlockerQuestResponseDTO(StartEvolveFlockerQuestRequestDTO req, StartEvolveFlockerQuestResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.StartEvolveFlockerQuestSharedData);
            }
        }

        /// <summary>
        /// Submits an empty matchmaking request and signals completion to a parameterless callback.
        /// </summary>
        private class SubmitMatchmakingParametersState : BaseState
        {
            private readonly Action<object> m_callback;

            public SubmitMatchmakingParametersState(OnlineLogicLayer owner, Action callback) : base(owner)
            {
                // Wraps the caller's parameterless Action and discards the argument, so the caller
                // learns only that the operation ended, never its result.
                m_callback = _ => callback();
            }

            public override void Start()
            {
                var request = new SubmitMatchmakingParametersRequestDTO();

                // Adapts the Action<object> to the GenericSharedDataObject callback type that
                // ValidateDto is given here.
                var validationResult = m_owner.ValidateDto(request, (GenericSharedDataObject o) => m_callback(o));
                if (!validationResult)
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, request);
            }

            public override void OnSubmitMatchmakingParametersResponseDTO(SubmitMatchmakingParametersRequestDTO req, SubmitMatchmakingParametersResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // The error handler passed here is empty, so the caller's callback is reached
                // through the call below, whatever the result.
                m_owner.ServerOperationResultAndStatusCodeToNetworkError(res, timeout, statusCode,
                    _ => {});

                // The callback always receives null, on success or failure alike, and only then is
                // the layer moved to idle.
                m_owner.InvokeCallbackSafely<GenericSharedDataObject>(o => m_callback(o), null);
                m_owner.ChangeToLoggedInIdleState();
            }
        }

        /// <summary>
        /// Sends the data of one NPC item to the server and forwards the response's
        /// GenericSharedData.
        /// </summary>
        private class TalkWithNpcFlockerState : BaseState
        {
            private readonly NpcItemSharedGameData m_npcItem;
            private readonly Action<GenericSharedDataObject> m_callback;

            public TalkWithNpcFlockerState(OnlineLogicLayer owner, NpcItemSharedGameData npcItem, Action<GenericSharedDataObject> callback) : base(owner)
            {
                m_npcItem = npcItem;
                m_callback = callback;
            }

            public override void Start()
            {
                // A null m_npcItem throws when .Data is read here, before validation.
                var request = new TalkWithNpcFlockerRequestDTO
                {
                    NpcItemData = m_npcItem.Data
                };

                var validationResult = m_owner.ValidateDto(request, m_callback);
                if (!validationResult)
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, request);
            }

            public override void OnTalkWithNpcFlockerResponseDTO(TalkWithNpcFlockerRequestDTO req, TalkWithNpcFlockerResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.GenericSharedData);
            }
        }

        /// <summary>
        /// Requests an update of clan event tasks, with no parameters, and forwards
        /// FetchClanSharedData to the caller.
        /// </summary>
        private class UpdateClanEventTasksState : BaseState
        {
            private readonly Action<FetchClanSharedDataObject> m_callback;
            private readonly string m_goldmineName;

            public UpdateClanEventTasksState(OnlineLogicLayer owner, Action<FetchClanSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                var request = new UpdateClanEventTasksRequestDTO();

                var validationResult = m_owner.ValidateDto(request, m_callback);
                if (!validationResult)
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, request);
            }

            public override void OnUpdateClanEventTasksResponseDTO(UpdateClanEventTasksRequestDTO req, UpdateClanEventTasksResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.FetchClanSharedData);
            }
        }

        /// <summary>
        /// Sends a new Cytavik access token and, on success, stores the refreshed Chimera access
        /// token the server returns. No caller callback is involved.
        /// </summary>
        private class UpdateCytavikAccessTokenState : BaseState
        {
            private readonly string m_updatedCytavikAccessToken;
            private readonly bool m_isTokenRefreshAfterAppResume;

            public UpdateCytavikAccessTokenState(OnlineLogicLayer owner, string updatedCytavikAccessToken) : base(owner)
            {
                m_updatedCytavikAccessToken = updatedCytavikAccessToken;
                // Captured at construction, not in Start, so the resume flag is cleared later only
                // if it was set when this state was created.
                m_isTokenRefreshAfterAppResume = m_owner.m_appJustResumed;
            }

            public override void Start()
            {
                var request = new UpdateCytavikAccessTokenRequestDTO
                {
                    CytavikAccessToken = m_updatedCytavikAccessToken
                };

                var validationResult = m_owner.ValidateDto(request, (GenericSharedDataObject _) =>
                {
                    // Abort this request, so that we don't freeze our request processing queue
                    m_owner.ChangeToLoggedInIdleState();
                });
                if (!validationResult)
                    return;

                // The callback does nothing; the response is handled entirely in
                // OnUpdateCytavikAccessTokenResponseDTO.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, (SharedDataBaseObject o) => { });
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, request);

            }

            public override void OnUpdateCytavikAccessTokenResponseDTO(UpdateCytavikAccessTokenRequestDTO req, UpdateCytavikAccessTokenResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // When GenericResponseListener delivers the response, res is never null, because
                // it substitutes a ConnectionError response. ForcedUpdate is not Success, so after
                // the event fires, execution also takes the error branch below.
                if (res.OperationResult == RESTResultEnum.ForcedUpdate)
                {
                    m_owner.FireForcedUpdateDetected();
                }

                if (res.OperationResult != RESTResultEnum.Success)
                {
                    m_owner.m_logger.Error(GetType(), "Response error: "+res.OperationResult);

                    // The flag is cleared on failure too, so a failed post-resume refresh does not
                    // leave m_appJustResumed set.
                    if (m_isTokenRefreshAfterAppResume)
                        m_owner.m_appJustResumed = false;

                    m_owner.ChangeToLoggedInIdleState();
                    return;
                }

                // Both fields change only on Success; on any error the old token and refresh time
                // stay in place.
                m_owner.m_lastChimeraAccessTokenRefreshTime = DateTime.UtcNow;
                m_owner.m_chimeraAccessToken = res.RefreshedChimeraAccessToken;

                if (m_isTokenRefreshAfterAppResume)
                    m_owner.m_appJustResumed = false;

                m_owner.ChangeToLoggedInIdleState();
            }
        }

        /// <summary>
        /// Requests a scout update, with no parameters, and forwards UpdateScoutsSharedData.
        /// </summary>
        private class UpdateScoutsState : BaseState
        {
            private readonly Action<UpdateScoutsSharedDataObject> m_callback;

            public UpdateScoutsState(OnlineLogicLayer owner, Action<UpdateScoutsSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                var request = new UpdateScoutsRequestDTO();

                var validationResult = m_owner.ValidateDto(request, m_callback);
                if (!validationResult)
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, request);
            }

            public override void OnUpdateScoutsResponseDTO(UpdateScoutsRequestDTO req, UpdateScoutsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.UpdateScoutsSharedData);
            }
        }

        /// <summary>
        /// Asks the server to update the special offer environment, optionally with news refreshed,
        /// and forwards GenericSharedData.
        /// </summary>
        private class UpdateSpecialOfferEnvironmentState : BaseState
        {
            private readonly Action<GenericSharedDataObject> m_callback;
            private readonly bool m_refreshNews;

            public UpdateSpecialOfferEnvironmentState(OnlineLogicLayer owner, bool refreshNews, Action<GenericSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
                m_refreshNews = refreshNews;
            }

            public override void Start()
            {
                // RefreshNews carries the flag given at construction; it is the only field set on
                // the request.
                var request = new UpdateSpecialOfferEnvironmentRequestDTO {
                    RefreshNews = m_refreshNews
                };

                var validationResult = m_owner.ValidateDto(request, m_callback);
                if (!validationResult)
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, request);
            }

            public override void OnUpdateSpecialOfferEnvironmentResponseDTO(UpdateSpecialOfferEnvironmentRequestDTO req, UpdateSpecialOfferEnvironmentResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.GenericSharedData);
            }
        }

        /// <summary>
        /// Requests a scout level upgrade, with no parameters, and forwards
        /// UpgradeScoutLevelSharedData.
        /// </summary>
        private class UpgradeScoutLevelState : BaseState
        {
            private readonly Action<UpgradeScoutLevelSharedDataObject> m_callback;

            public UpgradeScoutLevelState(OnlineLogicLayer owner, Action<UpgradeScoutLevelSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                var request = new UpgradeScoutLevelRequestDTO();

                var validationResult = m_owner.ValidateDto(request, m_callback);
                if (!validationResult)
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, request);
            }

            public override void OnUpgradeScoutLevelResponseDTO(UpgradeScoutLevelRequestDTO req, UpgradeScoutLevelResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    r => r.UpgradeScoutLevelSharedData);
            }
        }

        /// <summary>
        /// Matches responses to requests purely by arrival order. Two parallel FIFO queues hold the
        /// pending requests and their callbacks, so the Nth response consumed goes to the Nth
        /// request enqueued.
        /// </summary>
        private class GenericResponseListener<TRequest, TResponse> : IChResponseListener<TResponse>
            where TRequest : class
            where TResponse : TNTBaseResponse, new()
        {
            private readonly WebRequestResponseHandler m_onResponse;
            private readonly RoundTripTimeAggregator m_roundTripTimeAggregator;
            /// <summary>
            /// The two queues always stay the same length: EnqueueRequest adds to both and Consume
            /// removes from both.
            /// </summary>
            private readonly Queue<object> m_requests = new Queue<object>();
            private readonly Queue<Action<object>> m_responseCallbacks = new Queue<Action<object>>();

            public delegate void WebRequestResponseHandler(TRequest request, TResponse response, bool isTimeout,
                int httpResponseCode, Action<object> responseCallback);

            public GenericResponseListener(WebRequestResponseHandler onResponse, RoundTripTimeAggregator roundTripTimeAggregator)
            {
                m_onResponse = onResponse;
                m_roundTripTimeAggregator = roundTripTimeAggregator;
            }

            public void EnqueueRequest(object requestDTO, Action<object> responseCallback)
            {
                m_requests.Enqueue(requestDTO);
                m_responseCallbacks.Enqueue(responseCallback);
            }

            /// <summary>
            /// &amp;&amp; binds tighter than ||, so timeout is forced true when status is -1 or the
            /// response is null. For example, status 200 with a null response becomes a timeout.
            /// </summary>
            public void Consume(int status, bool timeout, int roundTripTime, TResponse response)
            {
                if (status == -1 && !timeout || response == null && !timeout)
                    timeout = true;

                // A response with no pending request is dropped, and its round-trip time is not
                // recorded either.
                if (m_requests.Count <= 0)
                    return;

                var requestDTO = m_requests.Dequeue();
                var responseCallback = m_responseCallbacks.Dequeue();

                // A null response is replaced by a fresh TResponse marked ConnectionError, so the
                // handler never gets a null response.
                var protobufResult = response ?? new TResponse { OperationResult = RESTResultEnum.ConnectionError };

                // The request is cast with "as", so a queued object that is not a TRequest reaches
                // the handler as null. The status is passed through unchanged, even when timeout
                // was forced.
                m_onResponse.Invoke(requestDTO as TRequest, protobufResult, timeout, status, responseCallback);

                // The round-trip time is added only after the handler returns; if the handler
                // throws, this sample is lost.
                m_roundTripTimeAggregator.AddRtt(roundTripTime);
            }
        }
        /// <summary>
        /// Pairs a name with a factory that builds a state; no state exists until Operation is
        /// invoked.
        /// </summary>
        private class QueuedOperation
        {
            public string Name;
            public Func<BaseState> Operation;
        }
    }
}
