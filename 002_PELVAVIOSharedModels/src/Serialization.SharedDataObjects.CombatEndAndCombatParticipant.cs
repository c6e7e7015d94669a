/*
 * Decodes a combat-end result and encodes and decodes a combat participant in the protobuf wire
 * format, using protobuf-net's reader and writer. Each Read method loops over field headers and
 * switches on the field number. It creates the target object only when the first field arrives or
 * when the input turns out empty, and it skips unknown numbers. Nested messages go through
 * StartSubItem/EndSubItem and recursive Read/Write overloads. Write emits each field only when it
 * is non-null or non-default, so Read leaves those members at their defaults. Field numbers in
 * Write and Read must stay in step.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : TypeModel
	{
		/// <summary>
		/// Merges the stream into the given instance, or into a new one if null. It always returns
		/// a non-null object, even when the message holds no fields.
		/// </summary>
		private static CombatEndSharedDataObject Read(CombatEndSharedDataObject value, ProtoReader reader)
		{
			// Receives the decoded enum for field 5, and only codes 0 through 4 are accepted.
			CombatEndError error = default(CombatEndError);
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				// Creating the object here, inside the loop, lets a caller-supplied instance be
				// filled in place. NoteObject registers a new instance with the reader.
				if (value == null)
				{
					value = new CombatEndSharedDataObject();
					ProtoReader.NoteObject(value, reader);
				}
				SubItemToken token;
				switch (field)
				{
					case 1:
					{
						// Passing the current InventoryChanges lets the nested Read merge into it.
						// The property is reassigned only when a non-null result comes back.
						InventoryChangesSharedDataObject existingInventoryChanges = value.InventoryChanges;
						token = ProtoReader.StartSubItem(reader);
						InventoryChangesSharedDataObject inventoryChanges = Read(existingInventoryChanges, reader);
						ProtoReader.EndSubItem(token, reader);
						if (inventoryChanges != null)
						{
							value.InventoryChanges = inventoryChanges;
						}
						break;
					}
					case 2:
					{
						QuestChangesSharedDataObject existingQuestChanges = value.QuestChanges;
						token = ProtoReader.StartSubItem(reader);
						QuestChangesSharedDataObject questChanges = Read(existingQuestChanges, reader);
						ProtoReader.EndSubItem(token, reader);
						if (questChanges != null)
						{
							value.QuestChanges = questChanges;
						}
						break;
					}
					case 3:
					{
						SocialChangesSharedDataObject existingSocialChanges = value.SocialChanges;
						token = ProtoReader.StartSubItem(reader);
						SocialChangesSharedDataObject socialChanges = Read(existingSocialChanges, reader);
						ProtoReader.EndSubItem(token, reader);
						if (socialChanges != null)
						{
							value.SocialChanges = socialChanges;
						}
						break;
					}
					case 4:
					{
						// Packed-free repeated field: the do-while consumes consecutive entries
						// tagged 4 with TryReadFieldHeader and appends each decoded drop. Three
						// adjacent field-4 entries yield three Adds in one pass. Non-adjacent
						// entries re-enter this case and append to the same list.
						List<LootDropResult> rawDrops = value.RawDrops;
						List<LootDropResult> rawDropsTarget = rawDrops ?? new List<LootDropResult>();
						int rawDropsField = reader.FieldNumber;
						do
						{
							token = ProtoReader.StartSubItem(reader);
							LootDropResult drop = Read((LootDropResult)null, reader);
							ProtoReader.EndSubItem(token, reader);
							rawDropsTarget.Add(drop);
						}
						while (reader.TryReadFieldHeader(rawDropsField));
						// A list is assigned only if none existed; an existing list was already
						// filled in place.
						if (rawDrops == null)
						{
							value.RawDrops = rawDropsTarget;
						}
						break;
					}
					case 5:
					{
						int errorValue = reader.ReadInt32();
						// A code such as 5, outside the 0–4 range, goes to the enum exception path
						// instead of being cast.
						if (errorValue >= 0 && errorValue <= 4)
						{
							error = (CombatEndError)errorValue;
						}
						else
						{
							reader.ThrowEnumException(typeof(CombatEndError), errorValue);
						}
						value.Error = error;
						break;
					}
					case 6:
					{
						string errorText = reader.ReadString();
						// A null read leaves any earlier ErrorText in place.
						if (errorText != null)
						{
							value.ErrorText = errorText;
						}
						break;
					}
					case 7:
						value.Victory = reader.ReadBoolean();
						break;
					case 8:
						value.HotspotIdToRemove = reader.ReadInt32();
						break;
					case 9:
					{
						// Same repeated-field pattern as RawDrops, but under field number 9.
						List<LootDropResult> bonusClanEgg = value.BonusClanEgg;
						List<LootDropResult> bonusClanEggTarget = bonusClanEgg ?? new List<LootDropResult>();
						int bonusClanEggField = reader.FieldNumber;
						do
						{
							token = ProtoReader.StartSubItem(reader);
							LootDropResult drop = Read((LootDropResult)null, reader);
							ProtoReader.EndSubItem(token, reader);
							bonusClanEggTarget.Add(drop);
						}
						while (reader.TryReadFieldHeader(bonusClanEggField));
						if (bonusClanEgg == null)
						{
							value.BonusClanEgg = bonusClanEggTarget;
						}
						break;
					}
					default:
						// Unrecognised field numbers are skipped, so messages carrying extra
						// fields still decode.
						reader.SkipField();
						break;
				}
			}
			// Reached only when the stream had no fields and no instance was supplied, which
			// yields an empty object.
			if (value == null)
			{
				value = new CombatEndSharedDataObject();
				ProtoReader.NoteObject(value, reader);
			}
			return value;
		}

		private static void Write(CombatParticipantSharedDataObject value, ProtoWriter writer)
		{
			// Only the exact type is accepted, because only its own fields are written here and a
			// subtype's extra data would be lost.
			if (value.GetType() != typeof(CombatParticipantSharedDataObject))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(CombatParticipantSharedDataObject), value.GetType());
			}
			string nameId = value.NameId;
			if (nameId != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(nameId, writer);
			}
			SerializedVector3 position = value.Position;
			SubItemToken token;
			// Nested vectors are length-delimited (WireType.String), so their bytes are bracketed
			// by StartSubItem/EndSubItem.
			if (position != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				token = ProtoWriter.StartSubItem(position, writer);
				Write(position, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			SerializedVector3 rotation = value.Rotation;
			if (rotation != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				token = ProtoWriter.StartSubItem(rotation, writer);
				Write(rotation, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			ParticipantType partType = value.PartType;
			// PartType 0 is omitted, and Read then leaves the default. Non-zero values must fall
			// in 0–2 to be written.
			if (partType != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				int partValue = (int)partType;
				if (partValue >= 0 && partValue <= 2)
				{
					ProtoWriter.WriteInt32(partValue, writer);
				}
				else
				{
					ProtoWriter.ThrowEnumException(writer, partType);
				}
			}
			List<LootDropResult> loot = value.Loot;
			if (loot != null)
			{
				// Each drop is written as a separate field-5 entry rather than as one packed
				// block. Read's do-while loop collects these entries back into a list.
				foreach (LootDropResult drop in loot)
				{
					ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
					token = ProtoWriter.StartSubItem(drop, writer);
					Write(drop, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			bool defeated = value.Defeated;
			// False is omitted, as is a Level of 0 below, because both match the defaults Read
			// leaves untouched.
			if (defeated)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
				ProtoWriter.WriteBoolean(defeated, writer);
			}
			int level = value.Level;
			if (level != 0)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
				ProtoWriter.WriteInt32(level, writer);
			}
			List<string> optionalParameter = value.OptionalParameter;
			if (optionalParameter != null)
			{
				// Each string becomes its own field-8 entry, mirroring the loop in Read.
				foreach (string parameter in optionalParameter)
				{
					ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
					ProtoWriter.WriteString(parameter, writer);
				}
			}
		}

		/// <summary>
		/// Mirror of the Write method above: it uses the same field numbers, wire shapes and enum
		/// range. Like the combat-end Read, it merges into a supplied instance or creates one
		/// lazily.
		/// </summary>
		private static CombatParticipantSharedDataObject Read(CombatParticipantSharedDataObject value, ProtoReader reader)
		{
			ParticipantType partType = default(ParticipantType);
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (value == null)
				{
					value = new CombatParticipantSharedDataObject();
					ProtoReader.NoteObject(value, reader);
				}
				SubItemToken token;
				switch (field)
				{
					case 1:
					{
						string nameId = reader.ReadString();
						if (nameId != null)
						{
							value.NameId = nameId;
						}
						break;
					}
					case 2:
					{
						SerializedVector3 existingPosition = value.Position;
						token = ProtoReader.StartSubItem(reader);
						SerializedVector3 position = Read(existingPosition, reader);
						ProtoReader.EndSubItem(token, reader);
						if (position != null)
						{
							value.Position = position;
						}
						break;
					}
					case 3:
					{
						SerializedVector3 existingRotation = value.Rotation;
						token = ProtoReader.StartSubItem(reader);
						SerializedVector3 rotation = Read(existingRotation, reader);
						ProtoReader.EndSubItem(token, reader);
						if (rotation != null)
						{
							value.Rotation = rotation;
						}
						break;
					}
					case 4:
					{
						int partValue = reader.ReadInt32();
						// Uses the same 0–2 bound that Write enforces, so a value Write would
						// reject is also rejected on read.
						if (partValue >= 0 && partValue <= 2)
						{
							partType = (ParticipantType)partValue;
						}
						else
						{
							reader.ThrowEnumException(typeof(ParticipantType), partValue);
						}
						value.PartType = partType;
						break;
					}
					case 5:
					{
						List<LootDropResult> loot = value.Loot;
						List<LootDropResult> lootTarget = loot ?? new List<LootDropResult>();
						int lootField = reader.FieldNumber;
						do
						{
							token = ProtoReader.StartSubItem(reader);
							LootDropResult drop = Read((LootDropResult)null, reader);
							ProtoReader.EndSubItem(token, reader);
							lootTarget.Add(drop);
						}
						while (reader.TryReadFieldHeader(lootField));
						if (loot == null)
						{
							value.Loot = lootTarget;
						}
						break;
					}
					case 6:
						value.Defeated = reader.ReadBoolean();
						break;
					case 7:
						value.Level = reader.ReadInt32();
						break;
					case 8:
					{
						List<string> optionalParameter = value.OptionalParameter;
						List<string> optionalParameterTarget = optionalParameter ?? new List<string>();
						int optionalParameterField = reader.FieldNumber;
						// Strings are read inline with no sub-item token, because they are plain
						// length-prefixed values and not nested messages.
						do
						{
							optionalParameterTarget.Add(reader.ReadString());
						}
						while (reader.TryReadFieldHeader(optionalParameterField));
						if (optionalParameter == null)
						{
							value.OptionalParameter = optionalParameterTarget;
						}
						break;
					}
					default:
						reader.SkipField();
						break;
				}
			}
			// An empty message with no supplied instance still produces a participant with default
			// members.
			if (value == null)
			{
				value = new CombatParticipantSharedDataObject();
				ProtoReader.NoteObject(value, reader);
			}
			return value;
		}
	}
}
