/*
 * Decodes a CampaignBalancingData from a protobuf-net field stream and encodes a LootBalancingData
 * into one, as part of the Serialization type model. Read loops over field headers and dispatches
 * on the field number. It creates the target object on the first field if none was passed in, then
 * merges each decoded value into it. Repeated fields are read as runs of headers that share one
 * number. Write emits any known subtype first, as a nested message under its own field number, and
 * then the base fields, leaving out values that equal their defaults.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization: TypeModel
    {
		/// <summary>
		/// The loop runs until ReadFieldHeader returns 0, which marks the end of the current
		/// message or sub-item. Fields may arrive in any order, and a later copy of a scalar field
		/// overwrites the earlier one.
		/// </summary>
		private static CampaignBalancingData Read(CampaignBalancingData obj, ProtoReader reader)
		{
			// Holds the most recently decoded template type. It is assigned to obj.TemplateType
			// once per field-3 record.
			CampaignTemplateType newTemplateType = default(CampaignTemplateType);
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				string text;
				switch (num)
				{
				case 1:
					// The object is created on the first field so that an instance passed in by
					// the caller is filled rather than replaced. NoteObject registers the new
					// instance with the reader for reference tracking, and every case repeats this
					// guard.
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData;
						obj = (campaignBalancingData = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData, reader);
					}
					text = reader.ReadString();
					// A null string leaves any value already on obj unchanged.
					if (text != null)
					{
						obj.NameId = text;
					}
					break;
				case 2:
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData2;
						obj = (campaignBalancingData2 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData2, reader);
					}
					text = reader.ReadString();
					if (text != null)
					{
						obj.AssetId = text;
					}
					break;
				case 3:
				{
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData3;
						obj = (campaignBalancingData3 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData3, reader);
					}
					// Maps wire values to enum members explicitly: 0 is None, 1 is Story and 2 is
					// Event. For example, a wire value of 2 sets Event. Any other value goes to
					// ThrowEnumException.
					int num2 = reader.ReadInt32();
					if (num2 != 0)
					{
						if (num2 != 1)
						{
							if (num2 != 2)
							{
								reader.ThrowEnumException(typeof(CampaignTemplateType), num2);
							}
							else
							{
								newTemplateType = CampaignTemplateType.Event;
							}
						}
						else
						{
							newTemplateType = CampaignTemplateType.Story;
						}
					}
					else
					{
						newTemplateType = CampaignTemplateType.None;
					}
					CampaignTemplateType campaignTemplateType = newTemplateType;
					newTemplateType = campaignTemplateType;
					obj.TemplateType = campaignTemplateType;
					break;
				}
				case 4:
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData4;
						obj = (campaignBalancingData4 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData4, reader);
					}
					text = reader.ReadString();
					if (text != null)
					{
						obj.QuestID = text;
					}
					break;
				case 5:
				{
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData5;
						obj = (campaignBalancingData5 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData5, reader);
					}
					// The existing list is kept so that new items are appended to it. `list`
					// remembers the original reference for the comparison after the loop.
					List<Requirement> requirements = obj.Requirements;
					List<Requirement> list = requirements;
					if (requirements == null)
					{
						requirements = new List<Requirement>();
					}
					// The field number is captured because repeated entries arrive as separate
					// records under the same number. TryReadFieldHeader moves on only while the
					// next header matches, so a run of three field-5 records yields three
					// Requirements.
					int num3 = reader.FieldNumber;
					do
					{
						// Each Requirement is a length-delimited sub-message. StartSubItem and
						// EndSubItem confine the nested Read to its bytes so that it stops at the
						// end of the entry.
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Requirement requirement = Serialization.Read((Requirement)null, reader);
						ProtoReader.EndSubItem(token, reader);
						requirements.Add(requirement);
					}
					while (reader.TryReadFieldHeader(num3));
					// The property is reassigned only when a new list was created. When the object
					// already had a list, the items were appended in place.
					list = ((list == requirements) ? null : requirements);
					if (list != null)
					{
						obj.Requirements = list;
					}
					break;
				}
				case 6:
				{
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData6;
						obj = (campaignBalancingData6 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData6, reader);
					}
					// The int64 value is stored as read, with no unit or date conversion.
					long num4 = reader.ReadInt64();
					obj.StartDate = num4;
					break;
				}
				case 7:
				{
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData7;
						obj = (campaignBalancingData7 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData7, reader);
					}
					// Field 7 is stored in EndData without conversion, in the same way as field 6.
					long num4 = reader.ReadInt64();
					obj.EndData = num4;
					break;
				}
				case 8:
				{
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData8;
						obj = (campaignBalancingData8 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData8, reader);
					}
					// Uses the same merge and run-reading pattern as field 5, but the elements are
					// plain strings read inline with no sub-item.
					List<string> content = obj.Content;
					List<string> list2 = content;
					if (content == null)
					{
						content = new List<string>();
					}
					int num3 = reader.FieldNumber;
					do
					{
						content.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(num3));
					list2 = ((list2 == content) ? null : content);
					if (list2 != null)
					{
						obj.Content = list2;
					}
					break;
				}
				case 9:
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData9;
						obj = (campaignBalancingData9 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData9, reader);
					}
					text = reader.ReadString();
					if (text != null)
					{
						obj.TrackingItem = text;
					}
					break;
				case 10:
				{
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData10;
						obj = (campaignBalancingData10 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData10, reader);
					}
					// Blocked scout positions follow the same append-or-create pattern as Content.
					List<string> blockedScoutPositions = obj.BlockedScoutPositions;
					List<string> list3 = blockedScoutPositions;
					if (blockedScoutPositions == null)
					{
						blockedScoutPositions = new List<string>();
					}
					int num3 = reader.FieldNumber;
					do
					{
						blockedScoutPositions.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(num3));
					list3 = ((list3 == blockedScoutPositions) ? null : blockedScoutPositions);
					if (list3 != null)
					{
						obj.BlockedScoutPositions = list3;
					}
					break;
				}
				case 11:
				{
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData11;
						obj = (campaignBalancingData11 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData11, reader);
					}
					// Dialog triggers are reused or created in the same way as the lists above.
					Dictionary<DialogTrigger, string> dialogTriggers = obj.DialogTriggers;
					Dictionary<DialogTrigger, string> dictionary = dialogTriggers;
					if (dialogTriggers == null)
					{
						dialogTriggers = new Dictionary<DialogTrigger, string>();
					}
					int num3 = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// Each dictionary entry is a sub-message holding a key and a value,
						// decoded by the KeyValuePair overload. Dictionary.Add throws on a key
						// that is already present, so the same trigger appearing twice in the
						// stream, or one already in an existing dictionary, makes the read fail.
						KeyValuePair<DialogTrigger, string> pair = Serialization.Read(default(KeyValuePair<DialogTrigger, string>), reader);
						ProtoReader.EndSubItem(token, reader);
						dialogTriggers.Add(pair.Key, pair.Value);
					}
					while (reader.TryReadFieldHeader(num3));
					dictionary = ((dictionary == dialogTriggers) ? null : dialogTriggers);
					if (dictionary != null)
					{
						obj.DialogTriggers = dictionary;
					}
					break;
				}
				case 12:
				{
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData12;
						obj = (campaignBalancingData12 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData12, reader);
					}
					// A zero on the wire is still assigned, because only fields that are present
					// reach this case.
					int zoneIndex = reader.ReadInt32();
					obj.ZoneIndex = zoneIndex;
					break;
				}
				// Unknown field numbers are skipped, so data that carries extra fields can still
				// be read.
				default:
					if (obj == null)
					{
						CampaignBalancingData campaignBalancingData13;
						obj = (campaignBalancingData13 = new CampaignBalancingData());
						ProtoReader.NoteObject(campaignBalancingData13, reader);
					}
					reader.SkipField();
					break;
				}
			}
			// An empty message still produces an instance, so the caller never receives null from
			// this method.
			if (obj == null)
			{
				CampaignBalancingData campaignBalancingData14;
				obj = (campaignBalancingData14 = new CampaignBalancingData());
				ProtoReader.NoteObject(campaignBalancingData14, reader);
			}
			return obj;
		}

		/// <summary>
		/// The subtype goes out first, as a nested message under field 10 to 14. It is followed by
		/// the base fields of the same object in the outer message. An object whose exact type is
		/// LootBalancingData writes no subtype block, and any other derived type is rejected by
		/// ThrowUnexpectedSubtype.
		/// </summary>
		private static void Write(LootBalancingData obj, ProtoWriter dest)
		{
			EggLootBalancingData eggLootBalancingData = obj as EggLootBalancingData;
			if (obj is EggLootBalancingData)
			{
				ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
				// The subtype's own fields are bracketed as a length-delimited sub-item, so that a
				// reader can tell where they end.
				SubItemToken token = ProtoWriter.StartSubItem(null, dest);
				Serialization.Write(eggLootBalancingData, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			else
			{
				ChestLootBalancingData chestLootBalancingData = obj as ChestLootBalancingData;
				if (obj is ChestLootBalancingData)
				{
					ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
					SubItemToken token2 = ProtoWriter.StartSubItem(null, dest);
					Serialization.Write(chestLootBalancingData, dest);
					ProtoWriter.EndSubItem(token2, dest);
				}
				else
				{
					CoinLootBalancingData coinLootBalancingData = obj as CoinLootBalancingData;
					if (obj is CoinLootBalancingData)
					{
						ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
						SubItemToken token3 = ProtoWriter.StartSubItem(null, dest);
						Serialization.Write(coinLootBalancingData, dest);
						ProtoWriter.EndSubItem(token3, dest);
					}
					else
					{
						GachaLootBalancingData gachaLootBalancingData = obj as GachaLootBalancingData;
						if (obj is GachaLootBalancingData)
						{
							ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
							SubItemToken token4 = ProtoWriter.StartSubItem(null, dest);
							Serialization.Write(gachaLootBalancingData, dest);
							ProtoWriter.EndSubItem(token4, dest);
						}
						else
						{
							CombatLootBalancingData combatLootBalancingData = obj as CombatLootBalancingData;
							if (obj is CombatLootBalancingData)
							{
								ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
								SubItemToken token5 = ProtoWriter.StartSubItem(null, dest);
								Serialization.Write(combatLootBalancingData, dest);
								ProtoWriter.EndSubItem(token5, dest);
							}
							else if (obj.GetType() != typeof(LootBalancingData))
							{
								TypeModel.ThrowUnexpectedSubtype(typeof(LootBalancingData), obj.GetType());
							}
						}
					}
				}
			}
			// Null strings are left out. A reader then keeps its own default for the field.
			if (obj.NameId != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				ProtoWriter.WriteString(obj.NameId, dest);
			}
			// Each entry is written with its own field-2 header and sub-item. This gives an
			// unpacked repeated field, one record per LootTableEntry in list order.
			if (obj.Content != null)
			{
				using (List<LootTableEntry>.Enumerator enumerator = obj.Content.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						LootTableEntry entry = enumerator.Current;
						ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
						SubItemToken token6 = ProtoWriter.StartSubItem(entry, dest);
						Serialization.Write(entry, dest);
						ProtoWriter.EndSubItem(token6, dest);
					}
				}
			}
			LootTableType type = obj.Type;
			// Weighted is the default and is never written. The Weighted case inside the
			// switch therefore cannot run from here. The switch fixes the wire numbers: Inventory is
			// 1, Percent 2, LevelBasedContainers 3. Reordering the enum must not change these
			// numbers.
			if (type != LootTableType.Weighted)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				switch (type)
				{
				case LootTableType.Weighted:
					ProtoWriter.WriteInt32(0, dest);
					break;
				case LootTableType.Inventory:
					ProtoWriter.WriteInt32(1, dest);
					break;
				case LootTableType.Percent:
					ProtoWriter.WriteInt32(2, dest);
					break;
				case LootTableType.LevelBasedContainers:
					ProtoWriter.WriteInt32(3, dest);
					break;
				default:
					ProtoWriter.ThrowEnumException(dest, type);
					break;
				}
			}
			// A null ContainerItemId writes nothing for field 4.
			if (obj.ContainerItemId != null)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				ProtoWriter.WriteString(obj.ContainerItemId, dest);
			}
			// Zero is the default and is omitted, so a reader sees the same value whether or not
			// field 5 was written.
			int overrideLevel = obj.OverrideLevel;
			if (overrideLevel != 0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
				ProtoWriter.WriteInt32(overrideLevel, dest);
			}
			// The float is written as Fixed32, four bytes. Both 0f and -0f compare equal to 0f
			// here, so neither is written.
			float scalingPercentPerLevel = obj.ScalingPercentPerLevel;
			if (scalingPercentPerLevel != 0f)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(scalingPercentPerLevel, dest);
			}
			// Uses the same skip-default-then-map pattern as Type.
			LootTableScalingType lootTableScalingType = obj.LootTableScalingType;
			if (lootTableScalingType != LootTableScalingType.None)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
				// The wire numbers are LevelBased 1 and Fixed 2. None is the default and is
				// skipped above.
				switch (lootTableScalingType)
				{
				case LootTableScalingType.None:
					ProtoWriter.WriteInt32(0, dest);
					break;
				case LootTableScalingType.LevelBased:
					ProtoWriter.WriteInt32(1, dest);
					break;
				case LootTableScalingType.Fixed:
					ProtoWriter.WriteInt32(2, dest);
					break;
				default:
					ProtoWriter.ThrowEnumException(dest, lootTableScalingType);
					break;
				}
			}
			// Loot is the default and is omitted. The switch fixes the wire numbers 1 to 12 in
			// declaration order from Gacha to Town, so reordering the enum must not change them.
			EquipmentSource overrideEquipmentSource = obj.OverrideEquipmentSource;
			if (overrideEquipmentSource != EquipmentSource.Loot)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
				switch (overrideEquipmentSource)
				{
				case EquipmentSource.Loot:
					ProtoWriter.WriteInt32(0, dest);
					break;
				case EquipmentSource.Gacha:
					ProtoWriter.WriteInt32(1, dest);
					break;
				case EquipmentSource.PremiumGacha:
					ProtoWriter.WriteInt32(2, dest);
					break;
				case EquipmentSource.NoValue:
					ProtoWriter.WriteInt32(3, dest);
					break;
				case EquipmentSource.BoostedCombatLoot:
					ProtoWriter.WriteInt32(4, dest);
					break;
				case EquipmentSource.ForcedShinyGold:
					ProtoWriter.WriteInt32(5, dest);
					break;
				case EquipmentSource.ForcedShinyXp:
					ProtoWriter.WriteInt32(6, dest);
					break;
				case EquipmentSource.BufferMessage:
					ProtoWriter.WriteInt32(7, dest);
					break;
				case EquipmentSource.Dataconfig:
					ProtoWriter.WriteInt32(8, dest);
					break;
				case EquipmentSource.FallbackPlayer:
					ProtoWriter.WriteInt32(9, dest);
					break;
				case EquipmentSource.newHatchable:
					ProtoWriter.WriteInt32(10, dest);
					break;
				case EquipmentSource.Reward:
					ProtoWriter.WriteInt32(11, dest);
					break;
				case EquipmentSource.Town:
					ProtoWriter.WriteInt32(12, dest);
					break;
				default:
					// A value outside the listed members, such as one cast from an unlisted
					// integer, raises an enum exception instead of writing a number.
					ProtoWriter.ThrowEnumException(dest, overrideEquipmentSource);
					break;
				}
			}
		}
    }
}
