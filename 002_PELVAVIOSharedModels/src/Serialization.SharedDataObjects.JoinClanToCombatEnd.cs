/*
 * Converts three server response objects (joining a clan, leaving a clan and ending a combat) to
 * and from protobuf wire format with protobuf-net's ProtoReader and ProtoWriter, as part of a
 * partial TypeModel. Each Read loops over field headers, creates the target object when the first
 * field arrives, reads nested change objects through other Read overloads between StartSubItem and
 * EndSubItem, maps enum numbers case by case and skips unknown fields. Each Write first rejects
 * subclasses, then emits only non-null or non-default members in ascending field number,
 * delegating nested objects to other Write overloads. All three types share the same layout for
 * fields 1 to 3 (inventory, quest and social changes), followed by an error code and its text.
 */
using System;

using ProtoBuf;
using ProtoBuf.Meta;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : TypeModel
	{
		#region Serializers
		/// <summary>
		/// Fills obj from the reader, or builds a new instance when obj is null, and returns it.
		/// Field numbers 1 to 6 map to inventory, quest and social changes, error code, error text
		/// and clan data. A field that appears more than once is processed again each time it
		/// appears.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject obj, ProtoReader reader)
		{
			// The error local exists only to carry the mapped enum value from the inner switch to
			// the property assignment; its default is never stored unless field 4 is present.
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError error = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError); int field;
			// ReadFieldHeader returns 0 or less at the end of the current message or sub-item,
			// which ends the loop.
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
					case 1:
						{
							// The instance is created at the first field, whatever its number, and
							// NoteObject registers it with the reader before any nested reads run.
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// The current value, possibly null, is handed to the nested Read,
							// which can fill it in place; its return value is what gets stored.
							var current = obj.InventoryChanges;
							// StartSubItem limits reading to this length-prefixed field, and
							// EndSubItem must be called with the same token afterwards so the
							// outer loop resumes at the next header.
							SubItemToken token = ProtoReader.StartSubItem(reader);
							var read = Read(current, reader);
							ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = (read);
							// A null result leaves the existing property value untouched.
							if (inventoryChanges != null)
							{
								obj.InventoryChanges = inventoryChanges;
							}

							break;
						}
					case 2:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							var current = obj.QuestChanges;
							SubItemToken token = ProtoReader.StartSubItem(reader);
							var read = Read(current, reader);
							ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = (read);
							if (questChanges != null)
							{
								obj.QuestChanges = questChanges;
							}

							break;
						}
					case 3:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							var current = obj.SocialChanges;
							SubItemToken token = ProtoReader.StartSubItem(reader);
							var read = Read(current, reader);
							ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = (read);
							if (socialChanges != null)
							{
								obj.SocialChanges = socialChanges;
							}

							break;
						}
					case 4:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// Enum values travel as plain integers and are mapped by fixed numbers
							// here, not by casting. For example, wire value 5 becomes
							// ClanAlreadyFull and 0 becomes None.
							int value = reader.ReadInt32();
							switch (value)
							{
								case 0: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.None; break;
								case 1: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotUnlockedClanCreation; break;
								case 2: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NoValidClan; break;
								case 3: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.MemberInOtherClan; break;
								case 4: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.JoinRequirementFailed; break;
								case 5: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanAlreadyFull; break;
								case 6: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.WrongJoinType; break;
								case 7: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.AlreadyJoined; break;
								case 8: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.Exception; break;
								// Numbers outside 0 to 8 go to ThrowEnumException instead of being
								// mapped. The statement continues past the closing brace as
								// (obj).Error = error, so the property is set after the inner
								// switch.
								default: reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError), value);break; }(
								obj).Error = error;
							break;
						}
					case 5:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// A null string from the reader is not assigned, so ErrorText keeps
							// its prior value; an empty string is assigned.
							string errorText = reader.ReadString();
							if (errorText != null)
							{
								obj.ErrorText = errorText;
							}
							break;
						}
					case 6:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// Field 6 exists only for the join response; the leave response has no
							// clan data.
							var current = obj.ClanData;
							SubItemToken token = ProtoReader.StartSubItem(reader);
							var read = Read(current, reader);
							ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = (read);
							if (clanData != null)
							{
								obj.ClanData = clanData;
							}

							break;
						}
					default:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// Unknown field numbers are skipped whole, which keeps the reader
							// aligned on the next header instead of failing.
							reader.SkipField();
							break;
						}
				}
			}

			// A message with no fields at all still yields a new, empty instance when the caller
			// passed null.
			if (((object)obj) == null)
			{
				var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
				obj = created;
			}

			return obj;
		}
		/// <summary>
		/// Emits the leave-clan response using field numbers 1 to 5, matching the Read overload for
		/// the same type further down.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject obj, ProtoWriter
		writer)
		{
			// Only the exact type is accepted; a subclass goes to ThrowUnexpectedSubtype, since
			// this layout has no way to record derived types.
			if (((object)(obj)).GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject), ((object)(obj)).GetType());

			// Null nested objects are omitted entirely, so a reader leaves the corresponding
			// property as it was.
			if ((obj).InventoryChanges != null)
			{
				// WireType.String marks a length-delimited field; StartSubItem and EndSubItem wrap
				// the nested Write so its length is recorded around the bytes it produces.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				var token = ProtoWriter.StartSubItem(obj.InventoryChanges, writer);
				Write(obj.InventoryChanges, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			if ((obj).QuestChanges != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				var token = ProtoWriter.StartSubItem(obj.QuestChanges, writer);
				Write(obj.QuestChanges, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			if ((obj).SocialChanges != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				var token = ProtoWriter.StartSubItem(obj.SocialChanges, writer);
				Write(obj.SocialChanges, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			var error = (obj).Error;
			// The enum's zero value is treated as the default and is not written. The reader
			// leaves Error at default(...) when field 4 is absent, so this round-trips. The None
			// case below is reached only if None is not zero.
			if (error != (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError)0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				// Each listed member is written as its own integer value. The reader maps numbers
				// 0 to 3 by position, so if the enum's numeric values change, this side and the
				// reader's fixed mapping would disagree.
				switch (error)
				{
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.None:
						ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.None, writer); break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsNotInClan:
						ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsNotInClan, writer); break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsClanLeader:
						ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsClanLeader, writer); break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.ServerError:
						ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.ServerError, writer); break;
					default: ProtoWriter.ThrowEnumException(writer, error); break;
				}
			}
			// ErrorText is written only when non-null; an empty string is still written as a
			// zero-length field.
			if ((obj).ErrorText != null)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				ProtoWriter.WriteString(obj.ErrorText, writer);
			}
		}
		/// <summary>
		/// Same flow as the join-clan Read, with fields 1 to 5 only; field 6 and anything higher is
		/// skipped as unknown.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject obj, ProtoReader reader)
		{
			// Holds the mapped error code between the inner switch and the property assignment, as
			// in the join-clan Read.
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError error = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError); int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
					case 1:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// Passes the existing inventory changes so the nested Read can fill
							// them; the result is assigned only when it is non-null.
							var current = obj.InventoryChanges;
							SubItemToken token = ProtoReader.StartSubItem(reader);
							var read = Read(current, reader);
							ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = (read);
							if (inventoryChanges != null)
							{
								obj.InventoryChanges = inventoryChanges;
							}

							break;
						}
					case 2:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							var current = obj.QuestChanges;
							SubItemToken token = ProtoReader.StartSubItem(reader);
							var read = Read(current, reader);
							ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = (read);
							if (questChanges != null)
							{
								obj.QuestChanges = questChanges;
							}

							break;
						}
					case 3:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							var current = obj.SocialChanges;
							SubItemToken token = ProtoReader.StartSubItem(reader);
							var read = Read(current, reader);
							ProtoReader.EndSubItem(token, reader);
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = (read);
							if (socialChanges != null)
							{
								obj.SocialChanges = socialChanges;
							}

							break;
						}
					case 4:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// Fixed numeric mapping, for example wire value 2 becomes IsClanLeader
							// and 3 becomes ServerError.
							int value = reader.ReadInt32();
							switch (value)
							{
								case 0: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.None; break;
								case 1: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsNotInClan; break;
								case 2: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsClanLeader; break;
								case 3: error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.ServerError; break;
								// As in the join-clan Read, the assignment to Error follows the
								// closing brace of the inner switch.
								default: reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError), value);break; }(
								obj).Error = error;
							break;
						}
					case 5:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// A null string leaves ErrorText unchanged.
							string errorText = reader.ReadString();
							if (errorText != null)
							{
								obj.ErrorText = errorText;
							}
							break;
						}
					default:
						{
							if (((object)obj) == null)
							{
								var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// Unknown fields are skipped so the loop can continue at the next
							// header.
							reader.SkipField();
							break;
						}
				}
			}

			// An empty message still produces an instance when obj was null.
			if (((object)obj) == null)
			{
				var created = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject(); ProtoReader.NoteObject(created, reader);
				obj = created;
			}

			return obj;
		}
		/// <summary>
		/// Emits the combat-end response: fields 1 to 3 for change objects, 4 for each raw drop, 5
		/// and 6 for error code and text, 7 for victory, 8 for the hotspot id and 9 for each bonus
		/// clan egg.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject obj, ProtoWriter
		writer)
		{
			// Rejects subclasses of the combat-end type through ThrowUnexpectedSubtype, as in the
			// leave-clan Write.
			if (((object)(obj)).GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject), ((object)(obj)).GetType());

			if ((obj).InventoryChanges != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				var token = ProtoWriter.StartSubItem(obj.InventoryChanges, writer);
				Write(obj.InventoryChanges, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			if ((obj).QuestChanges != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				var token = ProtoWriter.StartSubItem(obj.QuestChanges, writer);
				Write(obj.QuestChanges, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			if ((obj).SocialChanges != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				var token = ProtoWriter.StartSubItem(obj.SocialChanges, writer);
				Write(obj.SocialChanges, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			// Each drop becomes its own field 4 entry with its own header and length, rather than
			// one packed block. A null or empty collection writes nothing.
			var rawDrops = (obj).RawDrops;
			if (rawDrops != null)
			{
				foreach (var
					drop in rawDrops)
				{
					ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
					var token = ProtoWriter.StartSubItem(drop, writer);
					Write(drop, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			var error = (obj).Error;
			// Zero is skipped as the default; any other value is written as a varint under field
			// 5.
			if (error != (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError)0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
				// Only the listed members have a case here, and each is written as its own integer
				// value.
				switch (error)
				{
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.None:
						ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.None, writer); break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidBattleOutcome:
						ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidBattleOutcome, writer); break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.AddLootFailed:
						ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.AddLootFailed, writer); break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidVIPLevel:
						ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidVIPLevel, writer); break;
					case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidTemplate:
						ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidTemplate, writer); break;
					// InvalidTemplate and the other listed codes are the only values serialized. Any other
					// value throws here.
					default: ProtoWriter.ThrowEnumException(writer, error); break;
				}
			}
			// Written only when non-null; an empty string still produces a field.
			if ((obj).ErrorText != null)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				ProtoWriter.WriteString(obj.ErrorText, writer);
			}
			var victory = (obj).Victory;
			// Only true is written; false is omitted, so a reader sees the boolean's default.
			if ((victory) == true) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);ProtoWriter.WriteBoolean((bool)victory, writer); }else{}
			var hotspotIdToRemove = (obj).HotspotIdToRemove;
			// Zero is omitted. A negative id is still written with WriteInt32, which in protobuf
			// encoding takes ten bytes on the wire.
			if (hotspotIdToRemove != (System.Int32)0) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);ProtoWriter.WriteInt32((int)hotspotIdToRemove, writer); }else{}
			// Bonus eggs follow the same repeated pattern as drops, one length-delimited field 9
			// entry per element, and nothing at all for a null or empty collection.
			var bonusClanEgg = (obj).BonusClanEgg;
			if (bonusClanEgg != null)
			{
				foreach (var
					egg in bonusClanEgg)
				{
					ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
					var token = ProtoWriter.StartSubItem(egg, writer);
					Write(egg, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		#endregion
	}
}
