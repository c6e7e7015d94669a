/*
 * Reads and writes four server-response message types in the protocol buffer wire format by
 * calling protobuf-net's ProtoReader and ProtoWriter directly. Each Write checks the object's
 * exact runtime type and then emits fields in ascending field-number order. It leaves out null
 * references, zero numbers and None enum values, and sends nested change objects as
 * length-prefixed sub-items through the matching Write overload. Each Read loops over field
 * headers until the current message ends and creates its target lazily, so it adds to a passed-in
 * instance and never returns null. Enum fields go through explicit number tables in both
 * directions, numbers outside a table throw, and unknown field numbers are skipped.
 */
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Fills value from the reader's current message and returns it, or builds a new instance
        /// when value is null. Fields 1 to 4 are nested messages, field 5 is the result code and
        /// field 6 is the error text. A field number that appears twice is applied twice: a later
        /// scalar overwrites an earlier one, and for a nested field the object already held is
        /// handed back to the nested Read.
        /// </summary>
        private static vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject Read(vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject value, global::ProtoBuf.ProtoReader reader)
        {
            // Declared outside the loop and initialised up front because of C# definite-assignment
            // rules: the compiler cannot see that ThrowEnumException in the inner default branch
            // leaves the method, so result must already hold a value where it is stored.
            FuseFlockerResult result = default(FuseFlockerResult);
			int num;
            // ReadFieldHeader returns the next field number, and 0 once the current message or
            // sub-item has no more bytes, which ends the loop. For an empty message the body never
            // runs and the check after the loop supplies the object.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                // One token serves all the nested-message cases. Each StartSubItem is closed by
                // its EndSubItem before the next header is read, so the token never has to outlive
                // one case.
                ProtoBuf.SubItemToken token;
                switch (num)
                {
                    case 1:
                        // The object is created at the first field seen, whichever it is, and
                        // every case repeats this check. A caller-supplied instance is therefore
                        // only added to, never replaced.
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject fuseFlockerResultSharedDataObject = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject();
                            // NoteObject registers the new instance with the reader as soon as it
                            // exists, before any of its fields or nested items are read.
                            global::ProtoBuf.ProtoReader.NoteObject(fuseFlockerResultSharedDataObject, reader);
                            value = fuseFlockerResultSharedDataObject;
                        }
                        // The current InventoryChanges, which may be null, is handed to the nested
                        // Read as its starting value, so a second field 1 carries on from the
                        // object read the first time.
                        InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
                        // StartSubItem limits the reader to the length-prefixed bytes of this
                        // nested message. The nested Read's own header loop then stops at that
                        // boundary instead of running on into the outer message's next field.
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        InventoryChangesSharedDataObject fuseFlockerResultSharedDataObject2 = Read(inventoryChanges, reader);
                        // EndSubItem with the same token restores the outer message's limit.
                        // Without it the reader would stay bounded to the finished nested message
                        // and the outer loop would end early.
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        InventoryChangesSharedDataObject obj = fuseFlockerResultSharedDataObject2;
                        // Only a non-null result replaces the property; a null return leaves the
                        // earlier InventoryChanges in place.
                        if (obj != null)
                        {
                            value.InventoryChanges = obj;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject fuseFlockerResultSharedDataObject3 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(fuseFlockerResultSharedDataObject3, reader);
                            value = fuseFlockerResultSharedDataObject3;
                        }
                        // Field 2 follows the same steps as field 1 for the quest changes: the
                        // existing object is passed down, the sub-item bounds are set and
                        // restored, and only a non-null result is stored.
                        QuestChangesSharedDataObject questChanges = value.QuestChanges;
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        QuestChangesSharedDataObject fuseFlockerResultSharedDataObject4 = Read(questChanges, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        QuestChangesSharedDataObject obj2 = fuseFlockerResultSharedDataObject4;
                        if (obj2 != null)
                        {
                            value.QuestChanges = obj2;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject fuseFlockerResultSharedDataObject5 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(fuseFlockerResultSharedDataObject5, reader);
                            value = fuseFlockerResultSharedDataObject5;
                        }
                        // Field 3 repeats the pattern for the social changes.
                        SocialChangesSharedDataObject socialChanges = value.SocialChanges;
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        SocialChangesSharedDataObject fuseFlockerResultSharedDataObject6 = Read(socialChanges, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        SocialChangesSharedDataObject obj3 = fuseFlockerResultSharedDataObject6;
                        if (obj3 != null)
                        {
                            value.SocialChanges = obj3;
                        }
                        break;
                    case 4:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject fuseFlockerResultSharedDataObject7 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(fuseFlockerResultSharedDataObject7, reader);
                            value = fuseFlockerResultSharedDataObject7;
                        }
                        // Field 4 carries the updated flocker as a nested message and is read with
                        // the same bounds and non-null rule as fields 1 to 3.
                        FlockerSharedDataObject updatedFlocker = value.UpdatedFlocker;
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        FlockerSharedDataObject fuseFlockerResultSharedDataObject8 = Read(updatedFlocker, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        FlockerSharedDataObject obj4 = fuseFlockerResultSharedDataObject8;
                        if (obj4 != null)
                        {
                            value.UpdatedFlocker = obj4;
                        }
                        break;
                    case 5:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject fuseFlockerResultSharedDataObject9 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(fuseFlockerResultSharedDataObject9, reader);
                            value = fuseFlockerResultSharedDataObject9;
                        }
                        // The wire value is mapped by explicit number, not by casting. Reordering
                        // or renumbering FuseFlockerResult members leaves the wire format
                        // unchanged, as long as these cases are kept. For example, a wire value of
                        // 5 always means InvalidSourceOrTargetFlocker.
                        int resultValue = reader.ReadInt32();
                        // Only wire values 0 to 6 are accepted. A value of 7, for example, reaches
                        // the default branch, ThrowEnumException stops the read, and value.Error
                        // is not assigned from that field.
                        switch (resultValue)
                        {
                            case 0:
                                result = FuseFlockerResult.None;
                                break; 

                            case 1:
                                result = FuseFlockerResult.NoFusionWithSelf;
                                break; 

                            case 2:
                                result = FuseFlockerResult.MaxLevel;
                                break; 

                            case 3:
                                result = FuseFlockerResult.NotEnoughCurrency;
                                break; 

                            case 4:
                                result = FuseFlockerResult.NotInEvolution;
                                break; 

                            case 5:
                                result = FuseFlockerResult.InvalidSourceOrTargetFlocker;
                                break; 

                            case 6:
                                result = FuseFlockerResult.SourceFlockerOnAdventure;
                                break; 

                            default:
                                reader.ThrowEnumException(typeof(FuseFlockerResult), resultValue);
                                break;
                        }
                        // Error is set on each occurrence of field 5. With two occurrences
                        // carrying 2 and then 3, the object ends with NotEnoughCurrency.
                        value.Error = result;
                        break;
                    case 6:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject fuseFlockerResultSharedDataObject10 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(fuseFlockerResultSharedDataObject10, reader);
                            value = fuseFlockerResultSharedDataObject10;
                        }
                        // Field 6 is the error text. A null from ReadString leaves ErrorText as it
                        // was; any other string, including an empty one, replaces it.
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            value.ErrorText = text;
                        }
                        break;
                    default:
                        // An unknown field number still creates the object first, and SkipField
                        // then discards the payload whatever its wire type. A message that carries
                        // fields this method does not handle still reads, and those fields are
                        // dropped.
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject fuseFlockerResultSharedDataObject11 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(fuseFlockerResultSharedDataObject11, reader);
                            value = fuseFlockerResultSharedDataObject11;
                        }
                        reader.SkipField();
                        break;
                }
            }
            // Covers an empty message when no value was passed in. A new registered instance is
            // returned instead of null, so callers can always use the result.
            if (value == null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject fuseFlockerResultSharedDataObject12 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FuseFlockerResultSharedDataObject();
                global::ProtoBuf.ProtoReader.NoteObject(fuseFlockerResultSharedDataObject12, reader);
                value = fuseFlockerResultSharedDataObject12;
            }
            return value;
        }

        /// <summary>
        /// Writes CurrentTimeStamp as field 1 only when it is non-zero, so a zero timestamp
        /// produces an empty message. A timestamp of 1000, for example, goes out as header 0x08
        /// (field 1, varint) followed by the varint bytes 0xE8 0x07.
        /// </summary>
        private static void Write(vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject obj, global::ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted. A subclass instance is rejected through
            // ThrowUnexpectedSubtype, since this method writes only this type's own field. Because
            // GetType is called on obj, obj must not be null.
            if (((object)obj).GetType() != typeof(vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject), ((object)obj).GetType());
            }
            long currentTimeStamp = obj.CurrentTimeStamp;
            // Zero is left out of the stream. On the reading side an absent field 1 leaves
            // CurrentTimeStamp as the target object already has it.
            if (currentTimeStamp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(currentTimeStamp, writer);
            }
        }
        /// <summary>
        /// Reads field 1 as a signed 64-bit varint into CurrentTimeStamp and skips every other
        /// field. The default branch is listed first, but C# matches case labels by value, so field
        /// 1 still reaches its own case.
        /// </summary>
        private static vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject Read(vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject value, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject fetchServerTimeSharedDataObject = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(fetchServerTimeSharedDataObject, reader);
                            value = fetchServerTimeSharedDataObject;
                        }
                        reader.SkipField();
                        break;
                    case 1:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject fetchServerTimeSharedDataObject2 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(fetchServerTimeSharedDataObject2, reader);
                            value = fetchServerTimeSharedDataObject2;
                        }
                        // ReadInt64 accepts what WriteInt64 produced, including negative values,
                        // which protocol buffers encode as ten-byte varints.
                        value.CurrentTimeStamp = reader.ReadInt64();
                        break;
                }
            }
            // An empty message with no passed-in value still yields a new registered instance.
            if (value == null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject fetchServerTimeSharedDataObject3 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject();
                global::ProtoBuf.ProtoReader.NoteObject(fetchServerTimeSharedDataObject3, reader);
                value = fetchServerTimeSharedDataObject3;
            }
            return value;
        }

        /// <summary>
        /// Writes the generic response in field order: three optional nested change messages as
        /// fields 1 to 3, the error code as field 4 and the error text as field 5. The nested
        /// fields use WireType.String, the length-delimited type, which gives header bytes 0x0A,
        /// 0x12 and 0x1A.
        /// </summary>
        private static void Write(vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject obj, global::ProtoBuf.ProtoWriter writer)
        {
            // A subclass instance is rejected with ThrowUnexpectedSubtype, because only this exact
            // type's five fields are written here.
            if (((object)obj).GetType() != typeof(vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject), ((object)obj).GetType());
            }
            InventoryChangesSharedDataObject inventoryChanges = obj.InventoryChanges;
            ProtoBuf.SubItemToken token;
            // A null nested object writes nothing, not even a header, so the reader leaves that
            // property of its target unchanged.
            if (inventoryChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                // StartSubItem opens a length-prefixed region, the nested Write fills its body,
                // and EndSubItem closes it so the length is settled. The three calls must stay
                // together in this order, or the reader cannot find where the nested message ends.
                token = ProtoBuf.ProtoWriter.StartSubItem(inventoryChanges, writer);
                Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // The quest changes go out as field 2, in the same three steps as field 1.
            QuestChangesSharedDataObject questChanges = obj.QuestChanges;
            if (questChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(questChanges, writer);
                Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // The social changes follow as field 3.
            SocialChangesSharedDataObject socialChanges = obj.SocialChanges;
            if (socialChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(socialChanges, writer);
                Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            GenericSharedError error = obj.Error;
            // None is omitted from the stream. A reader starting from a fresh object then gets Error
            // at its default.
            if (error != GenericSharedError.None)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                // Each enum member is written by explicit number. For example, RequestError goes
                // out as header 0x20 (field 4, varint) followed by 0x02. Members with no case here
                // throw, rather than writing an undefined number.
                switch (error)
                {
                    case GenericSharedError.None:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;
                    case GenericSharedError.AddFailed:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case GenericSharedError.RequestError:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    case GenericSharedError.SegregatedRegion:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                        break;
                    case GenericSharedError.NotAllowed:
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                        break;
                    case GenericSharedError.CouldnotFindMyPlayerInformation:
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                        break;
                    case GenericSharedError.CommandNotAllow:
                        global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                        break;
                    case GenericSharedError.SendTooManyMessagesAtATime:
                        global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, error);
                        break;
                }
            }
            string errorText = obj.ErrorText;
            // Null text is left out. An empty string is still written as header 0x2A and a zero
            // length byte, so null and empty stay distinct on the wire.
            if (errorText != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
        }

        /// <summary>
        /// Reads the layout that the Write above produces: fields 1 to 3 are the nested change
        /// messages, field 4 the error code and field 5 the text. A field-4 value of 2, for
        /// example, becomes RequestError.
        /// </summary>
        private static vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject Read(vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject value, global::ProtoBuf.ProtoReader reader)
        {
            // Initialised for the same definite-assignment reason as in the other Read methods:
            // the compiler cannot tell that the inner default branch throws.
            GenericSharedError error = default(GenericSharedError);
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                ProtoBuf.SubItemToken token;
                switch (num)
                {
                    case 1:
                        // As in every case below, the target is created lazily at the first field,
                        // so an instance passed in by the caller is added to rather than replaced.
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(genericSharedDataObject, reader);
                            value = genericSharedDataObject;
                        }
                        // The current InventoryChanges is handed to the nested Read as its
                        // starting value.
                        InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
                        // The nested Read is confined to the length-prefixed bytes of field 1
                        // until EndSubItem restores the outer limit.
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        InventoryChangesSharedDataObject genericSharedDataObject2 = Read(inventoryChanges, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        InventoryChangesSharedDataObject obj = genericSharedDataObject2;
                        // A null result leaves the previous InventoryChanges untouched.
                        if (obj != null)
                        {
                            value.InventoryChanges = obj;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject3 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(genericSharedDataObject3, reader);
                            value = genericSharedDataObject3;
                        }
                        // Field 2, the quest changes, uses the same bounded nested read and
                        // non-null rule.
                        QuestChangesSharedDataObject questChanges = value.QuestChanges;
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        QuestChangesSharedDataObject genericSharedDataObject4 = Read(questChanges, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        QuestChangesSharedDataObject obj2 = genericSharedDataObject4;
                        if (obj2 != null)
                        {
                            value.QuestChanges = obj2;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject5 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(genericSharedDataObject5, reader);
                            value = genericSharedDataObject5;
                        }
                        // Field 3, the social changes, repeats the pattern.
                        SocialChangesSharedDataObject socialChanges = value.SocialChanges;
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        SocialChangesSharedDataObject genericSharedDataObject6 = Read(socialChanges, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        SocialChangesSharedDataObject obj3 = genericSharedDataObject6;
                        if (obj3 != null)
                        {
                            value.SocialChanges = obj3;
                        }
                        break;
                    case 4:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject7 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(genericSharedDataObject7, reader);
                            value = genericSharedDataObject7;
                        }
                        // The wire number is mapped by explicit case. Values other than 0 to 7
                        // throw instead of producing an undefined GenericSharedError.
                        int errorValue = reader.ReadInt32();
                        switch (errorValue)
                        {
                            case 0:
                                error = GenericSharedError.None;
                                break; 

                            case 1:
                                error = GenericSharedError.AddFailed;
                                break; 

                            case 2:
                                error = GenericSharedError.RequestError;
                                break; 

                            case 3:
                                error = GenericSharedError.SegregatedRegion;
                                break; 

                            case 4:
                                error = GenericSharedError.NotAllowed;
                                break; 

                            case 5:
                                error = GenericSharedError.CouldnotFindMyPlayerInformation;
                                break; 

                            case 6:
                                error = GenericSharedError.CommandNotAllow;
                                break; 

                            case 7:
                                error = GenericSharedError.SendTooManyMessagesAtATime;
                                break; 

                            default:
                                reader.ThrowEnumException(typeof(GenericSharedError), errorValue);
                                break;
                        }
                        // Each occurrence of field 4 overwrites Error. When field 4 is absent,
                        // Error keeps whatever value the target already had.
                        value.Error = error;
                        break;
                    case 5:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject8 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(genericSharedDataObject8, reader);
                            value = genericSharedDataObject8;
                        }
                        // Field 5 is the error text; only a non-null string replaces ErrorText.
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            value.ErrorText = text;
                        }
                        break;
                    // Unknown field numbers are skipped whole by SkipField after the target
                    // exists, so the loop can carry on to the next header.
                    default:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject9 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(genericSharedDataObject9, reader);
                            value = genericSharedDataObject9;
                        }
                        reader.SkipField();
                        break;
                }
            }
            // With an empty message and no value passed in, a new registered instance is still
            // returned.
            if (value == null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject genericSharedDataObject10 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject();
                global::ProtoBuf.ProtoReader.NoteObject(genericSharedDataObject10, reader);
                value = genericSharedDataObject10;
            }
            return value;
        }

        /// <summary>
        /// Writes the inventory-increase response: the same nested fields 1 to 3 as the generic
        /// response, then NewLimit as field 4, the error code as field 5 and the text as field 6.
        /// NewLimit 30 with error MaximumAlreadyReached and nothing else, for example, produces
        /// 0x20 0x1E 0x28 0x02.
        /// </summary>
        private static void Write(vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject obj, global::ProtoBuf.ProtoWriter writer)
        {
            // The exact-type check rejects subclass instances before anything is written.
            if (((object)obj).GetType() != typeof(vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject), ((object)obj).GetType());
            }
            InventoryChangesSharedDataObject inventoryChanges = obj.InventoryChanges;
            ProtoBuf.SubItemToken token;
            // A null nested object writes no bytes at all; a non-null one is wrapped in a
            // length-prefixed sub-item.
            if (inventoryChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(inventoryChanges, writer);
                Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            QuestChangesSharedDataObject questChanges = obj.QuestChanges;
            // The quest changes are written as field 2 only when present.
            if (questChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(questChanges, writer);
                Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            SocialChangesSharedDataObject socialChanges = obj.SocialChanges;
            // The social changes are written as field 3 only when present.
            if (socialChanges != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(socialChanges, writer);
                Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            int newLimit = obj.NewLimit;
            // A limit of 0 is not sent. A negative limit would be sent as a ten-byte varint,
            // because WriteInt32 sign-extends to 64 bits as protocol buffers require for int32.
            if (newLimit != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(newLimit, writer);
            }
            InventoryIncreaseError error = obj.Error;
            // None is not written, so an absent field 5 on the reading side means the default.
            if (error != InventoryIncreaseError.None)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                // The explicit mapping fixes the wire numbers: NotEnoughCurrency is 1 and
                // MaximumAlreadyReached is 2. Unlisted members throw.
                switch (error)
                {
                    case InventoryIncreaseError.None:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;
                    case InventoryIncreaseError.NotEnoughCurrency:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case InventoryIncreaseError.MaximumAlreadyReached:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, error);
                        break;
                }
            }
            string errorText = obj.ErrorText;
            // Null text is omitted. Otherwise field 6 goes out with header 0x32 followed by the
            // length-prefixed string.
            if (errorText != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
        }

        /// <summary>
        /// Reads the layout written above into value, or into a new instance when value is null.
        /// NewLimit is stored as read, so an explicit 0 on the wire sets 0, while an absent field 4
        /// leaves the existing limit alone.
        /// </summary>
        private static vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject Read(vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject value, global::ProtoBuf.ProtoReader reader)
        {
            // Given a value up front only to satisfy definite assignment, since the compiler
            // cannot see that the inner default branch throws.
            InventoryIncreaseError error = default(InventoryIncreaseError);
			int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                ProtoBuf.SubItemToken token;
                switch (num)
                {
                    case 1:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject inventoryIncreaseSharedDataObject = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(inventoryIncreaseSharedDataObject, reader);
                            value = inventoryIncreaseSharedDataObject;
                        }
                        // The existing InventoryChanges is passed down as the starting value of
                        // the nested read.
                        InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
                        // The bounded sub-item keeps the nested read from consuming the outer
                        // message's later fields.
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        InventoryChangesSharedDataObject inventoryIncreaseSharedDataObject2 = Read(inventoryChanges, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        InventoryChangesSharedDataObject obj = inventoryIncreaseSharedDataObject2;
                        if (obj != null)
                        {
                            value.InventoryChanges = obj;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject inventoryIncreaseSharedDataObject3 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(inventoryIncreaseSharedDataObject3, reader);
                            value = inventoryIncreaseSharedDataObject3;
                        }
                        // Field 2 handles the quest changes the same way.
                        QuestChangesSharedDataObject questChanges = value.QuestChanges;
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        QuestChangesSharedDataObject inventoryIncreaseSharedDataObject4 = Read(questChanges, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        QuestChangesSharedDataObject obj2 = inventoryIncreaseSharedDataObject4;
                        if (obj2 != null)
                        {
                            value.QuestChanges = obj2;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject inventoryIncreaseSharedDataObject5 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(inventoryIncreaseSharedDataObject5, reader);
                            value = inventoryIncreaseSharedDataObject5;
                        }
                        // Field 3 handles the social changes the same way.
                        SocialChangesSharedDataObject socialChanges = value.SocialChanges;
                        token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        SocialChangesSharedDataObject inventoryIncreaseSharedDataObject6 = Read(socialChanges, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        SocialChangesSharedDataObject obj3 = inventoryIncreaseSharedDataObject6;
                        if (obj3 != null)
                        {
                            value.SocialChanges = obj3;
                        }
                        break;
                    case 4:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject inventoryIncreaseSharedDataObject7 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(inventoryIncreaseSharedDataObject7, reader);
                            value = inventoryIncreaseSharedDataObject7;
                        }
                        // ReadInt32 reads the varint written by WriteInt32, including the ten-byte
                        // form of a negative number.
                        int newLimit = reader.ReadInt32();
                        value.NewLimit = newLimit;
                        break;
                    case 5:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject inventoryIncreaseSharedDataObject8 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(inventoryIncreaseSharedDataObject8, reader);
                            value = inventoryIncreaseSharedDataObject8;
                        }
                        int errorValue = reader.ReadInt32();
                        // Wire values 0, 1 and 2 map to None, NotEnoughCurrency and
                        // MaximumAlreadyReached. Any other value, such as 3, throws through
                        // ThrowEnumException before Error is assigned.
                        switch (errorValue)
                        {
                            case 0:
                                error = InventoryIncreaseError.None;
                                break; 

                            case 1:
                                error = InventoryIncreaseError.NotEnoughCurrency;
                                break; 

                            case 2:
                                error = InventoryIncreaseError.MaximumAlreadyReached;
                                break; 

                            default:
                                reader.ThrowEnumException(typeof(InventoryIncreaseError), errorValue);
                                break;
                        }
                        // The last field-5 occurrence in the message decides Error.
                        value.Error = error;
                        break;
                    case 6:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject inventoryIncreaseSharedDataObject9 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(inventoryIncreaseSharedDataObject9, reader);
                            value = inventoryIncreaseSharedDataObject9;
                        }
                        // Field 6 is the error text; a null read leaves ErrorText unchanged.
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            value.ErrorText = text;
                        }
                        break;
                    // Unknown field numbers are discarded by SkipField once the target exists.
                    default:
                        if (value == null)
                        {
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject inventoryIncreaseSharedDataObject10 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(inventoryIncreaseSharedDataObject10, reader);
                            value = inventoryIncreaseSharedDataObject10;
                        }
                        reader.SkipField();
                        break;
                }
            }
            // An empty message with no passed-in value still returns a new registered instance,
            // never null.
            if (value == null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject inventoryIncreaseSharedDataObject11 = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.InventoryIncreaseSharedDataObject();
                global::ProtoBuf.ProtoReader.NoteObject(inventoryIncreaseSharedDataObject11, reader);
                value = inventoryIncreaseSharedDataObject11;
            }
            return value;
        }
    }

}
