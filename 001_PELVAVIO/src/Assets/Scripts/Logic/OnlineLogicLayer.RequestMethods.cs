using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;
using Object = System.Object;

namespace Assets.Scripts.Logic
{
    /// <summary>
    /// Online variant of ILogicLayer providing servers request functionality to communicate (consume/modify) with the server database.
    /// </summary>
    partial class OnlineLogicLayer : ILogicLayer
    {
        #region request send methods
        //****************************************************************************************


        /// <summary>
        /// Get data required for the player to compare the last purchase special offers.
        /// </summary>
        /// <param name="refreshNews">If set to <c>true</c> we will also update news.</param>
        /// <param name="callback">Callback.</param>
        public void UpdateSpecialOfferEnvironment(bool refreshNews, Action<GenericSharedDataObject> callback)
        {
            // Every request wraps its state call in a delegate instead of calling m_state
            // directly. The delegate reads m_state when ExecuteOperation runs it, not when this
            // method is entered, so the request goes to whichever state is current at that moment.
            // The name string passed first matches the public method name; keep the two in step
            // when renaming.
            ExecuteOperation("UpdateSpecialOfferEnvironment", delegate { return m_state.UpdateSpecialOfferEnvironment(refreshNews, callback); });
        }

        /// <summary>
        /// Buys an external generic offer from the shop!
        /// </summary>
        /// <param name="voucherIDs">Voucher I ds.</param>
        /// <param name="voucherReferencePrices">Voucher reference prices.</param>
        /// <param name="callback">Callback.</param>
        public void BuyExternalOfferFromShop(List<String> voucherIDs, List<float> voucherReferencePrices, string provider, Action<BuyShopOfferSharedDataObject> callback)
        {
            // Voucher IDs and reference prices are passed as two separate lists and forwarded
            // unchanged. Any pairing of entries by index is left to the state.
            ExecuteOperation("BuyExternalOfferFromShop", delegate { return m_state.BuyExternalOfferFromShop(voucherIDs, voucherReferencePrices, provider, callback); });
        }

        /// <summary>
        /// Buys an generic offer from the shop!
        /// </summary>
        /// <param name="offerNameId">Offer name identifier.</param>
        /// <param name="callback">Callback.</param>
        public void BuyOfferFromShop(string offerNameId, Action<BuyShopOfferSharedDataObject> callback)
        {
            ExecuteOperation("BuyOfferFromShop", delegate { return m_state.BuyOfferFromShop(offerNameId, callback); });
        }

        /// <summary>
        /// Buys a generic offer from the shop with specific slot.
        /// </summary>
        /// <param name="shopNameId">Shop NameID.</param>
        /// <param name="slotId">Slot ID.</param>
        /// <param name="callback">Callback.</param>
        public void BuyOfferFromShopWithSpecificSlot(string shopNameId, int slotId, Action<BuyShopOfferSharedDataObject> callback)
        {
            // This public name differs from the state method it calls
            // (BuyShopOfferWithSpecificSlot). Search for both names when tracing the call.
            ExecuteOperation("BuyOfferFromShopWithSpecificSlot", delegate { return m_state.BuyShopOfferWithSpecificSlot(shopNameId, slotId, callback); });
        }

        public void BuyOfferWithCountFromShopWithSpecificSlot(string shopNameId, int slotId, int count, Action<BuyShopOfferSharedDataObject> callback)
        {
            // Same as BuyOfferFromShopWithSpecificSlot, but with a purchase count. The count is
            // forwarded without any range check here, so zero or negative values reach the state
            // as they are.
            ExecuteOperation("BuyOfferWithCountFromShopWithSpecificSlot", delegate { return m_state.BuyOfferWithCountFromShopWithSpecificSlot(shopNameId, slotId, count, callback); });
        }

        /// <summary>
        /// Instantly consume real money to gain ingame currency.
        /// </summary>
        /// <param name="currencyType">Currency type.</param>
        /// <param name="currencyAmount">Currency amount.</param>
        /// <param name="callback">Callback.</param>
        public void InstantBuyCurrency(string currencyType, int currencyAmount, Action<GenericSharedDataObject> callback)
        {
            // The currency type is passed as a string and the amount as an int, both unchecked at
            // this layer.
            ExecuteOperation("InstantBuyCurrency", delegate { return m_state.InstantBuyCurrency(currencyType, currencyAmount, callback); });
        }

        /// <summary>
        /// Sell a flocker.
        /// </summary>
        /// <param name="soldFlocker">Sold flocker.</param>
        /// <param name="selectedFlockerIds">Selected flocker identifiers.</param>
        /// <param name="callback">Callback.</param>
        public void SellFlocker(FlockerSharedGameData soldFlocker, List<int> selectedFlockerIds, Action<SellFlockerResultSharedDataObject> callback)
        {
            ExecuteOperation("SellFlocker", delegate { return m_state.SellFlocker(soldFlocker, selectedFlockerIds, callback); });
        }

        /// <summary>
        /// Start a quest to evolve the passed flockers.
        /// </summary>
        /// <param name="evolvableFlocker">Evolvable flocker.</param>
        /// <param name="branchIndex">Branch index.</param>
        /// <param name="callback">Callback.</param>
        public void StartEvolveFlockerQuest(FlockerSharedGameData evolvableFlocker, int branchIndex, Action<StartEvolveFlockerQuestSharedDataObject> callback)
        {
            ExecuteOperation("StartEvolveFlockerQuest", delegate { return m_state.StartEvolveFlockerQuest(evolvableFlocker, branchIndex, callback); });
        }

        /// <summary>
        /// Evolve the flocker.
        /// </summary>
        /// <param name="byPremium">If set to <c>true</c> by premium.</param>
        /// <param name="callback">Callback.</param>
        public void EvolveFlocker(bool byPremium, List<int> selectedFlockerIds, Action<EvolveFlockerResultSharedDataObject> callback)
        {
            ExecuteOperation("EvolveFlocker", delegate { return m_state.EvolveFlocker(byPremium, selectedFlockerIds, callback); });
        }

        /// <summary>
        /// Evolve the flocker instantly by using premium or its like.
        /// </summary>
        /// <param name="evolvableFlockerUniqueId">Evolvable flocker unique identifier.</param>
        /// <param name="branchIndex">Branch index.</param>
        /// <param name="byPremium">If set to <c>true</c> by premium.</param>
        /// <param name="callback">Callback.</param>
        public void EvolveFlockerInstantly(int evolvableFlockerUniqueId, int branchIndex, bool byPremium, List<int> selectedFlockerIds, Action<EvolveFlockerResultSharedDataObject> callback)
        {
            ExecuteOperation("EvolveFlockerInstantly", delegate { return m_state.EvolveFlockerInstantly(evolvableFlockerUniqueId, branchIndex, byPremium, selectedFlockerIds, callback); });
        }

        /// <summary>
        /// Abort the flocker evolve quest.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void AbortFlockerEvolveQuest(Action<EvolveFlockerResultSharedDataObject>  callback)
        {
            ExecuteOperation("AbortFlockerEvolveQuest", delegate { return m_state.AbortFlockerEvolveQuest(callback); });
        }

        /// <summary>
        /// Read the passed messages.
        /// </summary>
        /// <param name="messages">Messages.</param>
        /// <param name="callback">Callback.</param>
        public void ReadMessages(List<IMailboxMessageSharedGameData> messages, Action<ReadMessageSharedDataObject> callback)
        {
            ExecuteOperation("ReadMessages", delegate { return m_state.ReadMessages(messages, callback); });
        }

        /// <summary>
        /// Fetch the messages of the mailbox.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void FetchMessages(Action<ReadMessageSharedDataObject> callback)
        {
            ExecuteOperation("FetchMessages", delegate { return m_state.FetchMessages(callback); });
        }

        public void FetchDummyMessages(Action<ReadMessageSharedDataObject> callback)
        {
        }

        /// <summary>
        /// Get accepted friends.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void GetAcceptedFriends(Action<FetchFriendsSharedDataObject> callback)
        {
            ExecuteOperation("GetAcceptedFriends", delegate { return m_state.GetAcceptedFriends(callback); });
        }

        /// <summary>
        /// Gets the recommended friends.
        /// </summary>
        /// <param name="socialNetworkFriendsIds">Social network friends identifiers.</param>
        /// <param name="matchmakedFriendsAmount">Matchmaked friends amount.</param>
        /// <param name="maxSummedAmount">Max summed amount.</param>
        /// <param name="callback">Callback.</param>
        public void GetRecommendedFriends(List<string> socialNetworkFriendsIds, int matchmakedFriendsAmount, int maxSummedAmount, Action<FetchFriendsSharedDataObject> callback)
        {
            ExecuteOperation("GetRecommendedFriends", delegate { return m_state.GetRecommendedFriends(socialNetworkFriendsIds, matchmakedFriendsAmount, maxSummedAmount, callback); });
        }

        /// <summary>
        /// Removes the accepted friends.
        /// </summary>
        /// <param name="removedAcceptedFriendIds">Removed accepted friend identifiers.</param>
        /// <param name="callback">Callback.</param>
        public void RemoveAcceptedFriends(List<string> removedAcceptedFriendIds, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("RemoveAcceptedFriends", delegate { return m_state.RemoveAcceptedFriends(removedAcceptedFriendIds, callback); });
        }

        /// <summary>
        /// Send messages to the specified receivers.
        /// </summary>
        /// <param name="messageBalancingId">Message balancing identifier.</param>
        /// <param name="parameter1">Parameter1.</param>
        /// <param name="parameter2">Parameter2.</param>
        /// <param name="receivers">Receivers.</param>
        /// <param name="callback">Callback.</param>
        public void SendMessages(string messageBalancingId, string parameter1, int parameter2, List<string> receivers, Action<GenericSharedDataObject> callback)
        {
            // Analytics runs before the request is queued and is isolated in a bare catch. Any
            // exception from the helper or from DIContainer is swallowed and logged, so a tracking
            // failure never stops the message from being sent.
            try
            {
                // This is tracked even if the later send fails, so analytics can count
                // interactions the server never stored.
                DIContainer.GetAnalyticsHelper().TrackSocialInteraction(messageBalancingId, DIContainer.Player);
            }
            catch
            {
                // The exception itself is discarded; only this fixed text reaches the log.
                Debug.LogError("Exception while trying to log analytics");
            }

            // The send is queued whether or not the analytics call above succeeded.
            ExecuteOperation("SendMessages", delegate { return m_state.SendMessages(messageBalancingId, parameter1, parameter2, receivers, callback); });
        }
        
        public void GetSpecificFriends(List<string> socialIds, Action<FetchFriendsSharedDataObject> callback)
        {
            ExecuteOperation("GetSpecificFriends", delegate { return m_state.GetSpecificFriends(socialIds, callback); });
        }

        /// <summary>
        /// Remove the given messages.
        /// </summary>
        /// <param name="messages">Messages.</param>
        /// <param name="callback">Callback.</param>
        public void RemoveMessages(List<IMailboxMessageSharedGameData> messages, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("RemoveMessages", delegate { return m_state.RemoveMessages(messages, callback); });
        }

        /// <summary>
        /// Spawns the goldmine.
        /// </summary>
        /// <param name="goldmineName">Goldmine name.</param>
        /// <param name="callback">Callback.</param>
        public void SpawnGoldmine(string goldmineName, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("SpawnGoldmine", delegate { return m_state.SpawnGoldmine(goldmineName, callback); });
        }


        /// <summary>
        /// Collect a goldmine.
        /// </summary>
        /// <param name="goldmineName">Goldmine identifier.</param>
        /// <param name="callback">Callback.</param>
        public void CollectGoldmine(string goldmineName, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("CollectGoldmine", delegate { return m_state.CollectGoldmine(goldmineName, callback); });
        }

        /// <summary>
        /// Get the daily login calendar.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void GetDailyLoginCalendar(Action<UpdateDailyLoginCalenderSharedDataObject> callback)
        {
            ExecuteOperation("GetDailyLoginCalendar", delegate { return m_state.GetDailyLoginCalendar(callback); });
        }

        public void ClaimDailyLoginReward(Action<UpdateDailyLoginCalenderSharedDataObject> callback)
        {
            ExecuteOperation("ClaimDailyLoginReward", delegate { return m_state.ClaimDailyLoginReward(callback); });
        }

        public void ClaimDailyTickets(Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("ClaimDailyTickets", delegate { return m_state.ClaimDailyTickets(callback); });
        }

        public void StartAdventure(ScoutTargetHotspotSharedDataObject hotspot, List<int> flockers, Action<StartAdventureSharedDataObject> callback)
        {
            ExecuteOperation("StartAdventure", delegate { return m_state.StartAdventure(hotspot, flockers, callback); });
        }

        /// <summary>
        /// The uid identifies the adventure to finish. useHardCurrency is forwarded as given, so
        /// any cost or validation is decided by the state and the server.
        /// </summary>
        public void FinishAdventure(int uid, bool useHardCurrency, Action<FinishAdventureSharedDataObject> callback)
        {
            ExecuteOperation("FinishAdventure", delegate { return m_state.FinishAdventure(uid, useHardCurrency, callback); });
        }

        public void GetPlayerChatData(List<string> senderIds, Action<PlayerChatInfoSharedDataObject> callback)
        {
            ExecuteOperation("GetPlayerChatData", delegate { return m_state.GetPlayerChatData(senderIds, callback); });
        }

        public void FetchPlayerClanData(Action<FetchClanSharedDataObject> callback)
        {
            // The clan and event methods from here on follow the same deferred-delegate pattern as
            // the methods above. They are only laid out over several lines.
            ExecuteOperation("FetchPlayerClanData", delegate
            {
                return m_state.FetchPlayerClanData(callback);
            });
        }

        public void UpdateClanEventTasks(Action<FetchClanSharedDataObject> callback)
        {
            ExecuteOperation("UpdateClanEventTasks", delegate
            {
                return m_state.UpdateClanEventTasks(callback);
            });
        }

        public void FetchEventTasksFromRunningEvent(Action<FetchEventTasksFromRunningEventSharedDataObject> callback)
        {
            ExecuteOperation("FetchEventTasksFromRunningEvent", delegate
            {
                return m_state.FetchEventTasksFromRunningEvent(callback);
            });
        }

        public void CleanupEventTasks(Action<FetchEventTasksFromRunningEventSharedDataObject> callback)
        {
            ExecuteOperation("CleanupEventTasks", delegate
            {
                return m_state.CleanupEventTasks(callback);
            });
        }

        public void CreateNewClan(string clanName, string clanDesc, ClanJoinType joinType, int joinLevelRequirement, ClanBanner banner, Action<CreateClanSharedDataObject> callback)
        {
            ExecuteOperation("CreateNewClan", delegate
            {
                return m_state.CreateNewClan(clanName, clanDesc, joinType, joinLevelRequirement, banner, callback);
            });
        }

        public void EditClanData(string newClanDesc, ClanBanner newClanBanner, ClanJoinType newClanJoinType, int newClanJoinLevel, Action<EditClanSharedDataObject> callback)
        {
            ExecuteOperation("EditClanData", delegate
            {
                return m_state.EditClanData(newClanDesc, newClanBanner, newClanJoinType, newClanJoinLevel, callback);
            });
        }
        public void KickMemberFromClan(string memberIdToKick, Action<EditClanSharedDataObject> callback)
        {
            ExecuteOperation("KickMemberFromClan", delegate
            {
                return m_state.KickMemberFromClan(memberIdToKick, callback);
            });
        }

        public void ChangeClanMemberRole(string memberSocialId, ClanTitle newMemberRole, Action<EditClanSharedDataObject> callback)
        {
            ExecuteOperation("ChangeClanMemberRole", delegate
            {
                return m_state.ChangeClanMemberRole(memberSocialId, newMemberRole, callback);
            });
        }

        /// <summary>
        /// fetchAmount is forwarded without a bound check; limits, if any, are applied by the state
        /// or the server.
        /// </summary>
        public void FetchRankedClans(ClanRankingFetchMethod fetchMethod, int fetchAmount, Action<FetchRankedPublicClansSharedDataObject> callback)
        {
            ExecuteOperation("FetchRankedClans", delegate
            {
                return m_state.FetchRankedClans(fetchMethod, fetchAmount, callback);
            });
        }

        public void LeaveCurrentClan(Action<LeaveClanSharedDataObject> callback)
        {
            ExecuteOperation("LeaveCurrentClan", delegate
            {
                return m_state.LeaveCurrentClan(callback);
            });
        }

        public void JoinClan(string clanId, ClanJoinType joinType, Action<JoinClanSharedDataObject> callback)
        {
            ExecuteOperation("JoinClan", delegate
            {
                return m_state.JoinClan(clanId, joinType, callback);
            });
        }

        public void FetchSpecificClans(List<string> clanIds, Action<FetchSpecificClansSharedDataObject> callback)
        {
            ExecuteOperation("FetchSpecificClans", delegate
            {
                return m_state.FetchSpecificClans(clanIds,callback);
            });
        }

        public void FetchSpecificPublicClans(List<string> clanIds, Action<FetchSpecificPublicClansSharedDataObject> callback)
        {
            ExecuteOperation("FetchSpecificPublicClans", delegate
            {
                return m_state.FetchSpecificPublicClans(clanIds, callback);
            });
        }

        /// <summary>
        /// The filter string is interpreted according to searchFilterRule by the state. An empty or
        /// null filter is passed through unchanged.
        /// </summary>
        public void FetchSpecificPublicClansFiltered(ClanSearchFilterRule searchFilterRule, string filter, Action<FetchSpecificPublicClansSharedDataObject> callback)
        {
            ExecuteOperation("FetchSpecificPublicClansFiltered", delegate
            {
                return m_state.FetchSpecificPublicClansFiltered(searchFilterRule, filter, callback);
            });
        }

        public void GetRecommendedClans(Action<FetchSpecificPublicClansSharedDataObject> callback)
        {
            ExecuteOperation("GetRecommendedClans", delegate
            {
                return m_state.GetRecommendedClans(callback);
            });
        }

        public void ActivateClanPerk(string clanId, string perkItemId, Action<ActivateClanPerkSharedDataObject> callback)
        {
            ExecuteOperation("ActivateClanPerk", delegate
            {
                return m_state.ActivateClanPerk(clanId, perkItemId, callback);
            });
        }

        /// <summary>
        /// isFlocker selects which kind of collection nameId refers to. The same nameId can
        /// therefore mean different entries depending on this flag.
        /// </summary>
        public void ClaimCollectionReward(string nameId, bool isFlocker, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("ClaimCollectionReward", delegate
            {
                return m_state.ClaimCollectionReward(nameId, isFlocker, callback);
            });
        }

        public void FinishTutorial(string tutorialId, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("FinishTutorial", delegate
            {
                return m_state.FinishTutorial(tutorialId, callback);
            });
        }

        /// <summary>
        /// coinAmount comes from the client and is forwarded as is.
        /// </summary>
        public void CollectCoinDoublerVideoReward(int coinAmount, Action<GenericSharedDataObject> callback)
        {
            ExecuteOperation("CollectCoinDoublerVideoReward", delegate
            {
                return m_state.CollectCoinDoublerVideoReward(coinAmount, callback);
            });
        }

        /// <summary>
        /// Handle the response of the end combat.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnCombatEndResponseDTO(CombatEndRequestDTO req, CombatEndResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            // Response handlers call m_state directly rather than going through ExecuteOperation.
            // The response is handled by the state that is current when it arrives, which can
            // differ from the state that sent the request. Every handler passes the original
            // request DTO, the response, a timeout flag and the status code, so the state can tell
            // a timeout apart from an error status.
            m_state.OnCombatEndResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of the auto battle execution.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnExecuteAutoBattle(ExecuteAutoBattleRequestDTO req, ExecuteAutoBattleResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            // Same forwarding rule as the combat-end handler: the state current on arrival
            // receives the auto-battle result.
            m_state.OnExecuteAutoBattle(req, res, timeout, statusCode, callback);
        }
        
        /// <summary>
        /// Handle the response of the start combat.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnCombatStartResponse(WaveSetupRequestDTO req, WaveSetupResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            // The wave setup response goes to the state current when the response arrives.
            m_state.OnCombatStartResponse(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [buy shop offer response].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnBuyShopOfferResponseDTO(BuyShopOfferRequestDTO req, BuyShopOfferResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            // Unlike the public request methods, none of these handlers catches exceptions.
            // Anything thrown by the state propagates to the caller of the handler.
            m_state.OnBuyShopOfferResponseDTO(req, res, timeout, statusCode, callback);
        }

        private void OnAbortFlockerEvolveQuestResponseDTO(AbortFlockerEvolveQuestRequestDTO req, AbortFlockerEvolveQuestResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnAbortFlockerEvolveQuestResponseDTO(req, res, timeout, statusCode, callback);
        }

        private void OnStartEvolveFlockerQuestResponseDTO(StartEvolveFlockerQuestRequestDTO req, StartEvolveFlockerQuestResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnStartEvolveFlockerQuestResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [evolve flocker response dto].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnEvolveFlockerResponseDTO(EvolveFlockerRequestDTO req, EvolveFlockerResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnEvolveFlockerResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [increase inventory limit response dto].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnIncreaseInventoryLimitResponseDTO(IncreaseInventoryLimitRequestDTO req, IncreaseInventoryLimitResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnIncreaseInventoryLimitResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [sell flocker response dto].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnSellFlockerResponseDTO(SellFlockerRequestDTO req, SellFlockerResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnSellFlockerResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [fuse flocker response dto].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnFuseFlockersResponseDTO(FuseFlockersRequestDTO req, FuseFlockersResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnFuseFlockersResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of add loot table.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnAddLootTableResponseDTO(AddLootTableRequestDTO req, AddLootTableResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnAddLootTableResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of confirm and reward quest.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnConfirmAndRewardQuestResponseDTO(ConfirmAndRewardQuestRequestDTO req, ConfirmAndRewardQuestResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnConfirmAndRewardQuestResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [upgrade scout level response dto].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnUpgradeScoutLevelResponseDTO(UpgradeScoutLevelRequestDTO req, UpgradeScoutLevelResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnUpgradeScoutLevelResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [revive flockers response dto].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnReviveFlockersResponseDTO(ReviveFlockersRequestDTO req, ReviveFlockersResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnReviveFlockersResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [register client quest trigger response dto].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnRegisterClientQuestTriggerResponseDTO(RegisterClientQuestTriggerRequestDTO req, RegisterClientQuestTriggerResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnRegisterClientQuestTriggerResponseDTO(req, res, timeout, statusCode, callback);
        }


        /// <summary>
        /// Invoked when [claim task reward response dto].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnClaimTaskRewardResponseDTO(ClaimTaskRewardRequestDTO req, ClaimTaskRewardResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnClaimTaskRewardResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of the generic shop with a specified slot.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnBuyShopOfferWithSpecificResponse(BuyShopOfferWithSpecificSlotRequestDTO req, BuyShopOfferWithSpecificSlotResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            // The handler name and the state method name differ (…WithSpecificResponse versus
            // …WithSpecificSlotResponseDTO). Keep both in mind when searching for this path.
            m_state.OnBuyShopOfferWithSpecificSlotResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of the spawn campaign.
        /// </summary>
        /// <param name="req">Request.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnSpawnCampaignReponse(SpawnCampaignRequestDTO req, SpawnCampaignResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            // The handler is spelled "Reponse" while the state method is
            // OnSpawnCampaignResponseDTO. The mismatch is in the handler name only.
            m_state.OnSpawnCampaignResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of the update of scouts.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnUpdateScoutsResponseDTO(UpdateScoutsRequestDTO req, UpdateScoutsResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnUpdateScoutsResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of the spawn scout target hotspots.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnSpawnScoutTargetHotspotsResponseDTO(SpawnScoutTargetHotspotsRequestDTO req, SpawnScoutTargetHotspotsResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            // Here the reverse holds: the handler ends in ResponseDTO but the state method is
            // spelled OnSpawnScoutTargetHotspotsReponse.
            m_state.OnSpawnScoutTargetHotspotsReponse(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of spawn scout targets.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnSpawnScoutTargetsResponseDTO(SpawnScoutTargetsRequestDTO req, SpawnScoutTargetsResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnSpawnScoutTargetsResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of spawn quest forced.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnSpawnQuestForcedResponseDTO(SpawnQuestForcedRequestDTO req, SpawnQuestForcedResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnSpawnQuestForcedResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of skip task instant.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnSkipTaskInstantResponseDTO(SkipTaskInstantRequestDTO req, SkipTaskInstantResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnSkipTaskInstantResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of read messages.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnReadMessagesResponseDTO(ReadMessagesRequestDTO req, ReadMessagesResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            // The read-messages and fetch-messages responses arrive through separate handlers,
            // although both public requests above report through
            // Action<ReadMessageSharedDataObject>.
            m_state.OnReadMessagesResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of fetch messages.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnFetchMessagesResponseDTO(FetchMessagesRequestDTO req, FetchMessagesResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnFetchMessagesResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Handle the response of resolve collectible.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnResolveCollectibleResponseDTO(ResolveCollectibleRequestDTO req, ResolveCollectibleResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnResolveCollectibleResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [get accepted friends response dt o].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnGetAcceptedFriendsResponseDTO(GetAcceptedFriendsRequestDTO req, GetAcceptedFriendsResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            // The accepted-friends and recommended-friends responses use separate handlers,
            // although both public requests report through FetchFriendsSharedDataObject.
            m_state.OnGetAcceptedFriendsResponseDTO(req, res, timeout, statusCode, callback);
        }

        /// <summary>
        /// Invoked when [get recommended friends response dt o].
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="res">Res.</param>
        /// <param name="timeout">If set to <c>true</c> timeout.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="callback">Callback.</param>
        private void OnGetRecommendedFriendsResponseDTO(GetRecommendedFriendsRequestDTO req, GetRecommendedFriendsResponseDTO res, Boolean timeout, int statusCode, Action<Object> callback)
        {
            m_state.OnGetRecommendedFriendsResponseDTO(req, res, timeout, statusCode, callback);
        }
        #endregion
        //****************************************************************************************
    }
}
