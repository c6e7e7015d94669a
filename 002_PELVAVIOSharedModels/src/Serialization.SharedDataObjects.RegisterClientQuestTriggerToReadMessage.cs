/*
 * Converts three response objects (RegisterClientQuestTriggerSharedDataObject,
 * SkipTaskSharedDataObject and ReadMessageSharedDataObject) to and from the protobuf wire format
 * through hand-written Write and Read overloads. Each Write overload rejects subclasses, then
 * emits fields in ascending order: three nested change objects as length-prefixed sub-messages
 * (fields 1 to 3), an error enum as a varint (field 4), the error text (field 5), and for
 * ReadMessage also a clan id (field 6). Each Read overload loops over field headers, creates its
 * target lazily on the first field, stores each field as it arrives and skips unknown numbers.
 * When the input holds no fields, Read returns a fresh empty object. The nested change objects are
 * handed on to other Write and Read overloads of this partial class, inside sub-item tokens that
 * must be opened and closed in pairs.
 */
using System;
using ProtoBuf;

//Auto Generated Code
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes only what obj holds: null references and an Error equal to the enum's default
        /// produce no bytes at all. An object with all three change objects null, default Error and
        /// null ErrorText therefore becomes an empty message. obj itself must not be null, because
        /// GetType is called on it before anything else.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject obj, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted. An instance of a subclass throws here instead of
            // being written as if it were this type, so no bytes are emitted for it.
            if(obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject), obj.GetType());
            // Field 1 is length-delimited. Its header byte is (1 << 3) | 2 = 0x0A. StartSubItem
            // opens the length prefix, the nested Write overload fills the body, and EndSubItem
            // must receive the same token to close that prefix before the next field starts.
            if (obj.InventoryChanges != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(obj.InventoryChanges, dest); Write(obj.InventoryChanges, dest); ProtoWriter.EndSubItem(token, dest); };
            // Same pattern for field 2, whose header byte is (2 << 3) | 2 = 0x12.
            if (obj.QuestChanges != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, dest); ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(obj.QuestChanges, dest); Write(obj.QuestChanges, dest); ProtoWriter.EndSubItem(token, dest); };
            // Same pattern for field 3, whose header byte is (3 << 3) | 2 = 0x1A.
            if (obj.SocialChanges != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, dest); ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(obj.SocialChanges, dest); Write(obj.SocialChanges, dest); ProtoWriter.EndSubItem(token, dest); };
            // Error is only written when it differs from the enum's default, so a response that
            // carries that default puts no field 4 on the wire, and the reader keeps whatever
            // Error the object already holds. Values are mapped one by one to fixed wire numbers
            // (None is 0, NotAllowedTrigger is 1), so reordering or renumbering the enum in code does not
            // change the stream. A value with no case throws instead of being written.
            if (obj.Error != default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest); switch (obj.Error) { case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError.None: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError.NotAllowedTrigger: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break; default: ProtoWriter.ThrowEnumException(dest, obj.Error); break; } }
            // Field 5 is written as the header byte (5 << 3) | 2 = 0x2A, then the string's length,
            // then its UTF-8 bytes. Only null is skipped, so an empty string still puts a header
            // and a zero length on the wire.
            if (obj.ErrorText != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, dest); ProtoWriter.WriteString(obj.ErrorText, dest); };
        }
        /// <summary>
        /// Fills obj, or a new instance when obj is null, from one message and returns it. When the
        /// caller passes an existing object, every property that the stream does not mention keeps
        /// the value it already had.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject obj, ProtoBuf.ProtoReader source)
        {
            
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-message, and that
            // ends the loop. Fields may arrive in any order, and the same number may arrive more
            // than once.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        // The instance is created only when the first field shows up, and
                        // NoteObject registers it with the reader before any value is stored into
                        // it. Every case repeats this check because any field number can come
                        // first.
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // The current InventoryChanges, which may be null, is passed to the nested
                        // Read overload. That overload's return value then decides what the
                        // property holds.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject fieldValue = obj.InventoryChanges;
                        // StartSubItem reads the length prefix and limits the reader to that many
                        // bytes, so the nested Read loop sees 0 at the sub-message end. EndSubItem
                        // then restores the outer limit.
                        ProtoBuf.SubItemToken subItemValue = ProtoBuf.ProtoReader.StartSubItem(source);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject subItemResult = Read(fieldValue, source);
                                ProtoBuf.ProtoReader.EndSubItem(subItemValue, source);
                        object value = subItemResult;
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject result = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject)value;
                        // A null result leaves the property as it was instead of clearing it.
                        if(value != null) obj.InventoryChanges = result;
                        break; 
                    case 2:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // Same steps as field 1, applied to QuestChanges.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject fieldValue2 = obj.QuestChanges;
                        ProtoBuf.SubItemToken subItemValue2 = ProtoBuf.ProtoReader.StartSubItem(source);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject subItemResult2 = Read(fieldValue2, source);
                                ProtoBuf.ProtoReader.EndSubItem(subItemValue2, source);
                        object value2 = subItemResult2;
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject result2 = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject)value2;
                        // If field 2 appears twice, the second sub-message is read against the
                        // value left by the first one, because fieldValue2 is taken from the
                        // property each time.
                        if(value2 != null) obj.QuestChanges = result2;
                        break; 
                    case 3:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // Same steps as field 1, applied to SocialChanges.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject fieldValue3 = obj.SocialChanges;
                        ProtoBuf.SubItemToken subItemValue3 = ProtoBuf.ProtoReader.StartSubItem(source);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject subItemResult3 = Read(fieldValue3, source);
                                ProtoBuf.ProtoReader.EndSubItem(subItemValue3, source);
                        object value3 = subItemResult3;
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject result3 = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject)value3;
                        // As with the other sub-messages, only a non-null result replaces the
                        // property.
                        if(value3 != null) obj.SocialChanges = result3;
                        break; 
                    case 4:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // The value is a varint read as Int32. For example, the bytes 0x20 0x01
                        // are header field 4 with wire type 0, followed by the value 1.
                        int enumValue = source.ReadInt32();
                        // 0 maps to None and 1 to NotAllowedTrigger, so 0x20 0x01 sets
                        // NotAllowedTrigger. Any other number throws, so an unmapped integer is
                        // never cast into the enum.
                        switch (enumValue) { case 0: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError.None; break; case 1: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError.NotAllowedTrigger; break; default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerError), enumValue); break; }
                        break; 
                    case 5:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // ReadString decodes the length-prefixed UTF-8 bytes. A repeated field 5
                        // overwrites the earlier text, and only a null result leaves ErrorText
                        // unchanged.
                        string fieldValue4 = source.ReadString();
                        if(fieldValue4 != null) obj.ErrorText = fieldValue4;
                        break; 
                    // An unknown field number still causes the instance to be created. SkipField
                    // then consumes the field according to its wire type, so a stream that carries
                    // extra fields can still be read.
                    default: if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); } source.SkipField(); break;
                }
            // Reached with obj still null only when the stream had no fields at all, for example a
            // sub-message of length 0 read with no existing object. The result is then a fresh
            // default instance, so this method never returns null.
            if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }

            return obj;
        }
        /// <summary>
        /// Uses the same layout as the quest-trigger writer. The three change objects go to fields
        /// 1 to 3, SkipTaskError to field 4 and ErrorText to field 5, and each one is skipped when
        /// it is null or at its default.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject obj, ProtoBuf.ProtoWriter dest)
        {
            // Subclasses are rejected here exactly as in the other writers.
            if(obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject), obj.GetType());
            // Headers 0x0A, 0x12 and 0x1A introduce the three sub-messages. Each StartSubItem
            // token is closed by its own EndSubItem before the next field is written.
            if (obj.InventoryChanges != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(obj.InventoryChanges, dest); Write(obj.InventoryChanges, dest); ProtoWriter.EndSubItem(token, dest); };
            if (obj.QuestChanges != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, dest); ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(obj.QuestChanges, dest); Write(obj.QuestChanges, dest); ProtoWriter.EndSubItem(token, dest); };
            if (obj.SocialChanges != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, dest); ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(obj.SocialChanges, dest); Write(obj.SocialChanges, dest); ProtoWriter.EndSubItem(token, dest); };
            // The wire numbers are fixed: None 0, NotEnoughCurrency 1, DailyBonusExceeded 2,
            // TimeOver 3, TaskAlreadySkipped 4. Any new SkipTaskError member needs a
            // case here and in Read, otherwise writing it throws. The default value is not written
            // at all.
            if (obj.Error != default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest); switch (obj.Error) { case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.None: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.NotEnoughCurrency: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.DailyBonusExceeded: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.TimeOver: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.TaskAlreadySkipped: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break; default: ProtoWriter.ThrowEnumException(dest, obj.Error); break; } }
            // Written as header 0x2A plus a length-prefixed UTF-8 string, and omitted only when
            // ErrorText is null.
            if (obj.ErrorText != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, dest); ProtoWriter.WriteString(obj.ErrorText, dest); };
        }
        /// <summary>
        /// Mirrors the quest-trigger reader, except that field 4 decodes into SkipTaskError. The
        /// returned object is obj, or a new instance when obj was null.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject obj, ProtoBuf.ProtoReader source)
        {
            
            int fieldNumber;
            // The loop ends when ReadFieldHeader returns 0 at the end of the message or
            // sub-message.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        // The instance is created lazily and registered through NoteObject,
                        // because any field can be the first one in the stream.
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject fieldValue = obj.InventoryChanges;
                        ProtoBuf.SubItemToken subItemValue = ProtoBuf.ProtoReader.StartSubItem(source);
                        // The existing InventoryChanges, which may be null, is passed to the
                        // nested Read overload inside the bounds that StartSubItem set.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject subItemResult = Read(fieldValue, source);
                                ProtoBuf.ProtoReader.EndSubItem(subItemValue, source);
                        object value = subItemResult;
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject result = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject)value;
                        // Only a non-null result replaces the property.
                        if(value != null) obj.InventoryChanges = result;
                        break; 
                    case 2:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject fieldValue2 = obj.QuestChanges;
                        ProtoBuf.SubItemToken subItemValue2 = ProtoBuf.ProtoReader.StartSubItem(source);
                        // The nested Read is bounded by the sub-item's length, so it cannot
                        // consume fields that belong to this message.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject subItemResult2 = Read(fieldValue2, source);
                                ProtoBuf.ProtoReader.EndSubItem(subItemValue2, source);
                        object value2 = subItemResult2;
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject result2 = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject)value2;
                        if(value2 != null) obj.QuestChanges = result2;
                        break; 
                    case 3:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject fieldValue3 = obj.SocialChanges;
                        ProtoBuf.SubItemToken subItemValue3 = ProtoBuf.ProtoReader.StartSubItem(source);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject subItemResult3 = Read(fieldValue3, source);
                                ProtoBuf.ProtoReader.EndSubItem(subItemValue3, source);
                        object value3 = subItemResult3;
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject result3 = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject)value3;
                        // A repeated field 3 is read against the value that was stored the
                        // previous time.
                        if(value3 != null) obj.SocialChanges = result3;
                        break; 
                    case 4:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // Decodes the varint that follows the field 4 header as an Int32.
                        int enumValue = source.ReadInt32();
                        // Numbers 0 to 4 map to the five members handled here. For example, 0x20
                        // 0x03 sets TimeOver and 0x20 0x04 sets TaskAlreadySkipped, while 5 or any
                        // negative number throws.
                        switch (enumValue) { case 0: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.None; break; case 1: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.NotEnoughCurrency; break; case 2: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.DailyBonusExceeded; break; case 3: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.TimeOver; break; case 4: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError.TaskAlreadySkipped; break; default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskError), enumValue); break; }
                        break; 
                    case 5:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        string fieldValue4 = source.ReadString();
                        // A later field 5 replaces an earlier one, and only a null result keeps
                        // the previous ErrorText.
                        if(fieldValue4 != null) obj.ErrorText = fieldValue4;
                        break; 
                    // Unknown fields are skipped by wire type once the instance exists, so extra
                    // fields in the stream do not stop the read.
                    default: if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); } source.SkipField(); break;
                }
            // Handles a stream with no fields, so the caller always receives an object and never
            // null.
            if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests.SkipTaskSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }

            return obj;
        }
        /// <summary>
        /// Uses the same layout as the other two writers, with GenericSharedError as field 4 and
        /// one more string, JoinedClanId, as field 6.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject obj, ProtoBuf.ProtoWriter dest)
        {
            // Subclasses throw instead of being written as this type.
            if(obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject), obj.GetType());
            // The three change objects go out as sub-messages with headers 0x0A, 0x12 and 0x1A.
            // Each one is skipped when it is null.
            if (obj.InventoryChanges != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(obj.InventoryChanges, dest); Write(obj.InventoryChanges, dest); ProtoWriter.EndSubItem(token, dest); };
            if (obj.QuestChanges != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, dest); ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(obj.QuestChanges, dest); Write(obj.QuestChanges, dest); ProtoWriter.EndSubItem(token, dest); };
            if (obj.SocialChanges != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, dest); ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(obj.SocialChanges, dest); Write(obj.SocialChanges, dest); ProtoWriter.EndSubItem(token, dest); };
            // The wire numbers are None 0, AddFailed 1, RequestError 2, SegregatedRegion 3,
            // NotAllowed 4, CouldnotFindMyPlayerInformation 5, CommandNotAllow 6,
            // SendTooManyMessagesAtATime 7. The default value is omitted, and an unmapped value
            // throws.
            if (obj.Error != default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest); switch (obj.Error) { case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.AddFailed: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.RequestError: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SegregatedRegion: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.NotAllowed: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CouldnotFindMyPlayerInformation: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CommandNotAllow: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break; case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SendTooManyMessagesAtATime: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break; default: ProtoWriter.ThrowEnumException(dest, obj.Error); break; } }
            // Field 5 is omitted only when ErrorText is null, so an empty string is still sent.
            if (obj.ErrorText != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, dest); ProtoWriter.WriteString(obj.ErrorText, dest); };
            // Field 6 has the header byte (6 << 3) | 2 = 0x32. The other two Read overloads in
            // this class have no case for 6, so they would skip this field through SkipField.
            if (obj.JoinedClanId != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, dest); ProtoWriter.WriteString(obj.JoinedClanId, dest); };
        }
        /// <summary>
        /// Same reading pattern as the other two readers, with one more case for JoinedClanId. It
        /// returns obj, or a new instance when obj was null.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject obj, ProtoBuf.ProtoReader source)
        {
            
            int fieldNumber;
            // The loop stops when ReadFieldHeader returns 0 at the end of the message or
            // sub-message.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        // The object is created and noted on the first field, whatever its number.
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject fieldValue = obj.InventoryChanges;
                        ProtoBuf.SubItemToken subItemValue = ProtoBuf.ProtoReader.StartSubItem(source);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject subItemResult = Read(fieldValue, source);
                                ProtoBuf.ProtoReader.EndSubItem(subItemValue, source);
                        object value = subItemResult;
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject result = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject)value;
                        // A null nested result leaves InventoryChanges unchanged.
                        if(value != null) obj.InventoryChanges = result;
                        break; 
                    case 2:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject fieldValue2 = obj.QuestChanges;
                        ProtoBuf.SubItemToken subItemValue2 = ProtoBuf.ProtoReader.StartSubItem(source);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject subItemResult2 = Read(fieldValue2, source);
                                ProtoBuf.ProtoReader.EndSubItem(subItemValue2, source);
                        object value2 = subItemResult2;
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject result2 = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject)value2;
                        // The existing QuestChanges is the starting value for a repeated field 2,
                        // and it is replaced only by a non-null result.
                        if(value2 != null) obj.QuestChanges = result2;
                        break; 
                    case 3:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject fieldValue3 = obj.SocialChanges;
                        ProtoBuf.SubItemToken subItemValue3 = ProtoBuf.ProtoReader.StartSubItem(source);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject subItemResult3 = Read(fieldValue3, source);
                                ProtoBuf.ProtoReader.EndSubItem(subItemValue3, source);
                        object value3 = subItemResult3;
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject result3 = (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject)value3;
                        // Same rule for SocialChanges: only a non-null result replaces the
                        // property.
                        if(value3 != null) obj.SocialChanges = result3;
                        break; 
                    case 4:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // Reads the varint of field 4 as an Int32.
                        int enumValue = source.ReadInt32();
                        // Numbers 0 to 7 map to the eight GenericSharedError members handled here.
                        // For example, 0x20 0x07 sets SendTooManyMessagesAtATime, while 8 or any
                        // negative number throws.
                        switch (enumValue) { case 0: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None; break; case 1: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.AddFailed; break; case 2: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.RequestError; break; case 3: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SegregatedRegion; break; case 4: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.NotAllowed; break; case 5: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CouldnotFindMyPlayerInformation; break; case 6: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CommandNotAllow; break; case 7: obj.Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SendTooManyMessagesAtATime; break; default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError), enumValue); break; }
                        break; 
                    case 5:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        string fieldValue4 = source.ReadString();
                        // A later field 5 overwrites an earlier one, and a null result leaves
                        // ErrorText as it was.
                        if(fieldValue4 != null) obj.ErrorText = fieldValue4;
                        break; 
                    case 6:
                        if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        string fieldValue5 = source.ReadString();
                        // Same rule for JoinedClanId: it is overwritten by each non-null string
                        // read from field 6.
                        if(fieldValue5 != null) obj.JoinedClanId = fieldValue5;
                        break; 
                    // Any number other than 1 to 6 is consumed by SkipField after the instance
                    // exists.
                    default: if (obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); } source.SkipField(); break;
                }
            // An input with no fields still yields a new default ReadMessageSharedDataObject
            // instead of null.
            if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject(); ProtoBuf.ProtoReader.NoteObject(obj, source); }

            return obj;
        }
    }
}
