/*
 * Reads PigCombatTableBalancingData and MapAnimationBalancingData from a protobuf-net ProtoReader,
 * and writes MapAnimationBalancingData and CampaignBalancingData to a ProtoWriter, keyed by
 * numeric field tags. The Read methods take a target that may be null, create it on first need,
 * register it with the reader through NoteObject, fill it one field at a time and skip tags they
 * do not know. Nested messages are framed with StartSubItem and EndSubItem tokens and handed to
 * other Read and Write overloads of this partial class, chosen by argument type. The Write methods
 * leave out null references and zero scalars, so the matching reads keep those members at their
 * defaults.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Fills a PigCombatTableBalancingData from the current message of b, reading field headers
        /// until ReadFieldHeader returns 0 at the end of the message or sub-item. When a is passed
        /// in, values are merged into it; when it is null, an instance is created when the first
        /// field arrives, or at the end if none does. Tags 1 to 12 map to members and any other tag
        /// is skipped, so data that carries extra fields still loads.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData a, global::ProtoBuf.ProtoReader b)
        {
            // These hold the decoded enum values across loop passes; each is stored on the object
            // only after its switch accepts the wire number.
            PELVAVIO.Shared.vLatest.BalancingData.CombatTableType e = default(PELVAVIO.Shared.vLatest.BalancingData.CombatTableType);
            PELVAVIO.Shared.vLatest.Generic.LootTableType n = default(PELVAVIO.Shared.vLatest.Generic.LootTableType);
            int num;
            // Each pass handles one field. A repeated field consumes its whole consecutive run
            // inside its branch before control returns here.
            while ((num = b.ReadFieldHeader()) > 0)
            {
                string text2;
                // Dispatch is by field number: 1 falls through to the NameId read at the bottom of
                // the loop, 2 goes to the CombatTableType switch in the else branch, and 3 to 12
                // go to the chained tests below.
                if (num != 1)
                {
                    int num2;
                    if (num != 2)
                    {
                        if (num == 3)
                        {
                            // This lazy-creation block appears in every branch so that the object
                            // exists before its first member is set. NoteObject lets the reader
                            // record the new instance while the message is still being read.
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x, b);
                                a = x;
                            }
                            // Tag 3 is a plain varint stored in RollPriority; a later tag 3 in the
                            // same message overwrites an earlier one.
                            num2 = b.ReadInt32();
                            a.RollPriority = num2;
                            continue;
                        }
                        global::System.Collections.Generic.Dictionary<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int> dictionary3;
                        // nameOnly keeps the dictionary the object already had, so the code can
                        // tell afterwards whether a fresh dictionary was made and has to be
                        // assigned back.
                        global::System.Collections.Generic.Dictionary<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int> nameOnly = default(global::System.Collections.Generic.Dictionary<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int>);
                        KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int> key2 = default(KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int>);
                        SubItemToken token2;
                        if (num == 4)
                        {
                            // Tag 4 holds SlotRequirements as repeated key/value entries keyed by
                            // CharacterSizeType.
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x2 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x2, b);
                                a = x2;
                            }
                            // If SlotRequirements already holds a dictionary, entries are added to
                            // it in place; only a null member gets a new dictionary.
                            dictionary3 = a.SlotRequirements;
                            nameOnly = dictionary3;
                            if (dictionary3 == null)
                            {
                                dictionary3 = new global::System.Collections.Generic.Dictionary<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int>();
                            }
                            // The field number is kept so that TryReadFieldHeader goes on
                            // consuming while the next header repeats tag 4. A different tag ends
                            // the run and leaves that header for the outer loop.
                            num2 = b.FieldNumber;
                            do
                            {
                                // Entries are added through ICollection<KeyValuePair>.Add, which
                                // on a Dictionary throws ArgumentException when the key is already
                                // present. A repeated CharacterSizeType key, including one already
                                // in an existing dictionary, therefore stops the read.
                                global::System.Collections.Generic.Dictionary<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int> dictionary4 = dictionary3;
                                // Each map entry is its own length-delimited sub-message, and the
                                // token bounds the key/value read so that it cannot run past the
                                // entry.
                                token2 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                // key2 is only a default value that selects the KeyValuePair
                                // overload; the entry returned is built from the sub-message
                                // contents.
                                KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int> codeOnly = Read(key2, b);
                                global::ProtoBuf.ProtoReader.EndSubItem(token2, b);
                                ((ICollection<KeyValuePair<PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType, int>>)dictionary4).Add(codeOnly);
                            }
                            while (b.TryReadFieldHeader(num2));
                            // The dictionary is assigned back only when it was created here. For
                            // example, a null SlotRequirements with two entries on the wire gets a
                            // new two-entry dictionary set on the object. An existing dictionary
                            // stays in place with the entries appended, and the setter is not
                            // called.
                            nameOnly = ((nameOnly == dictionary3) ? null : dictionary3);
                            if (nameOnly != null)
                            {
                                a.SlotRequirements = nameOnly;
                            }
                            continue;
                        }
                        if (num == 5)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x3 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x3, b);
                                a = x3;
                            }
                            // Tag 5 is a varint stored in MaxPowerRequirement.
                            num2 = b.ReadInt32();
                            a.MaxPowerRequirement = num2;
                            continue;
                        }
                        global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement> list;
                        global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement> nameOnly2;
                        if (num == 6)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x4 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x4, b);
                                a = x4;
                            }
                            // Tag 6 repeats one Requirement sub-message per element, and elements
                            // are appended to any existing list in wire order.
                            list = a.GenericDropRequirements;
                            nameOnly2 = list;
                            if (list == null)
                            {
                                list = new global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement>();
                            }
                            num2 = b.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement> list2 = list;
                                token2 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                // Passing a typed null selects the Requirement overload and makes
                                // it create a fresh element for each entry.
                                PELVAVIO.Shared.vLatest.Generic.Requirement item = Read((PELVAVIO.Shared.vLatest.Generic.Requirement)null, b);
                                global::ProtoBuf.ProtoReader.EndSubItem(token2, b);
                                list2.Add(item);
                            }
                            while (b.TryReadFieldHeader(num2));
                            // The write-back rule is the same as for SlotRequirements: only a list
                            // created in this branch is set on the object.
                            nameOnly2 = ((nameOnly2 == list) ? null : list);
                            if (nameOnly2 != null)
                            {
                                a.GenericDropRequirements = nameOnly2;
                            }
                            continue;
                        }
                        if (num == 7)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x5 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x5, b);
                                a = x5;
                            }
                            // Tag 7 is a 32-bit float read with ReadSingle into Weight.
                            float weight = b.ReadSingle();
                            a.Weight = weight;
                            continue;
                        }
                        if (num == 8)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x6 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x6, b);
                                a = x6;
                            }
                            // Tag 8 arrives as a varint and is mapped explicitly to LootTableType;
                            // only wire numbers 0 to 3 are accepted.
                            num2 = b.ReadInt32();
                            switch (num2)
                            {
                                case 0:
                                    n = PELVAVIO.Shared.vLatest.Generic.LootTableType.Weighted;
                                    break;
                                case 1:
                                    n = PELVAVIO.Shared.vLatest.Generic.LootTableType.Inventory;
                                    break;
                                case 2:
                                    n = PELVAVIO.Shared.vLatest.Generic.LootTableType.Percent;
                                    break;
                                case 3:
                                    n = PELVAVIO.Shared.vLatest.Generic.LootTableType.LevelBasedContainers;
                                    break;
                                // Any other number goes to ThrowEnumException, so an unrecognised
                                // loot table kind is reported instead of being stored as an
                                // undefined enum value.
                                default:
                                    b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.LootTableType), num2);
                                    break;
                            }
                            a.LootTableType = n;
                            continue;
                        }
                        if (num == 9)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x7 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x7, b);
                                a = x7;
                            }
                            // Tag 9 holds PossiblePigs, one LootDropTable sub-message per element,
                            // read with the same create, append and assign pattern as tag 6.
                            global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list3 = a.PossiblePigs;
                            global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> nameOnly3 = list3;
                            if (list3 == null)
                            {
                                list3 = new global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
                            }
                            num2 = b.FieldNumber;
                            do
                            {
                                // Each LootDropTable entry is bounded by its own token, and the
                                // typed null makes the nested Read create a new element every
                                // time.
                                global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list4 = list3;
                                token2 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                PELVAVIO.Shared.vLatest.Generic.LootDropTable item2 = Read((PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, b);
                                global::ProtoBuf.ProtoReader.EndSubItem(token2, b);
                                list4.Add(item2);
                            }
                            while (b.TryReadFieldHeader(num2));
                            nameOnly3 = ((nameOnly3 == list3) ? null : list3);
                            if (nameOnly3 != null)
                            {
                                a.PossiblePigs = nameOnly3;
                            }
                            continue;
                        }
                        global::System.Collections.Generic.List<string> list5;
                        global::System.Collections.Generic.List<string> nameOnly4;
                        global::System.Collections.Generic.List<int> validRegions;
                        global::System.Collections.Generic.List<int> nameOnly5;
                        if (num == 10)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x8 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x8, b);
                                a = x8;
                            }
                            // Tag 10 repeats plain strings for Tags, and each occurrence adds one
                            // element.
                            list5 = a.Tags;
                            nameOnly4 = list5;
                            if (list5 == null)
                            {
                                list5 = new global::System.Collections.Generic.List<string>();
                            }
                            num2 = b.FieldNumber;
                            do
                            {
                                // ReadString consumes one length-delimited value for each tag-10
                                // header.
                                list5.Add(b.ReadString());
                            }
                            while (b.TryReadFieldHeader(num2));
                            nameOnly4 = ((nameOnly4 == list5) ? null : list5);
                            if (nameOnly4 != null)
                            {
                                a.Tags = nameOnly4;
                            }
                            continue;
                        }
                        if (num == 11)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x9 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x9, b);
                                a = x9;
                            }
                            // Tag 11 fills RemoveAfterRolledTags. Here the two locals swap roles,
                            // with nameOnly4 as the working list and list5 as the original, but
                            // the write-back rule is unchanged.
                            nameOnly4 = a.RemoveAfterRolledTags;
                            list5 = nameOnly4;
                            if (nameOnly4 == null)
                            {
                                nameOnly4 = new global::System.Collections.Generic.List<string>();
                            }
                            num2 = b.FieldNumber;
                            do
                            {
                                nameOnly4.Add(b.ReadString());
                            }
                            while (b.TryReadFieldHeader(num2));
                            list5 = ((list5 == nameOnly4) ? null : nameOnly4);
                            if (list5 != null)
                            {
                                a.RemoveAfterRolledTags = list5;
                            }
                            continue;
                        }
                        if (num == 12)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x10 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x10, b);
                                a = x10;
                            }
                            // Tag 12 holds ValidRegions integers, which may arrive either as one
                            // varint per field or packed.
                            validRegions = a.ValidRegions;
                            nameOnly5 = validRegions;
                            if (validRegions == null)
                            {
                                validRegions = new global::System.Collections.Generic.List<int>();
                            }
                            // A length-delimited wire type means the packed form, where all values
                            // sit in one sub-item and HasSubValue yields them until its end. Any
                            // other wire type is read as a run of separate tag-12 varints.
                            if (b.WireType != WireType.String)
                            {
                                num2 = b.FieldNumber;
                                do
                                {
                                    validRegions.Add(b.ReadInt32());
                                }
                                while (b.TryReadFieldHeader(num2));
                            }
                            else
                            {
                                SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, b))
                                {
                                    validRegions.Add(b.ReadInt32());
                                }
                                global::ProtoBuf.ProtoReader.EndSubItem(token3, b);
                            }
                            // Only a ValidRegions list created in this branch is set on the
                            // object; an existing list keeps its identity and just grows.
                            nameOnly5 = ((nameOnly5 == validRegions) ? null : validRegions);
                            if (nameOnly5 != null)
                            {
                                a.ValidRegions = nameOnly5;
                            }
                        }
                        else
                        {
                            // Unknown tags still create the object, so a message that holds only
                            // unknown fields produces an empty instance. SkipField then moves past
                            // the value, whatever its wire type.
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x11 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x11, b);
                                a = x11;
                            }
                            b.SkipField();
                        }
                    }
                    else
                    {
                        if ((object)a == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x12 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(x12, b);
                            a = x12;
                        }
                        // Tag 2 maps wire numbers 0 to 5 to CombatTableType, and any other number
                        // goes to ThrowEnumException.
                        num2 = b.ReadInt32();
                        switch (num2)
                        {
                            case 0:
                                e = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Hidden;
                                break;
                            case 1:
                                e = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Random;
                                break;
                            case 2:
                                e = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.PvP;
                                break;
                            case 3:
                                e = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.EventBased;
                                break;
                            case 4:
                                e = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.QuestBased;
                                break;
                            case 5:
                                e = PELVAVIO.Shared.vLatest.BalancingData.CombatTableType.Dungeon;
                                break;
                            default:
                                b.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.CombatTableType), num2);
                                break;
                        }
                        a.CombatTableType = e;
                    }
                    continue;
                }
                if ((object)a == null)
                {
                    PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x13 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                    global::ProtoBuf.ProtoReader.NoteObject(x13, b);
                    a = x13;
                }
                // Tag 1 is a string for NameId, assigned only when the reader returns a non-null
                // value, so an existing NameId is kept otherwise.
                text2 = b.ReadString();
                if (text2 != null)
                {
                    a.NameId = text2;
                }
            }
            // An empty message still yields a new, registered instance rather than null when a was
            // null.
            if ((object)a == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData x14 = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatTableBalancingData();
                global::ProtoBuf.ProtoReader.NoteObject(x14, b);
                a = x14;
            }
            return a;
        }

        /// <summary>
        /// Writes a MapAnimationBalancingData as tags 1 to 5, each written only when its member is
        /// non-null.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData a, global::ProtoBuf.ProtoWriter b)
        {
            // The test compares exact types rather than assignability, so an instance of a derived
            // type reaches ThrowUnexpectedSubtype instead of being written without its extra
            // members.
            if ((object)a.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData), a.GetType());
            }
            // Null strings are skipped entirely, so the reader leaves NameId at whatever the
            // target already holds.
            string nameId = a.NameId;
            if (nameId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(nameId, b);
            }
            // Each SceneStates element is written with its own tag-2 header. A null list and an
            // empty list both write nothing, so the reader cannot tell them apart.
            List<string> sceneStates = a.SceneStates;
            if (sceneStates != null)
            {
                List<string> list = sceneStates;
                using (List<string>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string current = enumerator.Current;
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                        global::ProtoBuf.ProtoWriter.WriteString(current, b);
                    }
                }
            }
            // Start values are written unpacked, one tag-3 varint per element, and the reader also
            // accepts the packed form. For example, Start = [4, 7] is written as header 3, value
            // 4, header 3, value 7.
            List<int> start = a.Start;
            if (start != null)
            {
                using (List<int>.Enumerator enumerator2 = start.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        int current2 = enumerator2.Current;
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                        global::ProtoBuf.ProtoWriter.WriteInt32(current2, b);
                    }
                }
            }
            // Finish uses tag 4 in the same unpacked form as Start.
            List<int> finish = a.Finish;
            if (finish != null)
            {
                using (List<int>.Enumerator enumerator3 = finish.GetEnumerator())
                {
                    while (enumerator3.MoveNext())
                    {
                        int current3 = enumerator3.Current;
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
                        global::ProtoBuf.ProtoWriter.WriteInt32(current3, b);
                    }
                }
            }
            // IslandStateId is written under tag 5.
            string islandStateId = a.IslandStateId;
            if (islandStateId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, b);
                global::ProtoBuf.ProtoWriter.WriteString(islandStateId, b);
            }
        }
        /// <summary>
        /// Reads a MapAnimationBalancingData with the same pattern as the combat table read. The
        /// target is created lazily, values are appended into existing lists, lists are assigned
        /// back only when created here, and unknown tags are skipped.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData a, global::ProtoBuf.ProtoReader b)
        {
            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {
                string text2;
                // Tag 1 falls through to the NameId read at the end of the loop and tag 2 goes to
                // the SceneStates branch in the else part; tags 3 to 5 are tested here.
                if (num != 1)
                {
                    int num2;
                    global::System.Collections.Generic.List<int> start;
                    global::System.Collections.Generic.List<int> nameOnly2;
                    global::System.Collections.Generic.List<int> finish;
                    global::System.Collections.Generic.List<int> nameOnly3;
                    if (num != 2)
                    {
                        if (num == 3)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData x2 = new PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x2, b);
                                a = x2;
                            }
                            start = a.Start;
                            nameOnly2 = start;
                            if (start == null)
                            {
                                start = new global::System.Collections.Generic.List<int>();
                            }
                            // Start may arrive packed (length-delimited) or as separate varints.
                            // Both forms append to the same list, so mixed runs build up in wire
                            // order.
                            if (b.WireType != WireType.String)
                            {
                                num2 = b.FieldNumber;
                                do
                                {
                                    start.Add(b.ReadInt32());
                                }
                                while (b.TryReadFieldHeader(num2));
                            }
                            else
                            {
                                SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, b))
                                {
                                    start.Add(b.ReadInt32());
                                }
                                global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                            }
                            nameOnly2 = ((nameOnly2 == start) ? null : start);
                            if (nameOnly2 != null)
                            {
                                a.Start = nameOnly2;
                            }
                            continue;
                        }
                        if (num == 4)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData x3 = new PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x3, b);
                                a = x3;
                            }
                            finish = a.Finish;
                            nameOnly3 = finish;
                            if (finish == null)
                            {
                                finish = new global::System.Collections.Generic.List<int>();
                            }
                            // Finish is handled the same way as Start, under tag 4.
                            if (b.WireType != WireType.String)
                            {
                                num2 = b.FieldNumber;
                                do
                                {
                                    finish.Add(b.ReadInt32());
                                }
                                while (b.TryReadFieldHeader(num2));
                            }
                            else
                            {
                                SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(b);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, b))
                                {
                                    finish.Add(b.ReadInt32());
                                }
                                global::ProtoBuf.ProtoReader.EndSubItem(token2, b);
                            }
                            nameOnly3 = ((nameOnly3 == finish) ? null : finish);
                            if (nameOnly3 != null)
                            {
                                a.Finish = nameOnly3;
                            }
                            continue;
                        }
                        if (num == 5)
                        {
                            if ((object)a == null)
                            {
                                PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData x4 = new PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData();
                                global::ProtoBuf.ProtoReader.NoteObject(x4, b);
                                a = x4;
                            }
                            // Tag 5 sets IslandStateId only when a non-null string comes back.
                            text2 = b.ReadString();
                            if (text2 != null)
                            {
                                a.IslandStateId = text2;
                            }
                            continue;
                        }
                        // Any other tag still creates the target before SkipField discards the
                        // value.
                        if ((object)a == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData x6 = new PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(x6, b);
                            a = x6;
                        }
                        b.SkipField();
                    }
                    else
                    {
                        if ((object)a == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData x5 = new PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData();
                            global::ProtoBuf.ProtoReader.NoteObject(x5, b);
                            a = x5;
                        }
                        // Tag 2 appends consecutive SceneStates strings. A later tag-2 run that is
                        // not adjacent re-enters here and appends to the list set on the first
                        // pass.
                        global::System.Collections.Generic.List<string> sceneStates = a.SceneStates;
                        global::System.Collections.Generic.List<string> nameOnly = sceneStates;
                        if (sceneStates == null)
                        {
                            sceneStates = new global::System.Collections.Generic.List<string>();
                        }
                        num2 = b.FieldNumber;
                        do
                        {
                            sceneStates.Add(b.ReadString());
                        }
                        while (b.TryReadFieldHeader(num2));
                        nameOnly = ((nameOnly == sceneStates) ? null : sceneStates);
                        if (nameOnly != null)
                        {
                            a.SceneStates = nameOnly;
                        }
                    }
                    continue;
                }
                if ((object)a == null)
                {
                    PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData x8 = new PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData();
                    global::ProtoBuf.ProtoReader.NoteObject(x8, b);
                    a = x8;
                }
                text2 = b.ReadString();
                if (text2 != null)
                {
                    a.NameId = text2;
                }
            }
            // This keeps the result non-null even for an empty message.
            if ((object)a == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData x9 = new PELVAVIO.Shared.vLatest.BalancingData.MapAnimationBalancingData();
                global::ProtoBuf.ProtoReader.NoteObject(x9, b);
                a = x9;
            }
            return a;
        }
        /// <summary>
        /// Writes a CampaignBalancingData as tags 1 to 12, leaving out null references and zero
        /// scalars. Like the other Write method, it rejects any subclass of the declared type.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.CampaignBalancingData a, global::ProtoBuf.ProtoWriter b)
        {
            if (((object)a).GetType() != typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CampaignBalancingData))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CampaignBalancingData), ((object)a).GetType());
            string nameId = a.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                ProtoWriter.WriteString(nameId, b);
            }
            string assetId = a.AssetId;
            if (assetId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                ProtoWriter.WriteString(assetId, b);
            }
            // TemplateType is written only when it is nonzero. The switch maps each known member
            // to its wire number and passes any other value to ThrowEnumException instead of
            // writing it.
            PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType templateType = a.TemplateType;
            if (templateType != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                switch (templateType)
                {
                    case PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType.None:
                        ProtoWriter.WriteInt32(0, b);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType.Story:
                        ProtoWriter.WriteInt32(1, b);
                        break;
                    case PELVAVIO.Shared.vLatest.BalancingData.CampaignTemplateType.Event:
                        ProtoWriter.WriteInt32(2, b);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(b, (object)templateType);
                        break;
                }
            }
            string questID = a.QuestID;
            if (questID != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, b);
                ProtoWriter.WriteString(questID, b);
            }
            // Each Requirement is its own tag-5 sub-message. StartSubItem receives the element,
            // and the nested Write then emits its fields inside the length prefix.
            List<PELVAVIO.Shared.vLatest.Generic.Requirement> requirements = a.Requirements;
            if (requirements != null)
            {
                List<PELVAVIO.Shared.vLatest.Generic.Requirement> list = requirements;
                using (List<PELVAVIO.Shared.vLatest.Generic.Requirement>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PELVAVIO.Shared.vLatest.Generic.Requirement current = enumerator.Current;
                        ProtoWriter.WriteFieldHeader(5, WireType.String, b);
                        SubItemToken token = ProtoWriter.StartSubItem((object)current, b);
                        // The nested Write call picks the Requirement overload by argument type,
                        // and the token closes the length prefix after it returns.
                        global::PELVAVIO.Shared.Models.Serialization.Write(current, b);
                        ProtoWriter.EndSubItem(token, b);
                    }
                }
            }
            // StartDate and EndData are 64-bit varints under tags 6 and 7, both left out when 0,
            // so a zero reads back as the default.
            long startDate = a.StartDate;
            if (startDate != 0L)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
                ProtoWriter.WriteInt64(startDate, b);
            }
            long endData = a.EndData;
            if (endData != 0L)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
                ProtoWriter.WriteInt64(endData, b);
            }
            // Content (tag 8) and BlockedScoutPositions (tag 10) are repeated strings with one
            // header per element; a null or empty list writes nothing.
            List<string> content = a.Content;
            if (content != null)
            {
                List<string> list2 = content;
                using (List<string>.Enumerator enumerator2 = list2.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        string current2 = enumerator2.Current;
                        ProtoWriter.WriteFieldHeader(8, WireType.String, b);
                        ProtoWriter.WriteString(current2, b);
                    }
                }
            }
            // TrackingItem goes under tag 9 when it is non-null.
            string trackingItem = a.TrackingItem;
            if (trackingItem != null)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, b);
                ProtoWriter.WriteString(trackingItem, b);
            }
            List<string> blockedScoutPositions = a.BlockedScoutPositions;
            if (blockedScoutPositions != null)
            {
                List<string> list3 = blockedScoutPositions;
                using (List<string>.Enumerator enumerator3 = list3.GetEnumerator())
                {
                    while (enumerator3.MoveNext())
                    {
                        string current3 = enumerator3.Current;
                        ProtoWriter.WriteFieldHeader(10, WireType.String, b);
                        ProtoWriter.WriteString(current3, b);
                    }
                }
            }
            // Each DialogTriggers entry becomes a tag-11 sub-message written by the KeyValuePair
            // overload. Entries follow the dictionary's enumeration order, which Dictionary does
            // not define.
            Dictionary<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> dialogTriggers = a.DialogTriggers;
            if (dialogTriggers != null)
            {
                Dictionary<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> dictionary = dialogTriggers;
                using (Dictionary<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string>.Enumerator enumerator4 = dictionary.GetEnumerator())
                {
                    while (enumerator4.MoveNext())
                    {
                        KeyValuePair<PELVAVIO.Shared.vLatest.Generic.DialogTrigger, string> current4 = enumerator4.Current;
                        ProtoWriter.WriteFieldHeader(11, WireType.String, b);
                        // Unlike the Requirement elements above, no object is passed to
                        // StartSubItem for a pair.
                        SubItemToken token2 = ProtoWriter.StartSubItem((object)null, b);
                        global::PELVAVIO.Shared.Models.Serialization.Write(current4, b);
                        ProtoWriter.EndSubItem(token2, b);
                    }
                }
            }
            // ZoneIndex is tag 12 and is left out when it is 0, so zone 0 and an unset zone look
            // the same on the wire.
            int zoneIndex = a.ZoneIndex;
            if (zoneIndex != 0)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, b);
                ProtoWriter.WriteInt32(zoneIndex, b);
            }
        }
    }
}
