/*
 * Lays out a state machine that the online logic layer delegates its server calls to. BaseState
 * keeps the owning OnlineLogicLayer and declares two kinds of members. Request methods return a
 * BaseState. Response handlers take the request DTO, the response DTO, a timeout flag, a status
 * code and a callback. The base versions return null or do nothing, so a concrete state overrides
 * only the calls it takes part in. Here AddLootTableState closes a loot-table request through the
 * owner, and AppResumedLoggedInState sits idle until a new access token arrives, then hands over
 * to an UpdateCytavikAccessTokenState.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Social;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;

namespace Assets.Scripts.Logic
{
    internal partial class OnlineLogicLayer : ILogicLayer
    {
        private partial class AddLootTableState : BaseState
        {
            /// <summary>
            /// Runs when the loot-table response reaches this state. The callback parameter is not
            /// read. The state's own m_callback field is what gets passed on, so the delivered
            /// result goes to whoever supplied that field.
            /// </summary>
            public override void OnAddLootTableResponseDTO(AddLootTableRequestDTO req, AddLootTableResponseDTO res, bool timeout, int statusCode,
                Action<object> callback)
            {
                // Hands timeout, status code and response to the owner together with a selector
                // that extracts GenericSharedData from the response DTO. That selector is why the
                // caller receives a GenericSharedDataObject rather than the raw
                // AddLootTableResponseDTO. Any change to the selector must keep it matching the
                // callback's expected type.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.GenericSharedData);
            }
        }

        /// <summary>
        /// Only Start and UpdateCytavikAccessToken are overridden here. Every other request falls
        /// through to BaseState and gets null back, and every response handler is the empty base
        /// one.
        /// </summary>
        private class AppResumedLoggedInState : BaseState
        {
            /// <summary>
            /// Keeps no fields of its own. The owner is simply passed up to BaseState.
            /// </summary>
            public AppResumedLoggedInState(OnlineLogicLayer owner) : base(owner)
            {
            }

            /// <summary>
            /// Starting this state sends nothing. It only waits until UpdateCytavikAccessToken is
            /// called.
            /// </summary>
            public override void Start()
            {
            }

            /// <summary>
            /// This is the single request this state answers. It builds a new
            /// UpdateCytavikAccessTokenState bound to the same owner and the supplied token, and
            /// returns it in place of the null that BaseState would give.
            /// </summary>
            public override BaseState UpdateCytavikAccessToken(string accessToken)
            {
                // The token goes through as given. Neither this method nor BaseState checks it for
                // null or empty.
                return new UpdateCytavikAccessTokenState(m_owner, accessToken);
            }
        }

        private abstract partial class BaseState
        {
            /// <summary>
            /// The layer this state works for. It is set once in the constructor and cannot be
            /// reassigned. Derived states use it to forward responses (as AddLootTableState does)
            /// and to construct successor states with the same owner.
            /// </summary>
            protected readonly OnlineLogicLayer m_owner;

            /// <summary>
            /// Protected, so only derived states construct a BaseState. The owner is stored without
            /// a null check, which means a null owner would only surface when a derived state first
            /// uses m_owner.
            /// </summary>
            protected BaseState(OnlineLogicLayer owner)
            {
                m_owner = owner;
            }

            /// <summary>
            /// The one member every concrete state must supply. AppResumedLoggedInState's version
            /// is intentionally empty, so entering that state sends nothing.
            /// </summary>
            public abstract void Start();

            /// <summary>
            /// Request methods from here on follow one pattern. The base returns null and never
            /// invokes the callback, so in a state that does not override the request, the caller's
            /// callback is not called from here at all. A state that can start the request
            /// overrides it and returns a BaseState instance, as AppResumedLoggedInState does for
            /// UpdateCytavikAccessToken.
            /// </summary>
            public virtual BaseState Login(Action<ILoginResult> callback)
            {
                return null;
            }

            /// <summary>
            /// Takes the identity, email and culture for registration and reports a plain bool
            /// through its callback. The base neither inspects the strings nor calls back.
            /// </summary>
            public virtual BaseState Register(string cytavikId, string email, string culture, Action<bool> callback)
            {
                return null;
            }

            /// <summary>
            /// Carries everything needed to start a fight: mission, hotspot, difficulty, chosen
            /// flocker ids, coop partner, map and template. Its result type,
            /// CombatStartSharedDataObject, is the same type EndCombat accepts as input.
            /// </summary>
            public virtual BaseState StartCombat(string missionBalancingId, int hotspotUID, int difficultyLevel,
                List<int> flockerIds, string coopPartnerId, string combatMapName, string combatTemplate,
                Action<CombatStartSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Takes a CombatStartSharedDataObject, which is the type StartCombat's callback
            /// delivers, so an end request is built from a start result. The base returns null
            /// regardless of that object.
            /// </summary>
            public virtual BaseState EndCombat(CombatStartSharedDataObject combatStartSharedDataObject,
                Action<CombatEndSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Takes no arguments besides the callback. The base returns null and never reports an
            /// InventoryIncreaseSharedDataObject.
            /// </summary>
            public virtual BaseState IncreaseInventoryLimit(Action<InventoryIncreaseSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Names a source flocker, a target flocker and a list of selected ids. Overrides
            /// decide how these relate; the base ignores all three.
            /// </summary>
            public virtual BaseState FuseFlockers(FlockerSharedGameData sourceFlocker, FlockerSharedGameData targetFlocker, List<int> selectedFlockerIds, Action<FuseFlockerResultSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// One of two shop purchase requests. This one picks the offer by its name id;
            /// BuyShopOfferWithSpecificSlot picks it by shop name and slot. Both deliver
            /// BuyShopOfferSharedDataObject.
            /// </summary>
            public virtual BaseState BuyOfferFromShop(string offerNameId, Action<BuyShopOfferSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Sells one flocker with a list of selected ids and reports a
            /// SellFlockerResultSharedDataObject. The base returns null.
            /// </summary>
            public virtual BaseState SellFlocker(FlockerSharedGameData soldFlocker, List<int> selectedFlockerIds, Action<SellFlockerResultSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The request side of the loot-table flow whose response AddLootTableState handles
            /// above. It also takes a tracking dictionary and a loot table level, which the base
            /// does not read.
            /// </summary>
            public virtual BaseState AddLootTable(LootDropTable lootTable, Dictionary<string, string> trackingDictionary,
                int lootTableLevel, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// EvolveFlocker and AbortFlockerEvolveQuest both report
            /// EvolveFlockerResultSharedDataObject. Code handling that result may therefore see it
            /// from either request.
            /// </summary>
            public virtual BaseState EvolveFlocker(bool byPremium, List<int> selectedFlockerIds,
                Action<EvolveFlockerResultSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState AbortFlockerEvolveQuest(Action<EvolveFlockerResultSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Asks for hotspots of one scout target, whereas SpawnScoutTargets below takes no
            /// target and reports a different result type.
            /// </summary>
            public virtual BaseState SpawnScoutTargetHotspots(ScoutTargetSharedDataObject scoutTarget,
                Action<SpawnScoutTargetHotspotsSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState SpawnScoutTargets(Action<SpawnScoutTargetsSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Starts an evolve quest for one flocker on the chosen branch index. The base does not
            /// check the index against anything.
            /// </summary>
            public virtual BaseState StartEvolveFlockerQuest(FlockerSharedGameData evolvableFlocker, int branchIndex,
                Action<StartEvolveFlockerQuestSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The slot-based purchase. Its response arrives through
            /// OnBuyShopOfferWithSpecificSlotResponseDTO, not OnBuyShopOfferResponseDTO.
            /// </summary>
            public virtual BaseState BuyShopOfferWithSpecificSlot(string shopName, int slotId,
                Action<BuyShopOfferSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Claims the reward of one task inside the given quest. ConfirmAndRewardQuest below
            /// acts on a whole quest instead.
            /// </summary>
            public virtual BaseState ClaimTaskReward(QuestSharedGameData containedQuest, TaskSharedGameData task,
                Action<ClaimTaskRewardSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState ConfirmAndRewardQuest(QuestSharedGameData quest,
                Action<ConfirmAndRewardQuestSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// UpgradeScoutLevel and ReviveFlockers take only a callback, so any data they need
            /// must come from the state or owner that overrides them.
            /// </summary>
            public virtual BaseState UpgradeScoutLevel(Action<UpgradeScoutLevelSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState ReviveFlockers(Action<ReviveFlockersResultSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Registers a client-side quest trigger described by target type, target name,
            /// operation and change value. The base does not validate any of these.
            /// </summary>
            public virtual BaseState RegisterClientQuestTrigger(TargetType triggerTargetType, string triggerTargetName,
                TriggerRequirementOperationType operationType, int triggerChangeValue,
                Action<RegisterClientQuestTriggerSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Response handlers from here on have empty base bodies. A response that arrives while
            /// a state has not overridden its handler is dropped, and neither the callback argument
            /// nor any stored callback is invoked.
            /// </summary>
            public virtual void OnCombatStartResponse(WaveSetupRequestDTO req, WaveSetupResponseDTO res, bool timeout,
                int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Overrides only need to match the parameter types. The differently spelled last
            /// parameter name has no effect on overriding in C#.
            /// </summary>
            public virtual void OnCombatEndResponseDTO(CombatEndRequestDTO req, CombatEndResponseDTO res,
                bool timeout, int statusCode, Action<object> calback)
            {
            }

            /// <summary>
            /// AddLootTableState overrides this handler. In any other active state a loot-table
            /// response is ignored.
            /// </summary>
            public virtual void OnAddLootTableResponseDTO(AddLootTableRequestDTO req, AddLootTableResponseDTO res, bool timeout, int statusCode,
                Action<object> callback)
            {
            }

            /// <summary>
            /// The fuse and sell handlers receive the request DTO alongside the response, so an
            /// override can correlate the two without keeping extra state.
            /// </summary>
            public virtual void OnFuseFlockersResponseDTO(FuseFlockersRequestDTO req, FuseFlockersResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSellFlockerResponseDTO(SellFlockerRequestDTO req, SellFlockerResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Paired with IncreaseInventoryLimit. Because the base is empty, a timeout or error
            /// status reaching a non-overriding state is not reported either.
            /// </summary>
            public virtual void OnIncreaseInventoryLimitResponseDTO(IncreaseInventoryLimitRequestDTO req,
                IncreaseInventoryLimitResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// The three evolve-related handlers mirror the requests StartEvolveFlockerQuest,
            /// EvolveFlocker and AbortFlockerEvolveQuest.
            /// </summary>
            public virtual void OnAbortFlockerEvolveQuestResponseDTO(AbortFlockerEvolveQuestRequestDTO req,
                AbortFlockerEvolveQuestResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnStartEvolveFlockerQuestResponseDTO(StartEvolveFlockerQuestRequestDTO req,
                StartEvolveFlockerQuestResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnEvolveFlockerResponseDTO(EvolveFlockerRequestDTO req, EvolveFlockerResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Receives responses for the offer-name purchase only. Slot purchases have their own
            /// handler below.
            /// </summary>
            public virtual void OnBuyShopOfferResponseDTO(BuyShopOfferRequestDTO req, BuyShopOfferResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Scout target, hotspot, scout update and campaign responses each have a separate
            /// handler, so an override must be added per response type.
            /// </summary>
            public virtual void OnSpawnScoutTargetHotspotsReponse(SpawnScoutTargetHotspotsRequestDTO req,
                SpawnScoutTargetHotspotsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSpawnScoutTargetsResponseDTO(SpawnScoutTargetsRequestDTO req,
                SpawnScoutTargetsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnUpdateScoutsResponseDTO(UpdateScoutsRequestDTO req, UpdateScoutsResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSpawnCampaignResponseDTO(SpawnCampaignRequestDTO req, SpawnCampaignResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnBuyShopOfferWithSpecificSlotResponseDTO(BuyShopOfferWithSpecificSlotRequestDTO req,
                BuyShopOfferWithSpecificSlotResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// UpdateScouts and SpawnCampaign take only a callback and return null in the base.
            /// </summary>
            public virtual BaseState UpdateScouts(Action<UpdateScoutsSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState SpawnCampaign(Action<SpawnCampaignSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Skips one task of a quest immediately. SpawnQuestForced below spawns a quest by name
            /// id and reports a generic result.
            /// </summary>
            public virtual BaseState SkipTaskInstant(QuestSharedGameData quest, TaskSharedGameData task,
                Action<SkipTaskSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState SpawnQuestForced(string questNameId, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The quest, scout-level, revive and trigger handlers correspond one-to-one with the
            /// request methods declared above them.
            /// </summary>
            public virtual void OnConfirmAndRewardQuestResponseDTO(ConfirmAndRewardQuestRequestDTO req,
                ConfirmAndRewardQuestResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnUpgradeScoutLevelResponseDTO(UpgradeScoutLevelRequestDTO req,
                UpgradeScoutLevelResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnReviveFlockersResponseDTO(ReviveFlockersRequestDTO req,
                ReviveFlockersResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnRegisterClientQuestTriggerResponseDTO(RegisterClientQuestTriggerRequestDTO req,
                RegisterClientQuestTriggerResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Both the task-reward and skip-task responses relate to a task inside a quest.
            /// Overrides receive the request DTO to identify which task was meant.
            /// </summary>
            public virtual void OnClaimTaskRewardResponseDTO(ClaimTaskRewardRequestDTO req,
                ClaimTaskRewardResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSpawnQuestForcedResponseDTO(SpawnQuestForcedRequestDTO req,
                SpawnQuestForcedResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSkipTaskInstantResponseDTO(SkipTaskInstantRequestDTO req,
                SkipTaskInstantResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Message reading, fetching and collectible resolution share the same empty default.
            /// </summary>
            public virtual void OnReadMessagesResponseDTO(ReadMessagesRequestDTO req, ReadMessagesResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnResolveCollectibleResponseDTO(ResolveCollectibleRequestDTO req, ResolveCollectibleResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnFetchMessagesResponseDTO(FetchMessagesRequestDTO req,
                FetchMessagesResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// FetchMessages and ReadMessages both report ReadMessageSharedDataObject, so one
            /// consumer can handle either result.
            /// </summary>
            public virtual BaseState FetchMessages(Action<ReadMessageSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Takes the messages as IMailboxMessageSharedGameData. The base does not check the
            /// list for null or emptiness.
            /// </summary>
            public virtual BaseState ReadMessages(List<IMailboxMessageSharedGameData> messages,
                Action<ReadMessageSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Resolves one hotspot of a scout target and reports a
            /// ResolveCollectibleSharedDataObject.
            /// </summary>
            public virtual BaseState ResolveCollectibleHotspot(ScoutTargetSharedGameData scoutTarget, ScoutTargetHotspotSharedGameData resolvedHotspot,
                Action<ResolveCollectibleSharedDataObject> callback)
            {
                return null;
            }
            
            /// <summary>
            /// The friend and messaging handlers are empty here. Their requests, declared below,
            /// likewise return null until overridden.
            /// </summary>
            public virtual void OnGetAcceptedFriendsResponseDTO(GetAcceptedFriendsRequestDTO req, GetAcceptedFriendsResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSendMessagesResponseDTO(SendMessagesRequestDTO req, SendMessagesResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnRemoveMessagesResponseDTO(RemoveMessagesRequestDTO req, RemoveMessagesResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnGetRecommendedFriendsResponseDTO(GetRecommendedFriendsRequestDTO req,
                GetRecommendedFriendsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// GetAcceptedFriends, GetRecommendedFriends and GetSpecificFriends all deliver
            /// FetchFriendsSharedDataObject.
            /// </summary>
            public virtual BaseState GetAcceptedFriends(Action<FetchFriendsSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Takes the social network friend ids plus two counts, a matchmade amount and a
            /// maximum summed amount. The base applies no limits or checks to them.
            /// </summary>
            public virtual BaseState GetRecommendedFriends(List<string> socialNetworkFriendsIds, int matchmakedFriendsAmount, int maxSummedAmount,
                Action<FetchFriendsSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// RemoveMessages and SendMessages report only a GenericSharedDataObject. SendMessages
            /// also carries a balancing id, two parameters and a receiver list.
            /// </summary>
            public virtual BaseState RemoveMessages(List<IMailboxMessageSharedGameData> messages, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState SendMessages(string messageBalancingId, string parameter1, int parameter2, List<string> receivers, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The handlers for friend removal, goldmine collection and spawning, and specific
            /// friends have the same empty default.
            /// </summary>
            public virtual void OnRemoveAcceptedFriendsResponseDTO(RemoveAcceptedFriendsRequestDTO req,
                RemoveAcceptedFriendsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnCollectGoldmineResponseDTO(CollectGoldmineRequestDTO req,
                CollectGoldmineResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSpawnGoldmineResponseDTO(SpawnGoldmineRequestDTO req,
                SpawnGoldmineResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnGetSpecificFriendsResponseDTO(GetSpecificFriendsRequestDTO req,
                GetSpecificFriendsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Removes accepted friends by id. The base neither checks the list nor reports back.
            /// </summary>
            public virtual BaseState RemoveAcceptedFriends(List<string> removedAcceptedFriendIds,
                Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState GetSpecificFriends(List<string> socialIds,
                Action<FetchFriendsSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// SpawnGoldmine and CollectGoldmine both address a goldmine by name and report a
            /// GenericSharedDataObject.
            /// </summary>
            public virtual BaseState SpawnGoldmine(string goldmineName,
                Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState CollectGoldmine(string goldmineName,
                Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Response side of ExecuteAutoBattle. Like every handler here it receives the request
            /// DTO along with the result.
            /// </summary>
            public virtual void OnExecuteAutoBattle(ExecuteAutoBattleRequestDTO req,
                ExecuteAutoBattleResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Takes combat parameters similar to StartCombat, but without a combat template. It
            /// reports a CombatEndSharedDataObject directly, the same type EndCombat delivers.
            /// </summary>
            public virtual BaseState ExecuteAutoBattle(string missionBalancingId, int hotspotId, int difficultyLevel,
                List<int> uniqueFlockerIdList, string coopPartner, string combatMapName, Action<CombatEndSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The daily login claim and calendar responses are dropped unless a state overrides
            /// these handlers.
            /// </summary>
            public virtual void OnClaimDailyLoginRewardResponseDTO(ClaimDailyLoginRewardRequestDTO req,
                ClaimDailyLoginRewardResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnGetDailyLoginCalendarResponseDTO(GetDailyLoginCalendarRequestDTO req,
                GetDailyLoginCalendarResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// GetDailyLoginCalendar and ClaimDailyLoginReward deliver the same calendar result
            /// type.
            /// </summary>
            public virtual BaseState GetDailyLoginCalendar(Action<UpdateDailyLoginCalenderSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState ClaimDailyLoginReward(Action<UpdateDailyLoginCalenderSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Matchmaking, PvP opponents, league setup, league finish and special-offer responses
            /// share the empty default.
            /// </summary>
            public virtual void OnSubmitMatchmakingParametersResponseDTO(SubmitMatchmakingParametersRequestDTO req,
                SubmitMatchmakingParametersResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnGetLeaguePvPOpponentsResponseDTO(GetLeaguePvPOpponentsRequestDTO req,
                GetLeaguePvPOpponentsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnGetCurrentLeagueSetupResponseDTO(GetCurrentLeagueSetupRequestDTO req,
                GetCurrentLeagueSetupResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnFinishCurrentLeagueResponseDTO(FinishCurrentLeagueRequestDTO req,
                FinishCurrentLeagueResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnUpdateSpecialOfferEnvironmentResponseDTO(UpdateSpecialOfferEnvironmentRequestDTO req,
                UpdateSpecialOfferEnvironmentResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// FinishCurrentLeague and GetCurrentLeagueSetup both report
            /// FinishLeagueSharedDataObject.
            /// </summary>
            public virtual BaseState FinishCurrentLeague(Action<FinishLeagueSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState GetCurrentLeagueSetup(Action<FinishLeagueSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// A request method despite its DTO-style name. It takes competitor ids plus league
            /// identifier and setup id, and its responses go to OnGetCompetitorsResponseDTO.
            /// </summary>
            public virtual BaseState GetCompetitorsRequestDTO(List<string> competitorIds, string leagueIdentifier,
                string leagueSetupId, Action<FetchCompetitorsRequestSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The isFree flag is passed to overrides. The base ignores it.
            /// </summary>
            public virtual BaseState GetLeaguePvPOpponents(bool isFree, Action<GetLeaguePvPOpponentsSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// The callback here carries no data, so callers learn only that the request finished,
            /// and only from an override.
            /// </summary>
            public virtual BaseState SubmitMatchmakingParameters(Action callback)
            {
                return null;
            }

            /// <summary>
            /// The refreshNews flag goes to overrides. The result is a GenericSharedDataObject.
            /// </summary>
            public virtual BaseState UpdateSpecialOfferEnvironment(bool refreshNews, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Chat data, daily ticket, NPC talk and filtered public clan responses are ignored by
            /// default.
            /// </summary>
            public virtual void OnGetPlayerChatDataResponseDTO(GetPlayerChatDataRequestDTO req, GetPlayerChatDataResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnClaimDailyTicketsResponseDTO(ClaimDailyTicketsRequestDTO req, ClaimDailyTicketsResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnTalkWithNpcFlockerResponseDTO(TalkWithNpcFlockerRequestDTO req, TalkWithNpcFlockerResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnFetchSpecificPublicClansFilteredResponseDTO(FetchSpecificPublicClansFilteredRequestDTO req, FetchSpecificPublicClansFilteredResponseDTO res,
                bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// TalkWithNpcFlocker and ClaimDailyTickets report a GenericSharedDataObject.
            /// GetPlayerChatData below looks up chat info for the given sender ids.
            /// </summary>
            public virtual BaseState TalkWithNpcFlocker(NpcItemSharedGameData npcItem, Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState ClaimDailyTickets(Action<GenericSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState GetPlayerChatData(List<string> senderIds, Action<PlayerChatInfoSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Response side of GetCompetitorsRequestDTO above.
            /// </summary>
            public virtual void OnGetCompetitorsResponseDTO(GetCompetitorsRequestDTO req,
                GetCompetitorsResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSetSocialPlayerNameResponseDTO(SetSocialPlayerNameRequestDTO req,
                SetSocialPlayerNameResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            public virtual void OnSetExternalSocialIdResponseDTO(SetExternalSocialIdRequestDTO req,
                SetExternalSocialIdResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// SetExternalSocialId and SetSocialPlayerName each take one string and report their
            /// own result type. The base checks neither string.
            /// </summary>
            public virtual BaseState SetExternalSocialId(string socialId,
                Action<SetExternalSocialIdSharedDataObject> callback)
            {
                return null;
            }

            public virtual BaseState SetSocialPlayerName(string playerName,
                Action<SetPlayerNameSharedDataObject> callback)
            {
                return null;
            }

            /// <summary>
            /// Response side of the access-token update that AppResumedLoggedInState starts by
            /// returning an UpdateCytavikAccessTokenState.
            /// </summary>
            public virtual void OnUpdateCytavikAccessTokenResponseDTO(UpdateCytavikAccessTokenRequestDTO req,
                UpdateCytavikAccessTokenResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }

            /// <summary>
            /// Returns null by default. AppResumedLoggedInState overrides this to produce an
            /// UpdateCytavikAccessTokenState.
            /// </summary>
            public virtual BaseState UpdateCytavikAccessToken(string accessToken)
            {
                return null;
            }

            /// <summary>
            /// Clan-leave responses are dropped unless a state overrides this handler.
            /// </summary>
            public virtual void OnLeaveCurrentClanResponseDTO(LeaveCurrentClanRequestDTO req,
                LeaveCurrentClanResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
            }
        }
    }
}
