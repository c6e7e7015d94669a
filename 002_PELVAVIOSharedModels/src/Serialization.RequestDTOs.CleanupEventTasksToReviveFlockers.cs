/*
 * Converts a group of event and flocker request objects to and from the protobuf wire format
 * through protobuf-net's ProtoWriter and ProtoReader, with one static Write and one static Read
 * per type. Each Write first rejects any runtime subtype, then emits only the fields that hold
 * something: value types other than their default, non-null strings, and non-null lists one
 * element at a time, each tagged with a field number and wire type. Each Read loops over field
 * headers until the reader returns zero, creates and registers the target object the first time it
 * needs one, dispatches on field number and skips numbers it does not know. A Write and its Read
 * must agree on every field number and wire type, because the byte stream carries nothing else to
 * pair them up.
 */
namespace PELVAVIO.Shared.Models
{
    using PELVAVIO.Shared.DTO.Event;
    using PELVAVIO.Shared.vLatest.Generic;
    using System;
    using System.Collections.Generic;
    using System.Xml.Schema;
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;
    using PELVAVIO.Shared.vLatest.DTO.Flocker;
    
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// The message has no fields to emit, so a valid instance serializes to an empty body and
        /// only the exact-type check below does any work.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            // The comparison is against the exact type, not an is-check, so an instance of a
            // derived class throws instead of being written as the base type. The caller must pass
            // a non-null value, because calling GetType on null throws NullReferenceException
            // before the check can run.
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO), ((object) value).GetType());
        }
        /// <summary>
        /// With no known fields, every incoming field is skipped, and the object is still created
        /// after the loop when value is null, so an empty body yields a fresh default instance
        /// rather than null.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO Read(PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns zero at the end of the current message, which ends the loop;
            // any number read here is passed to SkipField so unknown data from a newer sender is
            // consumed and dropped instead of failing the read.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.CleanupEventTasksRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }
        /// <summary>
        /// The enum property travels as field 1 with varint encoding, and nothing else is written
        /// for this message.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO), ((object) value).GetType());
            // A value equal to the enum's default, which is numeric zero, produces no bytes at
            // all, so on read the property keeps whatever the freshly created or supplied object
            // already holds.
            PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType val = value.CollectableType;
            if (val != default(PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType))
            {
                // The header has to be written before the number, so it comes first and the switch
                // below only supplies the varint payload for the chosen member.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                // Each member is mapped to its number explicitly rather than cast, so member 7
                // writes the single varint byte 07 and an undefined value falls through to the
                // throwing branch.
                switch (val) {
                case default(PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType): global::ProtoBuf.ProtoWriter.WriteInt32((int) 0, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 1: global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 2: global::ProtoBuf.ProtoWriter.WriteInt32((int) 2, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 3: global::ProtoBuf.ProtoWriter.WriteInt32((int) 3, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 4: global::ProtoBuf.ProtoWriter.WriteInt32((int) 4, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 5: global::ProtoBuf.ProtoWriter.WriteInt32((int) 5, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 6: global::ProtoBuf.ProtoWriter.WriteInt32((int) 6, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 7: global::ProtoBuf.ProtoWriter.WriteInt32((int) 7, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 8: global::ProtoBuf.ProtoWriter.WriteInt32((int) 8, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 9: global::ProtoBuf.ProtoWriter.WriteInt32((int) 9, writer); break;
                case (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 10: global::ProtoBuf.ProtoWriter.WriteInt32((int) 10, writer); break;
                // Any value outside 0 to 10 makes the write throw, so a new enum member must be
                // added both here and in the read switch.
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, val); break;
                }

            }
        }
        /// <summary>
        /// Reads the same single enum field that Write produces, checking the raw number against
        /// the known members before storing it.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO Read(PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            // Holds the last decoded enum value; it starts at the default and is reused as the
            // placeholder in the throwing branch of the inner switch.
            PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType CollectableType_ = default(PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType);
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    // The object is created and registered with the reader on the first field it
                    // sees, so an existing instance passed in is filled in place rather than
                    // replaced.
                    case 1:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType __pgen_val;
                        // The enum arrives as a plain varint integer and is validated by the
                        // switch below before it reaches the property.
                        int __pgen_raw = reader.ReadInt32();
                        switch (__pgen_raw)
                        {
                            case (int) 0: __pgen_val = default(PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType); break;
                            case (int) 1: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 1; break;
                            case (int) 2: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 2; break;
                            case (int) 3: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 3; break;
                            case (int) 4: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 4; break;
                            case (int) 5: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 5; break;
                            case (int) 6: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 6; break;
                            case (int) 7: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 7; break;
                            case (int) 8: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 8; break;
                            case (int) 9: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 9; break;
                            case (int) 10: __pgen_val = (PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType) 10; break;
                            // ThrowEnumException throws for any raw number outside 0 to 10, so the
                            // assignment after it only gives the variable a value on every path,
                            // as C# requires.
                            default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.EventSpawnObjectType), __pgen_raw); __pgen_val = CollectableType_; break;
                        }
                    CollectableType_ = __pgen_val;
                        // If field 1 appears more than once, each occurrence overwrites the
                        // property, so raw values 3 then 5 leave it at 5.
                        value.CollectableType = CollectableType_;
                        break;
                    // Unknown field numbers are skipped, which lets this reader accept messages
                    // that carry extra fields it does not model.
                    default:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
                        break;
                }
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.CollectEventItemRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }
        /// <summary>
        /// Fields 1 and 2 are repeated strings written unpacked, one header per element, so a list
        /// holding "a" and "b" becomes two separate field-1 records; a null or empty list writes
        /// nothing, and field 3 is written only when its string is non-null.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO), ((object) value).GetType());
            { var __list = value.OwnCompetitorIds; if (__list != null) foreach (string val in __list) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(val, writer); } }
            { var __list = value.OtherCompetitorIds; if (__list != null) foreach (string val in __list) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(val, writer); } }
            { var val = value.EventSetupBalancingData; if (val != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(val, writer); } }
        }
        /// <summary>
        /// Reads the two repeated string fields and the single string field that Write produces,
        /// appending list elements as they arrive.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO Read(PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    // Handles OwnCompetitorIds; the object is created first if none was passed in,
                    // so the property access below never sees a null target.
                    case 1:
                    {
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        // The existing list is reused and appended to, not cleared, so reading
                        // into an object that already holds "x" and receiving "a" leaves the list
                        // as "x", "a".
                        var __pgen_oldVal = value.OwnCompetitorIds;
                        var __pgen_val = __pgen_oldVal;
                        // A new list is made only when the property is null; otherwise the
                        // elements go into the list the object already owns.
                        if (__pgen_val == null)
                        {
                            __pgen_val = new global::System.Collections.Generic.List<string>();
                        }
                        { int __fieldNumber = reader.FieldNumber; do { __pgen_val.Add(reader.ReadString()); } while (reader.TryReadFieldHeader(__fieldNumber)); }
                        // The do-while reads the first element and TryReadFieldHeader consumes the
                        // next header only when it carries the same field number, so a run of
                        // consecutive field-1 records is read in one pass; the reference check
                        // means the setter is called only when a new list was created.
                        if ((object)__pgen_oldVal != (object)__pgen_val)
                        {
                            value.OwnCompetitorIds = (global::System.Collections.Generic.List<string>) __pgen_val;
                        }
                        break;
                    }
                    // Same append-or-create handling as field 1, but for OtherCompetitorIds;
                    // records of field 1 and field 2 may interleave and each case resumes its own
                    // list.
                    case 2:
                    {
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        var __pgen_oldVal = value.OtherCompetitorIds;
                        var __pgen_val = __pgen_oldVal;
                        if (__pgen_val == null)
                        {
                            __pgen_val = new global::System.Collections.Generic.List<string>();
                        }
                        { int __fieldNumber = reader.FieldNumber; do { __pgen_val.Add(reader.ReadString()); } while (reader.TryReadFieldHeader(__fieldNumber)); }
                        if ((object)__pgen_oldVal != (object)__pgen_val)
                        {
                            value.OtherCompetitorIds = (global::System.Collections.Generic.List<string>) __pgen_val;
                        }
                        break;
                    }
                    // An empty string on the wire still arrives as an empty string and is
                    // assigned, so only a null property travels as an absent field and leaves the
                    // receiving object unchanged.
                    case 3:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        string EventSetupBalancingData_ = reader.ReadString();
                        if (EventSetupBalancingData_ != null) value.EventSetupBalancingData = EventSetupBalancingData_;
                        break;
                    default:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
                        break;
                }
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FetchEventCompetitorsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }

        /// <summary>
        /// Like the other empty requests here, this message has no fields, so only the exact-type
        /// check runs.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO), ((object) value).GetType());
        }
        /// <summary>
        /// Every field is skipped and a fresh instance is created when none was supplied, so an
        /// empty body still returns a usable object.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO Read(PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FetchEventTasksFromRunningEventRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;

        }

        /// <summary>
        /// The single string field 1 is written only when non-null; an empty string is still
        /// written as a zero-length record.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO), ((object) value).GetType());
            { var val = value.EventSetupBalancingData; if (val != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(val, writer); } }
        }
        /// <summary>
        /// Reads string field 1 into EventSetupBalancingData and skips any other field number.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO Read(PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    // A repeated field 1 overwrites the property each time, so the last occurrence
                    // in the stream wins.
                    case 1:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        string EventSetupBalancingData_ = reader.ReadString();
                        if (EventSetupBalancingData_ != null) value.EventSetupBalancingData = EventSetupBalancingData_;
                        break;
                    default:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
                        break;
                }
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.FinishEventRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }
        /// <summary>
        /// Same shape as the finish request: one optional string in field 1 and nothing else.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO), ((object) value).GetType());
            { var val = value.EventSetupBalancingData; if (val != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.ProtoWriter.WriteString(val, writer); } }
        }
        /// <summary>
        /// Reads field 1 as a string and skips everything else, creating the object on first use or
        /// at the end.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO Read(PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    // Assignment happens only for a non-null read result, so the object's existing
                    // value survives when nothing is assigned.
                    case 1:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        string EventSetupBalancingData_ = reader.ReadString();
                        if (EventSetupBalancingData_ != null) value.EventSetupBalancingData = EventSetupBalancingData_;
                        break;
                    default:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
                        break;
                }
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.JoinEventRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }
        /// <summary>
        /// No fields are written; the exact-type check is the only work for this request.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO), ((object) value).GetType());
        }
        /// <summary>
        /// Skips every incoming field and still returns a new instance for an empty body when no
        /// object was passed in.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO Read(PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.SpawnEventItemsRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }
        /// <summary>
        /// No fields are written; only the exact-type check runs.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO), ((object) value).GetType());
        }
        /// <summary>
        /// Skips all fields, returning the supplied object untouched or a fresh one when none was
        /// given.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO Read(PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.DTO.Event.UpdateClanEventTasksRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }

        /// <summary>
        /// No fields are written for this request, only the exact-type check.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO), ((object) value).GetType());
        }
        /// <summary>
        /// Consumes and discards any fields and always returns a non-null object.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.AbortFlockerEvolveQuestRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }
        /// <summary>
        /// Field 1 is a boolean sent only when true, and field 2 is a repeated int written
        /// unpacked, one varint record per id.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO), ((object) value).GetType());
            {
                // False is the default and is not written, so a receiver sees a missing field and
                // keeps its own current value for the flag.
                bool val = value.ByPremium;
                if (val != default(bool))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteBoolean(val, writer);
                }
            }
            { var __list = value.SelectedFlockerIds; if (__list != null) foreach (int val in __list) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(val, writer); } }
        }
        /// <summary>
        /// Reads the boolean flag and the id list, accepting the id list in either packed or
        /// unpacked form.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        // The boolean is read as a varint, and a repeated field 1 overwrites the
                        // flag, so the last occurrence decides.
                        bool ByPremium_ = reader.ReadBoolean();
                        value.ByPremium = ByPremium_;
                        break;
                    case 2:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        // As with the string lists, ids are appended to any list the object
                        // already holds instead of replacing it.
                        var __pgen_oldVal = value.SelectedFlockerIds;
                        var __pgen_val = __pgen_oldVal;
                        if (__pgen_val == null)
                        {
                            __pgen_val = new global::System.Collections.Generic.List<int>();
                        }
                        // Write above emits unpacked varints, but a length-delimited (packed)
                        // block is also accepted, so both encodings read the same; ids 3 and 300
                        // arrive unpacked as bytes 10 03 10 AC 02 or packed as 12 03 03 AC 02.
                        if (reader.WireType != global::ProtoBuf.WireType.String)
                        {
                            // The unpacked branch reads one id per record and keeps going while
                            // the next header repeats this field number.
                            int __fieldNumber = reader.FieldNumber;
                            do
                            {
                                __pgen_val.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(__fieldNumber));
                        }
                        else
                        {
                            // StartSubItem opens the length-delimited block and returns a token
                            // that EndSubItem needs to close it again; HasSubValue keeps the loop
                            // reading varints while bytes remain in the block.
                            var __pgen_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
                                __pgen_val.Add(reader.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(__pgen_token, reader);
                        }
                        // The setter runs only when a new list was created, so a list the object
                        // already owned keeps its identity.
                        if ((object)__pgen_oldVal != (object)__pgen_val)
                        {
                            value.SelectedFlockerIds = (global::System.Collections.Generic.List<int>) __pgen_val;
                        }
                        break;
                    default:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
                        break;
                }
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }
        /// <summary>
        /// Fields 1 and 2 are single ints written only when non-zero, and field 3 is a repeated int
        /// written unpacked; a negative id is still written, taking ten bytes as a varint under the
        /// protobuf int32 encoding.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO), ((object) value).GetType());
            {
                // An id of 0 emits nothing, so the receiving object keeps its current value for
                // that property rather than being set to 0.
                int val = value.SourceFlockerId;
                if (val != default(int))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                int val = value.TargetFlockerId;
                if (val != default(int))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            { var __list = value.SelectedFlockerIds; if (__list != null) foreach (int val in __list) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(val, writer); } }
        }
        /// <summary>
        /// Reads the two single ids and the repeated id list, taking the list in either packed or
        /// unpacked form.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO value, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        // Each occurrence of field 1 overwrites the property, so the last value in
                        // the stream wins.
                        int SourceFlockerId_ = reader.ReadInt32();
                        value.SourceFlockerId = SourceFlockerId_;
                        break;
                    case 2:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        // Same last-wins rule as field 1, applied to TargetFlockerId.
                        int TargetFlockerId_ = reader.ReadInt32();
                        value.TargetFlockerId = TargetFlockerId_;
                        break;
                    case 3:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } }
                        // The id list is appended to rather than replaced, so a prefilled object
                        // ends up with its old ids followed by the new ones.
                        var __pgen_oldVal = value.SelectedFlockerIds;
                        var __pgen_val = __pgen_oldVal;
                        if (__pgen_val == null)
                        {
                            __pgen_val = new global::System.Collections.Generic.List<int>();
                        }
                        // A length-delimited wire type marks the packed form; any other wire type
                        // is read as a run of single varint records.
                        if (reader.WireType != global::ProtoBuf.WireType.String)
                        {
                            int __fieldNumber = reader.FieldNumber;
                            do
                            {
                                __pgen_val.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(__fieldNumber));
                        }
                        else
                        {
                            // The packed block must be closed with EndSubItem using the same
                            // token, or the reader would stay limited to the block's length.
                            var __pgen_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
                                __pgen_val.Add(reader.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(__pgen_token, reader);
                        }
                        // The property is set only when a new list had to be created.
                        if ((object)__pgen_oldVal != (object)__pgen_val)
                        {
                            value.SelectedFlockerIds = (global::System.Collections.Generic.List<int>) __pgen_val;
                        }
                        break;
                    default:
                        { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } reader.SkipField();
                        break;
                }
            }
            { if (value == null) { var __newValue = new PELVAVIO.Shared.vLatest.DTO.Flocker.FuseFlockersRequestDTO(); global::ProtoBuf.ProtoReader.NoteObject(__newValue, reader); value = __newValue; } } return value;
        }

        /// <summary>
        /// No fields are written for this request; the exact-type check is the only work, and a
        /// null value throws at GetType.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO  value, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object) value).GetType() != (object)typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.ReviveFlockersRequestDTO), ((object) value).GetType());
        }
    }
}
