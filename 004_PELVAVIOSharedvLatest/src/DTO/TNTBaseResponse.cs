/*
 * Defines the abstract root that every server response message derives from, so that responses of
 * many kinds can be written and read through one protobuf-net contract. The ProtoInclude list maps
 * each concrete response type to a field number. When a response is serialized as TNTBaseResponse,
 * protobuf-net writes that number to mark which subtype follows, and when reading it uses the
 * number to choose the class to build. The base adds one wire member, OperationResult, which every
 * response carries. SharedDataObject is left for each subclass to supply and has no ProtoMember,
 * so this contract does not serialize it.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO.Debug;
using PELVAVIO.Shared.DTO.Event;
using PELVAVIO.Shared.DTO.Misc;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.League;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Social;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;

namespace PELVAVIO.Shared.vLatest.DTO
{
  // Each ProtoInclude number is part of the wire format. Changing or reusing one makes a peer that
  // holds the old mapping decode a message as the wrong response type, or fail to decode it. A new
  // response type needs a number not already listed here and other than 240, which OperationResult
  // uses. Only the numbers count, not the order of the attributes, so listing 185 before 184
  // changes nothing. For example, a JoinClanResponseDTO sent as TNTBaseResponse carries its own
  // members inside field 114, with OperationResult as field 240 beside it.
  [ProtoContract]
  [ProtoInclude(100, typeof (StartAdventureResponseDTO))]
  [ProtoInclude(101, typeof (FinishAdventureResponseDTO))]
  [ProtoInclude(103, typeof (UpdateCytavikAccessTokenResponseDTO))]
  [ProtoInclude(104, typeof (ActivateClanPerkResponseDTO))]
  [ProtoInclude(105, typeof (ChangeClanMemberRoleResponseDTO))]
  [ProtoInclude(106, typeof (CreateNewClanResponseDTO))]
  [ProtoInclude(107, typeof (EditClanDataResponseDTO))]
  [ProtoInclude(108, typeof (FetchPlayerClanDataResponseDTO))]
  [ProtoInclude(109, typeof (FetchRankedClansResponseDTO))]
  [ProtoInclude(110, typeof (FetchSpecificClansResponseDTO))]
  [ProtoInclude(111, typeof (FetchSpecificPublicClansResponseDTO))]
  [ProtoInclude(112, typeof (FetchSpecificPublicClansFilteredResponseDTO))]
  [ProtoInclude(113, typeof (GetRecommendedClansResponseDTO))]
  [ProtoInclude(114, typeof (JoinClanResponseDTO))]
  [ProtoInclude(115, typeof (KickMemberResponseDTO))]
  [ProtoInclude(116, typeof (LeaveCurrentClanResponseDTO))]
  [ProtoInclude(117, typeof (CombatEndResponseDTO))]
  [ProtoInclude(118, typeof (ExecuteAutoBattleResponseDTO))]
  [ProtoInclude(119, typeof (WaveSetupResponseDTO))]
  [ProtoInclude(120, typeof (ScoresResponseDTO))]
  [ProtoInclude(122, typeof (CleanupEventTasksResponseDTO))]
  [ProtoInclude(123, typeof (CollectEventItemResponseDTO))]
  [ProtoInclude(124, typeof (FetchEventCompetitorsResponseDTO))]
  [ProtoInclude(125, typeof (FetchEventTasksFromRunningEventResponseDTO))]
  [ProtoInclude(126, typeof (FinishEventResponseDTO))]
  [ProtoInclude(127, typeof (JoinEventResponseDTO))]
  [ProtoInclude(128, typeof (SpawnEventItemsResponseDTO))]
  [ProtoInclude(129, typeof (UpdateClanEventTasksResponseDTO))]
  [ProtoInclude(130, typeof (AbortFlockerEvolveQuestResponseDTO))]
  [ProtoInclude(131, typeof (EvolveFlockerResponseDTO))]
  [ProtoInclude(132, typeof (FuseFlockersResponseDTO))]
  [ProtoInclude(133, typeof (ReviveFlockersResponseDTO))]
  [ProtoInclude(134, typeof (SellFlockerResponseDTO))]
  [ProtoInclude(135, typeof (SetSelectedFlockerTeamResponseDTO))]
  [ProtoInclude(136, typeof (StartEvolveFlockerQuestResponseDTO))]
  [ProtoInclude(137, typeof (TalkWithNpcFlockerResponseDTO))]
  [ProtoInclude(138, typeof (BuyExternalOfferFromShopResponseDTO))]
  [ProtoInclude(139, typeof (BuyShopOfferResponseDTO))]
  [ProtoInclude(140, typeof (BuyShopOfferWithSpecificSlotResponseDTO))]
  [ProtoInclude(141, typeof (ClaimCollectionRewardResponseDTO))]
  [ProtoInclude(142, typeof (IncreaseInventoryLimitResponseDTO))]
  [ProtoInclude(143, typeof (InstantBuyCurrencyResponseDTO))]
  [ProtoInclude(144, typeof (UpdateSpecialOfferEnvironmentResponseDTO))]
  [ProtoInclude(145, typeof (FinishCurrentLeagueResponseDTO))]
  [ProtoInclude(146, typeof (GetCompetitorsResponseDTO))]
  [ProtoInclude(147, typeof (GetCurrentLeagueSetupResponseDTO))]
  [ProtoInclude(148, typeof (GetLeaguePvPOpponentsResponseDTO))]
  [ProtoInclude(149, typeof (JoinCurrentLeagueResponseDTO))]
  [ProtoInclude(150, typeof (SubmitMatchmakingParametersResponseDTO))]
  [ProtoInclude(151, typeof (FetchMessagesResponseDTO))]
  [ProtoInclude(152, typeof (ReadMessagesResponseDTO))]
  [ProtoInclude(153, typeof (RemoveMessagesResponseDTO))]
  [ProtoInclude(154, typeof (SendMessagesResponseDTO))]
  [ProtoInclude(155, typeof (FetchServerTimeResponseDTO))]
  [ProtoInclude(156, typeof (GetDailyLoginCalendarResponseDTO))]
  [ProtoInclude(157, typeof (ClaimDailyTicketsResponseDTO))]
  [ProtoInclude(158, typeof (GetAcceptedFriendsResponseDTO))]
  [ProtoInclude(159, typeof (ClaimDailyLoginRewardResponseDTO))]
  [ProtoInclude(160, typeof (GetPlayerChatDataResponseDTO))]
  [ProtoInclude(161, typeof (GetRecommendedFriendsResponseDTO))]
  [ProtoInclude(162, typeof (GetSpecificFriendsResponseDTO))]
  [ProtoInclude(163, typeof (RemoveAcceptedFriendsResponseDTO))]
  [ProtoInclude(164, typeof (SetExternalSocialIdResponseDTO))]
  [ProtoInclude(165, typeof (SetPlayerAvatarResponseDTO))]
  [ProtoInclude(166, typeof (SetSocialPlayerNameResponseDTO))]
  [ProtoInclude(167, typeof (FinishTutorialResponseDTO))]
  [ProtoInclude(168, typeof (ClaimTaskRewardResponseDTO))]
  [ProtoInclude(169, typeof (CollectGoldmineResponseDTO))]
  [ProtoInclude(170, typeof (ConfirmAndRewardQuestResponseDTO))]
  [ProtoInclude(171, typeof (ManagedFrequentUpdateResponseDTO))]
  [ProtoInclude(172, typeof (RegisterClientQuestTriggerResponseDTO))]
  [ProtoInclude(173, typeof (ResolveCollectibleResponseDTO))]
  [ProtoInclude(174, typeof (SkipTaskInstantResponseDTO))]
  [ProtoInclude(175, typeof (SpawnCampaignResponseDTO))]
  [ProtoInclude(176, typeof (SpawnGoldmineResponseDTO))]
  [ProtoInclude(177, typeof (SpawnQuestForcedResponseDTO))]
  [ProtoInclude(178, typeof (SpawnScoutTargetHotspotsResponseDTO))]
  [ProtoInclude(179, typeof (SpawnScoutTargetsResponseDTO))]
  [ProtoInclude(180, typeof (UpdateScoutsResponseDTO))]
  [ProtoInclude(181, typeof (UpgradeScoutLevelResponseDTO))]
  [ProtoInclude(182, typeof (AddLootTableResponseDTO))]
  [ProtoInclude(185, typeof (VersionQueryResponseDTO))]
  [ProtoInclude(184, typeof (ServerStatusResponseDTO))]
  [ProtoInclude(186, typeof (EvolveFlockerInstantlyResponseDTO))]
  [ProtoInclude(187, typeof (BuyShopOfferWithSpecificSlotAndCountResponseDTO))]
  [ProtoInclude(188, typeof (LoginResponseDTO))]
  [ProtoInclude(189, typeof (SetPlayerAgeResponseDTO))]
  [ProtoInclude(190, typeof (CollectCoinDoublerVideoRewardResponseDTO))]
  public abstract class TNTBaseResponse
  {
    /// <summary>Describes the success or failure of the request.</summary>
    [ProtoMember(240)]
    public RESTResultEnum OperationResult { get; set; }

    /// <summary>
    /// Optional data object which can by populated by the server application.
    /// </summary>
    public abstract object SharedDataObject { get; }
  }
}
