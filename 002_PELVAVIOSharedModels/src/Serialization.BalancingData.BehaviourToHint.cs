/*
 * Reads and writes the protobuf wire form of several balancing data types by hand, with no
 * reflection. BehaviourBalancingData has a reader here, HintBalancingData has a writer, and
 * ClientConfigBalancingData and BoosterEventSetupBalancingData have both. Each writer first checks
 * that the object is exactly its declared type. It then emits members in ascending field-number
 * order and leaves out null strings, null lists and default scalars or enum values. Each reader
 * loops over field headers until the reader reports none left and dispatches on the field number.
 * It merges values into the object passed in, or creates a new one and registers it with
 * NoteObject the first time one is needed. The only state shared between calls is the ProtoReader
 * or ProtoWriter passed through them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models {
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Merges a BehaviourBalancingData message into obj and returns it. Field 1 sets NameId and
        /// field 2 sets BehaviourTemplate. If the same field appears twice, the later value wins. A
        /// null obj is replaced by a new instance, so every normal return gives a non-null object.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData obj, ProtoReader reader) {
            int num;
            // ReadFieldHeader yields a positive field number per field and a value of zero or less
            // when the current message or sub-item has no more fields, which ends the loop.
            while ((num = reader.ReadFieldHeader())>0) {
                string val;
                switch (num) {
                    case 1:
                        // The object is created only when the first field arrives. NoteObject is
                        // called straight after construction and before any value is stored, so
                        // the reader knows the instance while its members are still being filled.
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData ___object = new PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData();
                            ProtoReader.NoteObject(___object, reader);
                            obj = ___object;
                        }
                        val = reader.ReadString();
                        // A null string leaves the current NameId untouched, so merging into an
                        // existing object keeps its old value in that case.
                        if (val!=null) {
                            obj.NameId = val;
                        }
                        continue;
                    case 2:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData ___object0 = new PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData();
                            ProtoReader.NoteObject(___object0, reader);
                            obj = ___object0;
                        }
                        val = reader.ReadString();
                        // Same null check as for NameId: only a non-null string replaces
                        // BehaviourTemplate.
                        if (val!=null) {
                            obj.BehaviourTemplate = val;
                        }
                        continue;
                    // Unknown field numbers are skipped instead of rejected. A message with extra
                    // fields, for example a field 3 here, still loads its fields 1 and 2.
                    default:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData ___object1 = new PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData();
                            ProtoReader.NoteObject(___object1, reader);
                            obj = ___object1;
                        }
                        // SkipField consumes the value of the field whose header was just read,
                        // whatever its wire type, so the next ReadFieldHeader starts at the
                        // following field.
                        reader.SkipField();
                        continue;
                }
            }
            // Reached with obj still null when the input holds no fields at all, for example a
            // zero-length message. The fallback creates an empty instance so the caller never
            // receives null.
            if ((object)obj==null) {
                PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData ___object2 = new PELVAVIO.Shared.vLatest.BalancingData.BehaviourBalancingData();
                ProtoReader.NoteObject(___object2, reader);
                obj = ___object2;
            }
            return obj;
        }
        /// <summary>
        /// Writes ClientConfigBalancingData as fields 1 to 11 in ascending order. Strings and the
        /// notification list are written only when non-null. ClientBuildType is written only when
        /// not Test, and the prompt count only when non-zero. An empty string is non-null and is
        /// still written, as a zero-length field.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData obj, ProtoWriter writer) {
            // The exact runtime type is compared, not assignability, so an instance of a derived
            // class throws here instead of being written with only the base members.
            if ((object)((object)obj).GetType()!= (object)typeof(PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData)) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData), ((object)obj).GetType());
            }

            string s = obj.NameId;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            s = obj.HatchServerId;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            s = obj.DistributionPlattform;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            PELVAVIO.Shared.vLatest.BalancingData.BuildType buildtype = obj.ClientBuildType;
            // Test is the default and is not written. A reader that does not see field 4 leaves
            // ClientBuildType at whatever the object already holds, which for a new object is the
            // enum's default value.
            if (buildtype!=PELVAVIO.Shared.vLatest.BalancingData.BuildType.Test) {
                // The field header is emitted before the switch. An undefined BuildType value
                // therefore throws after header 4 is already in the stream, leaving the output
                // partly written.
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                switch (buildtype) {
                    // This case cannot be reached, because Test is filtered out by the check
                    // above; it stays so the switch lists every member.
                    case PELVAVIO.Shared.vLatest.BalancingData.BuildType.Test:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.BuildType.Test), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.BuildType.Live:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.BuildType.Live), writer);
                        break;
                    // Only Test and Live are accepted. A value cast from any other integer, such
                    // as (BuildType)7, reaches this branch and the writer throws.
                    default:
                        ProtoWriter.ThrowEnumException(writer, buildtype);
                        break;
                }
            }
            s = obj.AppId;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            s = obj.BundleId;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            s = obj.FlurryTrackingId;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            s = obj.BalancingGroupName;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            // A count of 0 is omitted. A reader then keeps whatever count the target object
            // already holds, which for a new object is 0.
            int num1 = obj.AmountOfAchievementLoginPromptsAtStartup;
            if (num1!=0) {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num1, writer);
            }
            s = obj.PaymentProvider;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            // Each list element is written as its own field-11 entry (repeated, not packed):
            // ["a","b"] gives two field-11 strings. A null list and an empty list both produce
            // nothing, so a reader cannot tell them apart.
            List<string> values = obj.EnabledNotfications;
            if (values!=null) {
                List<string> list = values;
                for (int j = 0; j<list.Count; j++) {
                    s = list[j];
                    ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
                    ProtoWriter.WriteString(s, writer);
                }
            }
        }
        /// <summary>
        /// Merges a ClientConfigBalancingData message into obj, or into a new instance when obj is
        /// null. Scalars and strings are replaced by later occurrences. The notification list is
        /// appended to, never cleared. Unknown fields are skipped.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData obj, ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader())>0) {
                string val;
                int num1;
                switch (num) {
                    case 1:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object, reader);
                            obj = ___object;
                        }
                        // A null result from ReadString leaves NameId unchanged. The same rule
                        // holds for every string field in this method.
                        val = reader.ReadString();
                        if (val!=null) {
                            obj.NameId = val;
                        }
                        continue;
                    case 2:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object0 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object0, reader);
                            obj = ___object0;
                        }
                        val = reader.ReadString();
                        if (val!=null) {
                            // HatchServerId follows the same non-null rule as the other string
                            // fields.
                            obj.HatchServerId = val;
                        }
                        continue;
                    case 3:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object1 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object1, reader);
                            obj = ___object1;
                        }
                        val = reader.ReadString();
                        if (val!=null) {
                            // DistributionPlattform is set only from a non-null string, like the
                            // other string fields.
                            obj.DistributionPlattform = val;
                        }
                        continue;
                    case 4: {
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object2 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object2, reader);
                            obj = ___object2;
                        }
                        // The value is read as a plain 32-bit varint and then matched against the
                        // known BuildType members. Any other number goes to the default branch,
                        // where the reader throws.
                        int enumvalue = reader.ReadInt32();
                        PELVAVIO.Shared.vLatest.BalancingData.BuildType buildtype;
                        switch (enumvalue) {
                            case (int)PELVAVIO.Shared.vLatest.BalancingData.BuildType.Test:
                                buildtype = (PELVAVIO.Shared.vLatest.BalancingData.BuildType.Test);
                                break;
                            case (int)PELVAVIO.Shared.vLatest.BalancingData.BuildType.Live:
                                buildtype = (PELVAVIO.Shared.vLatest.BalancingData.BuildType.Live);
                                break;
                            default:
                                reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.BuildType), enumvalue);
                                // This assignment gives buildtype a value on the default path so
                                // that the assignment below compiles.
                                buildtype = default(PELVAVIO.Shared.vLatest.BalancingData.BuildType);
                                break;
                        }
                        // This assignment happens even when the value equals Test, so an
                        // explicit field 4 overwrites a non-default value on a merged object.
                        obj.ClientBuildType = buildtype;
                        continue; }
                    case 5:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object3 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object3, reader);
                            obj = ___object3;
                        }
                        val = reader.ReadString();
                        if (val!=null) {
                            // AppId is set only from a non-null string.
                            obj.AppId = val;
                        }
                        continue;
                    case 6:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object4 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object4, reader);
                            obj = ___object4;
                        }
                        val = reader.ReadString();
                        if (val!=null) {
                            // BundleId is set only from a non-null string.
                            obj.BundleId = val;
                        }
                        continue;
                    case 7:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object5 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object5, reader);
                            obj = ___object5;
                        }
                        val = reader.ReadString();
                        if (val!=null) {
                            // FlurryTrackingId is set only from a non-null string.
                            obj.FlurryTrackingId = val;
                        }
                        continue;
                    case 8:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object6 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object6, reader);
                            obj = ___object6;
                        }
                        val = reader.ReadString();
                        if (val!=null) {
                            // BalancingGroupName is set only from a non-null string.
                            obj.BalancingGroupName = val;
                        }
                        continue;
                    case 9:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object7 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object7, reader);
                            obj = ___object7;
                        }
                        // Unlike the writer, the reader stores whatever arrives, including an
                        // explicit 0. A field 9 with value 0 therefore resets a non-zero count on
                        // a merged object.
                        num1 = reader.ReadInt32();
                        obj.AmountOfAchievementLoginPromptsAtStartup = num1;
                        continue;
                    case 10:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object8 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object8, reader);
                            obj = ___object8;
                        }
                        val = reader.ReadString();
                        if (val!=null) {
                            // PaymentProvider is set only from a non-null string.
                            obj.PaymentProvider = val;
                        }
                        continue;
                    case 11:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object9 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object9, reader);
                            obj = ___object9;
                        }
                        // New items are appended to the existing list rather than replacing it.
                        // For example, if obj holds ["a"] and the stream carries field 11 values
                        // "b" and "c", the result is ["a","b","c"].
                        List<string> list = obj.EnabledNotfications;
                        List<string> list1 = list;
                        if (list==null) {
                            list = new List<string>();
                        }
                        // The current field number is kept so TryReadFieldHeader can consume each
                        // directly following field-11 header in this inner loop. Field-11 entries
                        // that arrive later, separated by other fields, come back through the
                        // outer switch and append to the same list.
                        num1 = reader.FieldNumber;
                        do {
                            // Every read string is added as it comes. A single field 11 always
                            // adds at least one item, because do-while runs its body before
                            // testing.
                            list.Add(reader.ReadString());
                        } while(reader.TryReadFieldHeader(num1));
                        // list1 ends up null when the list already on the object was reused. The
                        // setter is then skipped, and it runs only when a fresh list had to be
                        // created for a null property.
                        list1 = ((object)list1==(object)list ? null : list);
                        if (list1!=null) {
                            obj.EnabledNotfications = list1;
                        }
                        continue;
                    default:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object10 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                            ProtoReader.NoteObject(___object10, reader);
                            obj = ___object10;
                        }
                        reader.SkipField();
                        continue;
                }
            }
            if ((object)obj==null) {
                PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData ___object11 = new PELVAVIO.Shared.vLatest.BalancingData.ClientConfigBalancingData();
                ProtoReader.NoteObject(___object11, reader);
                obj = ___object11;
            }
            return obj;
        }
        /// <summary>
        /// Writes BoosterEventSetupBalancingData: NameId as field 1, the two string lists as
        /// repeated fields 2 and 3, and three timestamps as fields 4 to 6. Null strings and lists
        /// and zero timestamps are left out.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData obj, ProtoWriter writer) {
            // The exact-type check matches the other writers: a subclass instance throws instead
            // of being serialised as this type.
            if ((object)((object)obj).GetType()!= (object)typeof(PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData)) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData), ((object)obj).GetType());
            }

            string s = obj.NameId;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            // RequirementTags goes out as one field-2 entry per element, in list order. Null and
            // empty lists write nothing.
            List<string> values = obj.RequirementTags;
            if (values!=null) {
                List<string> list = values;
                for (int j = 0; j<list.Count; j++) {
                    s = list[j];
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    ProtoWriter.WriteString(s, writer);
                }
            }
            // The values variable is reused for the second list. BoosterEventPerkNameIds is
            // written as repeated field 3 in the same way.
            values = obj.BoosterEventPerkNameIds;
            if (values!=null) {
                List<string> list = values;
                for (int j = 0; j<list.Count; j++) {
                    s = list[j];
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoWriter.WriteString(s, writer);
                }
            }
            // Timestamps are written as signed 64-bit varints, and a value of 0 is skipped. A
            // negative value is still written, and under the protobuf varint encoding it takes ten
            // bytes.
            long num1 = obj.BoosterEventTeaserStartTimeStamp;
            if (num1!=0) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt64(num1, writer);
            }
            num1 = obj.BoosterEventStartTimeStamp;
            if (num1!=0) {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt64(num1, writer);
            }
            // BoosterEventEndTimeStamp is field 6. No check here relates it to the start or teaser
            // timestamps, so any ordering of the three values is written as given.
            num1 = obj.BoosterEventEndTimeStamp;
            if (num1!=0) {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt64(num1, writer);
            }
        }
        /// <summary>
        /// Merges a BoosterEventSetupBalancingData message into obj, or into a new instance. NameId
        /// follows the non-null string rule, both lists are appended to, and each timestamp takes
        /// the last value read, including 0. Unknown fields are skipped.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData obj, ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader())>0) {
                string val;
                List<string> list;
                List<string> list1;
                int num1;
                switch (num) {
                    case 1:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData ___object = new PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData();
                            ProtoReader.NoteObject(___object, reader);
                            obj = ___object;
                        }
                        val = reader.ReadString();
                        if (val!=null) {
                            obj.NameId = val;
                        }
                        continue;
                    case 2:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData ___object0 = new PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData();
                            ProtoReader.NoteObject(___object0, reader);
                            obj = ___object0;
                        }
                        // This uses the same merge pattern as the client config notifications.
                        // Here list is the working list and list1 keeps the original reference,
                        // and consecutive field-2 entries are read in one inner loop.
                        list = obj.RequirementTags;
                        list1 = list;
                        if (list==null) {
                            list = new List<string>();
                        }
                        num1 = reader.FieldNumber;
                        do {
                            list.Add(reader.ReadString());
                        } while(reader.TryReadFieldHeader(num1));
                        // If the existing RequirementTags list was reused, the setter is skipped.
                        // It is called only with a newly created list.
                        list1 = ((object)list1==(object)list ? null : list);
                        if (list1!=null) {
                            obj.RequirementTags = list1;
                        }
                        continue;
                    case 3:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData ___object1 = new PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData();
                            ProtoReader.NoteObject(___object1, reader);
                            obj = ___object1;
                        }
                        // The two locals swap roles compared with case 2: list1 is now the working
                        // list and list keeps the original reference. The outcome is the same,
                        // appending to BoosterEventPerkNameIds.
                        list1 = obj.BoosterEventPerkNameIds;
                        list = list1;
                        if (list1==null) {
                            list1 = new List<string>();
                        }
                        num1 = reader.FieldNumber;
                        do {
                            list1.Add(reader.ReadString());
                        } while(reader.TryReadFieldHeader(num1));
                        // The same reuse test applies: the property is reassigned only when the
                        // list was created here because it was null.
                        list = ((object)list==(object)list1 ? null : list1);
                        if (list!=null) {
                            obj.BoosterEventPerkNameIds = list;
                        }
                        continue;
                    case 4: {
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData ___object2 = new PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData();
                            ProtoReader.NoteObject(___object2, reader);
                            obj = ___object2;
                        }
                        // Every timestamp field is stored as read, so an explicit 0 overwrites a
                        // merged object's earlier value, even though the writer never emits 0.
                        long num2 = reader.ReadInt64();
                        obj.BoosterEventTeaserStartTimeStamp = num2;
                        continue; }
                    case 5: {
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData ___object3 = new PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData();
                            ProtoReader.NoteObject(___object3, reader);
                            obj = ___object3;
                        }
                        long num2 = reader.ReadInt64();
                        obj.BoosterEventStartTimeStamp = num2;
                        continue; }
                    case 6: {
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData ___object4 = new PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData();
                            ProtoReader.NoteObject(___object4, reader);
                            obj = ___object4;
                        }
                        long num2 = reader.ReadInt64();
                        obj.BoosterEventEndTimeStamp = num2;
                        continue; }
                    default:
                        if ((object)obj==null) {
                            PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData ___object5 = new PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData();
                            ProtoReader.NoteObject(___object5, reader);
                            obj = ___object5;
                        }
                        reader.SkipField();
                        continue;
                }
            }
            if ((object)obj==null) {
                PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData ___object6 = new PELVAVIO.Shared.vLatest.BalancingData.BoosterEventSetupBalancingData();
                ProtoReader.NoteObject(___object6, reader);
                obj = ___object6;
            }
            return obj;
        }
        /// <summary>
        /// Writes HintBalancingData as fields 1 to 8. Strings and the requirement list are written
        /// only when non-null. Priority is written only when non-zero, and the three enums only
        /// when they differ from Generic, None and None respectively. Each requirement is nested as
        /// a length-delimited sub-message.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData obj, ProtoWriter writer) {
            if ((object)((object)obj).GetType()!= (object)typeof(PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData)) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.HintBalancingData), ((object)obj).GetType());
            }

            string s = obj.NameId;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            PELVAVIO.Shared.vLatest.BalancingData.HintType hinttype = obj.Type;
            // Generic is the default and is not written; on read, an object with no field 2 keeps its
            // current Type.
            if (hinttype!=PELVAVIO.Shared.vLatest.BalancingData.HintType.Generic) {
                // As with BuildType, the header is written before the enum is validated, so an
                // unknown HintType throws with header 2 already emitted.
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                switch (hinttype) {
                    // This case cannot be reached, because Generic is excluded by the enclosing
                    // check.
                    case PELVAVIO.Shared.vLatest.BalancingData.HintType.Generic:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintType.Generic), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintType.Dynamic:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintType.Dynamic), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintType.Hidden:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintType.Hidden), writer);
                        break;
                    // Only Generic, Dynamic and Hidden are accepted. Any other HintType value
                    // makes the writer throw.
                    default:
                        ProtoWriter.ThrowEnumException(writer, hinttype);
                        break;
                }
            }
            // LocaId and IconAssetId follow the non-null rule and are fields 3 and 4.
            s = obj.LocaId;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            s = obj.IconAssetId;
            if (s!=null) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(s, writer);
            }
            // Each requirement becomes one field-5 entry of wire type String, meaning a
            // length-delimited embedded message. Null and empty lists write nothing.
            List<PELVAVIO.Shared.vLatest.Generic.Requirement> values = obj.DisplayRequirements;
            if (values!=null) {
                List<PELVAVIO.Shared.vLatest.Generic.Requirement> list = values;
                for (int j = 0; j<list.Count; j++) {
                    PELVAVIO.Shared.vLatest.Generic.Requirement requirement = list[j];
                    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    // StartSubItem opens a nested length-delimited region and returns a token. The
                    // same token must be passed to EndSubItem after the nested write so the length
                    // covers exactly the requirement's bytes. Starts and ends must pair in nesting
                    // order.
                    SubItemToken token = ProtoWriter.StartSubItem(requirement, writer);
                    // Overload resolution picks the Write method for Requirement, which writes the
                    // nested fields into the open sub-item.
                    Write(requirement, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            // A Priority of 0 is skipped. A negative priority is still written and, as a
            // sign-extended varint, takes ten bytes.
            int num1 = obj.Priority;
            if (num1!=0) {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num1, writer);
            }
            PELVAVIO.Shared.vLatest.BalancingData.HintActionType hintactiontype = obj.ActionType;
            // None is the default action and is omitted from the stream.
            if (hintactiontype!=PELVAVIO.Shared.vLatest.BalancingData.HintActionType.None) {
                // ActionType goes out as field 7 with its integer value. The header again comes
                // before the enum check.
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                switch (hintactiontype) {
                    // This None branch cannot run, because None is filtered out by the check
                    // above.
                    case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.None:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintActionType.None), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToMap:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToMap), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToTeam:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToTeam), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToFusion:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToFusion), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToEvolution:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToEvolution), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToGacha:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToGacha), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToClan:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintActionType.GoToClan), writer);
                        break;
                    // Any HintActionType outside None and the six GoTo members makes the writer
                    // throw.
                    default:
                        ProtoWriter.ThrowEnumException(writer, hintactiontype);
                        break;
                }
            }
            // Condition is field 8 and the last field written. None is treated as the default and
            // omitted, so a reader keeps the target object's current Condition when field 8 is
            // absent.
            PELVAVIO.Shared.vLatest.BalancingData.HintCondition hintcondition = obj.Condition;
            if (hintcondition!=PELVAVIO.Shared.vLatest.BalancingData.HintCondition.None) {
                // The header is written before validation, so an unlisted condition throws after
                // header 8 is in the stream.
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                switch (hintcondition) {
                    // This None branch is unreachable for the same reason as in the other enum
                    // switches: the check above already excludes None.
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.None:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.None), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdLevelUp:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdLevelUp), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdEvolve:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdEvolve), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdEvolveNoMaterial:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.BirdEvolveNoMaterial), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.FreeGachaAvailable:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.FreeGachaAvailable), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanBuyGacha:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanBuyGacha), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanJoinClan:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanJoinClan), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanActivateClanPerk:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.CanActivateClanPerk), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.OncePerSession:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.OncePerSession), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.SingleColorTeam:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.SingleColorTeam), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HintCondition.NoRegionBirdInTeam:
                        ProtoWriter.WriteInt32(((int)PELVAVIO.Shared.vLatest.BalancingData.HintCondition.NoRegionBirdInTeam), writer);
                        break;
                    // Any HintCondition value not named in the cases above, for example one cast
                    // from an unlisted integer, makes the writer throw.
                    default:
                        ProtoWriter.ThrowEnumException(writer, hintcondition);
                        break;
                }
            }
        }
    }
}
