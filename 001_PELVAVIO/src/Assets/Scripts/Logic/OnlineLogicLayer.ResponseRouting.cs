/*
 * Receives server responses for many request types and passes each one, unchanged, to the object
 * currently held in m_state, so the active state decides what a response means. Every relay has
 * the same shape: the request that was sent, the decoded response, a timeout flag, a status code
 * and a callback. The nested state classes show the sending side. Start builds a request DTO from
 * values stored by the constructor, checks it with ValidateDto, registers it with the caller's
 * callback, and enqueues it on m_webServiceClient. When the matching response is routed back to
 * that state, its override hands everything to ForwardResponseAndSetStateToLoggedIn, with a
 * selector that picks the payload out of the response.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Social;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.DTO.Misc;
using PELVAVIO.Shared.vLatest.DTO.Messaging;

namespace Assets.Scripts.Logic
{
    internal partial class OnlineLogicLayer : ILogicLayer
    {

        public void LevelUpFlockerCheat(IInventoryItemSharedGameData item,
            Action<GenericSharedDataObject> callback)
        {
        }

        /// <summary>
        /// Every relay in this file is a single call to m_state with the same five arguments in the
        /// same order. Because m_state is read when the response arrives, whichever state is
        /// current at that moment receives it, which is not necessarily the state that sent the
        /// request.
        /// </summary>
        void OnSendMessagesResponseDTO(SendMessagesRequestDTO req, SendMessagesResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            // The callback is passed through untouched, so each state chooses whether to use it.
            // The nested states below ignore it and use the callback they stored at construction.
            m_state.OnSendMessagesResponseDTO(req, res, timeout, statusCode, callback);
        }
        
        /// <summary>
        /// The original request travels with the response, so the state can read what was asked for
        /// without having kept its own copy of the request.
        /// </summary>
        void OnRemoveMessagesResponseDTO(RemoveMessagesRequestDTO req, RemoveMessagesResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnRemoveMessagesResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// timeout and statusCode are relayed exactly as received. This layer never inspects them,
        /// so all error and timeout handling for this response happens in the state.
        /// </summary>
        void OnRemoveAcceptedFriendsResponseDTO(RemoveAcceptedFriendsRequestDTO req, RemoveAcceptedFriendsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnRemoveAcceptedFriendsResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnCollectGoldmineResponseDTO(CollectGoldmineRequestDTO req, CollectGoldmineResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnCollectGoldmineResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnSpawnGoldmineResponseDTO(SpawnGoldmineRequestDTO req, SpawnGoldmineResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnSpawnGoldmineResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// As with the other relays, a null res is forwarded as-is. Whether that case is handled
        /// depends only on the state's method.
        /// </summary>
        void OnGetSpecificFriendsResponseDTO(GetSpecificFriendsRequestDTO req, GetSpecificFriendsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnGetSpecificFriendsResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnClaimDailyLoginRewardResponseDTO(ClaimDailyLoginRewardRequestDTO req, ClaimDailyLoginRewardResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnClaimDailyLoginRewardResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnGetDailyLoginCalendarResponseDTO(GetDailyLoginCalendarRequestDTO req, GetDailyLoginCalendarResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnGetDailyLoginCalendarResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Matchmaking, league and offer responses are routed in the same way as the rest. None of
        /// them gets special handling at this level.
        /// </summary>
        void OnSubmitMatchmakingParametersResponseDTO(SubmitMatchmakingParametersRequestDTO req, SubmitMatchmakingParametersResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnSubmitMatchmakingParametersResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnGetLeaguePvPOpponentsResponseDTO(GetLeaguePvPOpponentsRequestDTO req, GetLeaguePvPOpponentsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnGetLeaguePvPOpponentsResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnGetCurrentLeagueSetupResponseDTO(GetCurrentLeagueSetupRequestDTO req, GetCurrentLeagueSetupResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnGetCurrentLeagueSetupResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFinishCurrentLeagueResponseDTO(FinishCurrentLeagueRequestDTO req, FinishCurrentLeagueResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnFinishCurrentLeagueResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnUpdateSpecialOfferEnvironmentResponseDTO(UpdateSpecialOfferEnvironmentRequestDTO req, UpdateSpecialOfferEnvironmentResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnUpdateSpecialOfferEnvironmentResponseDTO(req, res, timeout, statusCode, callback);
        }
		
        /// <summary>
        /// Chat data responses follow the same single-call route. Any parsing of the response is
        /// done by m_state, not here.
        /// </summary>
        void OnGetPlayerChatDataResponseDTO(GetPlayerChatDataRequestDTO req, GetPlayerChatDataResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnGetPlayerChatDataResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnClaimDailyTicketsResponseDTO(ClaimDailyTicketsRequestDTO req, ClaimDailyTicketsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnClaimDailyTicketsResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnTalkWithNpcFlockerResponseDTO(TalkWithNpcFlockerRequestDTO req, TalkWithNpcFlockerResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnTalkWithNpcFlockerResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnGetCompetitorsResponseDTO(GetCompetitorsRequestDTO req, GetCompetitorsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnGetCompetitorsResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnUpdateCytavikAccessTokenResponseDTO(UpdateCytavikAccessTokenRequestDTO req, UpdateCytavikAccessTokenResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnUpdateCytavikAccessTokenResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// The clan handlers from here down to the ranked-clan fetch each map one clan
        /// request/response pair to a state method of the same name. Adding a clan request
        /// therefore means adding a matching method here and on the state.
        /// </summary>
        void OnLeaveCurrentClanResponseDTO(LeaveCurrentClanRequestDTO req, LeaveCurrentClanResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnLeaveCurrentClanResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnJoinClanResponseDTO(JoinClanRequestDTO req, JoinClanResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnJoinClanResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFetchSpecificPublicClansResponseDTO(FetchSpecificPublicClansRequestDTO req,
            FetchSpecificPublicClansResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnFetchSpecificPublicClansResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFetchSpecificClansResponseDTO(FetchSpecificClansRequestDTO req, FetchSpecificClansResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnFetchSpecificClansResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFetchPlayerClanDataResponseDTO(FetchPlayerClanDataRequestDTO req, FetchPlayerClanDataResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnFetchPlayerClanDataResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnEditClanDataResponseDTO(EditClanDataRequestDTO req, EditClanDataResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnEditClanDataResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnCreateNewClanResponseDTO(CreateNewClanRequestDTO req, CreateNewClanResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnCreateNewClanResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnGetRecommendedClansResponseDTO(GetRecommendedClansRequestDTO req, GetRecommendedClansResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnGetRecommendedClansResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnActivateClanPerkResponseDTO(ActivateClanPerkRequestDTO req, ActivateClanPerkResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnActivateClanPerkResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// The filtered public-clan fetch has its own relay and state method, separate from
        /// OnFetchSpecificPublicClansResponseDTO. The two responses can therefore be handled
        /// differently even though their names are close.
        /// </summary>
        void OnFetchSpecificPublicClansFilteredResponseDTO(FetchSpecificPublicClansFilteredRequestDTO req,
            FetchSpecificPublicClansFilteredResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnFetchSpecificPublicClansFilteredResponseDTO(req, res, timeout, statusCode, callback);
        }
        void OnSetPlayerAvatarResponseDTO(SetPlayerAvatarRequestDTO req, SetPlayerAvatarResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnSetPlayerAvatarResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFetchRankedClansResponseDTO(FetchRankedClansRequestDTO req, FetchRankedClansResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnFetchRankedClansResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnChangeClanMemberRoleResponseDTO(ChangeClanMemberRoleRequestDTO req, ChangeClanMemberRoleResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnChangeClanMemberRoleResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnKickMemberResponseDTO(KickMemberRequestDTO req, KickMemberResponseDTO res, bool timeout, int statusCode,
            Action<object> callback)
        {
            m_state.OnKickMemberResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFinishTutorialResponseDTO(FinishTutorialRequestDTO req, FinishTutorialResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnFinishTutorialResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnClaimCollectionRewardResponseDTO(ClaimCollectionRewardRequestDTO req, ClaimCollectionRewardResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnClaimCollectionRewardResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnStartAdventureResponseDTO(StartAdventureRequestDTO req, StartAdventureResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnStartAdventureResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFinishEventResponseDTO(FinishEventRequestDTO req, FinishEventResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnFinishEventResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnJoinEventResponseDTO(JoinEventRequestDTO req, JoinEventResponseDTO res, bool timeout, int statusCode,
            Action<object> callback)
        {
            m_state.OnJoinEventResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFinishAdventureResponseDTO(FinishAdventureRequestDTO req, FinishAdventureResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnFinishAdventureResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFetchEventCompetitorsResponseDTO(FetchEventCompetitorsRequestDTO req, FetchEventCompetitorsResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnFetchEventCompetitorsResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// The frequent-update response is relayed like any one-off request. No batching or
        /// throttling is applied at this level.
        /// </summary>
        void OnManagedFrequentUpdateResponseDTO(ManagedFrequentUpdateRequestDTO req, ManagedFrequentUpdateResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnManagedFrequentUpdateResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnInstantBuyCurrencyResponseDTO(InstantBuyCurrencyRequestDTO req, InstantBuyCurrencyResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnInstantBuyCurrencyResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnSetSocialPlayerNameResponseDTO(SetSocialPlayerNameRequestDTO req, SetSocialPlayerNameResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnSetSocialPlayerNameResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnSetExternalSocialIdResponseDTO(SetExternalSocialIdRequestDTO req, SetExternalSocialIdResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnSetExternalSocialIdResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnBuyExternalOfferFromShopResponseDTO(BuyExternalOfferFromShopRequestDTO req, BuyExternalOfferFromShopResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnBuyExternalOfferFromShopResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnJoinCurrentLeagueResponseDTO(JoinCurrentLeagueRequestDTO req, JoinCurrentLeagueResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnJoinCurrentLeagueResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnCleanupEventTasksResponseDTO(CleanupEventTasksRequestDTO req, CleanupEventTasksResponseDTO res,
            bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnCleanupEventTasksResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnFetchEventTasksFromRunningEventResponseDTO(FetchEventTasksFromRunningEventRequestDTO req,
            FetchEventTasksFromRunningEventResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnFetchEventTasksFromRunningEventResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnUpdateClanEventTasksResponseDTO(UpdateClanEventTasksRequestDTO req,
            UpdateClanEventTasksResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnUpdateClanEventTasksResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnSpawnEventItemsResponseDTO(SpawnEventItemsRequestDTO req, SpawnEventItemsResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnSpawnEventItemsResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnCollectEventItemResponseDTO(CollectEventItemRequestDTO req, CollectEventItemResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnCollectEventItemResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Server-time responses also go straight to m_state. Any clock adjustment derived from
        /// them is made by the state.
        /// </summary>
        void OnFetchServerTimeResponseDTO(FetchServerTimeRequestDTO req, FetchServerTimeResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnFetchServerTimeResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnSetSelectedFlockerTeamResponseDTO(SetSelectedFlockerTeamRequestDTO req, SetSelectedFlockerTeamResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnSetSelectedFlockerTeamResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// The login response receives no special handling in this layer. Whatever the state does
        /// with it, including any change of state, happens inside m_state.OnLoginResponseDTO.
        /// </summary>
        void OnLoginResponseDTO(LoginRequestDTO req, LoginResponseDTO res, bool timeout, int statusCode, Action<object> callback)
        {
            m_state.OnLoginResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnCollectCoinDoublerVideoRewardResponseDTO(CollectCoinDoublerVideoRewardRequestDTO req, CollectCoinDoublerVideoRewardResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnCollectCoinDoublerVideoRewardResponseDTO(req, res, timeout, statusCode, callback);
        }

        void OnEvolveFlockerInstantlyResponseDTO(EvolveFlockerInstantlyRequestDTO req, EvolveFlockerInstantlyResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnEvolveFlockerInstantlyResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Unlike its neighbours, this name has no DTO suffix, and the state method it calls uses
        /// the same shortened name. Renaming one side means renaming the other, or the relay will
        /// no longer compile.
        /// </summary>
        void OnBuyShopOfferWithSpecificSlotAndCountResponse(BuyShopOfferWithSpecificSlotAndCountRequestDTO req, BuyShopOfferWithSpecificSlotAndCountResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnBuyShopOfferWithSpecificSlotAndCountResponse(req, res, timeout, statusCode, callback);
        }

        void OnSetPlayerAgeResponseDTO(SetPlayerAgeRequestDTO req, SetPlayerAgeResponseDTO res, bool timeout,
            int statusCode, Action<object> callback)
        {
            m_state.OnSetPlayerAgeResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Sends a request to abort a flocker evolve quest and routes its answer back to the
        /// caller. The request gets no fields here, so the state needs to store only the callback.
        /// </summary>
        private class AbortFlockerEvolveQuestState : BaseState
        {
            /// <summary>
            /// The stored callback is typed to the result shared-data object, not the response DTO.
            /// The response override extracts that object before the callback sees it.
            /// </summary>
            private readonly Action<EvolveFlockerResultSharedDataObject> m_callback;

            public AbortFlockerEvolveQuestState(OnlineLogicLayer owner,
                Action<EvolveFlockerResultSharedDataObject> callback) : base(owner)
            {
                m_callback = callback;
            }

            public override void Start()
            {
                // The request is sent with whatever defaults its type gives it. No value from the
                // caller is copied in.
                var req = new AbortFlockerEvolveQuestRequestDTO();

                // When validation fails, Start returns before anything is registered or enqueued.
                // No request goes out, so this state never receives a matching response.
                // m_callback is handed to ValidateDto, which is the only other place it reaches.
                if (!m_owner.ValidateDto(req, m_callback))
                {
                    return;
                }

                // The two type arguments pair the request type with the result type the callback
                // expects. This call runs before Enqueue, so whatever it sets up for req and
                // m_callback is in place before the request is sent.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<AbortFlockerEvolveQuestRequestDTO, EvolveFlockerResultSharedDataObject>(req, m_callback);

                // The same req instance that was just registered is the one enqueued, together
                // with the server URL and the headers returned by AddEssentialHeaders.
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 1, false, req);
            }

            public override void OnAbortFlockerEvolveQuestResponseDTO(AbortFlockerEvolveQuestRequestDTO req, AbortFlockerEvolveQuestResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // The callback argument passed in by the router is not used here. The result goes
                // to m_callback, captured at construction. The lambda tells the forwarding method
                // which property of res holds the payload, EvolveFlockerResultSharedData.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.EvolveFlockerResultSharedData);
            }
        }

        /// <summary>
        /// Activates a perk for a clan. The clan id and perk item name given to the constructor are
        /// the only request data, and the result reaches the caller as an
        /// ActivateClanPerkSharedDataObject.
        /// </summary>
        private class ActivateClanPerkState : BaseState
        {
            private readonly Action<ActivateClanPerkSharedDataObject> m_callback;
            /// <summary>
            /// Copied into the request's ClanId when Start runs.
            /// </summary>
            private readonly string m_clanId;
            /// <summary>
            /// Sent as the request's PerkItemId, so the value the caller passes as perkItemName is
            /// what the server receives as the perk item id.
            /// </summary>
            private readonly string m_perkItemName;

            public ActivateClanPerkState(OnlineLogicLayer owner, string clanId, string perkItemName,
                Action<ActivateClanPerkSharedDataObject> callback) : base(owner)
            {
                // The constructor only stores its arguments. Nothing is sent until Start is
                // called.
                m_clanId = clanId;
                m_perkItemName = perkItemName;
                m_callback = callback;
            }

            public override void Start()
            {
                // The request is filled from the stored fields at the moment Start runs, not at
                // construction.
                var req = new ActivateClanPerkRequestDTO()
                {
                    ClanId = m_clanId,
                    PerkItemId = m_perkItemName
                };

                // A failed check stops Start before registration and sending. m_callback is then
                // reached only through ValidateDto.
                if (!m_owner.ValidateDto(req, m_callback))
                {
                    return;
                }
                
                // The callback is registered against this exact request object before it is
                // enqueued, so the pairing exists before the request is sent.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<ActivateClanPerkRequestDTO, ActivateClanPerkSharedDataObject>(req, m_callback);
                
                // Enqueue receives the same arguments as in the other states, with only the
                // request object differing.
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 
                    1, false, req);
            }

            /// <summary>
            /// The router's callback argument is ignored in favour of m_callback.
            /// </summary>
            public override void OnActivateClanPerkResponseDTO(ActivateClanPerkRequestDTO req,
                ActivateClanPerkResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // The selector r => r.ActivateClanPerkSharedData picks the payload from res. The
                // forwarding method receives the timeout flag and status code as well, so failed
                // or timed-out responses also go through it.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.ActivateClanPerkSharedData);
            }
        }
        
        private partial class AddLootTableState : BaseState {
            /// <summary>
            /// Receives a GenericSharedDataObject rather than a loot-specific type, as the type
            /// arguments in Start confirm.
            /// </summary>
            readonly Action<GenericSharedDataObject> m_callback;
            readonly LootDropTable m_lootTable;
            /// <summary>
            /// Holds the dictionary passed as trackingDictionary and is sent as the request's
            /// TrackingDictionary.
            /// </summary>
            readonly Dictionary<string, string> m_trackingDirectory;
            /// <summary>
            /// Sent unchanged as the request's LootTableLevel. The shown code applies no range
            /// check, so any limit depends on ValidateDto.
            /// </summary>
            readonly int m_lootTableLevel;

            public AddLootTableState(OnlineLogicLayer owner,
                LootDropTable lootTable,
                Dictionary<string, string> trackingDictionary,
                int lootTableLevel,
                Action<GenericSharedDataObject> callback) : base(owner)
            {

                // The table and dictionary are stored by reference. Changes the caller makes to
                // them after construction, and before the request is built, appear in what is
                // sent.
                m_lootTable = lootTable;
                m_trackingDirectory = trackingDictionary;
                m_lootTableLevel = lootTableLevel;
                m_callback = callback;
            }


            /// <summary>
            /// Start follows the same sequence as in the other states: build, validate, register,
            /// enqueue.
            /// </summary>
            public override void Start() {

                // All three request fields come from the stored constructor values. LootTable and
                // TrackingDictionary refer to the same objects the caller supplied.
                var req = new AddLootTableRequestDTO() {
                    LootTable = m_lootTable,
                    LootTableLevel = m_lootTableLevel,
                    TrackingDictionary = m_trackingDirectory
                };

                // An invalid request ends Start here, so nothing is registered or sent.
                if (!m_owner.ValidateDto(req, m_callback)) {
                    return;
                }

                // The type arguments pair AddLootTableRequestDTO with GenericSharedDataObject, so
                // the registered callback is typed to the generic shared-data result.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback<AddLootTableRequestDTO, GenericSharedDataObject>(req, m_callback);

                // Enqueueing comes last, after validation and registration, matching the order the
                // other states use.
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(), 
                    1, false, req);
            }
        }
    }
}
