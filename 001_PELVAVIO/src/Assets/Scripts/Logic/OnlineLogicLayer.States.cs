/*
 * Defines the nested states that OnlineLogicLayer uses to run one server round trip each, plus the
 * idle DisconnectedState. A request state captures the UI-level inputs and a typed result callback
 * in its constructor. Its Start builds a request DTO, stops early if the owner's ValidateDto
 * rejects it, hands the DTO and callback to SetClientVersionAndEnqueueRequestDTOWithCallback, and
 * only then enqueues the web request to the owner's server URL. The matching response override
 * passes the timeout flag, status code, response and a selector for the wanted shared-data object
 * to ForwardResponseAndSetStateToLoggedIn. DisconnectedState instead waits for an access token
 * before handing off to a LoginState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using UnityEngine;


using Assets.Scripts.Logic;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

namespace Assets.Scripts.Logic
{
    internal partial class OnlineLogicLayer
    {
        #region State definitions

        /// <summary>
        /// Request state for founding a clan. The five UI values are stored unchanged and copied
        /// one-to-one into a CreateNewClanRequestDTO when Start runs.
        /// </summary>
        private class CreateNewClanState : BaseState
        {
            // Callback function
            private readonly Action<CreateClanSharedDataObject> m_callback;

            // Data set from UI-Level
            private readonly string m_clanName;
            /// <summary>
            /// These fields are readonly and set only in the constructor, so the request always
            /// reflects the values given when the state was created.
            /// </summary>
            private readonly string m_clanDescription;
            private readonly ClanJoinType m_clanJoinType;
            private readonly int m_joinLevelRequirement;
            private readonly ClanBanner m_clanBanner;

            /// <summary>
            /// Only stores its arguments and sends nothing, so no request exists until the owner
            /// calls Start.
            /// </summary>
            public CreateNewClanState(OnlineLogicLayer owner, String clanName, String clanDescription,
                ClanJoinType joinType, int joinLevelRequirement, ClanBanner banner,
                Action<CreateClanSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
                m_clanName = clanName;
                m_clanDescription = clanDescription;
                m_clanJoinType = joinType;
                m_joinLevelRequirement = joinLevelRequirement;
                m_clanBanner = banner;
            }

            /// <summary>
            /// Steps run in a fixed order: build the DTO, validate, register it with the callback
            /// through the owner, then enqueue. A failed validation returns before the owner call
            /// and the enqueue.
            /// </summary>
            public override void Start()
            {
                // Each DTO property is filled from the field of the same meaning; the banner and
                // join type are passed as given, with no checks here.
                var dto = new CreateNewClanRequestDTO
                {
                    ClanName = this.m_clanName,
                    ClanDescription = this.m_clanDescription,
                    JoinType = this.m_clanJoinType,
                    Banner = this.m_clanBanner,
                    JoinLevelRequirement = this.m_joinLevelRequirement
                };

                // ValidateDto gets the callback so the owner can report a rejected DTO; either
                // way, a false result here means nothing is registered or enqueued.
                if (!this.m_owner.ValidateDto<CreateClanSharedDataObject>(dto, this.m_callback))
                    return;

                // Mark the client version
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<CreateNewClanRequestDTO, CreateClanSharedDataObject>(dto, this.m_callback);

                // Enqueue a new web request
                // ReSharper disable once ArrangeRedundantParentheses
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);
            }

            /// <summary>
            /// The req argument and the callback argument are not used; the result goes to the
            /// callback stored at construction. The lambda picks CreateClanSharedData out of the
            /// response for that callback.
            /// </summary>
            public override void OnCreateNewClanResponseDTO(CreateNewClanRequestDTO req,
                CreateNewClanResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                this.m_owner.ForwardResponseAndSetStateToLoggedIn(this.m_callback, timeout, statusCode, res,
                    (r) => r.CreateClanSharedData);
            }
        }



        /// <summary>
        /// Idle state with no pending request; its only job is turning a login call into a
        /// LoginState once an access token is available.
        /// </summary>
        private class DisconnectedState : BaseState
        {
            public DisconnectedState(OnlineLogicLayer owner) : base(owner)
            {
            }

            /// <summary>
            /// Left empty because entering the disconnected state needs no request.
            /// </summary>
            public override void Start()
            {
            }

            /// <summary>
            /// Returns the next state or null. With a token present, the result is a LoginState,
            /// and the caller's callback is carried into it.
            /// </summary>
            public override BaseState Login(Action<ILoginResult> callback)
            {
                // The retriever delegate is invoked on every Login call, so a token that shows up
                // later is picked up on the next attempt.
                var rovAccessToken = this.m_owner.m_cytavikAccessTokenRetriever.Invoke();
                if (string.IsNullOrEmpty(rovAccessToken))
                {
                    // Cytavik Access Token is not ready yet. Wait until it's ready, and try login again.
                    return null;
                }

                // Apart from the callback, every LoginState argument comes from owner fields, so
                // those fields must already be set before a login can succeed.
                return new LoginState(this.m_owner, this.m_owner.m_cytavikId, this.m_owner.m_cytavikAppEnv, this.m_owner.m_facebookId,
                    this.m_owner.m_timeZoneOffset, this.m_owner.m_abGroupName, callback);
            }
        }

        /// <summary>
        /// Request state for changing an existing clan's settings. Unlike CreateNewClanState it has
        /// no name field, so only the description, join type, join level requirement and banner go
        /// to the server.
        /// </summary>
        private class EditClanDataState : BaseState
        {
            // Callback function
            private readonly Action<EditClanSharedDataObject> m_callback;

            // New data set from UI-Level
            private readonly string m_newClanDescription;
            private readonly ClanJoinType m_newClanJoinType;
            private readonly int m_newJoinLevelRequirement;
            private readonly ClanBanner m_newClanBanner;

            /// <summary>
            /// Stores the new values and callback without checking them; any validation happens in
            /// Start through the owner.
            /// </summary>
            public EditClanDataState(OnlineLogicLayer owner, string newClanDescription, ClanJoinType newJoinType,
                int newJoinLevelRequirement, ClanBanner newBanner, Action<EditClanSharedDataObject> callback) : base(owner)
            {
                this.m_callback = callback;
                this.m_newClanDescription = newClanDescription;
                this.m_newClanJoinType = newJoinType;
                this.m_newJoinLevelRequirement = newJoinLevelRequirement;
                this.m_newClanBanner = newBanner;
            }

            /// <summary>
            /// Same order as the other request states: build, validate, register with the callback,
            /// enqueue.
            /// </summary>
            public override void Start()
            {
                var dto = new EditClanDataRequestDTO
                {
                    NewClanDescription = this.m_newClanDescription,
                    NewJoinType = this.m_newClanJoinType,
                    NewBanner = this.m_newClanBanner,
                    NewJoinLevelRequirement = this.m_newJoinLevelRequirement
                };

                // A false result returns before registration, so no request is enqueued for this
                // state.
                if (!this.m_owner.ValidateDto<EditClanSharedDataObject>(dto, this.m_callback))
                    return;

                // Mark the client version
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<EditClanDataRequestDTO, EditClanSharedDataObject>(dto, this.m_callback);

                // Enqueue a new web request
                // ReSharper disable once ArrangeRedundantParentheses
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);
            }

            /// <summary>
            /// Hands EditClanSharedData from the response to the stored callback by way of the
            /// owner's forwarding helper.
            /// </summary>
            public override void OnEditClanDataResponseDTO(EditClanDataRequestDTO req, EditClanDataResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
                this.m_owner.ForwardResponseAndSetStateToLoggedIn(this.m_callback, timeout, statusCode, res,
                    (r) => r.EditClanSharedData);
            }
        }

        /// <summary>
        /// Request state that reports a finished combat, sending back the combat start data object
        /// it was given.
        /// </summary>
        private class EndCombatState : BaseState
        {
            /// <summary>
            /// The same CombatStartSharedDataObject the caller holds is put into the request as
            /// CombatStartData.
            /// </summary>
            private readonly CombatStartSharedDataObject m_combatStartSharedDataObject;
            private readonly Action<CombatEndSharedDataObject> m_callback;

            /// <summary>
            /// The callback receives a CombatEndSharedDataObject, the same result type that
            /// ExecuteAutoBattleState delivers.
            /// </summary>
            public EndCombatState(OnlineLogicLayer owner, CombatStartSharedDataObject combatStartSharedDataObject, Action<CombatEndSharedDataObject> callback) : base(owner)
            {
                this.m_combatStartSharedDataObject = combatStartSharedDataObject;
                this.m_callback = callback;
            }

            /// <summary>
            /// Wraps the start data in a CombatEndRequestDTO and follows the shared build,
            /// validate, register, enqueue sequence.
            /// </summary>
            public override void Start()
            {
                var dto = new CombatEndRequestDTO
                {
                    CombatStartData = this.m_combatStartSharedDataObject
                };
                // Returning here skips both the owner registration and the web request.
                if (!this.m_owner.ValidateDto<CombatEndSharedDataObject>(dto, this.m_callback))
                    return;

                // The result type is written fully qualified here, but it is the same
                // CombatEndSharedDataObject used by m_callback.
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<CombatEndRequestDTO, PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject>(dto, this.m_callback);

                // The headers come from AddEssentialHeaders(null), and the other arguments match
                // every other request state in this file.
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);
            }

            /// <summary>
            /// Selects CombatEndSharedData for the stored callback and ignores the req and callback
            /// arguments.
            /// </summary>
            public override void OnCombatEndResponseDTO(CombatEndRequestDTO req, CombatEndResponseDTO res, bool timeout,
                int statusCode, Action<object> callback)
            {
                this.m_owner.ForwardResponseAndSetStateToLoggedIn(this.m_callback, timeout, statusCode, res, r => r.CombatEndSharedData);
            }
        }

        /// <summary>
        /// Request state for evolving one chosen flocker along a given branch. It returns the same
        /// result type as EvolveFlockerState but also sends the flocker's unique id and branch
        /// index.
        /// </summary>
        private class EvolveFlockerInstantlyState : BaseState
        {
            // Callback function
            private readonly Action<EvolveFlockerResultSharedDataObject> m_callback;

            // Data set from UI-Level
            private readonly int m_evolvableFlockerUniqueId;
            /// <summary>
            /// The branch index and the premium flag go into the DTO unchanged, so any range checks
            /// are left to ValidateDto or the server.
            /// </summary>
            private readonly int m_branchIndex;
            private readonly bool m_byPremium;
            /// <summary>
            /// The constructor keeps the caller's list reference, not a copy, so changes made to
            /// that list before Start runs are seen in this field.
            /// </summary>
            private readonly List<int> m_selectedFlockerIds;

            /// <summary>
            /// The parameter order (flocker id, branch index, premium flag, selected ids, callback)
            /// differs from the order in which the DTO is filled; callers must follow the parameter
            /// order.
            /// </summary>
            public EvolveFlockerInstantlyState(OnlineLogicLayer owner, int evolvableFlockerUniqueId, int branchIndex, bool byPremium,
                List<int> selectedFlockerIds, Action<EvolveFlockerResultSharedDataObject> callback) : base(owner)
            {
                this.m_evolvableFlockerUniqueId = evolvableFlockerUniqueId;
                this.m_branchIndex = branchIndex;
                this.m_byPremium = byPremium;
                this.m_selectedFlockerIds = selectedFlockerIds;
                this.m_callback = callback;
            }

            /// <summary>
            /// Copies the four inputs into the request DTO, then runs the shared validate, register
            /// and enqueue sequence.
            /// </summary>
            public override void Start()
            {
                var dto = new EvolveFlockerInstantlyRequestDTO
                {
                    ByPremium = this.m_byPremium,
                    BranchIndex = this.m_branchIndex,
                    SelectedFlockerIds = this.m_selectedFlockerIds,
                    EvolvableFlockerUniqueId = this.m_evolvableFlockerUniqueId
                };

                // On a failed validation the state returns without enqueueing anything.
                if (!this.m_owner.ValidateDto<EvolveFlockerResultSharedDataObject>(dto, this.m_callback))
                    return;

                // Mark the client version
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<EvolveFlockerInstantlyRequestDTO, EvolveFlockerResultSharedDataObject>(dto, this.m_callback);

                // Enqueue a new web request
                // ReSharper disable once ArrangeRedundantParentheses
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);
            }

            /// <summary>
            /// Passes EvolveFlockerResultSharedData from the response to the stored callback.
            /// </summary>
            public override void OnEvolveFlockerInstantlyResponseDTO(EvolveFlockerInstantlyRequestDTO req,
                EvolveFlockerInstantlyResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                this.m_owner.ForwardResponseAndSetStateToLoggedIn(this.m_callback, timeout, statusCode, res, r => r.EvolveFlockerResultSharedData);
            }
        }

        /// <summary>
        /// Request state for the plain evolve request, which sends only the premium flag and the
        /// selected flocker ids.
        /// </summary>
        private class EvolveFlockerState : BaseState
        {
            // Callback function
            private readonly Action<EvolveFlockerResultSharedDataObject> m_callback;

            // Data set from UI-Level
            private readonly bool m_byPremium;
            /// <summary>
            /// This is the caller's list, stored by reference and not copied.
            /// </summary>
            private readonly List<int> m_selectedFlockerIds;

            public EvolveFlockerState(OnlineLogicLayer owner, bool byPremium, List<int> selectedFlockerIds,
                Action<EvolveFlockerResultSharedDataObject> callback) : base(owner)
            {
                this.m_byPremium = byPremium;
                this.m_selectedFlockerIds = selectedFlockerIds;
                this.m_callback = callback;
            }

            /// <summary>
            /// Builds an EvolveFlockerRequestDTO from the two inputs and follows the shared
            /// sequence.
            /// </summary>
            public override void Start()
            {
                var dto = new EvolveFlockerRequestDTO
                {
                    ByPremium = this.m_byPremium,
                    SelectedFlockerIds = this.m_selectedFlockerIds
                };

                // A rejected DTO stops the state here, before the owner registration and the web
                // request.
                if (!this.m_owner.ValidateDto<EvolveFlockerResultSharedDataObject>(dto, this.m_callback))
                    return;

                // Mark the client version
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<EvolveFlockerRequestDTO, EvolveFlockerResultSharedDataObject>(dto, this.m_callback);

                // Enqueue a new web request
                // ReSharper disable once ArrangeRedundantParentheses
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);
            }

            /// <summary>
            /// Uses the same selector as EvolveFlockerInstantlyState because both responses carry
            /// EvolveFlockerResultSharedData.
            /// </summary>
            public override void OnEvolveFlockerResponseDTO(EvolveFlockerRequestDTO req, EvolveFlockerResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
                this.m_owner.ForwardResponseAndSetStateToLoggedIn(this.m_callback, timeout, statusCode, res, r => r.EvolveFlockerResultSharedData);
            }
        }

        /// <summary>
        /// Request state that asks the server to resolve a mission battle automatically and
        /// delivers the combat end result.
        /// </summary>
        private class ExecuteAutoBattleState : BaseState
        {
            /// <summary>
            /// Each field except m_combatTemplate is assigned in the constructor and copied into
            /// the request DTO.
            /// </summary>
            private readonly string m_missionBalancingId;
            private readonly int m_difficultyLevel;
            private readonly List<int> m_flockerIds;
            private readonly string m_combatTemplate;
            private readonly string m_combatMap;
            private readonly int m_hotspotUid;
            private readonly string m_coopPartnerId;
            private readonly Action<CombatEndSharedDataObject> m_callback;

            /// <summary>
            /// Here hotspotUid comes before difficultyLevel, so two int arguments sit next to each
            /// other, and swapping them compiles but sends the wrong values. coopPartner is stored
            /// as the partner id and combatMapName as the map.
            /// </summary>
            public ExecuteAutoBattleState(OnlineLogicLayer owner, string missionBalancingId, int hotspotUid, int difficultyLevel, List<int> flockerIds,
                string coopPartner, string combatMapName, Action<CombatEndSharedDataObject> callback) : base(owner)
            {
                this.m_missionBalancingId = missionBalancingId;
                this.m_difficultyLevel = difficultyLevel;
                this.m_flockerIds = flockerIds;
                this.m_hotspotUid = hotspotUid;
                this.m_combatMap = combatMapName;
                this.m_coopPartnerId = coopPartner;
                this.m_callback = callback;
            }

            /// <summary>
            /// Maps the fields onto the DTO: flocker ids go to FlockerUniqueIds, the hotspot uid to
            /// HotspotId, and the partner id to CoopPartner.
            /// </summary>
            public override void Start()
            {
                var dto = new ExecuteAutoBattleRequestDTO
                {
                    MissionBalancingId = this.m_missionBalancingId,
                    DifficultyLevel = this.m_difficultyLevel,
                    FlockerUniqueIds = this.m_flockerIds,
                    HotspotId = this.m_hotspotUid,
                    CoopPartner = this.m_coopPartnerId,
                    CombatMap = this.m_combatMap
                };
                // The result type passed to validation is CombatEndSharedDataObject, matching the
                // callback.
                if (!this.m_owner.ValidateDto<CombatEndSharedDataObject>(dto, this.m_callback))
                    return;

                // The owner gets the DTO and callback before the enqueue, in the same order as the
                // other states.
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<ExecuteAutoBattleRequestDTO, CombatEndSharedDataObject>(dto, this.m_callback);

                // Same endpoint, headers and arguments as every other request in this file.
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);
            }

            /// <summary>
            /// Selects CombatEndSharedData from the auto-battle response for the stored callback.
            /// </summary>
            public override void OnExecuteAutoBattle(ExecuteAutoBattleRequestDTO req, ExecuteAutoBattleResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
                this.m_owner.ForwardResponseAndSetStateToLoggedIn(this.m_callback, timeout, statusCode, res,
                    r => r.CombatEndSharedData);
            }
        }

        /// <summary>
        /// Request state that looks up competitors for an event, using two id lists and an event
        /// setup value.
        /// </summary>
        private class FetchEventCompetitorsState : BaseState
        {
            private readonly Action<FetchEventCompetitorsSharedDataObject> m_callback;
            /// <summary>
            /// Both id lists are stored as references to the caller's lists, not copies.
            /// </summary>
            private readonly List<string> m_ownCompetitorIds;
            private readonly List<string> m_otherCompetitorIds;
            private readonly string m_eventSetupBalancingData;

            /// <summary>
            /// Stores the lists, the setup string and the callback; nothing is sent until Start.
            /// </summary>
            public FetchEventCompetitorsState(OnlineLogicLayer owner, List<string>ownCompetitorIds, List<string>otherCompetitorIds, string eventSetupBalancingData, Action<FetchEventCompetitorsSharedDataObject> callback) : base(owner)
            {
                this.m_ownCompetitorIds = ownCompetitorIds;
                this.m_otherCompetitorIds = otherCompetitorIds;
                this.m_eventSetupBalancingData = eventSetupBalancingData;
                this.m_callback = callback;
            }

            /// <summary>
            /// Copies the setup value and both id lists into the DTO and runs the shared sequence.
            /// </summary>
            public override void Start()
            {
                var dto = new FetchEventCompetitorsRequestDTO
                {
                    EventSetupBalancingData = this.m_eventSetupBalancingData,
                    OtherCompetitorIds = this.m_otherCompetitorIds,
                    OwnCompetitorIds = this.m_ownCompetitorIds
                };
                // When validation fails the state returns without registering or enqueueing.
                if (!this.m_owner.ValidateDto<FetchEventCompetitorsSharedDataObject>(dto, this.m_callback))
                    return;

                // Mark the version
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<FetchEventCompetitorsRequestDTO, FetchEventCompetitorsSharedDataObject>(dto, this.m_callback);

                // Enqueue a new web request
                // ReSharper disable once ArrangeRedundantParentheses
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);
            }

            /// <summary>
            /// Forwards FetchEventCompetitorsSharedData to the stored callback; the req and
            /// callback arguments are not used.
            /// </summary>
            public override void OnFetchEventCompetitorsResponseDTO(FetchEventCompetitorsRequestDTO req, FetchEventCompetitorsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {                
                this.m_owner.ForwardResponseAndSetStateToLoggedIn(this.m_callback, timeout, statusCode, res,
                    r => r.FetchEventCompetitorsSharedData);
            }
        }

        /// <summary>
        /// Request state that takes no UI input and asks for the tasks of the running event.
        /// </summary>
        private class FetchEventTasksFromRunningEventState : BaseState
        {
            // Callback function
            private readonly Action<FetchEventTasksFromRunningEventSharedDataObject> m_callback;

            public FetchEventTasksFromRunningEventState(OnlineLogicLayer owner,
                Action<FetchEventTasksFromRunningEventSharedDataObject> callback) : base(owner)
            {
                this.m_callback = callback;
            }

            /// <summary>
            /// Only the callback varies, so the DTO is created empty and goes through the shared
            /// sequence.
            /// </summary>
            public override void Start()
            {
                // The request has no properties set here; anything else it carries is added later
                // by the owner calls.
                var dto = new FetchEventTasksFromRunningEventRequestDTO();

                if (!this.m_owner.ValidateDto<FetchEventTasksFromRunningEventSharedDataObject>(dto, this.m_callback))
                    return;

                // Mark the client version
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<FetchEventTasksFromRunningEventRequestDTO, FetchEventTasksFromRunningEventSharedDataObject>(dto, this.m_callback);

                // Enqueue a new web request
                // ReSharper disable once ArrangeRedundantParentheses
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);
            }

            /// <summary>
            /// Forwards FetchEventTasksFromRunningEventSharedData to the stored callback.
            /// </summary>
            public override void OnFetchEventTasksFromRunningEventResponseDTO(
                FetchEventTasksFromRunningEventRequestDTO req, FetchEventTasksFromRunningEventResponseDTO res, bool timeout,
                int statusCode, Action<object> callback)
            {
                this.m_owner.ForwardResponseAndSetStateToLoggedIn(this.m_callback, timeout, statusCode, res,
                    r => r.FetchEventTasksFromRunningEventSharedData);
            }
        }

        /// <summary>
        /// Request state that fetches messages, with no input apart from the callback.
        /// </summary>
        private class FetchMessagesState : BaseState
        {
            // Callback function
            private readonly Action<ReadMessageSharedDataObject> m_callback;

            public FetchMessagesState(OnlineLogicLayer owner, Action<ReadMessageSharedDataObject> callback)
                : base(owner)
            {
                this.m_callback = callback;
            }

            /// <summary>
            /// Sends an empty FetchMessagesRequestDTO using the same validate, register and enqueue
            /// order.
            /// </summary>
            public override void Start()
            {
                // No fields are set on the DTO in this state.
                var dto = new FetchMessagesRequestDTO();

                // A false result stops the state before the owner call and the enqueue.
                if (!this.m_owner.ValidateDto<ReadMessageSharedDataObject>(dto, this.m_callback))
                    return;

                // Mark the client version
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<FetchMessagesRequestDTO, ReadMessageSharedDataObject>(dto, this.m_callback);

                // Enqueue a new web request
                // ReSharper disable once ArrangeRedundantParentheses
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);
            }

            // Message fetched
            public override void OnFetchMessagesResponseDTO(FetchMessagesRequestDTO req,
                FetchMessagesResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                this.m_owner.ForwardResponseAndSetStateToLoggedIn(this.m_callback, timeout, statusCode, res,
                    r => r.ReadMessageSharedData);
            }
        }


        private partial class FetchPlayerClanDataState : BaseState
        {
            /// <summary>
            /// The callback is typed to FetchClanSharedDataObject and is handed to both validation
            /// and registration in Start.
            /// </summary>
            private readonly Action<FetchClanSharedDataObject> m_callback;

            /// <summary>
            /// Stores only the callback, because the request carries no UI input.
            /// </summary>
            public FetchPlayerClanDataState(OnlineLogicLayer owner, Action<FetchClanSharedDataObject> callback) : base(owner)
            {
                this.m_callback = callback;
            }

            /// <summary>
            /// Builds an empty FetchPlayerClanDataRequestDTO and runs the same validate, register
            /// and enqueue order as the other request states.
            /// </summary>
            public override void Start()
            {

                // No properties are set, so whatever the request carries comes from the owner
                // calls that follow.
                var dto = new FetchPlayerClanDataRequestDTO();

                // Returning here means nothing is registered or enqueued for this state.
                if (!this.m_owner.ValidateDto<FetchClanSharedDataObject>(dto, this.m_callback))
                    return;

                // Mark the version
                this.m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<FetchPlayerClanDataRequestDTO, FetchClanSharedDataObject>(dto, this.m_callback);

                // Enqueue a new web request
                // ReSharper disable once ArrangeRedundantParentheses
                this.m_owner.m_webServiceClient.Enqueue(this.m_owner.m_serverUrl,
                    this.m_owner.AddEssentialHeaders(null), 1, false, dto);

            }
        }
        #endregion
    }
}
