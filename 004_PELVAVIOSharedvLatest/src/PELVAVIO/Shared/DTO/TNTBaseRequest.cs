/*
 * Defines the abstract root of every client request message, so that protobuf-net can read and
 * write all requests through one type and each request exposes its own Validate check. The
 * ProtoInclude list maps each concrete request type to the field number that marks it on the wire,
 * and ClientVersion travels as field 240 alongside whichever subtype is sent. Validate comes from
 * IValidatable and is left to each subclass, which builds its answer from the shared
 * m_MissingArgumentCheckFactory. A caller can therefore decode a request as TNTBaseRequest and
 * validate it without knowing its concrete type.
 */
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.DotNet.Services;
using ProtoBuf;
using PELVAVIO.Shared.DTO.Debug;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.DTO.Misc;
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

namespace PELVAVIO.Shared.DTO
{
  // The numbers line up with those in TNTBaseResponse's list, for example 182 for AddLootTable and
  // 188 for Login on both sides. The list runs downward from 187 to 100 and then adds 190, 189 and
  // 188; protobuf-net ignores the order and uses only the numbers. Changing an existing number
  // breaks decoding against a peer that still uses the old mapping. A new subtype needs a number
  // not yet listed here and other than 240, which ClientVersion occupies. For example, reading
  // field 131 through this base yields an EvolveFlockerRequestDTO.
  [ProtoContract]
  [ProtoInclude(187, typeof (BuyShopOfferWithSpecificSlotAndCountRequestDTO))]
  [ProtoInclude(186, typeof (EvolveFlockerInstantlyRequestDTO))]
  [ProtoInclude(185, typeof (VersionQueryRequest))]
  [ProtoInclude(184, typeof (ServerStatusRequestDTO))]
  [ProtoInclude(182, typeof (AddLootTableRequestDTO))]
  [ProtoInclude(181, typeof (UpgradeScoutLevelRequestDTO))]
  [ProtoInclude(180, typeof (UpdateScoutsRequestDTO))]
  [ProtoInclude(179, typeof (SpawnScoutTargetsRequestDTO))]
  [ProtoInclude(178, typeof (SpawnScoutTargetHotspotsRequestDTO))]
  [ProtoInclude(177, typeof (SpawnQuestForcedRequestDTO))]
  [ProtoInclude(176, typeof (SpawnGoldmineRequestDTO))]
  [ProtoInclude(175, typeof (SpawnCampaignRequestDTO))]
  [ProtoInclude(174, typeof (SkipTaskInstantRequestDTO))]
  [ProtoInclude(173, typeof (ResolveCollectibleRequestDTO))]
  [ProtoInclude(172, typeof (RegisterClientQuestTriggerRequestDTO))]
  [ProtoInclude(171, typeof (ManagedFrequentUpdateRequestDTO))]
  [ProtoInclude(170, typeof (ConfirmAndRewardQuestRequestDTO))]
  [ProtoInclude(169, typeof (CollectGoldmineRequestDTO))]
  [ProtoInclude(168, typeof (ClaimTaskRewardRequestDTO))]
  [ProtoInclude(167, typeof (FinishTutorialRequestDTO))]
  [ProtoInclude(166, typeof (SetSocialPlayerNameRequestDTO))]
  [ProtoInclude(165, typeof (SetPlayerAvatarRequestDTO))]
  [ProtoInclude(164, typeof (SetExternalSocialIdRequestDTO))]
  [ProtoInclude(163, typeof (RemoveAcceptedFriendsRequestDTO))]
  [ProtoInclude(162, typeof (GetSpecificFriendsRequestDTO))]
  [ProtoInclude(161, typeof (GetRecommendedFriendsRequestDTO))]
  [ProtoInclude(160, typeof (GetPlayerChatDataRequestDTO))]
  [ProtoInclude(159, typeof (ClaimDailyLoginRewardRequestDTO))]
  [ProtoInclude(158, typeof (GetAcceptedFriendsRequestDTO))]
  [ProtoInclude(157, typeof (ClaimDailyTicketsRequestDTO))]
  [ProtoInclude(156, typeof (GetDailyLoginCalendarRequestDTO))]
  [ProtoInclude(155, typeof (FetchServerTimeRequestDTO))]
  [ProtoInclude(154, typeof (SendMessagesRequestDTO))]
  [ProtoInclude(153, typeof (RemoveMessagesRequestDTO))]
  [ProtoInclude(152, typeof (ReadMessagesRequestDTO))]
  [ProtoInclude(151, typeof (FetchMessagesRequestDTO))]
  [ProtoInclude(150, typeof (SubmitMatchmakingParametersRequestDTO))]
  [ProtoInclude(149, typeof (JoinCurrentLeagueRequestDTO))]
  [ProtoInclude(148, typeof (GetLeaguePvPOpponentsRequestDTO))]
  [ProtoInclude(147, typeof (GetCurrentLeagueSetupRequestDTO))]
  [ProtoInclude(146, typeof (GetCompetitorsRequestDTO))]
  [ProtoInclude(145, typeof (FinishCurrentLeagueRequestDTO))]
  [ProtoInclude(144, typeof (UpdateSpecialOfferEnvironmentRequestDTO))]
  [ProtoInclude(143, typeof (InstantBuyCurrencyRequestDTO))]
  [ProtoInclude(142, typeof (IncreaseInventoryLimitRequestDTO))]
  [ProtoInclude(141, typeof (ClaimCollectionRewardRequestDTO))]
  [ProtoInclude(140, typeof (BuyShopOfferWithSpecificSlotRequestDTO))]
  [ProtoInclude(139, typeof (BuyShopOfferRequestDTO))]
  [ProtoInclude(138, typeof (BuyExternalOfferFromShopRequestDTO))]
  [ProtoInclude(137, typeof (TalkWithNpcFlockerRequestDTO))]
  [ProtoInclude(136, typeof (StartEvolveFlockerQuestRequestDTO))]
  [ProtoInclude(135, typeof (SetSelectedFlockerTeamRequestDTO))]
  [ProtoInclude(134, typeof (SellFlockerRequestDTO))]
  [ProtoInclude(133, typeof (ReviveFlockersRequestDTO))]
  [ProtoInclude(132, typeof (FuseFlockersRequestDTO))]
  [ProtoInclude(131, typeof (EvolveFlockerRequestDTO))]
  [ProtoInclude(130, typeof (AbortFlockerEvolveQuestRequestDTO))]
  [ProtoInclude(129, typeof (UpdateClanEventTasksRequestDTO))]
  [ProtoInclude(128, typeof (SpawnEventItemsRequestDTO))]
  [ProtoInclude(127, typeof (JoinEventRequestDTO))]
  [ProtoInclude(126, typeof (FinishEventRequestDTO))]
  [ProtoInclude(125, typeof (FetchEventTasksFromRunningEventRequestDTO))]
  [ProtoInclude(124, typeof (FetchEventCompetitorsRequestDTO))]
  [ProtoInclude(123, typeof (CollectEventItemRequestDTO))]
  [ProtoInclude(122, typeof (CleanupEventTasksRequestDTO))]
  [ProtoInclude(120, typeof (ScoresRequestDTO))]
  [ProtoInclude(119, typeof (WaveSetupRequestDTO))]
  [ProtoInclude(118, typeof (ExecuteAutoBattleRequestDTO))]
  [ProtoInclude(117, typeof (CombatEndRequestDTO))]
  [ProtoInclude(116, typeof (LeaveCurrentClanRequestDTO))]
  [ProtoInclude(115, typeof (KickMemberRequestDTO))]
  [ProtoInclude(114, typeof (JoinClanRequestDTO))]
  [ProtoInclude(113, typeof (GetRecommendedClansRequestDTO))]
  [ProtoInclude(112, typeof (FetchSpecificPublicClansFilteredRequestDTO))]
  [ProtoInclude(111, typeof (FetchSpecificPublicClansRequestDTO))]
  [ProtoInclude(110, typeof (FetchSpecificClansRequestDTO))]
  [ProtoInclude(109, typeof (FetchRankedClansRequestDTO))]
  [ProtoInclude(108, typeof (FetchPlayerClanDataRequestDTO))]
  [ProtoInclude(107, typeof (EditClanDataRequestDTO))]
  [ProtoInclude(106, typeof (CreateNewClanRequestDTO))]
  [ProtoInclude(105, typeof (ChangeClanMemberRoleRequestDTO))]
  [ProtoInclude(104, typeof (ActivateClanPerkRequestDTO))]
  [ProtoInclude(103, typeof (UpdateCytavikAccessTokenRequestDTO))]
  [ProtoInclude(101, typeof (FinishAdventureRequestDTO))]
  [ProtoInclude(100, typeof (StartAdventureRequestDTO))]
  [ProtoInclude(190, typeof (CollectCoinDoublerVideoRewardRequestDTO))]
  [ProtoInclude(189, typeof (SetPlayerAgeRequestDTO))]
  [ProtoInclude(188, typeof (LoginRequestDTO))]
  public abstract class TNTBaseRequest : IValidatable
  {
    // Gives every request subclass a builder for its Validate logic. AddLootTableRequestDTO, for
    // example, calls Create(), adds CheckObjectForNull on LootTable, and returns what Perform()
    // reports. The field has no ProtoMember, so it is not part of the wire format. The field
    // initializer fills it whenever an instance is constructed, and because it is readonly it
    // cannot be replaced later, so each request keeps one factory for its whole lifetime.
    protected readonly MissingArgumentCheckFactory m_MissingArgumentCheckFactory = new MissingArgumentCheckFactory();

    /// <summary>Expresses unique identifier of the client.</summary>
    [ProtoMember(240)]
    public string ClientVersion { get; set; }

    /// <summary>Checks if the DTO is valid</summary>
    /// <returns>True if valid, false if not</returns>
    public abstract bool Validate();
  }
}
