/*
 * Converts a set of clan, combat, debug and event response objects to and from the protocol buffer
 * wire format, through static Write and Read overloads on the Serialization type model. Each Write
 * checks the exact runtime type, then emits the object's one member as a field: either a nested
 * message bracketed by StartSubItem and EndSubItem, with a recursive call into the member type's
 * own overload, or a run of strings. A null member writes nothing. Each Read loops over field
 * headers until the current message ends, creates its target lazily and registers it with
 * NoteObject, merges nested data into any existing member value, and skips field numbers it does
 * not know. All state lives in the reader or writer passed through the calls.
 */
using System;

#pragma warning disable CS1591

namespace PELVAVIO.Shared.Models {
	#region Serializer
	public sealed partial class Serialization : ProtoBuf.Meta.TypeModel {
		/// <summary>
		/// Precondition: obj must be non-null, because obj.GetType() runs first. An instance of a
		/// derived type is rejected by ThrowUnexpectedSubtype, so only exact JoinClanResponseDTO
		/// objects are written with this layout.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO), obj.GetType());
			// The property is read once into a local, so the null check and the nested write both
			// use the same instance.
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject value = obj.JoinClanSharedData;
			if (value != null) {
				// Field 1 with wire type String (length-delimited) gives the tag byte (1 << 3) | 2
				// = 0x0A. The Read overload below matches on the same number 1, so the two must
				// change together.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				// The token returned here ties this sub-item to the EndSubItem call below. The
				// writer uses the bracket to frame the nested message with its length, so the
				// start and end calls must stay paired around the nested Write.
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				// Overload resolution on the static type JoinClanSharedDataObject picks that
				// type's own Write, so its fields land inside the sub-item opened above.
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Merges fields from the reader into obj, or into a new instance when obj is null, and
		/// returns that instance. ReadFieldHeader returns 0 once the current message or sub-item
		/// has no more fields, which ends the loop.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 1:
						// The object is created only when a field actually arrives. NoteObject
						// registers the new instance with the reader before its contents are read.
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						// Passing the current member value lets the nested Read merge into it
						// instead of starting over. As a result, a field 1 that appears twice in
						// one stream accumulates into the same sub-object.
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject existing = obj.JoinClanSharedData;
						// The token limits the nested Read to this field's length-delimited
						// payload. EndSubItem closes that limit and returns the reader to the
						// outer message.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject read = Read(existing, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject value = read;
						// Only a non-null result replaces the member, so a read that yields null
						// leaves any value already on obj in place.
						if((object)value != null)
							obj.JoinClanSharedData = value;
						break;
					default:
						// Unknown field numbers still create obj, so a message holding only
						// unrecognised fields gives an empty instance rather than null. SkipField
						// discards the payload according to its wire type, so extra fields in the
						// input do not stop the read.
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// With an empty stream the loop never runs, and this line makes the result an empty
			// instance, so the method does not return null. Example: zero bytes with obj null give
			// a new JoinClanResponseDTO whose JoinClanSharedData is left at its constructor
			// default.
			if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Writes the EditClanSharedData member of a kick-member response as field 1. It uses the
		/// same framing as the join response, but the nested overload chosen is the one for
		/// EditClanSharedDataObject.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO), obj.GetType());
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject value = obj.EditClanSharedData;
			if (value != null) {
				// Tag 0x0A again: field 1, length-delimited.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Counterpart of the Write above. Field 1 is merged into EditClanSharedData, and every
		/// other field number is skipped.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 1:
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						// A null existing value makes the nested Read build a fresh
						// EditClanSharedDataObject; a non-null one is filled in place.
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject existing = obj.EditClanSharedData;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject read = Read(existing, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject value = read;
						if((object)value != null)
							obj.EditClanSharedData = value;
						break;
					default:
						// Creating obj before SkipField keeps the rule that any field present,
						// known or not, produces an instance.
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// Covers the case where no field arrived at all, such as a sub-item of length zero.
			if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Writes a leave-clan response. When LeaveClanSharedData is null the whole response
		/// serializes to zero bytes, and the Read below turns zero bytes back into an empty
		/// instance. A null member and an empty object therefore round-trip to the same result.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO), obj.GetType());
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject value = obj.LeaveClanSharedData;
			if (value != null) {
				// Field number 1 must match case 1 in the Read overload for this type.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads field 1 into LeaveClanSharedData through that type's nested Read, and skips
		/// anything else.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 1:
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject existing = obj.LeaveClanSharedData;
						// The nested Read must stay between StartSubItem and EndSubItem. Otherwise
						// it would run on into the outer message's later fields.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject read = Read(existing, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject value = read;
						// The (object) cast makes this a plain reference comparison with null.
						if((object)value != null)
							obj.LeaveClanSharedData = value;
						break;
					default:
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// Returning a new instance when nothing was read lets callers use the result without a
			// null check.
			if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Writes the combat-end response, with CombatEndSharedData as field 1.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO), obj.GetType());
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject value = obj.CombatEndSharedData;
			if (value != null) {
				// Tag 0x0A, the same as the clan responses. The field number alone does not tell
				// these responses apart, so the caller must already know which type is expected.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Merges field 1 into CombatEndSharedData. Other numbers, including 4, are skipped here.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 1:
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject existing = obj.CombatEndSharedData;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						// The nested Read resolves to the CombatEndSharedDataObject overload,
						// which is the same one the auto-battle response below uses.
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject read = Read(existing, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject value = read;
						if((object)value != null)
							obj.CombatEndSharedData = value;
						break;
					default:
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// An empty stream gives an empty CombatEndResponseDTO.
			if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Writes the same CombatEndSharedDataObject member type as the combat-end response, but
		/// under field 4, so its tag byte is (4 &lt;&lt; 3) | 2 = 0x22. No other field is written
		/// by this overload.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO), obj.GetType());
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject value = obj.CombatEndSharedData;
			if (value != null) {
				// Field 4 here and case 4 in the Read below must stay equal. Changing only one
				// would make the member vanish on the round trip.
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Only field 4 is recognised. Example: bytes written by the CombatEndResponseDTO Write
		/// above start with tag 0x0A (field 1). Read through this method, that field is skipped,
		/// and the result is an instance with CombatEndSharedData left unset.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 4:
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						// Existing CombatEndSharedData is merged into rather than replaced.
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject existing = obj.CombatEndSharedData;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject read = Read(existing, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject value = read;
						if((object)value != null)
							obj.CombatEndSharedData = value;
						break;
					default:
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// Ensures an instance is returned even when field 4 never appears.
			if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Writes the wave-setup response, which carries CombatStartSharedData as field 1.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO), obj.GetType());
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject value = obj.CombatStartSharedData;
			if (value != null) {
				// Tag 0x0A, length-delimited, so the nested message's size is written ahead of its
				// bytes.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Merges field 1 into CombatStartSharedData and skips every other field.
		/// </summary>
		private static global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO Read(global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 1:
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject existing = obj.CombatStartSharedData;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						// The nested CombatStartSharedDataObject Read consumes only the bytes
						// inside this sub-item.
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject read = Read(existing, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject value = read;
						if((object)value != null)
							obj.CombatStartSharedData = value;
						break;
					default:
						if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// An empty input returns an empty WaveSetupResponseDTO.
			if(obj == null) { global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO created = new global::PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Each string is written as its own field-1 entry, each with its own header and length,
		/// rather than one packed block. Example: ["a", "bc"] becomes 0x0A 0x01 'a' 0x0A 0x02 'b'
		/// 'c'. A null list and an empty list both write nothing, so both read back as an instance
		/// with no entries added.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO), obj.GetType());
			System.Collections.Generic.List<string> values = obj.ScoresFormatted;
			if (values != null) {
				// Items are written in list order, and Read appends them in stream order, so the
				// order survives the round trip.
				foreach (string item in values) {
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(item, writer);
				}
			}
		}

		/// <summary>
		/// Reads a run of field-1 strings into ScoresFormatted, appending to an existing list when
		/// one is present.
		/// </summary>
		private static global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO Read(global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 1: {
							if(obj == null) { global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO created = new global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
							// original keeps the list that was on obj, so that the code can tell
							// afterwards whether it appended to that list or built a new one.
							System.Collections.Generic.List<string> list = obj.ScoresFormatted, original = list;
							// A new list is made only when obj has none. Entries are never dropped
							// for lack of a list.
							if(list == null) list = new System.Collections.Generic.List<string>();
							// The first entry's header was already consumed by ReadFieldHeader, so
							// the do-while reads one string before it looks for more.
							int fieldNumber = reader.FieldNumber;
							// TryReadFieldHeader consumes the next header only when it carries
							// this same field number. Any other header is left for the outer loop
							// to handle.
							do
								list.Add(reader.ReadString());
							while (reader.TryReadFieldHeader(fieldNumber));
							// When entries went into obj's own list, original becomes null and no
							// assignment happens. When a new list was built, it is assigned.
							// Example: ScoresFormatted null and three consecutive entries give a
							// new three-item list. An existing two-item list and three entries
							// give that same list with five items.
							original = list == original ? null : list;
							if((object)original != null)
								obj.ScoresFormatted = original;
							break;
						}
					default:
						// Fields other than 1 are skipped. Field-1 entries that appear after them
						// are appended to the same list on the next pass through case 1.
						if(obj == null) { global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO created = new global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// With no fields at all, the result is an empty instance whose ScoresFormatted is left
			// at its constructor default.
			if(obj == null) { global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO created = new global::PELVAVIO.Shared.DTO.Debug.ScoresResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Writes the cleanup-tasks response. Its single member is a
		/// FetchEventTasksFromRunningEventSharedDataObject at field 1, the same member type and
		/// field number as the fetch-tasks response at the end, so equal member contents give
		/// identical bytes for both responses.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO), obj.GetType());
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject value = obj.FetchEventTasksFromRunningEventSharedData;
			if (value != null) {
				// Tag 0x0A, with the nested object's bytes framed by the sub-item below.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Merges field 1 into FetchEventTasksFromRunningEventSharedData and skips all other
		/// fields.
		/// </summary>
		private static global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO Read(global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 1:
						if(obj == null) { global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO created = new global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject existing = obj.FetchEventTasksFromRunningEventSharedData;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						// The nested Read resolves to the
						// FetchEventTasksFromRunningEventSharedDataObject overload.
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject read = Read(existing, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject value = read;
						if((object)value != null)
							obj.FetchEventTasksFromRunningEventSharedData = value;
						break;
					default:
						if(obj == null) { global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO created = new global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// An empty stream still yields a CleanupEventTasksResponseDTO.
			if(obj == null) { global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO created = new global::PELVAVIO.Shared.DTO.Event.CleanupEventTasksResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Writes the collect-item response, whose member type CollectEventItemSharedDataObject
		/// comes from the League namespace even though the response sits under Event.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO), obj.GetType());
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemSharedDataObject value = obj.CollectEventItemSharedData;
			if (value != null) {
				// Field 1, length-delimited: tag 0x0A.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Merges field 1 into CollectEventItemSharedData; unknown fields are skipped.
		/// </summary>
		private static global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO Read(global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 1:
						if(obj == null) { global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO created = new global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemSharedDataObject existing = obj.CollectEventItemSharedData;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						// The existing member is passed in, so data already on obj is extended
						// rather than discarded.
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemSharedDataObject read = Read(existing, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.CollectEventItemSharedDataObject value = read;
						if((object)value != null)
							obj.CollectEventItemSharedData = value;
						break;
					default:
						if(obj == null) { global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO created = new global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// An empty input gives an empty CollectEventItemResponseDTO.
			if(obj == null) { global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO created = new global::PELVAVIO.Shared.DTO.Event.CollectEventItemResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Writes the competitors response, with FetchEventCompetitorsSharedData as field 1.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO), obj.GetType());
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject value = obj.FetchEventCompetitorsSharedData;
			if (value != null) {
				// Tag 0x0A; the Read below expects the same number.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Merges field 1 into FetchEventCompetitorsSharedData and skips all other field numbers.
		/// </summary>
		private static global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO Read(global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO obj, ProtoBuf.ProtoReader reader) {
			int field; while((field = reader.ReadFieldHeader()) > 0) switch(field) {
					case 1:
						if(obj == null) { global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO created = new global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject existing = obj.FetchEventCompetitorsSharedData;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						// Bounded by the sub-item token, so the nested read stops at this field's
						// length.
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject read = Read(existing, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject value = read;
						if((object)value != null)
							obj.FetchEventCompetitorsSharedData = value;
						break;
					default:
						if(obj == null) { global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO created = new global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
						reader.SkipField();
						break;
				}
			// Guarantees a non-null result when the stream carries no fields.
			if(obj == null) { global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO created = new global::PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsResponseDTO(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
			return obj;
		}



		/// <summary>
		/// Writes the fetch-tasks response, with FetchEventTasksFromRunningEventSharedData as field
		/// 1, the same layout as the cleanup response above.
		/// </summary>
		private static void Write(global::PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventResponseDTO obj, ProtoBuf.ProtoWriter writer) {
			if (obj.GetType() != typeof(global::PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventResponseDTO)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventResponseDTO), obj.GetType());
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject value = obj.FetchEventTasksFromRunningEventSharedData;
			if (value != null) {
				// Tag 0x0A. The field number must agree with whichever Read decodes these bytes.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
				// The nested Write for FetchEventTasksFromRunningEventSharedDataObject emits its
				// fields between the start and end of this sub-item.
				Write(value, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
	#endregion
}

#pragma warning restore CS1591
