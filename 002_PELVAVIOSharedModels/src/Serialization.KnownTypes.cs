/*
 * Builds a static table that maps each registered CLR type to an integer number. The table is
 * built once, inside the static constructor of this protobuf-net TypeModel subclass, so it is
 * complete before any member of Serialization is used. Direct types get the numbers 182 through
 * 527, one each. The listed loot, combat-skill, request and response sub types instead reuse the
 * number of a related type (194, 196, 256 or 257), so one number can stand for several types. In
 * all there are 528 entries, which matches the dictionary's initial capacity.
 */
using System.Collections.Generic;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using Chimera.Library.Components.DotNet.DTOs;
using Chimera.Library.Components.Models;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.DTO.Debug;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.DTO.Misc;
using PELVAVIO.Shared.Generic;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Social;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.Generic;
using MailboxMessageBalancingData = PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData;
using PELVAVIO.Shared.vLatest.DTO.Clan;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// The runtime runs a static constructor at most once, before the first static member
        /// access or instance creation, and makes concurrent first callers wait for it to finish.
        /// If any Add below throws, for example because the same Type is added twice, the failure
        /// surfaces as TypeInitializationException. Serialization then stays unusable for the rest
        /// of the process, because a failed static constructor is not run again.
        /// </summary>
        static Serialization()
        {
            #region knownTypes registration
			
            // The capacity is the exact entry count: 6 balancing sub types, 88 request types and
            // 88 response types, plus the 346 direct types numbered 182 to 527. That gives 6 + 88
            // + 88 + 346 = 528, so the table never resizes while it is filled. Adding a type
            // without raising this figure still works; the dictionary just grows once.
            knownTypes = new Dictionary<System.Type, int>(528);
            // BalancingData sub types
            knownTypes.Add(typeof(GachaLootBalancingData), 194);
            // These loot variants carry 194, the same number that LootBalancingData gets further
            // down. For example, looking up GachaLootBalancingData and LootBalancingData both
            // yields 194, so the number alone cannot tell them apart, and a reverse map from
            // number to type would not be one-to-one. If LootBalancingData is ever renumbered,
            // these five lines must change with it to stay in step.
            knownTypes.Add(typeof(CombatLootBalancingData), 194);
            knownTypes.Add(typeof(ChestLootBalancingData), 194);
            knownTypes.Add(typeof(CoinLootBalancingData), 194);
            knownTypes.Add(typeof(EggLootBalancingData), 194);
            // Shares 196 with CombatSkillBalancingData, registered below, in the same way the loot
            // variants share 194. Dictionary lookup matches the exact Type object, so this sub
            // type gets 196 only because of this line. Another sub type of the same family that is
            // not listed here has no entry at all.
            knownTypes.Add(typeof(PigCombatSkillBalancingData), 196);
            
            // DTO sub types
            knownTypes.Add(typeof(SpawnScoutTargetHotspotsRequestDTO), 256);
            // Every request class in this run maps to 256, the number TNTBaseRequest gets further
            // down. The run has 88 entries, from SpawnScoutTargetHotspotsRequestDTO through
            // BuyShopOfferWithSpecificSlotAndCountRequestDTO. Since lookup is by exact Type, a new
            // request class needs its own Add with 256 here. Otherwise it has no entry, even if it
            // shares fields with the ones listed.
            knownTypes.Add(typeof(ServerStatusRequestDTO), 256);
            knownTypes.Add(typeof(SetPlayerAgeRequestDTO), 256);
            knownTypes.Add(typeof(CollectCoinDoublerVideoRewardRequestDTO), 256);
            // The order of Add calls within this run has no effect on any lookup result. The
            // grouping by feature area (clan, combat, event, flocker, shop, league, messaging,
            // social, quests) is for reading only. A new request can be placed anywhere in the run
            // as long as the type itself is not already present.
            knownTypes.Add(typeof(LoginRequestDTO), 256);
            knownTypes.Add(typeof(StartAdventureRequestDTO), 256);
            knownTypes.Add(typeof(FinishAdventureRequestDTO), 256);
            knownTypes.Add(typeof(UpdateCytavikAccessTokenRequestDTO), 256);
            knownTypes.Add(typeof(ActivateClanPerkRequestDTO), 256);
            knownTypes.Add(typeof(ChangeClanMemberRoleRequestDTO), 256);
            knownTypes.Add(typeof(CreateNewClanRequestDTO), 256);
            knownTypes.Add(typeof(EditClanDataRequestDTO), 256);
            knownTypes.Add(typeof(FetchPlayerClanDataRequestDTO), 256);
            knownTypes.Add(typeof(FetchRankedClansRequestDTO), 256);
            knownTypes.Add(typeof(FetchSpecificClansRequestDTO), 256);
            knownTypes.Add(typeof(FetchSpecificPublicClansRequestDTO), 256);
            knownTypes.Add(typeof(FetchSpecificPublicClansFilteredRequestDTO), 256);
            knownTypes.Add(typeof(GetRecommendedClansRequestDTO), 256);
            knownTypes.Add(typeof(JoinClanRequestDTO), 256);
            knownTypes.Add(typeof(KickMemberRequestDTO), 256);
            knownTypes.Add(typeof(LeaveCurrentClanRequestDTO), 256);
            // Combat requests sit in the same 256 group as every other request. Nothing in the
            // table separates one feature area from another, so the number alone cannot show which
            // request class it came from.
            knownTypes.Add(typeof(CombatEndRequestDTO), 256);
            knownTypes.Add(typeof(ExecuteAutoBattleRequestDTO), 256);
            knownTypes.Add(typeof(WaveSetupRequestDTO), 256);
            knownTypes.Add(typeof(ScoresRequestDTO), 256);
            knownTypes.Add(typeof(CleanupEventTasksRequestDTO), 256);
            knownTypes.Add(typeof(CollectEventItemRequestDTO), 256);
            knownTypes.Add(typeof(FetchEventCompetitorsRequestDTO), 256);
            knownTypes.Add(typeof(FetchEventTasksFromRunningEventRequestDTO), 256);
            knownTypes.Add(typeof(FinishEventRequestDTO), 256);
            knownTypes.Add(typeof(JoinEventRequestDTO), 256);
            knownTypes.Add(typeof(SpawnEventItemsRequestDTO), 256);
            knownTypes.Add(typeof(UpdateClanEventTasksRequestDTO), 256);
            knownTypes.Add(typeof(AbortFlockerEvolveQuestRequestDTO), 256);
            knownTypes.Add(typeof(EvolveFlockerRequestDTO), 256);
            knownTypes.Add(typeof(FuseFlockersRequestDTO), 256);
            knownTypes.Add(typeof(ReviveFlockersRequestDTO), 256);
            knownTypes.Add(typeof(SellFlockerRequestDTO), 256);
            knownTypes.Add(typeof(SetSelectedFlockerTeamRequestDTO), 256);
            knownTypes.Add(typeof(StartEvolveFlockerQuestRequestDTO), 256);
            knownTypes.Add(typeof(TalkWithNpcFlockerRequestDTO), 256);
            // Each shop purchase variant is a distinct Type and needs its own line.
            // BuyShopOfferRequestDTO, BuyShopOfferWithSpecificSlotRequestDTO and
            // BuyShopOfferWithSpecificSlotAndCountRequestDTO each appear once, and all three yield
            // 256.
            knownTypes.Add(typeof(BuyExternalOfferFromShopRequestDTO), 256);
            knownTypes.Add(typeof(BuyShopOfferRequestDTO), 256);
            knownTypes.Add(typeof(BuyShopOfferWithSpecificSlotRequestDTO), 256);
            knownTypes.Add(typeof(ClaimCollectionRewardRequestDTO), 256);
            knownTypes.Add(typeof(IncreaseInventoryLimitRequestDTO), 256);
            knownTypes.Add(typeof(InstantBuyCurrencyRequestDTO), 256);
            knownTypes.Add(typeof(UpdateSpecialOfferEnvironmentRequestDTO), 256);
            knownTypes.Add(typeof(FinishCurrentLeagueRequestDTO), 256);
            knownTypes.Add(typeof(GetCompetitorsRequestDTO), 256);
            knownTypes.Add(typeof(GetCurrentLeagueSetupRequestDTO), 256);
            knownTypes.Add(typeof(GetLeaguePvPOpponentsRequestDTO), 256);
            knownTypes.Add(typeof(JoinCurrentLeagueRequestDTO), 256);
            knownTypes.Add(typeof(SubmitMatchmakingParametersRequestDTO), 256);
            knownTypes.Add(typeof(FetchMessagesRequestDTO), 256);
            knownTypes.Add(typeof(ReadMessagesRequestDTO), 256);
            knownTypes.Add(typeof(RemoveMessagesRequestDTO), 256);
            knownTypes.Add(typeof(SendMessagesRequestDTO), 256);
            knownTypes.Add(typeof(FetchServerTimeRequestDTO), 256);
            knownTypes.Add(typeof(GetDailyLoginCalendarRequestDTO), 256);
            knownTypes.Add(typeof(ClaimDailyTicketsRequestDTO), 256);
            knownTypes.Add(typeof(GetAcceptedFriendsRequestDTO), 256);
            knownTypes.Add(typeof(ClaimDailyLoginRewardRequestDTO), 256);
            knownTypes.Add(typeof(GetPlayerChatDataRequestDTO), 256);
            knownTypes.Add(typeof(GetRecommendedFriendsRequestDTO), 256);
            knownTypes.Add(typeof(GetSpecificFriendsRequestDTO), 256);
            knownTypes.Add(typeof(RemoveAcceptedFriendsRequestDTO), 256);
            knownTypes.Add(typeof(SetExternalSocialIdRequestDTO), 256);
            knownTypes.Add(typeof(SetPlayerAvatarRequestDTO), 256);
            knownTypes.Add(typeof(SetSocialPlayerNameRequestDTO), 256);
            knownTypes.Add(typeof(FinishTutorialRequestDTO), 256);
            knownTypes.Add(typeof(ClaimTaskRewardRequestDTO), 256);
            knownTypes.Add(typeof(CollectGoldmineRequestDTO), 256);
            knownTypes.Add(typeof(ConfirmAndRewardQuestRequestDTO), 256);
            knownTypes.Add(typeof(ManagedFrequentUpdateRequestDTO), 256);
            knownTypes.Add(typeof(RegisterClientQuestTriggerRequestDTO), 256);
            knownTypes.Add(typeof(ResolveCollectibleRequestDTO), 256);
            knownTypes.Add(typeof(SkipTaskInstantRequestDTO), 256);
            knownTypes.Add(typeof(SpawnCampaignRequestDTO), 256);
            knownTypes.Add(typeof(SpawnGoldmineRequestDTO), 256);
            knownTypes.Add(typeof(SpawnQuestForcedRequestDTO), 256);
            knownTypes.Add(typeof(SpawnScoutTargetsRequestDTO), 256);
            knownTypes.Add(typeof(UpdateScoutsRequestDTO), 256);
            knownTypes.Add(typeof(UpgradeScoutLevelRequestDTO), 256);
            knownTypes.Add(typeof(AddLootTableRequestDTO), 256);
            // VersionQueryRequest has no DTO suffix but still joins the request group. The key is
            // the Type itself, not any naming pattern, so the suffix plays no part in which number
            // a class gets.
            knownTypes.Add(typeof(VersionQueryRequest), 256);
            knownTypes.Add(typeof(EvolveFlockerInstantlyRequestDTO), 256);
            // This is the last of the 88 request entries. The response run that follows has 88
            // entries too, but the table does not pair a request with its response. A request
            // added without a matching response, or the reverse, is accepted silently.
            knownTypes.Add(typeof(BuyShopOfferWithSpecificSlotAndCountRequestDTO), 256);
            // Every response class from here through EvolveFlockerInstantlyResponseDTO maps to
            // 257, the number TNTBaseResponse gets below. These 88 entries are not in the same
            // order as the requests above; for example, StartAdventureResponseDTO comes far later
            // than StartAdventureRequestDTO. Order has no effect on the result.
            knownTypes.Add(typeof(IncreaseInventoryLimitResponseDTO), 257);
            knownTypes.Add(typeof(FinishCurrentLeagueResponseDTO), 257);
            knownTypes.Add(typeof(UpdateSpecialOfferEnvironmentResponseDTO), 257);
            knownTypes.Add(typeof(CollectCoinDoublerVideoRewardResponseDTO), 257);
            knownTypes.Add(typeof(SetPlayerAgeResponseDTO), 257);
            // LoginResponseDTO yields 257, just like any other response in this run. A caller
            // holding only the number 257 therefore cannot tell which response class it was.
            knownTypes.Add(typeof(LoginResponseDTO), 257);
            knownTypes.Add(typeof(FinishAdventureResponseDTO), 257);
            knownTypes.Add(typeof(UpdateCytavikAccessTokenResponseDTO), 257);
            knownTypes.Add(typeof(ActivateClanPerkResponseDTO), 257);
            knownTypes.Add(typeof(ChangeClanMemberRoleResponseDTO), 257);
            knownTypes.Add(typeof(CreateNewClanResponseDTO), 257);
            knownTypes.Add(typeof(EditClanDataResponseDTO), 257);
            knownTypes.Add(typeof(FetchPlayerClanDataResponseDTO), 257);
            knownTypes.Add(typeof(FetchRankedClansResponseDTO), 257);
            knownTypes.Add(typeof(FetchSpecificClansResponseDTO), 257);
            knownTypes.Add(typeof(FetchSpecificPublicClansResponseDTO), 257);
            knownTypes.Add(typeof(FetchSpecificPublicClansFilteredResponseDTO), 257);
            knownTypes.Add(typeof(GetRecommendedClansResponseDTO), 257);
            knownTypes.Add(typeof(JoinClanResponseDTO), 257);
            knownTypes.Add(typeof(KickMemberResponseDTO), 257);
            knownTypes.Add(typeof(LeaveCurrentClanResponseDTO), 257);
            knownTypes.Add(typeof(CombatEndResponseDTO), 257);
            knownTypes.Add(typeof(ExecuteAutoBattleResponseDTO), 257);
            knownTypes.Add(typeof(WaveSetupResponseDTO), 257);
            knownTypes.Add(typeof(ScoresResponseDTO), 257);
            knownTypes.Add(typeof(CleanupEventTasksResponseDTO), 257);
            knownTypes.Add(typeof(CollectEventItemResponseDTO), 257);
            knownTypes.Add(typeof(FetchEventCompetitorsResponseDTO), 257);
            knownTypes.Add(typeof(FetchEventTasksFromRunningEventResponseDTO), 257);
            knownTypes.Add(typeof(FinishEventResponseDTO), 257);
            knownTypes.Add(typeof(JoinEventResponseDTO), 257);
            knownTypes.Add(typeof(SpawnEventItemsResponseDTO), 257);
            knownTypes.Add(typeof(UpdateClanEventTasksResponseDTO), 257);
            knownTypes.Add(typeof(AbortFlockerEvolveQuestResponseDTO), 257);
            knownTypes.Add(typeof(EvolveFlockerResponseDTO), 257);
            knownTypes.Add(typeof(FuseFlockersResponseDTO), 257);
            knownTypes.Add(typeof(ReviveFlockersResponseDTO), 257);
            knownTypes.Add(typeof(SellFlockerResponseDTO), 257);
            knownTypes.Add(typeof(SetSelectedFlockerTeamResponseDTO), 257);
            knownTypes.Add(typeof(StartEvolveFlockerQuestResponseDTO), 257);
            knownTypes.Add(typeof(TalkWithNpcFlockerResponseDTO), 257);
            knownTypes.Add(typeof(BuyExternalOfferFromShopResponseDTO), 257);
            knownTypes.Add(typeof(BuyShopOfferResponseDTO), 257);
            knownTypes.Add(typeof(BuyShopOfferWithSpecificSlotResponseDTO), 257);
            knownTypes.Add(typeof(ClaimCollectionRewardResponseDTO), 257);
            knownTypes.Add(typeof(SetExternalSocialIdResponseDTO), 257);
            knownTypes.Add(typeof(InstantBuyCurrencyResponseDTO), 257);
            // This response is listed out of step with its request, which sits near the top of the
            // request run. That placement changes nothing, because the dictionary stores each key
            // independently of the order in which it was added.
            knownTypes.Add(typeof(StartAdventureResponseDTO), 257);
            knownTypes.Add(typeof(GetCompetitorsResponseDTO), 257);
            knownTypes.Add(typeof(GetCurrentLeagueSetupResponseDTO), 257);
            knownTypes.Add(typeof(GetLeaguePvPOpponentsResponseDTO), 257);
            knownTypes.Add(typeof(JoinCurrentLeagueResponseDTO), 257);
            knownTypes.Add(typeof(SubmitMatchmakingParametersResponseDTO), 257);
            knownTypes.Add(typeof(FetchMessagesResponseDTO), 257);
            knownTypes.Add(typeof(ReadMessagesResponseDTO), 257);
            knownTypes.Add(typeof(RemoveMessagesResponseDTO), 257);
            knownTypes.Add(typeof(SendMessagesResponseDTO), 257);
            knownTypes.Add(typeof(FetchServerTimeResponseDTO), 257);
            knownTypes.Add(typeof(GetDailyLoginCalendarResponseDTO), 257);
            knownTypes.Add(typeof(ClaimDailyTicketsResponseDTO), 257);
            knownTypes.Add(typeof(GetAcceptedFriendsResponseDTO), 257);
            knownTypes.Add(typeof(ClaimDailyLoginRewardResponseDTO), 257);
            knownTypes.Add(typeof(GetPlayerChatDataResponseDTO), 257);
            knownTypes.Add(typeof(GetRecommendedFriendsResponseDTO), 257);
            knownTypes.Add(typeof(GetSpecificFriendsResponseDTO), 257);
            knownTypes.Add(typeof(RemoveAcceptedFriendsResponseDTO), 257);
            knownTypes.Add(typeof(SpawnCampaignResponseDTO), 257);
            knownTypes.Add(typeof(BuyShopOfferWithSpecificSlotAndCountResponseDTO), 257);
            knownTypes.Add(typeof(SetSocialPlayerNameResponseDTO), 257);
            knownTypes.Add(typeof(FinishTutorialResponseDTO), 257);
            knownTypes.Add(typeof(ClaimTaskRewardResponseDTO), 257);
            knownTypes.Add(typeof(CollectGoldmineResponseDTO), 257);
            knownTypes.Add(typeof(ConfirmAndRewardQuestResponseDTO), 257);
            knownTypes.Add(typeof(ManagedFrequentUpdateResponseDTO), 257);
            knownTypes.Add(typeof(RegisterClientQuestTriggerResponseDTO), 257);
            knownTypes.Add(typeof(ResolveCollectibleResponseDTO), 257);
            knownTypes.Add(typeof(SkipTaskInstantResponseDTO), 257);
            knownTypes.Add(typeof(SetPlayerAvatarResponseDTO), 257);
            knownTypes.Add(typeof(SpawnGoldmineResponseDTO), 257);
            knownTypes.Add(typeof(SpawnQuestForcedResponseDTO), 257);
            knownTypes.Add(typeof(SpawnScoutTargetHotspotsResponseDTO), 257);
            knownTypes.Add(typeof(SpawnScoutTargetsResponseDTO), 257);
            knownTypes.Add(typeof(UpdateScoutsResponseDTO), 257);
            knownTypes.Add(typeof(UpgradeScoutLevelResponseDTO), 257);
            knownTypes.Add(typeof(AddLootTableResponseDTO), 257);
            // ServerStatusResponseDTO pairs by name with ServerStatusRequestDTO (256). Both are
            // ordinary members of the shared request and response groups and have no number of
            // their own.
            knownTypes.Add(typeof(ServerStatusResponseDTO), 257);
            knownTypes.Add(typeof(VersionQueryResponseDTO), 257);
            knownTypes.Add(typeof(EvolveFlockerInstantlyResponseDTO), 257);
            
            // BalancingData direct types
            knownTypes.Add(typeof(AdventureMissionBalancingData), 182);
            knownTypes.Add(typeof(AdventureMissionProgressionBalancingData), 183);
            knownTypes.Add(typeof(ArenaPropBalancingData), 184);
            knownTypes.Add(typeof(AttackEffectBalancingData), 185);
            knownTypes.Add(typeof(BehaviourBalancingData), 186);
            knownTypes.Add(typeof(ClientConfigBalancingData), 187);
            knownTypes.Add(typeof(BoosterEventSetupBalancingData), 188);
            knownTypes.Add(typeof(HintBalancingData), 189);
            knownTypes.Add(typeof(LeagueScheduleBalancingData), 190);
            knownTypes.Add(typeof(PigCombatTableBalancingData), 191);
            knownTypes.Add(typeof(MapAnimationBalancingData), 192);
            knownTypes.Add(typeof(CampaignBalancingData), 193);
            // LootBalancingData owns 194, the value copied into the five loot variant lines at the
            // top of this constructor. Changing this number without changing those lines would
            // split the loot family across two numbers.
            knownTypes.Add(typeof(LootBalancingData), 194);
            knownTypes.Add(typeof(CombatBackgroundBalancingData), 195);
            // CombatSkillBalancingData owns 196, which PigCombatSkillBalancingData reuses above.
            // The same rule applies as for 194: the two lines must change together.
            knownTypes.Add(typeof(CombatSkillBalancingData), 196);
            // RequirementWrapper (197) and Requirement (289) are separate Type keys with separate
            // numbers. Registering one does not give the other an entry.
            knownTypes.Add(typeof(RequirementWrapper), 197);
            knownTypes.Add(typeof(CombatTemplateBalancing), 198);
            knownTypes.Add(typeof(CombatValueProgressionBalancingData), 199);
            knownTypes.Add(typeof(ComboDamageBonusBalancingData), 200);
            knownTypes.Add(typeof(ConditionalInventoryBalancingData), 201);
            knownTypes.Add(typeof(DailyLoginBalancingData), 202);
            knownTypes.Add(typeof(DialogSequenceBalancingData), 203);
            knownTypes.Add(typeof(EffectZoneBalancingData), 204);
            knownTypes.Add(typeof(EggBalancingData), 205);
            knownTypes.Add(typeof(EventBalancingData), 206);
            knownTypes.Add(typeof(EventSetupBalancingData), 207);
            knownTypes.Add(typeof(EvolutionProgressionBalancingData), 208);
            // An interface type is a key like any other. This entry answers only for
            // IInventoryItemBalancingData itself, because Dictionary<Type, int> does no base or
            // interface matching. Concrete item balancing types such as BasicItemBalancingData
            // (218) therefore need and have their own entries.
            knownTypes.Add(typeof(IInventoryItemBalancingData), 209);
            knownTypes.Add(typeof(FlockerBalancingData), 210);
            knownTypes.Add(typeof(FlockerFuseValuesBalancingData), 211);
            knownTypes.Add(typeof(GenericLevelProgressionBalancingData), 212);
            knownTypes.Add(typeof(GlobalBalancingData), 213);
            knownTypes.Add(typeof(GlobalGameplayBalancingData), 214);
            knownTypes.Add(typeof(HatchResultBalancingData), 215);
            knownTypes.Add(typeof(HatchResultLevelBalancingData), 216);
            knownTypes.Add(typeof(InventoryBalancingData), 217);
            knownTypes.Add(typeof(BasicItemBalancingData), 218);
            knownTypes.Add(typeof(ContainerItemBalancingData), 219);
            knownTypes.Add(typeof(FlockerPartItemBalancingData), 220);
            knownTypes.Add(typeof(NonStackableItemBalancingData), 221);
            knownTypes.Add(typeof(NpcItemBalancingData), 222);
            knownTypes.Add(typeof(QuestItemBalancingData), 223);
            knownTypes.Add(typeof(ItemBalancingData), 224);
            knownTypes.Add(typeof(LeagueBalancingData), 225);
            knownTypes.Add(typeof(LeagueSetupBalancingData), 226);
            knownTypes.Add(typeof(LevelProgressionBalancingData), 227);
            knownTypes.Add(typeof(ScoutTargetHotspotBalancingData), 228);
            knownTypes.Add(typeof(SessionSpawnSetupBalancingData), 229);
            knownTypes.Add(typeof(ScoutTargetSessionSlotBalancingData), 230);
            knownTypes.Add(typeof(HotspotSpawnRuleBalancingData), 231);
            knownTypes.Add(typeof(PigBalancingData), 232);
            knownTypes.Add(typeof(MoveableBalancingData), 233);
            knownTypes.Add(typeof(MovementBehaviourBalancingData), 234);
            knownTypes.Add(typeof(OfferBalancingData), 235);
            knownTypes.Add(typeof(PerkBalancingData), 236);
            knownTypes.Add(typeof(PigProgressionBalancingData), 237);
            knownTypes.Add(typeof(QuestBalancingData), 238);
            knownTypes.Add(typeof(QuestLogBalancingData), 239);
            knownTypes.Add(typeof(RegionBalancingData), 240);
            knownTypes.Add(typeof(ScoutTargetBalancingData), 241);
            knownTypes.Add(typeof(ShopBalancingData), 242);
            // MailboxMessageBalancingData resolves through the using alias at the top of the file
            // to the BalancingData namespace. So this key is that exact type.
            // MailboxMessageSharedDataObject at 383 is a different Type with a different number.
            knownTypes.Add(typeof(MailboxMessageBalancingData), 243);
            knownTypes.Add(typeof(SocialEnvironmentBalancingData), 244);
            knownTypes.Add(typeof(SpawnLocationBalancingData), 245);
            knownTypes.Add(typeof(TaskBalancingData), 246);
            knownTypes.Add(typeof(FlockerSetBalancingData), 247);
            knownTypes.Add(typeof(PigAttackExecutionBalancingData), 248);
            knownTypes.Add(typeof(ThirdPartyBalancingData), 249);
            knownTypes.Add(typeof(TutorialStepBalancingData), 250);
            knownTypes.Add(typeof(TutorialBalancingData), 251);
            knownTypes.Add(typeof(TimerBalancingData), 252);
            knownTypes.Add(typeof(WaveCombatMapBalancing), 253);
            knownTypes.Add(typeof(WaveCombatMapNodeBalancing), 254);
            // 255 closes the balancing range. Numbering continues without a gap into the DTO base
            // types at 256, so every integer from 182 to 527 is used by exactly one direct type.
            knownTypes.Add(typeof(WaveCombatMapNodeArrowBalancing), 255);
            
            // DTO direct types
            knownTypes.Add(typeof(TNTBaseRequest), 256);
            // TNTBaseResponse owns 257, the number shared by all 88 response entries above, just
            // as TNTBaseRequest owns 256. Renumbering either base means editing every line in the
            // matching run.
            knownTypes.Add(typeof(TNTBaseResponse), 257);
            // RegistrationRequest and RegistrationResponse get their own numbers, 258 and 259.
            // Looking them up returns those values, not the 256 and 257 used by the request and
            // response groups.
            knownTypes.Add(typeof(RegistrationRequest), 258);
            knownTypes.Add(typeof(RegistrationResponse), 259);
            
            // DTO direct types
            knownTypes.Add(typeof(ScoutMarkerDataObject), 260);
            // ScoutMarkerDataObject (260) and ScoutMissionDataObject (261) are ordinary direct
            // entries, unrelated to the 256 and 257 groups despite appearing right after them.
            knownTypes.Add(typeof(ScoutMissionDataObject), 261);
            
            // Generic direct types
            knownTypes.Add(typeof(ClanContainer), 262);
            // Generic types take 262 through 293. The clan entries here (container, rank entry,
            // banner, member) are four distinct keys; none of them covers the others.
            knownTypes.Add(typeof(ClanRankEntry), 263);
            knownTypes.Add(typeof(ClanBanner), 264);
            knownTypes.Add(typeof(ClanMember), 265);
            // SerializedVector3 (266) and CustomVector3 (389) are separate types with separate
            // numbers. Each position type must be registered on its own.
            knownTypes.Add(typeof(SerializedVector3), 266);
            knownTypes.Add(typeof(CombatParticipantBalancingEntry), 267);
            knownTypes.Add(typeof(ReactionStrategy), 268);
            knownTypes.Add(typeof(QuestDependentLootAdjustments), 269);
            knownTypes.Add(typeof(EventSpawnLootDropTable), 270);
            knownTypes.Add(typeof(Collectible), 271);
            knownTypes.Add(typeof(CollectibleContainer), 272);
            knownTypes.Add(typeof(TutorialCombatHintInfo), 273);
            knownTypes.Add(typeof(TutorialTriggerSetup), 274);
            knownTypes.Add(typeof(TutorialStepTemplate), 275);
            knownTypes.Add(typeof(ExternalAssetManagment), 276);
            knownTypes.Add(typeof(ExternalAssetSetup), 277);
            knownTypes.Add(typeof(NpcInteractionList), 278);
            knownTypes.Add(typeof(NpcInteractionSetup), 279);
            knownTypes.Add(typeof(LeagueLevelChange), 280);
            knownTypes.Add(typeof(LeaderBoardScore), 281);
            // LeaderBoardScore (281) and LeaderboardScores (282) differ in letter case and in the
            // plural ending. C# type names are case-sensitive, so these are two distinct keys.
            knownTypes.Add(typeof(LeaderboardScores), 282);
            knownTypes.Add(typeof(LootTableEntry), 283);
            knownTypes.Add(typeof(KeyedLootDropTable), 284);
            knownTypes.Add(typeof(LootDropTable), 285);
            knownTypes.Add(typeof(ItemRemoveInfo), 286);
            knownTypes.Add(typeof(LootDropContainer), 287);
            knownTypes.Add(typeof(LootDropResult), 288);
            knownTypes.Add(typeof(Requirement), 289);
            knownTypes.Add(typeof(ScoutMarkerContentEntry), 290);
            knownTypes.Add(typeof(FriendLevelInfo), 291);
            knownTypes.Add(typeof(MessageType), 292);
            knownTypes.Add(typeof(MessageSortingCategory), 293);
            
            // SharedDataObjects direct types
            knownTypes.Add(typeof(IInventoryItemSharedDataObject), 294);
            // IInventoryItemSharedDataObject (294) is an interface key, just like
            // IInventoryItemBalancingData. The concrete inventory item shared data types
            // registered at 307 through 311 each need their own line.
            knownTypes.Add(typeof(CurrentClientStateSharedDataObject), 295);
            knownTypes.Add(typeof(AdventureMissionSharedDataObject), 296);
            
            // SharedDataObjects.Clan direct types
            knownTypes.Add(typeof(ClanEventTaskState), 297);
            
            // SharedDataObjects direct types
            knownTypes.Add(typeof(ClanSharedDataObject), 298);
            knownTypes.Add(typeof(PublicClanSharedDataObject), 299);
            knownTypes.Add(typeof(DailyLoginSharedDataObject), 300);
            knownTypes.Add(typeof(EventEnvironmentSharedDataObject), 301);
            knownTypes.Add(typeof(FlockerSharedDataObject), 302);
            knownTypes.Add(typeof(GachaRequestSharedDataObject), 303);
            knownTypes.Add(typeof(GachaResponseSharedDataObject), 304);
            
            // SharedDataObjects direct types
            knownTypes.Add(typeof(HelloRequestDTO), 305);
            // HelloRequestDTO and HelloResponseDTO have the same suffixes as the request and
            // response DTOs above but carry their own numbers, 305 and 306, not 256 and 257. What
            // decides a type's number is only the line that registers it.
            knownTypes.Add(typeof(HelloResponseDTO), 306);
            
            // SharedDataObjects.InventoryItems direct types
            knownTypes.Add(typeof(BasicItemSharedDataObject), 307);
            // Container, flocker part, non-stackable and quest item shared data objects continue
            // the 307 to 311 block. Basic items open the block on the line just before.
            knownTypes.Add(typeof(ContainerItemSharedDataObject), 308);
            knownTypes.Add(typeof(FlockerPartItemSharedDataObject), 309);
            knownTypes.Add(typeof(NonStackableItemSharedDataObject), 310);
            knownTypes.Add(typeof(QuestItemSharedDataObject), 311);
            
            // SharedDataObjects direct types
            knownTypes.Add(typeof(InventorySharedDataObject), 312);
            
            // SharedDataObjects.League direct types
            knownTypes.Add(typeof(LeagueEnvironmentSharedDataObject), 313);
            knownTypes.Add(typeof(LeagueSharedDataObject), 314);
            
            // SharedDataObjects.Map direct types
            knownTypes.Add(typeof(ScoutTargetHotspotSharedDataObject), 315);
            knownTypes.Add(typeof(ScoutTargetSharedDataObject), 316);
            
            // SharedDataObjects direct types
            knownTypes.Add(typeof(PaymentHistoryDataObject), 317);
            knownTypes.Add(typeof(PaymentHistoryElementDataObject), 318);
            // PlayerSharedDataObject (319) and PublicPlayerSharedDataObject (384) are separate
            // keys. Registering one says nothing about the other.
            knownTypes.Add(typeof(PlayerSharedDataObject), 319);
            knownTypes.Add(typeof(QuestLogSharedDataObject), 320);
            knownTypes.Add(typeof(QuestSharedDataObject), 321);
            knownTypes.Add(typeof(QuestTaskProgressSharedDataObject), 322);
            knownTypes.Add(typeof(SerializedLocalizedTextsSharedDataObject), 323);
            
            // SharedDataObjects.ServerRequests direct types
            knownTypes.Add(typeof(BuyShopOfferSharedDataObject), 324);
            
            // SharedDataObjects.ServerRequests.Clan direct types
            knownTypes.Add(typeof(ActivateClanPerkSharedDataObject), 325);
            knownTypes.Add(typeof(CreateClanSharedDataObject), 326);
            knownTypes.Add(typeof(EditClanSharedDataObject), 327);
            knownTypes.Add(typeof(FetchClanSharedDataObject), 328);
            
            // SharedDataObjects.ServerRequests direct types
            knownTypes.Add(typeof(FetchRankedPublicClansSharedDataObject), 329);
            knownTypes.Add(typeof(FetchSpecificClansSharedDataObject), 330);
            knownTypes.Add(typeof(FetchSpecificPublicClansSharedDataObject), 331);
            
            // SharedDataObjects.ServerRequests.Clan direct types
            knownTypes.Add(typeof(JoinClanSharedDataObject), 332);
            knownTypes.Add(typeof(LeaveClanSharedDataObject), 333);
            
            // SharedDataObjects.ServerRequests.Combat direct types
            knownTypes.Add(typeof(CombatEndSharedDataObject), 334);
            // The combat shared data objects occupy 334 through 338.
            // CombatParticipantSharedDataObject (335) is a different type from
            // CombatParticipantBalancingEntry (267) among the generic types.
            knownTypes.Add(typeof(CombatParticipantSharedDataObject), 335);
            knownTypes.Add(typeof(CombatStartSharedDataObject), 336);
            knownTypes.Add(typeof(ReviveFlockersResultSharedDataObject), 337);
            knownTypes.Add(typeof(WaveSharedDataObject), 338);
            
            // SharedDataObjects.ServerRequests.DataChangeObjects direct types
            knownTypes.Add(typeof(TimerReference), 339);
            // The data change objects run from 339 to 342, starting with TimerReference on the
            // line just before. TimerReference and TimerSharedDataObject (388) are distinct keys.
            knownTypes.Add(typeof(InventoryChangesSharedDataObject), 340);
            knownTypes.Add(typeof(QuestChangesSharedDataObject), 341);
            knownTypes.Add(typeof(SocialChangesSharedDataObject), 342);
            
            // SharedDataObjects.ServerRequests.League direct types
            knownTypes.Add(typeof(CollectEventItemSharedDataObject), 343);
            knownTypes.Add(typeof(FetchEventCompetitorsSharedDataObject), 344);
            
            // SharedDataObjects.ServerRequests.Event direct types
            knownTypes.Add(typeof(FetchEventTasksFromRunningEventSharedDataObject), 345);
            
            // SharedDataObjects.ServerRequests.Clan direct types
            knownTypes.Add(typeof(FinishEventSharedDataObject), 346);
            knownTypes.Add(typeof(JoinEventSharedDataObject), 347);
            
            // SharedDataObjects.ServerRequests.League direct types
            knownTypes.Add(typeof(SpawnEventItemsSharedDataObject), 348);
            
            // SharedDataObjects.ServerRequests direct types
            knownTypes.Add(typeof(EvolveFlockerResultSharedDataObject), 349);
            knownTypes.Add(typeof(FetchFriendsSharedDataObject), 350);
            knownTypes.Add(typeof(FetchPlayerSharedDataObject), 351);
            knownTypes.Add(typeof(FinishAdventureSharedDataObject), 352);
            knownTypes.Add(typeof(ManagedFrequentUpdateSharedDataObject), 353);
            knownTypes.Add(typeof(FuseFlockerResultSharedDataObject), 354);
            knownTypes.Add(typeof(FetchServerTimeSharedDataObject), 355);
            knownTypes.Add(typeof(GenericSharedDataObject), 356);
            knownTypes.Add(typeof(InventoryIncreaseSharedDataObject), 357);
            
            // SharedDataObjects.ServerRequests.League direct types
            knownTypes.Add(typeof(FetchCompetitorsRequestSharedDataObject), 358);
            
            // SharedDataObjects.ServerRequests direct types
            knownTypes.Add(typeof(JoinLeagueSharedDataObject), 359);
            knownTypes.Add(typeof(FinishLeagueSharedDataObject), 360);
            knownTypes.Add(typeof(GetLeaguePvPOpponentsSharedDataObject), 361);
            
            // SharedDataObjects.ServerRequests direct and nested types
            knownTypes.Add(typeof(PlayerChatInfoSharedDataObject), 362);
            // A nested type is a separate Type from the class that encloses it.
            // PlayerChatInfoSharedDataObject (362) and its nested entry class (363) therefore each
            // need their own registration.
            knownTypes.Add(typeof(PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject), 363);
            
            // SharedDataObjects.ServerRequests.Quests direct types
            knownTypes.Add(typeof(ClaimTaskRewardSharedDataObject), 364);
            knownTypes.Add(typeof(ConfirmAndRewardQuestSharedDataObject), 365);
            knownTypes.Add(typeof(RegisterClientQuestTriggerSharedDataObject), 366);
            // The quest and social request shared data objects fill 364 through 388 without a gap.
            // 388 is the last number before the SharedGameData block.
            knownTypes.Add(typeof(SkipTaskSharedDataObject), 367);
            knownTypes.Add(typeof(ReadMessageSharedDataObject), 368);
            knownTypes.Add(typeof(ResolveCollectibleSharedDataObject), 369);
            knownTypes.Add(typeof(SellFlockerResultSharedDataObject), 370);
            knownTypes.Add(typeof(SetExternalSocialIdSharedDataObject), 371);
            knownTypes.Add(typeof(SetPlayerAvatarSharedDataObject), 372);
            knownTypes.Add(typeof(SetPlayerNameSharedDataObject), 373);
            knownTypes.Add(typeof(SpawnCampaignSharedDataObject), 374);
            knownTypes.Add(typeof(SpawnScoutTargetHotspotsSharedDataObject), 375);
            knownTypes.Add(typeof(SpawnScoutTargetsSharedDataObject), 376);
            knownTypes.Add(typeof(StartAdventureSharedDataObject), 377);
            knownTypes.Add(typeof(StartEvolveFlockerQuestSharedDataObject), 378);
            knownTypes.Add(typeof(UpdateDailyLoginCalenderSharedDataObject), 379);
            knownTypes.Add(typeof(UpdateScoutsSharedDataObject), 380);
            knownTypes.Add(typeof(UpgradeScoutLevelSharedDataObject), 381);
            knownTypes.Add(typeof(ServerBroadcastMessageSharedDataObject), 382);
            knownTypes.Add(typeof(MailboxMessageSharedDataObject), 383);
            knownTypes.Add(typeof(PublicPlayerSharedDataObject), 384);
            knownTypes.Add(typeof(SocialEnvironmentSharedDataObject), 385);
            knownTypes.Add(typeof(TaskSharedDataObject), 386);
            knownTypes.Add(typeof(SessionSlotsSharedDataObject), 387);
            knownTypes.Add(typeof(TimerSharedDataObject), 388);
            
            // SharedGameData direct types
            knownTypes.Add(typeof(CustomVector3), 389);
            // MarkerPositionMapping (390) follows CustomVector3 (389) on the line before. Both
            // come from the SharedGameData namespace imported at the top of the file.
            knownTypes.Add(typeof(MarkerPositionMapping), 390);
            
            // Chimera.Library.Components.DotNet.DTOs direct types
            knownTypes.Add(typeof(MaintenanceCheckRequestDTO), 391);
            // The maintenance check request and response come from a library namespace. They get
            // their own numbers, 391 and 392, rather than the 256 and 257 used by the
            // application's request and response DTOs.
            knownTypes.Add(typeof(MaintenanceCheckResponseDTO), 392);
            
            // Chimera.Library.Components.Models direct types
            knownTypes.Add(typeof(SerializedBalancingDataContainer), 393);
            
            // Metadata and key/value pair types
            knownTypes.Add(typeof(ChDtoWithMetadata), 394);
            // Each closed construction of KeyValuePair is a distinct Type. KeyValuePair<string,
            // float> (395) and KeyValuePair<string, string> (396) are two keys, and neither
            // matches KeyValuePair<string, int> at 421.
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, float>), 395);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, string>), 396);
            
            // Enums and key/value pair types
            knownTypes.Add(typeof(AttackEffectTriggers), 397);
            // Enum types are keys just like classes. This block runs from 397 to 527 (131 entries)
            // and mixes enums with closed KeyValuePair types in one numbering sequence.
            knownTypes.Add(typeof(BuildType), 398);
            knownTypes.Add(typeof(HintType), 399);
            knownTypes.Add(typeof(HintActionType), 400);
            knownTypes.Add(typeof(HintCondition), 401);
            knownTypes.Add(typeof(CombatTableType), 402);
            // KeyValuePair<CharacterSizeType, int> is registered at 403, before CharacterSizeType
            // itself at 422. Order between entries does not matter, because nothing here checks
            // that a pair's key or value type is already present.
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<CharacterSizeType, int>), 403);
            knownTypes.Add(typeof(LootTableType), 404);
            knownTypes.Add(typeof(CampaignTemplateType), 405);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<DialogTrigger, string>), 406);
            knownTypes.Add(typeof(LootTableScalingType), 407);
            knownTypes.Add(typeof(EquipmentSource), 408);
            knownTypes.Add(typeof(BehaviourTriggers), 409);
            knownTypes.Add(typeof(SkillTypes), 410);
            knownTypes.Add(typeof(RequirementType), 411);
            knownTypes.Add(typeof(WaveType), 412);
            knownTypes.Add(typeof(ConditionalLootTableDropTrigger), 413);
            knownTypes.Add(typeof(ConditionalLootTableModificationType), 414);
            knownTypes.Add(typeof(ConditionalLootTableContentType), 415);
            knownTypes.Add(typeof(ConditionalLootTableUserFeedbackType), 416);
            knownTypes.Add(typeof(EffectZoneTriggers), 417);
            knownTypes.Add(typeof(EventObjectiveArchetype), 418);
            knownTypes.Add(typeof(EventScoreArchetype), 419);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<EventSpawnObjectType, int>), 420);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, int>), 421);
            knownTypes.Add(typeof(CharacterSizeType), 422);
            knownTypes.Add(typeof(FlockerGender), 423);
            knownTypes.Add(typeof(GlobalGamePlayValuesType), 424);
            knownTypes.Add(typeof(InventoryItemType), 425);
            knownTypes.Add(typeof(ContainerType), 426);
            knownTypes.Add(typeof(NpcType), 427);
            // KeyValuePair<int, int> (428) is unrelated to KeyValuePair<string, int> (421). The
            // generic arguments make them two different closed types.
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<int, int>), 428);
            knownTypes.Add(typeof(MissionTemplateType), 429);
            knownTypes.Add(typeof(RelativeLevelType), 430);
            knownTypes.Add(typeof(ScoutTargetSpawnContentType), 431);
            knownTypes.Add(typeof(HotspotSpawnRuleType), 432);
            knownTypes.Add(typeof(PigTypeEnum), 433);
            knownTypes.Add(typeof(OfferType), 434);
            knownTypes.Add(typeof(TimingType), 435);
            knownTypes.Add(typeof(PerkType), 436);
            knownTypes.Add(typeof(QuestType), 437);
            knownTypes.Add(typeof(ScoutMarkerFilterType), 438);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<QuestType, int>), 439);
            knownTypes.Add(typeof(RegionColor), 440);
            knownTypes.Add(typeof(ScoutTargetState), 441);
            knownTypes.Add(typeof(TargetType), 442);
            knownTypes.Add(typeof(FilterRule), 443);
            knownTypes.Add(typeof(TaskDifficulty), 444);
            knownTypes.Add(typeof(PigAttackGroupType), 445);
            knownTypes.Add(typeof(CombatBehaviourState), 446);
            knownTypes.Add(typeof(TutorialStepType), 447);
            knownTypes.Add(typeof(TimerType), 448);
            knownTypes.Add(typeof(ClanTitle), 449);
            knownTypes.Add(typeof(ClanJoinType), 450);
            knownTypes.Add(typeof(ClanRankingFetchMethod), 451);
            knownTypes.Add(typeof(ClanSearchFilterRule), 452);
            knownTypes.Add(typeof(EventSpawnObjectType), 453);
            knownTypes.Add(typeof(AvatarSource), 454);
            knownTypes.Add(typeof(FrequentUpdateJob), 455);
            knownTypes.Add(typeof(TriggerRequirementOperationType), 456);
            knownTypes.Add(typeof(RESTResultEnum), 457);
            // The pair's value type, ClanSharedDataObject, is registered separately at 298. This
            // entry covers only the pair type as a whole, not its value type.
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, ClanSharedDataObject>), 458);
            knownTypes.Add(typeof(ParticipantType), 459);
            knownTypes.Add(typeof(ReactionStrategyTrigger), 460);
            knownTypes.Add(typeof(ReactionStrategyType), 461);
            knownTypes.Add(typeof(QuestSpawnObjectType), 462);
            knownTypes.Add(typeof(TutorialStepTriggerType), 463);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, ExternalAssetSetup>), 464);
            knownTypes.Add(typeof(ExternalAssetType), 465);
            knownTypes.Add(typeof(AssetLoadingStage), 466);
            knownTypes.Add(typeof(NpcInteractionType), 467);
            knownTypes.Add(typeof(LeagueLevelChangeType), 468);
            // KeyValuePair<int, List<string>> (469), KeyValuePair<string, List<string>> (503) and
            // KeyValuePair<PerkApplicationType, List<string>> (485) differ only in their key type.
            // All three are separate entries.
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<int, List<string>>), 469);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, List<ClanEventTaskState>>), 470);
            knownTypes.Add(typeof(ShinyType), 471);
            // This pair uses SessionSlotTypes, which gets its own number only later, at 526. The
            // two are distinct keys and both are needed.
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<SessionSlotTypes, List<SessionSlotsSharedDataObject>>), 472);
            knownTypes.Add(typeof(QuestStatusType), 473);
            knownTypes.Add(typeof(BuyShopOfferError), 474);
            knownTypes.Add(typeof(ActivateClanPerkRequestError), 475);
            knownTypes.Add(typeof(CreateClanRequestError), 476);
            knownTypes.Add(typeof(EditClanRequestError), 477);
            knownTypes.Add(typeof(ClanRequestError), 478);
            knownTypes.Add(typeof(FetchClanRequestError), 479);
            knownTypes.Add(typeof(JoinClanRequestError), 480);
            knownTypes.Add(typeof(LeaveClanRequestError), 481);
            knownTypes.Add(typeof(CombatEndError), 482);
            knownTypes.Add(typeof(CombatStartError), 483);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, List<LootDropContainer>>), 484);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<PerkApplicationType, List<string>>), 485);
            knownTypes.Add(typeof(ReviveFlockersError), 486);
            knownTypes.Add(typeof(CollectEventItemRequestError), 487);
            knownTypes.Add(typeof(FetchCompetitorRequestError), 488);
            knownTypes.Add(typeof(JoinEventRequestError), 489);
            knownTypes.Add(typeof(FinishEventRequestError), 490);
            knownTypes.Add(typeof(SpawnEventItemsRequestError), 491);
            knownTypes.Add(typeof(EvolveFlockerResult), 492);
            knownTypes.Add(typeof(FetchFriendsError), 493);
            knownTypes.Add(typeof(FetchPlayerError), 494);
            knownTypes.Add(typeof(FinishAdventureError), 495);
            knownTypes.Add(typeof(GenericSharedError), 496);
            // KeyValuePair<FrequentUpdateJob, bool> (497) pairs with the FrequentUpdateJob enum
            // registered at 455. Either one can be looked up without the other.
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<FrequentUpdateJob, bool>), 497);
            knownTypes.Add(typeof(FuseFlockerResult), 498);
            knownTypes.Add(typeof(InventoryIncreaseError), 499);
            knownTypes.Add(typeof(LeagueRequestError), 500);
            knownTypes.Add(typeof(LeagueJoinRequestError), 501);
            knownTypes.Add(typeof(GetPvPOpponentError), 502);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, List<string>>), 503);
            knownTypes.Add(typeof(ClaimTaskRewardError), 504);
            knownTypes.Add(typeof(ConfirmAndRewardQuestError), 505);
            knownTypes.Add(typeof(RegisterClientQuestTriggerError), 506);
            knownTypes.Add(typeof(SkipTaskError), 507);
            knownTypes.Add(typeof(ResolveCollectibleError), 508);
            knownTypes.Add(typeof(SellFlockerError), 509);
            knownTypes.Add(typeof(SetPlayerNameError), 510);
            knownTypes.Add(typeof(SpawnCampaignError), 511);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<int, List<ScoutTargetHotspotSharedDataObject>>), 512);
            knownTypes.Add(typeof(SpawnScoutTargetHotspotsError), 513);
            knownTypes.Add(typeof(SpawnScoutTargetsError), 514);
            knownTypes.Add(typeof(StartAdventureError), 515);
            knownTypes.Add(typeof(StartEvolveQuestError), 516);
            knownTypes.Add(typeof(UpdateScoutsError), 517);
            knownTypes.Add(typeof(UpdateScoutLevelError), 518);
            knownTypes.Add(typeof(TaskDoneState), 519);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<int, List<LootDropTable>>), 520);
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<int, CustomVector3>), 521);
            // The maintenance status enum is written with its full namespace because that
            // namespace is not among the using directives. The resulting Type is the same as it
            // would be with a using directive.
            knownTypes.Add(typeof(Chimera.Library.Components.DotNet.Enums.Maintenance.MaintenanceStatus), 522);
            // KeyValuePair<string, byte[]> is keyed with an array type as its generic argument. It
            // is a distinct closed type from every other string-keyed pair in this table.
            knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<string, byte[]>), 523);
            knownTypes.Add(typeof(HttpMethods), 524);
            knownTypes.Add(typeof(DialogTrigger), 525);
            knownTypes.Add(typeof(SessionSlotTypes), 526);
            // 527 is the highest number in use. The next direct type would take 528, and the
            // capacity passed to the constructor would then need to rise to 529 to stay exact.
            knownTypes.Add(typeof(PerkApplicationType), 527);
            #endregion
        }
    }
}
