/*
 * Converts game enums, and pairs keyed by them, to and from protobuf integers using explicit
 * switch tables, as part of a hand-built protobuf-net type model. Each enum Write emits field 1 as
 * a varint and each enum Read turns a varint back into a member. A number with no table entry
 * makes the code throw, so both directions of a type must list the same number-to-member pairs.
 * The KeyValuePair overloads write the key as field 1 and the value as field 2. They read both
 * back in a field-header loop that accepts either order and skips unknown fields. Overloads are
 * picked by parameter type, which is why each Read also takes a value argument.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
		/// <summary>
		/// Encodes a CombatTableType as field 1 with the varint taken from the table below. For
		/// example, PvP goes out as tag byte 0x08 followed by 0x02.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.CombatTableType value, ProtoWriter dest)
		{
			// The header goes out before the switch. When the member is unknown, the header is
			// already in dest by the time the exception is raised.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			// The wire number comes from this table, not from casting the member to int. Changing
			// the enum's own numeric values therefore does not change the bytes written.
			switch(value)
			{
				case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Hidden: ProtoWriter.WriteInt32((int)0, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Random: ProtoWriter.WriteInt32((int)1, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.PvP: ProtoWriter.WriteInt32((int)2, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.EventBased: ProtoWriter.WriteInt32((int)3, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.QuestBased: ProtoWriter.WriteInt32((int)4, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Dungeon: ProtoWriter.WriteInt32((int)5, dest); break;
				// Any value not named above, such as a number cast into the enum, ends the write
				// with a protobuf-net exception instead of writing an arbitrary integer.
				default: ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes a CombatTableType from the current varint. The value argument is never read; it
		/// only selects this overload. The caller must already have consumed the field header,
		/// because this method calls ReadInt32 directly.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.BalancingData.CombatTableType Read(PELVAVIO.Shared.vLatest.BalancingData.CombatTableType value, ProtoReader source)
		{
			// result starts as the enum default. Each successful case overwrites it, and the
			// default case throws, so the starting value is never returned.
			PELVAVIO.Shared.vLatest.BalancingData.CombatTableType result = default(PELVAVIO.Shared.vLatest.BalancingData.CombatTableType);int num = source.ReadInt32();
			switch(num)
			{
				case ((int)0): result = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Hidden; break;
				case ((int)1): result = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Random; break;
				case ((int)2): result = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.PvP; break;
				case ((int)3): result = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.EventBased; break;
				case ((int)4): result = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.QuestBased; break;
				case ((int)5): result = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Dungeon; break;
				// Accepts exactly 0..5. For example, 6 or -1 raises an exception that aborts the
				// surrounding read.
				default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.CombatTableType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes one dictionary entry as a small message: the CharacterSizeType key as field 1,
		/// then the int value as field 2. For example, LargePig with value 3 becomes 08 66 10 03,
		/// since 102 is 0x66 and the field-2 varint tag is 0x10.
		/// </summary>
		private static void Write(KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int> value, ProtoWriter dest)
		{
			// The key is read out once so that the switch and the exception both see the same
			// value.
			PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType key = value.Key;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch(key)
			{
				// The wire numbers form two bands, 0..4 and 100..105, with nothing in between.
				// Both bands fit in a single varint byte because every number is below 128.
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Small: ProtoWriter.WriteInt32((int)0, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Regular: ProtoWriter.WriteInt32((int)1, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Strong: ProtoWriter.WriteInt32((int)2, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Fat: ProtoWriter.WriteInt32((int)3, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Tall: ProtoWriter.WriteInt32((int)4, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.SmallPig: ProtoWriter.WriteInt32((int)100, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.MediumPig: ProtoWriter.WriteInt32((int)101, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.LargePig: ProtoWriter.WriteInt32((int)102, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.HugePig: ProtoWriter.WriteInt32((int)103, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Custom: ProtoWriter.WriteInt32((int)104, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Undefined: ProtoWriter.WriteInt32((int)105, dest); break;
				default: ProtoWriter.ThrowEnumException(dest, key); break;
			}
			// The int value is written unconditionally, so an entry whose value is 0 still carries
			// field 2 on the wire.
			int value2 = value.Value;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(value2, dest);
		}
		/// <summary>
		/// Decodes one entry written by the matching Write. It starts from the incoming value's key
		/// and value, so a field absent from the stream keeps whatever the caller passed in rather
		/// than falling back to zero.
		/// </summary>
		private static KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int> Read(KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int> value, ProtoReader source)
		{
			PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType key = value.Key;
			int num = value.Value;
			int fieldNumber;
			// ReadFieldHeader returns 0 at the end of the entry's sub-message, which ends the
			// loop. Fields may therefore arrive in any order.
			while((fieldNumber = source.ReadFieldHeader()) > 0)
			{
				switch(fieldNumber)
				{
					case 1:
					{
						// The raw number is mapped back through the same two-band table the writer
						// uses. For example, 101 becomes MediumPig.
						int num2 = source.ReadInt32();PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType result = default(PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType);
						switch(num2)
						{
							case ((int)0): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Small; break;
							case ((int)1): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Regular; break;
							case ((int)2): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Strong; break;
							case ((int)3): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Fat; break;
							case ((int)4): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Tall; break;
							case ((int)100): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.SmallPig; break;
							case ((int)101): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.MediumPig; break;
							case ((int)102): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.LargePig; break;
							case ((int)103): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.HugePig; break;
							case ((int)104): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Custom; break;
							case ((int)105): result = PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Undefined; break;
							// Any number not in the table, including 5..99 and anything above 105,
							// raises an exception and aborts the whole read.
							default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType), num2); break;
						}
						// If field 1 appears more than once, each occurrence overwrites key, so
						// the last one wins.
						key = result;
					}
					break;
					case 2:
						// The value is taken as a plain Int32 with no range check. A repeated
						// field 2 likewise leaves the last value read.
						num = source.ReadInt32();
						break;
					default:
						// Unknown field numbers are skipped instead of rejected, so entries with
						// extra fields still decode.
						source.SkipField();
						break;
				}
			}
			// The pair is rebuilt because KeyValuePair is immutable. The result combines the
			// decoded fields with the seeded ones for anything not present.
			value = new KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int>(key, num);
			return value;
		}
		/// <summary>
		/// Encodes a LootTableType as field 1 using the table 0..3, in the same pattern as the
		/// other enum writers here.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.Generic.LootTableType value, ProtoWriter dest)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch(value)
			{
				case PELVAVIO.Shared.vLatest.Generic.LootTableType.Weighted: ProtoWriter.WriteInt32((int)0, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.LootTableType.Inventory: ProtoWriter.WriteInt32((int)1, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.LootTableType.Percent: ProtoWriter.WriteInt32((int)2, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.LootTableType.LevelBasedContainers: ProtoWriter.WriteInt32((int)3, dest); break;
				default: ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes a LootTableType from a varint the caller has positioned on. Only 0..3 map to
		/// members, and the value argument is not used.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.Generic.LootTableType Read(PELVAVIO.Shared.vLatest.Generic.LootTableType value, ProtoReader source)
		{
			PELVAVIO.Shared.vLatest.Generic.LootTableType result = default(PELVAVIO.Shared.vLatest.Generic.LootTableType);int num = source.ReadInt32();
			switch(num)
			{
				case ((int)0): result = PELVAVIO.Shared.vLatest.Generic.LootTableType.Weighted; break;
				case ((int)1): result = PELVAVIO.Shared.vLatest.Generic.LootTableType.Inventory; break;
				case ((int)2): result = PELVAVIO.Shared.vLatest.Generic.LootTableType.Percent; break;
				case ((int)3): result = PELVAVIO.Shared.vLatest.Generic.LootTableType.LevelBasedContainers; break;
				// For example, 4 has no member, so the read throws instead of returning Weighted.
				default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.LootTableType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes a CampaignTemplateType as field 1. None is written explicitly as 0, not omitted,
		/// so it still produces a header and a byte.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType value, ProtoWriter dest)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch(value)
			{
				case PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType.None: ProtoWriter.WriteInt32((int)0, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType.Story: ProtoWriter.WriteInt32((int)1, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType.Event: ProtoWriter.WriteInt32((int)2, dest); break;
				default: ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes a CampaignTemplateType. Only 0, 1 and 2 are accepted, and the header must
		/// already have been consumed by the caller.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType Read(PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType value, ProtoReader source)
		{
			PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType result = default(PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType);int num = source.ReadInt32();
			switch(num)
			{
				case ((int)0): result = PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType.None; break;
				case ((int)1): result = PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType.Story; break;
				case ((int)2): result = PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType.Event; break;
				default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes one DialogTrigger-to-string entry: the key as varint field 1, and the string as
		/// length-delimited field 2 only when it is not null. For example, EnterTown with "hi"
		/// gives 08 0A 12 02 68 69.
		/// </summary>
		private static void Write(KeyValuePair<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> value, ProtoWriter dest)
		{
			PELVAVIO.Shared.vLatest.Generic.DialogTrigger key = value.Key;
			// The trigger table runs 0..15 with no gaps, and it must stay in step with the
			// reader's table below.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch(key)
			{
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.StartCombat: ProtoWriter.WriteInt32((int)0, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EndCombat: ProtoWriter.WriteInt32((int)1, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnCampaign: ProtoWriter.WriteInt32((int)2, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EndSpawnCampaign: ProtoWriter.WriteInt32((int)3, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishCampaign: ProtoWriter.WriteInt32((int)4, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot: ProtoWriter.WriteInt32((int)5, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishHotspot: ProtoWriter.WriteInt32((int)6, dest); break;
				// Wire numbers stay consecutive even where the member names jump. For example,
				// SpawnQuest is 7, not 10, so a member's name does not tell you its wire
				// number.
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnQuest: ProtoWriter.WriteInt32((int)7, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishQuest: ProtoWriter.WriteInt32((int)8, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.TalkToNpc: ProtoWriter.WriteInt32((int)9, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EnterTown: ProtoWriter.WriteInt32((int)10, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapScene: ProtoWriter.WriteInt32((int)11, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.Quest_Chapter_FullyUnlocked: ProtoWriter.WriteInt32((int)12, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.Quest_Step_Finished: ProtoWriter.WriteInt32((int)13, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapHotspotStoryLock: ProtoWriter.WriteInt32((int)14, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapMarkerFirstTouched: ProtoWriter.WriteInt32((int)15, dest); break;
				// An unlisted trigger throws after field 1's header has already been written.
				default: ProtoWriter.ThrowEnumException(dest, key); break;
			}
			string value2 = value.Value;
			// A null value writes no field 2 at all, so the entry carries only its key. An empty
			// string, by contrast, is written as field 2 with length 0.
			if(value2 != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);ProtoWriter.WriteString(value2, dest);
			}
		}
		/// <summary>
		/// Decodes one DialogTrigger-to-string entry. Like the CharacterSizeType reader, it seeds
		/// key and text from the passed-in pair, so an entry without field 2 keeps the incoming
		/// text, which may be null.
		/// </summary>
		private static KeyValuePair<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> Read(KeyValuePair<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> value, ProtoReader source)
		{
			PELVAVIO.Shared.vLatest.Generic.DialogTrigger key = value.Key;
			string text = value.Value;
			int fieldNumber;
			// The loop ends when ReadFieldHeader returns 0 at the end of the entry, and it accepts
			// fields in either order.
			while((fieldNumber = source.ReadFieldHeader()) > 0)
			{
				switch(fieldNumber)
				{
					case 1:
					{
						// The number is translated through the same 0..15 table the writer uses.
						// For example, 13 becomes Quest_Step_Finished.
						int num = source.ReadInt32();PELVAVIO.Shared.vLatest.Generic.DialogTrigger result = default(PELVAVIO.Shared.vLatest.Generic.DialogTrigger);
						switch(num)
						{
							case ((int)0): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.StartCombat; break;
							case ((int)1): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EndCombat; break;
							case ((int)2): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnCampaign; break;
							case ((int)3): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EndSpawnCampaign; break;
							case ((int)4): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishCampaign; break;
							case ((int)5): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot; break;
							case ((int)6): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishHotspot; break;
							case ((int)7): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnQuest; break;
							case ((int)8): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.FinishQuest; break;
							case ((int)9): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.TalkToNpc; break;
							case ((int)10): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EnterTown; break;
							case ((int)11): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapScene; break;
							case ((int)12): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.Quest_Chapter_FullyUnlocked; break;
							case ((int)13): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.Quest_Step_Finished; break;
							case ((int)14): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapHotspotStoryLock; break;
							case ((int)15): result = PELVAVIO.Shared.vLatest.Generic.DialogTrigger.MapMarkerFirstTouched; break;
							// Any trigger number outside 0..15 throws and ends the whole read, not
							// only this entry.
							default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.DialogTrigger), num); break;
						}
						key = result;
					}
					break;
					case 2:
					{
						// The text is replaced only when ReadString yields a non-null string.
						// Otherwise text keeps its seeded value.
						string text2 = source.ReadString();
						if(text2 != null)
						{
							text = text2;
						}
					}
					break;
					default:
						// Unknown field numbers are skipped so that extra fields do not break
						// decoding.
						source.SkipField();
						break;
				}
			}
			// Rebuilds the pair from the decoded key and text, with either part falling back to
			// the seed if its field never appeared.
			value = new KeyValuePair<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string>(key, text);
			return value;
		}
		/// <summary>
		/// Encodes a LootTableScalingType as field 1 using 0..2.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType value, ProtoWriter dest)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch(value)
			{
				case PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType.None: ProtoWriter.WriteInt32((int)0, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType.LevelBased: ProtoWriter.WriteInt32((int)1, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType.Fixed: ProtoWriter.WriteInt32((int)2, dest); break;
				default: ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes a LootTableScalingType from the current varint. Only 0, 1 and 2 are accepted,
		/// and the value argument is not used.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType Read(PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType value, ProtoReader source)
		{
			PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType result = default(PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType);int num = source.ReadInt32();
			switch(num)
			{
				case ((int)0): result = PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType.None; break;
				case ((int)1): result = PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType.LevelBased; break;
				case ((int)2): result = PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType.Fixed; break;
				default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes an EquipmentSource as field 1 using the 0..12 table.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.Generic.EquipmentSource value, ProtoWriter dest)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch(value)
			{
				// Loot maps to 0, which is also what default(EquipmentSource) produces in the Read
				// method. A stray default therefore reads back as Loot, not as an error.
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot: ProtoWriter.WriteInt32((int)0, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Gacha: ProtoWriter.WriteInt32((int)1, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.PremiumGacha: ProtoWriter.WriteInt32((int)2, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue: ProtoWriter.WriteInt32((int)3, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BoostedCombatLoot: ProtoWriter.WriteInt32((int)4, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyGold: ProtoWriter.WriteInt32((int)5, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyXp: ProtoWriter.WriteInt32((int)6, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BufferMessage: ProtoWriter.WriteInt32((int)7, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Dataconfig: ProtoWriter.WriteInt32((int)8, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.FallbackPlayer: ProtoWriter.WriteInt32((int)9, dest); break;
				// The member spelled newHatchable is written as 10 like any other entry. The
				// reader below must map 10 back to the same member.
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.newHatchable: ProtoWriter.WriteInt32((int)10, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Reward: ProtoWriter.WriteInt32((int)11, dest); break;
				case PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Town: ProtoWriter.WriteInt32((int)12, dest); break;
				default: ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes an EquipmentSource. It accepts exactly 0..12, throws on anything else, and
		/// expects the field header to have been read already by the caller.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.Generic.EquipmentSource Read(PELVAVIO.Shared.vLatest.Generic.EquipmentSource value, ProtoReader source)
		{
			PELVAVIO.Shared.vLatest.Generic.EquipmentSource result = default(PELVAVIO.Shared.vLatest.Generic.EquipmentSource);int num = source.ReadInt32();
			switch(num)
			{
				case ((int)0): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot; break;
				case ((int)1): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Gacha; break;
				case ((int)2): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.PremiumGacha; break;
				case ((int)3): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue; break;
				case ((int)4): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BoostedCombatLoot; break;
				case ((int)5): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyGold; break;
				case ((int)6): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyXp; break;
				case ((int)7): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BufferMessage; break;
				case ((int)8): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Dataconfig; break;
				case ((int)9): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.FallbackPlayer; break;
				case ((int)10): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.newHatchable; break;
				case ((int)11): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Reward; break;
				case ((int)12): result = PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Town; break;
				// For example, 13 or a negative number throws an exception here.
				default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.EquipmentSource), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes a BehaviourTriggers value as field 1. The table has 32 entries numbered 0..31,
		/// so every number stays below 128 and fits in one varint byte.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers value, ProtoWriter dest)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch(value)
			{
				// Attack is an ordinary member with wire number 0; it is written and read like
				// any other value and is not treated as a rejection.
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.Attack: ProtoWriter.WriteInt32((int)0, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.AttackFinished: ProtoWriter.WriteInt32((int)1, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetHit: ProtoWriter.WriteInt32((int)2, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetCriticalHit: ProtoWriter.WriteInt32((int)3, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.DealHit: ProtoWriter.WriteInt32((int)4, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.DealCriticalHit: ProtoWriter.WriteInt32((int)5, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetFrontImpact: ProtoWriter.WriteInt32((int)6, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetBackImpact: ProtoWriter.WriteInt32((int)7, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.KO: ProtoWriter.WriteInt32((int)8, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.KOTumble: ProtoWriter.WriteInt32((int)9, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OtherKO: ProtoWriter.WriteInt32((int)10, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.CombatStart: ProtoWriter.WriteInt32((int)11, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.PigTurn: ProtoWriter.WriteInt32((int)12, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.PropCollision: ProtoWriter.WriteInt32((int)13, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.PigCollision: ProtoWriter.WriteInt32((int)14, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.SpectatorCollision: ProtoWriter.WriteInt32((int)15, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.Fusion: ProtoWriter.WriteInt32((int)16, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.DealAnyHit: ProtoWriter.WriteInt32((int)17, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetAnyHit: ProtoWriter.WriteInt32((int)18, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnExecute: ProtoWriter.WriteInt32((int)19, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnAdd: ProtoWriter.WriteInt32((int)20, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.EndOfTurn: ProtoWriter.WriteInt32((int)21, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.WhileTerminating: ProtoWriter.WriteInt32((int)22, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.BeginningOfTurn: ProtoWriter.WriteInt32((int)23, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.ApplicationTimerTick: ProtoWriter.WriteInt32((int)24, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnDeflected: ProtoWriter.WriteInt32((int)25, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.EnemyTurnStart: ProtoWriter.WriteInt32((int)26, dest); break;
				// None is 27 on the wire, not 0. A trigger read as 0 therefore comes back as
				// Attack, never as None.
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.None: ProtoWriter.WriteInt32((int)27, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.FLOCKER_FOCUSED: ProtoWriter.WriteInt32((int)28, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.MAIN: ProtoWriter.WriteInt32((int)29, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OPPONENT: ProtoWriter.WriteInt32((int)30, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.FLOCKER_TURN: ProtoWriter.WriteInt32((int)31, dest); break;
				default: ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
		/// <summary>
		/// Decodes a BehaviourTriggers value from the current varint, which the caller must already
		/// be positioned on. The value argument is not consulted.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers Read(PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers value, ProtoReader source)
		{
			// result starts at the enum default. A valid number always replaces it, and an invalid
			// one throws, so that default never escapes.
			PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers result = default(PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers);int num = source.ReadInt32();
			switch(num)
			{
				case ((int)0): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.Attack; break;
				case ((int)1): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.AttackFinished; break;
				case ((int)2): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetHit; break;
				case ((int)3): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetCriticalHit; break;
				case ((int)4): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.DealHit; break;
				case ((int)5): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.DealCriticalHit; break;
				case ((int)6): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetFrontImpact; break;
				case ((int)7): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetBackImpact; break;
				case ((int)8): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.KO; break;
				case ((int)9): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.KOTumble; break;
				case ((int)10): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OtherKO; break;
				case ((int)11): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.CombatStart; break;
				case ((int)12): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.PigTurn; break;
				case ((int)13): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.PropCollision; break;
				case ((int)14): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.PigCollision; break;
				case ((int)15): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.SpectatorCollision; break;
				case ((int)16): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.Fusion; break;
				case ((int)17): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.DealAnyHit; break;
				case ((int)18): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.GetAnyHit; break;
				case ((int)19): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnExecute; break;
				case ((int)20): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnAdd; break;
				case ((int)21): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.EndOfTurn; break;
				case ((int)22): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.WhileTerminating; break;
				case ((int)23): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.BeginningOfTurn; break;
				case ((int)24): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.ApplicationTimerTick; break;
				case ((int)25): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OnDeflected; break;
				case ((int)26): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.EnemyTurnStart; break;
				// 27 maps back to None, mirroring the writer. Keeping both tables identical is
				// what makes a value round-trip unchanged.
				case ((int)27): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.None; break;
				case ((int)28): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.FLOCKER_FOCUSED; break;
				case ((int)29): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.MAIN; break;
				case ((int)30): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.OPPONENT; break;
				case ((int)31): result = PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.FLOCKER_TURN; break;
				// Accepts exactly 0..31. Anything else raises an exception.
				default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers), num); break;
			}
			return result;
		}
		/// <summary>
		/// Encodes a SkillTypes value as field 1 using 0..3, following the same header-then-switch
		/// pattern as the other enum writers.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.SkillTypes value, ProtoWriter dest)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			switch(value)
			{
				case PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Active: ProtoWriter.WriteInt32((int)0, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Passive: ProtoWriter.WriteInt32((int)1, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Special: ProtoWriter.WriteInt32((int)2, dest); break;
				case PELVAVIO.Shared.vLatest.BalancingData.SkillTypes.Environment: ProtoWriter.WriteInt32((int)3, dest); break;
				// Any SkillTypes value outside Active, Passive, Special and Environment throws
				// after the header has been written.
				default: ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}
	}
}
