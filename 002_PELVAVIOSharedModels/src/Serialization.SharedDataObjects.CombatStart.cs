/*
 * Serializes a combat start response object into the protobuf wire format through a ProtoWriter,
 * as one write routine of a partial TypeModel. Members are written in ascending field number order
 * from 1 to 27. Each scalar or string is skipped when it holds its default value (zero, null or
 * false), so a reader sees the default. Lists become repeated fields with one header per element.
 * Nested objects and dictionary entries are written as length-prefixed sub-messages through the
 * other Write overloads of the same partial class. Every StartSubItem must be paired with an
 * EndSubItem on the same writer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;
namespace PELVAVIO.Shared.Models {
        public sealed partial class Serialization : TypeModel {

		#region Write Routines
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject obj, ProtoWriter dest)

		{
			// The check is for the exact type, so an instance of any derived class is rejected
			// with an exception before anything reaches dest.
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject), obj.GetType());
			// A null list and an empty list both write nothing here, so a reader cannot tell them
			// apart.
			if (obj.FlockerUniqueIds != null) {
				List<int> list = obj.FlockerUniqueIds;
				foreach(int item in list) {
						// Each element gets its own header, so the list is not packed. For
						// example, [5, 7] becomes the bytes 0x08 0x05 0x08 0x07, where 0x08 is
						// field 1 with wire type Variant. A negative id goes through WriteInt32 as
						// a ten-byte varint.
						ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
						ProtoWriter.WriteInt32(item, dest);
				}
			}
			// Zero is treated as the default and omitted, so a DifficultyLevel of 0 is only
			// recovered by the reader falling back to 0.
			if (obj.DifficultyLevel != 0) {
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(obj.DifficultyLevel, dest);
			}
			// The field is skipped whenever Error equals the enum's zero value, so the switch
			// below only runs for non-zero values.
			if (obj.Error != default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError)) {
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				// Each named member is mapped to a fixed wire number from 0 to 5, so the wire
				// values do not depend on how the enum itself is numbered.
				switch (obj.Error) {
					default:
					// A value outside the listed members makes ThrowEnumException fail the write
					// after the header for field 3 has already gone to dest.
					ProtoWriter.ThrowEnumException(dest, obj.Error);
					break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.None:
					ProtoWriter.WriteInt32(0, dest);
					break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGetBattleTemplate:
					ProtoWriter.WriteInt32(1, dest);
					break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GenerateLootFailed:
					ProtoWriter.WriteInt32(2, dest);
					break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.InvalidFlockers:
					ProtoWriter.WriteInt32(3, dest);
					break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.CombatStartRequirementFailed:
					ProtoWriter.WriteInt32(4, dest);
					break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGenerateWave:
					ProtoWriter.WriteInt32(5, dest);
					break;
				}
			}
			// Strings are omitted only when null, so an empty string is still written as a
			// zero-length field 4.
			if (obj.ErrorText!=null) {
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				ProtoWriter.WriteString(obj.ErrorText, dest);
			}
			if (obj.MissionBalancingId!=null) {
				ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
				ProtoWriter.WriteString(obj.MissionBalancingId, dest);
			}
			if (obj.InventoryChanges!=null) {
				ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
				// The token returned here must be passed to EndSubItem after the nested Write.
				// That pairing lets the writer fill in the length prefix of the sub-message.
				SubItemToken token = ProtoWriter.StartSubItem(obj.InventoryChanges, dest);
				Write(obj.InventoryChanges, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			if (obj.QuestChanges!=null) {
				ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(obj.QuestChanges, dest);
				Write(obj.QuestChanges, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			if (obj.SocialChanges!=null) {
				ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(obj.SocialChanges, dest);
				Write(obj.SocialChanges, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			if (obj.Wave!=null) {
				ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(obj.Wave, dest);
				Write(obj.Wave, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			// HotspotIdToRemove uses the same zero-means-absent rule as the other integer fields,
			// so an id of 0 is never sent.
			if (obj.HotspotIdToRemove != 0) {
				ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
				ProtoWriter.WriteInt32(obj.HotspotIdToRemove, dest);
			}
			if (obj.DefeatedParticipants != null) {
				List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject> list = obj.DefeatedParticipants;
				foreach(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject item in list) {
						ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
						// Each participant is written as its own length-prefixed message under
						// field 11, in list order.
						SubItemToken token = ProtoWriter.StartSubItem(item, dest);
						Write(item, dest);
						ProtoWriter.EndSubItem(token, dest);
				}
			}
			if (obj.WaveCombatMapNameID!=null) {
				ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
				ProtoWriter.WriteString(obj.WaveCombatMapNameID, dest);
			}
			if (obj.CollectedChestLoot != null) {
				List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> list = obj.CollectedChestLoot;
				foreach(global::PELVAVIO.Shared.vLatest.Generic.LootDropResult item in list) {
						ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
						SubItemToken token = ProtoWriter.StartSubItem(item, dest);
						Write(item, dest);
						ProtoWriter.EndSubItem(token, dest);
				}
			}
			if (obj.PreRolledLoot != null) {
				Dictionary<string, List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>> dictionary = obj.PreRolledLoot;
				foreach(KeyValuePair<string, List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>> item in dictionary) {
						ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
						// Each dictionary entry becomes a separate field-14 sub-message, with null
						// passed instead of an object. The KeyValuePair goes to the Write overload
						// for that pair type, and entries follow the dictionary's enumeration
						// order.
						SubItemToken token = ProtoWriter.StartSubItem(null, dest);
						Write(item, dest);
						ProtoWriter.EndSubItem(token, dest);
				}
			}
			if (obj.CombatMapName!=null) {
				ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
				ProtoWriter.WriteString(obj.CombatMapName, dest);
			}
			if (obj.AdditionalDroppedLoot != null) {
				List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> list = obj.AdditionalDroppedLoot;
				foreach(global::PELVAVIO.Shared.vLatest.Generic.LootDropResult item in list) {
						ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
						SubItemToken token = ProtoWriter.StartSubItem(item, dest);
						Write(item, dest);
						ProtoWriter.EndSubItem(token, dest);
				}
			}
			if (obj.StartDialogId!=null) {
				ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
				ProtoWriter.WriteString(obj.StartDialogId, dest);
			}
			if (obj.EndDialogId!=null) {
				ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
				ProtoWriter.WriteString(obj.EndDialogId, dest);
			}
			if (obj.LastHitDialogId!=null) {
				ProtoWriter.WriteFieldHeader(19, WireType.String, dest);
				ProtoWriter.WriteString(obj.LastHitDialogId, dest);
			}
			if (obj.BonusClanEgg != null) {
				List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> list = obj.BonusClanEgg;
				foreach(global::PELVAVIO.Shared.vLatest.Generic.LootDropResult item in list) {
						ProtoWriter.WriteFieldHeader(20, WireType.String, dest);
						SubItemToken token = ProtoWriter.StartSubItem(item, dest);
						Write(item, dest);
						ProtoWriter.EndSubItem(token, dest);
				}
			}
			if (obj.AppliedPassivePerks != null) {
				Dictionary<global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, List<string>> dictionary = obj.AppliedPassivePerks;
				foreach(KeyValuePair<global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, List<string>> item in dictionary) {
						ProtoWriter.WriteFieldHeader(21, WireType.String, dest);
						// The perk dictionary is written the same way as PreRolledLoot, with one
						// field-21 sub-message per key and its list of strings.
						SubItemToken token = ProtoWriter.StartSubItem(null, dest);
						Write(item, dest);
						ProtoWriter.EndSubItem(token, dest);
				}
			}
			// Floats are written as four-byte Fixed32 values. Because -0.0 compares equal to 0 it
			// is skipped as well, while NaN is not equal to 0 and is written.
			if (obj.BattleDuration != 0) {
				ProtoWriter.WriteFieldHeader(22, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(obj.BattleDuration, dest);
			}
			if (obj.TurnCount != 0) {
				ProtoWriter.WriteFieldHeader(23, WireType.Variant, dest);
				ProtoWriter.WriteInt32(obj.TurnCount, dest);
			}
			if (obj.HealthLeftAfterBattle != 0) {
				ProtoWriter.WriteFieldHeader(24, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(obj.HealthLeftAfterBattle, dest);
			}
			if (obj.WavesLeft != 0) {
				ProtoWriter.WriteFieldHeader(25, WireType.Variant, dest);
				ProtoWriter.WriteInt32(obj.WavesLeft, dest);
			}
			// ForwardedDroppedLoot follows the same repeated sub-message pattern as the other loot
			// lists, under field 26.
			if (obj.ForwardedDroppedLoot != null) {
				List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> list = obj.ForwardedDroppedLoot;
				foreach(global::PELVAVIO.Shared.vLatest.Generic.LootDropResult item in list) {
						ProtoWriter.WriteFieldHeader(26, WireType.String, dest);
						SubItemToken token = ProtoWriter.StartSubItem(item, dest);
						Write(item, dest);
						ProtoWriter.EndSubItem(token, dest);
				}
			}
			// Only true is written, as a varint under field 27. False is left out and read back as
			// the default.
			if (obj.AutoBattleUsed != false) {
				ProtoWriter.WriteFieldHeader(27, WireType.Variant, dest);
				ProtoWriter.WriteBoolean(obj.AutoBattleUsed, dest);
			}
		}
		#endregion //Write routines
	}
}
