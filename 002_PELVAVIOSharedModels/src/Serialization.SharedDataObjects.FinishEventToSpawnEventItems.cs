/*
 * Converts three event-request result objects to and from the protobuf wire format through
 * protobuf-net's ProtoReader and ProtoWriter. It reads FinishEventSharedDataObject, writes and
 * reads JoinEventSharedDataObject, and writes SpawnEventItemsSharedDataObject. Each reader loops
 * over field headers until the current message ends and switches on the field number. It creates
 * and registers the target object on first need and hands nested messages to other Read overloads
 * between StartSubItem and EndSubItem. Each writer skips null references and zero numbers and
 * enums, so a matching reader leaves those members untouched. Enum fields are translated case by
 * case in both directions, and numbers outside those cases throw.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : TypeModel
	{
		/// <summary>
		/// Fills value, or a new object when value is null, from fields 1 to 17 of the current
		/// message and returns it, never null. Fields already on a passed-in object are kept unless
		/// the stream carries them. Unknown field numbers are skipped rather than rejected.
		/// </summary>
		private static FinishEventSharedDataObject Read(FinishEventSharedDataObject value, ProtoReader source)
		{
			// Holds the last decoded error for field 4 and is copied to value.Error only when
			// field 4 appears, so a message without field 4 leaves Error as it was.
			FinishEventRequestError finishEventRequestError = default(FinishEventRequestError);
			// ReadFieldHeader returns 0 at the end of the message, or of the nested sub-item when
			// this is called inside one, and that ends the loop.
			while (source.ReadFieldHeader() > 0)
			{
				int num = source.FieldNumber;
				SubItemToken token;
				string text;
				switch (num)
				{
				// The object is still created for an unknown field, so a message holding only
				// unknown fields yields a registered instance instead of a late one from the
				// fallback after the loop.
				default:
					if (value == null)
					{
						FinishEventSharedDataObject emptyValue = new FinishEventSharedDataObject();
						// Each creation point registers the new instance with the reader before
						// any field is assigned to it.
						ProtoReader.NoteObject(emptyValue, source);
						value = emptyValue;
					}
					source.SkipField();
					break;
				case 1:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// The current InventoryChanges is passed in, so a second field 1 in the same
					// message merges into the object built by the first rather than replacing it.
					InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
					// StartSubItem bounds the reader to the length-prefixed nested message.
					// EndSubItem must get the same token afterwards to close that bound and go
					// back to the outer message.
					token = ProtoReader.StartSubItem(source);
					InventoryChangesSharedDataObject readInventoryChanges = Read(inventoryChanges, source);
					ProtoReader.EndSubItem(token, source);
					// Because the nested Read returns a non-null object, this guard only matters
					// when it returns the same instance, in which case the setter is just called
					// again with it.
					if (readInventoryChanges != null)
					{
						value.InventoryChanges = readInventoryChanges;
					}
					break;
				}
				case 2:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// Field 2 follows the same merge-into-existing pattern as field 1, for
					// QuestChanges.
					QuestChangesSharedDataObject questChanges = value.QuestChanges;
					token = ProtoReader.StartSubItem(source);
					QuestChangesSharedDataObject readQuestChanges = Read(questChanges, source);
					ProtoReader.EndSubItem(token, source);
					if (readQuestChanges != null)
					{
						value.QuestChanges = readQuestChanges;
					}
					break;
				}
				case 3:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					SocialChangesSharedDataObject socialChanges = value.SocialChanges;
					token = ProtoReader.StartSubItem(source);
					SocialChangesSharedDataObject readSocialChanges = Read(socialChanges, source);
					ProtoReader.EndSubItem(token, source);
					if (readSocialChanges != null)
					{
						value.SocialChanges = readSocialChanges;
					}
					break;
				}
				case 4:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// Only wire values 0 to 5 are accepted; any other number throws, so adding a
					// FinishEventRequestError member needs a matching case here to stay readable.
					int enumValue = source.ReadInt32();
					switch (enumValue)
					{
					case 0:
						finishEventRequestError = FinishEventRequestError.None;
						break;
					case 1:
						finishEventRequestError = FinishEventRequestError.EventNotOver;
						break;
					case 2:
						finishEventRequestError = FinishEventRequestError.EventNotExisting;
						break;
					case 3:
						finishEventRequestError = FinishEventRequestError.EventFetchCompetitorsFailed;
						break;
					case 4:
						finishEventRequestError = FinishEventRequestError.EventFetchCompetitorsScoresFailed;
						break;
					case 5:
						finishEventRequestError = FinishEventRequestError.UsersJoinedEventBiggerThanServerUsersJoined;
						break;
					default:
						source.ThrowEnumException(typeof(FinishEventRequestError), enumValue);
						break;
					}
					// Reached only for wire values 0 to 5, because ThrowEnumException throws for
					// every other value.
					value.Error = finishEventRequestError;
					break;
				}
				case 5:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// A null from ReadString leaves any existing ErrorText in place. An empty
					// string replaces it.
					text = source.ReadString();
					if (text != null)
					{
						value.ErrorText = text;
					}
					break;
				}
				case 6:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					text = source.ReadString();
					if (text != null)
					{
						value.ResolvedEventSetupNameId = text;
					}
					break;
				}
				case 7:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					text = source.ReadString();
					if (text != null)
					{
						value.OwnGroupId = text;
					}
					break;
				}
				case 8:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					text = source.ReadString();
					if (text != null)
					{
						value.OtherGroupId = text;
					}
					break;
				}
				case 9:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// Scalar fields are overwritten, so if field 9 repeats, the last OwnRank in
					// the stream wins.
					value.OwnRank = source.ReadInt32();
					break;
				}
				case 10:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// Field 10 is a repeated message. Each element carries its own header, and the
					// do-while takes as many back-to-back elements as share that field number.
					List<LootDropResult> list = value.OwnRawDrops;
					List<LootDropResult> original = list;
					// Captured before the loop because TryReadFieldHeader compares each following
					// header against this number.
					int fieldNumber = source.FieldNumber;
					if (list == null)
					{
						// A missing list is replaced by a new one. An existing list gets the new
						// elements appended in place, after whatever it already held.
						list = new List<LootDropResult>();
					}
					do
					{
						List<LootDropResult> target = list;
						token = ProtoReader.StartSubItem(source);
						// Passing null makes each element a fresh LootDropResult, so separate
						// elements are never merged into one another.
						LootDropResult lootDropResult = Read((LootDropResult)null, source);
						ProtoReader.EndSubItem(token, source);
						target.Add(lootDropResult);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// original ends up non-null only when a new list was built. The setter then
					// runs just in that case, and an existing list, already filled in place, is
					// not reassigned.
					original = ((original == list) ? null : list);
					if (original != null)
					{
						value.OwnRawDrops = original;
					}
					break;
				}
				case 11:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// Same collection handling as field 10, applied to OtherRawDrops.
					List<LootDropResult> list = value.OtherRawDrops;
					List<LootDropResult> original = list;
					int fieldNumber = source.FieldNumber;
					if (list == null)
					{
						list = new List<LootDropResult>();
					}
					do
					{
						List<LootDropResult> target = list;
						token = ProtoReader.StartSubItem(source);
						LootDropResult lootDropResult = Read((LootDropResult)null, source);
						ProtoReader.EndSubItem(token, source);
						target.Add(lootDropResult);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					original = ((original == list) ? null : list);
					if (original != null)
					{
						value.OtherRawDrops = original;
					}
					break;
				}
				case 12:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					value.OtherRank = source.ReadInt32();
					break;
				}
				case 13:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// OwnGroupMembers, like the change objects, is read into its existing instance
					// when one is present.
					LeaderboardScores ownGroupMembers = value.OwnGroupMembers;
					token = ProtoReader.StartSubItem(source);
					LeaderboardScores readScores = Read(ownGroupMembers, source);
					ProtoReader.EndSubItem(token, source);
					if (readScores != null)
					{
						value.OwnGroupMembers = readScores;
					}
					break;
				}
				case 14:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					LeaderboardScores otherGroupMembers = value.OtherGroupMembers;
					token = ProtoReader.StartSubItem(source);
					LeaderboardScores readScores = Read(otherGroupMembers, source);
					ProtoReader.EndSubItem(token, source);
					if (readScores != null)
					{
						value.OtherGroupMembers = readScores;
					}
					break;
				}
				case 15:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// Unlike the single-string fields, each ReadString result is added without a
					// null check, and repeated runs of field 15 append to the same list.
					List<string> list = value.EventQuestsToRemove;
					List<string> original = list;
					int fieldNumber = source.FieldNumber;
					if (list == null)
					{
						list = new List<string>();
					}
					do
					{
						list.Add(source.ReadString());
					}
					while (source.TryReadFieldHeader(fieldNumber));
					original = ((original == list) ? null : list);
					if (original != null)
					{
						value.EventQuestsToRemove = original;
					}
					break;
				}
				case 16:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					text = source.ReadString();
					if (text != null)
					{
						value.CurrentEventQuestsAssociatedEventId = text;
					}
					break;
				}
				case 17:
				{
					if (value == null)
					{
						FinishEventSharedDataObject newValue = new FinishEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					text = source.ReadString();
					if (text != null)
					{
						value.JoinedEventSetupNameId = text;
					}
					break;
				}
				}
			}
			// An empty message, or one read with no fields at all, still returns a new registered
			// object rather than null.
			if (value == null)
			{
				FinishEventSharedDataObject result = new FinishEventSharedDataObject();
				ProtoReader.NoteObject(result, source);
				value = result;
			}
			return value;
		}

		/// <summary>
		/// Writes a JoinEventSharedDataObject as fields 1 to 6 in ascending order, matching the
		/// field numbers the JoinEvent reader below switches on. A subclass instance is rejected by
		/// the exact type check before anything is written.
		/// </summary>
		private static void Write(JoinEventSharedDataObject value, ProtoWriter source)
		{
			if (value.GetType() != typeof(JoinEventSharedDataObject))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(JoinEventSharedDataObject), value.GetType());
			}
			InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
			if (inventoryChanges != null)
			{
				// Nested objects use the length-delimited wire type. StartSubItem and EndSubItem
				// surround the nested Write so the byte length can be written as the prefix.
				ProtoWriter.WriteFieldHeader(1, WireType.String, source);
				SubItemToken token = ProtoWriter.StartSubItem(inventoryChanges, source);
				Write(inventoryChanges, source);
				ProtoWriter.EndSubItem(token, source);
			}
			QuestChangesSharedDataObject questChanges = value.QuestChanges;
			if (questChanges != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, source);
				SubItemToken token = ProtoWriter.StartSubItem(questChanges, source);
				Write(questChanges, source);
				ProtoWriter.EndSubItem(token, source);
			}
			SocialChangesSharedDataObject socialChanges = value.SocialChanges;
			if (socialChanges != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, source);
				SubItemToken token = ProtoWriter.StartSubItem(socialChanges, source);
				Write(socialChanges, source);
				ProtoWriter.EndSubItem(token, source);
			}
			JoinEventRequestError error = value.Error;
			// An Error whose underlying value is 0 is not written at all, so a reader keeps its
			// own Error for it.
			if (error != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, source);
				switch (error)
				{
				case JoinEventRequestError.None:
					ProtoWriter.WriteInt32(0, source);
					break;
				case JoinEventRequestError.EventNotRunning:
					ProtoWriter.WriteInt32(1, source);
					break;
				case JoinEventRequestError.EventNotExisting:
					ProtoWriter.WriteInt32(2, source);
					break;
				case JoinEventRequestError.AlreadyJoinedEvent:
					ProtoWriter.WriteInt32(3, source);
					break;
				case JoinEventRequestError.MinimumEventPointThresholdNotReached:
					ProtoWriter.WriteInt32(4, source);
					break;
				// Any enum value outside the five known members throws instead of writing an
				// undefined number the reader would reject.
				default:
					ProtoWriter.ThrowEnumException(source, error);
					break;
				}
			}
			string errorText = value.ErrorText;
			// Only null omits field 5. An empty ErrorText is still written as a zero-length
			// string.
			if (errorText != null)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, source);
				ProtoWriter.WriteString(errorText, source);
			}
			string joinedEventSetupNameId = value.JoinedEventSetupNameId;
			if (joinedEventSetupNameId != null)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.String, source);
				ProtoWriter.WriteString(joinedEventSetupNameId, source);
			}
		}

		/// <summary>
		/// Mirrors the JoinEvent writer: fields 1 to 3 merge into existing change objects, field 4
		/// decodes the error, fields 5 and 6 are strings, and other numbers are skipped.
		/// </summary>
		private static JoinEventSharedDataObject Read(JoinEventSharedDataObject value, ProtoReader source)
		{
			// Plays the same role as the local in the FinishEvent reader: it is applied to
			// value.Error only when field 4 is read.
			JoinEventRequestError joinEventRequestError = default(JoinEventRequestError);
			while (source.ReadFieldHeader() > 0)
			{
				int num = source.FieldNumber;
				SubItemToken token;
				string text;
				switch (num)
				{
				default:
					if (value == null)
					{
						JoinEventSharedDataObject emptyValue = new JoinEventSharedDataObject();
						ProtoReader.NoteObject(emptyValue, source);
						value = emptyValue;
					}
					source.SkipField();
					break;
				case 1:
				{
					if (value == null)
					{
						JoinEventSharedDataObject newValue = new JoinEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// Field 1 is read into the existing InventoryChanges when there is one, the
					// same merge as in the FinishEvent reader.
					InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
					token = ProtoReader.StartSubItem(source);
					InventoryChangesSharedDataObject readInventoryChanges = Read(inventoryChanges, source);
					ProtoReader.EndSubItem(token, source);
					if (readInventoryChanges != null)
					{
						value.InventoryChanges = readInventoryChanges;
					}
					break;
				}
				case 2:
				{
					if (value == null)
					{
						JoinEventSharedDataObject newValue = new JoinEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					QuestChangesSharedDataObject questChanges = value.QuestChanges;
					token = ProtoReader.StartSubItem(source);
					QuestChangesSharedDataObject readQuestChanges = Read(questChanges, source);
					ProtoReader.EndSubItem(token, source);
					if (readQuestChanges != null)
					{
						value.QuestChanges = readQuestChanges;
					}
					break;
				}
				case 3:
				{
					if (value == null)
					{
						JoinEventSharedDataObject newValue = new JoinEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					SocialChangesSharedDataObject socialChanges = value.SocialChanges;
					token = ProtoReader.StartSubItem(source);
					SocialChangesSharedDataObject readSocialChanges = Read(socialChanges, source);
					ProtoReader.EndSubItem(token, source);
					if (readSocialChanges != null)
					{
						value.SocialChanges = readSocialChanges;
					}
					break;
				}
				case 4:
				{
					if (value == null)
					{
						JoinEventSharedDataObject newValue = new JoinEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// Wire values 0 to 4 map to JoinEventRequestError; anything else throws, so
					// this switch must match the one in the writer.
					int enumValue = source.ReadInt32();
					switch (enumValue)
					{
					case 0:
						joinEventRequestError = JoinEventRequestError.None;
						break;
					case 1:
						joinEventRequestError = JoinEventRequestError.EventNotRunning;
						break;
					case 2:
						joinEventRequestError = JoinEventRequestError.EventNotExisting;
						break;
					case 3:
						joinEventRequestError = JoinEventRequestError.AlreadyJoinedEvent;
						break;
					case 4:
						joinEventRequestError = JoinEventRequestError.MinimumEventPointThresholdNotReached;
						break;
					default:
						source.ThrowEnumException(typeof(JoinEventRequestError), enumValue);
						break;
					}
					// Reached only for wire values 0 to 4.
					value.Error = joinEventRequestError;
					break;
				}
				case 5:
				{
					if (value == null)
					{
						JoinEventSharedDataObject newValue = new JoinEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					// A null from ReadString leaves any existing ErrorText in place.
					text = source.ReadString();
					if (text != null)
					{
						value.ErrorText = text;
					}
					break;
				}
				case 6:
				{
					if (value == null)
					{
						JoinEventSharedDataObject newValue = new JoinEventSharedDataObject();
						ProtoReader.NoteObject(newValue, source);
						value = newValue;
					}
					text = source.ReadString();
					if (text != null)
					{
						value.JoinedEventSetupNameId = text;
					}
					break;
				}
				}
			}
			// With no fields read, a fresh registered JoinEventSharedDataObject is returned rather
			// than null.
			if (value == null)
			{
				JoinEventSharedDataObject result = new JoinEventSharedDataObject();
				ProtoReader.NoteObject(result, source);
				value = result;
			}
			return value;
		}

		/// <summary>
		/// Writes a SpawnEventItemsSharedDataObject, rejecting subclasses the same way. Its
		/// numbering differs from the join and finish objects: error and text take fields 1 and 2,
		/// the three change objects 3 to 5, and the four item counts 6 to 9.
		/// </summary>
		private static void Write(SpawnEventItemsSharedDataObject value, ProtoWriter source)
		{
			if (value.GetType() != typeof(SpawnEventItemsSharedDataObject))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(SpawnEventItemsSharedDataObject), value.GetType());
			}
			SpawnEventItemsRequestError error = value.Error;
			// As in the join writer, an error with underlying value 0 is left off the wire
			// entirely.
			if (error != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, source);
				switch (error)
				{
				case SpawnEventItemsRequestError.None:
					ProtoWriter.WriteInt32(0, source);
					break;
				case SpawnEventItemsRequestError.NoEventRunning:
					ProtoWriter.WriteInt32(1, source);
					break;
				// Only None and NoEventRunning have wire numbers; any other value
				// throws.
				default:
					ProtoWriter.ThrowEnumException(source, error);
					break;
				}
			}
			string errorText = value.ErrorText;
			// Only a null ErrorText is omitted. An empty string is written.
			if (errorText != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, source);
				ProtoWriter.WriteString(errorText, source);
			}
			InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
			// The three change objects follow the same null-skip and length-prefixed nesting as in
			// the join writer, under fields 3, 4 and 5.
			if (inventoryChanges != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, source);
				SubItemToken token = ProtoWriter.StartSubItem(inventoryChanges, source);
				Write(inventoryChanges, source);
				ProtoWriter.EndSubItem(token, source);
			}
			QuestChangesSharedDataObject questChanges = value.QuestChanges;
			if (questChanges != null)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, source);
				SubItemToken token = ProtoWriter.StartSubItem(questChanges, source);
				Write(questChanges, source);
				ProtoWriter.EndSubItem(token, source);
			}
			SocialChangesSharedDataObject socialChanges = value.SocialChanges;
			if (socialChanges != null)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, source);
				SubItemToken token = ProtoWriter.StartSubItem(socialChanges, source);
				Write(socialChanges, source);
				ProtoWriter.EndSubItem(token, source);
			}
			// Each count is written only when non-zero, as a varint under its own header. For
			// TownItemsToAdd = 3 that is the header byte 48 ((6 << 3) | 0), then the byte 3. A
			// count of 0 produces no bytes, so a reader falls back to its default for it.
			int townItemsToAdd = value.TownItemsToAdd;
			if (townItemsToAdd != 0)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, source);
				ProtoWriter.WriteInt32(townItemsToAdd, source);
			}
			// WriteInt32 sign-extends a negative count to 64 bits, so a negative value costs ten
			// varint bytes instead of one or two.
			int townItemsToRemove = value.TownItemsToRemove;
			if (townItemsToRemove != 0)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, source);
				ProtoWriter.WriteInt32(townItemsToRemove, source);
			}
			int islandItemsToAdd = value.IslandItemsToAdd;
			if (islandItemsToAdd != 0)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, source);
				ProtoWriter.WriteInt32(islandItemsToAdd, source);
			}
			// Field 9 is the last field written. Any new member would need a number above 9, or an
			// unused one, to avoid clashing with these.
			int islandItemsToRemove = value.IslandItemsToRemove;
			if (islandItemsToRemove != 0)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.Variant, source);
				ProtoWriter.WriteInt32(islandItemsToRemove, source);
			}
		}
	}
}
