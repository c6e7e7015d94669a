/*
 * Sets up the online logic layer. The constructor stores the logger, server address, API and
 * client versions, web service client and connection checker. It passes AddSignatureIfNecessary to
 * the client's SetPreSendHook and creates the round-trip time aggregator. It then builds one API
 * path prefix and calls RegisterTypesCallbacksEndpointsFor for each endpoint, binding a request
 * DTO type and its response DTO type to a path, an HTTP method and the handler that receives the
 * reply. The layer's state is set to DisconnectedState only after all of these bindings.
 */
using System;
using System.Collections.Generic;

using Chimera.Library.Components.Interfaces;

using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Social;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.DTO.Misc;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

namespace Assets.Scripts.Logic {
    internal partial class OnlineLogicLayer : ILogicLayer {

        /// <summary>
        /// Created empty with the instance and readonly, so this one queue object lasts for the
        /// layer's whole lifetime; its contents can change but the field is never replaced.
        /// </summary>
        private readonly Queue<QueuedOperation> m_queuedOperations = new Queue<QueuedOperation>();
        /// <summary>
        /// Maps a Type to a delegate that takes an object and an Action&lt;object&gt; callback.
        /// Being keyed by Type, it holds at most one delegate per type. It is readonly like the
        /// queue, so the map itself is never swapped out.
        /// </summary>
        private readonly Dictionary<Type, Action<object, Action<object>>> m_enqueueRequestDTOsAndCallbacks = new Dictionary<Type, Action<object, Action<object>>>();

        /// <summary>
        /// Starts at construction time using the local clock from DateTime.Now. Until the field is
        /// updated, any elapsed-time check against it counts from when the layer was built.
        /// </summary>
        private DateTime m_lastChimeraAccessTokenRefreshTime = DateTime.Now;



        //-------------------------------------------------------------------------
        public OnlineLogicLayer(ILogger logger, String serverurl, IChWebServiceClient webServiceClient, IInternetConnectionChecker connChecker, String serverApiVersion, String clientVersion) {

            m_logger = logger;
            m_serverUrl = serverurl;

            m_serverApiVersion = serverApiVersion;
            m_clientVersion = clientVersion;

            m_webServiceClient = webServiceClient;
            // SetPreSendHook is called directly on the argument, so a null webServiceClient throws
            // here before any endpoint is registered. The hook is this instance's own
            // AddSignatureIfNecessary method.
            m_webServiceClient.SetPreSendHook(AddSignatureIfNecessary);

            m_internetConnChecker = connChecker;

            // The aggregator receives this while the constructor is still running. The endpoint
            // registrations and m_state below are not yet set at this point, so anything the
            // aggregator reads from the layer during its own construction sees them unset.
            m_roundTripTimeAggregator = new RoundTripTimeAggregator(this);

            // With a version such as "v2" the prefix is "api/v2" and the login path becomes
            // "api/v2/login". With a null or empty version the prefix is empty and the path is
            // just "/login". Every path below starts with "/", which is why the prefix does not
            // end with one.
            String apiPrefix = (String.IsNullOrEmpty(m_serverApiVersion)) ? String.Empty : "api/" + m_serverApiVersion;

            // In each registration, the generic arguments decide which request type goes to the
            // path and which response type the named handler receives. The string and the
            // HttpMethods value give the route.
            RegisterTypesCallbacksEndpointsFor<LoginRequestDTO, LoginResponseDTO>(apiPrefix + "/login", HttpMethods.Post, OnLoginResponseDTO);
            RegisterTypesCallbacksEndpointsFor<UpdateCytavikAccessTokenRequestDTO, UpdateCytavikAccessTokenResponseDTO>(apiPrefix + "/cytavik_token", HttpMethods.Put, OnUpdateCytavikAccessTokenResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SetPlayerAgeRequestDTO, SetPlayerAgeResponseDTO>(apiPrefix + "/player/age", HttpMethods.Put, OnSetPlayerAgeResponseDTO);

            // Handler names do not always follow the DTO names. WaveSetup requests go to
            // /combat/start and their replies to OnCombatStartResponse, and ExecuteAutoBattle
            // replies go to OnExecuteAutoBattle.
            RegisterTypesCallbacksEndpointsFor<WaveSetupRequestDTO, WaveSetupResponseDTO>(apiPrefix + "/combat/start", HttpMethods.Post, OnCombatStartResponse);
            RegisterTypesCallbacksEndpointsFor<CombatEndRequestDTO, CombatEndResponseDTO>(apiPrefix + "/combat/end", HttpMethods.Post, OnCombatEndResponseDTO);
            RegisterTypesCallbacksEndpointsFor<ExecuteAutoBattleRequestDTO, ExecuteAutoBattleResponseDTO>(apiPrefix + "/combat/execute_auto", HttpMethods.Post, OnExecuteAutoBattle);
            // The coin doubler reward is registered with Get, while the other combat endpoints
            // here use Post.
            RegisterTypesCallbacksEndpointsFor<CollectCoinDoublerVideoRewardRequestDTO, CollectCoinDoublerVideoRewardResponseDTO>(apiPrefix + "/combat/coindoubler", HttpMethods.Get, OnCollectCoinDoublerVideoRewardResponseDTO);

            RegisterTypesCallbacksEndpointsFor<AddLootTableRequestDTO, AddLootTableResponseDTO>(apiPrefix + "/loot_table", HttpMethods.Put, OnAddLootTableResponseDTO);

            // Evolve and evolve/instant are separate paths with separate DTO pairs and handlers,
            // so the instant variant is its own request type rather than a field on the normal
            // evolve request.
            RegisterTypesCallbacksEndpointsFor<FuseFlockersRequestDTO, FuseFlockersResponseDTO>(apiPrefix + "/flocker/fuse", HttpMethods.Post, OnFuseFlockersResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SellFlockerRequestDTO, SellFlockerResponseDTO>(apiPrefix + "/flocker/sell", HttpMethods.Post, OnSellFlockerResponseDTO);
            RegisterTypesCallbacksEndpointsFor<EvolveFlockerRequestDTO, EvolveFlockerResponseDTO>(apiPrefix + "/flocker/evolve", HttpMethods.Post, OnEvolveFlockerResponseDTO);
            RegisterTypesCallbacksEndpointsFor<EvolveFlockerInstantlyRequestDTO, EvolveFlockerInstantlyResponseDTO>(apiPrefix + "/flocker/evolve/instant", HttpMethods.Post, OnEvolveFlockerInstantlyResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SetSelectedFlockerTeamRequestDTO, SetSelectedFlockerTeamResponseDTO>(apiPrefix + "/flocker/team", HttpMethods.Put, OnSetSelectedFlockerTeamResponseDTO);

            RegisterTypesCallbacksEndpointsFor<IncreaseInventoryLimitRequestDTO, IncreaseInventoryLimitResponseDTO>(apiPrefix + "/inventory/increase_limit", HttpMethods.Put, OnIncreaseInventoryLimitResponseDTO);
            RegisterTypesCallbacksEndpointsFor<ClaimCollectionRewardRequestDTO, ClaimCollectionRewardResponseDTO>(apiPrefix + "/inventory/collectionreward/claim", HttpMethods.Put, OnClaimCollectionRewardResponseDTO);

            // This path is registered twice: Post with the start DTOs and Delete with the abort
            // DTOs. The two registrations differ only in HTTP method and types. The same pattern
            // recurs for /messages, /friends/accepted, /current_league, /event and /adventure.
            RegisterTypesCallbacksEndpointsFor<StartEvolveFlockerQuestRequestDTO, StartEvolveFlockerQuestResponseDTO>(apiPrefix + "/quest/flocker/evolve", HttpMethods.Post, OnStartEvolveFlockerQuestResponseDTO);
            RegisterTypesCallbacksEndpointsFor<AbortFlockerEvolveQuestRequestDTO, AbortFlockerEvolveQuestResponseDTO>(apiPrefix + "/quest/flocker/evolve", HttpMethods.Delete, OnAbortFlockerEvolveQuestResponseDTO);

            RegisterTypesCallbacksEndpointsFor<ConfirmAndRewardQuestRequestDTO, ConfirmAndRewardQuestResponseDTO>(apiPrefix + "/quest/confirm_and_reward", HttpMethods.Post, OnConfirmAndRewardQuestResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SkipTaskInstantRequestDTO, SkipTaskInstantResponseDTO>(apiPrefix + "/quest/task/skip", HttpMethods.Post, OnSkipTaskInstantResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SpawnQuestForcedRequestDTO, SpawnQuestForcedResponseDTO>(apiPrefix + "/quest/spawn_forced", HttpMethods.Post, OnSpawnQuestForcedResponseDTO);
            RegisterTypesCallbacksEndpointsFor<ClaimTaskRewardRequestDTO, ClaimTaskRewardResponseDTO>(apiPrefix + "/quest/task/claim_reward", HttpMethods.Post, OnClaimTaskRewardResponseDTO);
            // The quest trigger path sits directly under the prefix, not under /quest like the
            // neighbouring quest endpoints.
            RegisterTypesCallbacksEndpointsFor<RegisterClientQuestTriggerRequestDTO, RegisterClientQuestTriggerResponseDTO>(apiPrefix + "/register_client_quest_trigger", HttpMethods.Post, OnRegisterClientQuestTriggerResponseDTO);

            // Each shop purchase variant has its own path: buy, buy/external, buywithspecificslot
            // and buywithspecificslotandcount. The specific-slot reply goes to
            // OnBuyShopOfferWithSpecificResponse.
            RegisterTypesCallbacksEndpointsFor<BuyShopOfferRequestDTO, BuyShopOfferResponseDTO>(apiPrefix + "/shop/offer/buy", HttpMethods.Post, OnBuyShopOfferResponseDTO);
            RegisterTypesCallbacksEndpointsFor<BuyExternalOfferFromShopRequestDTO, BuyExternalOfferFromShopResponseDTO>(apiPrefix + "/shop/offer/buy/external", HttpMethods.Post, OnBuyExternalOfferFromShopResponseDTO);
            RegisterTypesCallbacksEndpointsFor<BuyShopOfferWithSpecificSlotRequestDTO, BuyShopOfferWithSpecificSlotResponseDTO>(apiPrefix + "/shop/offer/buywithspecificslot", HttpMethods.Post, OnBuyShopOfferWithSpecificResponse);
            RegisterTypesCallbacksEndpointsFor<BuyShopOfferWithSpecificSlotAndCountRequestDTO, BuyShopOfferWithSpecificSlotAndCountResponseDTO>(apiPrefix + "/shop/offer/buywithspecificslotandcount", HttpMethods.Post, OnBuyShopOfferWithSpecificSlotAndCountResponse);
            RegisterTypesCallbacksEndpointsFor<InstantBuyCurrencyRequestDTO, InstantBuyCurrencyResponseDTO>(apiPrefix + "/shop/currency/buy_instant", HttpMethods.Post, OnInstantBuyCurrencyResponseDTO);
            RegisterTypesCallbacksEndpointsFor<UpdateSpecialOfferEnvironmentRequestDTO, UpdateSpecialOfferEnvironmentResponseDTO>(apiPrefix + "/special_offer_environment", HttpMethods.Put, OnUpdateSpecialOfferEnvironmentResponseDTO);

            // Scout targets, scouts and campaign are read with Get, while spawning scout target
            // hotspots uses Post on its own /spawn path.
            RegisterTypesCallbacksEndpointsFor<SpawnScoutTargetsRequestDTO, SpawnScoutTargetsResponseDTO>(apiPrefix + "/worldmap/scouttargets", HttpMethods.Get, OnSpawnScoutTargetsResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SpawnScoutTargetHotspotsRequestDTO, SpawnScoutTargetHotspotsResponseDTO>(apiPrefix + "/worldmap/scouttargethotspots/spawn", HttpMethods.Post, OnSpawnScoutTargetHotspotsResponseDTO);
            RegisterTypesCallbacksEndpointsFor<UpdateScoutsRequestDTO, UpdateScoutsResponseDTO>(apiPrefix + "/worldmap/scouts", HttpMethods.Get, OnUpdateScoutsResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SpawnCampaignRequestDTO, SpawnCampaignResponseDTO>(apiPrefix + "/worldmap/campaign", HttpMethods.Get, OnSpawnCampaignReponse);
            
            // Revive is registered under /flocker even though it is listed apart from the other
            // flocker endpoints. Only the path and method passed here decide its route.
            RegisterTypesCallbacksEndpointsFor<ReviveFlockersRequestDTO, ReviveFlockersResponseDTO>(apiPrefix + "/flocker/revive", HttpMethods.Post, OnReviveFlockersResponseDTO);

            RegisterTypesCallbacksEndpointsFor<UpgradeScoutLevelRequestDTO, UpgradeScoutLevelResponseDTO>(apiPrefix + "/scoutlevel/upgrade", HttpMethods.Put, OnUpgradeScoutLevelResponseDTO);
            RegisterTypesCallbacksEndpointsFor<ResolveCollectibleRequestDTO, ResolveCollectibleResponseDTO>(apiPrefix + "/resolve_collectible", HttpMethods.Post, OnResolveCollectibleResponseDTO);

            // /messages is used twice: Get with the FetchMessages DTOs and Post with the
            // SendMessages DTOs. Consume and remove each have their own Post path.
            RegisterTypesCallbacksEndpointsFor<FetchMessagesRequestDTO, FetchMessagesResponseDTO>(apiPrefix + "/messages", HttpMethods.Get, OnFetchMessagesResponseDTO);
            RegisterTypesCallbacksEndpointsFor<ReadMessagesRequestDTO, ReadMessagesResponseDTO>(apiPrefix + "/messages/consume", HttpMethods.Post, OnReadMessagesResponseDTO);
            RegisterTypesCallbacksEndpointsFor<RemoveMessagesRequestDTO, RemoveMessagesResponseDTO>(apiPrefix + "/messages/remove", HttpMethods.Post, OnRemoveMessagesResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SendMessagesRequestDTO, SendMessagesResponseDTO>(apiPrefix + "/messages", HttpMethods.Post, OnSendMessagesResponseDTO);

            // Friend lookups use three methods: Get for accepted friends, Post for recommended
            // friends and Put for specific friends. Delete on the same /friends/accepted path
            // removes friends.
            RegisterTypesCallbacksEndpointsFor<GetAcceptedFriendsRequestDTO, GetAcceptedFriendsResponseDTO>(apiPrefix + "/friends/accepted", HttpMethods.Get, OnGetAcceptedFriendsResponseDTO);
            RegisterTypesCallbacksEndpointsFor<GetRecommendedFriendsRequestDTO, GetRecommendedFriendsResponseDTO>(apiPrefix + "/friends/recommended", HttpMethods.Post, OnGetRecommendedFriendsResponseDTO);
            RegisterTypesCallbacksEndpointsFor<RemoveAcceptedFriendsRequestDTO, RemoveAcceptedFriendsResponseDTO>(apiPrefix + "/friends/accepted", HttpMethods.Delete, OnRemoveAcceptedFriendsResponseDTO);
            RegisterTypesCallbacksEndpointsFor<GetSpecificFriendsRequestDTO, GetSpecificFriendsResponseDTO>(apiPrefix + "/friends/specific", HttpMethods.Put, OnGetSpecificFriendsResponseDTO);
            
            // All three social profile setters use Post, each on its own path directly under the
            // prefix.
            RegisterTypesCallbacksEndpointsFor<SetExternalSocialIdRequestDTO, SetExternalSocialIdResponseDTO>(apiPrefix + "/external_social_id", HttpMethods.Post, OnSetExternalSocialIdResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SetSocialPlayerNameRequestDTO, SetSocialPlayerNameResponseDTO>(apiPrefix + "/social_player_name", HttpMethods.Post, OnSetSocialPlayerNameResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SetPlayerAvatarRequestDTO, SetPlayerAvatarResponseDTO>(apiPrefix + "/playeravatar", HttpMethods.Post, OnSetPlayerAvatarResponseDTO);

            // Goldmine spawn and collect are both Post, on separate paths under /goldmine.
            RegisterTypesCallbacksEndpointsFor<SpawnGoldmineRequestDTO, SpawnGoldmineResponseDTO>(apiPrefix + "/goldmine/spawn", HttpMethods.Post, OnSpawnGoldmineResponseDTO);
            RegisterTypesCallbacksEndpointsFor<CollectGoldmineRequestDTO, CollectGoldmineResponseDTO>(apiPrefix + "/goldmine/collect", HttpMethods.Post, OnCollectGoldmineResponseDTO);

            // Both login calendar endpoints use Get, including the one that claims the reward.
            RegisterTypesCallbacksEndpointsFor<GetDailyLoginCalendarRequestDTO, GetDailyLoginCalendarResponseDTO>(apiPrefix + "/login_calendar", HttpMethods.Get, OnGetDailyLoginCalendarResponseDTO);
            RegisterTypesCallbacksEndpointsFor<ClaimDailyLoginRewardRequestDTO, ClaimDailyLoginRewardResponseDTO>(apiPrefix + "/login_calendar_reward", HttpMethods.Get, OnClaimDailyLoginRewardResponseDTO);

            // Joining uses Get on /current_league/join. The bare /current_league path takes Post
            // with the FinishCurrentLeague DTOs and Get with the GetCurrentLeagueSetup DTOs.
            RegisterTypesCallbacksEndpointsFor<JoinCurrentLeagueRequestDTO, JoinCurrentLeagueResponseDTO>(apiPrefix + "/current_league/join", HttpMethods.Get, OnJoinCurrentLeagueResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FinishCurrentLeagueRequestDTO, FinishCurrentLeagueResponseDTO>(apiPrefix + "/current_league", HttpMethods.Post, OnFinishCurrentLeagueResponseDTO);
            RegisterTypesCallbacksEndpointsFor<GetCurrentLeagueSetupRequestDTO, GetCurrentLeagueSetupResponseDTO>(apiPrefix + "/current_league", HttpMethods.Get, OnGetCurrentLeagueSetupResponseDTO);
            // PvP opponents are requested with Post on /league_pvp_opponent, outside
            // /current_league, while matchmaking parameters are submitted under /current_league.
            RegisterTypesCallbacksEndpointsFor<GetLeaguePvPOpponentsRequestDTO, GetLeaguePvPOpponentsResponseDTO>(apiPrefix + "/league_pvp_opponent", HttpMethods.Post, OnGetLeaguePvPOpponentsResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SubmitMatchmakingParametersRequestDTO, SubmitMatchmakingParametersResponseDTO>(apiPrefix + "/current_league/submit_matchmaking_parameters", HttpMethods.Post, OnSubmitMatchmakingParametersResponseDTO);
            RegisterTypesCallbacksEndpointsFor<GetCompetitorsRequestDTO, GetCompetitorsResponseDTO>(apiPrefix + "/league_competitors", HttpMethods.Put, OnGetCompetitorsResponseDTO);
            RegisterTypesCallbacksEndpointsFor<GetPlayerChatDataRequestDTO, GetPlayerChatDataResponseDTO>(apiPrefix + "/player_chatdata", HttpMethods.Post, OnGetPlayerChatDataResponseDTO);
            RegisterTypesCallbacksEndpointsFor<TalkWithNpcFlockerRequestDTO, TalkWithNpcFlockerResponseDTO>(apiPrefix + "/talk_with_npc_flockers", HttpMethods.Put, OnTalkWithNpcFlockerResponseDTO);

            // Daily tickets are claimed with Get on /daily_tickets.
            RegisterTypesCallbacksEndpointsFor<ClaimDailyTicketsRequestDTO, ClaimDailyTicketsResponseDTO>(apiPrefix + "/daily_tickets", HttpMethods.Get, OnClaimDailyTicketsResponseDTO);

            // Clan endpoints mix methods. Create, join, leave and perk activation use Post. Edit
            // and the fetches of specific, public, filtered and ranked clans use Put. Player clan
            // data and recommended clans use Get.
            RegisterTypesCallbacksEndpointsFor<CreateNewClanRequestDTO, CreateNewClanResponseDTO>(apiPrefix + "/clan/create", HttpMethods.Post, OnCreateNewClanResponseDTO);
            RegisterTypesCallbacksEndpointsFor<EditClanDataRequestDTO, EditClanDataResponseDTO>(apiPrefix + "/clan/edit", HttpMethods.Put, OnEditClanDataResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FetchPlayerClanDataRequestDTO, FetchPlayerClanDataResponseDTO>(apiPrefix + "/clan/data", HttpMethods.Get, OnFetchPlayerClanDataResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FetchSpecificClansRequestDTO, FetchSpecificClansResponseDTO>(apiPrefix + "/clan/fetch_specific", HttpMethods.Put, OnFetchSpecificClansResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FetchSpecificPublicClansRequestDTO, FetchSpecificPublicClansResponseDTO>(apiPrefix + "/clan/fetch_specific_public", HttpMethods.Put, OnFetchSpecificPublicClansResponseDTO);
            RegisterTypesCallbacksEndpointsFor<JoinClanRequestDTO, JoinClanResponseDTO>(apiPrefix + "/clan/join", HttpMethods.Post, OnJoinClanResponseDTO);
            RegisterTypesCallbacksEndpointsFor<LeaveCurrentClanRequestDTO, LeaveCurrentClanResponseDTO>(apiPrefix + "/clan/leave", HttpMethods.Post, OnLeaveCurrentClanResponseDTO);
            RegisterTypesCallbacksEndpointsFor<GetRecommendedClansRequestDTO, GetRecommendedClansResponseDTO>(apiPrefix + "/clan/recommended_clans", HttpMethods.Get, OnGetRecommendedClansResponseDTO);
            RegisterTypesCallbacksEndpointsFor<ActivateClanPerkRequestDTO, ActivateClanPerkResponseDTO>(apiPrefix + "/clan/activate_perk", HttpMethods.Post, OnActivateClanPerkResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FetchSpecificPublicClansFilteredRequestDTO, FetchSpecificPublicClansFilteredResponseDTO>(apiPrefix + "/clan/filtered", HttpMethods.Put, OnFetchSpecificPublicClansFilteredResponseDTO);
            // Kicking a member is a Delete on /clan/members, while role changes use Put on the
            // longer /clan/members/role path.
            RegisterTypesCallbacksEndpointsFor<KickMemberRequestDTO, KickMemberResponseDTO>(apiPrefix + "/clan/members", HttpMethods.Delete, OnKickMemberResponseDTO);
            RegisterTypesCallbacksEndpointsFor<ChangeClanMemberRoleRequestDTO, ChangeClanMemberRoleResponseDTO>(apiPrefix + "/clan/members/role", HttpMethods.Put, OnChangeClanMemberRoleResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FetchRankedClansRequestDTO, FetchRankedClansResponseDTO>(apiPrefix + "/clan/ranked", HttpMethods.Put, OnFetchRankedClansResponseDTO);

            // /event takes Post to join and Delete to finish. The clan task endpoints below sit
            // under /event/clantasks and use Put to update, Get for the running event and Post to
            // clean up.
            RegisterTypesCallbacksEndpointsFor<JoinEventRequestDTO, JoinEventResponseDTO>(apiPrefix + "/event", HttpMethods.Post, OnJoinEventResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FinishEventRequestDTO, FinishEventResponseDTO>(apiPrefix + "/event", HttpMethods.Delete, OnFinishEventResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FetchEventCompetitorsRequestDTO, FetchEventCompetitorsResponseDTO>(apiPrefix + "/event/competitors", HttpMethods.Put, OnFetchEventCompetitorsResponseDTO);
            RegisterTypesCallbacksEndpointsFor<UpdateClanEventTasksRequestDTO, UpdateClanEventTasksResponseDTO>(apiPrefix + "/event/clantasks/update", HttpMethods.Put, OnUpdateClanEventTasksResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FetchEventTasksFromRunningEventRequestDTO, FetchEventTasksFromRunningEventResponseDTO>(apiPrefix + "/event/clantasks/running", HttpMethods.Get, OnFetchEventTasksFromRunningEventResponseDTO);
            RegisterTypesCallbacksEndpointsFor<CleanupEventTasksRequestDTO, CleanupEventTasksResponseDTO>(apiPrefix + "/event/clantasks/cleanup", HttpMethods.Post, OnCleanupEventTasksResponseDTO);
            // Collecting and spawning event items both use Post, on separate paths under
            // /event/item.
            RegisterTypesCallbacksEndpointsFor<CollectEventItemRequestDTO, CollectEventItemResponseDTO>(apiPrefix + "/event/item/collect", HttpMethods.Post, OnCollectEventItemResponseDTO);
            RegisterTypesCallbacksEndpointsFor<SpawnEventItemsRequestDTO, SpawnEventItemsResponseDTO>(apiPrefix + "/event/item/spawn", HttpMethods.Post, OnSpawnEventItemsResponseDTO);

            // /adventure follows the same pairing as /event: Post starts an adventure and Delete
            // finishes it.
            RegisterTypesCallbacksEndpointsFor<StartAdventureRequestDTO, StartAdventureResponseDTO>(apiPrefix + "/adventure", HttpMethods.Post, OnStartAdventureResponseDTO);
            RegisterTypesCallbacksEndpointsFor<FinishAdventureRequestDTO, FinishAdventureResponseDTO>(apiPrefix + "/adventure", HttpMethods.Delete, OnFinishAdventureResponseDTO);

            // Finishing the tutorial is a Delete on /tutorial, the only tutorial endpoint
            // registered in this constructor.
            RegisterTypesCallbacksEndpointsFor<FinishTutorialRequestDTO, FinishTutorialResponseDTO>(apiPrefix + "/tutorial", HttpMethods.Delete, OnFinishTutorialResponseDTO);

        	// The managed frequent update uses Put on its own path.
        	RegisterTypesCallbacksEndpointsFor<ManagedFrequentUpdateRequestDTO, ManagedFrequentUpdateResponseDTO>(apiPrefix + "/managedfrequentupdate", HttpMethods.Put, OnManagedFrequentUpdateResponseDTO);

            // Server time is fetched with Get on /time, the last endpoint registered before the
            // state is set.
            RegisterTypesCallbacksEndpointsFor<FetchServerTimeRequestDTO, FetchServerTimeResponseDTO>(apiPrefix + "/time", HttpMethods.Get, OnFetchServerTimeResponseDTO);

            // Assigned last, after every endpoint is registered, so the layer begins in
            // DisconnectedState with the full set of bindings already made. DisconnectedState also
            // receives this instance.
            m_state = new DisconnectedState(this);
        }
    }
}
