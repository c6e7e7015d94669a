// Stands in for the game server: the endpoints the client registers (OnlineLogicLayer), each mapped to its rule in 003.
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.DTO.Misc;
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
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;

namespace GameServer
{
    public partial class GameServerHost
    {
        /// <summary>
        /// Path and method as the client registers them (without the "api/&lt;version&gt;"
        /// prefix). Requests the client triggers itself run with triggeredForced set, so the
        /// rule restarts its cooldown timer as the background update would.
        /// </summary>
        private void RegisterEndpoints()
        {
            On<LoginRequestDTO, LoginResponseDTO>(HttpMethods.Post, "/login", (c, q, done) => Login(q, done));
            On<UpdateCytavikAccessTokenRequestDTO, UpdateCytavikAccessTokenResponseDTO>(HttpMethods.Put, "/cytavik_token", (c, q, done) => done(new UpdateCytavikAccessTokenResponseDTO { RefreshedChimeraAccessToken = c.Record.Token, OperationResult = RESTResultEnum.Success }));
            On<SetPlayerAgeRequestDTO, SetPlayerAgeResponseDTO>(HttpMethods.Put, "/player/age", (c, q, done) => Logic.ServerLogicPlayer.SetPlayerAge(c, q.PlayerAge, done));

            On<WaveSetupRequestDTO, WaveSetupResponseDTO>(HttpMethods.Post, "/combat/start", (c, q, done) => Logic.ServerLogicCombat.StartCombat(c, q.MissionBalancingId, q.HotspotId, q.DifficultyLevel, q.FlockerUniqueIds, q.CoopPartnerId, q.CombatMap, q.CombatTemplate, done));
            On<CombatEndRequestDTO, CombatEndResponseDTO>(HttpMethods.Post, "/combat/end", (c, q, done) => Logic.ServerLogicCombat.EndCombat(c, q.CombatStartData, false, done));
            On<ExecuteAutoBattleRequestDTO, ExecuteAutoBattleResponseDTO>(HttpMethods.Post, "/combat/execute_auto", (c, q, done) => Logic.ServerLogicCombat.ExecuteAutoBattle(c, q.MissionBalancingId, q.HotspotId, q.DifficultyLevel, q.FlockerUniqueIds, q.CoopPartner, q.CombatMap, done));
            On<CollectCoinDoublerVideoRewardRequestDTO, CollectCoinDoublerVideoRewardResponseDTO>(HttpMethods.Get, "/combat/coindoubler", (c, q, done) => Logic.ServerLogicInventory.CollectCoinDoublerVideoReward(c, q.CoinAmount, done));
            On<AddLootTableRequestDTO, AddLootTableResponseDTO>(HttpMethods.Put, "/loot_table", (c, q, done) => Logic.ServerLogicShop.AddLootTable(c, q.LootTable, q.TrackingDictionary, q.LootTableLevel, done));

            On<FuseFlockersRequestDTO, FuseFlockersResponseDTO>(HttpMethods.Post, "/flocker/fuse", (c, q, done) => Logic.ServerLogicTown.FuseFlockers(c, Flocker(c, q.SourceFlockerId), Flocker(c, q.TargetFlockerId), q.SelectedFlockerIds, done));
            On<SellFlockerRequestDTO, SellFlockerResponseDTO>(HttpMethods.Post, "/flocker/sell", (c, q, done) => Logic.ServerLogicTown.SellFlocker(c, Flocker(c, q.SoldFlockerId), q.SelectedFlockerIds, done));
            On<EvolveFlockerRequestDTO, EvolveFlockerResponseDTO>(HttpMethods.Post, "/flocker/evolve", (c, q, done) => Logic.ServerLogicTown.EvolveFlocker(c, q.ByPremium, q.SelectedFlockerIds, done));
            On<EvolveFlockerInstantlyRequestDTO, EvolveFlockerInstantlyResponseDTO>(HttpMethods.Post, "/flocker/evolve/instant", (c, q, done) => Logic.ServerLogicTown.EvolveFlockerInstantly(c, q.EvolvableFlockerUniqueId, q.BranchIndex, q.ByPremium, q.SelectedFlockerIds, done));
            On<SetSelectedFlockerTeamRequestDTO, SetSelectedFlockerTeamResponseDTO>(HttpMethods.Put, "/flocker/team", (c, q, done) => Logic.ServerLogicPlayer.SetSelectedFlockerTeam(c, q.FlockerList, done));
            On<IncreaseInventoryLimitRequestDTO, IncreaseInventoryLimitResponseDTO>(HttpMethods.Put, "/inventory/increase_limit", (c, q, done) => Logic.ServerLogicTown.IncreaseInventoryLimit(c, done));
            On<ClaimCollectionRewardRequestDTO, ClaimCollectionRewardResponseDTO>(HttpMethods.Put, "/inventory/collectionreward/claim", (c, q, done) => Logic.ServerLogicInventory.ClaimCollectionReward(c, q.NameId, q.IsFlocker, done));

            On<StartEvolveFlockerQuestRequestDTO, StartEvolveFlockerQuestResponseDTO>(HttpMethods.Post, "/quest/flocker/evolve", (c, q, done) => Logic.ServerLogicTown.StartEvolveFlockerQuest(c, Flocker(c, q.FlockerUniqueId), q.BranchIndex, done));
            On<AbortFlockerEvolveQuestRequestDTO, AbortFlockerEvolveQuestResponseDTO>(HttpMethods.Delete, "/quest/flocker/evolve", (c, q, done) => Logic.ServerLogicTown.AbortFlockerEvolveQuest(c, done));
            On<ConfirmAndRewardQuestRequestDTO, ConfirmAndRewardQuestResponseDTO>(HttpMethods.Post, "/quest/confirm_and_reward", (c, q, done) => Logic.ServerLogicQuests.ConfirmAndRewardQuest(c, q.Quest, done));
            On<SkipTaskInstantRequestDTO, SkipTaskInstantResponseDTO>(HttpMethods.Post, "/quest/task/skip", (c, q, done) => Logic.ServerLogicQuests.SkipTaskInstant(c, q.QuestNameId, q.TaskNameId, done));
            On<SpawnQuestForcedRequestDTO, SpawnQuestForcedResponseDTO>(HttpMethods.Post, "/quest/spawn_forced", (c, q, done) => Logic.ServerLogicQuests.SpawnQuestForced(c, q.QuestNameId, done));
            On<ClaimTaskRewardRequestDTO, ClaimTaskRewardResponseDTO>(HttpMethods.Post, "/quest/task/claim_reward", (c, q, done) => Logic.ServerLogicQuests.ClaimTaskReward(c, q.Quest, q.Task, done));
            On<RegisterClientQuestTriggerRequestDTO, RegisterClientQuestTriggerResponseDTO>(HttpMethods.Post, "/register_client_quest_trigger", (c, q, done) => Logic.ServerLogicQuests.RegisterClientQuestTrigger(c, q.TriggerTargetType, q.TriggerTargetName, q.OperationType, q.TriggerChangeValue, done));

            On<BuyShopOfferRequestDTO, BuyShopOfferResponseDTO>(HttpMethods.Post, "/shop/offer/buy", (c, q, done) => Logic.ServerLogicShop.BuyOfferFromShop(c, q.OfferName, done));
            On<BuyExternalOfferFromShopRequestDTO, BuyExternalOfferFromShopResponseDTO>(HttpMethods.Post, "/shop/offer/buy/external", (c, q, done) => Logic.ServerLogicShop.BuyExternalOfferFromShop(c, q.VoucherIds, q.VoucherReferencePrices, q.Provider, done));
            On<BuyShopOfferWithSpecificSlotRequestDTO, BuyShopOfferWithSpecificSlotResponseDTO>(HttpMethods.Post, "/shop/offer/buywithspecificslot", (c, q, done) => Logic.ServerLogicShop.BuyOfferFromShopWithSpecificSlot(c, q.ShopName, q.SlotId, done));
            On<BuyShopOfferWithSpecificSlotAndCountRequestDTO, BuyShopOfferWithSpecificSlotAndCountResponseDTO>(HttpMethods.Post, "/shop/offer/buywithspecificslotandcount", (c, q, done) => Logic.ServerLogicShop.BuyOfferWithCountFromShopWithSpecificSlot(c, q.ShopName, q.SlotId, q.Count, done));
            On<InstantBuyCurrencyRequestDTO, InstantBuyCurrencyResponseDTO>(HttpMethods.Post, "/shop/currency/buy_instant", (c, q, done) => Logic.ServerLogicShop.InstantBuyCurrency(c, q.CurrencyType, q.CurrencyAmount, done));
            On<UpdateSpecialOfferEnvironmentRequestDTO, UpdateSpecialOfferEnvironmentResponseDTO>(HttpMethods.Put, "/special_offer_environment", (c, q, done) => Logic.ServerLogicShop.UpdateSpecialOfferEnvironment(c, q.RefreshNews, done, true));

            On<SpawnScoutTargetsRequestDTO, SpawnScoutTargetsResponseDTO>(HttpMethods.Get, "/worldmap/scouttargets", (c, q, done) => Logic.ServerLogicMap.SpawnScoutTargets(c, done, true));
            On<SpawnScoutTargetHotspotsRequestDTO, SpawnScoutTargetHotspotsResponseDTO>(HttpMethods.Post, "/worldmap/scouttargethotspots/spawn", (c, q, done) => Logic.ServerLogicMap.SpawnScoutTargetHotspots(c, ScoutTarget(c, q.ScoutTarget), done));
            On<UpdateScoutsRequestDTO, UpdateScoutsResponseDTO>(HttpMethods.Get, "/worldmap/scouts", (c, q, done) => Logic.ServerLogicMap.UpdateScouts(c, done, true));
            On<SpawnCampaignRequestDTO, SpawnCampaignResponseDTO>(HttpMethods.Get, "/worldmap/campaign", (c, q, done) => Logic.ServerLogicMap.SpawnCampaign(c, done));
            On<ReviveFlockersRequestDTO, ReviveFlockersResponseDTO>(HttpMethods.Post, "/flocker/revive", (c, q, done) => Logic.ServerLogicCombat.ReviveFlockers(c, done));
            On<UpgradeScoutLevelRequestDTO, UpgradeScoutLevelResponseDTO>(HttpMethods.Put, "/scoutlevel/upgrade", (c, q, done) => Logic.ServerLogicTown.UpgradeScoutLevel(c, done));
            On<ResolveCollectibleRequestDTO, ResolveCollectibleResponseDTO>(HttpMethods.Post, "/resolve_collectible", (c, q, done) => Logic.ServerLogicMap.ResolveCollectibleHotspot(c, ScoutTarget(c, q.ScoutTarget), Hotspot(ScoutTarget(c, q.ScoutTarget), q.ResolvedHotspot), done));

            On<FetchMessagesRequestDTO, FetchMessagesResponseDTO>(HttpMethods.Get, "/messages", (c, q, done) => Logic.ServerLogicMessages.FetchMessages(c, done, true));
            On<ReadMessagesRequestDTO, ReadMessagesResponseDTO>(HttpMethods.Post, "/messages/consume", (c, q, done) => Logic.ServerLogicMessages.ReadMessages(c, Mailbox(c, q.Messages), done));
            On<RemoveMessagesRequestDTO, RemoveMessagesResponseDTO>(HttpMethods.Post, "/messages/remove", (c, q, done) => Logic.ServerLogicMessages.RemoveMessages(c, Mailbox(c, q.Messages), done));
            On<SendMessagesRequestDTO, SendMessagesResponseDTO>(HttpMethods.Post, "/messages", (c, q, done) => Logic.ServerLogicMessages.SendMessages(c, q.Receivers, Logic.ServerLogicMessages.GenerateNewMessageSharedGameData(c, q.MessageBalancingId, q.Parameter1, q.Parameter2, Guid.NewGuid().ToString("N")), done));

            On<GetAcceptedFriendsRequestDTO, GetAcceptedFriendsResponseDTO>(HttpMethods.Get, "/friends/accepted", (c, q, done) => Logic.ServerLogicMessages.GetAcceptedFriends(c, PublicPlayers(c.Player.SocialEnvironment.Data.AcceptedFriendIds), done, true));
            On<GetRecommendedFriendsRequestDTO, GetRecommendedFriendsResponseDTO>(HttpMethods.Post, "/friends/recommended", (c, q, done) => c.GetRecommendedFriendsCallbackRequest(q.MaxSummedAmount, string.Empty, (error, text, ids) =>
                Logic.ServerLogicMessages.GetRecommendedFriends(c, Logic.ServerLogicMessages.MergeSocialAndMatchedFriends(q.MatchmakedFriendsAmount, q.MaxSummedAmount, ids.Except(q.SocialNetworkFriendsIds).ToList(), q.SocialNetworkFriendsIds), done)));
            On<RemoveAcceptedFriendsRequestDTO, RemoveAcceptedFriendsResponseDTO>(HttpMethods.Delete, "/friends/accepted", (c, q, done) => Logic.ServerLogicMessages.RemoveAcceptedFriends(c, q.RemovedAcceptedFriendIds, done));
            On<GetSpecificFriendsRequestDTO, GetSpecificFriendsResponseDTO>(HttpMethods.Put, "/friends/specific", (c, q, done) => Logic.ServerLogicMessages.GetSpecificFriends(c, q.SocialIds, done));
            On<SetExternalSocialIdRequestDTO, SetExternalSocialIdResponseDTO>(HttpMethods.Post, "/external_social_id", (c, q, done) => Logic.ServerLogicPlayer.SetExternalSocialId(c, q.SocialId, done));
            On<SetSocialPlayerNameRequestDTO, SetSocialPlayerNameResponseDTO>(HttpMethods.Post, "/social_player_name", (c, q, done) => Logic.ServerLogicPlayer.SetSocialPlayerName(c, q.PlayerName, done));
            On<SetPlayerAvatarRequestDTO, SetPlayerAvatarResponseDTO>(HttpMethods.Post, "/playeravatar", (c, q, done) => Logic.ServerLogicPlayer.SetPlayerAvatar(c, q.Source, q.InternalSprite, q.ExternalSprite, q.SelectedFrameSprite, done));

            On<SpawnGoldmineRequestDTO, SpawnGoldmineResponseDTO>(HttpMethods.Post, "/goldmine/spawn", (c, q, done) => Logic.ServerLogicMap.SpawnGoldmine(c, q.GoldmineName, done));
            On<CollectGoldmineRequestDTO, CollectGoldmineResponseDTO>(HttpMethods.Post, "/goldmine/collect", (c, q, done) => Logic.ServerLogicMap.CollectGoldmine(c, q.GoldmineName, done));
            On<GetDailyLoginCalendarRequestDTO, GetDailyLoginCalendarResponseDTO>(HttpMethods.Get, "/login_calendar", (c, q, done) => Logic.ServerLogicDailyLogin.UpdateCalendar(c, c.Record.Calendar, KeepCalendar(c, done)));
            On<ClaimDailyLoginRewardRequestDTO, ClaimDailyLoginRewardResponseDTO>(HttpMethods.Get, "/login_calendar_reward", (c, q, done) => Logic.ServerLogicDailyLogin.ClaimReward(c, c.Record.Calendar ?? Logic.ServerLogicDailyLogin.GenerateDailyLoginCalendar(c), KeepCalendar(c, done)));

            On<JoinCurrentLeagueRequestDTO, JoinCurrentLeagueResponseDTO>(HttpMethods.Get, "/current_league/join", (c, q, done) => Logic.ServerLogicLeague.JoinCurrentLeague(c, done));
            On<FinishCurrentLeagueRequestDTO, FinishCurrentLeagueResponseDTO>(HttpMethods.Post, "/current_league", (c, q, done) => Logic.ServerLogicLeague.FinishCurrentLeague(c, done));
            On<GetCurrentLeagueSetupRequestDTO, GetCurrentLeagueSetupResponseDTO>(HttpMethods.Get, "/current_league", (c, q, done) => CurrentLeagueSetup(c, done));
            On<GetLeaguePvPOpponentsRequestDTO, GetLeaguePvPOpponentsResponseDTO>(HttpMethods.Post, "/league_pvp_opponent", (c, q, done) => Logic.ServerLogicLeague.GetLeaguePvPOpponents(c, q.IsFree, done));
            On<SubmitMatchmakingParametersRequestDTO, SubmitMatchmakingParametersResponseDTO>(HttpMethods.Post, "/current_league/submit_matchmaking_parameters", (c, q, done) => Logic.ServerLogicLeague.SubmitMatchmakingParameters(c, () => done(null)));
            On<GetCompetitorsRequestDTO, GetCompetitorsResponseDTO>(HttpMethods.Put, "/league_competitors", (c, q, done) => Logic.ServerLogicLeague.GetCompetitorsRequest(c, q.CompetitorIds, done, true));
            On<GetPlayerChatDataRequestDTO, GetPlayerChatDataResponseDTO>(HttpMethods.Post, "/player_chatdata", (c, q, done) => done(PlayerChatData(q.SenderIds)));
            On<TalkWithNpcFlockerRequestDTO, TalkWithNpcFlockerResponseDTO>(HttpMethods.Put, "/talk_with_npc_flockers", (c, q, done) => Logic.ServerLogicTown.TalkWithNpcFlocker(c, Npc(c, q.NpcItemData), done));
            On<ClaimDailyTicketsRequestDTO, ClaimDailyTicketsResponseDTO>(HttpMethods.Get, "/daily_tickets", (c, q, done) => Logic.ServerLogicLeague.ClaimDailyTickets(c, done));

            On<CreateNewClanRequestDTO, CreateNewClanResponseDTO>(HttpMethods.Post, "/clan/create", (c, q, done) => CreateNewClan(c, q, done));
            On<EditClanDataRequestDTO, EditClanDataResponseDTO>(HttpMethods.Put, "/clan/edit", (c, q, done) => Logic.ServerLogicClan.EditClanData(c, q.NewClanDescription, q.NewBanner, q.NewJoinType, q.NewJoinLevelRequirement, Clan(c), done));
            On<FetchPlayerClanDataRequestDTO, FetchPlayerClanDataResponseDTO>(HttpMethods.Get, "/clan/data", (c, q, done) => Logic.ServerLogicClan.FetchPlayerClanData(c, Clan(c), done));
            On<FetchSpecificClansRequestDTO, FetchSpecificClansResponseDTO>(HttpMethods.Put, "/clan/fetch_specific", (c, q, done) => Logic.ServerLogicClan.FetchSpecificClans(c, q.ClanIds, done));
            On<FetchSpecificPublicClansRequestDTO, FetchSpecificPublicClansResponseDTO>(HttpMethods.Put, "/clan/fetch_specific_public", (c, q, done) => Logic.ServerLogicClan.FetchSpecificPublicClans(c, q.ClanIds, done));
            On<JoinClanRequestDTO, JoinClanResponseDTO>(HttpMethods.Post, "/clan/join", (c, q, done) => Logic.ServerLogicClan.JoinClan(c, Clan(q.ClanId), q.JoinType, done));
            On<LeaveCurrentClanRequestDTO, LeaveCurrentClanResponseDTO>(HttpMethods.Post, "/clan/leave", (c, q, done) => Logic.ServerLogicClan.LeaveClan(c, Clan(c), done));
            On<GetRecommendedClansRequestDTO, GetRecommendedClansResponseDTO>(HttpMethods.Get, "/clan/recommended_clans", (c, q, done) => Logic.ServerLogicClan.GetRecommendedClans(c, done));
            On<ActivateClanPerkRequestDTO, ActivateClanPerkResponseDTO>(HttpMethods.Post, "/clan/activate_perk", (c, q, done) => Logic.ServerLogicClan.ActivateClanPerk(c, Clan(q.ClanId), q.PerkItemId, done));
            On<FetchSpecificPublicClansFilteredRequestDTO, FetchSpecificPublicClansFilteredResponseDTO>(HttpMethods.Put, "/clan/filtered", (c, q, done) => Logic.ServerLogicClan.FetchSpecificPublicClansFiltered(c, q.SearchFilterRule, q.Filter, done));
            On<KickMemberRequestDTO, KickMemberResponseDTO>(HttpMethods.Delete, "/clan/members", (c, q, done) => Logic.ServerLogicClan.KickMemberFromClan(c, Clan(c), q.MemberIdToKick, done));
            On<ChangeClanMemberRoleRequestDTO, ChangeClanMemberRoleResponseDTO>(HttpMethods.Put, "/clan/members/role", (c, q, done) => Logic.ServerLogicClan.ChangeClanMemberRole(c, Clan(c), q.MemberId, q.NewMemberRole, done));
            On<FetchRankedClansRequestDTO, FetchRankedClansResponseDTO>(HttpMethods.Put, "/clan/ranked", (c, q, done) => Logic.ServerLogicClan.FetchRankedClans(c, q.FetchMethod, q.FetchAmount, done));

            On<JoinEventRequestDTO, JoinEventResponseDTO>(HttpMethods.Post, "/event", (c, q, done) => Logic.ServerLogicEvent.JoinEvent(c, q.EventSetupBalancingData, done));
            On<FinishEventRequestDTO, FinishEventResponseDTO>(HttpMethods.Delete, "/event", (c, q, done) => Logic.ServerLogicEvent.FinishEvent(c, q.EventSetupBalancingData, done));
            On<FetchEventCompetitorsRequestDTO, FetchEventCompetitorsResponseDTO>(HttpMethods.Put, "/event/competitors", (c, q, done) => Logic.ServerLogicEvent.FetchEventCompetitorsRequest(c, q.OwnCompetitorIds, q.OtherCompetitorIds, q.EventSetupBalancingData, done, true));
            On<UpdateClanEventTasksRequestDTO, UpdateClanEventTasksResponseDTO>(HttpMethods.Put, "/event/clantasks/update", (c, q, done) => Logic.ServerLogicClan.UpdateClanEventTasks(c, Clan(c), done));
            On<FetchEventTasksFromRunningEventRequestDTO, FetchEventTasksFromRunningEventResponseDTO>(HttpMethods.Get, "/event/clantasks/running", (c, q, done) => Logic.ServerLogicEvent.FetchEventTasksFromRunningEvent(c, done));
            On<CleanupEventTasksRequestDTO, CleanupEventTasksResponseDTO>(HttpMethods.Post, "/event/clantasks/cleanup", (c, q, done) => Logic.ServerLogicEvent.CleanupEventTasks(c, done));
            On<CollectEventItemRequestDTO, CollectEventItemResponseDTO>(HttpMethods.Post, "/event/item/collect", (c, q, done) => Logic.ServerLogicEvent.CollectEventItem(c, q.CollectableType, done));
            On<SpawnEventItemsRequestDTO, SpawnEventItemsResponseDTO>(HttpMethods.Post, "/event/item/spawn", (c, q, done) => Logic.ServerLogicEvent.SpawnEventItems(c, done));

            On<StartAdventureRequestDTO, StartAdventureResponseDTO>(HttpMethods.Post, "/adventure", (c, q, done) => Logic.ServerLogicMap.StartAdventure(c, q.Hotspot, q.Flockers, done));
            On<FinishAdventureRequestDTO, FinishAdventureResponseDTO>(HttpMethods.Delete, "/adventure", (c, q, done) => Logic.ServerLogicMap.FinishAdventure(c, q.UID, q.UseHardCurrency, done));
            On<FinishTutorialRequestDTO, FinishTutorialResponseDTO>(HttpMethods.Delete, "/tutorial", (c, q, done) => Logic.ServerLogicTutorial.FinishTutorial(c, q.TutorialId, done));
            On<ManagedFrequentUpdateRequestDTO, ManagedFrequentUpdateResponseDTO>(HttpMethods.Put, "/managedfrequentupdate", (c, q, done) => Logic.ServerLogicManagedFrequentUpdate.ExecuteManagedFrequentUpdate(c, q.IgnoreTimerFrequentUpdateJobs, q.RefreshNews, q.EventSetupBalancing, q.OwnCompetitors, q.OtherCompetiors, q.LeagueSetupId, q.LeagueIdentifier, q.LeagueCompetitors, done));
            On<FetchServerTimeRequestDTO, FetchServerTimeResponseDTO>(HttpMethods.Get, "/time", (c, q, done) => Logic.ServerLogicPlayer.FetchServerTime(c, done));
            // The client asks for the server time without its access token (its FetchServerTimeState
            // removes the header), so this endpoint answers anyone, as login does.
            m_endpoints["GET /time"].Anonymous = true;
        }

        private static FlockerSharedGameData Flocker(InMemoryServerContext context, int uniqueId)
        {
            return FlockerSharedGameData.GetFlockerByUniqueId(context.Player.Inventory, uniqueId);
        }

        /// <summary>
        /// The player's own scout target with the id the client sent, or null.
        /// </summary>
        private static ScoutTargetSharedGameData ScoutTarget(InMemoryServerContext context, ScoutTargetSharedDataObject scoutTarget)
        {
            return scoutTarget == null ? null : context.Player.ScoutTargets.FirstOrDefault(t => t.Data.UniqueId == scoutTarget.UniqueId);
        }

        private static ScoutTargetHotspotSharedGameData Hotspot(ScoutTargetSharedGameData scoutTarget, ScoutTargetHotspotSharedDataObject hotspot)
        {
            return scoutTarget == null || hotspot == null ? null : scoutTarget.ScoutTargetHotspots.FirstOrDefault(h => h.Data.UniqueId == hotspot.UniqueId);
        }

        /// <summary>
        /// The messages in the player's own mailbox with the ids the client sent.
        /// </summary>
        private static List<IMailboxMessageSharedGameData> Mailbox(InMemoryServerContext context, List<MailboxMessageSharedDataObject> messages)
        {
            List<string> ids = (messages ?? new List<MailboxMessageSharedDataObject>()).Select(m => m.UniqueId).ToList();
            return context.Player.SocialEnvironment.MailboxMessages.Where(m => ids.Contains(m.Data.UniqueId)).ToList();
        }

        /// <summary>
        /// The player's own NPC item of that name, else one made from what the client sent.
        /// </summary>
        private NpcItemSharedGameData Npc(InMemoryServerContext context, BasicItemSharedDataObject npcItem)
        {
            IInventoryItemSharedGameData owned;
            if (npcItem != null && Inventory.TryGetItemGameData(context.Player.Inventory, npcItem.NameId, out owned) && owned is NpcItemSharedGameData)
            {
                return (NpcItemSharedGameData)owned;
            }
            return new NpcItemSharedGameData(npcItem, Balancing.GetBalancingDataProvider<NpcItemBalancingData>());
        }

        private ClanSharedGameData Clan(string clanId)
        {
            ClanSharedGameData clan;
            World.Clans.TryGetValue(clanId ?? string.Empty, out clan);
            return clan;
        }

        /// <summary>
        /// The clan the player is a member of: a clan id left on a player who was kicked is stale,
        /// so the rules find no clan for it (and FetchPlayerClanData or LeaveClan clears it).
        /// </summary>
        public ClanSharedGameData Clan(InMemoryServerContext context)
        {
            ClanSharedGameData clan = Clan(context.Player.SocialEnvironment.Data.CurrentClanId);
            return clan != null && clan.IsMember(context.Player.SocialEnvironment.Data.SocialId) ? clan : null;
        }

        /// <summary>
        /// The rule checks the name against the existing clans and takes the next id from here;
        /// the clan it founds is kept.
        /// </summary>
        private void CreateNewClan(InMemoryServerContext context, CreateNewClanRequestDTO request, Action<object> done)
        {
            bool nameTaken = World.Clans.Values.Any(c => string.Equals(c.Data.Name, request.ClanName, StringComparison.OrdinalIgnoreCase));
            Logic.ServerLogicClan.CreateNewClan(context, request.ClanName, request.ClanDescription, request.JoinType, request.JoinLevelRequirement, nameTaken,
                "clan_" + World.NextClanId, request.Banner, result =>
                {
                    if (result.ClanData != null)
                    {
                        // the clan's chat room (on Chat, the chat server) is named after the clan's id
                        result.ClanData.ChatRoomName = result.ClanData.UniqueId;
                        World.Clans[result.ClanData.UniqueId] = new ClanSharedGameData(result.ClanData);
                        World.NextClanId++;
                    }
                    done(result);
                });
        }

        /// <summary>
        /// 003 has no rule for the current league setup, so the stand-in answers it itself: the
        /// player's league (its group, joined and last joined schedule and the league it joined),
        /// its state brought up to date from the league balancing first.
        /// </summary>
        private void CurrentLeagueSetup(InMemoryServerContext context, Action<object> done)
        {
            LeagueEnvironmentSharedGameData league = context.Player.SocialEnvironment.LeagueEnvironment;
            LeagueStateSetup setup = league.UpdateCurrentLeagueStateSetup(Balancing.GetBalancingDataProvider<LeagueSetupBalancingData>(), Balancing.GetBalancingDataProvider<LeagueBalancingData>(),
                Balancing.GetBalancingDataProvider<LeagueScheduleBalancingData>(), Inventory, context.Player.Inventory, Timing, Logger, false);
            done(new FinishLeagueSharedDataObject
            {
                Error = LeagueRequestError.None,
                JoinedLeagueGroupId = league.Data.JoinedLeagueGroupId,
                JoinedScheduleId = league.Data.JoinedScheduleId,
                LastJoinedScheduleId = league.Data.PastJoinedScheduleId,
                JoinedLeagueNameId = setup.m_JoinedLeagueBalancing != null ? setup.m_JoinedLeagueBalancing.NameId : league.Data.JoinedLeagueNameId
            });
        }

        /// <summary>
        /// 003 has no rule for the chat's sender data: each sender is a room occupant's address
        /// (room@conference/nickname), the nickname being the chat name the login gave, the
        /// player's social id; the known ones are answered with their public profile.
        /// </summary>
        private PlayerChatInfoSharedDataObject PlayerChatData(List<string> senderIds)
        {
            var result = new PlayerChatInfoSharedDataObject { PlayerChatInfoEntries = new List<PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject>() };
            foreach (string senderId in senderIds)
            {
                PlayerRecord record;
                if (World.Players.TryGetValue(senderId.Substring(senderId.IndexOf('/') + 1), out record) && record.Player != null)
                {
                    SocialEnvironmentSharedDataObject social = record.Player.SocialEnvironment.Data;
                    result.PlayerChatInfoEntries.Add(new PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject
                    {
                        SenderChatID = senderId, SenderId = social.SocialId, SenderName = social.SocialPlayerName,
                        ImageURL = social.InternalAvatarName, Country = social.CountyFlagAssetId, Rank = record.Player.GetLevel(Inventory)
                    });
                }
            }
            return result;
        }

        private static Action<UpdateDailyLoginCalenderSharedDataObject> KeepCalendar(InMemoryServerContext context, Action<object> done)
        {
            return result =>
            {
                context.Record.Calendar = result.DailyLoginCalender;
                done(result);
            };
        }
    }
}
