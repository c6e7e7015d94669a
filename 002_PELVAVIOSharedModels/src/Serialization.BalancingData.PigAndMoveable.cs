/*
 * Converts two balancing-data types, PigBalancingData and MoveableBalancingData, to and from
 * protobuf wire format through protobuf-net's ProtoWriter and ProtoReader. Each Write method emits
 * fields in ascending field-number order and leaves out null references and zero, false or
 * default-enum values, so a missing field on read means "not set". Each Read method loops over
 * incoming field headers, creates the target object the first time it needs one, and either copies
 * each known field onto it or skips the field. The nested loot tables, requirements and reaction
 * strategies go through the matching Write and Read overloads of this same partial class. Two
 * enums use gapped wire numbers, and the Write and Read switches must keep the same number for
 * each member.
 */
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models {
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Writes one PigBalancingData as a sequence of tagged fields into the writer b, which is
        /// already positioned inside the message. Field numbers are fixed and have gaps (5, 6, 10,
        /// 11, 14, 15 and 21 to 26 never appear), so a maintainer adding a field must pick an
        /// unused number and add the same number to the Read switch below.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData a, global::ProtoBuf.ProtoWriter b) {
            // Only the exact type is accepted: a subclass instance reaches ThrowUnexpectedSubtype
            // before any field is written, because this method would silently drop any members the
            // subclass adds.
            if ((object)((object)a).GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData), ((object)a).GetType());
            {
                // Strings are written only when non-null, so null and "never set" look the same on
                // the wire. An empty string is still written: header byte 0x0A (field 1 << 3 |
                // wire type 2) followed by length 0.
                string val = a.NameId;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.ProtoWriter.WriteString(val, b);
                }
            }
            {
                string val = a.LocaId;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.ProtoWriter.WriteString(val, b);
                }
            }
            {
                // A float is skipped when it equals 0, so a BaseHealth of 0 is not sent and Read
                // leaves whatever value the newly constructed object has. When it is sent, the
                // header is 0x1D (field 3 << 3 | wire type 5) followed by four little-endian
                // bytes.
                float val = a.BaseHealth;
                if (val != default(float)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, b);
                    global::ProtoBuf.ProtoWriter.WriteSingle(val, b);
                }
            }
            {
                // Ints use varint encoding and are skipped at 0. Under standard protobuf int32
                // rules a negative delta such as -1 takes ten bytes on the wire, while small
                // positive values take one.
                int val = a.InitialTurnCounterDelta;
                if (val != default(int)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, b);
                }
            }
            {
                // Field 7 follows field 4 directly. Fields 5 and 6 are never written, and Read has
                // no case for them, so it skips them if they appear.
                float val = a.BaseDamage;
                if (val != default(float)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, b);
                    global::ProtoBuf.ProtoWriter.WriteSingle(val, b);
                }
            }
            {
                string val = a.CharacterAssetId;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.ProtoWriter.WriteString(val, b);
                }
            }
            {
                float val = a.PushModifier;
                if (val != default(float)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, b);
                    global::ProtoBuf.ProtoWriter.WriteSingle(val, b);
                }
            }
            {
                // Each loot table becomes its own field-12 entry rather than one packed block. An
                // empty list writes nothing, which Read cannot tell apart from a null list.
                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> LootTables = a.LootTables;
                if (LootTables != null) {
                    global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> val = LootTables;
                    foreach (global::PELVAVIO.Shared.vLatest.Generic.LootDropTable x in val) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, b);
                        // StartSubItem and EndSubItem bracket the nested message so that it is
                        // length-prefixed. The token ties each pair together, and the nested Write
                        // must run between them in this order.
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(x, b);
                        Write(x, b);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
                    }
                }
            }
            {
                // Repeated strings write one field-13 header per element. For example, ["a", "b"]
                // becomes two consecutive field-13 entries, and Read's TryReadFieldHeader loop
                // gathers both into one list.
                global::System.Collections.Generic.List<string> PassiveSkill = a.PassiveSkill;
                if (PassiveSkill != null) {
                    global::System.Collections.Generic.List<string> val = PassiveSkill;
                    foreach (string x in val) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, b);
                        global::ProtoBuf.ProtoWriter.WriteString(x, b);
                    }
                }
            }
            {
                string val = a.ActiveSkill;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.ProtoWriter.WriteString(val, b);
                }
            }
            {
                int val = a.Power;
                if (val != default(int)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, b);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, b);
                }
            }
            {
                // Region ids are written unpacked, with one varint header per element. Read also
                // accepts the packed form under the same field number, so data written either way
                // decodes.
                global::System.Collections.Generic.List<int> val = a.AllowedRegions;
                if (val != null) {
                    foreach (int x in val) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, b);
                        global::ProtoBuf.ProtoWriter.WriteInt32(x, b);
                    }
                }
            }
            {
                // Requirements use the same length-prefixed sub-message pattern as the loot
                // tables, under field 19.
                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> SpawnRequirements = a.SpawnRequirements;
                if (SpawnRequirements != null) {
                    global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> val = SpawnRequirements;
                    foreach (global::PELVAVIO.Shared.vLatest.Generic.Requirement x in val) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, b);
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(x, b);
                        Write(x, b);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
                    }
                }
            }
            {
                global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum SpawnType = a.SpawnType;
                // All is only skipped here if it is the enum's default value. In that case a
                // missing field 20 reads back as All, because Read leaves SpawnType untouched.
                if (SpawnType != default(global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum)) {
                    // The header goes out before the switch, so each case only writes the mapped
                    // number. For example, BossPig produces field 20 with varint 1000, which takes
                    // the two bytes 0xE8 0x07, while PvP produces a single byte 1.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, b);
                    switch (SpawnType) {
                    case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.All:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.PvP:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.PvE:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.Hidden:
                        // Hidden goes on the wire as 999, not 3, so the numbering here has a
                        // gap. Any reader must map 999 back to Hidden, as the Read switch does.
                        global::ProtoBuf.ProtoWriter.WriteInt32(999, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.BossPig:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1000, b);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, SpawnType);
                        break;
                    }
                }
            }
            {
                // Tags use field 27 and repeat the pattern of one header per string, like
                // PassiveSkill.
                global::System.Collections.Generic.List<string> Tags = a.Tags;
                if (Tags != null) {
                    global::System.Collections.Generic.List<string> val = Tags;
                    foreach (string x in val) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.String, b);
                        global::ProtoBuf.ProtoWriter.WriteString(x, b);
                    }
                }
            }
            {
                // The whole field is left out when SizeType equals the enum's default value, so
                // that member round-trips as "absent" and relies on Read leaving the property as
                // constructed.
                global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType SizeType = a.SizeType;
                if (SizeType != default(global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Variant, b);
                    // Members up to Tall map to wire numbers 0 to 4 in declaration order. For
                    // example, Fat writes varint 3 after header 28.
                    switch (SizeType) {
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Small:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Regular:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Strong:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Fat:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Tall:
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.SmallPig:
                        // From SmallPig on, sizes are written as 100 to 105, not 5 onward. These numbers
                        // must stay in step with the Read switch for field 28, or existing data
                        // will decode to the wrong size or throw.
                        global::ProtoBuf.ProtoWriter.WriteInt32(100, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.MediumPig:
                        global::ProtoBuf.ProtoWriter.WriteInt32(101, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.LargePig:
                        global::ProtoBuf.ProtoWriter.WriteInt32(102, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.HugePig:
                        global::ProtoBuf.ProtoWriter.WriteInt32(103, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Custom:
                        global::ProtoBuf.ProtoWriter.WriteInt32(104, b);
                        break;
                    case global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Undefined:
                        global::ProtoBuf.ProtoWriter.WriteInt32(105, b);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, SizeType);
                        break;
                    }
                }
            }
            {
                // CollectionId (29) and SortPriority (30) share the int rule: 0 is not sent, and
                // Read does not touch the property when the field is absent.
                int val = a.CollectionId;
                if (val != default(int)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.Variant, b);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, b);
                }
            }
            {
                int val = a.SortPriority;
                if (val != default(int)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.Variant, b);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, b);
                }
            }
            {
                // AttackGroupId (31) and PigCategoryLocaID (32) follow the null-skipping string
                // rule used for the earlier string fields.
                string val = a.AttackGroupId;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.ProtoWriter.WriteString(val, b);
                }
            }
            {
                string val = a.PigCategoryLocaID;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.String, b);
                    global::ProtoBuf.ProtoWriter.WriteString(val, b);
                }
            }
            {
                // ReactionStrategies is the last and highest field, 33. Each element goes through
                // the ReactionStrategy Write overload inside its own length-prefixed sub-item.
                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategy> ReactionStrategies = a.ReactionStrategies;
                if (ReactionStrategies != null) {
                    global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategy> val = ReactionStrategies;
                    foreach (global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategy x in val) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(33, global::ProtoBuf.WireType.String, b);
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(x, b);
                        Write(x, b);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
                    }
                }
            }
        }
        /// <summary>
        /// Reads a PigBalancingData from b, filling the passed-in instance a when it is non-null
        /// and otherwise creating a new one. The method always returns a non-null object, even for
        /// an empty message, and stops when ReadFieldHeader reports no further field at this
        /// nesting level.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData a, global::ProtoBuf.ProtoReader b) {
            int num;
            // ReadFieldHeader returns 0 or less at the end of the current message or sub-item.
            // This is what lets the same method decode a top-level pig and a nested one.
            while ((num = b.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        // Every case repeats this lazy creation, so the object exists before its
                        // first property is set. NoteObject registers the new instance with the
                        // reader at that moment.
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            // A null from ReadString is ignored, so an existing NameId on a reused
                            // instance is kept rather than cleared.
                            string val = b.ReadString();
                            if (val != null) a.NameId = val;
                        }
                        continue;
                    }
                    case 2: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            string val = b.ReadString();
                            if (val != null) a.LocaId = val;
                        }
                        continue;
                    }
                    case 3: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        // Floats and ints are assigned as soon as their field appears, with no
                        // default check. An explicitly sent 0 therefore overwrites a nonzero value
                        // on a reused instance.
                        a.BaseHealth = b.ReadSingle();
                        continue;
                    }
                    case 4: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        a.InitialTurnCounterDelta = b.ReadInt32();
                        continue;
                    }
                    case 7: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        a.BaseDamage = b.ReadSingle();
                        continue;
                    }
                    case 8: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            string val = b.ReadString();
                            if (val != null) a.CharacterAssetId = val;
                        }
                        continue;
                    }
                    case 9: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        a.PushModifier = b.ReadSingle();
                        continue;
                    }
                    case 12: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            // val2 starts as the instance's current list. If that list exists, new
                            // items are appended to it in place, so decoding into a populated
                            // object extends LootTables rather than replacing it.
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> val = a.LootTables, val2 = val;
                            if (val == null) val = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
                            // The current field number is captured so that TryReadFieldHeader
                            // consumes only consecutive entries of this same field. A later,
                            // non-adjacent field-12 entry re-enters this case and appends to the
                            // same list.
                            int fieldNumber = b.FieldNumber;
                            do {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropTable> obj = val;
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                // Passing null makes the LootDropTable Read overload create a
                                // fresh element for each entry. The surrounding token confines
                                // that read to the element's length-prefixed bytes.
                                global::PELVAVIO.Shared.vLatest.Generic.LootDropTable x = Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, b);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                                obj.Add(x);
                            } while (b.TryReadFieldHeader(fieldNumber));
                            // This sets val2 to null when the list was reused, because the items
                            // are already in place, and to the new list when there was none. For
                            // example, a null LootTables with two incoming entries ends up as a
                            // new two-item list assigned to the property.
                            val2 = (object)val2 == (object)val ? null : val;
                            if (val2 != null) a.LootTables = val2;
                        }
                        continue;
                    }
                    case 13: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            // PassiveSkill follows the same reuse-or-create list logic. Each
                            // consecutive field-13 string is appended in wire order.
                            global::System.Collections.Generic.List<string> val = a.PassiveSkill, val2 = val;
                            if (val == null) val = new global::System.Collections.Generic.List<string>();
                            int fieldNumber = b.FieldNumber;
                            do
                                val.Add(b.ReadString());
                            while (b.TryReadFieldHeader(fieldNumber));
                            val2 = (object)val2 == (object)val ? null : val;
                            if (val2 != null) a.PassiveSkill = val2;
                        }
                        continue;
                    }
                    case 16: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            string val = b.ReadString();
                            if (val != null) a.ActiveSkill = val;
                        }
                        continue;
                    }
                    case 17: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        a.Power = b.ReadInt32();
                        continue;
                    }
                    case 18: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            // AllowedRegions uses the same list-reuse rule as the other lists, but
                            // it has to handle two encodings under field 18.
                            global::System.Collections.Generic.List<int> val = a.AllowedRegions, val2 = val;
                            if (val == null) val = new global::System.Collections.Generic.List<int>();
                            // A wire type other than String means unpacked varints, with one
                            // header per value, which is exactly what the Write method produces.
                            if (b.WireType != global::ProtoBuf.WireType.String) {
                                int fieldNumber = b.FieldNumber;
                                do
                                    val.Add(b.ReadInt32());
                                while (b.TryReadFieldHeader(fieldNumber));
                            } else {
                                // A String wire type means a packed block: one length-prefixed run
                                // of varints that HasSubValue walks until the sub-item's length is
                                // used up.
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) val.Add(b.ReadInt32());
                                global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                            }
                            val2 = (object)val2 == (object)val ? null : val;
                            if (val2 != null) a.AllowedRegions = val2;
                        }
                        continue;
                    }
                    case 19: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            // SpawnRequirements mirrors the LootTables case, with each element
                            // read through the Requirement Read overload.
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> val = a.SpawnRequirements, val2 = val;
                            if (val == null) val = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.Requirement>();
                            int fieldNumber = b.FieldNumber;
                            do {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.Requirement> obj = val;
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                global::PELVAVIO.Shared.vLatest.Generic.Requirement x = Read((global::PELVAVIO.Shared.vLatest.Generic.Requirement)null, b);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                                obj.Add(x);
                            } while (b.TryReadFieldHeader(fieldNumber));
                            val2 = (object)val2 == (object)val ? null : val;
                            if (val2 != null) a.SpawnRequirements = val2;
                        }
                        continue;
                    }
                    case 20: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum val;
                            // The raw number is mapped back explicitly instead of cast, because
                            // the wire numbers 999 and 1000 need not match the enum's own
                            // underlying values.
                            int raw = b.ReadInt32();
                            switch (raw) {
                                case 0:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.All;
                                    break;
                                case 1:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.PvP;
                                    break;
                                case 2:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.PvE;
                                    break;
                                // 999 is the wire number for Hidden and pairs with the Write
                                // switch. Any other unmatched number goes to ThrowEnumException.
                                case 999:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.Hidden;
                                    break;
                                case 1000:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum.BossPig;
                                    break;
                                // Any number not listed, such as 3, reaches ThrowEnumException.
                                // The following assignment only keeps val definitely assigned for
                                // the compiler.
                                default:
                                    b.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum), raw);
                                    val = default(global::PELVAVIO.Shared.vLatest.BalancingData.PigTypeEnum);
                                    break;
                            }
                            a.SpawnType = val;
                        }
                        continue;
                    }
                    case 27: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            // Tags use the same append logic as PassiveSkill, under field 27.
                            global::System.Collections.Generic.List<string> val = a.Tags, val2 = val;
                            if (val == null) val = new global::System.Collections.Generic.List<string>();
                            int fieldNumber = b.FieldNumber;
                            do
                                val.Add(b.ReadString());
                            while (b.TryReadFieldHeader(fieldNumber));
                            val2 = (object)val2 == (object)val ? null : val;
                            if (val2 != null) a.Tags = val2;
                        }
                        continue;
                    }
                    case 28: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType val;
                            // As with SpawnType, the number is switched on rather than cast, so
                            // the gapped numbering from 100 to 105 maps back to named members.
                            int raw = b.ReadInt32();
                            switch (raw) {
                                case 0:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Small;
                                    break;
                                case 1:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Regular;
                                    break;
                                case 2:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Strong;
                                    break;
                                case 3:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Fat;
                                    break;
                                case 4:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Tall;
                                    break;
                                // 100 to 105 are the wire numbers for SmallPig through Undefined, matching
                                // the Write switch. 5 to 99 are not accepted and throw.
                                case 100:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.SmallPig;
                                    break;
                                case 101:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.MediumPig;
                                    break;
                                case 102:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.LargePig;
                                    break;
                                case 103:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.HugePig;
                                    break;
                                case 104:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Custom;
                                    break;
                                case 105:
                                    val = global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Undefined;
                                    break;
                                // An unlisted number, for example 5 or 106, is passed to
                                // ThrowEnumException together with the enum type. The default
                                // assignment below exists only to satisfy definite assignment.
                                default:
                                    b.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType), raw);
                                    val = default(global::PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType);
                                    break;
                            }
                            a.SizeType = val;
                        }
                        continue;
                    }
                    case 29: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        // CollectionId, and SortPriority after it, are plain varint reads assigned
                        // directly, like Power.
                        a.CollectionId = b.ReadInt32();
                        continue;
                    }
                    case 30: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        a.SortPriority = b.ReadInt32();
                        continue;
                    }
                    case 31: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            // AttackGroupId and PigCategoryLocaID keep the null-ignoring string
                            // rule, so a null read leaves the existing value in place.
                            string val = b.ReadString();
                            if (val != null) a.AttackGroupId = val;
                        }
                        continue;
                    }
                    case 32: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            string val = b.ReadString();
                            if (val != null) a.PigCategoryLocaID = val;
                        }
                        continue;
                    }
                    case 33: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        {
                            // ReactionStrategies is the last list field and uses the same reuse,
                            // append and assign-if-new pattern as LootTables.
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategy> val = a.ReactionStrategies, val2 = val;
                            if (val == null) val = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategy>();
                            int fieldNumber = b.FieldNumber;
                            do {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategy> obj = val;
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategy x = Read((global::PELVAVIO.Shared.vLatest.Generic.ReactionStrategy)null, b);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                                obj.Add(x);
                            } while (b.TryReadFieldHeader(fieldNumber));
                            val2 = (object)val2 == (object)val ? null : val;
                            if (val2 != null) a.ReactionStrategies = val2;
                        }
                        continue;
                    }
                }
                // Control reaches this point only for field numbers that have no case. The object
                // is still created first, so a message made up only of unknown fields still
                // produces an instance.
                if ((object)a == null) {
                    global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                    global::ProtoBuf.ProtoReader.NoteObject(val, b);
                    a = val;
                }
                // Unknown fields, including the gaps such as 5, 6 or 14, are skipped by their wire
                // type. This keeps the reader aligned on the next header, and the data is
                // discarded.
                b.SkipField();
            }
            // This handles a message with no fields at all. An empty pig still comes back as a
            // new, registered object with constructor values, never null.
            if ((object)a == null) {
                global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.PigBalancingData();
                global::ProtoBuf.ProtoReader.NoteObject(val, b);
                a = val;
            }
            return a;
        }
        /// <summary>
        /// Writes a MoveableBalancingData that has a single field, number 14. Like the pig writer,
        /// it rejects subclass instances before writing anything.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData a, global::ProtoBuf.ProtoWriter b) {
            if ((object)((object)a).GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData), ((object)a).GetType());
            {
                // A bool is written only when true, as varint 1 after header 0x70 (field 14 << 3 |
                // wire type 0). False is left out, and Read then keeps the constructed value.
                bool val = a.IgnoreFinishCondition;
                if (val) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, b);
                    global::ProtoBuf.ProtoWriter.WriteBoolean(val, b);
                }
            }
        }
        /// <summary>
        /// Reads a MoveableBalancingData using the same loop, lazy creation and skip rules as the
        /// pig reader, and always returns a non-null object.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData a, global::ProtoBuf.ProtoReader b) {
            int num;
            while ((num = b.ReadFieldHeader()) > 0) {
                switch (num) {
                    // Field 14 is the only field recognized here. Any nonzero varint reads back as
                    // true through ReadBoolean.
                    case 14: {
                        if ((object)a == null) {
                            global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(val, b);
                            a = val;
                        }
                        a.IgnoreFinishCondition = b.ReadBoolean();
                        continue;
                    }
                }
                // Every other field number is treated as unknown: the object is created if needed
                // and the field is skipped.
                if ((object)a == null) {
                    global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData();
                    global::ProtoBuf.ProtoReader.NoteObject(val, b);
                    a = val;
                }
                b.SkipField();
            }
            // An empty message yields a fresh instance, so callers never receive null from this
            // method.
            if ((object)a == null) {
                global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData val = new global::PELVAVIO.Shared.vLatest.BalancingData.MoveableBalancingData();
                global::ProtoBuf.ProtoReader.NoteObject(val, b);
                a = val;
            }
            return a;
        }
    }
}
