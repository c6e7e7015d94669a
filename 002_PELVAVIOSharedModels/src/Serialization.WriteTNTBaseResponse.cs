/*
 * Writes a response object in protobuf form by hand for a precompiled type model. Write first
 * passes the object to WriteSubType. WriteSubType tests the object's runtime type against a fixed
 * chain of 88 derived response DTOs and, on the first match, writes that DTO as one nested,
 * length-delimited message under its own field number through the matching Write overload. Write
 * then emits the shared OperationResult as a varint in field 240. The only state the two methods
 * share is the writer, so the bytes come out in that order: at most one subtype field, then field
 * 240 unless the result is Unknown. Any runtime type no branch knows, other than the base type
 * itself, makes serialization throw.
 */
using System;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Clan;
using PELVAVIO.Shared.vLatest.DTO.Combat;
using PELVAVIO.Shared.vLatest.DTO.Inventory;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Social;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.League;

namespace PELVAVIO.Shared.Models{
	public sealed partial class Serialization : ProtoBuf.Meta.TypeModel {
		/// <summary>
		/// Writes any TNTBaseResponse, derived or not. It needs a non-null response: every as cast
		/// in WriteSubType yields null for a null reference, so control reaches response.GetType()
		/// at the end of WriteSubType, which throws a NullReferenceException before field 240 is
		/// reached. For a plain base response carrying Success, the output is only the key bytes
		/// 0x80 0x0F (240 * 8 + 0 = 1920 as a two-byte varint), followed by the enum's number as a
		/// varint.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.DTO.TNTBaseResponse response, ProtoBuf.ProtoWriter writer) {
			// The subtype goes first, so a reader meets the derived type's field before the base
			// fields and can create the concrete DTO before applying field 240 to it. Moving this
			// call below the result write would change the byte order of every derived reply. When
			// response is exactly a TNTBaseResponse, this call writes nothing and simply returns.
			WriteSubType(response, writer);

			// The value is read once into a local, so the Unknown guard and the switch below test
			// the same value.
			PELVAVIO.Shared.vLatest.DTO.RESTResultEnum operationResult = response.OperationResult;
			// Unknown is the default and is never written, so a reply whose result is Unknown
			// carries no field 240 at all. A reader then gets its own default for the missing
			// field. Making any other value the default would change what such replies decode to.
			if (operationResult != PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Unknown) {
				// This is field 240 with wire type Variant, wire type 0. Its key is 240 * 8 + 0 =
				// 1920: the low seven bits are 0, sent as 0x80 with the continuation bit, and 1920
				// >> 7 is 15, sent as 0x0F. The header goes out before the switch, so exactly one
				// value must follow it. Every named case writes one, and the default throws
				// instead.
				ProtoWriter.WriteFieldHeader(240, WireType.Variant, writer);
				PELVAVIO.Shared.vLatest.DTO.RESTResultEnum result = operationResult;
				// Each named case writes the same number that (int)result would give, so the
				// switch does not translate values. It admits the 13 members listed and sends
				// anything else to the default. If a member is added to RESTResultEnum without a
				// case here, any reply carrying that member throws while it is being written.
				switch (result) {
					// This case can never run, because the guard above already skips Unknown. It
					// stays so the switch lists every known member.
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Unknown:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Unknown, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Success:
						// WriteInt32 writes a varint. If a member's number lies between 1 and 127,
						// its value takes one byte, so the whole field is three bytes: 0x80, 0x0F
						// and the value. A member given a negative number would be written as a
						// ten-byte varint, as protobuf does for negative int32 values.
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Success, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TokenExpired:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TokenExpired, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ForcedUpdate:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ForcedUpdate, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DataNotFound:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DataNotFound, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DatabaseError:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.DatabaseError, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.HatchStorageError:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.HatchStorageError, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TooManyRequests:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.TooManyRequests, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Maintenance:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.Maintenance, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.AssetReloadRequired:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.AssetReloadRequired, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.MissingArgument:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.MissingArgument, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.SemanticError:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.SemanticError, writer);
						break;
					case PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ConnectionError:
						ProtoWriter.WriteInt32((int)PELVAVIO.Shared.vLatest.DTO.RESTResultEnum.ConnectionError, writer);
						break;
					default:
						// This runs only for a value outside the named members, such as an integer
						// cast to the enum. The header for field 240 has already been written at
						// this point, so the call ends by throwing instead of returning. The
						// exception reports the value that had no case.
						ProtoWriter.ThrowEnumException(writer, result);
						break;
				}
			}
		}

		/// <summary>
		/// Tests the runtime type against the derived DTO types one after another with as casts.
		/// The first cast that succeeds writes its nested message and returns, so at most one
		/// subtype field is written per call. Each branch takes the same four steps: a key with
		/// wire type String (length-delimited, wire type 2), StartSubItem, the derived Write, and
		/// EndSubItem with the token from StartSubItem. The field numbers are the contract with
		/// readers, so they must stay unique within this message and must not collide with 240.
		/// </summary>
		private static void WriteSubType(PELVAVIO.Shared.vLatest.DTO.TNTBaseResponse response, ProtoBuf.ProtoWriter writer) {
			// An as cast yields null both for an unrelated type and for a null response, so one
			// null test covers both cases. The cast checks assignability, not the exact type, so a
			// class derived from StartAdventureResponseDTO would also land here. If any listed DTO
			// ever derives from another listed DTO, the derived one must be tested earlier, or it
			// will be written under its base's tag.
			PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO instanceStartAdventureResponseDTO1 = response as PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO;
			if (null != instanceStartAdventureResponseDTO1) {
				// The key for field 100 with wire type 2 is 100 * 8 + 2 = 802, sent as the varint
				// bytes 0xA2 0x06. Every tag from 100 to 190 lies between 16 and 2047, so each
				// subtype key in this method takes two bytes.
				ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
				// Opens a nested message and returns a token marking where it began. The token
				// must go to EndSubItem on the same writer. Any sub-item opened inside must be
				// closed before that call, or the length recorded for this field will not match
				// its contents.
				SubItemToken SubItemToken1 = ProtoWriter.StartSubItem(null, writer);
				// The local's static type is the derived DTO, so overload resolution picks the
				// most specific Write overload for it. The derived fields therefore land inside
				// the nested message, not beside field 240.
				Write(instanceStartAdventureResponseDTO1, writer);
				// Closes the nested message with the token from StartSubItem, so its byte length
				// is recorded as this field's length prefix.
				ProtoWriter.EndSubItem(SubItemToken1, writer);
				// This return keeps the branches exclusive. Without it, control would run the
				// remaining casts and then the final subtype check, which throws for every type
				// other than the base.
				return;
			}
			// The key for field 101 is 101 * 8 + 2 = 810, sent as the bytes 0xAA 0x06. Like every
			// branch, this one runs only after all the casts above it have failed, so an object
			// that passed the test at 100 is never written here.
			PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO instanceFinishAdventureResponseDTO2 = response as PELVAVIO.Shared.DTO.Event.FinishAdventureResponseDTO;
			if (null != instanceFinishAdventureResponseDTO2) {
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				SubItemToken SubItemToken2 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFinishAdventureResponseDTO2, writer);
				ProtoWriter.EndSubItem(SubItemToken2, writer);
				return;
			}
			// The tag goes from 101 straight to 103, and later from 120 to 122 and from 182 to
			// 184, so a tag is not the branch's position plus a fixed offset. When a branch is
			// moved or a new one is added, copy its tag exactly. A reader maps these numbers back
			// to types, and a changed number would decode as a different DTO or as an unrecognised
			// field.
			PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO instanceUpdateCytavikAccessTokenResponseDTO3 = response as PELVAVIO.Shared.vLatest.DTO.Authentication.UpdateCytavikAccessTokenResponseDTO;
			if (null != instanceUpdateCytavikAccessTokenResponseDTO3) {
				ProtoWriter.WriteFieldHeader(103, WireType.String, writer);
				SubItemToken SubItemToken3 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceUpdateCytavikAccessTokenResponseDTO3, writer);
				ProtoWriter.EndSubItem(SubItemToken3, writer);
				return;
			}
			// The Clan group uses consecutive tags from 104 to 116. The key for 104 is 104 * 8 + 2
			// = 834, sent as the bytes 0xC2 0x06.
			PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO instanceActivateClanPerkResponseDTO4 = response as PELVAVIO.Shared.vLatest.DTO.Clan.ActivateClanPerkResponseDTO;
			if (null != instanceActivateClanPerkResponseDTO4) {
				ProtoWriter.WriteFieldHeader(104, WireType.String, writer);
				SubItemToken SubItemToken4 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceActivateClanPerkResponseDTO4, writer);
				ProtoWriter.EndSubItem(SubItemToken4, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO instanceChangeClanMemberRoleResponseDTO5 = response as PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleResponseDTO;
			if (null != instanceChangeClanMemberRoleResponseDTO5) {
				ProtoWriter.WriteFieldHeader(105, WireType.String, writer);
				SubItemToken SubItemToken5 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceChangeClanMemberRoleResponseDTO5, writer);
				ProtoWriter.EndSubItem(SubItemToken5, writer);
				return;
			}
			// The key for 106 is 106 * 8 + 2 = 850. Its low seven bits are 82, which is 0x52, sent
			// as 0xD2 with the continuation bit, followed by 850 >> 7 = 6. The bytes are 0xD2
			// 0x06.
			PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO instanceCreateNewClanResponseDTO6 = response as PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanResponseDTO;
			if (null != instanceCreateNewClanResponseDTO6) {
				ProtoWriter.WriteFieldHeader(106, WireType.String, writer);
				SubItemToken SubItemToken6 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceCreateNewClanResponseDTO6, writer);
				ProtoWriter.EndSubItem(SubItemToken6, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO instanceEditClanDataResponseDTO7 = response as PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataResponseDTO;
			if (null != instanceEditClanDataResponseDTO7) {
				ProtoWriter.WriteFieldHeader(107, WireType.String, writer);
				SubItemToken SubItemToken7 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceEditClanDataResponseDTO7, writer);
				ProtoWriter.EndSubItem(SubItemToken7, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO instanceFetchPlayerClanDataResponseDTO8 = response as PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataResponseDTO;
			if (null != instanceFetchPlayerClanDataResponseDTO8) {
				ProtoWriter.WriteFieldHeader(108, WireType.String, writer);
				SubItemToken SubItemToken8 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFetchPlayerClanDataResponseDTO8, writer);
				ProtoWriter.EndSubItem(SubItemToken8, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO instanceFetchRankedClansResponseDTO9 = response as PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansResponseDTO;
			if (null != instanceFetchRankedClansResponseDTO9) {
				ProtoWriter.WriteFieldHeader(109, WireType.String, writer);
				SubItemToken SubItemToken9 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFetchRankedClansResponseDTO9, writer);
				ProtoWriter.EndSubItem(SubItemToken9, writer);
				return;
			}
			// Three clan-query replies follow at 110, 111 and 112. The key for 110 is 882, sent as
			// 0xF2 0x06. The key for 112 is 898, sent as 0x82 0x07, the first key in this chain
			// whose second byte is 7.
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO instanceFetchSpecificClansResponseDTO10 = response as PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansResponseDTO;
			if (null != instanceFetchSpecificClansResponseDTO10) {
				ProtoWriter.WriteFieldHeader(110, WireType.String, writer);
				SubItemToken SubItemToken10 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFetchSpecificClansResponseDTO10, writer);
				ProtoWriter.EndSubItem(SubItemToken10, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO instanceFetchSpecificPublicClansResponseDTO11 = response as PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansResponseDTO;
			if (null != instanceFetchSpecificPublicClansResponseDTO11) {
				ProtoWriter.WriteFieldHeader(111, WireType.String, writer);
				SubItemToken SubItemToken11 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFetchSpecificPublicClansResponseDTO11, writer);
				ProtoWriter.EndSubItem(SubItemToken11, writer);
				return;
			}
			// This branch is reachable only by an object that failed every earlier test, including
			// the one at tag 111 for FetchSpecificPublicClansResponseDTO. If the filtered type
			// ever derives from that one, the earlier branch would write it under 111, and this
			// branch would no longer be used.
			PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO instanceFetchSpecificPublicClansFilteredResponseDTO12 = response as PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredResponseDTO;
			if (null != instanceFetchSpecificPublicClansFilteredResponseDTO12) {
				ProtoWriter.WriteFieldHeader(112, WireType.String, writer);
				SubItemToken SubItemToken12 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFetchSpecificPublicClansFilteredResponseDTO12, writer);
				ProtoWriter.EndSubItem(SubItemToken12, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO instanceGetRecommendedClansResponseDTO13 = response as PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansResponseDTO;
			if (null != instanceGetRecommendedClansResponseDTO13) {
				ProtoWriter.WriteFieldHeader(113, WireType.String, writer);
				SubItemToken SubItemToken13 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceGetRecommendedClansResponseDTO13, writer);
				ProtoWriter.EndSubItem(SubItemToken13, writer);
				return;
			}
			// The key for 114 is 914, sent as the bytes 0x92 0x07.
			PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO instanceJoinClanResponseDTO14 = response as PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO;
			if (null != instanceJoinClanResponseDTO14) {
				ProtoWriter.WriteFieldHeader(114, WireType.String, writer);
				SubItemToken SubItemToken14 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceJoinClanResponseDTO14, writer);
				ProtoWriter.EndSubItem(SubItemToken14, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO instanceKickMemberResponseDTO15 = response as PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO;
			if (null != instanceKickMemberResponseDTO15) {
				ProtoWriter.WriteFieldHeader(115, WireType.String, writer);
				SubItemToken SubItemToken15 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceKickMemberResponseDTO15, writer);
				ProtoWriter.EndSubItem(SubItemToken15, writer);
				return;
			}
			// The key for 116, the last tag of the Clan group, is 930, sent as the bytes 0xA2
			// 0x07.
			PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO instanceLeaveCurrentClanResponseDTO16 = response as PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO;
			if (null != instanceLeaveCurrentClanResponseDTO16) {
				ProtoWriter.WriteFieldHeader(116, WireType.String, writer);
				SubItemToken SubItemToken16 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceLeaveCurrentClanResponseDTO16, writer);
				ProtoWriter.EndSubItem(SubItemToken16, writer);
				return;
			}
			// Combat replies take tags 117 to 119. Another combat reply,
			// CollectCoinDoublerVideoRewardResponseDTO, sits at the very end under 190, so the
			// tags of one namespace are not kept together and the fixed numbers alone decide the
			// layout.
			PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO instanceCombatEndResponseDTO17 = response as PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO;
			if (null != instanceCombatEndResponseDTO17) {
				ProtoWriter.WriteFieldHeader(117, WireType.String, writer);
				SubItemToken SubItemToken17 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceCombatEndResponseDTO17, writer);
				ProtoWriter.EndSubItem(SubItemToken17, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO instanceExecuteAutoBattleResponseDTO18 = response as PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO;
			if (null != instanceExecuteAutoBattleResponseDTO18) {
				ProtoWriter.WriteFieldHeader(118, WireType.String, writer);
				SubItemToken SubItemToken18 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceExecuteAutoBattleResponseDTO18, writer);
				ProtoWriter.EndSubItem(SubItemToken18, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO instanceWaveSetupResponseDTO19 = response as PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO;
			if (null != instanceWaveSetupResponseDTO19) {
				ProtoWriter.WriteFieldHeader(119, WireType.String, writer);
				SubItemToken SubItemToken19 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceWaveSetupResponseDTO19, writer);
				ProtoWriter.EndSubItem(SubItemToken19, writer);
				return;
			}
			// This reply and the Event and Misc replies below come from PELVAVIO.Shared.DTO
			// namespaces, not from the vLatest ones, yet they share the same numbering. The key
			// for 120 is 962, sent as the bytes 0xC2 0x07.
			PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO instanceScoresResponseDTO20 = response as PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO;
			if (null != instanceScoresResponseDTO20) {
				ProtoWriter.WriteFieldHeader(120, WireType.String, writer);
				SubItemToken SubItemToken20 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceScoresResponseDTO20, writer);
				ProtoWriter.EndSubItem(SubItemToken20, writer);
				return;
			}
			// Tag 122 directly follows tag 120 in the chain. Its key is 122 * 8 + 2 = 978, sent as
			// the bytes 0xD2 0x07.
			PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO instanceCleanupEventTasksResponseDTO21 = response as PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO;
			if (null != instanceCleanupEventTasksResponseDTO21) {
				ProtoWriter.WriteFieldHeader(122, WireType.String, writer);
				SubItemToken SubItemToken21 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceCleanupEventTasksResponseDTO21, writer);
				ProtoWriter.EndSubItem(SubItemToken21, writer);
				return;
			}
			PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO instanceCollectEventItemResponseDTO22 = response as PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO;
			if (null != instanceCollectEventItemResponseDTO22) {
				ProtoWriter.WriteFieldHeader(123, WireType.String, writer);
				SubItemToken SubItemToken22 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceCollectEventItemResponseDTO22, writer);
				ProtoWriter.EndSubItem(SubItemToken22, writer);
				return;
			}
			PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO instanceFetchEventCompetitorsResponseDTO23 = response as PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO;
			if (null != instanceFetchEventCompetitorsResponseDTO23) {
				ProtoWriter.WriteFieldHeader(124, WireType.String, writer);
				SubItemToken SubItemToken23 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFetchEventCompetitorsResponseDTO23, writer);
				ProtoWriter.EndSubItem(SubItemToken23, writer);
				return;
			}
			// The key for 125 is 1002: its low seven bits are 106, which is 0x6A, so the bytes are
			// 0xEA 0x07.
			PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventResponseDTO instanceFetchEventTasksFromRunningEventResponseDTO24 = response as PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventResponseDTO;
			if (null != instanceFetchEventTasksFromRunningEventResponseDTO24) {
				ProtoWriter.WriteFieldHeader(125, WireType.String, writer);
				SubItemToken SubItemToken24 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFetchEventTasksFromRunningEventResponseDTO24, writer);
				ProtoWriter.EndSubItem(SubItemToken24, writer);
				return;
			}
			// Event replies continue from 122 to 129, on top of the two event replies at 100 and
			// 101 at the top of the chain.
			PELVAVIO.Shared.DTO.Event.FinishEventResponseDTO instanceFinishEventResponseDTO25 = response as PELVAVIO.Shared.DTO.Event.FinishEventResponseDTO;
			if (null != instanceFinishEventResponseDTO25) {
				ProtoWriter.WriteFieldHeader(126, WireType.String, writer);
				SubItemToken SubItemToken25 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFinishEventResponseDTO25, writer);
				ProtoWriter.EndSubItem(SubItemToken25, writer);
				return;
			}
			PELVAVIO.Shared.DTO.Event.JoinEventResponseDTO instanceJoinEventResponseDTO26 = response as PELVAVIO.Shared.DTO.Event.JoinEventResponseDTO;
			if (null != instanceJoinEventResponseDTO26) {
				ProtoWriter.WriteFieldHeader(127, WireType.String, writer);
				SubItemToken SubItemToken26 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceJoinEventResponseDTO26, writer);
				ProtoWriter.EndSubItem(SubItemToken26, writer);
				return;
			}
			// The key for 128 is 1026. 1026 & 0x7F is 2, which becomes 0x82 with the continuation
			// bit set, and 1026 >> 7 is 8, so the bytes are 0x82 0x08.
			PELVAVIO.Shared.DTO.Event.SpawnEventItemsResponseDTO instanceSpawnEventItemsResponseDTO27 = response as PELVAVIO.Shared.DTO.Event.SpawnEventItemsResponseDTO;
			if (null != instanceSpawnEventItemsResponseDTO27) {
				ProtoWriter.WriteFieldHeader(128, WireType.String, writer);
				SubItemToken SubItemToken27 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSpawnEventItemsResponseDTO27, writer);
				ProtoWriter.EndSubItem(SubItemToken27, writer);
				return;
			}
			PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksResponseDTO instanceUpdateClanEventTasksResponseDTO28 = response as PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksResponseDTO;
			if (null != instanceUpdateClanEventTasksResponseDTO28) {
				ProtoWriter.WriteFieldHeader(129, WireType.String, writer);
				SubItemToken SubItemToken28 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceUpdateClanEventTasksResponseDTO28, writer);
				ProtoWriter.EndSubItem(SubItemToken28, writer);
				return;
			}
			// Flocker replies take tags 130 to 137, plus 186 near the end. The key for 130 is
			// 1042, sent as the bytes 0x92 0x08.
			PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestResponseDTO instanceAbortFlockerEvolveQuestResponseDTO29 = response as PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestResponseDTO;
			if (null != instanceAbortFlockerEvolveQuestResponseDTO29) {
				ProtoWriter.WriteFieldHeader(130, WireType.String, writer);
				SubItemToken SubItemToken29 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceAbortFlockerEvolveQuestResponseDTO29, writer);
				ProtoWriter.EndSubItem(SubItemToken29, writer);
				return;
			}
			// EvolveFlockerResponseDTO is tested here at 131, long before
			// EvolveFlockerInstantlyResponseDTO at 186. An object of the second type reaches its
			// own branch only if this cast fails for it.
			PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerResponseDTO instanceEvolveFlockerResponseDTO30 = response as PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerResponseDTO;
			if (null != instanceEvolveFlockerResponseDTO30) {
				ProtoWriter.WriteFieldHeader(131, WireType.String, writer);
				SubItemToken SubItemToken30 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceEvolveFlockerResponseDTO30, writer);
				ProtoWriter.EndSubItem(SubItemToken30, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersResponseDTO instanceFuseFlockersResponseDTO31 = response as PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersResponseDTO;
			if (null != instanceFuseFlockersResponseDTO31) {
				ProtoWriter.WriteFieldHeader(132, WireType.String, writer);
				SubItemToken SubItemToken31 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFuseFlockersResponseDTO31, writer);
				ProtoWriter.EndSubItem(SubItemToken31, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersResponseDTO instanceReviveFlockersResponseDTO32 = response as PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersResponseDTO;
			if (null != instanceReviveFlockersResponseDTO32) {
				ProtoWriter.WriteFieldHeader(133, WireType.String, writer);
				SubItemToken SubItemToken32 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceReviveFlockersResponseDTO32, writer);
				ProtoWriter.EndSubItem(SubItemToken32, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerResponseDTO instanceSellFlockerResponseDTO33 = response as PELVAVIO.Shared.vLatest.DTO.Flocker.SellFlockerResponseDTO;
			if (null != instanceSellFlockerResponseDTO33) {
				ProtoWriter.WriteFieldHeader(134, WireType.String, writer);
				SubItemToken SubItemToken33 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSellFlockerResponseDTO33, writer);
				ProtoWriter.EndSubItem(SubItemToken33, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO instanceSetSelectedFlockerTeamResponseDTO34 = response as PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO;
			if (null != instanceSetSelectedFlockerTeamResponseDTO34) {
				ProtoWriter.WriteFieldHeader(135, WireType.String, writer);
				SubItemToken SubItemToken34 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSetSelectedFlockerTeamResponseDTO34, writer);
				ProtoWriter.EndSubItem(SubItemToken34, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO instanceStartEvolveFlockerQuestResponseDTO35 = response as PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO;
			if (null != instanceStartEvolveFlockerQuestResponseDTO35) {
				ProtoWriter.WriteFieldHeader(136, WireType.String, writer);
				SubItemToken SubItemToken35 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceStartEvolveFlockerQuestResponseDTO35, writer);
				ProtoWriter.EndSubItem(SubItemToken35, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO instanceTalkWithNpcFlockerResponseDTO36 = response as PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO;
			if (null != instanceTalkWithNpcFlockerResponseDTO36) {
				ProtoWriter.WriteFieldHeader(137, WireType.String, writer);
				SubItemToken SubItemToken36 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceTalkWithNpcFlockerResponseDTO36, writer);
				ProtoWriter.EndSubItem(SubItemToken36, writer);
				return;
			}
			// Inventory replies run from 138 to 144, with ClaimCollectionRewardResponseDTO from
			// the root vLatest.DTO namespace placed among them at 141. The key for 138 is 1106,
			// sent as the bytes 0xD2 0x08.
			PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO instanceBuyExternalOfferFromShopResponseDTO37 = response as PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO;
			if (null != instanceBuyExternalOfferFromShopResponseDTO37) {
				ProtoWriter.WriteFieldHeader(138, WireType.String, writer);
				SubItemToken SubItemToken37 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceBuyExternalOfferFromShopResponseDTO37, writer);
				ProtoWriter.EndSubItem(SubItemToken37, writer);
				return;
			}
			// BuyShopOfferResponseDTO is tested before both slot variants at 140 and 187. Each
			// later variant is written under its own tag only when this cast, and every cast
			// between, fails for it.
			PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO instanceBuyShopOfferResponseDTO38 = response as PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO;
			if (null != instanceBuyShopOfferResponseDTO38) {
				ProtoWriter.WriteFieldHeader(139, WireType.String, writer);
				SubItemToken SubItemToken38 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceBuyShopOfferResponseDTO38, writer);
				ProtoWriter.EndSubItem(SubItemToken38, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO instanceBuyShopOfferWithSpecificSlotResponseDTO39 = response as PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO;
			if (null != instanceBuyShopOfferWithSpecificSlotResponseDTO39) {
				ProtoWriter.WriteFieldHeader(140, WireType.String, writer);
				SubItemToken SubItemToken39 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceBuyShopOfferWithSpecificSlotResponseDTO39, writer);
				ProtoWriter.EndSubItem(SubItemToken39, writer);
				return;
			}
			// The key for 141 is 1130: its low seven bits are 106, which gives 0xEA, and 1130 >> 7
			// is 8. The bytes are 0xEA 0x08.
			PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO instanceClaimCollectionRewardResponseDTO40 = response as PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO;
			if (null != instanceClaimCollectionRewardResponseDTO40) {
				ProtoWriter.WriteFieldHeader(141, WireType.String, writer);
				SubItemToken SubItemToken40 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceClaimCollectionRewardResponseDTO40, writer);
				ProtoWriter.EndSubItem(SubItemToken40, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO instanceIncreaseInventoryLimitResponseDTO41 = response as PELVAVIO.Shared.vLatest.DTO.Inventory.IncreaseInventoryLimitResponseDTO;
			if (null != instanceIncreaseInventoryLimitResponseDTO41) {
				ProtoWriter.WriteFieldHeader(142, WireType.String, writer);
				SubItemToken SubItemToken41 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceIncreaseInventoryLimitResponseDTO41, writer);
				ProtoWriter.EndSubItem(SubItemToken41, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO instanceInstantBuyCurrencyResponseDTO42 = response as PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO;
			if (null != instanceInstantBuyCurrencyResponseDTO42) {
				ProtoWriter.WriteFieldHeader(143, WireType.String, writer);
				SubItemToken SubItemToken42 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceInstantBuyCurrencyResponseDTO42, writer);
				ProtoWriter.EndSubItem(SubItemToken42, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO instanceUpdateSpecialOfferEnvironmentResponseDTO43 = response as PELVAVIO.Shared.vLatest.DTO.Inventory.UpdateSpecialOfferEnvironmentResponseDTO;
			if (null != instanceUpdateSpecialOfferEnvironmentResponseDTO43) {
				ProtoWriter.WriteFieldHeader(144, WireType.String, writer);
				SubItemToken SubItemToken43 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceUpdateSpecialOfferEnvironmentResponseDTO43, writer);
				ProtoWriter.EndSubItem(SubItemToken43, writer);
				return;
			}
			// League replies take tags 145 to 150. The key for 145 is 1162. 1162 & 0x7F is 10,
			// which gives 0x8A with the continuation bit, and 1162 >> 7 is 9, so the bytes are
			// 0x8A 0x09.
			PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO instanceFinishCurrentLeagueResponseDTO44 = response as PELVAVIO.Shared.vLatest.DTO.League.FinishCurrentLeagueResponseDTO;
			if (null != instanceFinishCurrentLeagueResponseDTO44) {
				ProtoWriter.WriteFieldHeader(145, WireType.String, writer);
				SubItemToken SubItemToken44 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFinishCurrentLeagueResponseDTO44, writer);
				ProtoWriter.EndSubItem(SubItemToken44, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsResponseDTO instanceGetCompetitorsResponseDTO45 = response as PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsResponseDTO;
			if (null != instanceGetCompetitorsResponseDTO45) {
				ProtoWriter.WriteFieldHeader(146, WireType.String, writer);
				SubItemToken SubItemToken45 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceGetCompetitorsResponseDTO45, writer);
				ProtoWriter.EndSubItem(SubItemToken45, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupResponseDTO instanceGetCurrentLeagueSetupResponseDTO46 = response as PELVAVIO.Shared.vLatest.DTO.League.GetCurrentLeagueSetupResponseDTO;
			if (null != instanceGetCurrentLeagueSetupResponseDTO46) {
				ProtoWriter.WriteFieldHeader(147, WireType.String, writer);
				SubItemToken SubItemToken46 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceGetCurrentLeagueSetupResponseDTO46, writer);
				ProtoWriter.EndSubItem(SubItemToken46, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsResponseDTO instanceGetLeaguePvPOpponentsResponseDTO47 = response as PELVAVIO.Shared.vLatest.DTO.League.GetLeaguePvPOpponentsResponseDTO;
			if (null != instanceGetLeaguePvPOpponentsResponseDTO47) {
				ProtoWriter.WriteFieldHeader(148, WireType.String, writer);
				SubItemToken SubItemToken47 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceGetLeaguePvPOpponentsResponseDTO47, writer);
				ProtoWriter.EndSubItem(SubItemToken47, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueResponseDTO instanceJoinCurrentLeagueResponseDTO48 = response as PELVAVIO.Shared.vLatest.DTO.League.JoinCurrentLeagueResponseDTO;
			if (null != instanceJoinCurrentLeagueResponseDTO48) {
				ProtoWriter.WriteFieldHeader(149, WireType.String, writer);
				SubItemToken SubItemToken48 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceJoinCurrentLeagueResponseDTO48, writer);
				ProtoWriter.EndSubItem(SubItemToken48, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersResponseDTO instanceSubmitMatchmakingParametersResponseDTO49 = response as PELVAVIO.Shared.vLatest.DTO.League.SubmitMatchmakingParametersResponseDTO;
			if (null != instanceSubmitMatchmakingParametersResponseDTO49) {
				ProtoWriter.WriteFieldHeader(150, WireType.String, writer);
				SubItemToken SubItemToken49 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSubmitMatchmakingParametersResponseDTO49, writer);
				ProtoWriter.EndSubItem(SubItemToken49, writer);
				return;
			}
			// Messaging replies use tags 151 to 154, 156 to 163, and 165. The Misc server-time
			// reply at 155 and the Social external-id reply at 164 are placed among them. The key
			// for 151 is 1210, sent as the bytes 0xBA 0x09.
			PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesResponseDTO instanceFetchMessagesResponseDTO50 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.FetchMessagesResponseDTO;
			if (null != instanceFetchMessagesResponseDTO50) {
				ProtoWriter.WriteFieldHeader(151, WireType.String, writer);
				SubItemToken SubItemToken50 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFetchMessagesResponseDTO50, writer);
				ProtoWriter.EndSubItem(SubItemToken50, writer);
				return;
			}
			// The key for 152 is 1218, sent as the bytes 0xC2 0x09.
			PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesResponseDTO instanceReadMessagesResponseDTO51 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.ReadMessagesResponseDTO;
			if (null != instanceReadMessagesResponseDTO51) {
				ProtoWriter.WriteFieldHeader(152, WireType.String, writer);
				SubItemToken SubItemToken51 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceReadMessagesResponseDTO51, writer);
				ProtoWriter.EndSubItem(SubItemToken51, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesResponseDTO instanceRemoveMessagesResponseDTO52 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveMessagesResponseDTO;
			if (null != instanceRemoveMessagesResponseDTO52) {
				ProtoWriter.WriteFieldHeader(153, WireType.String, writer);
				SubItemToken SubItemToken52 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceRemoveMessagesResponseDTO52, writer);
				ProtoWriter.EndSubItem(SubItemToken52, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesResponseDTO instanceSendMessagesResponseDTO53 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.SendMessagesResponseDTO;
			if (null != instanceSendMessagesResponseDTO53) {
				ProtoWriter.WriteFieldHeader(154, WireType.String, writer);
				SubItemToken SubItemToken53 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSendMessagesResponseDTO53, writer);
				ProtoWriter.EndSubItem(SubItemToken53, writer);
				return;
			}
			// The key for 155 is 1242, sent as the bytes 0xDA 0x09.
			PELVAVIO.Shared.DTO.Misc.FetchServerTimeResponseDTO instanceFetchServerTimeResponseDTO54 = response as PELVAVIO.Shared.DTO.Misc.FetchServerTimeResponseDTO;
			if (null != instanceFetchServerTimeResponseDTO54) {
				ProtoWriter.WriteFieldHeader(155, WireType.String, writer);
				SubItemToken SubItemToken54 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFetchServerTimeResponseDTO54, writer);
				ProtoWriter.EndSubItem(SubItemToken54, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarResponseDTO instanceGetDailyLoginCalendarResponseDTO55 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.GetDailyLoginCalendarResponseDTO;
			if (null != instanceGetDailyLoginCalendarResponseDTO55) {
				ProtoWriter.WriteFieldHeader(156, WireType.String, writer);
				SubItemToken SubItemToken55 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceGetDailyLoginCalendarResponseDTO55, writer);
				ProtoWriter.EndSubItem(SubItemToken55, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO instanceClaimDailyTicketsResponseDTO56 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyTicketsResponseDTO;
			if (null != instanceClaimDailyTicketsResponseDTO56) {
				ProtoWriter.WriteFieldHeader(157, WireType.String, writer);
				SubItemToken SubItemToken56 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceClaimDailyTicketsResponseDTO56, writer);
				ProtoWriter.EndSubItem(SubItemToken56, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO instanceGetAcceptedFriendsResponseDTO57 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.GetAcceptedFriendsResponseDTO;
			if (null != instanceGetAcceptedFriendsResponseDTO57) {
				ProtoWriter.WriteFieldHeader(158, WireType.String, writer);
				SubItemToken SubItemToken57 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceGetAcceptedFriendsResponseDTO57, writer);
				ProtoWriter.EndSubItem(SubItemToken57, writer);
				return;
			}
			// The key for 159 is 1274: its low seven bits are 122, which is 0x7A, so the bytes are
			// 0xFA 0x09.
			PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO instanceClaimDailyLoginRewardResponseDTO58 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.ClaimDailyLoginRewardResponseDTO;
			if (null != instanceClaimDailyLoginRewardResponseDTO58) {
				ProtoWriter.WriteFieldHeader(159, WireType.String, writer);
				SubItemToken SubItemToken58 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceClaimDailyLoginRewardResponseDTO58, writer);
				ProtoWriter.EndSubItem(SubItemToken58, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO instanceGetPlayerChatDataResponseDTO59 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.GetPlayerChatDataResponseDTO;
			if (null != instanceGetPlayerChatDataResponseDTO59) {
				ProtoWriter.WriteFieldHeader(160, WireType.String, writer);
				SubItemToken SubItemToken59 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceGetPlayerChatDataResponseDTO59, writer);
				ProtoWriter.EndSubItem(SubItemToken59, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO instanceGetRecommendedFriendsResponseDTO60 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.GetRecommendedFriendsResponseDTO;
			if (null != instanceGetRecommendedFriendsResponseDTO60) {
				ProtoWriter.WriteFieldHeader(161, WireType.String, writer);
				SubItemToken SubItemToken60 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceGetRecommendedFriendsResponseDTO60, writer);
				ProtoWriter.EndSubItem(SubItemToken60, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO instanceGetSpecificFriendsResponseDTO61 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.GetSpecificFriendsResponseDTO;
			if (null != instanceGetSpecificFriendsResponseDTO61) {
				ProtoWriter.WriteFieldHeader(162, WireType.String, writer);
				SubItemToken SubItemToken61 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceGetSpecificFriendsResponseDTO61, writer);
				ProtoWriter.EndSubItem(SubItemToken61, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO instanceRemoveAcceptedFriendsResponseDTO62 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.RemoveAcceptedFriendsResponseDTO;
			if (null != instanceRemoveAcceptedFriendsResponseDTO62) {
				ProtoWriter.WriteFieldHeader(163, WireType.String, writer);
				SubItemToken SubItemToken62 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceRemoveAcceptedFriendsResponseDTO62, writer);
				ProtoWriter.EndSubItem(SubItemToken62, writer);
				return;
			}
			// The key for 164 is 1314, sent as the bytes 0xA2 0x0A. The Social name reply follows
			// at 166, after a Messaging reply at 165, so namespace grouping does not order the
			// chain; the fixed tags do.
			PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO instanceSetExternalSocialIdResponseDTO63 = response as PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO;
			if (null != instanceSetExternalSocialIdResponseDTO63) {
				ProtoWriter.WriteFieldHeader(164, WireType.String, writer);
				SubItemToken SubItemToken63 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSetExternalSocialIdResponseDTO63, writer);
				ProtoWriter.EndSubItem(SubItemToken63, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO instanceSetPlayerAvatarResponseDTO64 = response as PELVAVIO.Shared.vLatest.DTO.Messaging.SetPlayerAvatarResponseDTO;
			if (null != instanceSetPlayerAvatarResponseDTO64) {
				ProtoWriter.WriteFieldHeader(165, WireType.String, writer);
				SubItemToken SubItemToken64 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSetPlayerAvatarResponseDTO64, writer);
				ProtoWriter.EndSubItem(SubItemToken64, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO instanceSetSocialPlayerNameResponseDTO65 = response as PELVAVIO.Shared.vLatest.DTO.Social.SetSocialPlayerNameResponseDTO;
			if (null != instanceSetSocialPlayerNameResponseDTO65) {
				ProtoWriter.WriteFieldHeader(166, WireType.String, writer);
				SubItemToken SubItemToken65 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSetSocialPlayerNameResponseDTO65, writer);
				ProtoWriter.EndSubItem(SubItemToken65, writer);
				return;
			}
			// A root-namespace reply sits at 167. Its key is 1338, sent as the bytes 0xBA 0x0A.
			PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO instanceFinishTutorialResponseDTO66 = response as PELVAVIO.Shared.vLatest.DTO.FinishTutorialResponseDTO;
			if (null != instanceFinishTutorialResponseDTO66) {
				ProtoWriter.WriteFieldHeader(167, WireType.String, writer);
				SubItemToken SubItemToken66 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceFinishTutorialResponseDTO66, writer);
				ProtoWriter.EndSubItem(SubItemToken66, writer);
				return;
			}
			// Worldmap replies take the consecutive tags 168 to 181, the longest run in this
			// method.
			PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO instanceClaimTaskRewardResponseDTO67 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.ClaimTaskRewardResponseDTO;
			if (null != instanceClaimTaskRewardResponseDTO67) {
				ProtoWriter.WriteFieldHeader(168, WireType.String, writer);
				SubItemToken SubItemToken67 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceClaimTaskRewardResponseDTO67, writer);
				ProtoWriter.EndSubItem(SubItemToken67, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO instanceCollectGoldmineResponseDTO68 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.CollectGoldmineResponseDTO;
			if (null != instanceCollectGoldmineResponseDTO68) {
				ProtoWriter.WriteFieldHeader(169, WireType.String, writer);
				SubItemToken SubItemToken68 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceCollectGoldmineResponseDTO68, writer);
				ProtoWriter.EndSubItem(SubItemToken68, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO instanceConfirmAndRewardQuestResponseDTO69 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.ConfirmAndRewardQuestResponseDTO;
			if (null != instanceConfirmAndRewardQuestResponseDTO69) {
				ProtoWriter.WriteFieldHeader(170, WireType.String, writer);
				SubItemToken SubItemToken69 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceConfirmAndRewardQuestResponseDTO69, writer);
				ProtoWriter.EndSubItem(SubItemToken69, writer);
				return;
			}
			// The key for 171 is 1370, sent as the bytes 0xDA 0x0A.
			PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO instanceManagedFrequentUpdateResponseDTO70 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.ManagedFrequentUpdateResponseDTO;
			if (null != instanceManagedFrequentUpdateResponseDTO70) {
				ProtoWriter.WriteFieldHeader(171, WireType.String, writer);
				SubItemToken SubItemToken70 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceManagedFrequentUpdateResponseDTO70, writer);
				ProtoWriter.EndSubItem(SubItemToken70, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO instanceRegisterClientQuestTriggerResponseDTO71 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.RegisterClientQuestTriggerResponseDTO;
			if (null != instanceRegisterClientQuestTriggerResponseDTO71) {
				ProtoWriter.WriteFieldHeader(172, WireType.String, writer);
				SubItemToken SubItemToken71 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceRegisterClientQuestTriggerResponseDTO71, writer);
				ProtoWriter.EndSubItem(SubItemToken71, writer);
				return;
			}
			// The key for 173 is 1386: its low seven bits are 106, so the bytes are 0xEA 0x0A.
			PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO instanceResolveCollectibleResponseDTO72 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.ResolveCollectibleResponseDTO;
			if (null != instanceResolveCollectibleResponseDTO72) {
				ProtoWriter.WriteFieldHeader(173, WireType.String, writer);
				SubItemToken SubItemToken72 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceResolveCollectibleResponseDTO72, writer);
				ProtoWriter.EndSubItem(SubItemToken72, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO instanceSkipTaskInstantResponseDTO73 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantResponseDTO;
			if (null != instanceSkipTaskInstantResponseDTO73) {
				ProtoWriter.WriteFieldHeader(174, WireType.String, writer);
				SubItemToken SubItemToken73 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSkipTaskInstantResponseDTO73, writer);
				ProtoWriter.EndSubItem(SubItemToken73, writer);
				return;
			}
			// The key for 175 is 1402. 1402 & 0x7F is 122, which is 0x7A, or 0xFA with the
			// continuation bit, so the bytes are 0xFA 0x0A.
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO instanceSpawnCampaignResponseDTO74 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignResponseDTO;
			if (null != instanceSpawnCampaignResponseDTO74) {
				ProtoWriter.WriteFieldHeader(175, WireType.String, writer);
				SubItemToken SubItemToken74 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSpawnCampaignResponseDTO74, writer);
				ProtoWriter.EndSubItem(SubItemToken74, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO instanceSpawnGoldmineResponseDTO75 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineResponseDTO;
			if (null != instanceSpawnGoldmineResponseDTO75) {
				ProtoWriter.WriteFieldHeader(176, WireType.String, writer);
				SubItemToken SubItemToken75 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSpawnGoldmineResponseDTO75, writer);
				ProtoWriter.EndSubItem(SubItemToken75, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedResponseDTO instanceSpawnQuestForcedResponseDTO76 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedResponseDTO;
			if (null != instanceSpawnQuestForcedResponseDTO76) {
				ProtoWriter.WriteFieldHeader(177, WireType.String, writer);
				SubItemToken SubItemToken76 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSpawnQuestForcedResponseDTO76, writer);
				ProtoWriter.EndSubItem(SubItemToken76, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsResponseDTO instanceSpawnScoutTargetHotspotsResponseDTO77 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetHotspotsResponseDTO;
			if (null != instanceSpawnScoutTargetHotspotsResponseDTO77) {
				ProtoWriter.WriteFieldHeader(178, WireType.String, writer);
				SubItemToken SubItemToken77 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSpawnScoutTargetHotspotsResponseDTO77, writer);
				ProtoWriter.EndSubItem(SubItemToken77, writer);
				return;
			}
			// The key for 179 is 1434: its low seven bits are 26, so the bytes are 0x9A 0x0B.
			PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsResponseDTO instanceSpawnScoutTargetsResponseDTO78 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsResponseDTO;
			if (null != instanceSpawnScoutTargetsResponseDTO78) {
				ProtoWriter.WriteFieldHeader(179, WireType.String, writer);
				SubItemToken SubItemToken78 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSpawnScoutTargetsResponseDTO78, writer);
				ProtoWriter.EndSubItem(SubItemToken78, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsResponseDTO instanceUpdateScoutsResponseDTO79 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsResponseDTO;
			if (null != instanceUpdateScoutsResponseDTO79) {
				ProtoWriter.WriteFieldHeader(180, WireType.String, writer);
				SubItemToken SubItemToken79 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceUpdateScoutsResponseDTO79, writer);
				ProtoWriter.EndSubItem(SubItemToken79, writer);
				return;
			}
			// The key for 181, the last Worldmap tag, is 1450, sent as the bytes 0xAA 0x0B.
			PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelResponseDTO instanceUpgradeScoutLevelResponseDTO80 = response as PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelResponseDTO;
			if (null != instanceUpgradeScoutLevelResponseDTO80) {
				ProtoWriter.WriteFieldHeader(181, WireType.String, writer);
				SubItemToken SubItemToken80 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceUpgradeScoutLevelResponseDTO80, writer);
				ProtoWriter.EndSubItem(SubItemToken80, writer);
				return;
			}
			// Tags 182, 184 and 185 hold replies from the root vLatest.DTO namespace. The key for
			// 182 is 1458, sent as the bytes 0xB2 0x0B.
			PELVAVIO.Shared.vLatest.DTO.AddLootTableResponseDTO instanceAddLootTableResponseDTO81 = response as PELVAVIO.Shared.vLatest.DTO.AddLootTableResponseDTO;
			if (null != instanceAddLootTableResponseDTO81) {
				ProtoWriter.WriteFieldHeader(182, WireType.String, writer);
				SubItemToken SubItemToken81 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceAddLootTableResponseDTO81, writer);
				ProtoWriter.EndSubItem(SubItemToken81, writer);
				return;
			}
			// Tag 184 follows tag 182 in the chain. Its key is 1474, sent as the bytes 0xC2 0x0B.
			PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO instanceServerStatusResponseDTO82 = response as PELVAVIO.Shared.vLatest.DTO.ServerStatusResponseDTO;
			if (null != instanceServerStatusResponseDTO82) {
				ProtoWriter.WriteFieldHeader(184, WireType.String, writer);
				SubItemToken SubItemToken82 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceServerStatusResponseDTO82, writer);
				ProtoWriter.EndSubItem(SubItemToken82, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO instanceVersionQueryResponseDTO83 = response as PELVAVIO.Shared.vLatest.DTO.VersionQueryResponseDTO;
			if (null != instanceVersionQueryResponseDTO83) {
				ProtoWriter.WriteFieldHeader(185, WireType.String, writer);
				SubItemToken SubItemToken83 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceVersionQueryResponseDTO83, writer);
				ProtoWriter.EndSubItem(SubItemToken83, writer);
				return;
			}
			// The key for 186 is 1490, sent as the bytes 0xD2 0x0B. Only an object that failed the
			// EvolveFlockerResponseDTO test at 131 reaches this branch.
			PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO instanceEvolveFlockerInstantlyResponseDTO84 = response as PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyResponseDTO;
			if (null != instanceEvolveFlockerInstantlyResponseDTO84) {
				ProtoWriter.WriteFieldHeader(186, WireType.String, writer);
				SubItemToken SubItemToken84 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceEvolveFlockerInstantlyResponseDTO84, writer);
				ProtoWriter.EndSubItem(SubItemToken84, writer);
				return;
			}
			// Only an object that failed the tests at 139 and 140 for the other shop-offer replies
			// reaches this branch. The key for 187 is 1498, sent as the bytes 0xDA 0x0B.
			PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO instanceBuyShopOfferWithSpecificSlotAndCountResponseDTO85 = response as PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountResponseDTO;
			if (null != instanceBuyShopOfferWithSpecificSlotAndCountResponseDTO85) {
				ProtoWriter.WriteFieldHeader(187, WireType.String, writer);
				SubItemToken SubItemToken85 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceBuyShopOfferWithSpecificSlotAndCountResponseDTO85, writer);
				ProtoWriter.EndSubItem(SubItemToken85, writer);
				return;
			}
			// LoginResponseDTO is the 86th test, so a login reply passes 85 failed casts before it
			// matches, and the cost of the chain grows with a type's position. The key for 188 is
			// 1506, sent as the bytes 0xE2 0x0B.
			PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO instanceLoginResponseDTO86 = response as PELVAVIO.Shared.vLatest.DTO.Authentication.LoginResponseDTO;
			if (null != instanceLoginResponseDTO86) {
				ProtoWriter.WriteFieldHeader(188, WireType.String, writer);
				SubItemToken SubItemToken86 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceLoginResponseDTO86, writer);
				ProtoWriter.EndSubItem(SubItemToken86, writer);
				return;
			}
			PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO instanceSetPlayerAgeResponseDTO87 = response as PELVAVIO.Shared.vLatest.DTO.Authentication.SetPlayerAgeResponseDTO;
			if (null != instanceSetPlayerAgeResponseDTO87) {
				ProtoWriter.WriteFieldHeader(189, WireType.String, writer);
				SubItemToken SubItemToken87 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceSetPlayerAgeResponseDTO87, writer);
				ProtoWriter.EndSubItem(SubItemToken87, writer);
				return;
			}
			// This last branch uses tag 190, with key 1522 sent as the bytes 0xF2 0x0B. Every
			// subtype tag here lies from 100 through 190, below 240, so no subtype field can share
			// a number with the result field.
			PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO instanceCollectCoinDoublerVideoRewardResponseDTO88 = response as PELVAVIO.Shared.vLatest.DTO.Combat.CollectCoinDoublerVideoRewardResponseDTO;
			if (null != instanceCollectCoinDoublerVideoRewardResponseDTO88) {
				ProtoWriter.WriteFieldHeader(190, WireType.String, writer);
				SubItemToken SubItemToken88 = ProtoWriter.StartSubItem(null, writer);
				Write(instanceCollectCoinDoublerVideoRewardResponseDTO88, writer);
				ProtoWriter.EndSubItem(SubItemToken88, writer);
				return;
			}
			// Control reaches this line only when no branch matched. If the runtime type is
			// exactly TNTBaseResponse, nothing has been written, and control returns to Write for
			// field 240. Any other type, such as a derived DTO with no branch above, goes to
			// ThrowUnexpectedSubtype with the base type and the actual type, so serialization
			// fails instead of writing the object without its derived fields.
			if ((response.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.TNTBaseResponse))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.TNTBaseResponse), response.GetType());
		}
	}
}
