/*
 * Nested state classes of OnlineLogicLayer that handle joining a clan, league or event, kicking a
 * clan member and leaving a clan, together with the LoggedInState from which such requests start.
 * Each request state builds its request DTO in Start and checks it with ValidateDto. If the check
 * passes, it registers the request with its callback and then queues it on the web service client.
 * The matching response override passes the response, the timeout flag and the status code to
 * ForwardResponseAndSetStateToLoggedIn, with a selector that picks which member of the response
 * reaches the caller. LoggedInState does no work itself: each of its overrides returns a newly
 * built state object for the requested operation.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;

namespace Assets.Scripts.Logic
{
    internal partial class OnlineLogicLayer : ILogicLayer
    {
        /// <summary>
        /// Request state for joining a specific clan; it keeps the target clan and join type until
        /// Start turns them into a JoinClanRequestDTO.
        /// </summary>
        private class JoinClanState : BaseState
        {
            /// <summary>
            /// Typed caller callback kept for the whole request; the response override uses this
            /// field, not the untyped callback argument it receives.
            /// </summary>
            private readonly Action<JoinClanSharedDataObject> m_callback;
            /// <summary>
            /// Copied unchanged into the request's ClanId; nothing here checks it for null or
            /// empty, so any rejection comes from ValidateDto.
            /// </summary>
            private readonly string m_clanId;
            private readonly ClanJoinType m_clanJoinType;

            /// <summary>
            /// Only stores its arguments; no request is built or sent until Start runs.
            /// </summary>
            public JoinClanState(OnlineLogicLayer owner, string clanId, ClanJoinType joinType, Action<JoinClanSharedDataObject> callback)
                : base(owner)
            {
                m_clanId = clanId;
                m_clanJoinType = joinType;
                m_callback = callback;
            }

            /// <summary>
            /// The steps run in a fixed order: build, validate, register, then enqueue.
            /// </summary>
            public override void Start()
            {
                // The DTO is built fresh on each Start call from the values captured in the
                // constructor.
                var req = new JoinClanRequestDTO { ClanId = m_clanId, JoinType = m_clanJoinType };
                // ValidateDto also receives the callback. When the check fails, Start returns
                // before anything is registered or queued, so this state itself sends no request.
                if (!m_owner.ValidateDto(req, m_callback))
                {
                    return;
                }
                // Registration comes before the Enqueue call, so the request and its callback are
                // already linked when the request is queued.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                // All states in this file queue their requests with the same call shape: the
                // owner's server URL, AddEssentialHeaders(null), and the fixed arguments 1 and
                // false.
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            /// <summary>
            /// The req and callback parameters are ignored. The reply goes to the callback stored
            /// at construction, and the timeout flag and status code are passed through for the
            /// owner to handle.
            /// </summary>
            public override void OnJoinClanResponseDTO(JoinClanRequestDTO req, JoinClanResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // The selector hands the caller only JoinClanSharedData out of the response DTO,
                // not the whole response.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.JoinClanSharedData);
            }
        }


        /// <summary>
        /// Request state for joining the current league; it needs no input besides the callback
        /// because the request carries no fields.
        /// </summary>
        private class JoinCurrentLeagueState : BaseState
        {
            private readonly Action<JoinLeagueSharedDataObject> m_callback;

            public JoinCurrentLeagueState(OnlineLogicLayer owner, Action<JoinLeagueSharedDataObject> callback)
                : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                // The request DTO is built with no properties set, so ValidateDto checks it with
                // default values only.
                var req = new JoinCurrentLeagueRequestDTO();
                if (!m_owner.ValidateDto(req, m_callback))
                {
                    return;
                }
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            /// <summary>
            /// As in the other states here, the stored m_callback is used instead of the callback
            /// parameter.
            /// </summary>
            public override void OnJoinCurrentLeagueResponseDTO(JoinCurrentLeagueRequestDTO req,
                JoinCurrentLeagueResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // The selector passes the response's FinishLeagueSharedData member to the caller's
                // JoinLeagueSharedDataObject callback.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res,
                    resDto => resDto.FinishLeagueSharedData);
            }
        }


        /// <summary>
        /// Request state for joining an event; its only input is a string that becomes the
        /// request's EventSetupBalancingData.
        /// </summary>
        private class JoinEventState : BaseState
        {
            private readonly Action<JoinEventSharedDataObject> m_callback;
            /// <summary>
            /// Held as an opaque string and copied as-is into the request; this class does not
            /// parse or check it.
            /// </summary>
            private readonly string m_eventSetupBalancingData;

            public JoinEventState(OnlineLogicLayer owner, string eventSetupBalancingData, Action<JoinEventSharedDataObject> callback)
                : base(owner)
            {
                m_eventSetupBalancingData = eventSetupBalancingData;
                m_callback = callback;
            }

            public override void Start()
            {
                // The DTO is built from the stored string, so a null or empty value reaches
                // ValidateDto unchanged.
                var req = new JoinEventRequestDTO { EventSetupBalancingData = m_eventSetupBalancingData };
                if (!m_owner.ValidateDto(req, m_callback))
                {
                    return;
                }
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            /// <summary>
            /// Forwards JoinEventSharedData from the response. The request argument is not used, so
            /// the reply cannot be checked against what was sent.
            /// </summary>
            public override void OnJoinEventResponseDTO(JoinEventRequestDTO req, JoinEventResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.JoinEventSharedData);
            }
        }


        /// <summary>
        /// Request state for removing one member from the clan; its callback takes an
        /// EditClanSharedDataObject rather than a kick-specific type.
        /// </summary>
        private class KickMemberFromClanState : BaseState
        {
            private readonly Action<EditClanSharedDataObject> m_callback;
            /// <summary>
            /// The identifier of the member to remove, copied unchanged into MemberIdToKick when
            /// Start builds the request.
            /// </summary>
            private readonly string m_memberIdToKick;

            public KickMemberFromClanState(OnlineLogicLayer owner, string memberIdToKick, Action<EditClanSharedDataObject> callback)
                : base(owner)
            {
                m_memberIdToKick = memberIdToKick;
                m_callback = callback;
            }

            public override void Start()
            {
                // Exactly one member id goes into each request; removing several members takes one
                // state instance per member.
                var req = new KickMemberRequestDTO { MemberIdToKick = m_memberIdToKick };
                if (!m_owner.ValidateDto(req, m_callback))
                {
                    return;
                }
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            /// <summary>
            /// The selector returns EditClanSharedData, so the caller receives the clan data as it
            /// comes back in this response.
            /// </summary>
            public override void OnKickMemberResponseDTO(KickMemberRequestDTO req, KickMemberResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.EditClanSharedData);
            }
        }


        /// <summary>
        /// Request state for leaving the current clan; like the league join, the request has no
        /// fields and only a callback is stored.
        /// </summary>
        private class LeaveCurrentClanState : BaseState
        {
            private readonly Action<LeaveClanSharedDataObject> m_callback;

            public LeaveCurrentClanState(OnlineLogicLayer owner, Action<LeaveClanSharedDataObject> callback)
                : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                // An empty DTO is validated; the server tells which clan is left from the request
                // itself, since no clan id is sent.
                var req = new LeaveCurrentClanRequestDTO();
                if (!m_owner.ValidateDto(req, m_callback))
                {
                    return;
                }
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            /// <summary>
            /// Forwards LeaveClanSharedData, with the timeout and status handling left to
            /// ForwardResponseAndSetStateToLoggedIn.
            /// </summary>
            public override void OnLeaveCurrentClanResponseDTO(LeaveCurrentClanRequestDTO req, LeaveCurrentClanResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.LeaveClanSharedData);
            }
        }


        private partial class LoggedInState : BaseState
        {
            public LoggedInState(OnlineLogicLayer owner)
                : base(owner)
            {
            }

            /// <summary>
            /// Start is deliberately empty. Entering LoggedInState sends no request, so this state
            /// stays idle until one of its overrides is called.
            /// </summary>
            public override void Start()
            {
            }

            /// <summary>
            /// Passes all eight arguments, including the flocker id list and coop partner, to
            /// StartCombatState in the same order. The list reference is handed over, not copied
            /// here.
            /// </summary>
            public override BaseState StartCombat(string missionBalancingId, int hotspotUID, int difficultyLevel,
                List<int> flockerIds, string coopPartnerId, string combatMapName, string combatTemplate, Action<CombatStartSharedDataObject> callback)
            {
                return new StartCombatState(m_owner, missionBalancingId, hotspotUID, difficultyLevel, flockerIds,
                    coopPartnerId, combatMapName, combatTemplate, callback);
            }

            /// <summary>
            /// The start data object from an earlier StartCombat is passed into EndCombatState,
            /// which ties the end request to that combat.
            /// </summary>
            public override BaseState EndCombat(CombatStartSharedDataObject combatStartSharedDataObject,
                Action<CombatEndSharedDataObject> callback)
            {
                return new EndCombatState(m_owner, combatStartSharedDataObject, callback);
            }

            /// <summary>
            /// Every override below follows one pattern: it builds a new state from m_owner and its
            /// arguments and returns it, and LoggedInState itself sends nothing.
            /// </summary>
            public override BaseState IncreaseInventoryLimit(Action<InventoryIncreaseSharedDataObject> callback)
            {
                return new IncreaseInventoryLimitState(m_owner, callback);
            }

            /// <summary>
            /// The tracking dictionary and loot table are passed through as references. Changes the
            /// caller makes to them before the new state runs would show up in that state.
            /// </summary>
            public override BaseState AddLootTable(LootDropTable lootTable, Dictionary<string, string> trackingDictionary,
                int lootTableLevel, Action<GenericSharedDataObject> callback)
            {
                return new AddLootTableState(m_owner, lootTable, trackingDictionary, lootTableLevel, callback);
            }

            /// <summary>
            /// Source and target flockers plus the selected ids go unchanged into
            /// FuseFlockersState; this state checks none of them.
            /// </summary>
            public override BaseState FuseFlockers(FlockerSharedGameData sourceFlocker,
                FlockerSharedGameData targetFlocker, List<int> selectedFlockerIds,
                Action<FuseFlockerResultSharedDataObject> callback)
            {
                return new FuseFlockersState(m_owner, sourceFlocker, targetFlocker,
                    selectedFlockerIds, callback);
            }

            public override BaseState SellFlocker(FlockerSharedGameData soldFlocker,
                List<int> selectedFlockerIds, Action<SellFlockerResultSharedDataObject> callback)
            {
                return new SellFlockerState(m_owner, soldFlocker, selectedFlockerIds, callback);
            }

            /// <summary>
            /// The byPremium flag is passed straight through; how it changes the evolve request is
            /// decided in EvolveFlockerState.
            /// </summary>
            public override BaseState EvolveFlocker(bool byPremium, List<int> selectedFlockerIds,
                Action<EvolveFlockerResultSharedDataObject> callback)
            {
                return new EvolveFlockerState(m_owner, byPremium, selectedFlockerIds, callback);
            }

            public override BaseState StartEvolveFlockerQuest(FlockerSharedGameData evolvableFlocker,
                int branchIndex, Action<StartEvolveFlockerQuestSharedDataObject> callback)
            {
                return new StartEvolveFlockerQuestState(m_owner, evolvableFlocker, branchIndex, callback);
            }

            /// <summary>
            /// The abort callback uses EvolveFlockerResultSharedDataObject, the same result type as
            /// EvolveFlocker.
            /// </summary>
            public override BaseState AbortFlockerEvolveQuest(Action<EvolveFlockerResultSharedDataObject> callback)
            {
                return new AbortFlockerEvolveQuestState(m_owner, callback);
            }

            public override BaseState BuyOfferFromShop(string offerNameId,
                Action<BuyShopOfferSharedDataObject> callback)
            {
                return new BuyOfferFromShopState(m_owner, offerNameId, callback);
            }

            public override BaseState SpawnScoutTargetHotspots(ScoutTargetSharedDataObject scoutTarget,
                Action<SpawnScoutTargetHotspotsSharedDataObject> callback)
            {
                return new SpawnScoutTargetHotspotsState(m_owner, scoutTarget, callback);
            }

            public override BaseState SpawnScoutTargets(Action<SpawnScoutTargetsSharedDataObject> callback)
            {
                return new SpawnScoutTargetsState(m_owner, callback);
            }

            public override BaseState SpawnCampaign(Action<SpawnCampaignSharedDataObject> callback)
            {
                return new SpawnCampaignState(m_owner, callback);
            }

            public override BaseState UpdateScouts(Action<UpdateScoutsSharedDataObject> callback)
            {
                return new UpdateScoutsState(m_owner, callback);
            }

            /// <summary>
            /// Uses the same BuyShopOfferSharedDataObject callback type as BuyOfferFromShop, but
            /// identifies the offer by shop name and slot id instead of by offer id.
            /// </summary>
            public override BaseState BuyShopOfferWithSpecificSlot(string shopName, int slotId,
                Action<BuyShopOfferSharedDataObject> callback)
            {
                return new BuyOfferWithSpecificSlotState(m_owner, shopName, slotId, callback);
            }

            public override BaseState ClaimTaskReward(QuestSharedGameData containedQuest, TaskSharedGameData task,
                Action<ClaimTaskRewardSharedDataObject> callback)
            {
                return new ClaimTaskRewardState(m_owner, containedQuest, task, callback);
            }

            public override BaseState ConfirmAndRewardQuest(QuestSharedGameData quest,
                Action<ConfirmAndRewardQuestSharedDataObject> callback)
            {
                return new ConfirmAndRewardQuestState(m_owner, quest, callback);
            }

            public override BaseState UpgradeScoutLevel(Action<UpgradeScoutLevelSharedDataObject> callback)
            {
                return new UpgradeScoutLevelState(m_owner, callback);
            }

            public override BaseState ReviveFlockers(Action<ReviveFlockersResultSharedDataObject> callback)
            {
                return new ReviveFlockersState(m_owner, callback);
            }

            /// <summary>
            /// Forwards the target type, name, operation type and change value unchanged to
            /// RegisterClientQuestTriggerState; no range check is made on triggerChangeValue here.
            /// </summary>
            public override BaseState RegisterClientQuestTrigger(TargetType triggerTargetType,
                string triggerTargetName, TriggerRequirementOperationType operationType, int triggerChangeValue,
                Action<RegisterClientQuestTriggerSharedDataObject> callback)
            {
                return new RegisterClientQuestTriggerState(m_owner, triggerTargetType, triggerTargetName, operationType,
                    triggerChangeValue, callback);
            }

            public override BaseState SpawnQuestForced(string questNameId,
                Action<GenericSharedDataObject> callback)
            {
                return new SpawnQuestForcedState(m_owner, questNameId, callback);
            }

            public override BaseState SkipTaskInstant(QuestSharedGameData quest,
                TaskSharedGameData task, Action<SkipTaskSharedDataObject> callback)
            {
                return new SkipTaskInstantState(m_owner, quest, task, callback);
            }

            /// <summary>
            /// FetchMessages and ReadMessages both report through a ReadMessageSharedDataObject
            /// callback; only ReadMessages takes a list of messages.
            /// </summary>
            public override BaseState FetchMessages(Action<ReadMessageSharedDataObject> callback)
            {
                return new FetchMessagesState(m_owner, callback);
            }

            /// <summary>
            /// The message list is passed by reference to ReadMessagesState, so it should not be
            /// changed while that request is in progress.
            /// </summary>
            public override BaseState ReadMessages(List<IMailboxMessageSharedGameData> messages,
                Action<ReadMessageSharedDataObject> callback)
            {
                return new ReadMessagesState(m_owner, messages, callback);
            }

            public override BaseState ResolveCollectibleHotspot(ScoutTargetSharedGameData scoutTarget,
                ScoutTargetHotspotSharedGameData resolvedHotspot, Action<ResolveCollectibleSharedDataObject> callback)
            {
                return new ResolveCollectibleState(m_owner, scoutTarget, resolvedHotspot, callback);
            }

            public override BaseState GetAcceptedFriends(Action<FetchFriendsSharedDataObject> callback)
            {
                return new GetAcceptedFriendsState(m_owner, callback);
            }

            /// <summary>
            /// The social network ids and the two amount limits are passed through unchecked;
            /// GetRecommendedFriendsState decides how they combine.
            /// </summary>
            public override BaseState GetRecommendedFriends(List<string> socialNetworkFriendsIds,
                int matchmakedFriendsAmount, int maxSummedAmount,
                Action<FetchFriendsSharedDataObject> callback)
            {
                return new GetRecommendedFriendsState(m_owner, socialNetworkFriendsIds,
                                                      matchmakedFriendsAmount, maxSummedAmount, callback);
            }

            public override BaseState RemoveMessages(List<IMailboxMessageSharedGameData> messages,
                Action<GenericSharedDataObject> callback)
            {
                return new RemoveMessagesState(m_owner, messages, callback);
            }

            public override BaseState SendMessages(string messageBalancingId, string parameter1, int parameter2, List<string> receivers, Action<GenericSharedDataObject> callback)
            {
                return new SendMessagesState(m_owner, messageBalancingId, parameter1, parameter2, receivers, callback);
            }

            public override BaseState RemoveAcceptedFriends(List<string> removedAcceptedFriendIds, Action<GenericSharedDataObject> callback)
            {
                return new RemoveAcceptedFriendsState(m_owner, removedAcceptedFriendIds, callback);
            }

            public override BaseState CollectGoldmine(string goldmineName, Action<GenericSharedDataObject> callback)
            {
                return new CollectGoldmineState(m_owner, goldmineName, callback);
            }

            public override BaseState SpawnGoldmine(string goldmineName, Action<GenericSharedDataObject> callback)
            {
                return new SpawnGoldmineState(m_owner, goldmineName, callback);
            }

            public override BaseState GetSpecificFriends(List<string> socialIds, Action<FetchFriendsSharedDataObject> callback)
            {
                return new GetSpecificFriendsState(m_owner, socialIds, callback);
            }

            /// <summary>
            /// Unlike StartCombat, this takes no combat template and its callback receives a
            /// CombatEndSharedDataObject directly.
            /// </summary>
            public override BaseState ExecuteAutoBattle(string missionBalancingId, int hotspotId,
                int difficultyLevel, List<int> uniqueFlockerIdList, string coopPartner,
                string combatMapName, Action<CombatEndSharedDataObject> callback)
            {
                return new ExecuteAutoBattleState(m_owner, missionBalancingId, hotspotId, difficultyLevel,
                    uniqueFlockerIdList, coopPartner, combatMapName, callback);
            }

            public override BaseState ClaimDailyLoginReward(Action<UpdateDailyLoginCalenderSharedDataObject> callback)
            {
                return new ClaimDailyLoginRewardState(m_owner, callback);
            }

            public override BaseState GetDailyLoginCalendar(Action<UpdateDailyLoginCalenderSharedDataObject> callback)
            {
                return new GetDailyLoginCalendarState(m_owner, callback);
            }

            public override BaseState FinishCurrentLeague(Action<FinishLeagueSharedDataObject> callback)
            {
                return new FinishCurrentLeagueState(m_owner, callback);
            }

            /// <summary>
            /// Returns a GetCompetitorsState even though the override name ends in RequestDTO; the
            /// competitor ids, league identifier and setup id are passed through in that order.
            /// </summary>
            public override BaseState GetCompetitorsRequestDTO(List<string> competitorIds, string leagueIdentifier, string leagueSetupId, Action<FetchCompetitorsRequestSharedDataObject> callback)
            {
                return new GetCompetitorsState(m_owner, competitorIds, leagueIdentifier, leagueSetupId, callback);
            }

            public override BaseState GetCurrentLeagueSetup(Action<FinishLeagueSharedDataObject> callback)
            {
                return new GetCurrentLeagueSetupState(m_owner, callback);
            }

            /// <summary>
            /// isFree is passed straight through to GetLeaguePvPOpponentsState, which decides how
            /// it changes the opponent request.
            /// </summary>
            public override BaseState GetLeaguePvPOpponents(bool isFree, Action<GetLeaguePvPOpponentsSharedDataObject> callback)
            {
                return new GetLeaguePvPOpponentsState(m_owner, isFree, callback);
            }

            /// <summary>
            /// This is the only override here whose callback is a plain Action, so the caller gets
            /// completion but no data object.
            /// </summary>
            public override BaseState SubmitMatchmakingParameters(Action callback)
            {
                return new SubmitMatchmakingParametersState(m_owner, callback);
            }

            /// <summary>
            /// The refreshNews flag is handed to UpdateSpecialOfferEnvironmentState unchanged.
            /// </summary>
            public override BaseState UpdateSpecialOfferEnvironment(bool refreshNews, Action<GenericSharedDataObject> callback)
            {
                return new UpdateSpecialOfferEnvironmentState(m_owner, refreshNews, callback);
            }

            public override BaseState ClaimDailyTickets(Action<GenericSharedDataObject> callback)
            {
                return new ClaimDailyTicketsState(m_owner, callback);
            }

            public override BaseState GetPlayerChatData(List<string> senderIds, Action<PlayerChatInfoSharedDataObject> callback)
            {
                return new GetPlayerChatDataState(m_owner, senderIds, callback);
            }

            public override BaseState TalkWithNpcFlocker(NpcItemSharedGameData npcItem, Action<GenericSharedDataObject> callback)
            {
                return new TalkWithNpcFlockerState(m_owner, npcItem, callback);
            }

            /// <summary>
            /// The social id string is passed on without a null or empty check in this state.
            /// </summary>
            public override BaseState SetExternalSocialId(string socialId, Action<SetExternalSocialIdSharedDataObject> callback)
            {
                return new SetExternalSocialIdState(m_owner, socialId, callback);
            }

            /// <summary>
            /// The player name is passed to SetSocialPlayerNameState as given, with no trimming or
            /// length check here.
            /// </summary>
            public override BaseState SetSocialPlayerName(string playerName, Action<SetPlayerNameSharedDataObject> callback)
            {
                return new SetSocialPlayerNameState(m_owner, playerName, callback);
            }
        }
    }
}
