/*
 * Converts three balancing data types to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, as part of a TypeModel. Each type has a Write that emits its fields
 * in ascending field-number order and a Read that loops over incoming field headers and sets the
 * matching properties. Write leaves out null strings, null lists, false booleans and zero numbers,
 * and writes list fields once per element. Nested Requirement, LootDropTable and
 * WaveCombatMapNodeBalancing values are handed to their own Write and Read overloads, wrapped in
 * sub-item calls. The field number used for a property in Write must match the number its Read
 * case handles, or stored data is read into the wrong property.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models{
    public sealed partial class Serialization : TypeModel {
        
		/// <summary>
		/// Writes a TutorialBalancingData as fields 1 to 14. The argument must not be null, because
		/// its runtime type is checked before any field is written.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData a, ProtoWriter b) {
			// Only the exact type is accepted. A derived instance would be written with just the
			// fields listed here, so ThrowUnexpectedSubtype is called for it.
			if((object)a.GetType() != (object)typeof (PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData))
				ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData), a.GetType());
			string val0 = a.NameId;
			// A null NameId writes nothing, and Read then leaves the property as it was. An empty
			// string is still written, as a zero-length field.
			if(val0 != null){
				ProtoWriter.WriteFieldHeader(1, WireType.String, b);
				ProtoWriter.WriteString((string) val0, b);
			}
			// Each list element gets its own field-2 header and the elements are not packed, so
			// ["a","b"] becomes two field-2 entries. A null or empty list writes nothing and reads
			// back as null, because Read only creates the list when it sees field 2.
			List<string> val1 = a.StepTemplates;
			if(val1 != null){
				List<string> val2 = val1;
				using (List<string>.Enumerator val3 = val2.GetEnumerator()) {
					while(val3.MoveNext()) {
						string val4 = val3.Current;
						ProtoWriter.WriteFieldHeader(2, WireType.String, b);
						ProtoWriter.WriteString((string) val4, b);
					}
				}
			}
			// Only true is written. False is the wire default, so leaving it out keeps the output
			// smaller.
			bool val5 = a.NonPersistant;
			if(val5){
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
				ProtoWriter.WriteBoolean((bool) val5, b);
			}
			bool val6 = a.ForceStartNextTutorials;
			if(val6){
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
				ProtoWriter.WriteBoolean((bool) val6, b);
			}
			// Zero is omitted. A negative value such as -1 is still written, and a negative Int32
			// varint takes ten bytes on the wire.
			int val7 = a.NextTutorialStartStep;
			if(val7 != (int)0){
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
				ProtoWriter.WriteInt32((int) val7, b);
			}
			List<string> val9 = a.FollowUpTutorials;
			if(val9 != null){
				List<string> val10 = val9;
				using (List<string>.Enumerator val11 = val10.GetEnumerator()) {
					while(val11.MoveNext()) {
						string val12 = val11.Current;
						ProtoWriter.WriteFieldHeader(6, WireType.String, b);
						ProtoWriter.WriteString((string) val12, b);
					}
				}
			}
			List<PELVAVIO.Shared.vLatest.Generic.Requirement> val13 = a.TutorialStartRequirment;
			if(val13 != null){
				List<PELVAVIO.Shared.vLatest.Generic.Requirement> val14 = val13;
				using (List<PELVAVIO.Shared.vLatest.Generic.Requirement>.Enumerator val15 = val14.GetEnumerator()) {
					while(val15.MoveNext()) {
						PELVAVIO.Shared.vLatest.Generic.Requirement val16 = val15.Current;
						// Every Requirement becomes a length-delimited sub-message. StartSubItem
						// opens it, the nested Write fills the body and EndSubItem closes it with
						// its length. These three calls must stay in this order.
						ProtoWriter.WriteFieldHeader(7, WireType.String, b);
						var val18 = ProtoWriter.StartSubItem((object) val16, b);
						Write((PELVAVIO.Shared.vLatest.Generic.Requirement) val16, b);
						ProtoWriter.EndSubItem(val18, b);
					}
				}
			}
			List<PELVAVIO.Shared.vLatest.Generic.Requirement> val19 = a.TutorialFinishRequirment;
			if(val19 != null){
				List<PELVAVIO.Shared.vLatest.Generic.Requirement> val20 = val19;
				using (List<PELVAVIO.Shared.vLatest.Generic.Requirement>.Enumerator val21 = val20.GetEnumerator()) {
					while(val21.MoveNext()) {
						PELVAVIO.Shared.vLatest.Generic.Requirement val22 = val21.Current;
						ProtoWriter.WriteFieldHeader(8, WireType.String, b);
						var val24 = ProtoWriter.StartSubItem((object) val22, b);
						Write((PELVAVIO.Shared.vLatest.Generic.Requirement) val22, b);
						ProtoWriter.EndSubItem(val24, b);
					}
				}
			}
			List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> val25 = a.TutorialFinishLoot;
			if(val25 != null){
				List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> val26 = val25;
				// Loot tables use the same sub-item framing as the requirement lists, here under
				// field 9.
				foreach(PELVAVIO.Shared.vLatest.Generic.LootDropTable val27 in val26) {
					ProtoWriter.WriteFieldHeader(9, WireType.String, b);
					var val29 = ProtoWriter.StartSubItem((object) val27, b);
					Write((PELVAVIO.Shared.vLatest.Generic.LootDropTable) val27, b);
					ProtoWriter.EndSubItem(val29, b);
				}
			}
			// Like the other flags, TrackTutorialPassed reaches the stream only when it is true.
			bool val30 = a.TrackTutorialPassed;
			if(val30){
				ProtoWriter.WriteFieldHeader(10, WireType.Variant, b);
				ProtoWriter.WriteBoolean((bool) val30, b);
			}
			List<string> val31 = a.PossibleTutorialSpawnTriggers;
			if(val31 != null){
				List<string> val32 = val31;
				foreach(string val33 in val32) {
					ProtoWriter.WriteFieldHeader(11, WireType.String, b);
					ProtoWriter.WriteString((string) val33, b);
				}
			}
			// A Priority of 0 writes no field, so after reading it equals whatever value the
			// instance already held.
			int val34 = a.Priority;
			if(val34 != (int)0){
				ProtoWriter.WriteFieldHeader(12, WireType.Variant, b);
				ProtoWriter.WriteInt32((int) val34, b);
			}
			string val35 = a.PriorityTag;
			if(val35 != null){
				ProtoWriter.WriteFieldHeader(13, WireType.String, b);
				ProtoWriter.WriteString((string) val35, b);
			}
			// Fallback requirements use the same sub-message framing as fields 7 and 8. As field
			// 14 they come last, which keeps the output in ascending field order.
			List<PELVAVIO.Shared.vLatest.Generic.Requirement> val36 = a.TutorialFallbackFinishRequirments;
			if(val36 != null){
				List<PELVAVIO.Shared.vLatest.Generic.Requirement> val37 = val36;
				using (List<PELVAVIO.Shared.vLatest.Generic.Requirement>.Enumerator val38 = val37.GetEnumerator()) {
					while(val38.MoveNext()) {
						PELVAVIO.Shared.vLatest.Generic.Requirement val39 = val38.Current;
						ProtoWriter.WriteFieldHeader(14, WireType.String, b);
						var val41 = ProtoWriter.StartSubItem((object) val39, b);
						Write((PELVAVIO.Shared.vLatest.Generic.Requirement) val39, b);
						ProtoWriter.EndSubItem(val41, b);
					}
				}
			}
		}
		/// <summary>
		/// Reads a TutorialBalancingData. The argument may be null, which is how the nested calls
		/// in this class pass it, or an existing instance to merge into. The loop ends when
		/// ReadFieldHeader returns 0, at the end of the data or of the current sub-message.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData a, ProtoReader b) {
			int num;
			while(((num = b.ReadFieldHeader()) > 0)) {
				switch (num) {
					case (int)1: {
							// The instance is created lazily, on the first field or at the end if
							// there are no fields. It is handed to NoteObject before any property
							// is set, and every case repeats this check.
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							string val0 = b.ReadString();
							// NameId is only overwritten when a string was actually returned.
							if(val0 != null)
								a.NameId = val0;
						}

						break;
					case (int)2: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							// A list that already exists is appended to, not replaced. If
							// StepTemplates already holds ["x"] and the data carries ["y","z"],
							// the result is ["x","y","z"].
							List<string> val1 = (a.StepTemplates ?? (a.StepTemplates = new List<string>()));
							// The current field number is saved so that TryReadFieldHeader keeps
							// consuming headers only while they repeat it. A different number ends
							// this loop, and the outer while handles that field. Entries of the
							// same field that are not consecutive re-enter this case and append to
							// the same list.
							int val2 = b.FieldNumber;
							do {
								val1.Add((string) b.ReadString());
							} while (b.TryReadFieldHeader((int) val2));
						}

						break;
					case (int)3: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							// The value is assigned whenever field 3 is present. Because Write
							// only emits true, well-formed data normally sets true here.
							bool val14 = b.ReadBoolean();
							a.NonPersistant = val14;
						}

						break;
					case (int)4: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							bool val15 = b.ReadBoolean();
							a.ForceStartNextTutorials = val15;
						}

						break;
					case (int)5: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							// No range check is made, so any Int32 on the wire, negative ones
							// included, becomes NextTutorialStartStep.
							int val16 = b.ReadInt32();
							a.NextTutorialStartStep = val16;
						}

						break;
					case (int)6: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							List<string> val17 = (a.FollowUpTutorials ?? (a.FollowUpTutorials = new List<string>()));
							int val18 = b.FieldNumber;
							do {
								val17.Add((string) b.ReadString());
							} while (b.TryReadFieldHeader((int) val18));
						}

						break;
					case (int)7: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							List<PELVAVIO.Shared.vLatest.Generic.Requirement> val19 = (a.TutorialStartRequirment ?? (a.TutorialStartRequirment = new List<PELVAVIO.Shared.vLatest.Generic.Requirement>()));
							int val20 = b.FieldNumber;
							do {
								// StartSubItem limits the reader to this sub-message's length, so
								// the nested Read's loop stops at its end. EndSubItem then returns
								// to the outer message. Passing null makes each element a new
								// instance.
								ProtoBuf.SubItemToken val21 = ProtoReader.StartSubItem((ProtoReader) b);
								val19.Add((PELVAVIO.Shared.vLatest.Generic.Requirement) Read((PELVAVIO.Shared.vLatest.Generic.Requirement) null, (ProtoReader) b));
								ProtoReader.EndSubItem((ProtoBuf.SubItemToken) val21, b);
							} while (b.TryReadFieldHeader((int) val20));
						}

						break;
					case (int)8: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							List<PELVAVIO.Shared.vLatest.Generic.Requirement> val22 = (a.TutorialFinishRequirment ?? (a.TutorialFinishRequirment = new List<PELVAVIO.Shared.vLatest.Generic.Requirement>()));
							int val23 = b.FieldNumber;
							do {
								ProtoBuf.SubItemToken val24 = ProtoReader.StartSubItem((ProtoReader) b);
								val22.Add((PELVAVIO.Shared.vLatest.Generic.Requirement) Read((PELVAVIO.Shared.vLatest.Generic.Requirement) null, (ProtoReader) b));
								ProtoReader.EndSubItem((ProtoBuf.SubItemToken) val24, b);
							} while (b.TryReadFieldHeader((int) val23));
						}

						break;
					case (int)9: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							// Loot tables are read with the same sub-item pattern and appended to
							// any existing TutorialFinishLoot list.
							List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> val25 = (a.TutorialFinishLoot ?? (a.TutorialFinishLoot = new List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>()));
							int val26 = b.FieldNumber;
							do {
								ProtoBuf.SubItemToken val27 = ProtoReader.StartSubItem((ProtoReader) b);
								val25.Add((PELVAVIO.Shared.vLatest.Generic.LootDropTable) Read((PELVAVIO.Shared.vLatest.Generic.LootDropTable) null, (ProtoReader) b));
								ProtoReader.EndSubItem((ProtoBuf.SubItemToken) val27, b);
							} while (b.TryReadFieldHeader((int) val26));
						}

						break;
					case (int)10: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							bool val28 = b.ReadBoolean();
							a.TrackTutorialPassed = val28;
						}

						break;
					case (int)11: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							// The spawn trigger strings are gathered the same way as fields 2 and
							// 6, appending to an existing list if there is one.
							List<string> val29 = (a.PossibleTutorialSpawnTriggers ?? (a.PossibleTutorialSpawnTriggers = new List<string>()));
							int val30 = b.FieldNumber;
							do {
								val29.Add((string) b.ReadString());
							} while (b.TryReadFieldHeader((int) val30));
						}

						break;
					case (int)12: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							// Priority accepts any Int32, and a field present with value 0 sets it
							// to 0 explicitly.
							int val31 = b.ReadInt32();
							a.Priority = val31;
						}

						break;
					case (int)13: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							string val32 = b.ReadString();
							if(val32 != null)
								a.PriorityTag = val32;
						}

						break;
					case (int)14: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							// Fallback requirements are merged into any existing list, one
							// sub-message per element.
							List<PELVAVIO.Shared.vLatest.Generic.Requirement> val33 = (a.TutorialFallbackFinishRequirments ?? (a.TutorialFallbackFinishRequirments = new List<PELVAVIO.Shared.vLatest.Generic.Requirement>()));
							int val34 = b.FieldNumber;
							do {
								ProtoBuf.SubItemToken val35 = ProtoReader.StartSubItem((ProtoReader) b);
								val33.Add((PELVAVIO.Shared.vLatest.Generic.Requirement) Read((PELVAVIO.Shared.vLatest.Generic.Requirement) null, (ProtoReader) b));
								ProtoReader.EndSubItem((ProtoBuf.SubItemToken) val35, b);
							} while (b.TryReadFieldHeader((int) val34));
						}

						break;
					// Field numbers not handled above are skipped, so data carrying extra fields
					// still reads, with those fields dropped.
					default: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
							b.SkipField();
						}

						break;
				}
			}
			// Input with no fields still returns a new default instance, never null.
			if(((object)a == null))
					ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData()), b);
			return (PELVAVIO.Shared.vLatest.BalancingData.TutorialBalancingData) a;
		}

		/// <summary>
		/// Writes a TimerBalancingData as fields 1 to 4, with the same exact-type rule as the other
		/// writers.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData a, ProtoWriter b) {
			if((object)a.GetType() != (object)typeof (PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData))
				ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData), a.GetType());
			string val0 = a.NameId;
			if(val0 != null){
				ProtoWriter.WriteFieldHeader(1, WireType.String, b);
				ProtoWriter.WriteString((string) val0, b);
			}
			PELVAVIO.Shared.vLatest.BalancingData.TimerType val1 = a.TimerType;
			// A TimerType equal to default(TimerType) writes no field at all. Read then leaves
			// TimerType unchanged.
			if(val1 != default(PELVAVIO.Shared.vLatest.BalancingData.TimerType)){
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
				PELVAVIO.Shared.vLatest.BalancingData.TimerType val2 = val1;
				// The enum is mapped by name to fixed wire numbers 0 to 6, not cast, so reordering
				// the enum members does not change stored data. Any other value throws instead of
				// writing an unknown number.
				if(val2 == PELVAVIO.Shared.vLatest.BalancingData.TimerType.Cooldown)
					ProtoWriter.WriteInt32((int) 0, b);
				else if(val2 == PELVAVIO.Shared.vLatest.BalancingData.TimerType.DailyUTC)
					ProtoWriter.WriteInt32((int) 1, b);
				else if(val2 == PELVAVIO.Shared.vLatest.BalancingData.TimerType.DailyLocal)
					ProtoWriter.WriteInt32((int) 2, b);
				else if(val2 == PELVAVIO.Shared.vLatest.BalancingData.TimerType.CooldownExternal)
					ProtoWriter.WriteInt32((int) 3, b);
				else if(val2 == PELVAVIO.Shared.vLatest.BalancingData.TimerType.CooldownInternal)
					ProtoWriter.WriteInt32((int) 4, b);
				else if(val2 == PELVAVIO.Shared.vLatest.BalancingData.TimerType.Forever)
					ProtoWriter.WriteInt32((int) 5, b);
				else if(val2 == PELVAVIO.Shared.vLatest.BalancingData.TimerType.Calendar)
					ProtoWriter.WriteInt32((int) 6, b);
				else
					ProtoWriter.ThrowEnumException(b, (object) val2);
			}
			// Duration 0 is omitted. Negative durations are written as ten-byte varints.
			int val3 = a.Duration;
			if(val3 != (int)0){
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
				ProtoWriter.WriteInt32((int) val3, b);
			}
			// Unique is written only when true.
			bool val4 = a.Unique;
			if(val4){
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
				ProtoWriter.WriteBoolean((bool) val4, b);
			}
		}
		/// <summary>
		/// Reads a TimerBalancingData, creating it lazily in the same way as the tutorial reader.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData a, ProtoReader b) {
			// This holder is declared outside the switch and starts at the enum default. Case 2
			// sets it from the wire value before assigning it to the property.
			PELVAVIO.Shared.vLatest.BalancingData.TimerType val3 = default(PELVAVIO.Shared.vLatest.BalancingData.TimerType);
			int num;
			while(((num = b.ReadFieldHeader()) > 0)) {
				switch (num) {
					case (int)1: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData()), b);
							string val0 = b.ReadString();
							if(val0 != null)
								a.NameId = val0;
						}

						break;
					case (int)2: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData()), b);
							// Wire numbers 0 to 6 map back to the same members used when writing;
							// any other number throws instead of storing an unnamed enum value.
							int val2 = b.ReadInt32();
							if(val2 == 0)
								val3 = PELVAVIO.Shared.vLatest.BalancingData.TimerType.Cooldown;
							else if(val2 == 1)
								val3 = PELVAVIO.Shared.vLatest.BalancingData.TimerType.DailyUTC;
							else if(val2 == 2)
								val3 = PELVAVIO.Shared.vLatest.BalancingData.TimerType.DailyLocal;
							else if(val2 == 3)
								val3 = PELVAVIO.Shared.vLatest.BalancingData.TimerType.CooldownExternal;
							else if(val2 == 4)
								val3 = PELVAVIO.Shared.vLatest.BalancingData.TimerType.CooldownInternal;
							else if(val2 == 5)
								val3 = PELVAVIO.Shared.vLatest.BalancingData.TimerType.Forever;
							else if(val2 == 6)
								val3 = PELVAVIO.Shared.vLatest.BalancingData.TimerType.Calendar;
							else
								b.ThrowEnumException(typeof (PELVAVIO.Shared.vLatest.BalancingData.TimerType), (int) val2);
							a.TimerType = (PELVAVIO.Shared.vLatest.BalancingData.TimerType) val3;
						}

						break;
					case (int)3: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData()), b);
							// Duration is stored as read, with no check on its sign or size.
							int val4 = b.ReadInt32();
							a.Duration = (int) val4;
						}

						break;
					case (int)4: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData()), b);
							// Field 4 sets Unique whenever it is present, normally to true.
							bool val5 = b.ReadBoolean();
							a.Unique = val5;
						}

						break;
					default: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData()), b);
							// Unknown timer fields are skipped rather than rejected.
							b.SkipField();
						}

						break;
				}
			}
			// An empty timer message still produces a default instance.
			if(((object)a == null))
					ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData()), b);
			return (PELVAVIO.Shared.vLatest.BalancingData.TimerBalancingData) a;
		}

		/// <summary>
		/// Writes a WaveCombatMapBalancing as NameId, Nodes, Filters and Weight, in field order 1
		/// to 4.
		/// </summary>
		private static void Write(PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing a, ProtoWriter b) {
			if((object)a.GetType() != (object)typeof (PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing))
				ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing), a.GetType());
			string val0 = a.NameId;
			if(val0 != null){
				ProtoWriter.WriteFieldHeader(1, WireType.String, b);
				ProtoWriter.WriteString((string) val0, b);
			}
			List<PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing> val1 = a.Nodes;
			if(val1 != null){
				List<PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing> val2 = val1;
				using (List<PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing>.Enumerator val3 = val2.GetEnumerator()) {
					while(val3.MoveNext()) {
						PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing val4 = val3.Current;
						// Each node is written as a length-delimited sub-message through the
						// WaveCombatMapNodeBalancing overload. A null or empty Nodes list writes
						// nothing.
						ProtoWriter.WriteFieldHeader(2, WireType.String, b);
						var val6 = ProtoWriter.StartSubItem((object) val4, b);
						Write((PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing) val4, b);
						ProtoWriter.EndSubItem(val6, b);
					}
				}
			}
			List<string> val7 = a.Filters;
			if(val7 != null){
				List<string> val8 = val7;
				using (List<string>.Enumerator val9 = val8.GetEnumerator()) {
					while(val9.MoveNext()) {
						string val10 = val9.Current;
						// Filters are written as repeated, unpacked strings, one field-3 header
						// per entry.
						ProtoWriter.WriteFieldHeader(3, WireType.String, b);
						ProtoWriter.WriteString((string) val10, b);
					}
				}
			}
			float val11 = a.Weight;
			// Weight is omitted when it compares equal to zero, which includes -0.0f. NaN compares
			// unequal to zero and is written. The Fixed32 wire type always takes four bytes for
			// the value.
			if(val11 != (float)0){
				ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, b);
				ProtoWriter.WriteSingle((float) val11, b);
			}
		}
		/// <summary>
		/// Reads a WaveCombatMapBalancing, merging into the given instance or creating one on first
		/// use.
		/// </summary>
		private static PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing Read(PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing a, ProtoReader b) {
			int num;
			while(((num = b.ReadFieldHeader()) > 0)) {
				switch (num) {
					case (int)1: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing()), b);
							string val0 = b.ReadString();
							if(val0 != null)
								a.NameId = val0;
						}

						break;
					case (int)2: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing()), b);
							// Nodes read from the data are appended to any existing list. Each
							// element is read within its own sub-item bounds.
							List<PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing> val1 = (a.Nodes ?? (a.Nodes = new List<PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing>()));
							int val2 = b.FieldNumber;
							do {
								ProtoBuf.SubItemToken val3 = ProtoReader.StartSubItem((ProtoReader) b);
								val1.Add((PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing) Read((PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing) null, (ProtoReader) b));
								ProtoReader.EndSubItem((ProtoBuf.SubItemToken) val3, b);
							} while (b.TryReadFieldHeader((int) val2));
						}

						break;
					case (int)3: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing()), b);
							// Consecutive field-3 strings are collected in one pass and appended
							// to Filters.
							List<string> val4 = (a.Filters ?? (a.Filters = new List<string>()));
							int val5 = b.FieldNumber;
							do {
								val4.Add((string) b.ReadString());
							} while (b.TryReadFieldHeader((int) val5));
						}

						break;
					case (int)4: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing()), b);
							// ReadSingle reads the four-byte Fixed32 value that Write produced.
							// Any float, zero and NaN included, is assigned as read.
							float val6 = b.ReadSingle();
							a.Weight = (float) val6;
						}

						break;
					default: {
							if(((object)a == null))
											ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing()), b);
							// Unrecognised map fields are skipped so that the rest of the message
							// still reads.
							b.SkipField();
						}

						break;
				}
			}
			// With no fields present, a new default map instance is returned.
			if(((object)a == null))
					ProtoReader.NoteObject((object) (a = new PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing()), b);
			return (PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapBalancing) a;
		}

	}
}
