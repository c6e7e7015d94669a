/*
 * Provides protobuf-net write and read routines for three message types: a player chat entry, the
 * reply to claiming a task reward, and the reply to confirming and rewarding a quest. Each Write
 * emits a field only when its value is not the type's default, and always under the same field
 * number. Each Read loops over incoming field headers, creates the object on first need, fills
 * matching members and skips unknown numbers. Nested change objects and scout targets are handed
 * to other Write and Read overloads of this partial class inside length-prefixed sub-items. The
 * field numbers and enum ranges in a Write and its Read must stay in step, or data written by one
 * side is lost or rejected by the other.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes up to six fields. Each string is compared with null rather than with the empty
        /// string, so an empty string is still written as a zero-length field and a null one is
        /// left out. Rank is written only when it is non-zero, so a Rank of 0 puts no bytes on the
        /// wire for field 6.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject obj, ProtoWriter writer)
        {
            // The exact-type check means a subclass instance throws instead of being written as
            // the base shape, which would silently drop any members the subclass adds.
            if(obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject), obj.GetType());
			if (!string.Equals(obj.SenderChatID, default(string)))
			{
				// WireType.String is protobuf's length-delimited type, used here for text. The
				// header has to come before the value so the reader can pair the bytes with field
				// 1.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(obj.SenderChatID, writer);
			}
			if (!string.Equals(obj.SenderId, default(string)))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(obj.SenderId, writer);
			}
			if (!string.Equals(obj.SenderName, default(string)))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(obj.SenderName, writer);
			}
			if (!string.Equals(obj.ImageURL, default(string)))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				ProtoWriter.WriteString(obj.ImageURL, writer);
			}
			if (!string.Equals(obj.Country, default(string)))
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				ProtoWriter.WriteString(obj.Country, writer);
			}
			// Rank goes out as a varint. By the protobuf encoding a negative Int32 takes ten
			// bytes, while small positive ranks take one or two.
			if (obj.Rank != default(Int32))
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
				ProtoWriter.WriteInt32(obj.Rank, writer);
			}
		}

        /// <summary>
        /// Reads fields until ReadFieldHeader returns 0, which marks the end of the stream or of
        /// the enclosing sub-item. A non-null obj is filled in place, so fields present on the wire
        /// overwrite it and absent ones keep their current values.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject obj, ProtoReader reader)
        {
            int num;
			while ((num = reader.ReadFieldHeader())> 0)
			{
				switch (num)
				{
					case 1:
						// Every case repeats this lazy creation because any field may arrive
						// first. NoteObject registers the new instance with the reader as soon as
						// it exists.
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject(), reader);
						string temp1 = reader.ReadString();
						// A null result leaves the member unchanged, so merging into an existing
						// object never clears a string that is already set.
						if (temp1 != null) obj.SenderChatID = temp1;
						break;
					case 2:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject(), reader);
						string temp2 = reader.ReadString();
						if (temp2 != null) obj.SenderId = temp2;
						break;
					case 3:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject(), reader);
						string temp3 = reader.ReadString();
						if (temp3 != null) obj.SenderName = temp3;
						break;
					case 4:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject(), reader);
						string temp4 = reader.ReadString();
						if (temp4 != null) obj.ImageURL = temp4;
						break;
					case 5:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject(), reader);
						string temp5 = reader.ReadString();
						if (temp5 != null) obj.Country = temp5;
						break;
					case 6:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject(), reader);
						Int32 temp6 = reader.ReadInt32();
						// Rank has no null case and is always assigned; if field 6 appears twice,
						// the later value wins.
						obj.Rank = temp6;
						break;
					default:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject(), reader);
						// Unknown field numbers are skipped rather than rejected, so a message
						// carrying extra fields still parses into the known members.
						reader.SkipField();
						break;
				}
			}
			// A message with no fields at all still yields a new object rather than null.
			if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject(), reader);
			return obj;
        }

        /// <summary>
        /// Writes the claim-reward reply: three optional nested change objects as sub-items 1 to 3,
        /// the error code as field 4 and the error text as field 5.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject), obj.GetType());
			{
				// Each nested field sits in its own block so the names tmp and token can be
				// reused. A null change object writes nothing for its field.
				PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject tmp = obj.InventoryChanges;
				if (tmp != null)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					// StartSubItem opens the length-prefixed region and EndSubItem closes it with
					// the token. The nested Write must run between the two calls, and every
					// StartSubItem needs exactly one matching EndSubItem.
					SubItemToken token = ProtoWriter.StartSubItem(tmp, writer);
					Write(tmp, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			{
				PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject tmp = obj.QuestChanges;
				if (tmp != null)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(tmp, writer);
					Write(tmp, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			{
				PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject tmp = obj.SocialChanges;
				if (tmp != null)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(tmp, writer);
					Write(tmp, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			// An Error equal to the enum's default, numeric 0, is left off the wire entirely.
			if (!PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject.Equals(obj.Error, default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				// Each accepted enum value is mapped explicitly to its wire integer instead of
				// being cast.
				switch (obj.Error)
				{
					case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)0: ProtoWriter.WriteInt32(0, writer); break;
					case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)1: ProtoWriter.WriteInt32(1, writer); break;
					case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)2: ProtoWriter.WriteInt32(2, writer); break;
					case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)3: ProtoWriter.WriteInt32(3, writer); break;
					// Only values 0 to 3 are accepted; any other numeric value of the enum throws
					// rather than sending a number the reader would reject.
					default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.Error); break;
				}
			}
			// Same rule as the chat entry strings: only a null ErrorText is omitted.
			if (!string.Equals(obj.ErrorText, default(string)))
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				ProtoWriter.WriteString(obj.ErrorText, writer);
			}
		}

        /// <summary>
        /// Reads the claim-reward reply. Nested messages are read into whatever change objects obj
        /// already holds, and Error is checked against its allowed range.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject obj, ProtoReader reader)
        {
            int num;
			while ((num = reader.ReadFieldHeader())> 0)
			{
				switch (num)
				{
					case 1:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject(), reader);
						// The current nested value is passed to Read, so a repeated or split field
						// 1 merges into one InventoryChanges instead of replacing it.
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject tmp1 = obj.InventoryChanges;
						// StartSubItem limits the reader to the nested message's length. The
						// nested Read stops at that limit, and EndSubItem moves the outer reader
						// past it.
						SubItemToken token1 = ProtoReader.StartSubItem(reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val1 = Read(tmp1, reader);
						ProtoReader.EndSubItem(token1, reader);
						tmp1 = val1;
						// The nested Read returns an object even for an empty sub-item, so this
						// assignment takes effect whenever field 1 appears.
						if (tmp1 != null) obj.InventoryChanges = tmp1;
						break;
					case 2:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject(), reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject tmp2 = obj.QuestChanges;
						SubItemToken token2 = ProtoReader.StartSubItem(reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val2 = Read(tmp2, reader);
						ProtoReader.EndSubItem(token2, reader);
						tmp2 = val2;
						if (tmp2 != null) obj.QuestChanges = tmp2;
						break;
					case 3:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject(), reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject tmp3 = obj.SocialChanges;
						SubItemToken token3 = ProtoReader.StartSubItem(reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val3 = Read(tmp3, reader);
						ProtoReader.EndSubItem(token3, reader);
						tmp3 = val3;
						if (tmp3 != null) obj.SocialChanges = tmp3;
						break;
					case 4:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject(), reader);
						// Reads the wire integer first; it becomes an enum value only through the
						// explicit switch below.
						int enumVal1 = reader.ReadInt32();
						// The default here only seeds the variable. Any value outside 0 to 3
						// throws before the assignment is reached.
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError val4 = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError);
						switch(enumVal1)
						{
							case 0: val4 = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)0; break;
							case 1: val4 = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)1; break;
							case 2: val4 = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)2; break;
							case 3: val4 = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError)3; break;
							default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardError), enumVal1); break;
						}
						// Error is always assigned when field 4 is present, so a later field 4
						// overrides an earlier one.
						obj.Error = val4;
						break;
					case 5:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject(), reader);
						string temp5 = reader.ReadString();
						if (temp5 != null) obj.ErrorText = temp5;
						break;
					default:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject(), reader);
						reader.SkipField();
						break;
				}
			}
			if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ClaimTaskRewardSharedDataObject(), reader);
			return obj;
        }

        /// <summary>
        /// Writes the confirm-and-reward reply. Fields 1 to 5 follow the same layout as the
        /// claim-reward reply, and field 6 adds the scout targets to remove.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject), obj.GetType());
			{
				PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject tmp = obj.InventoryChanges;
				if (tmp != null)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(tmp, writer);
					Write(tmp, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			{
				PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject tmp = obj.QuestChanges;
				if (tmp != null)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(tmp, writer);
					Write(tmp, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			{
				PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject tmp = obj.SocialChanges;
				if (tmp != null)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(tmp, writer);
					Write(tmp, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			// A default Error (numeric 0) is omitted, just as in the claim-reward writer. Only
			// values 0 to 2 are accepted here.
			if (!PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject.Equals(obj.Error, default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError)))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				switch (obj.Error)
				{
					case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError)0: ProtoWriter.WriteInt32(0, writer); break;
					case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError)1: ProtoWriter.WriteInt32(1, writer); break;
					case (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError)2: ProtoWriter.WriteInt32(2, writer); break;
					// Any other numeric value of this enum throws instead of writing a number
					// outside the accepted range.
					default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.Error); break;
				}
			}
			if (!string.Equals(obj.ErrorText, default(string)))
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				ProtoWriter.WriteString(obj.ErrorText, writer);
			}
			{
				// The list is written unpacked: each element gets its own field 6 header and
				// sub-item. A null list and an empty list both produce no bytes, so the reader
				// cannot tell them apart.
				List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> tmp = obj.RemoveScoutTargets;
				if (tmp != null)
				{
					// The list's own enumerator is used inside a using block so it is disposed
					// when the loop ends.
					using (List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>.Enumerator en = tmp.GetEnumerator())
					{
						while (en.MoveNext())
						{
							PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject tmp2 = en.Current;
							ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
							SubItemToken token = ProtoWriter.StartSubItem(tmp2, writer);
							Write(tmp2, writer);
							ProtoWriter.EndSubItem(token, writer);
						}
					}
				}
			}
		}

        /// <summary>
        /// Reads the confirm-and-reward reply. Scout targets from consecutive field 6 entries are
        /// collected into one list.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject obj, ProtoReader reader)
        {
            int num;
			while ((num = reader.ReadFieldHeader())> 0)
			{
				switch (num)
				{
					case 1:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject(), reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject tmp1 = obj.InventoryChanges;
						SubItemToken token1 = ProtoReader.StartSubItem(reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject val1 = Read(tmp1, reader);
						ProtoReader.EndSubItem(token1, reader);
						tmp1 = val1;
						if (tmp1 != null) obj.InventoryChanges = tmp1;
						break;
					case 2:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject(), reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject tmp2 = obj.QuestChanges;
						SubItemToken token2 = ProtoReader.StartSubItem(reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject val2 = Read(tmp2, reader);
						ProtoReader.EndSubItem(token2, reader);
						tmp2 = val2;
						if (tmp2 != null) obj.QuestChanges = tmp2;
						break;
					case 3:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject(), reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject tmp3 = obj.SocialChanges;
						SubItemToken token3 = ProtoReader.StartSubItem(reader);
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject val3 = Read(tmp3, reader);
						ProtoReader.EndSubItem(token3, reader);
						tmp3 = val3;
						if (tmp3 != null) obj.SocialChanges = tmp3;
						break;
					case 4:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject(), reader);
						int enumVal1 = reader.ReadInt32();
						PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError val4 = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError);
						switch(enumVal1)
						{
							case 0: val4 = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError)0; break;
							case 1: val4 = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError)1; break;
							case 2: val4 = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError)2; break;
							// This enum accepts only 0 to 2; the writer rejects the same range,
							// so both sides fail on a value the other cannot map.
							default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestError), enumVal1); break;
						}
						obj.Error = val4;
						break;
					case 5:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject(), reader);
						string temp5 = reader.ReadString();
						if (temp5 != null) obj.ErrorText = temp5;
						break;
					case 6:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject(), reader);
						// tmp6_ keeps the reference the object held before reading, so the code
						// can later tell whether a new list had to be made.
						List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> tmp6 = obj.RemoveScoutTargets;
						List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject> tmp6_ = tmp6;
						// A list is created only when the object has none. Otherwise elements are
						// added to the existing list in place.
						if (tmp6 == null) tmp6 = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject>();
						// The current field number is saved so the do-while loop keeps reading
						// while the next header is field 6 again.
						int fieldNumber6 = reader.FieldNumber;
						do
						{
							SubItemToken token6 = ProtoReader.StartSubItem(reader);
							// Each element is read from a null start, so every scout target is a
							// fresh object and never merged into an earlier one.
							PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject val6 = Read((PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetSharedDataObject)null, reader);
							ProtoReader.EndSubItem(token6, reader);
							tmp6.Add(val6);
						}
						while (reader.TryReadFieldHeader(fieldNumber6));
						// If the elements went into the object's own list, no reassignment is
						// needed. Only a newly made list is stored. For example, a null
						// RemoveScoutTargets plus two field 6 entries assigns a new list of two,
						// while an existing list of one simply grows to three.
						tmp6_ = ((object)tmp6_ == (object)tmp6) ? null : tmp6;
						if (tmp6_ != null) obj.RemoveScoutTargets = tmp6_;
						break;
					default:
						if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject(), reader);
						reader.SkipField();
						break;
				}
			}
			// As with the other readers, a message with no fields still returns a new instance.
			if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.ConfirmAndRewardQuestSharedDataObject(), reader);
			return obj;
        }
    }
}
