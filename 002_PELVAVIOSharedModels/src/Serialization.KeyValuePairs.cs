/*
 * Encodes and decodes key/value pairs as small protobuf messages through protobuf-net, with one
 * Write and one Read overload for each concrete pair type, chosen by C# overload resolution. Every
 * pair uses the same layout: field 1 holds the key and field 2 holds the value. Enums are mapped
 * to fixed integers, nested objects are framed as length-delimited sub-messages, and lists are
 * written as repeated field 2 entries. Each Read starts from the key and value of the pair passed
 * in, walks field headers until the current message ends, lets later occurrences override or
 * extend earlier ones and skips unknown fields. It then builds a new pair, since KeyValuePair has
 * no setters. Nested Write and Read calls go to overloads for the element types elsewhere in this
 * partial class, so a pair must be read inside a bounded sub-item or at the end of the input.
 */
namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Writes an int-to-int pair as two varint fields, both written even when zero, so the
		/// output is never empty. For the pair (3, 150) the bytes are 0x08 0x03 for field 1 and
		/// 0x10 0x96 0x01 for field 2. Each header byte is the field number shifted left by three,
		/// combined with wire type 0.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<int, int> obj, ProtoBuf.ProtoWriter dest)
		{
			int val1 = obj.Key;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			// The int32 varint encoding sign-extends negative keys, so a key such as -1 takes ten
			// bytes instead of one.
			ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
			int val2 = obj.Value;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val2, dest);
		}
		/// <summary>
		/// Rebuilds an int-to-int pair, seeding key and value from obj so that a field missing from
		/// the input keeps the caller's value rather than falling back to zero.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<int, int> Read(global::System.Collections.Generic.KeyValuePair<int, int> obj, ProtoBuf.ProtoReader source)
		{
			int key = obj.Key;
			int value = obj.Value;
			int num;
			// ReadFieldHeader returns zero once the enclosing sub-item or the input is exhausted,
			// which ends the loop. Fields may arrive in any order, and a repeated field number
			// simply overwrites the earlier value, so the last occurrence wins.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						key = source.ReadInt32();
						break;
					}
					case 2:
					{
						value = source.ReadInt32();
						break;
					}
					// Unknown field numbers are skipped rather than rejected, so input carrying
					// extra fields still reads.
					default: source.SkipField(); break;
				}
			}
			// KeyValuePair is immutable, hence the locals and a fresh pair at the end.
			return new global::System.Collections.Generic.KeyValuePair<int, int>(key, value);
		}
		/// <summary>
		/// Same layout as the int pair, but the QuestType key is translated case by case into a
		/// fixed wire number instead of being cast. Default is 0 and Artefact_SubQuest is 9, so the
		/// numbers on the wire stay tied to these ten cases.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.BalancingData.QuestType, int> obj, ProtoBuf.ProtoWriter dest)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.QuestType val1 = obj.Key;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (val1)
			{
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Default: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Story: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Daily: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Evolution: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Event: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Achievement: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.ClanTask: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Launch: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Invalid: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Artefact_SubQuest: ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
				// Any QuestType value outside the ten listed cases, such as one made by casting an
				// arbitrary int, stops the write with an enum exception after the field 1 header
				// has already been emitted.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, val1); break;
			}
			int val2 = obj.Value;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val2, dest);
		}
		/// <summary>
		/// Mirrors the QuestType writer: wire numbers 0 to 9 map back to the same members, so 5
		/// becomes Achievement and 9 becomes Artefact_SubQuest.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.BalancingData.QuestType, int> Read(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.BalancingData.QuestType, int> obj, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.QuestType key = obj.Key;
			int value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						int @int = source.ReadInt32();
						switch (@int)
						{
							case 0: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Default; break;
							case 1: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Story; break;
							case 2: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Daily; break;
							case 3: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Evolution; break;
							case 4: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Event; break;
							case 5: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Achievement; break;
							case 6: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.ClanTask; break;
							case 7: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Launch; break;
							case 8: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Invalid; break;
							case 9: key = global::PELVAVIO.Shared.vLatest.BalancingData.QuestType.Artefact_SubQuest; break;
							// A wire number outside 0 to 9 raises an enum exception instead of
							// producing an undefined enum value.
							default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.QuestType), @int); break;
						}
						break;
					}
					case 2:
					{
						value = source.ReadInt32();
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.BalancingData.QuestType, int>(key, value);
		}
		/// <summary>
		/// Writes a string key and a ClanSharedDataObject value, omitting each field entirely when
		/// it is null. A pair with both parts null therefore writes zero bytes and reads back as
		/// whatever key and value the reader was seeded with.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<string, global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject> obj, ProtoBuf.ProtoWriter dest)
		{
			string val1 = obj.Key;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject val2 = obj.Value;
			if (val2 != null)
			{
				// The value goes out as a length-delimited field. StartSubItem and EndSubItem
				// bracket the nested Write so the length prefix covers exactly the object's own
				// fields, and the token must be handed back to EndSubItem for the same nesting
				// level it opened.
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val2, dest); Write(val2, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
			}
		}
		/// <summary>
		/// Reads the string/ClanSharedDataObject pair. A null string from ReadString leaves the
		/// previous key in place.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<string, global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject> Read(global::System.Collections.Generic.KeyValuePair<string, global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject> obj, ProtoBuf.ProtoReader source)
		{
			string key = obj.Key;
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						string val1 = source.ReadString();
						if (val1 != null) { key = val1; }
						break;
					}
					case 2:
					{
						global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject val2;
						// StartSubItem limits the reader to the nested message's length so the
						// nested Read's own header loop stops at its end. EndSubItem then closes
						// that limit before the outer loop resumes.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						// The current value is passed in, so a second field 2 in the same pair is
						// read on top of the object from the first, not from scratch.
						val2 = Read(value, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						// A null result keeps the earlier value instead of clearing it.
						if (val2 != null) { value = val2; }
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<string, global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject>(key, value);
		}
		/// <summary>
		/// Same shape as the ClanSharedDataObject writer, with ExternalAssetSetup as the nested
		/// value. A null key or value means that field is left out.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<string, global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> obj, ProtoBuf.ProtoWriter dest)
		{
			string val1 = obj.Key;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
			global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup val2 = obj.Value;
			if (val2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val2, dest); Write(val2, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
			}
		}
		/// <summary>
		/// Reads the ExternalAssetSetup pair by the same rules. Null strings keep the seeded key,
		/// and the nested value is read inside its own sub-item with the current value handed to
		/// the nested Read.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<string, global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> Read(global::System.Collections.Generic.KeyValuePair<string, global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup> obj, ProtoBuf.ProtoReader source)
		{
			string key = obj.Key;
			global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						string val1 = source.ReadString();
						if (val1 != null) { key = val1; }
						break;
					}
					case 2:
					{
						global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup val2;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						val2 = Read(value, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val2 != null) { value = val2; }
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<string, global::PELVAVIO.Shared.vLatest.Generic.ExternalAssetSetup>(key, value);
		}
		/// <summary>
		/// Writes an int key and a list of strings. The list is not packed, so each string becomes
		/// its own field 2 with its own header. For key 4 and ["a","b"], the output is field 1 = 4,
		/// then field 2 = "a", then field 2 = "b".
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<string>> obj, ProtoBuf.ProtoWriter dest)
		{
			int val1 = obj.Key;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
			global::System.Collections.Generic.List<string> val2 = obj.Value;
			// A null list and an empty list both write nothing for field 2, so they cannot be told
			// apart after a round trip. A reader seeded with a null value returns null for both.
			if (val2 != null)
			{
				foreach (string item in val2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
					ProtoBuf.ProtoWriter.WriteString(item, dest);
				}
			}
		}
		/// <summary>
		/// Reads the int/string-list pair. Every field 2 occurrence is appended to one list,
		/// including occurrences separated by other fields.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<string>> Read(global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<string>> obj, ProtoBuf.ProtoReader source)
		{
			int key = obj.Key;
			global::System.Collections.Generic.List<string> value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						key = source.ReadInt32();
						break;
					}
					case 2:
					{
						// The list is created only when the first field 2 arrives. When obj.Value
						// already holds a list, entries are added to that same list object, so the
						// caller's list is changed in place rather than copied.
						if (value == null) { value = new global::System.Collections.Generic.List<string>(); }
						// The field number is captured so the loop below can keep consuming
						// directly following entries with the same number.
						int _fieldNumber = source.FieldNumber;
						// This is a do/while because the outer loop has already read the first
						// entry's header. TryReadFieldHeader advances only when the next header
						// has the same field number; otherwise it leaves the header for the outer
						// ReadFieldHeader. Reading ["a","b"] runs the body twice and then returns
						// to the outer loop.
						do
						{
							string entry = source.ReadString();
							value.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<string>>(key, value);
		}
		/// <summary>
		/// Writes a string key and a list of ClanEventTaskState objects. Each element is a separate
		/// field 2 wrapped in its own sub-item, and a null key or null list writes nothing for that
		/// field.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>> obj, ProtoBuf.ProtoWriter dest)
		{
			string val1 = obj.Key;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
			global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState> val2 = obj.Value;
			if (val2 != null)
			{
				foreach (global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState item in val2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
					{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest); Write(item, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
				}
			}
		}
		/// <summary>
		/// Reads the string/ClanEventTaskState-list pair, with the same lazy creation and append
		/// rules as the string-list readers.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>> Read(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>> obj, ProtoBuf.ProtoReader source)
		{
			string key = obj.Key;
			global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState> value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						string val1 = source.ReadString();
						if (val1 != null) { key = val1; }
						break;
					}
					case 2:
					{
						if (value == null) { value = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState entry = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState);
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// Each element is read from a null seed, so every entry is a new
							// object from the nested Read, never merged into an earlier element.
							// The entry is added to the list whatever that Read returns.
							entry = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState)null, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							value.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>>(key, value);
		}
		/// <summary>
		/// Writes a SessionSlotTypes key and a list of SessionSlotsSharedDataObject values. The key
		/// maps Random to 0, Event to 1, Campaign to 2 and Adventure to 3 and is always written;
		/// the list follows the repeated sub-item pattern.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>> obj, ProtoBuf.ProtoWriter dest)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes val1 = obj.Key;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (val1)
			{
				case global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Random: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Event: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Campaign: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
				case global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Adventure: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
				// Any other SessionSlotTypes value raises an enum exception before any list entry
				// is written.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, val1); break;
			}
			global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject> val2 = obj.Value;
			if (val2 != null)
			{
				foreach (global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject item in val2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
					{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest); Write(item, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
				}
			}
		}
		/// <summary>
		/// Reads the SessionSlotTypes/list pair. Wire numbers 0 to 3 become the four members,
		/// anything else raises an enum exception, and list entries accumulate into one list.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>> Read(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>> obj, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes key = obj.Key;
			global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject> value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						int @int = source.ReadInt32();
						switch (@int)
						{
							case 0: key = global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Random; break;
							case 1: key = global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Event; break;
							case 2: key = global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Campaign; break;
							case 3: key = global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes.Adventure; break;
							default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes), @int); break;
						}
						break;
					}
					case 2:
					{
						if (value == null) { value = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject entry = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject);
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// As in the other object lists, each entry starts from null and is
							// bracketed by its own sub-item token, so one malformed element cannot
							// run into the next.
							entry = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject)null, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							value.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.BalancingData.SessionSlotTypes, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.SessionSlotsSharedDataObject>>(key, value);
		}
		/// <summary>
		/// Writes a PerkApplicationType key, mapped 0 to 6 from ColorBonusRed through AllPigs, and
		/// a list of strings written as repeated field 2 entries with one header per string.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, global::System.Collections.Generic.List<string>> obj, ProtoBuf.ProtoWriter dest)
		{
			global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType val1 = obj.Key;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (val1)
			{
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusRed: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusYellow: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusWhite: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusBlack: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusBlue: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.AllFlockers: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
				case global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.AllPigs: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
				// Unlisted PerkApplicationType values raise an enum exception after the field 1
				// header is already out.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, val1); break;
			}
			global::System.Collections.Generic.List<string> val2 = obj.Value;
			if (val2 != null)
			{
				foreach (string item in val2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
					ProtoBuf.ProtoWriter.WriteString(item, dest);
				}
			}
		}
		/// <summary>
		/// Reads the PerkApplicationType/string-list pair. Wire numbers 0 to 6 map back to the
		/// seven members (3 becomes ColorBonusBlack, for example), and strings accumulate into a
		/// single list created on first use.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, global::System.Collections.Generic.List<string>> Read(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, global::System.Collections.Generic.List<string>> obj, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType key = obj.Key;
			global::System.Collections.Generic.List<string> value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						int @int = source.ReadInt32();
						switch (@int)
						{
							case 0: key = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusRed; break;
							case 1: key = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusYellow; break;
							case 2: key = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusWhite; break;
							case 3: key = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusBlack; break;
							case 4: key = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.ColorBonusBlue; break;
							case 5: key = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.AllFlockers; break;
							case 6: key = global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType.AllPigs; break;
							default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType), @int); break;
						}
						break;
					}
					case 2:
					{
						if (value == null) { value = new global::System.Collections.Generic.List<string>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							string entry = source.ReadString();
							value.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.Generic.PerkApplicationType, global::System.Collections.Generic.List<string>>(key, value);
		}
		/// <summary>
		/// Writes a FrequentUpdateJob key, with its ten members mapped to 0 through 9 in the order
		/// listed, and a bool value. The bool is always written: false as varint 0 and true as 1.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool> obj, ProtoBuf.ProtoWriter dest)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob val1 = obj.Key;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			switch (val1)
			{
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.SpawnScoutTargets: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateScouts: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchMessages: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateSpecialOfferEnvironment: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchEventCompetitors: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateEventCollectibles: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchLeagueCompetitors: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateAcceptedFriends: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateFriends: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
				case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateClans: ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
				// Values outside the ten cases raise an enum exception before the bool is written.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, val1); break;
			}
			bool val2 = obj.Value;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteBoolean(val2, dest);
		}
		/// <summary>
		/// Reads the FrequentUpdateJob/bool pair. Wire number 9 becomes UpdateClans, anything
		/// outside 0 to 9 raises an enum exception, and a missing field 2 leaves the seeded bool.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool> Read(global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool> obj, ProtoBuf.ProtoReader source)
		{
			global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob key = obj.Key;
			bool value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						int @int = source.ReadInt32();
						switch (@int)
						{
							case 0: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.SpawnScoutTargets; break;
							case 1: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateScouts; break;
							case 2: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchMessages; break;
							case 3: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateSpecialOfferEnvironment; break;
							case 4: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchEventCompetitors; break;
							case 5: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateEventCollectibles; break;
							case 6: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.FetchLeagueCompetitors; break;
							case 7: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateAcceptedFriends; break;
							case 8: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateFriends; break;
							case 9: key = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob.UpdateClans; break;
							default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob), @int); break;
						}
						break;
					}
					case 2:
					{
						// If field 2 appears more than once, the last occurrence decides the
						// result.
						value = source.ReadBoolean();
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob, bool>(key, value);
		}
		/// <summary>
		/// Writes a string key and a list of strings. A null key omits field 1 and a null list
		/// omits every field 2 entry, so both parts are independently optional.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<string>> obj, ProtoBuf.ProtoWriter dest)
		{
			string val1 = obj.Key;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
			global::System.Collections.Generic.List<string> val2 = obj.Value;
			if (val2 != null)
			{
				foreach (string item in val2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
					ProtoBuf.ProtoWriter.WriteString(item, dest);
				}
			}
		}
		/// <summary>
		/// Reads the string/string-list pair. A null string keeps the seeded key, and the list is
		/// created on the first field 2 and extended by every later run of entries.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<string>> Read(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<string>> obj, ProtoBuf.ProtoReader source)
		{
			string key = obj.Key;
			global::System.Collections.Generic.List<string> value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						string val1 = source.ReadString();
						if (val1 != null) { key = val1; }
						break;
					}
					case 2:
					{
						if (value == null) { value = new global::System.Collections.Generic.List<string>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							string entry = source.ReadString();
							value.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<string>>(key, value);
		}
		/// <summary>
		/// Writes an int key, always present even when zero, and a list of LootDropTable objects,
		/// each in its own length-delimited sub-item under field 2.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>> obj, ProtoBuf.ProtoWriter dest)
		{
			int val1 = obj.Key;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
			global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> val2 = obj.Value;
			if (val2 != null)
			{
				foreach (global::PELVAVIO.Shared.vLatest.Generic.LootDropTable item in val2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
					{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest); Write(item, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
				}
			}
		}
		/// <summary>
		/// Reads the int/LootDropTable-list pair. The key is last-wins, and tables accumulate into
		/// one list that is reused when obj.Value is already non-null.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>> Read(global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>> obj, ProtoBuf.ProtoReader source)
		{
			int key = obj.Key;
			global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						key = source.ReadInt32();
						break;
					}
					case 2:
					{
						if (value == null) { value = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>(); }
						int _fieldNumber = source.FieldNumber;
						do
						{
							global::PELVAVIO.Shared.vLatest.Generic.LootDropTable entry = default(global::PELVAVIO.Shared.vLatest.Generic.LootDropTable);
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// A null seed makes each table a new instance from the nested Read,
							// which is added as returned.
							entry = Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							value.Add(entry);
						} while (source.TryReadFieldHeader(_fieldNumber));
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>>(key, value);
		}
		/// <summary>
		/// Writes an int key and a single CustomVector3. The vector is written as a sub-item only
		/// when non-null, so a null value leaves just field 1 on the wire.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3> obj, ProtoBuf.ProtoWriter dest)
		{
			int val1 = obj.Key;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
			global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3 val2 = obj.Value;
			if (val2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				{ ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val2, dest); Write(val2, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
			}
		}
		/// <summary>
		/// Reads the int/CustomVector3 pair. Unlike the list readers, the single value is read into
		/// the current vector rather than from null.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3> Read(global::System.Collections.Generic.KeyValuePair<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3> obj, ProtoBuf.ProtoReader source)
		{
			int key = obj.Key;
			global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3 value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						key = source.ReadInt32();
						break;
					}
					case 2:
					{
						global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3 val2;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						// The seeded or previously read vector is handed to the nested Read, so
						// repeated field 2 entries build on it, and the null check below keeps it
						// if that Read returns null.
						val2 = Read(value, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						if (val2 != null) { value = val2; }
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<int, global::PELVAVIO.Shared.vLatest.SharedGameData.CustomVector3>(key, value);
		}
		/// <summary>
		/// Writes a string key and a byte array. A non-null array is written as length-delimited
		/// raw bytes under field 2, and an empty array still emits the header with a zero length,
		/// since only null is skipped.
		/// </summary>
		private static void Write(global::System.Collections.Generic.KeyValuePair<string, byte[]> obj, ProtoBuf.ProtoWriter dest)
		{
			string val1 = obj.Key;
			if (val1 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(val1, dest);
			}
			byte[] val2 = obj.Value;
			if (val2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteBytes(val2, dest);
			}
		}
		/// <summary>
		/// Reads the string/byte-array pair with the usual seeding: a missing field keeps the value
		/// from obj.
		/// </summary>
		private static global::System.Collections.Generic.KeyValuePair<string, byte[]> Read(global::System.Collections.Generic.KeyValuePair<string, byte[]> obj, ProtoBuf.ProtoReader source)
		{
			string key = obj.Key;
			byte[] value = obj.Value;
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
					{
						string val1 = source.ReadString();
						if (val1 != null) { key = val1; }
						break;
					}
					case 2:
					{
						// AppendBytes is given the current array, so a repeated field 2 or a
						// non-null seed from obj is extended with the bytes read rather than
						// replaced. The result is kept unless it is null.
						byte[] val2 = ProtoBuf.ProtoReader.AppendBytes(value, source);
						if (val2 != null) { value = val2; }
						break;
					}
					default: source.SkipField(); break;
				}
			}
			return new global::System.Collections.Generic.KeyValuePair<string, byte[]>(key, value);
		}
	}
}
