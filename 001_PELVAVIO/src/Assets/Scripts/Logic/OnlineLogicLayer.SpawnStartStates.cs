/*
 * Each nested state class here carries out one server round trip for the owning OnlineLogicLayer.
 * The constructor stores the call's arguments and a typed result callback, and Start builds a
 * request DTO from them. Start then checks the DTO with ValidateDto, registers it with the
 * callback, and queues it on the shared m_webServiceClient using m_serverUrl and the headers from
 * AddEssentialHeaders. When a response handler is overridden, it passes the stored callback, the
 * timeout flag, the status code and the response to ForwardResponseAndSetStateToLoggedIn, along
 * with a selector that picks out the shared-data object the caller receives.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.DTO.Social;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace Assets.Scripts.Logic
{
    partial class OnlineLogicLayer : ILogicLayer
    {
        /// <summary>
        /// Sends the caller's chosen flocker team and reports back with the GenericSharedData part
        /// of the server's answer.
        /// </summary>
        private class SetSelectedFlockerTeamState : BaseState
        {
            private readonly Action<GenericSharedDataObject> m_callback;
            /// <summary>
            /// Holds the caller's own list reference, not a copy, so any change the caller makes
            /// before Start runs ends up in the request.
            /// </summary>
            private readonly List<int> m_flockerList;

            public SetSelectedFlockerTeamState(OnlineLogicLayer owner, List<int> flockerList, Action<GenericSharedDataObject> callback)
                : base(owner)
            {
                m_callback = callback;
                m_flockerList = flockerList;
            }

            public override void Start()
            {
                SetSelectedFlockerTeamRequestDTO request = new SetSelectedFlockerTeamRequestDTO { FlockerList = m_flockerList };

                // If validation fails, Start returns before the request is registered or queued,
                // so nothing is sent and no response handler runs for this state.
                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                // Registration comes before Enqueue, so the request and its callback are already
                // recorded by the time the request sits in the web service queue.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                // Every state in this file passes the same server URL, a fresh set of essential
                // headers and the same two trailing arguments; only the request object differs.
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            /// <summary>
            /// The result goes to m_callback, stored at construction, not to the callback parameter
            /// of this handler, which is left unused here.
            /// </summary>
            public override void OnSetSelectedFlockerTeamResponseDTO(SetSelectedFlockerTeamRequestDTO req, SetSelectedFlockerTeamResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // The selector is applied to the response to get the value handed to m_callback;
                // the owner also uses the timeout and status code it receives here.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r =>
                    r.GenericSharedData
                );
            }
        }

        /// <summary>
        /// Asks the server to set the player's social name and returns the SetPlayerNameSharedData
        /// part of the response.
        /// </summary>
        private class SetSocialPlayerNameState : BaseState
        {
            private readonly Action<SetPlayerNameSharedDataObject> m_callback;
            private readonly string m_socialPlayerName;

            public SetSocialPlayerNameState(OnlineLogicLayer owner, string socialPlayerName, Action<SetPlayerNameSharedDataObject> callback)
                : base(owner)
            {
                m_callback = callback;
                m_socialPlayerName = socialPlayerName;
            }

            public override void Start()
            {
                // The name is copied into the request unchanged; any check on empty or null names
                // happens in ValidateDto, not in this state.
                SetSocialPlayerNameRequestDTO request = new SetSocialPlayerNameRequestDTO { PlayerName = m_socialPlayerName };

                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            /// <summary>
            /// Like the other handlers, this ends by having the owner forward the result and switch
            /// to the logged-in state, so a later request can start from there.
            /// </summary>
            public override void OnSetSocialPlayerNameResponseDTO(SetSocialPlayerNameRequestDTO req, SetSocialPlayerNameResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(
                    m_callback, timeout, statusCode, res, r =>
                        r.SetPlayerNameSharedData
                );
            }
        }

        /// <summary>
        /// Skips a quest task at once by naming both the quest and the task in the request.
        /// </summary>
        private class SkipTaskInstantState : BaseState
        {
            private readonly QuestSharedGameData m_quest;
            private readonly TaskSharedGameData m_task;
            private readonly Action<SkipTaskSharedDataObject> m_callback;

            public SkipTaskInstantState(OnlineLogicLayer owner, QuestSharedGameData quest, TaskSharedGameData task, Action<SkipTaskSharedDataObject> callback)
                : base(owner)
            {
                m_quest = quest;
                m_task = task;
                m_callback = callback;
            }

            public override void Start()
            {
                // Both quest and task, and their Data objects, must be non-null, because their
                // NameIds are read here before ValidateDto runs; a null would throw instead of
                // failing validation.
                SkipTaskInstantRequestDTO request = new SkipTaskInstantRequestDTO
                {
                    QuestNameId = m_quest.Data.NameId,
                    TaskNameId = m_task.Data.NameId
                };

                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            /// <summary>
            /// The caller receives SkipTaskSharedData selected from the response, which lets it see
            /// what the skip changed.
            /// </summary>
            public override void OnSkipTaskInstantResponseDTO(SkipTaskInstantRequestDTO req, SkipTaskInstantResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(
                    m_callback, timeout, statusCode, res, r => r.SkipTaskSharedData
                );
            }
        }

        /// <summary>
        /// Requests a campaign spawn; the request carries no fields of its own, so its content
        /// comes only from what the owner adds when registering it.
        /// </summary>
        private class SpawnCampaignState : BaseState
        {
            private readonly Action<SpawnCampaignSharedDataObject> m_callback;

            public SpawnCampaignState(OnlineLogicLayer owner, Action<SpawnCampaignSharedDataObject> callback)
                : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                // A new DTO is built on every Start, so the request never carries values left over
                // from an earlier run of this state.
                SpawnCampaignRequestDTO request = new SpawnCampaignRequestDTO();

                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            public override void OnSpawnCampaignResponseDTO(SpawnCampaignRequestDTO req, SpawnCampaignResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(
                    m_callback, timeout, statusCode, res, r => r.SpawnCampaignSharedData
                );
            }
        }

        /// <summary>
        /// Requests event item spawning with an empty request body and returns
        /// SpawnEventItemsSharedData to the caller.
        /// </summary>
        private class SpawnEventItemsState : BaseState
        {
            private readonly Action<SpawnEventItemsSharedDataObject> m_callback;

            public SpawnEventItemsState(OnlineLogicLayer owner, Action<SpawnEventItemsSharedDataObject> callback)
                : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                // The request has no parameters set here, but it still goes through the same
                // validate, register and enqueue order as the others.
                SpawnEventItemsRequestDTO request = new SpawnEventItemsRequestDTO();

                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);

                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            public override void OnSpawnEventItemsResponseDTO(SpawnEventItemsRequestDTO req, SpawnEventItemsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(
                    m_callback, timeout, statusCode, res, r => r.SpawnEventItemsSharedData
                );
            }
        }

        /// <summary>
        /// Asks the server to spawn the goldmine named by the caller and returns the generic shared
        /// data from the reply.
        /// </summary>
        private class SpawnGoldmineState : BaseState
        {
            private readonly Action<GenericSharedDataObject> m_callback;
            private readonly string m_goldmineName;

            public SpawnGoldmineState(OnlineLogicLayer owner, string goldmineName, Action<GenericSharedDataObject> callback)
                : base(owner)
            {
                m_callback = callback;
                m_goldmineName = goldmineName;
            }

            public override void Start()
            {
                // The goldmine name is passed through unchanged; this state does not check whether
                // the name exists.
                SpawnGoldmineRequestDTO request = new SpawnGoldmineRequestDTO { GoldmineName = m_goldmineName };

                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            public override void OnSpawnGoldmineResponseDTO(SpawnGoldmineRequestDTO req, SpawnGoldmineResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(
                      m_callback, timeout, statusCode, res, r =>
                            r.GenericSharedData
                );
            }
        }

        /// <summary>
        /// Forces a quest, given by its name id, to spawn, and reports the GenericSharedData part
        /// of the response.
        /// </summary>
        private class SpawnQuestForcedState : BaseState
        {
            private readonly string m_questNameId;
            private readonly Action<GenericSharedDataObject> m_callback;

            public SpawnQuestForcedState(OnlineLogicLayer owner, string questNameId, Action<GenericSharedDataObject> callback)
                : base(owner)
            {
                m_questNameId = questNameId;
                m_callback = callback;
            }

            public override void Start()
            {
                // The quest name id is stored as a plain string, so unlike SkipTaskInstantState no
                // object is dereferenced before validation.
                SpawnQuestForcedRequestDTO request = new SpawnQuestForcedRequestDTO { QuestNameId = m_questNameId };

                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            public override void OnSpawnQuestForcedResponseDTO(SpawnQuestForcedRequestDTO req, SpawnQuestForcedResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(
                    m_callback, timeout, statusCode, res, r =>
                        r.GenericSharedData
                );
            }
        }

        /// <summary>
        /// Asks for the hotspots of one scout target and returns
        /// SpawnScoutTargetsHotspotsSharedData to the caller.
        /// </summary>
        private class SpawnScoutTargetHotspotsState : BaseState
        {
            private ScoutTargetSharedDataObject m_scoutTarget;
            private readonly Action<SpawnScoutTargetHotspotsSharedDataObject> m_callback;

            public SpawnScoutTargetHotspotsState(OnlineLogicLayer owner, ScoutTargetSharedDataObject scoutTarget, Action<SpawnScoutTargetHotspotsSharedDataObject> callback)
                : base(owner)
            {
                m_scoutTarget = scoutTarget;
                m_callback = callback;
            }

            public override void Start()
            {
                // The whole scout target object from the caller goes into the request, not just an
                // id, and it is assigned by reference.
                SpawnScoutTargetHotspotsRequestDTO request = new SpawnScoutTargetHotspotsRequestDTO { ScoutTarget = m_scoutTarget };

                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            /// <summary>
            /// This override's name differs from the ResponseDTO naming of the others; it has to
            /// match the base state's method exactly to be called.
            /// </summary>
            public override void OnSpawnScoutTargetHotspotsReponse(SpawnScoutTargetHotspotsRequestDTO req, SpawnScoutTargetHotspotsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(
                    m_callback, timeout, statusCode, res, r =>
                        r.SpawnScoutTargetHotspotsSharedData
                );
            }
        }

        /// <summary>
        /// Requests a new set of scout targets with a request that has no fields, and returns
        /// SpawnScoutTargetsSharedData.
        /// </summary>
        private class SpawnScoutTargetsState : BaseState
        {
            private readonly Action<SpawnScoutTargetsSharedDataObject> m_callback;

            public SpawnScoutTargetsState(OnlineLogicLayer owner, Action<SpawnScoutTargetsSharedDataObject> callback)
                : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                SpawnScoutTargetsRequestDTO request = new SpawnScoutTargetsRequestDTO();

                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            public override void OnSpawnScoutTargetsResponseDTO(SpawnScoutTargetsRequestDTO req, SpawnScoutTargetsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(
                    m_callback, timeout, statusCode, res, r =>
                        r.SpawnScoutTargetsSharedData
                );
            }
        }

        /// <summary>
        /// Starts an adventure at a chosen hotspot with the given flockers and returns
        /// StartAdventureSharedData.
        /// </summary>
        private class StartAdventureState : BaseState
        {
            private readonly Action<StartAdventureSharedDataObject> m_callback;
            private readonly ScoutTargetHotspotSharedDataObject m_hotspot;
            private readonly List<int> m_flockers;

            /// <summary>
            /// The hotspot and the flocker list are stored by reference, as in the other states, so
            /// they must stay unchanged until Start has built the request.
            /// </summary>
            public StartAdventureState(OnlineLogicLayer owner, ScoutTargetHotspotSharedDataObject hotspot, List<int> flockers, Action<StartAdventureSharedDataObject> callback) : base(owner)
            {
                m_hotspot = hotspot;
                m_flockers = flockers;
                m_callback = callback;
            }

            public override void Start()
            {
                // The request pairs the hotspot object with the flocker id list; ValidateDto is
                // the only check on them before sending.
                StartAdventureRequestDTO request = new StartAdventureRequestDTO { Hotspot = m_hotspot, Flockers = m_flockers };

                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }

            /// <summary>
            /// The callback receives StartAdventureSharedData through the same
            /// forward-and-return-to-logged-in path as the other states.
            /// </summary>
            public override void OnStartAdventureResponseDTO(StartAdventureRequestDTO req, StartAdventureResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(
                    m_callback, timeout, statusCode, res, r =>
                        r.StartAdventureSharedData
                );
            }
        }

        private partial class StartCombatState : BaseState
        {
            /// <summary>
            /// These fields capture every input of a combat start, so Start can build the wave
            /// setup request later without going back to the caller.
            /// </summary>
            private readonly string m_missionBalancingId;
            private readonly int m_difficultyLevel;
            private readonly List<int> m_flockerIds;
            private readonly string m_combatTemplate;
            private readonly string m_combatMap;
            private readonly int m_hotspotUid;
            private readonly string m_coopPartnerId;
            private readonly Action<CombatStartSharedDataObject> m_callback;

            /// <summary>
            /// The parameter order differs from the field order and from the request: hotspotUid
            /// comes second here but fills HotspotId, and combatMapName fills m_combatMap.
            /// </summary>
            public StartCombatState(OnlineLogicLayer owner, string missionBalancingId, int hotspotUid, int difficultyLevel, List<int> flockerIds, string coopPartnerId, string  combatMapName, string combatTemplate, Action<CombatStartSharedDataObject> callback)
                : base(owner)
            {
                m_missionBalancingId = missionBalancingId;
                m_difficultyLevel = difficultyLevel;
                m_flockerIds = flockerIds;
                m_hotspotUid = hotspotUid;
                m_combatMap = combatMapName;
                m_combatTemplate= combatTemplate;
                m_coopPartnerId = coopPartnerId;
                m_callback = callback;
            }

            public override void Start()
            {
                // A combat start is sent as a WaveSetupRequestDTO, with flockerIds placed in
                // FlockerUniqueIds; coopPartnerId is copied as given, including null.
                WaveSetupRequestDTO request = new WaveSetupRequestDTO
                {
                    MissionBalancingId = m_missionBalancingId,
                    DifficultyLevel = m_difficultyLevel,
                    FlockerUniqueIds = m_flockerIds,
                    HotspotId = m_hotspotUid,
                    CombatMap = m_combatMap,
                    CombatTemplate = m_combatTemplate,
                    CoopPartnerId = m_coopPartnerId
                };

                // When validation fails, no wave setup request is registered or sent, just as in
                // the other states.
                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                // The result type for m_callback is CombatStartSharedDataObject, so whatever
                // response handling goes with this request must produce that type.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, request);
            }
        }
    }
}
