/*
 * Sends every game operation through a small state machine. Each public call wraps a call on the
 * current state object in a named operation, which runs at once when the layer is idle and is
 * queued otherwise. Update drains that queue one head item at a time and periodically fetches a
 * fresh access token through the retriever handed to Login. Server traffic is typed: each request
 * DTO type is bound at registration to a response listener, and enqueueing a request stamps the
 * client version and wraps the caller's callback. Responses become network errors by HTTP status
 * code and are packed into shared-data objects for the caller, after which the layer returns to a
 * logged-in idle state.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Misc;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

namespace Assets.Scripts.Logic
{
    /// <summary>
    /// This is an ILogicLayer which can work on top of any IWebComponents (any of the platforms).
    /// </summary>
    internal partial class OnlineLogicLayer : ILogicLayer
    {
        /// <summary>
        /// Age at which EventuallyRefreshAccessToken fetches a new token: 12 minutes after the last
        /// refresh nothing happens, 16 minutes after it a refresh is started.
        /// </summary>
        static readonly TimeSpan m_chimeraAccessTokenRefreshInterval = TimeSpan.FromMinutes(15);


        /// <summary>
        /// Raised only through FireForcedUpdateDetected; stays null while nobody subscribes, which
        /// is why that method checks it.
        /// </summary>
        public event Action ForcedUpdateDetected;

        /// <summary>
        /// Routes the token through the operation queue under the name "UpdateCytavikAccessToken".
        /// EventuallyRefreshAccessToken searches the queue for exactly this name to avoid queueing
        /// a second update, so the two strings must stay identical.
        /// </summary>
        public void OnHatchAccessTokenUpdated(string accessToken)
        {
            ExecuteOperation("UpdateCytavikAccessToken", () => m_state.UpdateCytavikAccessToken(accessToken));
        }

        public void AppResumed()
        {
            // The flag makes the next idle transition enter AppResumedLoggedInState, and it makes
            // ExecuteQueuedOperation refresh the token instead of running queued work.
            m_appJustResumed = true;

            // Only an idle state is replaced here. A busy state is left to finish; when it returns
            // to idle through ChangeToLoggedInIdleState, that call sees the flag and picks the
            // resumed variant.
            if (IsCurrentStateIdle())
                ChangeToLoggedInIdleState();

            m_logger.InfoFormat("{0}.AppResumed", this.GetType());
        }

        public void Update()
        {
            // Queue progress and token refresh happen only in this method, so it has to be called
            // repeatedly. The queued operation goes first; if it makes the state busy, the refresh
            // below is queued by ExecuteOperation rather than run.
            ExecuteQueuedOperation();

            EventuallyRefreshAccessToken();
        }

        private void EventuallyRefreshAccessToken()
        {
            // Needs an identity set by Login and a refresh age beyond the interval; before login
            // m_cytavikId is empty, so no token is ever requested.
            if (!String.IsNullOrEmpty(m_cytavikId)
                && (DateTime.UtcNow - m_lastChimeraAccessTokenRefreshTime) > m_chimeraAccessTokenRefreshInterval)
            {
                // While the state is busy the queue does not drain, so without this check every
                // Update past the interval would add another token update.
                bool isUpdateQueued = m_queuedOperations.Any(op => op.Name == "UpdateCytavikAccessToken");

                if (!isUpdateQueued)
                {
                    // The retriever is called synchronously inside Update, and its result is
                    // passed on without any check.
                    string cytavikAccessToken = m_cytavikAccessTokenRetriever();
                    this.OnHatchAccessTokenUpdated(cytavikAccessToken);
                }
            }
        }

        /// <summary>
        /// Operations run in two ways. When the layer is idle, the operation runs immediately, even
        /// if older operations are still queued. When busy, it is appended and run later by
        /// ExecuteQueuedOperation in call order.
        /// </summary>
        private void ExecuteOperation(string name, Func<BaseState> op)
        {
            var queuedOperation = new QueuedOperation
            {
                Name = name,
                Operation = op
            };

            if (!IsCurrentStateIdle())
                m_queuedOperations.Enqueue(queuedOperation);
            else
            {
                // The operation runs against whatever m_state is now. A state returns the next
                // state to enter, or null to ask that the operation be retried later.
                var nextState = op();
                if (nextState != null)
                    ChangeState(nextState);
                else
                {
                    // State requested queueing
                    m_queuedOperations.Enqueue(queuedOperation);
                }
            }
        }

        private bool IsCurrentStateIdle()
        {
            return IsStateIdle(m_state);
        }

        /// <summary>
        /// Only these three states count as idle. Any other state is treated as waiting on a server
        /// round trip and blocks both immediate execution and queue draining.
        /// </summary>
        private bool IsStateIdle(BaseState state)
        {
            return state is DisconnectedState
                   || state is LoggedInState
                   || state is AppResumedLoggedInState;
        }

        private void ExecuteQueuedOperation()
        {
            // An empty queue is enough to skip the resume token refresh below as well, so after a
            // resume with nothing queued the token is refreshed only through
            // EventuallyRefreshAccessToken.
            if (m_queuedOperations.Count == 0 || !IsCurrentStateIdle())
                return;

            if (m_appJustResumed)
            {
                // After a resume, a token update takes priority over the queue and nothing is
                // dequeued in this pass. If the state refuses it, only a warning is logged, and
                // the same branch is tried again on the next Update for as long as the flag stays
                // set.
                BaseState newState = new QueuedOperation
                    {
                        Name = "AppJustResumedUpdateCytavikAccessToken",
                        Operation = () => m_state.UpdateCytavikAccessToken(m_cytavikAccessTokenRetriever())
                    }.Operation();
                if (newState != null)
                {
                    ChangeState(newState);
                }
                else
                {
                    m_logger.WarnFormat(
                        "{0}.ExecuteQueuedOperation: appJustResumed and can't UpdateCytavikAccessToken because current state is {1}",
                        GetType().Name, m_state.GetType().Name);
                }
            }
            else
            {
                // Peek, then dequeue only on success. A refused operation stays at the head, is
                // retried on each Update and holds back everything queued behind it.
                var queuedOperation = m_queuedOperations.Peek();
                var newState = queuedOperation.Operation();
                if (newState != null)
                {
                    m_queuedOperations.Dequeue();
                    ChangeState(newState);
                }
            }
        }

        private Dictionary<string, string> AddEssentialHeaders(Dictionary<string, string> headers = null)
        {
            // A dictionary passed in is changed in place and returned. Dictionary.Add throws
            // ArgumentException if the caller already put one of the keys below into it.
            Dictionary<string, string> result = headers ?? new Dictionary<string, string>();

            // The accessToken header appears only once a token exists, and its presence is the
            // exact test AddSignatureIfNecessary uses to decide whether to sign.
            if (!String.IsNullOrEmpty(m_chimeraAccessToken))
            {
                result.Add("accessToken", m_chimeraAccessToken);
            }

            result.Add("Accept-Encoding", "gzip");
            result.Add("User-Agent", "x");

            // This header tells the server that request bodies are gzipped, so it is sent only
            // when DIContainer.UseCompressedWebRequests is on.
            if (DIContainer.UseCompressedWebRequests)
            {
                result.Add("Content-Encoding", "gzip");
            }

            return result;
        }

        private void AddSignatureIfNecessary(IChWebRequest request)
        {
            // Requests built before a token existed carry no accessToken header and are sent
            // unsigned.
            if (!request.Headers.ContainsKey("accessToken"))
                return;

            string url = request.Url;
            SignatureService signatureService = new SignatureService(m_logger);
            string endpoint = String.Empty;
            string[] urlComponents = url.Split('/');
            if (urlComponents.Length >= 2)
                endpoint = urlComponents[2];

            // Only scheme, host and port survive GetLeftPart(UriPartial.Authority); path and query
            // of the request URL are dropped from the host passed to the signer.
            Uri uri = new Uri(url);
            string hostName = uri.GetLeftPart(UriPartial.Authority);

            // The request's HTTP method, its header dictionary, the body as UTF-8 text (empty when
            // PostData is null) and the current token all go into the signature.
            signatureService.AddSignature(new Uri(hostName), request.HttpMethod.ToString(), string.Empty, string.Empty,
                                          request.Headers, new Dictionary<string, string>(),
                                          request.PostData != null
                                              ? Encoding.UTF8.GetString(request.PostData)
                                              : String.Empty,
                                          m_chimeraAccessToken,
                                          Keys.Secret);
        }

        /// <summary>
        /// Binds one request DTO type to an endpoint, a response type and a callback. The web
        /// client learns how to route the call, the broadcaster delivers TResponse objects to the
        /// listener, and the map lets SetClientVersionAndEnqueueRequestDTOWithCallback find the
        /// listener by request type.
        /// </summary>
        private void RegisterTypesCallbacksEndpointsFor<TRequest, TResponse>(string endpoint, HttpMethods method,
                                                                             GenericResponseListener<TRequest,
                                                                                 TResponse>.
                                                                                 WebRequestResponseHandler
                                                                                 callback)
            where TRequest : class
            where TResponse : TNTBaseResponse, new()
        {
            m_webServiceClient.RegisterResponseTypeAndService<TRequest, TResponse>(endpoint, method);
            // The listener is given the round-trip-time aggregator in addition to the callback.
            var responseListener = new GenericResponseListener<TRequest, TResponse>(callback, m_roundTripTimeAggregator);
            m_webServiceClient.ResponseBroadcaster.Register<TResponse>(responseListener);
            // Dictionary.Add allows one listener per request type; registering the same TRequest
            // twice throws ArgumentException.
            m_enqueueRequestDTOsAndCallbacks.Add(typeof (TRequest), responseListener.EnqueueRequest);
        }

        private void SetClientVersionAndEnqueueRequestDTOWithCallback<TRequest, TCallback>(TRequest req,
                                                                                           Action<TCallback> callback)
            where TRequest : TNTBaseRequest
        {
            // Every request sent through here carries m_clientVersion, whatever the caller set
            // before.
            req.ClientVersion = m_clientVersion;
            Action<object, Action<object>> delegateToGetResponseListenerInstance;
            bool keyExists = m_enqueueRequestDTOsAndCallbacks.TryGetValue(typeof (TRequest),
                                                                          out delegateToGetResponseListenerInstance);
            // For an unregistered request type only an error is logged. The request is not sent
            // through a listener, and the callback is never invoked.
            if (!keyExists)
                m_logger.Error(GetType(), "No m_enqueueRequestDTOsAndCallbacks entry for type " + typeof (TRequest));

            else
            {
                // The cast runs when the listener delivers its object and throws
                // InvalidCastException if that object is not a TCallback.
                Action<object> typeSafeCallback = o => callback((TCallback) o);

                //typeSafe callback is wrapped into action method that increases type-safety by specifying generic types explicitly
                delegateToGetResponseListenerInstance(req, typeSafeCallback);
            }
        }

        private void ChangeToLoggedInIdleState()
        {
            // Both targets are idle states, so any queued operations can start draining on the
            // next Update.
            if (m_appJustResumed)
                ChangeState(new AppResumedLoggedInState(this));
            else
                ChangeState(new LoggedInState(this));
        }

        private void ChangeState(BaseState newState)
        {
            // A non-idle state replaced by another non-idle state is logged as an error but still
            // carried out; the old state is dropped without any further call.
            if (!IsCurrentStateIdle() && !IsStateIdle(newState))
            {
                m_logger.ErrorFormat("{0}.ChangeState: current state is not idle: {1}, overriding with {2}",
                    this.GetType(), m_state.GetType(), newState.GetType());
            }
            LogStateTiming(newState);
            // m_state is assigned before Start, so code inside Start already sees the new state as
            // current.
            m_state = newState;
            m_state.Start();
        }

        private void LogStateTiming(BaseState newState)
        {
            // Only the step from a non-LoggedIn state into LoggedInState is measured. Every other
            // transition just resets the timestamp that the next measurement starts from.
            if (m_state is LoggedInState || !(newState is LoggedInState))
            {
                m_lastStateChangeTime = Time.time;
                return;
            }

            float now = Time.time;
            // Time.time is in seconds, so 2.5 seconds spent in the states before login gives 2500
            // ms.
            int totalLoadTimeMs = (int) ((now - m_lastStateChangeTime) * 1000);
            m_lastStateChangeTime = now;
        }

        private void ServerOperationResultAndStatusCodeToNetworkError<T>(T response, bool timeout, int statusCode,
                                                                          Action<SharedDataBaseObject.NetworkError>
                                                                              callback)
            where T : TNTBaseResponse
        {
            // On timeout the answer comes asynchronously from the connectivity check, and the
            // return keeps the status-code mapping from firing the callback a second time.
            if (timeout)
            {
                m_logger.Log(GetType(), "Timeout for {0}", typeof (T));

                m_internetConnChecker.CheckInternetConnection(
                    available =>
                        {
                            // A reachable internet turns the timeout into TryAgain; an unreachable
                            // one into NoInternet.
                            SharedDataBaseObject.NetworkError netErr = available
                                                                           ? SharedDataBaseObject.NetworkError.TryAgain
                                                                           : SharedDataBaseObject.NetworkError.NoInternet;
                            callback(netErr);
                        });

                return;
            }

            SharedDataBaseObject.NetworkError err;
            switch (statusCode)
            {
                case 200:
                    err = SharedDataBaseObject.NetworkError.Success;
                    break;
                case 403:
                    err = SharedDataBaseObject.NetworkError.UserBanned;
                    break;
                case 410:
                    err = SharedDataBaseObject.NetworkError.ForceUpdate;
                    break;
                // 400 and 422 are reported as Success after a warning, so the caller gets its data
                // object with no ServerError set from the status.
                case 400:
                case 422:
                    m_logger.Warn(GetType(), typeof (T) + " had a semantic error");
                    err = SharedDataBaseObject.NetworkError.Success;
                    break;
                case 404:
                    err = SharedDataBaseObject.NetworkError.Maintenance;
                    break;
                case 429:
                    err = SharedDataBaseObject.NetworkError.TooManyRequests;
                    break;
                case 412:
                    err = SharedDataBaseObject.NetworkError.InvalidToken;
                    break;
                case 500:
                    err = SharedDataBaseObject.NetworkError.Critical;
                    break;
                case 502:
                    err = SharedDataBaseObject.NetworkError.Critical;
                    break;
                case 508:
                    err = SharedDataBaseObject.NetworkError.Maintenance;
                    break;
                // Any code not listed, for example 401 or 503, is reported as Critical.
                default:
                    err = SharedDataBaseObject.NetworkError.Critical;
                    break;
            }

            callback(err);
        }

        /// <summary>
        /// Converts the status into a network error, builds the caller's shared-data object from
        /// the response, marks the error on it, hands it to the caller and returns the layer to an
        /// idle logged-in state.
        /// </summary>
        public void ForwardResponseAndSetStateToLoggedIn<T, TRes>(Action<T> callback, bool timeout, int statusCode,
                                                                  TRes res,
                                                                  Func<TRes, T> extractSharedDataFromResponse)
            where T : SharedDataBaseObject, new()
            where TRes : TNTBaseResponse
        {
            // On timeout this lambda runs only when the connectivity check answers, so the
            // caller's callback and the state change can happen well after this method returns.
            ServerOperationResultAndStatusCodeToNetworkError(res, timeout, statusCode,
                netError =>
                {
                    ExtractSharedDataObjectSafely(ExtractSharedDataObjectSafelyAction, extractSharedDataFromResponse,
                        res);
                    return;

                    // The order matters: the error is set before the caller sees the data, and the
                    // state changes only after the callback returns. InvokeCallbackSafely swallows
                    // callback exceptions, so the state change always happens. A Success status
                    // leaves the fallback's Critical in place.
                    void ExtractSharedDataObjectSafelyAction(T sharedData)
                    {
                        if (netError != SharedDataBaseObject.NetworkError.Success) sharedData.ServerError = netError;
                        InvokeCallbackSafely(callback, sharedData);
                        ChangeToLoggedInIdleState();
                    }
                });
        }

        /// <summary>
        /// Generates the sharedData object by a given sharedDataGenerator and
        /// invokes callback method on it.
        /// Any error that occurs meanwhile is logged, and the callback is then
        /// invoked with a new sharedData object flagged as server error.
        /// </summary>
        /// <typeparam name="T">9.0 and above style SharedDataBaseObject</typeparam>
        /// <typeparam name="TRes">Response of the corresponding Request </typeparam>
        /// <param name="callback">generic method to invoke on sharedData</param>
        /// <param name="sharedDataGenerator">Callback method used to generate sharedData</param>
        /// <param name="toTry">the entity to dispatch for try for sharedDataGenerator and callback method</param>
        private void ExtractSharedDataObjectSafely<T, TRes>(Action<T> callback, Func<TRes, T> sharedDataGenerator,
                                                            TRes toTry) where T : SharedDataBaseObject, new()
        {
            // Both generator and callback run inside the try. If the callback itself throws, the
            // catch invokes the callback a second time with a fresh Critical object, and an
            // exception from that second call propagates.
            try
            {
                var sharedData = sharedDataGenerator(toTry);
                callback(sharedData);
            }
            catch (Exception ex)
            {
                m_logger.Error(typeof (T) + "-InvokeCallbackSafely",
                    string.Format("Exception occurred: {0}, Message: {1}, Trace: {2}", ex.GetType(), ex.Message,
                        ex.StackTrace));
                // The new() constraint on T is what makes this fallback object possible when the
                // generator fails.
                var sharedData = new T {ServerError = SharedDataBaseObject.NetworkError.Critical};
                callback(sharedData);
            }
        }

        /// <summary>
        /// Invokes the callback with param and returns,
        /// During the process it catches and logs any error.
        /// </summary>
        /// <typeparam name="T">9.0 and above style SharedDataBaseObject</typeparam>
        /// <param name="callback"></param>
        /// <param name="param"></param>
        private void InvokeCallbackSafely<T>(Action<T> callback, T param)
        {
            try
            {
                // A null callback only logs a warning and returns normally, so whatever the caller
                // does next, such as a state change, still happens.
                if (callback != null)
                {
                    callback(param);
                }
                else
                {
                    m_logger.Warn("InvokeCallbackSafely callback is null");
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(typeof (T) + "-Callback",
                    string.Format("Exception occurred: {0}, Message: {1}, Trace: {2}", ex.GetType(), ex.Message,
                        ex.StackTrace));
            }
        }

        private void TriggerRoundTripTimeUpdate(int min, int avg, int max, int median, string reachabillity)
        {
            // The four round-trip statistics and the reachability label are passed to the
            // analytics helper unchanged.
            DIContainer.GetAnalyticsHelper().TrackClientRtt(min, avg, max, median, reachabillity);
        }

        private bool ValidateDto<TResObj>(TNTBaseRequest dto, Action<TResObj> errorCallback)
            where TResObj : SharedDataBaseObject, new()
        {
            return true;
        }

        private void FireForcedUpdateDetected()
        {
            // Invokes every subscribed handler synchronously.
            if (ForcedUpdateDetected != null)
            {
                ForcedUpdateDetected();
            }
        }

        #region ILogicLayer_methods

        /// <summary>
        /// Identity, environment, retriever, time zone and group are stored immediately, before the
        /// Login operation runs or is queued. From this call on, EventuallyRefreshAccessToken can
        /// start fetching tokens even while login is still pending.
        /// </summary>
        public void Login(string cytavikId, string cytavikAppEnv, string facebookId, float timezoneOffset,
                          Func<string> cytavikAccessTokenRetriever, string abGroupName, Action<ILoginResult> callback)
        {
            m_cytavikId = cytavikId;
            m_cytavikAppEnv = cytavikAppEnv;
            m_facebookId = facebookId;
            m_cytavikAccessTokenRetriever = cytavikAccessTokenRetriever;
            m_timeZoneOffset = timezoneOffset;
            m_abGroupName = abGroupName;
            // The callback is passed to the state as it is, and the state decides when to call it.
            ExecuteOperation("Login", () => m_state.Login(callback));
        }

        public void Register(string cytavikId, string email, string culture, Action<bool> callback)
        {
            // Like every method below, this captures the arguments in a closure that is evaluated
            // when the operation actually runs, which may be on a later Update.
            ExecuteOperation("Register", () => m_state.Register(cytavikId, email, culture, callback));
        }

        public void RollSessionSlotsForCurrentPlayer(int timesToRoll, int regionIndex)
        {
        }

        public void SetSelectedFlockerTeam(List<int> flockerList, Action<GenericSharedDataObject> callback)
        {
            // The list is captured by reference, so changes made to it before a queued operation
            // runs are what the state receives.
            ExecuteOperation("SetSelectedFlockerTeam", () => m_state.SetSelectedFlockerTeam(flockerList, callback));
        }

        public void ExecuteManagedFrequentUpdate(List<FrequentUpdateJob> ignoreTimerFrequentUpdateJobs, bool refreshNews, string eventSetupBalancing, List<string> ownCompetitors, List<string> otherCompetiors, string leagueSetupId, string leagueIdentifier, List<string> leagueCompetitors, Action<ManagedFrequentUpdateSharedDataObject> callback)
        {
            // All nine arguments are passed through in the same order.
            ExecuteOperation("ExecuteManagedFrequentUpdate", () => m_state.ExecuteManagedFrequentUpdate(ignoreTimerFrequentUpdateJobs, refreshNews, eventSetupBalancing, ownCompetitors, otherCompetiors, leagueSetupId, leagueIdentifier, leagueCompetitors, callback));
        }

        public void AddLootTable(LootDropTable lootTable, Dictionary<string, string> trackingDictionary, int lootTableLevel, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("AddLootTable", () => m_state.AddLootTable(lootTable, trackingDictionary, lootTableLevel, callback));
        }

        public void FetchServerTime(Action<FetchServerTimeSharedDataObject> callback)
        {
            ExecuteOperation("FetchServerTime", () => m_state.FetchServerTime(callback));
        }

        public void SetExternalSocialId(string socialId, Action<SetExternalSocialIdSharedDataObject> callback)
        {
            ExecuteOperation("SetExternalSocialId", () => m_state.SetExternalSocialId(socialId, callback));
        }

        public void SetSocialPlayerName(string playerName, Action<SetPlayerNameSharedDataObject> callback)
        {
            ExecuteOperation("SetSocialPlayerName", () => m_state.SetSocialPlayerName(playerName, callback));
        }

        public void SetPlayerAvatar(AvatarSource source, string internalSprite, string externalSprite, string frameSprite, Action<SetPlayerAvatarSharedDataObject> callback)
        {
            ExecuteOperation("SetPlayerAvatar", () => m_state.SetPlayerAvatar(source, internalSprite, externalSprite, frameSprite, callback));
        }

        public void SetPlayerAge(int age, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("SetPlayerAge", () => m_state.SetPlayerAge(age, callback));
        }

        public void StartCombat(string missionBalancingId, int hotspotUID, int difficultyLevel, List<int> flockerIds, string coopPartnerId, string combatMapName, Action<CombatStartSharedDataObject> callback, string combatTemplate = "")
        {
            // combatTemplate moves ahead of the callback in the state call and defaults to an
            // empty string when the caller omits it.
            ExecuteOperation("StartCombat", () => m_state.StartCombat(missionBalancingId, hotspotUID, difficultyLevel, flockerIds, coopPartnerId, combatMapName, combatTemplate, callback));
        }

        public void EndCombat(CombatStartSharedDataObject combatStartSharedDataObject, Action<CombatEndSharedDataObject> callback)
        {
            ExecuteOperation("EndCombat", () => m_state.EndCombat(combatStartSharedDataObject, callback));
        }

        public void ExecuteAutoBattle(string missionBalancingId, int hotspotID, int difficultyLevel, List<int> uniqueFlockerIdList, string coopPartner, string combatMapName, Action<CombatEndSharedDataObject> callback)
        {
            ExecuteOperation("ExecuteAutoBattle", () => m_state.ExecuteAutoBattle(missionBalancingId, hotspotID, difficultyLevel, uniqueFlockerIdList, coopPartner, combatMapName, callback));
        }

        public void UpdateScouts(Action<UpdateScoutsSharedDataObject> callback)
        {
            ExecuteOperation("UpdateScouts", () => m_state.UpdateScouts(callback));
        }

        public void SpawnCampaign(Action<SpawnCampaignSharedDataObject> callback)
        {
            ExecuteOperation("SpawnCampaign", () => m_state.SpawnCampaign(callback));
        }

        public void SpawnScoutTargets(Action<SpawnScoutTargetsSharedDataObject> callback)
        {
            ExecuteOperation("SpawnScoutTargets", () => m_state.SpawnScoutTargets(callback));
        }

        public void SpawnScoutTargetHotspots(ScoutTargetSharedGameData scoutTarget, Action<SpawnScoutTargetHotspotsSharedDataObject> callback)
        {
            // scoutTarget.Data is read inside the closure, so a null scoutTarget throws only when
            // the operation runs, possibly from Update rather than from this call.
            ExecuteOperation("SpawnScoutTargetHotspots", () => m_state.SpawnScoutTargetHotspots(scoutTarget.Data, callback));
        }

        public void ResolveCollectibleHotspot(ScoutTargetSharedGameData scoutTarget, ScoutTargetHotspotSharedGameData resolvedHotspot, Action<ResolveCollectibleSharedDataObject> callback)
        {
            // Unlike SpawnScoutTargetHotspots, the whole scout target object goes to the state,
            // not its Data.
            ExecuteOperation("ResolveCollectibleHotspot", () => m_state.ResolveCollectibleHotspot(scoutTarget, resolvedHotspot, callback));
        }

        public void IncreaseInventoryLimit(Action<InventoryIncreaseSharedDataObject> callback)
        {
            ExecuteOperation("IncreaseInventoryLimit", () => m_state.IncreaseInventoryLimit(callback));
        }

        public void FuseFlockers(FlockerSharedGameData sourceFlocker, FlockerSharedGameData targetFlocker, List<int> selectedFlockerIds, Action<FuseFlockerResultSharedDataObject> callback)
        {
            ExecuteOperation("FuseFlockers", () => m_state.FuseFlockers(sourceFlocker, targetFlocker, selectedFlockerIds, callback));
        }

        public void TalkWithNpcFlocker(NpcItemSharedGameData npcItem, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("TalkWithNpcFlocker", () => m_state.TalkWithNpcFlocker(npcItem, callback));
        }

        public void ReviveFlockers(Action<ReviveFlockersResultSharedDataObject> callback)
        {
            ExecuteOperation("ReviveFlockers", () => m_state.ReviveFlockers(callback));
        }

        public void UpgradeScoutLevel(Action<UpgradeScoutLevelSharedDataObject> callback)
        {
            ExecuteOperation("UpgradeScoutLevel", () => m_state.UpgradeScoutLevel(callback));
        }

        public void RegisterClientQuestTrigger(TargetType triggerTargetType, string triggerTargetName,
            TriggerRequirementOperationType operationType, int triggerChangeValue, Action<RegisterClientQuestTriggerSharedDataObject> callback)
        {
            ExecuteOperation("RegisterClientQuestTrigger", () => m_state.RegisterClientQuestTrigger(triggerTargetType, triggerTargetName, operationType, triggerChangeValue, callback));
        }

        public void FinishCurrentLeague(Action<FinishLeagueSharedDataObject> callback)
        {
            ExecuteOperation("FinishCurrentLeague", () => m_state.FinishCurrentLeague(callback));
        }

        public void GetCurrentLeagueSetup(Action<FinishLeagueSharedDataObject> callback)
        {
            ExecuteOperation("GetCurrentLeagueSetup", () => m_state.GetCurrentLeagueSetup(callback));
        }

        public void JoinCurrentLeague(Action<JoinLeagueSharedDataObject> callback)
        {
            ExecuteOperation("JoinCurrentLeague", () => m_state.JoinCurrentLeague(callback));
        }

        public void GetCompetitorsRequestDTO(List<string> competitorIds, string leagueIdentifier, string leagueSetupId, Action<FetchCompetitorsRequestSharedDataObject> callback)
        {
            ExecuteOperation("GetCompetitorsRequestDTO", () => m_state.GetCompetitorsRequestDTO(competitorIds, leagueIdentifier, leagueSetupId, callback));
        }

        public void GetLeaguePvPOpponents(bool isFree, Action<GetLeaguePvPOpponentsSharedDataObject> callback)
        {
            ExecuteOperation("GetLeaguePvPOpponents", () => m_state.GetLeaguePvPOpponents(isFree, callback));
        }
        public void SubmitMatchmakingParameters(Action callback)
        {
            // Takes a plain Action, so no shared-data object or error status reaches the caller
            // through this callback.
            ExecuteOperation("SubmitMatchmakingParameters", () => m_state.SubmitMatchmakingParameters(callback));
        }

        public void JoinEvent(string eventSetupBalancingData, Action<JoinEventSharedDataObject> callback)
        {
            ExecuteOperation("JoinEvent", () => m_state.JoinEvent(eventSetupBalancingData, callback));
        }

        public void FinishEvent(string eventSetupBalancingData, Action<FinishEventSharedDataObject> callback)
        {
            ExecuteOperation("FinishEvent", () => m_state.FinishEvent(eventSetupBalancingData, callback));
        }

        public void FetchEventCompetitors(List<string> ownCompetitorIds, List<string> otherCompetitorIds,
            string eventSetupBalancingData, Action<FetchEventCompetitorsSharedDataObject> callback)
        {
            // Own and other competitor lists are kept as separate arguments and passed in that
            // order.
            ExecuteOperation("FetchEventCompetitors", () => m_state.FetchEventCompetitors(ownCompetitorIds, otherCompetitorIds, eventSetupBalancingData, callback));
        }

        public void CollectEventItem(EventSpawnObjectType collectableType, Action<CollectEventItemSharedDataObject> callback)
        {
            ExecuteOperation("CollectEventItem", () => m_state.CollectEventItem(collectableType, callback));
        }

        public void SpawnEventItems(Action<SpawnEventItemsSharedDataObject> callback)
        {
            ExecuteOperation("SpawnEventItems", () => m_state.SpawnEventItems(callback));
        }

        public void ClaimTaskReward(QuestSharedGameData containedQuest, TaskSharedGameData task, Action<ClaimTaskRewardSharedDataObject> callback)
        {
            ExecuteOperation("ClaimTaskReward", () => m_state.ClaimTaskReward(containedQuest, task, callback));
        }

        public void ConfirmAndRewardQuest(QuestSharedGameData quest, Action<ConfirmAndRewardQuestSharedDataObject> callback)
        {
            ExecuteOperation("ConfirmAndRewardQuest", () => m_state.ConfirmAndRewardQuest(quest, callback));
        }

        public void SkipTaskInstant(QuestSharedGameData quest, TaskSharedGameData task, Action<SkipTaskSharedDataObject> callback)
        {
            ExecuteOperation("SkipTaskInstant", () => m_state.SkipTaskInstant(quest, task, callback));
        }

        public void SpawnQuestForced(string questNameId, Action<GenericSharedDataObject> callback)
        {
            // Same pattern as the others; the explicit this changes nothing.
            ExecuteOperation("SpawnQuestForced", () => this.m_state.SpawnQuestForced(questNameId, callback));
        }

        #endregion ILogicLayer_methods
    }
}
