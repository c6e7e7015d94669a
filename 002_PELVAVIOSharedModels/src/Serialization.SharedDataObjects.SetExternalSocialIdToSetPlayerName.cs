/*
 * Encodes and decodes server request objects in the protobuf wire format, as static Write and Read
 * overloads on the partial Serialization type model. Each Write emits the object's non-default
 * members in ascending field order and calls other Write overloads of this class for the nested
 * change objects. Each Read loops over field headers until the reader reports none left, creating
 * the target on first use and filling members as they arrive. The three request types share fields
 * 1 to 5: inventory, quest and social changes as length-prefixed sub-messages, then an error enum
 * and error text. Fields from 6 on differ per type, and enum members map to wire numbers through
 * explicit switches rather than through their declared values.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Writes a SetExternalSocialIdSharedDataObject as fields 1 to 6 into the current message
        /// or sub-item of the writer, skipping each member that is null or at its default. The
        /// caller supplies the enclosing field header and sub-item bracket when this object is
        /// itself nested.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject obj, ProtoWriter writer)
        {
            // Only the exact type is accepted. A derived instance would otherwise be encoded as
            // this type and lose its extra members, so that case goes to ThrowUnexpectedSubtype
            // before anything is written.
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject)) ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject), obj.GetType());
            var var_InventoryChanges = obj.InventoryChanges;
            // A null change object writes nothing at all, so Read never sees field 1 and leaves
            // the property as the new instance has it.
            if ((var_InventoryChanges != null))
            {
                // WireType.String is the length-delimited wire type, so field 1 gets the tag byte
                // (1 << 3) | 2 = 0x0A, followed by a length prefix and the nested bytes.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // StartSubItem opens the length-prefixed region and returns a token. The nested
                // Write must run before EndSubItem receives that same token, or the length written
                // for the region will not match its contents.
                SubItemToken token = ProtoWriter.StartSubItem(var_InventoryChanges, writer);
                // Overload resolution on the static type picks the
                // InventoryChangesSharedDataObject Write in this class, not this method.
                Write(var_InventoryChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var var_QuestChanges = obj.QuestChanges;
            if ((var_QuestChanges != null))
            {
                // Field 2 uses tag (2 << 3) | 2 = 0x12, with the same sub-item bracketing as field
                // 1.
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(var_QuestChanges, writer);
                Write(var_QuestChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var var_SocialChanges = obj.SocialChanges;
            if ((var_SocialChanges != null))
            {
                // Field 3 uses tag (3 << 3) | 2 = 0x1A.
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(var_SocialChanges, writer);
                Write(var_SocialChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var var_Error = obj.Error;
            // None is the default and is not written, so a request without an error carries no
            // field 4. Read then leaves Error as the fresh object's value instead of decoding
            // anything.
            if ((var_Error != global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None))
            {
                // Varint field 4 has tag (4 << 3) | 0 = 0x20. For example NotAllowed is written as
                // 0x20 followed by the varint 0x04.
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                switch (var_Error)
                {
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None:
                        ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.AddFailed:
                        ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.RequestError:
                        ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SegregatedRegion:
                        ProtoWriter.WriteInt32((int)3, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.NotAllowed:
                        ProtoWriter.WriteInt32((int)4, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CouldnotFindMyPlayerInformation:
                        ProtoWriter.WriteInt32((int)5, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CommandNotAllow:
                        ProtoWriter.WriteInt32((int)6, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SendTooManyMessagesAtATime:
                        ProtoWriter.WriteInt32((int)7, writer);
                        break;
                    default:
                        // A value outside the listed members, such as one cast from an arbitrary
                        // integer, reaches ThrowEnumException and is not written as a raw number.
                        ProtoWriter.ThrowEnumException(writer, var_Error);
                        break;
                }
            }
            var var_ErrorText = obj.ErrorText;
            // Only null is skipped. An empty string is still written, as tag 0x2A followed by a
            // zero length byte, so the reader gets "" back rather than null.
            if ((var_ErrorText != null))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(var_ErrorText, writer);
            }
            var var_ExternalSocialId = obj.ExternalSocialId;
            if ((var_ExternalSocialId != null))
            {
                // Field 6 uses tag (6 << 3) | 2 = 0x32. It is the only member unique to this
                // request type.
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(var_ExternalSocialId, writer);
            }
        }
        /// <summary>
        /// Decodes fields into obj, which may be null or an existing instance, and returns that
        /// instance. Fields may arrive in any order, and unknown ones are skipped. The loop ends
        /// when ReadFieldHeader returns zero, at the end of the enclosing sub-item or of the input.
        /// </summary>
        static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject obj, ProtoReader reader)
        {
            // Declared once outside the loop; each field-4 occurrence overwrites it before it is
            // copied to the object.
            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError var_Error = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError);
            int num;
            // Because every case assigns its property, a field that appears twice ends with the
            // later value for strings and enums.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        // The target is created only when the first field arrives, and NoteObject
                        // registers it with the reader right away, before any nested Read runs for
                        // this object.
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The current InventoryChanges value is passed into the nested Read. An
                        // instance already on obj is therefore handed over rather than ignored.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject var_InventoryChanges = obj.InventoryChanges;
                        // StartSubItem reads the length prefix and limits the reader to that
                        // region. The nested Read's header loop then stops at its end, and
                        // EndSubItem restores the outer position.
                        SubItemToken token_InventoryChanges = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject tmp_InventoryChanges = Read(var_InventoryChanges, reader);
                        ProtoReader.EndSubItem(token_InventoryChanges, reader);
                        var var_InventoryChanges_Passed = tmp_InventoryChanges;
                        // Only a non-null result replaces the property, so an existing value is
                        // not cleared here.
                        if ((var_InventoryChanges_Passed != null))
                        {
                            obj.InventoryChanges = var_InventoryChanges_Passed;
                        }
                        break;
                    case 2:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Same pattern as field 1: the current QuestChanges value goes into the
                        // nested Read inside a sub-item bracket.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject var_QuestChanges = obj.QuestChanges;
                        SubItemToken token_QuestChanges = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject tmp_QuestChanges = Read(var_QuestChanges, reader);
                        ProtoReader.EndSubItem(token_QuestChanges, reader);
                        var var_QuestChanges_Passed = tmp_QuestChanges;
                        // A null result leaves QuestChanges as it was.
                        if ((var_QuestChanges_Passed != null))
                        {
                            obj.QuestChanges = var_QuestChanges_Passed;
                        }
                        break;
                    case 3:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 3 follows the same steps for SocialChanges.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject var_SocialChanges = obj.SocialChanges;
                        SubItemToken token_SocialChanges = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject tmp_SocialChanges = Read(var_SocialChanges, reader);
                        ProtoReader.EndSubItem(token_SocialChanges, reader);
                        var var_SocialChanges_Passed = tmp_SocialChanges;
                        if ((var_SocialChanges_Passed != null))
                        {
                            obj.SocialChanges = var_SocialChanges_Passed;
                        }
                        break;
                    case 4:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Wire numbers map back to enum members here; for example 1 becomes
                        // AddFailed. Any other number throws, so a peer with a newer
                        // enum fails here instead of getting a wrong value.
                        int var_Error_Value = reader.ReadInt32();
                        switch (var_Error_Value)
                        {
                            case 0: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None;
                                break;
                            case 1: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.AddFailed;
                                break;
                            case 2: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.RequestError;
                                break;
                            case 3: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SegregatedRegion;
                                break;
                            case 4: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.NotAllowed;
                                break;
                            case 5: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CouldnotFindMyPlayerInformation;
                                break;
                            case 6: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CommandNotAllow;
                                break;
                            case 7: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SendTooManyMessagesAtATime;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError), var_Error_Value);
                                break;
                        }
                        // The mapped value is assigned without a null check, since an enum cannot
                        // be null. A later field 4 simply replaces the earlier value.
                        var var_Error_Passed = var_Error;
                        obj.Error = var_Error_Passed;
                        break;
                    case 5:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 5 is read as a length-delimited UTF-8 string, so an encoded empty
                        // string comes back as "" and is stored.
                        string var_ErrorText = reader.ReadString();
                        if ((var_ErrorText != null))
                        {
                            obj.ErrorText = var_ErrorText;
                        }
                        break;
                    case 6:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 6 fills ExternalSocialId. The null check matches the other string
                        // fields and keeps any value already on obj if ReadString yields null.
                        string var_ExternalSocialId = reader.ReadString();
                        if ((var_ExternalSocialId != null))
                        {
                            obj.ExternalSocialId = var_ExternalSocialId;
                        }
                        break;
                    // Field numbers this method does not know, such as 7 from a peer whose type
                    // has more members, still create the target. SkipField then consumes them by
                    // their wire type so the following fields stay aligned.
                    default:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                }
            // When the input holds no fields and obj came in null, the loop never runs. A new
            // default instance is returned instead of null, so callers can rely on a non-null
            // result.
            if (obj == null)
            {
                obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject();
                ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a SetPlayerAvatarSharedDataObject. Fields 1 to 5 use the same numbers and rules
        /// as the social-id request, followed by the avatar source enum and three optional strings
        /// as fields 6 to 9.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject obj, ProtoWriter writer)
        {
            // Same exact-type check as the other Write overloads: a derived instance goes to
            // ThrowUnexpectedSubtype before any field is written.
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject)) ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject), obj.GetType());
            var var_InventoryChanges = obj.InventoryChanges;
            // Fields 1 to 3 are again written only when the change object is non-null, each
            // wrapped in its own sub-item.
            if ((var_InventoryChanges != null))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(var_InventoryChanges, writer);
                Write(var_InventoryChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var var_QuestChanges = obj.QuestChanges;
            if ((var_QuestChanges != null))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(var_QuestChanges, writer);
                Write(var_QuestChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var var_SocialChanges = obj.SocialChanges;
            if ((var_SocialChanges != null))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(var_SocialChanges, writer);
                Write(var_SocialChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var var_Error = obj.Error;
            // No field 4 is written when Error is None, so a successful avatar change adds no
            // error bytes.
            if ((var_Error != global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                switch (var_Error)
                {
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None:
                        ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.AddFailed:
                        ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.RequestError:
                        ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SegregatedRegion:
                        ProtoWriter.WriteInt32((int)3, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.NotAllowed:
                        ProtoWriter.WriteInt32((int)4, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CouldnotFindMyPlayerInformation:
                        ProtoWriter.WriteInt32((int)5, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CommandNotAllow:
                        ProtoWriter.WriteInt32((int)6, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SendTooManyMessagesAtATime:
                        ProtoWriter.WriteInt32((int)7, writer);
                        break;
                    default:
                        // Unlisted error values reach ThrowEnumException, so only the eight
                        // numbers 0 to 7 ever appear in field 4.
                        ProtoWriter.ThrowEnumException(writer, var_Error);
                        break;
                }
            }
            var var_ErrorText = obj.ErrorText;
            // ErrorText follows the same rule as before: null is omitted and "" is written as tag
            // 0x2A with zero length.
            if ((var_ErrorText != null))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(var_ErrorText, writer);
            }
            var var_Source = obj.Source;
            // Internal is the default and is omitted. A payload without field 6 therefore decodes
            // as Internal, provided the new object starts with that value.
            if ((var_Source != global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.Internal))
            {
                // Field 6 is a varint with tag 0x30. External is sent as 0x30 followed by 0x01.
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                switch (var_Source)
                {
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.Internal:
                        ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.External:
                        ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    default:
                        // Any Source value other than Internal or External reaches
                        // ThrowEnumException.
                        ProtoWriter.ThrowEnumException(writer, var_Source);
                        break;
                }
            }
            var var_ExternalSource = obj.ExternalSource;
            // Field 7, tag 0x3A, is written whenever ExternalSource is non-null, whatever Source
            // holds. Both source strings can travel in one message.
            if ((var_ExternalSource != null))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                ProtoWriter.WriteString(var_ExternalSource, writer);
            }
            var var_InternalSource = obj.InternalSource;
            // Field 8, tag 0x42, carries InternalSource under the same non-null rule.
            if ((var_InternalSource != null))
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                ProtoWriter.WriteString(var_InternalSource, writer);
            }
            var var_SelectedFrameSprite = obj.SelectedFrameSprite;
            // Field 9, tag 0x4A, carries SelectedFrameSprite. It is the last field, and the writes
            // stay in ascending field order.
            if ((var_SelectedFrameSprite != null))
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
                ProtoWriter.WriteString(var_SelectedFrameSprite, writer);
            }
        }
        /// <summary>
        /// Decodes a SetPlayerAvatarSharedDataObject into obj or into a lazily created instance,
        /// with the same loop, lazy creation and skipping rules as the social-id Read.
        /// </summary>
        static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject obj, ProtoReader reader)
        {
            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError var_Error = default(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError);
            // Holds the last decoded Source. Like var_Error, it lives outside the loop and is
            // overwritten each time field 6 appears.
            PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource var_Source = default(PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource);
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        // Each case creates and registers the target on first need, so whichever
                        // field comes first triggers creation.
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The existing InventoryChanges value goes into the nested Read inside a
                        // sub-item bracket, and only a non-null result is stored back.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject var_InventoryChanges = obj.InventoryChanges;
                        SubItemToken token_InventoryChanges = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject tmp_InventoryChanges = Read(var_InventoryChanges, reader);
                        ProtoReader.EndSubItem(token_InventoryChanges, reader);
                        var var_InventoryChanges_Passed = tmp_InventoryChanges;
                        if ((var_InventoryChanges_Passed != null))
                        {
                            obj.InventoryChanges = var_InventoryChanges_Passed;
                        }
                        break;
                    case 2:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 2 repeats that pattern for QuestChanges.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject var_QuestChanges = obj.QuestChanges;
                        SubItemToken token_QuestChanges = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject tmp_QuestChanges = Read(var_QuestChanges, reader);
                        ProtoReader.EndSubItem(token_QuestChanges, reader);
                        var var_QuestChanges_Passed = tmp_QuestChanges;
                        if ((var_QuestChanges_Passed != null))
                        {
                            obj.QuestChanges = var_QuestChanges_Passed;
                        }
                        break;
                    case 3:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 3 repeats it for SocialChanges.
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject var_SocialChanges = obj.SocialChanges;
                        SubItemToken token_SocialChanges = ProtoReader.StartSubItem(reader);
                        global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject tmp_SocialChanges = Read(var_SocialChanges, reader);
                        ProtoReader.EndSubItem(token_SocialChanges, reader);
                        var var_SocialChanges_Passed = tmp_SocialChanges;
                        if ((var_SocialChanges_Passed != null))
                        {
                            obj.SocialChanges = var_SocialChanges_Passed;
                        }
                        break;
                    case 4:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The error enum uses the same wire numbers 0 to 7 as the social-id
                        // request. Any other number goes to ThrowEnumException.
                        int var_Error_Value = reader.ReadInt32();
                        switch (var_Error_Value)
                        {
                            case 0: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.None;
                                break;
                            case 1: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.AddFailed;
                                break;
                            case 2: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.RequestError;
                                break;
                            case 3: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SegregatedRegion;
                                break;
                            case 4: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.NotAllowed;
                                break;
                            case 5: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CouldnotFindMyPlayerInformation;
                                break;
                            case 6: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.CommandNotAllow;
                                break;
                            case 7: var_Error = global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError.SendTooManyMessagesAtATime;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedError), var_Error_Value);
                                break;
                        }
                        // A repeated field 4 overwrites the earlier value; the last one read wins.
                        var var_Error_Passed = var_Error;
                        obj.Error = var_Error_Passed;
                        break;
                    case 5:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // ErrorText is stored only when ReadString returns non-null.
                        string var_ErrorText = reader.ReadString();
                        if ((var_ErrorText != null))
                        {
                            obj.ErrorText = var_ErrorText;
                        }
                        break;
                    case 6:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Only 0 (Internal) and 1 (External) are accepted. A value such as 2 goes
                        // to ThrowEnumException, so the object never holds an undeclared source.
                        int var_Source_Value = reader.ReadInt32();
                        switch (var_Source_Value)
                        {
                            case 0: var_Source = PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.Internal;
                                break;
                            case 1: var_Source = PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource.External;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.AvatarSource), var_Source_Value);
                                break;
                        }
                        // The decoded source is assigned unconditionally, even when it is
                        // Internal, so an explicit 0 on the wire overrides an earlier External.
                        var var_Source_Passed = var_Source;
                        obj.Source = var_Source_Passed;
                        break;
                    case 7:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 7 fills ExternalSource independently of Source. The decoder does
                        // not check that the string matches the chosen source.
                        string var_ExternalSource = reader.ReadString();
                        if ((var_ExternalSource != null))
                        {
                            obj.ExternalSource = var_ExternalSource;
                        }
                        break;
                    case 8:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 8 fills InternalSource under the same independent rule.
                        string var_InternalSource = reader.ReadString();
                        if ((var_InternalSource != null))
                        {
                            obj.InternalSource = var_InternalSource;
                        }
                        break;
                    case 9:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 9 fills SelectedFrameSprite. Once this is stored, every member the
                        // writer can emit has been handled.
                        string var_SelectedFrameSprite = reader.ReadString();
                        if ((var_SelectedFrameSprite != null))
                        {
                            obj.SelectedFrameSprite = var_SelectedFrameSprite;
                        }
                        break;
                    // Field numbers above 9, or any other unknown number, are skipped by wire type
                    // after the target exists, so newer additions do not break decoding.
                    default:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                }
            // Empty input with a null obj gives a fresh default avatar request, never null.
            if (obj == null)
            {
                obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject();
                ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a SetPlayerNameSharedDataObject. Fields 1 to 5 have the same layout as the other
        /// requests, but field 4 carries a SetPlayerNameError instead of the generic error, and
        /// field 6 is the player name.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject obj, ProtoWriter writer)
        {
            // The exact-type check again stops a derived instance before any bytes are written.
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject)) ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameSharedDataObject), obj.GetType());
            var var_InventoryChanges = obj.InventoryChanges;
            // The three change objects are each written only when non-null, as length-delimited
            // sub-items with tags 0x0A, 0x12 and 0x1A.
            if ((var_InventoryChanges != null))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(var_InventoryChanges, writer);
                Write(var_InventoryChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var var_QuestChanges = obj.QuestChanges;
            if ((var_QuestChanges != null))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(var_QuestChanges, writer);
                Write(var_QuestChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var var_SocialChanges = obj.SocialChanges;
            if ((var_SocialChanges != null))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(var_SocialChanges, writer);
                Write(var_SocialChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var var_Error = obj.Error;
            // This request uses its own error enum, but None is still the skipped default. A
            // successful rename therefore sends no field 4.
            if ((var_Error != global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.None))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                // Wire numbers: NotEnoughCurrency is 1, ChangeTooOften is 2, MissingBalancing is 3, InvalidName is
                // 4, CommandNotAllow is 5, CouldnotRetrievePlayerData is 6 and NameContainsInvalidCharacters is 7.
                // For example, a name rejected as too short is sent as varint 2. Reordering
                // these cases changes the meaning of data already encoded.
                switch (var_Error)
                {
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.None:
                        ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.NotEnoughCurrency:
                        ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.ChangeTooOften:
                        ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.MissingBalancing:
                        ProtoWriter.WriteInt32((int)3, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.InvalidName:
                        ProtoWriter.WriteInt32((int)4, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.CommandNotAllow:
                        ProtoWriter.WriteInt32((int)5, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.CouldnotRetrievePlayerData:
                        ProtoWriter.WriteInt32((int)6, writer);
                        break;
                    case global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetPlayerNameError.NameContainsInvalidCharacters:
                        ProtoWriter.WriteInt32((int)7, writer);
                        break;
                    default:
                        // Values outside the eight listed members reach ThrowEnumException, so
                        // field 4 only ever carries 1 to 7.
                        ProtoWriter.ThrowEnumException(writer, var_Error);
                        break;
                }
            }
            var var_ErrorText = obj.ErrorText;
            // ErrorText is written only when non-null, using tag 0x2A as in the other requests.
            if ((var_ErrorText != null))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(var_ErrorText, writer);
            }
            // PlayerName uses field 6, tag 0x32, the same number as ExternalSocialId in the other
            // request. Field numbers are scoped per message, so the two do not clash.
            var var_PlayerName = obj.PlayerName;
            if ((var_PlayerName != null))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(var_PlayerName, writer);
            }
        }
    }
}
