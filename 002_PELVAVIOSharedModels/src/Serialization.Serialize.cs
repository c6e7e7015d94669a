/*
 * Maps a numeric type key to one concrete serializer call, so this protobuf-net TypeModel can
 * write any of the 528 types listed, keyed 0 to 527 without gaps, into a ProtoBuf.ProtoWriter.
 * Serialize switches on the key, casts the boxed value to the type that key stands for, and passes
 * value and writer to the Write overload selected by that cast. Only the key picks the branch; the
 * object's runtime type matters only in that the cast must succeed. The writer passes through
 * untouched, so the caller keeps control of its position and lifetime. The keys form blocks: loot
 * balancing types, request DTOs, response DTOs, more balancing data, data objects, then
 * KeyValuePair instantiations mixed with further named types.
 */
namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// protobuf-net's TypeModel calls this override with a key it has already resolved for the
		/// value's type, plus the object and an open writer. The method returns void and reports
		/// nothing, so a call that writes one object and a call that writes nothing look the same
		/// to the caller. A key that does not match the object shows up only as an exception from
		/// the cast. A caller that picks keys itself has to use the number listed here for the
		/// exact type it means, for example 99 for a LoginResponseDTO.
		/// </summary>
		protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter writer)
		{
			// Dispatch reads the key alone. If the object's runtime type derives from, or
			// implements, the type a key names, the cast succeeds and the overload for the named
			// type runs, not one for the runtime type. The key therefore decides which layout is
			// written. Each number from 0 to 527 has exactly one case, and there is no default
			// section.
			switch (key)
			{
				// Keys 0 to 5 hold five loot balancing types and one pig combat skill type, placed
				// before the request block. For reference types, a null value passes the cast and
				// reaches Write as null. A non-null object of an unrelated type throws
				// InvalidCastException at the cast, before this call has written anything.
				case 0:
					// The cast sets the static type of the argument, and C# chooses the Write
					// overload from that static type at compile time. Each case is therefore bound
					// to exactly one overload. Changing the type in the cast changes which
					// overload is called, even for the same object.
					Write((PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData)value, writer);
					// Every case ends in return, because C# does not allow one switch section to
					// run into the next. The return also means each call makes a single Write
					// call, so one Serialize call cannot emit a value twice into the writer.
					return;
				case 1:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData)value, writer);
					return;
				case 2:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData)value, writer);
					return;
				case 3:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData)value, writer);
					return;
				case 4:
					Write((PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData)value, writer);
					return;
				// PigCombatSkillBalancingData sits at 5 with the loot types, away from
				// CombatSkillBalancingData at 196 and PigCombatTableBalancingData at 191. Position
				// in the switch carries no grouping logic; each key stands alone, and types with
				// related names still need their own numbers.
				case 5:
					Write((PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData)value, writer);
					return;
				// Keys 6 through 93, 88 in all, are request DTOs. The first is the scout target
				// hotspot request, whose response is at 174, an offset of 168. A response key
				// cannot be found by adding one fixed number to a request key.
				case 6:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsRequestDTO)value, writer);
					return;
				// ServerStatusRequestDTO is at 7 and ServerStatusResponseDTO at 179, near the end
				// of the response block. A lookup from a request to its response has to list both
				// numbers explicitly.
				case 7:
					Write((PELVAVIO.Shared.vLatest.DTO.ServerStatusRequestDTO)value, writer);
					return;
				// SetPlayerAgeRequestDTO at 8 matches 98, an offset of 90. Two keys later,
				// LoginRequestDTO at 10 matches 99, an offset of 89. Neighbouring requests can be
				// different distances from their responses.
				case 8:
					Write((PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeRequestDTO)value, writer);
					return;
				// CollectCoinDoublerVideoRewardRequestDTO at 9 matches 97, an offset of 88. Across
				// keys 6 to 10 the request-to-response offsets are 168, 172, 90, 88 and 89, which
				// shows how irregular the start of the range is.
				case 9:
					Write((PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardRequestDTO)value, writer);
					return;
				case 10:
					Write((PELVAVIO.Shared.vLatest.DTO.Authentication.LoginRequestDTO)value, writer);
					return;
				// StartAdventureRequestDTO and FinishAdventureRequestDTO, at 11 and 12, are named
				// from PELVAVIO.Shared.DTO.Event rather than the vLatest branch used by most of
				// their neighbours. The fully qualified name in the cast is what binds the key, so
				// moving a type to another namespace means editing this cast too. Their responses
				// are at 141 and 100, in the opposite order.
				case 11:
					Write((PELVAVIO.Shared.DTO.Event.StartAdventureRequestDTO)value, writer);
					return;
				case 12:
					Write((PELVAVIO.Shared.DTO.Event.FinishAdventureRequestDTO)value, writer);
					return;
				case 13:
					Write((PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenRequestDTO)value, writer);
					return;
				// The thirteen clan requests at 14 to 26 keep the same order as their responses at
				// 102 to 114, a constant offset of 88. For example, ActivateClanPerkRequestDTO 14
				// matches 102 and LeaveCurrentClanRequestDTO 26 matches 114. Inserting a clan type
				// into one run and not the other would break this alignment.
				case 14:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkRequestDTO)value, writer);
					return;
				case 15:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO)value, writer);
					return;
				case 16:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO)value, writer);
					return;
				case 17:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO)value, writer);
					return;
				case 18:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO)value, writer);
					return;
				case 19:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO)value, writer);
					return;
				case 20:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO)value, writer);
					return;
				case 21:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO)value, writer);
					return;
				case 22:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO)value, writer);
					return;
				case 23:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO)value, writer);
					return;
				case 24:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO)value, writer);
					return;
				case 25:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO)value, writer);
					return;
				case 26:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO)value, writer);
					return;
				// The combat requests at 27 to 29 also keep the offset of 88. CombatEndRequestDTO
				// at 27 is matched by CombatEndResponseDTO at 115, and WaveSetupRequestDTO at 29
				// by 117.
				case 27:
					Write((PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO)value, writer);
					return;
				case 28:
					Write((PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO)value, writer);
					return;
				case 29:
					Write((PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO)value, writer);
					return;
				// ScoresRequestDTO is named from a Debug namespace but sits in the ordinary
				// request range. This switch treats it like any other request, and its response is
				// at 118.
				case 30:
					Write((PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO)value, writer);
					return;
				// Event requests 31 to 38 and flocker requests 39 to 46 continue the offset of 88.
				// For example, JoinEventRequestDTO 36 matches 124, and SellFlockerRequestDTO 43
				// matches 131.
				case 31:
					Write((PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO)value, writer);
					return;
				case 32:
					Write((PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO)value, writer);
					return;
				case 33:
					Write((PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO)value, writer);
					return;
				case 34:
					Write((PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO)value, writer);
					return;
				case 35:
					Write((PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO)value, writer);
					return;
				case 36:
					Write((PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO)value, writer);
					return;
				case 37:
					Write((PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO)value, writer);
					return;
				case 38:
					Write((PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO)value, writer);
					return;
				case 39:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO)value, writer);
					return;
				case 40:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO)value, writer);
					return;
				case 41:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO)value, writer);
					return;
				case 42:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO)value, writer);
					return;
				case 43:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerRequestDTO)value, writer);
					return;
				case 44:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamRequestDTO)value, writer);
					return;
				case 45:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestRequestDTO)value, writer);
					return;
				case 46:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerRequestDTO)value, writer);
					return;
				// The shop purchase requests at 47 to 49 line up with responses 135 to 137. The
				// variant with both slot and count is at 93, and its response is at 161, an offset
				// of 68, outside this run.
				case 47:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopRequestDTO)value, writer);
					return;
				case 48:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferRequestDTO)value, writer);
					return;
				case 49:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotRequestDTO)value, writer);
					return;
				case 50:
					Write((PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardRequestDTO)value, writer);
					return;
				// The offset of 88 breaks here. IncreaseInventoryLimitRequestDTO at 51 is answered
				// by 94, the first key of the response block, and
				// UpdateSpecialOfferEnvironmentRequestDTO at 53 by 96. Adding 88 to 51 gives 139,
				// which is the SetExternalSocialIdResponseDTO, so arithmetic on keys would land on
				// an unrelated type.
				case 51:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitRequestDTO)value, writer);
					return;
				case 52:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyRequestDTO)value, writer);
					return;
				case 53:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentRequestDTO)value, writer);
					return;
				// FinishCurrentLeagueRequestDTO at 54 matches 95, an offset of 41, between the two
				// inventory requests that also point to the start of the response block.
				case 54:
					Write((PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueRequestDTO)value, writer);
					return;
				// From GetCompetitorsRequestDTO at 55 through RemoveAcceptedFriendsRequestDTO at
				// 72, the offset drops to 87, so 55 matches 142 and 72 matches 159.
				// StartAdventureResponseDTO takes key 141 inside the response sequence.
				case 55:
					Write((PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsRequestDTO)value, writer);
					return;
				case 56:
					Write((PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupRequestDTO)value, writer);
					return;
				case 57:
					Write((PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsRequestDTO)value, writer);
					return;
				case 58:
					Write((PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueRequestDTO)value, writer);
					return;
				case 59:
					Write((PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersRequestDTO)value, writer);
					return;
				case 60:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesRequestDTO)value, writer);
					return;
				case 61:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesRequestDTO)value, writer);
					return;
				case 62:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesRequestDTO)value, writer);
					return;
				case 63:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesRequestDTO)value, writer);
					return;
				// FetchServerTimeRequestDTO is named from a Misc namespace outside vLatest. Its
				// response at 151 keeps the offset of 87 used by the messaging keys around it.
				case 64:
					Write((PELVAVIO.Shared.DTO.Misc.FetchServerTimeRequestDTO)value, writer);
					return;
				case 65:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarRequestDTO)value, writer);
					return;
				case 66:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsRequestDTO)value, writer);
					return;
				case 67:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsRequestDTO)value, writer);
					return;
				case 68:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardRequestDTO)value, writer);
					return;
				case 69:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataRequestDTO)value, writer);
					return;
				case 70:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsRequestDTO)value, writer);
					return;
				case 71:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsRequestDTO)value, writer);
					return;
				case 72:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsRequestDTO)value, writer);
					return;
				// The social and avatar requests at 73 to 75 break the run, each by a different
				// distance: 73 matches 139, 74 matches 171 and 75 matches 162.
				case 73:
					Write((PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdRequestDTO)value, writer);
					return;
				case 74:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarRequestDTO)value, writer);
					return;
				case 75:
					Write((PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameRequestDTO)value, writer);
					return;
				// From 76 to 83 the offset of 87 resumes. For example, FinishTutorialRequestDTO 76
				// matches 163, and SkipTaskInstantRequestDTO 83 matches 170.
				case 76:
					Write((PELVAVIO.Shared.vLatest.DTO.FinishTutorialRequestDTO)value, writer);
					return;
				case 77:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardRequestDTO)value, writer);
					return;
				case 78:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineRequestDTO)value, writer);
					return;
				case 79:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestRequestDTO)value, writer);
					return;
				case 80:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateRequestDTO)value, writer);
					return;
				case 81:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO)value, writer);
					return;
				case 82:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleRequestDTO)value, writer);
					return;
				case 83:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO)value, writer);
					return;
				// SpawnCampaignRequestDTO at 84 matches 160, an offset of 76. The goldmine and
				// forced quest spawn requests at 85 and 86 return to 87, matching 172 and 173.
				case 84:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO)value, writer);
					return;
				case 85:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO)value, writer);
					return;
				case 86:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO)value, writer);
					return;
				// Scout requests 87 to 89 use an offset of 88, so 87 matches 175 and 89 matches
				// 177. Key 174 belongs to the hotspot response, whose request is key 6.
				case 87:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO)value, writer);
					return;
				case 88:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO)value, writer);
					return;
				case 89:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO)value, writer);
					return;
				case 90:
					Write((PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO)value, writer);
					return;
				// VersionQueryRequest at 91 has no DTO suffix, unlike its neighbours, but its
				// response at 180 does. The cast has to use each class name exactly as declared.
				case 91:
					Write((PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest)value, writer);
					return;
				case 92:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO)value, writer);
					return;
				// Key 93 is the last of the contiguous request range. Request-named types also
				// appear outside it, such as RegistrationRequest at 258 and HelloRequestDTO at
				// 305, so the key range alone does not identify every request.
				case 93:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO)value, writer);
					return;
				// Responses take keys 94 to 181, 88 keys again, equal to the number of requests.
				// The order within this block differs from the request order, as the changing
				// offsets above show.
				case 94:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO)value, writer);
					return;
				case 95:
					Write((PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO)value, writer);
					return;
				case 96:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO)value, writer);
					return;
				case 97:
					Write((PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO)value, writer);
					return;
				case 98:
					Write((PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO)value, writer);
					return;
				case 99:
					Write((PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO)value, writer);
					return;
				case 100:
					Write((PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO)value, writer);
					return;
				case 101:
					Write((PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO)value, writer);
					return;
				case 102:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO)value, writer);
					return;
				case 103:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO)value, writer);
					return;
				case 104:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO)value, writer);
					return;
				case 105:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO)value, writer);
					return;
				case 106:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO)value, writer);
					return;
				case 107:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO)value, writer);
					return;
				case 108:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO)value, writer);
					return;
				case 109:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO)value, writer);
					return;
				case 110:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO)value, writer);
					return;
				case 111:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO)value, writer);
					return;
				case 112:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO)value, writer);
					return;
				case 113:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO)value, writer);
					return;
				case 114:
					Write((PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO)value, writer);
					return;
				case 115:
					Write((PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO)value, writer);
					return;
				case 116:
					Write((PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO)value, writer);
					return;
				case 117:
					Write((PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO)value, writer);
					return;
				case 118:
					Write((PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO)value, writer);
					return;
				case 119:
					Write((PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO)value, writer);
					return;
				case 120:
					Write((PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO)value, writer);
					return;
				case 121:
					Write((PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO)value, writer);
					return;
				case 122:
					Write((PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventResponseDTO)value, writer);
					return;
				case 123:
					Write((PELVAVIO.Shared.DTO.Event.FinishEventResponseDTO)value, writer);
					return;
				case 124:
					Write((PELVAVIO.Shared.DTO.Event.JoinEventResponseDTO)value, writer);
					return;
				case 125:
					Write((PELVAVIO.Shared.DTO.Event.SpawnEventItemsResponseDTO)value, writer);
					return;
				case 126:
					Write((PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksResponseDTO)value, writer);
					return;
				case 127:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestResponseDTO)value, writer);
					return;
				case 128:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerResponseDTO)value, writer);
					return;
				case 129:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersResponseDTO)value, writer);
					return;
				case 130:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersResponseDTO)value, writer);
					return;
				case 131:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerResponseDTO)value, writer);
					return;
				case 132:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO)value, writer);
					return;
				case 133:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO)value, writer);
					return;
				case 134:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO)value, writer);
					return;
				case 135:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO)value, writer);
					return;
				case 136:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO)value, writer);
					return;
				case 137:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO)value, writer);
					return;
				case 138:
					Write((PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO)value, writer);
					return;
				case 139:
					Write((PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO)value, writer);
					return;
				case 140:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO)value, writer);
					return;
				// StartAdventureResponseDTO is at 141, between the instant currency response and
				// the league responses, 130 keys after its request at 11. Like its request, it is
				// named from the Event namespace rather than vLatest.
				case 141:
					Write((PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO)value, writer);
					return;
				case 142:
					Write((PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsResponseDTO)value, writer);
					return;
				case 143:
					Write((PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupResponseDTO)value, writer);
					return;
				case 144:
					Write((PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsResponseDTO)value, writer);
					return;
				case 145:
					Write((PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueResponseDTO)value, writer);
					return;
				case 146:
					Write((PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersResponseDTO)value, writer);
					return;
				case 147:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesResponseDTO)value, writer);
					return;
				case 148:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesResponseDTO)value, writer);
					return;
				case 149:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesResponseDTO)value, writer);
					return;
				case 150:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesResponseDTO)value, writer);
					return;
				case 151:
					Write((PELVAVIO.Shared.DTO.Misc.FetchServerTimeResponseDTO)value, writer);
					return;
				case 152:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarResponseDTO)value, writer);
					return;
				case 153:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO)value, writer);
					return;
				case 154:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO)value, writer);
					return;
				case 155:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO)value, writer);
					return;
				case 156:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO)value, writer);
					return;
				case 157:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO)value, writer);
					return;
				case 158:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO)value, writer);
					return;
				case 159:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO)value, writer);
					return;
				// SpawnCampaignResponseDTO at 160 and the slot-and-count shop response at 161 sit
				// between the friend responses and the player name response. They are not next to
				// the worldmap responses that start at 164.
				case 160:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO)value, writer);
					return;
				case 161:
					Write((PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO)value, writer);
					return;
				case 162:
					Write((PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO)value, writer);
					return;
				case 163:
					Write((PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO)value, writer);
					return;
				case 164:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO)value, writer);
					return;
				case 165:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO)value, writer);
					return;
				case 166:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO)value, writer);
					return;
				case 167:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO)value, writer);
					return;
				case 168:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO)value, writer);
					return;
				case 169:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO)value, writer);
					return;
				case 170:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO)value, writer);
					return;
				// SetPlayerAvatarResponseDTO at 171 breaks into the worldmap responses. Its
				// request is at 74, in the messaging group.
				case 171:
					Write((PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO)value, writer);
					return;
				case 172:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO)value, writer);
					return;
				case 173:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedResponseDTO)value, writer);
					return;
				case 174:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsResponseDTO)value, writer);
					return;
				case 175:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsResponseDTO)value, writer);
					return;
				case 176:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsResponseDTO)value, writer);
					return;
				case 177:
					Write((PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelResponseDTO)value, writer);
					return;
				case 178:
					Write((PELVAVIO.Shared.vLatest.DTO.AddLootTableResponseDTO)value, writer);
					return;
				case 179:
					Write((PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO)value, writer);
					return;
				case 180:
					Write((PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO)value, writer);
					return;
				// Key 181 is the last response. Key 182 starts the balancing data, which runs
				// without a break to 255.
				case 181:
					Write((PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO)value, writer);
					return;
				// Balancing data takes keys 182 to 255, 74 keys. The six balancing types at 0 to 5
				// are separate from this run, so treating 182 to 255 as the whole balancing range
				// would leave out GachaLootBalancingData and its neighbours.
				case 182:
					Write((PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionBalancingData)value, writer);
					return;
				case 183:
					Write((PELVAVIO.Shared.vLatest.BalancingData.AdventureMissionProgressionBalancingData)value, writer);
					return;
				case 184:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ArenaPropBalancingData)value, writer);
					return;
				case 185:
					Write((PELVAVIO.Shared.vLatest.BalancingData.AttackEffectBalancingData)value, writer);
					return;
				case 186:
					Write((PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData)value, writer);
					return;
				case 187:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData)value, writer);
					return;
				case 188:
					Write((PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData)value, writer);
					return;
				case 189:
					Write((PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData)value, writer);
					return;
				case 190:
					Write((PELVAVIO.Shared.vLatest.BalancingData.LeagueScheduleBalancingData)value, writer);
					return;
				case 191:
					Write((PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData)value, writer);
					return;
				case 192:
					Write((PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData)value, writer);
					return;
				case 193:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CampaignBalancingData)value, writer);
					return;
				// LootBalancingData has its own key, 194, separate from the five loot types at 0
				// to 4. If one of those types derives from it and is passed with key 194, the cast
				// succeeds and only the LootBalancingData overload runs.
				case 194:
					Write((PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)value, writer);
					return;
				case 195:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData)value, writer);
					return;
				case 196:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData)value, writer);
					return;
				// RequirementWrapper at 197, Requirement at 289 and RequirementType at 411 have
				// three separate keys. The casts name three different types, so each needs its own
				// number.
				case 197:
					Write((PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper)value, writer);
					return;
				case 198:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing)value, writer);
					return;
				case 199:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CombatValueProgressionBalancingData)value, writer);
					return;
				case 200:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ComboDamageBonusBalancingData)value, writer);
					return;
				case 201:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ConditionalInventoryBalancingData)value, writer);
					return;
				case 202:
					Write((PELVAVIO.Shared.vLatest.BalancingData.DailyLoginBalancingData)value, writer);
					return;
				case 203:
					Write((PELVAVIO.Shared.vLatest.BalancingData.DialogSequenceBalancingData)value, writer);
					return;
				case 204:
					Write((PELVAVIO.Shared.vLatest.BalancingData.EffectZoneBalancingData)value, writer);
					return;
				case 205:
					Write((PELVAVIO.Shared.vLatest.BalancingData.EggBalancingData)value, writer);
					return;
				case 206:
					Write((PELVAVIO.Shared.vLatest.BalancingData.EventBalancingData)value, writer);
					return;
				case 207:
					Write((PELVAVIO.Shared.vLatest.BalancingData.EventSetupBalancingData)value, writer);
					return;
				case 208:
					Write((PELVAVIO.Shared.vLatest.BalancingData.EvolutionProgressionBalancingData)value, writer);
					return;
				// Key 209 casts to the interface IInventoryItemBalancingData, so any object that
				// implements it passes the cast. The interface's overload is then chosen at
				// compile time, even when the object's class has its own key, for example
				// FlockerBalancingData at 210 if it implements the interface. The key chooses the
				// layout, not the class.
				case 209:
					Write((PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemBalancingData)value, writer);
					return;
				case 210:
					Write((PELVAVIO.Shared.vLatest.BalancingData.FlockerBalancingData)value, writer);
					return;
				case 211:
					Write((PELVAVIO.Shared.vLatest.BalancingData.FlockerFuseValuesBalancingData)value, writer);
					return;
				case 212:
					Write((PELVAVIO.Shared.vLatest.BalancingData.GenericLevelProgressionBalancingData)value, writer);
					return;
				case 213:
					Write((PELVAVIO.Shared.vLatest.BalancingData.GlobalBalancingData)value, writer);
					return;
				case 214:
					Write((PELVAVIO.Shared.vLatest.BalancingData.GlobalGameplayBalancingData)value, writer);
					return;
				case 215:
					Write((PELVAVIO.Shared.vLatest.BalancingData.HatchResultBalancingData)value, writer);
					return;
				case 216:
					Write((PELVAVIO.Shared.vLatest.BalancingData.HatchResultLevelBalancingData)value, writer);
					return;
				case 217:
					Write((PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData)value, writer);
					return;
				// The item balancing types sit together at 218 to 224, with ItemBalancingData last
				// at 224. A BasicItemBalancingData passed with key 224 is written through the
				// ItemBalancingData overload only if it derives from that type; otherwise the cast
				// throws InvalidCastException.
				case 218:
					Write((PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData)value, writer);
					return;
				case 219:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData)value, writer);
					return;
				case 220:
					Write((PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData)value, writer);
					return;
				case 221:
					Write((PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData)value, writer);
					return;
				case 222:
					Write((PELVAVIO.Shared.vLatest.BalancingData.NpcItemBalancingData)value, writer);
					return;
				case 223:
					Write((PELVAVIO.Shared.vLatest.BalancingData.QuestItemBalancingData)value, writer);
					return;
				case 224:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData)value, writer);
					return;
				case 225:
					Write((PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData)value, writer);
					return;
				case 226:
					Write((PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData)value, writer);
					return;
				case 227:
					Write((PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData)value, writer);
					return;
				case 228:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetHotspotBalancingData)value, writer);
					return;
				case 229:
					Write((PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData)value, writer);
					return;
				case 230:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData)value, writer);
					return;
				case 231:
					Write((PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData)value, writer);
					return;
				case 232:
					Write((PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData)value, writer);
					return;
				case 233:
					Write((PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData)value, writer);
					return;
				case 234:
					Write((PELVAVIO.Shared.vLatest.BalancingData.MovementBehaviourBalancingData)value, writer);
					return;
				case 235:
					Write((PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData)value, writer);
					return;
				case 236:
					Write((PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData)value, writer);
					return;
				case 237:
					Write((PELVAVIO.Shared.vLatest.BalancingData.PigProgressionBalancingData)value, writer);
					return;
				case 238:
					Write((PELVAVIO.Shared.vLatest.BalancingData.QuestBalancingData)value, writer);
					return;
				case 239:
					Write((PELVAVIO.Shared.vLatest.BalancingData.QuestLogBalancingData)value, writer);
					return;
				case 240:
					Write((PELVAVIO.Shared.vLatest.BalancingData.RegionBalancingData)value, writer);
					return;
				case 241:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetBalancingData)value, writer);
					return;
				case 242:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ShopBalancingData)value, writer);
					return;
				case 243:
					Write((PELVAVIO.Shared.vLatest.BalancingData.MailboxMessageBalancingData)value, writer);
					return;
				case 244:
					Write((PELVAVIO.Shared.vLatest.BalancingData.SocialEnvironmentBalancingData)value, writer);
					return;
				case 245:
					Write((PELVAVIO.Shared.vLatest.BalancingData.SpawnLocationBalancingData)value, writer);
					return;
				case 246:
					Write((PELVAVIO.Shared.vLatest.BalancingData.TaskBalancingData)value, writer);
					return;
				case 247:
					Write((PELVAVIO.Shared.vLatest.BalancingData.FlockerSetBalancingData)value, writer);
					return;
				case 248:
					Write((PELVAVIO.Shared.vLatest.BalancingData.PigAttackExecutionBalancingData)value, writer);
					return;
				case 249:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ThirdPartyBalancingData)value, writer);
					return;
				case 250:
					Write((PELVAVIO.Shared.vLatest.BalancingData.TutorialStepBalancingData)value, writer);
					return;
				case 251:
					Write((PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData)value, writer);
					return;
				case 252:
					Write((PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData)value, writer);
					return;
				case 253:
					Write((PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing)value, writer);
					return;
				case 254:
					Write((PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing)value, writer);
					return;
				case 255:
					Write((PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeArrowBalancing)value, writer);
					return;
				// TNTBaseRequest at 256 and TNTBaseResponse at 257 are named from different
				// namespaces, PELVAVIO.Shared.DTO and its vLatest branch. If a request class
				// derives from TNTBaseRequest and is sent with key 256, it is written through the
				// base overload, not through the overload for its own key.
				case 256:
					Write((PELVAVIO.Shared.DTO.TNTBaseRequest)value, writer);
					return;
				case 257:
					Write((PELVAVIO.Shared.vLatest.DTO.TNTBaseResponse)value, writer);
					return;
				case 258:
					Write((PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationRequest)value, writer);
					return;
				case 259:
					Write((PELVAVIO.Shared.vLatest.DTO.Authentication.RegistrationResponse)value, writer);
					return;
				// Keys 260 to 390, 131 in all, hold data objects named from the DTO, Generic,
				// Logic.Interfaces, SharedDataObjects and SharedGameData namespaces. They are
				// grouped roughly by namespace, not by which request or response carries them.
				case 260:
					Write((PELVAVIO.Shared.vLatest.DTO.ScoutMarkerDataObject)value, writer);
					return;
				case 261:
					Write((PELVAVIO.Shared.vLatest.DTO.ScoutMissionDataObject)value, writer);
					return;
				case 262:
					Write((PELVAVIO.Shared.vLatest.Generic.ClanContainer)value, writer);
					return;
				case 263:
					Write((PELVAVIO.Shared.vLatest.Generic.ClanRankEntry)value, writer);
					return;
				case 264:
					Write((PELVAVIO.Shared.vLatest.Generic.ClanBanner)value, writer);
					return;
				case 265:
					Write((PELVAVIO.Shared.vLatest.Generic.ClanMember)value, writer);
					return;
				// SerializedVector3 at 266 and CustomVector3 at 389 are separate types with
				// separate keys. Passing an object of one with the other's key fails at the cast
				// unless the object is also of the other type.
				case 266:
					Write((PELVAVIO.Shared.vLatest.Generic.SerializedVector3)value, writer);
					return;
				case 267:
					Write((PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry)value, writer);
					return;
				case 268:
					Write((PELVAVIO.Shared.vLatest.Generic.ReactionStrategy)value, writer);
					return;
				case 269:
					Write((PELVAVIO.Shared.vLatest.Generic.QuestDependentLootAdjustments)value, writer);
					return;
				case 270:
					Write((PELVAVIO.Shared.vLatest.Generic.EventSpawnLootDropTable)value, writer);
					return;
				case 271:
					Write((PELVAVIO.Shared.vLatest.Generic.Collectible)value, writer);
					return;
				case 272:
					Write((PELVAVIO.Shared.vLatest.Generic.CollectibleContainer)value, writer);
					return;
				// The three tutorial types at 273 to 275 are named from PELVAVIO.Shared.Generic,
				// without vLatest, while their neighbours use PELVAVIO.Shared.vLatest.Generic.
				// Each cast has to keep the namespace that actually declares the type.
				case 273:
					Write((PELVAVIO.Shared.Generic.TutorialCombatHintInfo)value, writer);
					return;
				case 274:
					Write((PELVAVIO.Shared.Generic.TutorialTriggerSetup)value, writer);
					return;
				case 275:
					Write((PELVAVIO.Shared.Generic.TutorialStepTemplate)value, writer);
					return;
				case 276:
					Write((PELVAVIO.Shared.vLatest.Generic.ExternalAssetManagment)value, writer);
					return;
				case 277:
					Write((PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup)value, writer);
					return;
				case 278:
					Write((PELVAVIO.Shared.vLatest.Generic.NpcInteractionList)value, writer);
					return;
				case 279:
					Write((PELVAVIO.Shared.vLatest.Generic.NpcInteractionSetup)value, writer);
					return;
				case 280:
					Write((PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange)value, writer);
					return;
				case 281:
					Write((PELVAVIO.Shared.vLatest.Generic.LeaderBoardScore)value, writer);
					return;
				case 282:
					Write((PELVAVIO.Shared.vLatest.Generic.LeaderboardScores)value, writer);
					return;
				case 283:
					Write((PELVAVIO.Shared.vLatest.Generic.LootTableEntry)value, writer);
					return;
				case 284:
					Write((PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable)value, writer);
					return;
				case 285:
					Write((PELVAVIO.Shared.vLatest.Generic.LootDropTable)value, writer);
					return;
				case 286:
					Write((PELVAVIO.Shared.vLatest.Generic.ItemRemoveInfo)value, writer);
					return;
				case 287:
					Write((PELVAVIO.Shared.vLatest.Generic.LootDropContainer)value, writer);
					return;
				case 288:
					Write((PELVAVIO.Shared.vLatest.Generic.LootDropResult)value, writer);
					return;
				case 289:
					Write((PELVAVIO.Shared.vLatest.Generic.Requirement)value, writer);
					return;
				case 290:
					Write((PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry)value, writer);
					return;
				case 291:
					Write((PELVAVIO.Shared.vLatest.Generic.FriendLevelInfo)value, writer);
					return;
				case 292:
					Write((PELVAVIO.Shared.vLatest.Generic.MessageType)value, writer);
					return;
				case 293:
					Write((PELVAVIO.Shared.vLatest.Generic.MessageSortingCategory)value, writer);
					return;
				// Key 294 is the second interface case, IInventoryItemSharedDataObject. The
				// inventory item classes at 307 to 311 have their own keys, but an object passed
				// with 294 is written through the interface overload whatever its class, as long
				// as it implements the interface.
				case 294:
					Write((PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject)value, writer);
					return;
				case 295:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.CurrentClientStateSharedDataObject)value, writer);
					return;
				case 296:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject)value, writer);
					return;
				case 297:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState)value, writer);
					return;
				case 298:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject)value, writer);
					return;
				case 299:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject)value, writer);
					return;
				case 300:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.DailyLoginSharedDataObject)value, writer);
					return;
				case 301:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.EventEnvironmentSharedDataObject)value, writer);
					return;
				case 302:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject)value, writer);
					return;
				case 303:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.GachaRequestSharedDataObject)value, writer);
					return;
				case 304:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.GachaResponseSharedDataObject)value, writer);
					return;
				// HelloRequestDTO and HelloResponseDTO at 305 and 306 are adjacent, unlike the
				// request and response pairs in 6 to 181. They sit inside the SharedDataObjects
				// range although their names end in DTO.
				case 305:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.HelloRequestDTO)value, writer);
					return;
				case 306:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.HelloResponseDTO)value, writer);
					return;
				// The inventory item shared objects at 307 to 311 share names with five of the six
				// item balancing kinds at 218 to 223. There is no Npc entry among them. The two
				// groups are unrelated keys, and one cannot stand in for the other.
				case 307:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject)value, writer);
					return;
				case 308:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.ContainerItemSharedDataObject)value, writer);
					return;
				case 309:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject)value, writer);
					return;
				case 310:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject)value, writer);
					return;
				case 311:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject)value, writer);
					return;
				case 312:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject)value, writer);
					return;
				case 313:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject)value, writer);
					return;
				case 314:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject)value, writer);
					return;
				case 315:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject)value, writer);
					return;
				case 316:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject)value, writer);
					return;
				case 317:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject)value, writer);
					return;
				case 318:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject)value, writer);
					return;
				case 319:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject)value, writer);
					return;
				case 320:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.QuestLogSharedDataObject)value, writer);
					return;
				case 321:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.QuestSharedDataObject)value, writer);
					return;
				case 322:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.QuestTaskProgressSharedDataObject)value, writer);
					return;
				case 323:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.SerializedLocalizedTextsSharedDataObject)value, writer);
					return;
				// The ServerRequests data objects start at 324 and run to 381. Their order is
				// broadly followed by the error and result types from 474 onward, so a new request
				// object here may also need a new entry in that later block.
				case 324:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject)value, writer);
					return;
				case 325:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject)value, writer);
					return;
				case 326:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject)value, writer);
					return;
				case 327:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject)value, writer);
					return;
				case 328:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject)value, writer);
					return;
				case 329:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject)value, writer);
					return;
				case 330:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject)value, writer);
					return;
				case 331:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject)value, writer);
					return;
				case 332:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject)value, writer);
					return;
				case 333:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject)value, writer);
					return;
				case 334:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject)value, writer);
					return;
				case 335:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject)value, writer);
					return;
				case 336:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject)value, writer);
					return;
				case 337:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersResultSharedDataObject)value, writer);
					return;
				case 338:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveSharedDataObject)value, writer);
					return;
				case 339:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.TimerReference)value, writer);
					return;
				case 340:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject)value, writer);
					return;
				case 341:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject)value, writer);
					return;
				case 342:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject)value, writer);
					return;
				// The event-related objects at 343 to 348 are named from League and Clan
				// sub-namespaces; only 345 uses ServerRequests.Event. The namespace in each cast
				// has to match where the type is declared, not what its name suggests.
				case 343:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemSharedDataObject)value, writer);
					return;
				case 344:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject)value, writer);
					return;
				case 345:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject)value, writer);
					return;
				case 346:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventSharedDataObject)value, writer);
					return;
				case 347:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventSharedDataObject)value, writer);
					return;
				case 348:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject)value, writer);
					return;
				case 349:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject)value, writer);
					return;
				case 350:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject)value, writer);
					return;
				case 351:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject)value, writer);
					return;
				case 352:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject)value, writer);
					return;
				case 353:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject)value, writer);
					return;
				case 354:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject)value, writer);
					return;
				case 355:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject)value, writer);
					return;
				case 356:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject)value, writer);
					return;
				case 357:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject)value, writer);
					return;
				case 358:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject)value, writer);
					return;
				case 359:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject)value, writer);
					return;
				case 360:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject)value, writer);
					return;
				case 361:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GetLeaguePvPOpponentsSharedDataObject)value, writer);
					return;
				case 362:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject)value, writer);
					return;
				// Key 363 names PlayerChatInfoEntrySharedDataObject, a type nested in
				// PlayerChatInfoSharedDataObject at 362. A nested type is a separate type with its
				// own key, and the cast reaches it through the outer class name.
				case 363:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject)value, writer);
					return;
				case 364:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject)value, writer);
					return;
				case 365:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject)value, writer);
					return;
				case 366:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject)value, writer);
					return;
				case 367:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject)value, writer);
					return;
				case 368:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject)value, writer);
					return;
				case 369:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleSharedDataObject)value, writer);
					return;
				case 370:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerResultSharedDataObject)value, writer);
					return;
				case 371:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject)value, writer);
					return;
				case 372:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject)value, writer);
					return;
				case 373:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject)value, writer);
					return;
				case 374:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignSharedDataObject)value, writer);
					return;
				case 375:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsSharedDataObject)value, writer);
					return;
				case 376:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsSharedDataObject)value, writer);
					return;
				case 377:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject)value, writer);
					return;
				case 378:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject)value, writer);
					return;
				case 379:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject)value, writer);
					return;
				case 380:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject)value, writer);
					return;
				case 381:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject)value, writer);
					return;
				case 382:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject)value, writer);
					return;
				case 383:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject)value, writer);
					return;
				case 384:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject)value, writer);
					return;
				case 385:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.SocialEnvironmentSharedDataObject)value, writer);
					return;
				case 386:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.TaskSharedDataObject)value, writer);
					return;
				case 387:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject)value, writer);
					return;
				case 388:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject)value, writer);
					return;
				case 389:
					Write((PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3)value, writer);
					return;
				case 390:
					Write((PELVAVIO.Shared.vLatest.SharedGameData.MarkerPositionMapping)value, writer);
					return;
				// Keys 391 to 394 cover types outside the PELVAVIO namespaces: two maintenance
				// check DTOs, a serialized balancing data container, and ChDtoWithMetadata, which
				// the cast names without a namespace.
				case 391:
					Write((Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckRequestDTO)value, writer);
					return;
				case 392:
					Write((Chimera.Library.Components.DotNet.DTOs.MaintenanceCheckResponseDTO)value, writer);
					return;
				case 393:
					Write((Chimera.Library.Components.Models.SerializedBalancingDataContainer)value, writer);
					return;
				case 394:
					Write((ChDtoWithMetadata)value, writer);
					return;
				// From 395 on, many cases cast to System.Collections.Generic.KeyValuePair
				// instantiations. KeyValuePair is a struct, so the cast unboxes, and a null value
				// throws NullReferenceException. A pair with different type arguments, such as a
				// KeyValuePair<string, int> passed with key 395, throws InvalidCastException,
				// because every combination of type arguments is a separate type with its own key;
				// string with int is 421.
				case 395:
					Write((System.Collections.Generic.KeyValuePair<string, float>)value, writer);
					return;
				case 396:
					Write((System.Collections.Generic.KeyValuePair<string, string>)value, writer);
					return;
				// If a cast target from here on is a value type, a null value fails at the
				// unboxing cast and never reaches Write, unlike the reference-type cases above,
				// where null is passed through.
				case 397:
					Write((PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers)value, writer);
					return;
				case 398:
					Write((PELVAVIO.Shared.vLatest.BalancingData.BuildType)value, writer);
					return;
				case 399:
					Write((PELVAVIO.Shared.vLatest.BalancingData.HintType)value, writer);
					return;
				case 400:
					Write((PELVAVIO.Shared.vLatest.BalancingData.HintActionType)value, writer);
					return;
				case 401:
					Write((PELVAVIO.Shared.vLatest.BalancingData.HintCondition)value, writer);
					return;
				case 402:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CombatTableType)value, writer);
					return;
				// KeyValuePair<CharacterSizeType, int> at 403 comes before the key for
				// CharacterSizeType itself, 422. Order in the switch carries no dependency: each
				// case is found by number alone, and the overloads are resolved at compile time.
				case 403:
					Write((System.Collections.Generic.KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int>)value, writer);
					return;
				case 404:
					Write((PELVAVIO.Shared.vLatest.Generic.LootTableType)value, writer);
					return;
				case 405:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType)value, writer);
					return;
				// The pair with DialogTrigger at 406 has its key type's own case at 525, near the
				// end. The same split appears for SessionSlotTypes, with the pair at 472 and the
				// type at 526, and for PerkApplicationType, with the pair at 485 and the type at
				// 527.
				case 406:
					Write((System.Collections.Generic.KeyValuePair<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string>)value, writer);
					return;
				case 407:
					Write((PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType)value, writer);
					return;
				case 408:
					Write((PELVAVIO.Shared.vLatest.Generic.EquipmentSource)value, writer);
					return;
				case 409:
					Write((PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers)value, writer);
					return;
				case 410:
					Write((PELVAVIO.Shared.vLatest.BalancingData.SkillTypes)value, writer);
					return;
				case 411:
					Write((PELVAVIO.Shared.vLatest.Generic.RequirementType)value, writer);
					return;
				case 412:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType)value, writer);
					return;
				case 413:
					Write((PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableDropTrigger)value, writer);
					return;
				case 414:
					Write((PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableModificationType)value, writer);
					return;
				case 415:
					Write((PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableContentType)value, writer);
					return;
				case 416:
					Write((PELVAVIO.Shared.vLatest.Generic.ConditionalLootTableUserFeedbackType)value, writer);
					return;
				case 417:
					Write((PELVAVIO.Shared.vLatest.BalancingData.EffectZoneTriggers)value, writer);
					return;
				case 418:
					Write((PELVAVIO.Shared.vLatest.Generic.EventObjectiveArchetype)value, writer);
					return;
				case 419:
					Write((PELVAVIO.Shared.vLatest.Generic.EventScoreArchetype)value, writer);
					return;
				// The pair at 420 uses EventSpawnObjectType, whose own case is 453, as its key
				// argument with int values. It is a separate instantiation from the int-keyed and
				// string-keyed pairs nearby.
				case 420:
					Write((System.Collections.Generic.KeyValuePair<PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType, int>)value, writer);
					return;
				case 421:
					Write((System.Collections.Generic.KeyValuePair<string, int>)value, writer);
					return;
				case 422:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType)value, writer);
					return;
				case 423:
					Write((PELVAVIO.Shared.vLatest.BalancingData.FlockerGender)value, writer);
					return;
				case 424:
					Write((PELVAVIO.Shared.vLatest.Logic.GlobalGamePlayValuesType)value, writer);
					return;
				case 425:
					Write((PELVAVIO.Shared.vLatest.Generic.InventoryItemType)value, writer);
					return;
				case 426:
					Write((PELVAVIO.Shared.vLatest.Generic.ContainerType)value, writer);
					return;
				case 427:
					Write((PELVAVIO.Shared.vLatest.Generic.NpcType)value, writer);
					return;
				// KeyValuePair<int, int> at 428 and KeyValuePair<string, int> at 421 differ only
				// in the key argument but still need separate cases. A boxed pair unboxes only to
				// its exact instantiation.
				case 428:
					Write((System.Collections.Generic.KeyValuePair<int, int>)value, writer);
					return;
				case 429:
					Write((PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType)value, writer);
					return;
				case 430:
					Write((PELVAVIO.Shared.vLatest.Generic.RelativeLevelType)value, writer);
					return;
				case 431:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType)value, writer);
					return;
				case 432:
					Write((PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType)value, writer);
					return;
				case 433:
					Write((PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum)value, writer);
					return;
				case 434:
					Write((PELVAVIO.Shared.vLatest.Generic.OfferType)value, writer);
					return;
				case 435:
					Write((PELVAVIO.Shared.vLatest.Generic.TimingType)value, writer);
					return;
				case 436:
					Write((PELVAVIO.Shared.vLatest.Generic.PerkType)value, writer);
					return;
				case 437:
					Write((PELVAVIO.Shared.vLatest.BalancingData.QuestType)value, writer);
					return;
				case 438:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ScoutMarkerFilterType)value, writer);
					return;
				case 439:
					Write((System.Collections.Generic.KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.QuestType, int>)value, writer);
					return;
				case 440:
					Write((PELVAVIO.Shared.vLatest.BalancingData.RegionColor)value, writer);
					return;
				case 441:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetState)value, writer);
					return;
				case 442:
					Write((PELVAVIO.Shared.vLatest.BalancingData.TargetType)value, writer);
					return;
				case 443:
					Write((PELVAVIO.Shared.vLatest.BalancingData.FilterRule)value, writer);
					return;
				case 444:
					Write((PELVAVIO.Shared.vLatest.BalancingData.TaskDifficulty)value, writer);
					return;
				case 445:
					Write((PELVAVIO.Shared.vLatest.BalancingData.PigAttackGroupType)value, writer);
					return;
				case 446:
					Write((PELVAVIO.Shared.vLatest.BalancingData.CombatBehaviourState)value, writer);
					return;
				case 447:
					Write((PELVAVIO.Shared.Generic.TutorialStepType)value, writer);
					return;
				case 448:
					Write((PELVAVIO.Shared.vLatest.BalancingData.TimerType)value, writer);
					return;
				case 449:
					Write((PELVAVIO.Shared.vLatest.Generic.ClanTitle)value, writer);
					return;
				case 450:
					Write((PELVAVIO.Shared.vLatest.Generic.ClanJoinType)value, writer);
					return;
				case 451:
					Write((PELVAVIO.Shared.vLatest.Generic.ClanRankingFetchMethod)value, writer);
					return;
				case 452:
					Write((PELVAVIO.Shared.vLatest.Generic.ClanSearchFilterRule)value, writer);
					return;
				case 453:
					Write((PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType)value, writer);
					return;
				case 454:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource)value, writer);
					return;
				case 455:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob)value, writer);
					return;
				case 456:
					Write((PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.TriggerRequirementOperationType)value, writer);
					return;
				case 457:
					Write((PELVAVIO.Shared.vLatest.DTO.RESTResultEnum)value, writer);
					return;
				// KeyValuePair<string, ClanSharedDataObject> at 458 pairs a string with the data
				// object keyed at 298. This switch dispatches once, on the whole pair, and does
				// not itself visit the object inside it.
				case 458:
					Write((System.Collections.Generic.KeyValuePair<string, PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject>)value, writer);
					return;
				case 459:
					Write((PELVAVIO.Shared.vLatest.Generic.ParticipantType)value, writer);
					return;
				case 460:
					Write((PELVAVIO.Shared.vLatest.Generic.ReactionStrategyTrigger)value, writer);
					return;
				case 461:
					Write((PELVAVIO.Shared.vLatest.Generic.ReactionStrategyType)value, writer);
					return;
				case 462:
					Write((PELVAVIO.Shared.vLatest.Generic.QuestSpawnObjectType)value, writer);
					return;
				case 463:
					Write((PELVAVIO.Shared.Generic.TutorialStepTriggerType)value, writer);
					return;
				case 464:
					Write((System.Collections.Generic.KeyValuePair<string, PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup>)value, writer);
					return;
				case 465:
					Write((PELVAVIO.Shared.vLatest.Generic.ExternalAssetType)value, writer);
					return;
				case 466:
					Write((PELVAVIO.Shared.vLatest.Generic.AssetLoadingStage)value, writer);
					return;
				case 467:
					Write((PELVAVIO.Shared.vLatest.Generic.NpcInteractionType)value, writer);
					return;
				case 468:
					Write((PELVAVIO.Shared.vLatest.Generic.LeagueLevelChangeType)value, writer);
					return;
				// Pairs 469 and 503 both hold List<string> values, one with int keys and one with
				// string keys. The list type is part of the instantiation, so
				// List<LootDropContainer> values, as in 484, make yet another separate case.
				case 469:
					Write((System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<string>>)value, writer);
					return;
				case 470:
					Write((System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>>)value, writer);
					return;
				case 471:
					Write((PELVAVIO.Shared.vLatest.BalancingData.ShinyType)value, writer);
					return;
				case 472:
					Write((System.Collections.Generic.KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes, System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>>)value, writer);
					return;
				case 473:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.QuestStatusType)value, writer);
					return;
				// From 474 on, error and result types for server requests are mixed with more
				// pairs. They broadly follow the order of the data objects at 324 to 381. For
				// example, BuyShopOfferError at 474 corresponds to BuyShopOfferSharedDataObject at
				// 324, and CombatEndError at 482 to CombatEndSharedDataObject at 334.
				case 474:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferError)value, writer);
					return;
				case 475:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError)value, writer);
					return;
				case 476:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError)value, writer);
					return;
				case 477:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError)value, writer);
					return;
				case 478:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError)value, writer);
					return;
				case 479:
					Write((PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError)value, writer);
					return;
				case 480:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError)value, writer);
					return;
				case 481:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError)value, writer);
					return;
				case 482:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError)value, writer);
					return;
				case 483:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError)value, writer);
					return;
				case 484:
					Write((System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropContainer>>)value, writer);
					return;
				case 485:
					Write((System.Collections.Generic.KeyValuePair<PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, System.Collections.Generic.List<string>>)value, writer);
					return;
				case 486:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.ReviveFlockersError)value, writer);
					return;
				case 487:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemRequestError)value, writer);
					return;
				case 488:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorRequestError)value, writer);
					return;
				case 489:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinEventRequestError)value, writer);
					return;
				case 490:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FinishEventRequestError)value, writer);
					return;
				case 491:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError)value, writer);
					return;
				case 492:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)value, writer);
					return;
				case 493:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError)value, writer);
					return;
				case 494:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError)value, writer);
					return;
				case 495:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError)value, writer);
					return;
				case 496:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError)value, writer);
					return;
				// KeyValuePair<FrequentUpdateJob, bool> at 497 uses the job type keyed at 455 as
				// its key argument. With bool values it is a separate instantiation from every
				// other pair listed.
				case 497:
					Write((System.Collections.Generic.KeyValuePair<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool>)value, writer);
					return;
				case 498:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResult)value, writer);
					return;
				case 499:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseError)value, writer);
					return;
				case 500:
					Write((PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)value, writer);
					return;
				case 501:
					Write((PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)value, writer);
					return;
				case 502:
					Write((PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError)value, writer);
					return;
				case 503:
					Write((System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>)value, writer);
					return;
				case 504:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)value, writer);
					return;
				case 505:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError)value, writer);
					return;
				case 506:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError)value, writer);
					return;
				case 507:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError)value, writer);
					return;
				case 508:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ResolveCollectibleError)value, writer);
					return;
				case 509:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SellFlockerError)value, writer);
					return;
				case 510:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError)value, writer);
					return;
				case 511:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnCampaignError)value, writer);
					return;
				// The pair at 512 has a list of ScoutTargetHotspotSharedDataObject, the object
				// keyed at 315, as its value. Key 520 pairs int with a list of LootDropTable,
				// keyed at 285, and key 521 pairs int with CustomVector3, keyed at 389.
				case 512:
					Write((System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject>>)value, writer);
					return;
				case 513:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetHotspotsError)value, writer);
					return;
				case 514:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SpawnScoutTargetsError)value, writer);
					return;
				case 515:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureError)value, writer);
					return;
				case 516:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveQuestError)value, writer);
					return;
				case 517:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError)value, writer);
					return;
				case 518:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError)value, writer);
					return;
				case 519:
					Write((PELVAVIO.Shared.vLatest.SharedDataObjects.TaskDoneState)value, writer);
					return;
				case 520:
					Write((System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>>)value, writer);
					return;
				case 521:
					Write((System.Collections.Generic.KeyValuePair<int, PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3>)value, writer);
					return;
				case 522:
					Write((Chimera.Library.Components.DotNet.Enums.Maintenance.MaintenanceStatus)value, writer);
					return;
				// KeyValuePair<string, byte[]> at 523 has an array as its value type. The cast
				// checks only the pair's instantiation; the bytes themselves are handled by the
				// Write overload.
				case 523:
					Write((System.Collections.Generic.KeyValuePair<string, byte[]>)value, writer);
					return;
				// HttpMethods at 524 and ChDtoWithMetadata at 394 are the two cast targets written
				// without a namespace. C# resolves their simple names from the namespace context
				// of this code.
				case 524:
					Write((HttpMethods)value, writer);
					return;
				case 525:
					Write((PELVAVIO.Shared.vLatest.Generic.DialogTrigger)value, writer);
					return;
				case 526:
					Write((PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes)value, writer);
					return;
				// Key 527 is the highest. With no default section, a key of 528, a negative key or
				// any other number outside 0 to 527 matches no case. The method then returns with
				// the writer untouched and throws nothing, and the caller cannot tell this from a
				// successful call by the return value.
				case 527:
					Write((PELVAVIO.Shared.vLatest.Generic.PerkApplicationType)value, writer);
					return;
			}
		}
	}
}
