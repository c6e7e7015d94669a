/*
 * Hand-written protobuf serialization for balancing records: a partial TypeModel holds static
 * Write and Read methods per record type, which protobuf-net's ProtoWriter and ProtoReader drive
 * field by field. Each Write emits only non-default values, each under a fixed field number and
 * wire type. Each Read loops over field headers and merges them into the instance it is given,
 * creating one when it gets null. The field numbers and enum wire numbers in a Write must match
 * those in its paired Read, because stored data is read back only through that mapping. Field
 * numbers the Read does not handle are skipped, not rejected.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.Models
{
	public sealed partial class Serialization : TypeModel
	{
		/// <summary>
		/// Reads fields 1 to 4 into NameId, RarityStars, EvolutionState and EvolutionMaterialCost.
		/// When a non-null instance is passed in, fields are merged into it, and properties missing
		/// from the stream keep their values. For example, with RarityStars already 3 and a stream
		/// that holds only field 1, NameId is replaced and RarityStars stays 3.
		/// </summary>
		private static EvolutionProgressionBalancingData Read(EvolutionProgressionBalancingData a, ProtoReader b)
		{
			int num;
			// ReadFieldHeader returns zero at the end of the message, which ends the loop; any
			// positive number is the next field's number.
			while ((num = b.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					// The instance is created on the first field and registered with the reader
					// through NoteObject before any property is set. Each case repeats this check
					// because any field may come first.
					if (a == null)
					{
						EvolutionProgressionBalancingData evolutionProgressionBalancingData = new EvolutionProgressionBalancingData();
						ProtoReader.NoteObject(evolutionProgressionBalancingData, b);
						a = evolutionProgressionBalancingData;
					}
					string text = b.ReadString();
					// A null from ReadString leaves NameId unchanged, so an existing name is not
					// cleared.
					if (text != null)
					{
						a.NameId = text;
						continue;
					}
					continue;
				}
				case 2:
				{
					if (a == null)
					{
						EvolutionProgressionBalancingData evolutionProgressionBalancingData2 = new EvolutionProgressionBalancingData();
						ProtoReader.NoteObject(evolutionProgressionBalancingData2, b);
						a = evolutionProgressionBalancingData2;
					}
					// Each occurrence assigns the property, so if a field number appears twice the
					// last value wins.
					int rarityStars = b.ReadInt32();
					a.RarityStars = rarityStars;
					continue;
				}
				case 3:
				{
					if (a == null)
					{
						EvolutionProgressionBalancingData evolutionProgressionBalancingData3 = new EvolutionProgressionBalancingData();
						ProtoReader.NoteObject(evolutionProgressionBalancingData3, b);
						a = evolutionProgressionBalancingData3;
					}
					int evolutionState = b.ReadInt32();
					a.EvolutionState = evolutionState;
					continue;
				}
				case 4:
				{
					if (a == null)
					{
						EvolutionProgressionBalancingData evolutionProgressionBalancingData4 = new EvolutionProgressionBalancingData();
						ProtoReader.NoteObject(evolutionProgressionBalancingData4, b);
						a = evolutionProgressionBalancingData4;
					}
					int evolutionMaterialCost = b.ReadInt32();
					a.EvolutionMaterialCost = evolutionMaterialCost;
					continue;
				}
				}
				// Field numbers without a case end up here. The instance is still created, so a
				// message made only of unknown fields yields a default object, not null.
				if (a == null)
				{
					EvolutionProgressionBalancingData evolutionProgressionBalancingData5 = new EvolutionProgressionBalancingData();
					ProtoReader.NoteObject(evolutionProgressionBalancingData5, b);
					a = evolutionProgressionBalancingData5;
				}
				b.SkipField();
			}
			// An empty message never enters the loop, so this creates a default instance. This
			// Read therefore never returns null.
			if (a == null)
			{
				EvolutionProgressionBalancingData evolutionProgressionBalancingData6 = new EvolutionProgressionBalancingData();
				ProtoReader.NoteObject(evolutionProgressionBalancingData6, b);
				a = evolutionProgressionBalancingData6;
			}
			return a;
		}

		/// <summary>
		/// Writes no fields of its own; its only step compares the argument's runtime type with the
		/// interface type and calls ThrowUnexpectedSubtype when they differ.
		/// </summary>
		private static void Write(vLatest.Logic.Interfaces.IInventoryItemBalancingData a, ProtoWriter b)
		{
			if (a.GetType() != typeof(vLatest.Logic.Interfaces.IInventoryItemBalancingData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(vLatest.Logic.Interfaces.IInventoryItemBalancingData), a.GetType());
			}
		}

		/// <summary>
		/// No instance of the interface can be created here. When a is null,
		/// ThrowCannotCreateInstance is reached on the first header or at the end of the message.
		/// With a non-null argument, every field is skipped and the same object is returned
		/// unchanged.
		/// </summary>
		private static vLatest.Logic.Interfaces.IInventoryItemBalancingData Read(vLatest.Logic.Interfaces.IInventoryItemBalancingData a, ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				if (a == null)
				{
					TypeModel.ThrowCannotCreateInstance(typeof(vLatest.Logic.Interfaces.IInventoryItemBalancingData));
					a = null;
				}
				b.SkipField();
			}
			if (a == null)
			{
				TypeModel.ThrowCannotCreateInstance(typeof(vLatest.Logic.Interfaces.IInventoryItemBalancingData));
				a = null;
			}
			return a;
		}

		/// <summary>
		/// Fields equal to their default are left out: null strings, zero integers, 0f, Small
		/// and Male. A round trip then gives the same values only if the record's initial values
		/// are those defaults.
		/// </summary>
		private static void Write(FlockerBalancingData a, ProtoWriter b)
		{
			// Only the exact type passes; an instance of a derived class is reported through
			// ThrowUnexpectedSubtype rather than being written as the base type.
			if (a.GetType() != typeof(FlockerBalancingData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(FlockerBalancingData), a.GetType());
			}
			// Fields go out in ascending number order from 1 to 22. Numbers 13 and 18 are never
			// written.
			string nameId = a.NameId;
			if (nameId != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, b);
				ProtoWriter.WriteString(nameId, b);
			}
			int evolutionState = a.EvolutionState;
			if (evolutionState != 0)
			{
				// Integers are written as varints through WriteInt32; a negative value such as -1
				// takes ten bytes on the wire, while small positive values take one.
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
				ProtoWriter.WriteInt32(evolutionState, b);
			}
			List<string> evolvableFlockersList = a.EvolvableFlockersList;
			// A null list and an empty list both write nothing, so on reading the target keeps
			// whatever list it already holds.
			if (evolvableFlockersList != null)
			{
				using (List<string>.Enumerator enumerator = evolvableFlockersList.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						string text = enumerator.Current;
						// Every element gets its own header with field number 3; the Read gathers
						// consecutive headers of the same number into one list. Element order is
						// kept.
						ProtoWriter.WriteFieldHeader(3, WireType.String, b);
						ProtoWriter.WriteString(text, b);
					}
				}
			}
			List<string> requiredSupertrainers = a.RequiredSupertrainers;
			// Handled the same way as field 3, but under field number 4.
			if (requiredSupertrainers != null)
			{
				using (List<string>.Enumerator enumerator2 = requiredSupertrainers.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						string text2 = enumerator2.Current;
						ProtoWriter.WriteFieldHeader(4, WireType.String, b);
						ProtoWriter.WriteString(text2, b);
					}
				}
			}
			int rarityStars = a.RarityStars;
			if (rarityStars != 0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
				ProtoWriter.WriteInt32(rarityStars, b);
			}
			string progressionType = a.ProgressionType;
			if (progressionType != null)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.String, b);
				ProtoWriter.WriteString(progressionType, b);
			}
			string fuseValueType = a.FuseValueType;
			if (fuseValueType != null)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.String, b);
				ProtoWriter.WriteString(fuseValueType, b);
			}
			int healthContribution = a.HealthContribution;
			if (healthContribution != 0)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, b);
				ProtoWriter.WriteInt32(healthContribution, b);
			}
			string combatSkill = a.CombatSkill;
			if (combatSkill != null)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.String, b);
				ProtoWriter.WriteString(combatSkill, b);
			}
			int baseDamage = a.BaseDamage;
			if (baseDamage != 0)
			{
				ProtoWriter.WriteFieldHeader(10, WireType.Variant, b);
				ProtoWriter.WriteInt32(baseDamage, b);
			}
			float bounceFactor = a.BounceFactor;
			// Written as a four-byte Fixed32 value. Since -0f compares equal to 0f, negative zero
			// is also left out, while NaN compares unequal and is written.
			if (bounceFactor != 0f)
			{
				ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, b);
				ProtoWriter.WriteSingle(bounceFactor, b);
			}
			string combatLeaderSkill = a.CombatLeaderSkill;
			if (combatLeaderSkill != null)
			{
				ProtoWriter.WriteFieldHeader(12, WireType.String, b);
				ProtoWriter.WriteString(combatLeaderSkill, b);
			}
			// Field 13 is not used, so the numbering jumps from 12 to 14.
			string assetBaseId = a.AssetBaseId;
			if (assetBaseId != null)
			{
				ProtoWriter.WriteFieldHeader(14, WireType.String, b);
				ProtoWriter.WriteString(assetBaseId, b);
			}
			string locaBaseId = a.LocaBaseId;
			if (locaBaseId != null)
			{
				ProtoWriter.WriteFieldHeader(15, WireType.String, b);
				ProtoWriter.WriteString(locaBaseId, b);
			}
			// Small maps to 0, which is the default, so it is never written. A reader that
			// finds no field 16 leaves the property at its initial value. The switch keeps the
			// explicit number for each member, so the wire value does not depend on the member
			// order in the enum.
			CharacterSizeType characterSize = a.CharacterSize;
			if (characterSize != CharacterSizeType.Small)
			{
				ProtoWriter.WriteFieldHeader(16, WireType.Variant, b);
				switch (characterSize)
				{
				case CharacterSizeType.Small:
					ProtoWriter.WriteInt32(0, b);
					break;
				case CharacterSizeType.Regular:
					ProtoWriter.WriteInt32(1, b);
					break;
				case CharacterSizeType.Strong:
					ProtoWriter.WriteInt32(2, b);
					break;
				case CharacterSizeType.Fat:
					ProtoWriter.WriteInt32(3, b);
					break;
				case CharacterSizeType.Tall:
					ProtoWriter.WriteInt32(4, b);
					break;
				// The special sizes use 100 to 105. Read must map these same numbers back, or
				// stored data will load as the wrong size or throw.
				case CharacterSizeType.SmallPig:
					ProtoWriter.WriteInt32(100, b);
					break;
				case CharacterSizeType.MediumPig:
					ProtoWriter.WriteInt32(101, b);
					break;
				case CharacterSizeType.LargePig:
					ProtoWriter.WriteInt32(102, b);
					break;
				case CharacterSizeType.HugePig:
					ProtoWriter.WriteInt32(103, b);
					break;
				case CharacterSizeType.Custom:
					ProtoWriter.WriteInt32(104, b);
					break;
				case CharacterSizeType.Undefined:
					ProtoWriter.WriteInt32(105, b);
					break;
				default:
					// A value that matches no listed member, such as an int cast to
					// CharacterSizeType, makes ThrowEnumException run after the field header has
					// been written.
					ProtoWriter.ThrowEnumException(b, characterSize);
					break;
				}
			}
			string birdType = a.BirdType;
			if (birdType != null)
			{
				ProtoWriter.WriteFieldHeader(17, WireType.String, b);
				ProtoWriter.WriteString(birdType, b);
			}
			// Field 18 is not used, so the numbering jumps from 17 to 19.
			int sortPriority = a.SortPriority;
			if (sortPriority != 0)
			{
				ProtoWriter.WriteFieldHeader(19, WireType.Variant, b);
				ProtoWriter.WriteInt32(sortPriority, b);
			}
			int collectionId = a.CollectionId;
			if (collectionId != 0)
			{
				ProtoWriter.WriteFieldHeader(20, WireType.Variant, b);
				ProtoWriter.WriteInt32(collectionId, b);
			}
			// Male is the default and is left out, so only Female, written as 1, appears on the
			// wire.
			FlockerGender gender = a.Gender;
			if (gender != FlockerGender.Male)
			{
				ProtoWriter.WriteFieldHeader(21, WireType.Variant, b);
				FlockerGender flockerGender = gender;
				if (flockerGender != FlockerGender.Male)
				{
					if (flockerGender != FlockerGender.Female)
					{
						// Any value that is neither Male nor Female, for example a cast int 2,
						// goes to ThrowEnumException.
						ProtoWriter.ThrowEnumException(b, gender);
					}
					else
					{
						ProtoWriter.WriteInt32(1, b);
					}
				}
				else
				{
					ProtoWriter.WriteInt32(0, b);
				}
			}
			string voiceType = a.VoiceType;
			if (voiceType != null)
			{
				ProtoWriter.WriteFieldHeader(22, WireType.String, b);
				ProtoWriter.WriteString(voiceType, b);
			}
		}

		/// <summary>
		/// The mirror of the Write above. The same lazy creation and merge rules hold for every
		/// field. Fields 13 and 18, and any number above 22, are skipped.
		/// </summary>
		private static FlockerBalancingData Read(FlockerBalancingData a, ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData, b);
						a = flockerBalancingData;
					}
					string text = b.ReadString();
					if (text != null)
					{
						a.NameId = text;
						continue;
					}
					continue;
				}
				case 2:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData2 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData2, b);
						a = flockerBalancingData2;
					}
					int evolutionState = b.ReadInt32();
					a.EvolutionState = evolutionState;
					continue;
				}
				case 3:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData3 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData3, b);
						a = flockerBalancingData3;
					}
					// An existing list is reused and extended, not replaced. For example, if
					// EvolvableFlockersList already holds ["a"] and the stream carries field 3
					// twice with "b" and "c", the result is ["a","b","c"] in the same list object.
					List<string> list = a.EvolvableFlockersList;
					List<string> list2 = list;
					if (list == null)
					{
						list = new List<string>();
					}
					// The current field number is saved so that TryReadFieldHeader consumes only
					// the headers that directly follow with the same number. The first header that
					// differs is left for the outer loop.
					int fieldNumber = b.FieldNumber;
					do
					{
						list.Add(b.ReadString());
					}
					while (b.TryReadFieldHeader(fieldNumber));
					// The setter is called only when a new list had to be made; when the existing
					// list was extended in place, the comparison yields null and nothing is
					// assigned. If field 3 shows up again later in the stream, that pass appends
					// to the list assigned here.
					list2 = ((list2 == list) ? null : list);
					if (list2 != null)
					{
						a.EvolvableFlockersList = list2;
						continue;
					}
					continue;
				}
				case 4:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData4 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData4, b);
						a = flockerBalancingData4;
					}
					// Same pattern as field 3, applied to RequiredSupertrainers.
					List<string> list3 = a.RequiredSupertrainers;
					List<string> list4 = list3;
					if (list3 == null)
					{
						list3 = new List<string>();
					}
					int fieldNumber2 = b.FieldNumber;
					do
					{
						list3.Add(b.ReadString());
					}
					while (b.TryReadFieldHeader(fieldNumber2));
					list4 = ((list4 == list3) ? null : list3);
					if (list4 != null)
					{
						a.RequiredSupertrainers = list4;
						continue;
					}
					continue;
				}
				case 5:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData5 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData5, b);
						a = flockerBalancingData5;
					}
					int rarityStars = b.ReadInt32();
					a.RarityStars = rarityStars;
					continue;
				}
				case 6:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData6 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData6, b);
						a = flockerBalancingData6;
					}
					string text2 = b.ReadString();
					if (text2 != null)
					{
						a.ProgressionType = text2;
						continue;
					}
					continue;
				}
				case 7:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData7 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData7, b);
						a = flockerBalancingData7;
					}
					string text3 = b.ReadString();
					if (text3 != null)
					{
						a.FuseValueType = text3;
						continue;
					}
					continue;
				}
				case 8:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData8 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData8, b);
						a = flockerBalancingData8;
					}
					int healthContribution = b.ReadInt32();
					a.HealthContribution = healthContribution;
					continue;
				}
				case 9:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData9 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData9, b);
						a = flockerBalancingData9;
					}
					string text4 = b.ReadString();
					if (text4 != null)
					{
						a.CombatSkill = text4;
						continue;
					}
					continue;
				}
				case 10:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData10 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData10, b);
						a = flockerBalancingData10;
					}
					int baseDamage = b.ReadInt32();
					a.BaseDamage = baseDamage;
					continue;
				}
				case 11:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData11 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData11, b);
						a = flockerBalancingData11;
					}
					// ReadSingle takes the four-byte fixed value that the Write emits for field
					// 11.
					float bounceFactor = b.ReadSingle();
					a.BounceFactor = bounceFactor;
					continue;
				}
				case 12:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData12 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData12, b);
						a = flockerBalancingData12;
					}
					string text5 = b.ReadString();
					if (text5 != null)
					{
						a.CombatLeaderSkill = text5;
						continue;
					}
					continue;
				}
				// Field 13 has no property. The break sends it to SkipField below, the same path
				// as unknown numbers such as 18.
				case 13:
					break;
				case 14:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData13 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData13, b);
						a = flockerBalancingData13;
					}
					string text6 = b.ReadString();
					if (text6 != null)
					{
						a.AssetBaseId = text6;
						continue;
					}
					continue;
				}
				case 15:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData14 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData14, b);
						a = flockerBalancingData14;
					}
					string text7 = b.ReadString();
					if (text7 != null)
					{
						a.LocaBaseId = text7;
						continue;
					}
					continue;
				}
				case 16:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData15 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData15, b);
						a = flockerBalancingData15;
					}
					// The wire values are not contiguous: 0 to 4, then 100 to 105. Any other
					// number, such as 5 or 99, raises an enum exception instead of producing an
					// undefined CharacterSizeType.
					int characterSizeValue = b.ReadInt32();
					// The numbers here must match the switch in Write exactly. For example, 102
					// becomes LargePig on both sides, while a value such as 5 or 99 is rejected.
					switch (characterSizeValue)
					{
					case 0:
						a.CharacterSize = CharacterSizeType.Small;
						continue;
					case 1:
						a.CharacterSize = CharacterSizeType.Regular;
						continue;
					case 2:
						a.CharacterSize = CharacterSizeType.Strong;
						continue;
					case 3:
						a.CharacterSize = CharacterSizeType.Fat;
						continue;
					case 4:
						a.CharacterSize = CharacterSizeType.Tall;
						continue;
					case 100:
						a.CharacterSize = CharacterSizeType.SmallPig;
						continue;
					case 101:
						a.CharacterSize = CharacterSizeType.MediumPig;
						continue;
					case 102:
						a.CharacterSize = CharacterSizeType.LargePig;
						continue;
					case 103:
						a.CharacterSize = CharacterSizeType.HugePig;
						continue;
					case 104:
						a.CharacterSize = CharacterSizeType.Custom;
						continue;
					case 105:
						a.CharacterSize = CharacterSizeType.Undefined;
						continue;
					default:
						// ThrowEnumException reports the value it could not map. The continue
						// after it is reached only if that call returns.
						b.ThrowEnumException(typeof(CharacterSizeType), characterSizeValue);
						continue;
					}
				}
				case 17:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData16 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData16, b);
						a = flockerBalancingData16;
					}
					string text8 = b.ReadString();
					if (text8 != null)
					{
						a.BirdType = text8;
						continue;
					}
					continue;
				}
				case 19:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData17 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData17, b);
						a = flockerBalancingData17;
					}
					int sortPriority = b.ReadInt32();
					a.SortPriority = sortPriority;
					continue;
				}
				case 20:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData18 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData18, b);
						a = flockerBalancingData18;
					}
					int collectionId = b.ReadInt32();
					a.CollectionId = collectionId;
					continue;
				}
				case 21:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData19 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData19, b);
						a = flockerBalancingData19;
					}
					int genderValue = b.ReadInt32();
					// Only 0 and 1 map to a gender. Any other number, for instance 2 written by
					// newer data, goes to ThrowEnumException.
					switch (genderValue)
					{
					case 0:
						a.Gender = FlockerGender.Male;
						continue;
					case 1:
						a.Gender = FlockerGender.Female;
						continue;
					default:
						b.ThrowEnumException(typeof(FlockerGender), genderValue);
						continue;
					}
				}
				case 22:
				{
					if (a == null)
					{
						FlockerBalancingData flockerBalancingData20 = new FlockerBalancingData();
						ProtoReader.NoteObject(flockerBalancingData20, b);
						a = flockerBalancingData20;
					}
					string text9 = b.ReadString();
					if (text9 != null)
					{
						a.VoiceType = text9;
						continue;
					}
					continue;
				}
				// Numbers with no case, including 18 and anything above 22, fall through to the
				// lazy creation and SkipField below.
				default:
					break;
				}
				if (a == null)
				{
					FlockerBalancingData flockerBalancingData21 = new FlockerBalancingData();
					ProtoReader.NoteObject(flockerBalancingData21, b);
					a = flockerBalancingData21;
				}
				// SkipField moves past the unread field using its wire type, so the next
				// ReadFieldHeader starts on a field boundary.
				b.SkipField();
			}
			// With an empty message the loop does not run, and a default record is created here,
			// so the result is never null.
			if (a == null)
			{
				FlockerBalancingData flockerBalancingData22 = new FlockerBalancingData();
				ProtoReader.NoteObject(flockerBalancingData22, b);
				a = flockerBalancingData22;
			}
			return a;
		}

		/// <summary>
		/// Writes six fields, 1 to 6, after the same exact type check. Null strings and zero
		/// integers are left out, so a record with Level 0 and every value 0 writes only its
		/// non-null strings.
		/// </summary>
		private static void Write(FlockerFuseValuesBalancingData a, ProtoWriter b)
		{
			if (a.GetType() != typeof(FlockerFuseValuesBalancingData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(FlockerFuseValuesBalancingData), a.GetType());
			}
			// NameId and FuseType use the String wire type; the four integers that follow use
			// Variant.
			string nameId = a.NameId;
			if (nameId != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, b);
				ProtoWriter.WriteString(nameId, b);
			}
			string fuseType = a.FuseType;
			if (fuseType != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, b);
				ProtoWriter.WriteString(fuseType, b);
			}
			int level = a.Level;
			if (level != 0)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
				ProtoWriter.WriteInt32(level, b);
			}
			int fuseValue = a.FuseValue;
			if (fuseValue != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
				ProtoWriter.WriteInt32(fuseValue, b);
			}
			int prestigeFuseValue = a.PrestigeFuseValue;
			if (prestigeFuseValue != 0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
				ProtoWriter.WriteInt32(prestigeFuseValue, b);
			}
			int goldValue = a.GoldValue;
			if (goldValue != 0)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
				ProtoWriter.WriteInt32(goldValue, b);
			}
		}

		/// <summary>
		/// The mirror of the Write above: fields 1 to 6 are read into a new or passed-in instance.
		/// Properties whose field is absent keep their values. Strings are assigned only when
		/// ReadString returns non-null, and each integer field is assigned on every occurrence, so
		/// the last one wins.
		/// </summary>
		private static FlockerFuseValuesBalancingData Read(FlockerFuseValuesBalancingData a, ProtoReader b)
		{
			int num;
			while ((num = b.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					if (a == null)
					{
						FlockerFuseValuesBalancingData flockerFuseValuesBalancingData = new FlockerFuseValuesBalancingData();
						ProtoReader.NoteObject(flockerFuseValuesBalancingData, b);
						a = flockerFuseValuesBalancingData;
					}
					string text = b.ReadString();
					if (text != null)
					{
						a.NameId = text;
						continue;
					}
					continue;
				}
				case 2:
				{
					if (a == null)
					{
						FlockerFuseValuesBalancingData flockerFuseValuesBalancingData2 = new FlockerFuseValuesBalancingData();
						ProtoReader.NoteObject(flockerFuseValuesBalancingData2, b);
						a = flockerFuseValuesBalancingData2;
					}
					string text2 = b.ReadString();
					if (text2 != null)
					{
						a.FuseType = text2;
						continue;
					}
					continue;
				}
				case 3:
				{
					if (a == null)
					{
						FlockerFuseValuesBalancingData flockerFuseValuesBalancingData3 = new FlockerFuseValuesBalancingData();
						ProtoReader.NoteObject(flockerFuseValuesBalancingData3, b);
						a = flockerFuseValuesBalancingData3;
					}
					// Level, FuseValue, PrestigeFuseValue and GoldValue are read as plain varint
					// int32 values; no range is checked here, so negative or zero values are
					// stored as read.
					int level = b.ReadInt32();
					a.Level = level;
					continue;
				}
				case 4:
				{
					if (a == null)
					{
						FlockerFuseValuesBalancingData flockerFuseValuesBalancingData4 = new FlockerFuseValuesBalancingData();
						ProtoReader.NoteObject(flockerFuseValuesBalancingData4, b);
						a = flockerFuseValuesBalancingData4;
					}
					int fuseValue = b.ReadInt32();
					a.FuseValue = fuseValue;
					continue;
				}
				case 5:
				{
					if (a == null)
					{
						FlockerFuseValuesBalancingData flockerFuseValuesBalancingData5 = new FlockerFuseValuesBalancingData();
						ProtoReader.NoteObject(flockerFuseValuesBalancingData5, b);
						a = flockerFuseValuesBalancingData5;
					}
					int prestigeFuseValue = b.ReadInt32();
					a.PrestigeFuseValue = prestigeFuseValue;
					continue;
				}
				case 6:
				{
					if (a == null)
					{
						FlockerFuseValuesBalancingData flockerFuseValuesBalancingData6 = new FlockerFuseValuesBalancingData();
						ProtoReader.NoteObject(flockerFuseValuesBalancingData6, b);
						a = flockerFuseValuesBalancingData6;
					}
					int goldValue = b.ReadInt32();
					a.GoldValue = goldValue;
					continue;
				}
				}
				// Any number other than 1 to 6 reaches here and is skipped after the instance is
				// made sure to exist.
				if (a == null)
				{
					FlockerFuseValuesBalancingData flockerFuseValuesBalancingData7 = new FlockerFuseValuesBalancingData();
					ProtoReader.NoteObject(flockerFuseValuesBalancingData7, b);
					a = flockerFuseValuesBalancingData7;
				}
				b.SkipField();
			}
			// An empty message yields a default record, so callers always receive an instance.
			if (a == null)
			{
				FlockerFuseValuesBalancingData flockerFuseValuesBalancingData8 = new FlockerFuseValuesBalancingData();
				ProtoReader.NoteObject(flockerFuseValuesBalancingData8, b);
				a = flockerFuseValuesBalancingData8;
			}
			return a;
		}
	}
}
