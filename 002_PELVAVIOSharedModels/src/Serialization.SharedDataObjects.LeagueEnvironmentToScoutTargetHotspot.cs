/*
 * Converts several shared game data objects to and from the protocol buffer wire format with
 * protobuf-net's ProtoWriter and ProtoReader: a league environment of four string ids, an
 * inventory of many item and id lists plus two scalars, a league record holding two nested timers,
 * and a scouting hotspot on the writing side. Each Write first rejects any runtime type other than
 * the exact declared one, then emits only fields that are non-null or non-zero, under fixed field
 * numbers. Each Read loops over field headers, creates its target lazily on the first field, and
 * merges into an instance that is passed in. Nested objects and list elements go through the
 * matching Read or Write overload between StartSubItem and EndSubItem, which bound each nested
 * payload with a length prefix. A reader and writer pair must agree on every field number and wire
 * type for data to round-trip.
 */
namespace PELVAVIO.Shared.Models
{
    using System;
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;
    using global::PELVAVIO.Shared.vLatest.SharedDataObjects;
    using global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
    using global::PELVAVIO.Shared.vLatest.SharedDataObjects.League;
    using global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
    using global::System.Collections.Generic;
    using PELVAVIO.Shared.vLatest.Generic;
    
    
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Writes fields in ascending order, 1 to 4, each as a length-delimited string. The one
        /// local oField is reused for all four properties, because each value is written before the
        /// next property is fetched.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject obj, ProtoWriter writer)
        {
            // Only the exact declared type may be written. A derived instance throws here, because
            // its extra members have no field numbers in this layout and would otherwise be
            // dropped without notice.
            if ((object.ReferenceEquals(obj.GetType(), typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject)) == false))
            {
                // ThrowUnexpectedSubtype throws, so control never reaches the field writes for a
                // derived instance, and no partial output follows the check.
                TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject), obj.GetType());
            }
            // Each property is read once into the local. The null test and the write below
            // therefore see the same string, even if the getter would return a different value on
            // a second call.
            string oField = obj.JoinedLeagueNameId;
            // A null string is omitted entirely. On read the property then keeps whatever the
            // instance already holds, so null and "never written" cannot be told apart on the
            // wire. An empty string is still written.
            if (null != oField)
            {
                // Field numbers 1 to 4 are the wire contract for this type. Renumbering or reusing
                // one breaks data already stored or sent by the other side.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // WriteString emits a length prefix and then the encoded text. For example, an
                // empty JoinedLeagueNameId produces the header byte 0x0A, which is field 1 shifted
                // left by three with wire type 2, followed by the length byte 0x00.
                ProtoWriter.WriteString(oField, writer);
            }
            oField = obj.JoinedLeagueGroupId;
            if (null != oField)
            {
                // Field 2 with wire type 2 gives the header byte 0x12, that is (2 << 3) | 2.
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(oField, writer);
            }
            oField = obj.JoinedScheduleId;
            if (null != oField)
            {
                // The field 3 header encodes as 0x1A.
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(oField, writer);
            }
            oField = obj.PastJoinedScheduleId;
            if (null != oField)
            {
                // The field 4 header encodes as 0x22. When all four properties are null, the
                // method writes no bytes, and reading that empty payload yields a default
                // instance.
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(oField, writer);
            }
        }
        /// <summary>
        /// Decodes the four league environment strings back into their properties by field number.
        /// A string that appears twice under the same number keeps the later value. A field that is
        /// absent leaves the property as it was on the instance passed in, or at its default on a
        /// newly created one.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject obj, ProtoReader source)
        {
            // Declared before the loop because the while condition assigns it on every pass.
            int fieldNumber;
            // ReadFieldHeader returns zero at the end of the current message or sub-item, which
            // ends the loop. Field order on the wire does not matter.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                // One string local is shared by all string cases. Each case assigns it from
                // ReadString before testing it, so no value carries over from one field to
                // another.
                global::System.String sValue;
                switch (fieldNumber)
                {
                    case ((int)1):
                        // The instance is created lazily, on the first field, so a caller that
                        // passes an existing object gets it populated instead of replaced.
                        if ((null == obj))
                        {
                            // Built with the parameterless constructor, so any property whose
                            // field never arrives keeps the value that constructor gives it.
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject tmp = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject();
                            // NoteObject registers the new instance with the reader before any of
                            // its fields are read. Any reference tracking then points at this
                            // object, not a later copy.
                            ProtoReader.NoteObject(tmp, source);
                            // From here on obj is non-null for the rest of the loop, so later
                            // cases skip creation and fill the same instance.
                            obj = tmp;
                        }
                        // ReadString consumes the length prefix and the bytes of the current
                        // field, which leaves the reader positioned at the next header.
                        sValue = source.ReadString();
                        if ((null != sValue))
                        {
                            obj.JoinedLeagueNameId = sValue;
                        }
                        // continue returns to the while condition to read the next header. Nothing
                        // follows the switch inside the loop body, so break would behave the same.
                        continue;
                    // Fields 2 to 4 repeat field 1's steps, create if null, read, then set if
                    // non-null, each for its own property.
                    case ((int)2):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject tmp_0 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject();
                            ProtoReader.NoteObject(tmp_0, source);
                            obj = tmp_0;
                        }
                        sValue = source.ReadString();
                        if ((null != sValue))
                        {
                            obj.JoinedLeagueGroupId = sValue;
                        }
                        continue;
                    case ((int)3):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject tmp_1 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject();
                            ProtoReader.NoteObject(tmp_1, source);
                            obj = tmp_1;
                        }
                        sValue = source.ReadString();
                        if ((null != sValue))
                        {
                            obj.JoinedScheduleId = sValue;
                        }
                        continue;
                    case ((int)4):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject tmp_2 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject();
                            ProtoReader.NoteObject(tmp_2, source);
                            obj = tmp_2;
                        }
                        sValue = source.ReadString();
                        if ((null != sValue))
                        {
                            obj.PastJoinedScheduleId = sValue;
                        }
                        continue;
                    // Unknown field numbers are skipped rather than rejected. Data from a writer
                    // with more fields still loads, but those fields are lost on the next write.
                    default:
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject tmp_3 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject();
                            ProtoReader.NoteObject(tmp_3, source);
                            obj = tmp_3;
                        }
                        // SkipField uses the wire type of the header just read to decide how much
                        // to consume. That is a varint up to its last byte, a fixed field's 4 or 8
                        // bytes, or a length-delimited field's prefix plus payload. Because the
                        // object is created first, a message made only of unknown fields returns
                        // its instance through this lazy path rather than through the check after
                        // the loop.
                        source.SkipField();
                        continue;
                }
            }
            // An empty payload still yields a fresh default instance, so callers never get null
            // back from a read that started with null.
            if ((null == obj))
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject tmp_4 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueEnvironmentSharedDataObject();
                ProtoReader.NoteObject(tmp_4, source);
                obj = tmp_4;
            }
            // When a non-null instance was passed in, the result is that same instance. When null
            // was passed, only the returned reference reaches the newly created object, so the
            // caller must use it.
            return obj;
        }
        /// <summary>
        /// Reads an inventory in which every list field is repeated and appended to, not replaced.
        /// Reading into an existing instance therefore adds to its lists. Scalars (8 and 10) and
        /// the name (1) are overwritten.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject obj, ProtoReader source)
        {
            // Holds the number from the last ReadFieldHeader. The list cases read the same number
            // back through source.FieldNumber to drive their inner loops.
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                // Used only by field 1, which is the single string field in this message.
                global::System.String sValue;
                switch (fieldNumber)
                {
                    // NameId is a single value, so it is overwritten rather than appended, unlike
                    // every list field below.
                    case ((int)1):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp, source);
                            obj = tmp;
                        }
                        sValue = source.ReadString();
                        if ((null != sValue))
                        {
                            // A later occurrence of field 1 overwrites an earlier one, the usual
                            // last-wins rule for scalar fields.
                            obj.NameId = sValue;
                        }
                        continue;
                    case ((int)2):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_0 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_0, source);
                            obj = tmp_0;
                        }
                        {
                            // The current list is fetched so that incoming elements are appended
                            // to it rather than replacing it.
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject> oField = obj.BasicItems;
                            // oValField keeps the original reference, whether null or not, so the
                            // comparison after the loop can tell whether oField was swapped for a
                            // new list.
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject> oValField = oField;
                            // The temporary list is used only when the property is null. A list
                            // created here stays unattached unless at least one element is read,
                            // and the do/while always reads one.
                            if ((null == oField))
                            {
                                oField = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject>();
                            }
                            // All consecutive entries with the same field number are read in this
                            // loop. If the same field shows up again after another field, this
                            // case runs again and appends to the same list rather than replacing
                            // it.
                            int fieldNumber_0 = source.FieldNumber;
                            // The outer ReadFieldHeader has already consumed the first element's
                            // header. The body therefore runs once before TryReadFieldHeader is
                            // asked about the next header.
                            do
                            {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject> tmp_1 = oField;
                                // Each element is a length-delimited sub-message. Start and End
                                // must pair up, or the reader's position drifts into the next
                                // element.
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // Passing null makes every element a new instance rather than
                                // merging into an earlier one.
                                global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject tmpVal = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.BasicItemSharedDataObject)null, source);
                                ProtoReader.EndSubItem(token, source);
                                // Elements are appended in wire order. For example, an existing
                                // list [a] followed by two field 2 sub-messages b and c ends as
                                // [a, b, c]. Nothing is removed or de-duplicated.
                                tmp_1.Add(tmpVal);
                            }
                            while (source.TryReadFieldHeader(fieldNumber_0));
                            // The list is assigned back only when it was created here. An existing
                            // list is filled in place, so a caller holding a reference to it sees
                            // the new items, and a setter that copies or validates is not called
                            // in that case.
                            oValField = ((object.ReferenceEquals(oValField, oField) == true) ? null : oField);
                            // Trace with BasicItems null: oValField is null and oField is the new
                            // list, so ReferenceEquals is false, oValField becomes the list, and
                            // the setter runs. With BasicItems already set, both locals hold the
                            // same list, oValField becomes null, and the setter is skipped.
                            if ((null != oValField))
                            {
                                obj.BasicItems = oValField;
                            }
                        }
                        continue;
                    // NonStackableItems follows the same append-in-place steps as BasicItems, and
                    // so do QuestItems, FlockerParts, Flockers, Containers and Timers in the cases
                    // below. They differ only in element type and in which nested Read overload is
                    // called.
                    case ((int)3):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_2 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_2, source);
                            obj = tmp_2;
                        }
                        {
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject> oField_0 = obj.NonStackableItems;
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject> oValField_0 = oField_0;
                            if ((null == oField_0))
                            {
                                oField_0 = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject>();
                            }
                            int fieldNumber_1 = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject> tmp_3 = oField_0;
                                SubItemToken token_0 = ProtoReader.StartSubItem(source);
                                global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject tmpVal_0 = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.NonStackableItemSharedDataObject)null, source);
                                ProtoReader.EndSubItem(token_0, source);
                                tmp_3.Add(tmpVal_0);
                            }
                            while (source.TryReadFieldHeader(fieldNumber_1));
                            oValField_0 = ((object.ReferenceEquals(oValField_0, oField_0) == true) ? null : oField_0);
                            if ((null != oValField_0))
                            {
                                obj.NonStackableItems = oValField_0;
                            }
                        }
                        continue;
                    // QuestItems arrive under field 4 as QuestItemSharedDataObject sub-messages,
                    // each decoded by that type's own Read overload.
                    case ((int)4):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_4 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_4, source);
                            obj = tmp_4;
                        }
                        {
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject> oField_1 = obj.QuestItems;
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject> oValField_1 = oField_1;
                            if ((null == oField_1))
                            {
                                oField_1 = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject>();
                            }
                            int fieldNumber_2 = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject> tmp_5 = oField_1;
                                SubItemToken token_1 = ProtoReader.StartSubItem(source);
                                global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject tmpVal_1 = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.QuestItemSharedDataObject)null, source);
                                ProtoReader.EndSubItem(token_1, source);
                                tmp_5.Add(tmpVal_1);
                            }
                            while (source.TryReadFieldHeader(fieldNumber_2));
                            oValField_1 = ((object.ReferenceEquals(oValField_1, oField_1) == true) ? null : oField_1);
                            if ((null != oValField_1))
                            {
                                obj.QuestItems = oValField_1;
                            }
                        }
                        continue;
                    // FlockerParts arrive under field 5, one FlockerPartItemSharedDataObject per
                    // sub-message.
                    case ((int)5):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_6 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_6, source);
                            obj = tmp_6;
                        }
                        {
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject> oField_2 = obj.FlockerParts;
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject> oValField_2 = oField_2;
                            if ((null == oField_2))
                            {
                                oField_2 = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject>();
                            }
                            int fieldNumber_3 = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject> tmp_7 = oField_2;
                                SubItemToken token_2 = ProtoReader.StartSubItem(source);
                                global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject tmpVal_2 = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.FlockerPartItemSharedDataObject)null, source);
                                ProtoReader.EndSubItem(token_2, source);
                                tmp_7.Add(tmpVal_2);
                            }
                            while (source.TryReadFieldHeader(fieldNumber_3));
                            oValField_2 = ((object.ReferenceEquals(oValField_2, oField_2) == true) ? null : oField_2);
                            if ((null != oValField_2))
                            {
                                obj.FlockerParts = oValField_2;
                            }
                        }
                        continue;
                    // Flockers arrive under field 6 as FlockerSharedDataObject sub-messages and
                    // use the same element loop as the item lists.
                    case ((int)6):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_8 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_8, source);
                            obj = tmp_8;
                        }
                        {
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject> oField_3 = obj.Flockers;
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject> oValField_3 = oField_3;
                            if ((null == oField_3))
                            {
                                oField_3 = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject>();
                            }
                            int fieldNumber_4 = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject> tmp_9 = oField_3;
                                SubItemToken token_3 = ProtoReader.StartSubItem(source);
                                global::PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject tmpVal_3 = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject)null, source);
                                ProtoReader.EndSubItem(token_3, source);
                                tmp_9.Add(tmpVal_3);
                            }
                            while (source.TryReadFieldHeader(fieldNumber_4));
                            oValField_3 = ((object.ReferenceEquals(oValField_3, oField_3) == true) ? null : oField_3);
                            if ((null != oValField_3))
                            {
                                obj.Flockers = oValField_3;
                            }
                        }
                        continue;
                    // Containers arrive under field 7, one ContainerItemSharedDataObject per
                    // sub-message.
                    case ((int)7):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_10 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_10, source);
                            obj = tmp_10;
                        }
                        {
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.ContainerItemSharedDataObject> oField_4 = obj.Containers;
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.ContainerItemSharedDataObject> oValField_4 = oField_4;
                            if ((null == oField_4))
                            {
                                oField_4 = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.ContainerItemSharedDataObject>();
                            }
                            int fieldNumber_5 = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.ContainerItemSharedDataObject> tmp_11 = oField_4;
                                SubItemToken token_4 = ProtoReader.StartSubItem(source);
                                global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.ContainerItemSharedDataObject tmpVal_4 = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems.ContainerItemSharedDataObject)null, source);
                                ProtoReader.EndSubItem(token_4, source);
                                tmp_11.Add(tmpVal_4);
                            }
                            while (source.TryReadFieldHeader(fieldNumber_5));
                            oValField_4 = ((object.ReferenceEquals(oValField_4, oField_4) == true) ? null : oField_4);
                            if ((null != oValField_4))
                            {
                                obj.Containers = oValField_4;
                            }
                        }
                        continue;
                    // Field 8 is a single varint rather than a list, so a second occurrence
                    // overwrites the first. For example, values 5 then 9 leave LastMaxUniqueId at
                    // 9.
                    case ((int)8):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_12 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_12, source);
                            obj = tmp_12;
                        }
                        {
                            // An unsigned varint is read as a 32-bit int. Values written as
                            // negative int32 take the full ten-byte encoding but still read back
                            // correctly.
                            int iValue = source.ReadInt32();
                            // An absent field leaves the existing value untouched. Writers that
                            // skip zero values therefore do not reset a non-zero value on an
                            // instance being reused.
                            obj.LastMaxUniqueId = iValue;
                        }
                        continue;
                    // Timers under field 9 are a list of nested TimerSharedDataObject messages and
                    // use the append-in-place loop. This differs from the league record below,
                    // where each timer is one sub-message merged into a single instance.
                    case ((int)9):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_13 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_13, source);
                            obj = tmp_13;
                        }
                        {
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject> oField_5 = obj.Timers;
                            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject> oValField_5 = oField_5;
                            if ((null == oField_5))
                            {
                                oField_5 = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject>();
                            }
                            int fieldNumber_6 = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject> tmp_14 = oField_5;
                                SubItemToken token_5 = ProtoReader.StartSubItem(source);
                                global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject tmpVal_5 = Read((global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject)null, source);
                                ProtoReader.EndSubItem(token_5, source);
                                tmp_14.Add(tmpVal_5);
                            }
                            while (source.TryReadFieldHeader(fieldNumber_6));
                            oValField_5 = ((object.ReferenceEquals(oValField_5, oField_5) == true) ? null : oField_5);
                            if ((null != oValField_5))
                            {
                                obj.Timers = oValField_5;
                            }
                        }
                        continue;
                    // Field 10 carries a float stored little-endian. For example, the bytes 00 00
                    // C0 3F read back as 1.5.
                    case ((int)10):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_15 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_15, source);
                            obj = tmp_15;
                        }
                        {
                            // A fixed 32-bit float, so the wire type must be Fixed32 for this
                            // field.
                            float fValue = source.ReadSingle();
                            // Assigned without a null check because a float cannot be null. A
                            // repeated field 10 keeps the last value read.
                            obj.TimeZoneOffset = fValue;
                        }
                        continue;
                    // CollectedFlockers is a plain int list, so values are stored directly rather
                    // than through nested Read calls.
                    case ((int)11):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_16 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_16, source);
                            obj = tmp_16;
                        }
                        {
                            // The four int lists (11 to 14) share one decoding pattern. A change
                            // to how one of them is read should be applied to all of them.
                            global::System.Collections.Generic.List<int> oField_6 = obj.CollectedFlockers;
                            // The original reference is kept for the same created-here test that
                            // the item lists use.
                            global::System.Collections.Generic.List<int> oValField_6 = oField_6;
                            if ((null == oField_6))
                            {
                                oField_6 = new global::System.Collections.Generic.List<int>();
                            }
                            // A repeated int field can arrive packed (one length-delimited block
                            // of varints) or unpacked (one header per value), and both forms must
                            // be accepted. Writers in either style produce the same list here.
                            if ((source.WireType == global::ProtoBuf.WireType.String))
                            {
                                // StartSubItem reads the block's length prefix and limits the
                                // reads that follow to that many bytes.
                                SubItemToken token_6 = ProtoReader.StartSubItem(source);
                                // Values are read until the packed block's length is used up. A
                                // zero-length block adds nothing, but it still leaves a non-null
                                // list behind when the property started as null.
                                while ((ProtoReader.HasSubValue(WireType.Variant, source) == true))
                                {
                                    // Example: a packed block of length 3 with bytes 0x01 0x96
                                    // 0x01 holds two varints, 1 and 150, so those two values are
                                    // appended in that order.
                                    oField_6.Add(source.ReadInt32());
                                }
                                // EndSubItem returns the reader to the enclosing message, so the
                                // next outer header is read from just after the block.
                                ProtoReader.EndSubItem(token_6, source);
                            }
                            else
                            {
                                // For the unpacked form, the value under the header already read
                                // comes first, then TryReadFieldHeader takes further values only
                                // while the next header has the same field number.
                                int fieldNumber_7 = source.FieldNumber;
                                do
                                {
                                    // Example: three consecutive field 11 headers with values 4, 7
                                    // and 4 append [4, 7, 4]. Duplicates and order are kept.
                                    oField_6.Add(source.ReadInt32());
                                }
                                while (source.TryReadFieldHeader(fieldNumber_7));
                            }
                            // As with the item lists, the property is set only when a new list was
                            // created here.
                            oValField_6 = ((object.ReferenceEquals(oValField_6, oField_6) == true) ? null : oField_6);
                            if ((null != oValField_6))
                            {
                                obj.CollectedFlockers = oValField_6;
                            }
                        }
                        continue;
                    // A message may carry a packed block and unpacked values for field 12
                    // together. Each run comes through this case, and every value lands in the
                    // same CollectedPigs list in wire order.
                    case ((int)12):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_17 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_17, source);
                            obj = tmp_17;
                        }
                        {
                            global::System.Collections.Generic.List<int> oField_7 = obj.CollectedPigs;
                            global::System.Collections.Generic.List<int> oValField_7 = oField_7;
                            if ((null == oField_7))
                            {
                                oField_7 = new global::System.Collections.Generic.List<int>();
                            }
                            if ((source.WireType == global::ProtoBuf.WireType.String))
                            {
                                SubItemToken token_7 = ProtoReader.StartSubItem(source);
                                while ((ProtoReader.HasSubValue(WireType.Variant, source) == true))
                                {
                                    oField_7.Add(source.ReadInt32());
                                }
                                ProtoReader.EndSubItem(token_7, source);
                            }
                            else
                            {
                                int fieldNumber_8 = source.FieldNumber;
                                do
                                {
                                    oField_7.Add(source.ReadInt32());
                                }
                                while (source.TryReadFieldHeader(fieldNumber_8));
                            }
                            oValField_7 = ((object.ReferenceEquals(oValField_7, oField_7) == true) ? null : oField_7);
                            if ((null != oValField_7))
                            {
                                obj.CollectedPigs = oValField_7;
                            }
                        }
                        continue;
                    // Field 13 fills UnclaimedFlockerCollectionRewards by the same
                    // packed-or-unpacked rule.
                    case ((int)13):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_18 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_18, source);
                            obj = tmp_18;
                        }
                        {
                            global::System.Collections.Generic.List<int> oField_8 = obj.UnclaimedFlockerCollectionRewards;
                            global::System.Collections.Generic.List<int> oValField_8 = oField_8;
                            if ((null == oField_8))
                            {
                                oField_8 = new global::System.Collections.Generic.List<int>();
                            }
                            if ((source.WireType == global::ProtoBuf.WireType.String))
                            {
                                SubItemToken token_8 = ProtoReader.StartSubItem(source);
                                while ((ProtoReader.HasSubValue(WireType.Variant, source) == true))
                                {
                                    oField_8.Add(source.ReadInt32());
                                }
                                ProtoReader.EndSubItem(token_8, source);
                            }
                            else
                            {
                                int fieldNumber_9 = source.FieldNumber;
                                do
                                {
                                    oField_8.Add(source.ReadInt32());
                                }
                                while (source.TryReadFieldHeader(fieldNumber_9));
                            }
                            oValField_8 = ((object.ReferenceEquals(oValField_8, oField_8) == true) ? null : oField_8);
                            if ((null != oValField_8))
                            {
                                obj.UnclaimedFlockerCollectionRewards = oValField_8;
                            }
                        }
                        continue;
                    // Field 14 fills UnclaimedPigCollectionRewards by the same rule. It is the
                    // highest field number this reader handles.
                    case ((int)14):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_19 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_19, source);
                            obj = tmp_19;
                        }
                        {
                            global::System.Collections.Generic.List<int> oField_9 = obj.UnclaimedPigCollectionRewards;
                            global::System.Collections.Generic.List<int> oValField_9 = oField_9;
                            if ((null == oField_9))
                            {
                                oField_9 = new global::System.Collections.Generic.List<int>();
                            }
                            if ((source.WireType == global::ProtoBuf.WireType.String))
                            {
                                SubItemToken token_9 = ProtoReader.StartSubItem(source);
                                while ((ProtoReader.HasSubValue(WireType.Variant, source) == true))
                                {
                                    oField_9.Add(source.ReadInt32());
                                }
                                ProtoReader.EndSubItem(token_9, source);
                            }
                            else
                            {
                                int fieldNumber_10 = source.FieldNumber;
                                do
                                {
                                    oField_9.Add(source.ReadInt32());
                                }
                                while (source.TryReadFieldHeader(fieldNumber_10));
                            }
                            oValField_9 = ((object.ReferenceEquals(oValField_9, oField_9) == true) ? null : oField_9);
                            if ((null != oValField_9))
                            {
                                obj.UnclaimedPigCollectionRewards = oValField_9;
                            }
                        }
                        continue;
                    // Any number outside 1 to 14 is skipped, after the lazy creation, just as in
                    // the league environment reader.
                    default:
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_20 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                            ProtoReader.NoteObject(tmp_20, source);
                            obj = tmp_20;
                        }
                        source.SkipField();
                        continue;
                }
            }
            // Same rule as for the other types: an empty message still gives back a default
            // inventory instead of null.
            if ((null == obj))
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject tmp_21 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject();
                ProtoReader.NoteObject(tmp_21, source);
                obj = tmp_21;
            }
            // Returns the caller's instance when one was passed in, with its lists grown in place.
            // Otherwise it returns the new one.
            return obj;
        }
        /// <summary>
        /// Writes a league record. Strings 1 and 2 are plain, and both timers are nested
        /// sub-messages under fields 3 and 4.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject obj, ProtoWriter writer)
        {
            // Derived types are rejected for the same reason as above: this layout knows only the
            // base members.
            if ((object.ReferenceEquals(obj.GetType(), typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject)) == false))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject), obj.GetType());
            }
            // NameId and UniqueId are both strings here and go out as length-delimited fields 1
            // and 2, each skipped when null.
            string oField = obj.NameId;
            if (null != oField)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(oField, writer);
            }
            // Here UniqueId is a string written with wire type 2. The hotspot writer below writes
            // its UniqueId as an int varint, so the two field 2 encodings are not interchangeable.
            oField = obj.UniqueId;
            if (null != oField)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(oField, writer);
            }
            // A null timer writes nothing. On read the property keeps its previous value, so
            // clearing a timer does not take effect on an instance that is being reused.
            global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject oTimerSharedDataObject = obj.RunningTimer;
            if (null != oTimerSharedDataObject)
            {
                // The header must come before StartSubItem, because on the wire the length prefix
                // follows the header and precedes the timer's own fields.
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                // StartSubItem reserves the length prefix and EndSubItem fills it in. Everything
                // written between them becomes the timer's payload.
                SubItemToken subToken = ProtoWriter.StartSubItem(oTimerSharedDataObject, writer);
                // Calls the TimerSharedDataObject overload, whose output becomes the sub-item's
                // payload.
                Write(oTimerSharedDataObject, writer);
                ProtoWriter.EndSubItem(subToken, writer);
            }
            // LiveTimer is written exactly like RunningTimer, but under field 4 instead of 3. The
            // reader tells the two apart only by field number.
            global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject oTimerSharedDataObject_0 = obj.LiveTimer;
            if (null != oTimerSharedDataObject_0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken subToken_0 = ProtoWriter.StartSubItem(oTimerSharedDataObject_0, writer);
                Write(oTimerSharedDataObject_0, writer);
                ProtoWriter.EndSubItem(subToken_0, writer);
            }
        }
        /// <summary>
        /// Reads a league record. Timers are merged into any existing instances, and strings
        /// overwrite.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject obj, ProtoReader source)
        {
            // Same header loop as the other readers. The cases are strings 1 and 2 and timers 3
            // and 4.
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                global::System.String sValue;
                switch (fieldNumber)
                {
                    case ((int)1):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject tmp = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject();
                            ProtoReader.NoteObject(tmp, source);
                            obj = tmp;
                        }
                        // Both string fields overwrite on repeat, and a null result from
                        // ReadString leaves the property unchanged.
                        sValue = source.ReadString();
                        if ((null != sValue))
                        {
                            obj.NameId = sValue;
                        }
                        continue;
                    case ((int)2):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject tmp_0 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject();
                            ProtoReader.NoteObject(tmp_0, source);
                            obj = tmp_0;
                        }
                        sValue = source.ReadString();
                        if ((null != sValue))
                        {
                            obj.UniqueId = sValue;
                        }
                        continue;
                    // Field 3 holds RunningTimer as one nested message, not a list.
                    case ((int)3):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject tmp_1 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject();
                            ProtoReader.NoteObject(tmp_1, source);
                            obj = tmp_1;
                        }
                        {
                            // The existing timer is kept in a local so that merging can reuse it.
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject oField = obj.RunningTimer;
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject oValField = oField;
                            // StartSubItem reads the length prefix that follows the field 3
                            // header. The nested Read then stops at the end of the timer's bytes
                            // instead of consuming the league's later fields.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // The existing timer is passed in, so fields in the payload merge into
                            // it instead of replacing it. The property is set again only so that a
                            // timer created during this read gets attached when the property was
                            // null.
                            oField = Read(oField, source);
                            ProtoReader.EndSubItem(token, source);
                            // Unlike the list cases, no reference comparison is made here. The
                            // setter runs whenever the nested Read returns non-null, even when it
                            // returns the same timer that was passed in.
                            oValField = oField;
                            if ((null != oValField))
                            {
                                obj.RunningTimer = oValField;
                            }
                        }
                        continue;
                    case ((int)4):
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject tmp_2 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject();
                            ProtoReader.NoteObject(tmp_2, source);
                            obj = tmp_2;
                        }
                        {
                            // LiveTimer under field 4 is merged in the same way as RunningTimer.
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject oField_0 = obj.LiveTimer;
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.TimerSharedDataObject oValField_0 = oField_0;
                            SubItemToken token_0 = ProtoReader.StartSubItem(source);
                            oField_0 = Read(oField_0, source);
                            ProtoReader.EndSubItem(token_0, source);
                            oValField_0 = oField_0;
                            if ((null != oValField_0))
                            {
                                obj.LiveTimer = oValField_0;
                            }
                        }
                        continue;
                    // Unknown numbers are skipped, so a league message with extra fields still
                    // decodes its first four.
                    default:
                        if ((null == obj))
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject tmp_3 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject();
                            ProtoReader.NoteObject(tmp_3, source);
                            obj = tmp_3;
                        }
                        source.SkipField();
                        continue;
                }
            }
            if ((null == obj))
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject tmp_4 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject();
                ProtoReader.NoteObject(tmp_4, source);
                obj = tmp_4;
            }
            // The returned league carries merged timers and overwritten strings. Any field not
            // present on the wire is left as it was.
            return obj;
        }
        /// <summary>
        /// Writes a scouting hotspot. Int fields equal to 0 are omitted, so a reader sees zero only
        /// through the property's default value on a newly created instance.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject obj, ProtoWriter writer)
        {
            // Derived types are rejected here too, so nothing outside fields 1 to 7 is silently
            // lost.
            if ((object.ReferenceEquals(obj.GetType(), typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject)) == false))
            {
                // Throws before any byte of the hotspot is written.
                TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject), obj.GetType());
            }
            // NameId is field 1, length-delimited, and omitted when null.
            string oField = obj.NameId;
            if (null != oField)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(oField, writer);
            }
            // A zero id produces no bytes at all. Reading into a reused instance with a non-zero
            // id therefore keeps the old id.
            int iField = obj.UniqueId;
            if (0 != iField)
            {
                // Example: a UniqueId of 300 writes the header 0x10 and then the varint bytes 0xAC
                // 0x02.
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(iField, writer);
            }
            // The same zero-skipping applies, so for example a depth of 0 is not written, while a
            // depth of 3 writes header 0x18 and then 0x03.
            int iField_0 = obj.ResolveDepth;
            if (0 != iField_0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(iField_0, writer);
            }
            // HotspotSlotIndex is field 4, with header 0x20, and is omitted when 0.
            int iField_1 = obj.HotspotSlotIndex;
            if (0 != iField_1)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(iField_1, writer);
            }
            // Each loot entry gets its own header and length-delimited sub-message under field 5.
            // A null or empty list writes nothing, and the reader then leaves its list untouched.
            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult> lstField = obj.DroppedLoot;
            if (null != lstField)
            {
                // The using block disposes the List enumerator. The list must not change while it
                // is being written, because List's enumerator throws on MoveNext after a
                // modification.
                using (global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>.Enumerator en = lstField.GetEnumerator())
                {
                    while (en.MoveNext())
                    {
                        global::PELVAVIO.Shared.vLatest.Generic.LootDropResult oItem = en.Current;
                        // The header is repeated for every element. This is the unpacked form that
                        // the list readers' do/while loops expect.
                        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                        // Each element's bytes are bounded by its own length prefix, so elements
                        // of different sizes can follow one another under the same field number.
                        SubItemToken oTmpToken = ProtoWriter.StartSubItem(oItem, writer);
                        // Calls the LootDropResult overload to write one loot entry's fields
                        // inside the sub-item.
                        Write(oItem, writer);
                        ProtoWriter.EndSubItem(oTmpToken, writer);
                    }
                }
            }
            // Field 6 comes after the list in field 5 in the output. Readers must not depend on
            // field order, and the read loops do not.
            int iField_2 = obj.ZoneIndex;
            // ZoneIndex is field 6, with header 0x30, and is omitted when 0.
            if (0 != iField_2)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(iField_2, writer);
            }
            // The strings are written unpacked, one field 7 header per id. Order is preserved, and
            // duplicates are kept as separate entries.
            global::System.Collections.Generic.List<string> lstField_0 = obj.TargetIds;
            if (null != lstField_0)
            {
                using (global::System.Collections.Generic.List<string>.Enumerator en_0 = lstField_0.GetEnumerator())
                {
                    while (en_0.MoveNext())
                    {
                        string oItem_0 = en_0.Current;
                        // Example: ids "a" and "b" write 0x3A 0x01 0x61 and then 0x3A 0x01 0x62,
                        // where the header 0x3A is (7 << 3) | 2.
                        ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                        ProtoWriter.WriteString(oItem_0, writer);
                    }
                }
            }
        }
    }
}
