/*
 * Implements protobuf-net wire-format reading and writing for a few shared data types, as one part
 * of a partial `TypeModel`. It reads `AdventureMissionSharedDataObject` and `ClanEventTaskState`,
 * and writes `ClanEventTaskState` and `ClanSharedDataObject`. Each `Read` loops over field headers
 * and dispatches on the field number. It creates the target on demand, registers it with
 * `NoteObject`, and skips fields it does not know. Each `Write` rejects subtypes, then emits
 * fields in ascending number order and omits nulls and zero or false values. Nested messages, list
 * items and dictionary pairs go between `StartSubItem` and `EndSubItem` and are handled by other
 * `Read` and `Write` overloads of this class.
 */
namespace PELVAVIO.Shared.Models {
	using P = ProtoBuf;
	public sealed partial class Serialization : ProtoBuf.Meta.TypeModel {
		/// <summary>
		/// Merges into `obj` when a non-null instance is passed, otherwise builds a new one; the
		/// result is never null, even for a message with no fields.
		/// </summary>
		static global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject
		 obj, global::ProtoBuf.ProtoReader reader)
		{
			int fieldNumber;
			// `ReadFieldHeader` returns 0 at the end of the current message or sub-item, which
			// ends the loop; each case consumes exactly one field's payload before the next header
			// is read.
			while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber) {
					// Every case repeats the lazy creation because any field may arrive first;
					// `NoteObject` registers the new instance with the reader before any field is
					// assigned.
					case 1: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject(), reader); {
							string tmp = (string)(reader.ReadString());
							// A null string leaves the current `NameId` unchanged instead of
							// clearing it.
							if (tmp != null) obj.NameId = tmp;
						}
						break;
					// Scalars are overwritten, so if field 2 occurs twice the last value wins.
					case 2: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject(), reader); obj.UniqueId = (int)(reader.ReadInt32());
						break;
					case 3: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject(), reader); obj.TeamPower = (float)(reader.ReadSingle());
						break;
					case 4: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject(), reader); {
							// `oldList` is the working list and `newList` keeps the original
							// reference, so the code can tell later whether a replacement list was
							// created; values are appended to any items already present.
							System.Collections.Generic.List<int> oldList = obj.PowerRequirement;
							System.Collections.Generic.List<int> newList = oldList;
							if (oldList == null)
								oldList = new System.Collections.Generic.List<int>();
							// Two encodings are accepted. Unpacked form has one header per value:
							// the do/while reads the current value, and `TryReadFieldHeader`
							// consumes the next header only if it carries the same field number.
							// Packed form (length-delimited) holds a block of varints that is read
							// until `HasSubValue` reports the block is exhausted.
							if (reader.WireType != global::ProtoBuf.WireType.String) {
								int readFieldNumber = reader.FieldNumber;
								do
									oldList.Add(reader.ReadInt32());
								while (reader.TryReadFieldHeader(readFieldNumber));
							}
							else {
								P::SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
									oldList.Add(reader.ReadInt32());
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							}
							// The setter runs only when a fresh list was created; an existing list
							// has already been filled in place.
							if (!object.ReferenceEquals(oldList, newList)) obj.PowerRequirement = oldList;
						}
						break;
					case 5: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject(), reader); {
							// Same handling as field 4, applied to `Flockers`, including both
							// packed and unpacked input.
							System.Collections.Generic.List<int> oldList = obj.Flockers;
							System.Collections.Generic.List<int> newList = oldList;
							if (oldList == null)
								oldList = new System.Collections.Generic.List<int>();
							if (reader.WireType != global::ProtoBuf.WireType.String) {
								int readFieldNumber = reader.FieldNumber;
								do
									oldList.Add(reader.ReadInt32());
								while (reader.TryReadFieldHeader(readFieldNumber));
							}
							else {
								P::SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
									oldList.Add(reader.ReadInt32());
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							}
							if (!object.ReferenceEquals(oldList, newList)) obj.Flockers = oldList;
						}
						break;
					case 6: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject(), reader); {
							// Rewards are only read in unpacked form, so each element is its own
							// length-delimited sub-message.
							System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> oldList = obj.Rewards;
							System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> newList = oldList;
							if (oldList == null)
								oldList = new System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
							int readFieldNumber = reader.FieldNumber;
							do {
								P::SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								// Passing null makes the `LootDropResult` overload build a new
								// element for each occurrence, rather than merging into an earlier
								// one.
								oldList.Add(global::PELVAVIO.Shared.Models.Serialization.Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropResult)null, reader));
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							}
							while (reader.TryReadFieldHeader(readFieldNumber));
							if (!object.ReferenceEquals(oldList, newList)) obj.Rewards = oldList;
						}
						break;
					// Unknown field numbers are skipped, but the object is still created so the
					// caller never gets null back.
					default: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject(), reader); reader.SkipField();
						break;
				}
			// Reached with `obj` still null only when the message held no fields at all.
			if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.AdventureMissionSharedDataObject(), reader);
			return obj;
		}
		/// <summary>
		/// Emits fields 1 to 4 in order; each collection element or dictionary entry gets its own
		/// field header.
		/// </summary>
		static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState
		 obj, global::ProtoBuf.ProtoWriter writer)
		{
			// Only the exact type is accepted; a derived instance throws rather than being written
			// without its extra members.
			if (((object)obj).GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState), ((object)obj).GetType());
			// A null id writes nothing, so a reader leaves `EventTaskId` at its initial value.
			if (obj.EventTaskId != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(obj.EventTaskId, writer);
			}
			// Strings are written unpacked, one field-2 header each. A null list and an empty list
			// both produce no output, so a reader cannot tell them apart.
			if (obj.ResolvedPlayerIds != null) {
				System.Collections.Generic.List<string> list = obj.ResolvedPlayerIds;
				for (int i = 0; i < list.Count; ++i) {
					string item = list[i];{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(item, writer);
					}
				}
			}
			// A count of 0 is omitted; for example, 3 is written as field 3 with varint 3.
			if (obj.CompletionCount != 0) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.CompletionCount, writer);
			}
			// Each entry becomes a separate field-4 sub-message holding the key/value pair, in the
			// dictionary's enumeration order. The null passed to `StartSubItem` means no object is
			// supplied for the pair.
			if (obj.PastCompletionPlayerIds != null) {
				System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>> dict = obj.PastCompletionPlayerIds;
				foreach (System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<string>> item in dict) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
					P::SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)null, writer);
					global::PELVAVIO.Shared.Models.Serialization.Write(item, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		/// <summary>
		/// Reads the layout that the `ClanEventTaskState` `Write` overload above produces, merging
		/// into `obj` when one is given.
		/// </summary>
		static global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState
		 obj, global::ProtoBuf.ProtoReader reader)
		{
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber) {
					case 1: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState(), reader); {
							string tmp = (string)(reader.ReadString());
							// As in the other reader, a null string does not clear an existing id.
							if (tmp != null) obj.EventTaskId = tmp;
						}
						break;
					case 2: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState(), reader); {
							// Repeated field-2 headers append strings to the existing list, so
							// merging into a populated object adds to it rather than replacing it.
							System.Collections.Generic.List<string> tmpList = obj.ResolvedPlayerIds;
							System.Collections.Generic.List<string> newList = tmpList;
							if (tmpList == null) tmpList = new System.Collections.Generic.List<string>();
							int readFieldNumber = reader.FieldNumber;
							do
								tmpList.Add(reader.ReadString());
							while (reader.TryReadFieldHeader(readFieldNumber));
							if (!object.ReferenceEquals(tmpList, newList)) obj.ResolvedPlayerIds = tmpList;
						}
						break;
					// The last occurrence of field 3 wins.
					case 3: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState(), reader); obj.CompletionCount = (int)(reader.ReadInt32());
						break;
					case 4: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState(), reader); {
							// Despite the name, `tmpList` is the working dictionary, and `newList`
							// holds the original reference for the replacement check below.
							System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>> tmpList = obj.PastCompletionPlayerIds;
							System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>> newList = tmpList;
							if (tmpList == null) tmpList = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>>();
							int readFieldNumber = reader.FieldNumber;
							// Each pair is added through `ICollection.Add`, which on a
							// `Dictionary` throws `ArgumentException` for a key already present.
							// This applies both to a key repeated in the stream and to one already
							// in the dictionary being merged into.
							do {
								// The pair starts as default (key 0, null list) and is replaced by
								// what the pair `Read` overload decodes from the sub-message.
								System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<string>> item = default(System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<string>>);{
									P::SubItemToken tmpToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
									item = global::PELVAVIO.Shared.Models.Serialization.Read(item, reader);
									global::ProtoBuf.ProtoReader.EndSubItem(tmpToken, reader);
								}
								((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<string>>>)tmpList).Add(item);
							}
							while (reader.TryReadFieldHeader(readFieldNumber));
							if (!object.ReferenceEquals(tmpList, newList)) obj.PastCompletionPlayerIds = tmpList;
						}
						break;
					// Unknown fields are skipped, and the object is still created before moving
					// on.
					default: if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState(), reader); reader.SkipField();
						break;
				}
			if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState(), reader);
			return obj;
		}
		/// <summary>
		/// Writes fields 1 to 19 in ascending order, omitting null references, zero numbers and
		/// false. Child objects and dictionary entries are nested as sub-messages through other
		/// `Write` overloads.
		/// </summary>
		static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject
		 obj, global::ProtoBuf.ProtoWriter writer)
		{
			// The exact-type check makes a subclass instance fail loudly instead of being silently
			// truncated.
			if (((object)obj).GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject), ((object)obj).GetType());
			if (obj.UniqueId != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(obj.UniqueId, writer);
			}
			if (obj.Name != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(obj.Name, writer);
			}
			if (obj.Description != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(obj.Description, writer);
			}
			// Each integer field below uses the same rule: 0 is omitted and any other value is
			// written as a varint.
			if (obj.Level != 0) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.Level, writer);
			}
			if (obj.XpCurrentRelativ != 0) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.XpCurrentRelativ, writer);
			}
			if (obj.XpTotal != 0) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.XpTotal, writer);
			}
			// Each perk item is its own field-7 sub-message. The item itself is passed to
			// `StartSubItem`, unlike the dictionary pairs further down, which pass null.
			if (obj.PerkItems != null) {
				System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject> list = obj.PerkItems;
				for (int i = 0; i < list.Count; ++i) {
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject item = list[i];{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
						P::SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)item, writer);
						global::PELVAVIO.Shared.Models.Serialization.Write(item, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
					}
				}
			}
			if (obj.JoinLevel != 0) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.JoinLevel, writer);
			}
			// Anyone is the value sent as 0 and is left out of the output. A reader therefore
			// only sees Anyone when the object defaults JoinType to Anyone.
			if (obj.JoinType != global::PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Anyone) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
				// Wire numbers are fixed by this switch rather than taken from the enum's numeric
				// values; for example, `Request` is written as 2. Any value outside the four named
				// members, such as one cast from an arbitrary integer, reaches the default branch
				// and throws.
				switch (obj.JoinType) {
					case global::PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Anyone: global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
						break;
					case global::PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Invitation: global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
						break;
					case global::PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Request: global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
						break;
					case global::PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Nobody: global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
						break;
					default: P::ProtoWriter.ThrowEnumException(writer, ((global::PELVAVIO.Shared.vLatest.Generic.ClanJoinType)obj.JoinType));
						break;
				}
			}
			// The banner is written as a single nested sub-message; a null banner is omitted
			// entirely.
			if (obj.Banner != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
				P::SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)obj.Banner, writer);
				global::PELVAVIO.Shared.Models.Serialization.Write(obj.Banner, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			// The 64-bit timestamp is written as a varint and omitted when it equals 0.
			if (obj.ClanCreationTimeStamp != 0L) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(obj.ClanCreationTimeStamp, writer);
			}
			if (obj.ClanPerkUsageTimers != null) {
				// Each timer is its own field-12 sub-message, in list order.
				System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject> list = obj.ClanPerkUsageTimers;
				for (int i = 0; i < list.Count; ++i) {
					global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject item = list[i];{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
						P::SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)item, writer);
						global::PELVAVIO.Shared.Models.Serialization.Write(item, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
					}
				}
			}
			if (obj.ClanMembers != null) {
				// Each member is its own field-13 sub-message, in list order.
				System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.ClanMember> list = obj.ClanMembers;
				for (int i = 0; i < list.Count; ++i) {
					global::PELVAVIO.Shared.vLatest.Generic.ClanMember item = list[i];{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
						P::SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)item, writer);
						global::PELVAVIO.Shared.Models.Serialization.Write(item, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
					}
				}
			}
			// Only true is written; false is the default and is left out.
			if (obj.IsFull) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(obj.IsFull, writer);
			}
			if (obj.AverageLevel != 0) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obj.AverageLevel, writer);
			}
			if (obj.ChatRoomName != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(obj.ChatRoomName, writer);
			}
			// Each level entry is written as a field-17 sub-message containing the string/int
			// pair, in dictionary enumeration order.
			if (obj.ClanMemberLevels != null) {
				System.Collections.Generic.Dictionary<string, int> dict = obj.ClanMemberLevels;
				foreach (System.Collections.Generic.KeyValuePair<string, int> item in dict) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
					P::SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)null, writer);
					global::PELVAVIO.Shared.Models.Serialization.Write(item, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
			// Event points use the same pair-per-entry layout as field 17, under field 18.
			if (obj.ClanEventPoints != null) {
				System.Collections.Generic.Dictionary<string, int> dict = obj.ClanEventPoints;
				foreach (System.Collections.Generic.KeyValuePair<string, int> item in dict) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
					P::SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)null, writer);
					global::PELVAVIO.Shared.Models.Serialization.Write(item, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
			// Each entry pairs a string key with a list of task states and is written as one
			// field-19 sub-message by the matching pair overload. A null dictionary is omitted,
			// and an empty one writes nothing.
			if (obj.FinishedClanTask != null) {
				System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>> dict = obj.FinishedClanTask;
				foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>> item in dict) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, writer);
					P::SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)null, writer);
					global::PELVAVIO.Shared.Models.Serialization.Write(item, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
	}
}
