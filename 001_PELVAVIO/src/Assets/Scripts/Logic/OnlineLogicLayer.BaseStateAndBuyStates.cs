/*
 * Provides the do-nothing defaults for the online logic layer's state objects, plus several states
 * that send shop purchase requests to the server. All request methods declared on BaseState here
 * return null, and all response handlers declared here have empty bodies, so a state reacts only
 * to the calls it overrides. Each purchase state stores its inputs in the constructor. Its Start
 * builds a request DTO, validates it through the owning layer, hands the DTO and callback to the
 * owner, and enqueues the DTO on the owner's web service client. When the matching response
 * arrives, the override passes the stored callback, timeout flag, status code, response and a
 * selector for BuyShopOfferSharedData to the owner's ForwardResponseAndSetStateToLoggedIn.
 */
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.DTO.Misc;
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using Chimera.Library.Components.DotNet;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.DTO.Event;

namespace Assets.Scripts.Logic
{
    internal partial class OnlineLogicLayer : ILogicLayer
    {
        private abstract partial class BaseState
        {

            /// <summary>
            /// Response handlers all take the same five arguments: the request that was sent, the
            /// typed response, a timeout flag, a status code and an untyped callback. The base
            /// version ignores all of them, so a response reaching a state that does not override
            /// its handler has no effect here.
            /// </summary>
            public virtual void OnJoinClanResponseDTO(JoinClanRequestDTO req, JoinClanResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            /// <summary>
            /// The public fetch and the plain fetch of specific clans have separate request and
            /// response types, so a state must override the handler that matches the request it
            /// actually sent.
            /// </summary>
            public virtual void OnFetchSpecificPublicClansResponseDTO(FetchSpecificPublicClansRequestDTO req, FetchSpecificPublicClansResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnFetchSpecificClansResponseDTO(FetchSpecificClansRequestDTO req, FetchSpecificClansResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnFetchPlayerClanDataResponseDTO(FetchPlayerClanDataRequestDTO req, FetchPlayerClanDataResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnEditClanDataResponseDTO(EditClanDataRequestDTO req, EditClanDataResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnCreateNewClanResponseDTO(CreateNewClanRequestDTO req, CreateNewClanResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnGetRecommendedClansResponseDTO(GetRecommendedClansRequestDTO req, GetRecommendedClansResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }


            /// <summary>
            /// Request methods return a BaseState, and the base implementation returns null. Only a
            /// state that overrides the method produces a state object from it, and whatever the
            /// caller does with a null result is decided outside this class.
            /// </summary>
            public virtual BaseState FetchPlayerClanData(Action<FetchClanSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The clan settings passed here (join type, level requirement, banner) are the same
            /// kinds of values EditClanData accepts later, apart from the clan name.
            /// </summary>
            public virtual BaseState CreateNewClan(string clanName, string clanDesc, ClanJoinType joinType, int joinLevelRequirement, ClanBanner banner, Action<CreateClanSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The edit and member-management methods below all report through
            /// Action&lt;EditClanSharedDataObject&gt;, so one callback type covers description
            /// changes, kicks and role changes.
            /// </summary>
            public virtual BaseState EditClanData(string newClanDesc, ClanBanner newClanBanner, ClanJoinType newClanJoinType, int newClanJoinLevel, Action<EditClanSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState LeaveCurrentClan(Action<LeaveClanSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState JoinClan(string clanId, ClanJoinType joinType, Action<JoinClanSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState FetchSpecificClans(List<string> clanIds, Action<FetchSpecificClansSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState FetchSpecificPublicClans(List<string> clanIds, Action<FetchSpecificPublicClansSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Recommended clans report through the same result type as FetchSpecificPublicClans
            /// and FetchSpecificPublicClansFiltered, so one consumer can handle all three result
            /// shapes.
            /// </summary>
            public virtual BaseState GetRecommendedClans(Action<FetchSpecificPublicClansSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState ActivateClanPerk(string clanId, string perkItemId, Action<ActivateClanPerkSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// This is the only default in this area written without spaces around the empty body,
            /// but it behaves like the other handlers and does nothing.
            /// </summary>
            public virtual void OnActivateClanPerkResponseDTO(ActivateClanPerkRequestDTO req, ActivateClanPerkResponseDTO res, bool timeout, int statusCode, Action<object> callback){}

            /// <summary>
            /// The filter arrives as a rule plus a free-text string. The base does not look at
            /// either, so any interpretation belongs to the overriding state.
            /// </summary>
            public virtual BaseState FetchSpecificPublicClansFiltered(ClanSearchFilterRule searchFilterRule, string filter, Action<FetchSpecificPublicClansSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The avatar is given as a source plus three sprite strings. The base takes no
            /// position on which of them are meaningful for a given source.
            /// </summary>
            public virtual BaseState SetPlayerAvatar(AvatarSource source, string internalSprite, string externalSprite, string frameSprite, Action<SetPlayerAvatarSharedDataObject> callback)
            {
                return null;
            }

            public virtual void OnSetPlayerAvatarResponseDTO(SetPlayerAvatarRequestDTO req, SetPlayerAvatarResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnFetchRankedClansResponseDTO(FetchRankedClansRequestDTO req, FetchRankedClansResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnChangeClanMemberRoleResponseDTO(ChangeClanMemberRoleRequestDTO req, ChangeClanMemberRoleResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnKickMemberResponseDTO(KickMemberRequestDTO req, KickMemberResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual BaseState KickMemberFromClan(string memberIdToKick, Action<EditClanSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState ChangeClanMemberRole(string memberSocialId, ClanTitle newMemberRole, Action<EditClanSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// fetchAmount is an int with no range check at this level. Zero or negative values
            /// reach an overriding state unchanged.
            /// </summary>
            public virtual BaseState FetchRankedClans(ClanRankingFetchMethod fetchMethod, int fetchAmount, Action<FetchRankedPublicClansSharedDataObject> callback)
            {
                return null;
            }

            public virtual void OnFinishTutorialResponseDTO(FinishTutorialRequestDTO req, FinishTutorialResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnClaimCollectionRewardResponseDTO(ClaimCollectionRewardRequestDTO req, ClaimCollectionRewardResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            /// <summary>
            /// The isFlocker flag is passed through untouched, so the overriding state decides how
            /// nameId is read for each case.
            /// </summary>
            public virtual BaseState ClaimCollectionReward(string nameId, bool isFlocker, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState FinishTutorial(string tutorialId, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState JoinEvent(string eventSetupBalancingData, Action<JoinEventSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState FinishEvent(string eventSetupBalancingData, Action<FinishEventSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Flockers are passed as a list of ints alongside the scout hotspot object.
            /// </summary>
            public virtual BaseState StartAdventure(ScoutTargetHotspotSharedDataObject hotspot, List<int> flockers, Action<StartAdventureSharedDataObject> callback)
            {
                return null;
            }

            public virtual void OnStartAdventureResponseDTO(StartAdventureRequestDTO req, StartAdventureResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnFinishEventResponseDTO(FinishEventRequestDTO req, FinishEventResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }
            public virtual void OnJoinEventResponseDTO(JoinEventRequestDTO req, JoinEventResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnFinishAdventureResponseDTO(FinishAdventureRequestDTO req, FinishAdventureResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            /// <summary>
            /// This takes an int uid and a hard-currency flag, while StartAdventure receives a
            /// hotspot and a flocker list, so the two calls share no parameter type.
            /// </summary>
            public virtual BaseState FinishAdventure(int uid, bool useHardCurrency, Action<FinishAdventureSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Own and other competitor ids travel as two separate lists tied to one event setup
            /// string. ExecuteManagedFrequentUpdate below accepts the same three values among its
            /// arguments.
            /// </summary>
            public virtual BaseState FetchEventCompetitors(List<string> ownCompetitorIds, List<string> otherCompetitorIds, string eventSetupBalancingData, Action<FetchEventCompetitorsSharedDataObject> callback)
            {
                return null;
            }
            
            public virtual void OnFetchEventCompetitorsResponseDTO(FetchEventCompetitorsRequestDTO req, FetchEventCompetitorsResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual void OnManagedFrequentUpdateResponseDTO(ManagedFrequentUpdateRequestDTO req, ManagedFrequentUpdateResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// This request bundles event competitors, league identifiers and competitors, a news
            /// refresh flag, and jobs whose timers are ignored. An override must carry all of them,
            /// because the base keeps none.
            /// </summary>
            public virtual BaseState ExecuteManagedFrequentUpdate(List<FrequentUpdateJob> ignoreTimerFrequentUpdateJobs, bool refreshNews, string eventSetupBalancing, List<string> ownCompetitors, List<string> otherCompetiors, string leagueSetupId, string leagueIdentifier, List<string> leagueCompetitors, Action<ManagedFrequentUpdateSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The currency type is a string and the amount an int. Nothing here limits the amount,
            /// so zero or negative values pass straight through to an override.
            /// </summary>
            public virtual BaseState InstantBuyCurrency(string currencyType, int currencyAmount, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            public virtual void OnInstantBuyCurrencyResponseDTO(InstantBuyCurrencyRequestDTO req, InstantBuyCurrencyResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// The parameters match BuyExternalOfferFromShopState's constructor, apart from the
            /// owner.
            /// </summary>
            public virtual BaseState BuyExternalOfferFromShop(List<string> voucherIDs, List<float> voucherReferencePrices, string provider, Action<BuyShopOfferSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Overridden by BuyExternalOfferFromShopState below, which forwards the response to
            /// its stored callback.
            /// </summary>
            public virtual void OnBuyExternalOfferFromShopResponseDTO(BuyExternalOfferFromShopRequestDTO req, BuyExternalOfferFromShopResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            public virtual BaseState JoinCurrentLeague(Action<JoinLeagueSharedDataObject> callback)
            {
                return null;
            }

            public virtual void OnJoinCurrentLeagueResponseDTO(JoinCurrentLeagueRequestDTO req, JoinCurrentLeagueResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnCleanupEventTasksResponseDTO(CleanupEventTasksRequestDTO req, CleanupEventTasksResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }
            public virtual void OnFetchEventTasksFromRunningEventResponseDTO(FetchEventTasksFromRunningEventRequestDTO req, FetchEventTasksFromRunningEventResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }
            public virtual void OnUpdateClanEventTasksResponseDTO(UpdateClanEventTasksRequestDTO req, UpdateClanEventTasksResponseDTO res, bool timeout, int statusCode, Action<object> callback) { }

            /// <summary>
            /// Updating clan event tasks reports through the same FetchClanSharedDataObject type as
            /// FetchPlayerClanData.
            /// </summary>
            public virtual BaseState UpdateClanEventTasks(Action<FetchClanSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState FetchEventTasksFromRunningEvent(Action<FetchEventTasksFromRunningEventSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Cleanup reports through the same result type as FetchEventTasksFromRunningEvent, so
            /// both can feed one consumer.
            /// </summary>
            public virtual BaseState CleanupEventTasks(Action<FetchEventTasksFromRunningEventSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState CollectEventItem(EventSpawnObjectType collectableType, Action<CollectEventItemSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState SpawnEventItems(Action<SpawnEventItemsSharedDataObject> callback)
            {
                return null;
            }

            public virtual void OnCollectEventItemResponseDTO(CollectEventItemRequestDTO req, CollectEventItemResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSpawnEventItemsResponseDTO(SpawnEventItemsRequestDTO req, SpawnEventItemsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }
            
            public virtual void OnFetchServerTimeResponseDTO(FetchServerTimeRequestDTO req, FetchServerTimeResponseDTO res, bool timeout, int statusCode, Action<object> callback){}

            public virtual BaseState FetchServerTime(Action<FetchServerTimeSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState SetSelectedFlockerTeam(List<int> flockerList, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            public virtual void OnSetSelectedFlockerTeamResponseDTO(SetSelectedFlockerTeamRequestDTO req, SetSelectedFlockerTeamResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Login has a response handler here but no request method in this class, so states can
            /// still receive and react to login responses through this hook.
            /// </summary>
            public virtual void OnLoginResponseDTO(LoginRequestDTO req, LoginResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnCollectCoinDoublerVideoRewardResponseDTO(CollectCoinDoublerVideoRewardRequestDTO req, CollectCoinDoublerVideoRewardResponseDTO res, bool timeout, int statusCode, Action<object> callback){}

            public virtual BaseState CollectCoinDoublerVideoReward(int coinAmount, Action<GenericSharedDataObject> callback)
            {
               return null;
            }

            public virtual void OnEvolveFlockerInstantlyResponseDTO(EvolveFlockerInstantlyRequestDTO req, EvolveFlockerInstantlyResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// The branch index and the selected flocker ids are passed through unchanged. No check
            /// here ties them to the evolvable flocker.
            /// </summary>
            public virtual BaseState EvolveFlockerInstantly(int evolvableFlockerUniqueId, int branchIndex, bool byPremium, List<int> selectedFlockerIds, Action<EvolveFlockerResultSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The parameters match BuyOfferWithSpecificSlotAndCountState's constructor, apart from
            /// the owner.
            /// </summary>
            public virtual BaseState BuyOfferWithCountFromShopWithSpecificSlot(string shopNameId, int slotId, int count, Action<BuyShopOfferSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Unlike most handlers, this name has no DTO suffix.
            /// BuyOfferWithSpecificSlotAndCountState overrides it under exactly this name.
            /// </summary>
            public virtual void OnBuyShopOfferWithSpecificSlotAndCountResponse(BuyShopOfferWithSpecificSlotAndCountRequestDTO req, BuyShopOfferWithSpecificSlotAndCountResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSetPlayerAgeResponseDTO(SetPlayerAgeRequestDTO req, SetPlayerAgeResponseDTO res, bool timeout, int statusCode, Action<object> callback){}

            /// <summary>
            /// The age is a plain int with no range check at this level.
            /// </summary>
            public virtual BaseState SetPlayerAge(int age, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

        }

        #region new
        /// <summary>
        /// Carries one external offer purchase from construction to its response. It holds every
        /// input until Start and keeps the caller's callback for when the response arrives.
        /// </summary>
        private class BuyExternalOfferFromShopState : BaseState
        {
            /// <summary>
            /// The lists are stored by reference, not copied. Any change the caller makes to them
            /// before Start runs ends up in the request.
            /// </summary>
            private readonly List<string> m_voucherIds;
            private readonly List<float> m_voucherReferencePrices;
            private readonly string m_provider;
            private readonly Action<BuyShopOfferSharedDataObject> m_callback;

            /// <summary>
            /// There are no null checks in the constructor, so null lists or a null provider flow
            /// into the DTO. ValidateDto is the only check they meet.
            /// </summary>
            public BuyExternalOfferFromShopState(OnlineLogicLayer owner, List<string> voucherIds, List<float> voucherReferencePrices, string provider, Action<BuyShopOfferSharedDataObject> callback) : base(owner)
            {
                m_voucherIds = voucherIds;
                m_voucherReferencePrices = voucherReferencePrices;
                m_provider = provider;
                m_callback = callback;
            }

            /// <summary>
            /// Validation comes first. A DTO that fails ValidateDto is neither handed to the owner
            /// with the callback nor enqueued, and Start simply returns.
            /// </summary>
            public override void Start()
            {
                var req = new BuyExternalOfferFromShopRequestDTO { VoucherIds = m_voucherIds ,Provider = m_provider ,VoucherReferencePrices = m_voucherReferencePrices };
                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                // Receives the same DTO instance that is enqueued below, together with the stored
                // callback.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                // Sends to the owner's server URL with headers built by AddEssentialHeaders(null).
                // The same fixed arguments, 1 and false, are used by every purchase state in this
                // file.
                this.m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            /// <summary>
            /// The callback parameter is ignored in favour of the stored m_callback. The lambda
            /// selects BuyShopOfferSharedData from the response for the owner to forward.
            /// </summary>
            public override void OnBuyExternalOfferFromShopResponseDTO(BuyExternalOfferFromShopRequestDTO req, BuyExternalOfferFromShopResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.BuyShopOfferSharedData);
            }
        }

        /// <summary>
        /// Buys an offer identified only by its name. It uses the same validate, register and
        /// enqueue sequence as the external purchase state.
        /// </summary>
        private class BuyOfferFromShopState : BaseState
        {
            /// <summary>
            /// This is the state's only input and is sent as the request's OfferName. It is
            /// assigned only in the constructor.
            /// </summary>
            private string m_offerName;
            private readonly Action<BuyShopOfferSharedDataObject> m_callback;

            public BuyOfferFromShopState(OnlineLogicLayer owner, string offerName, Action<BuyShopOfferSharedDataObject> callback) : base(owner)
            {
                m_offerName = offerName;
                m_callback = callback;
            }

            public override void Start()
            {
                // A null or empty offer name is not rejected here; ValidateDto decides whether it
                // may be sent.
                var req = new BuyShopOfferRequestDTO { OfferName = m_offerName };
                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                // Sent on the same server URL and with the same header and argument pattern as the
                // other purchase states.
                this.m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnBuyShopOfferResponseDTO(BuyShopOfferRequestDTO req, BuyShopOfferResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // As with the other purchase states, the stored callback is used rather than the
                // handler's callback argument.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.BuyShopOfferSharedData);
            }
        }

        /// <summary>
        /// Buys a given count of whatever sits in one slot of a named shop. It follows the same
        /// request and response path as the other purchase states.
        /// </summary>
        private class BuyOfferWithSpecificSlotAndCountState : BaseState
        {
            private readonly string m_shopName;
            private readonly int m_slotId;
            private readonly int m_count;
            private readonly Action<BuyShopOfferSharedDataObject> m_callback;

            public BuyOfferWithSpecificSlotAndCountState(OnlineLogicLayer owner,
                string shopName, int slotId, int count, Action<BuyShopOfferSharedDataObject> callback) : base(owner)
            {
                m_shopName = shopName;
                m_slotId = slotId;
                m_count = count;
                m_callback = callback;
            }

            public override void Start()
            {
                // Count and SlotId are copied as given. For example, a count of 0 or -1 reaches
                // ValidateDto unchanged, and nothing in this state rejects it first.
                var req = new BuyShopOfferWithSpecificSlotAndCountRequestDTO { ShopName = m_shopName, SlotId = m_slotId, Count = m_count};
                if (!m_owner.ValidateDto(req, m_callback))
                    return;

                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(req, m_callback);

                // This runs only after validation has passed and the DTO has been handed to the
                // owner along with the callback.
                this.m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, req);
            }

            public override void OnBuyShopOfferWithSpecificSlotAndCountResponse(BuyShopOfferWithSpecificSlotAndCountRequestDTO req, BuyShopOfferWithSpecificSlotAndCountResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Forwards the response through the owner using the same BuyShopOfferSharedData
                // selector as the other purchase states, so one callback type serves every shop
                // purchase path.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.BuyShopOfferSharedData);
            }
        }

        private partial class BuyOfferWithSpecificSlotState : BaseState
        {
            /// <summary>
            /// Only the shop name and slot are stored. Unlike the count variant, this state keeps
            /// no quantity.
            /// </summary>
            private string m_shopName;
            private int m_slotId;
            private readonly Action<BuyShopOfferSharedDataObject> m_callback;

            /// <summary>
            /// Stores the inputs without checking them. The callback is readonly, while the shop
            /// name and slot are plain fields.
            /// </summary>
            public BuyOfferWithSpecificSlotState(OnlineLogicLayer owner, string shopName, int slotId, Action<BuyShopOfferSharedDataObject> callback) : base(owner)
            {
                m_shopName = shopName;
                m_slotId = slotId;
                m_callback = callback;
            }
}
#endregion
    }
}
