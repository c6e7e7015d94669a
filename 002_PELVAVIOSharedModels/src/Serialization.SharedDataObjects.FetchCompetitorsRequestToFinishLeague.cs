/*
 * Converts three league reply objects to and from the protocol buffer wire format with
 * protobuf-net, using static Write and Read overloads inside the partial Serialization type model.
 * Each Write emits the fields that are set, in ascending field-number order, and skips null
 * members and a zero Error. Each nested object goes to the Write overload for its declared type,
 * wrapped in a StartSubItem and EndSubItem pair, so its bytes are framed by a length prefix. Each
 * Read loops over field headers until its message or sub-item ends. It creates the object on the
 * first field it meets and passes nested objects to the Read overload for their type, so a Write
 * and its Read must agree on every field number and wire type.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        #region PELVAVIO_Shared_vLatest_SharedDataObjects_ServerRequests_League_FetchCompetitorsRequestSharedDataObject
        /// <summary>
        /// Writes a fetch-competitors reply as up to five fields. Field 1 is Error as a varint,
        /// fields 2 and 3 are the strings ErrorText and GroupId, and fields 4 and 5 are the
        /// length-delimited sub-messages GroupMembers and InventoryChanges. obj must be non-null,
        /// because the first step calls GetType on it.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted. A derived instance throws through
            // ThrowUnexpectedSubtype before any byte is written, because this method writes only
            // the members it lists and would drop a subclass's extra data.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject), obj.GetType());
            global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError val;
            val = ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)(obj.Error));
            // Zero is the default value, so it is left off the wire entirely, and a reader that
            // finds no field 1 keeps its default. For example, Error 3 is written as the tag byte
            // 0x08 (field 1 shifted left three bits, wire type 0) followed by the varint byte
            // 0x03.
            if (val != ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)0))
            {
                // The header must go out before the value, or a reader would take the value bytes
                // for the next tag.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                // Each member from 0 to 9 is written as its own number, so the wire carries the
                // numeric value and not the member name. Renumbering a member in the enum changes
                // the bytes and breaks data that was written earlier.
                switch (val)
                {
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)0):
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)1):
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)2):
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)3):
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)4):
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)5):
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)6):
                        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)7):
                        global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)8):
                        global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)9):
                        global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                        break;
                    // A value outside 0 to 9 throws from ThrowEnumException only after the field 1
                    // header is already in dest, so dest holds a partial message when the
                    // exception escapes.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
            // Strings are written only when they are non-null. An empty string is not null, so it
            // still goes out as the tag 0x12 followed by a zero length byte, and the reader gives
            // it back as an empty string.
            if(obj.ErrorText != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.ErrorText, dest);
            }
            // GroupId is field 3. Its tag is (3 << 3) | 2 = 0x1A, followed by a varint byte count
            // and the UTF-8 bytes.
            if(obj.GroupId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.GroupId, dest);
            }
            if(obj.GroupMembers != null)
            {
                // The local copy is taken once, so the header, StartSubItem and the nested Write
                // all work on the same instance even if the property getter builds a new value on
                // each call.
                global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores tmp = obj.GroupMembers;
                // The header must come first. StartSubItem then reserves the length prefix, the
                // LeaderboardScores overload writes the body, and EndSubItem uses the token to
                // fill in the length. Leaving out EndSubItem, or passing it another token, would
                // leave the frame open and garble every field after it.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            // InventoryChanges uses the same framing under field 5. A null property is simply
            // absent, and the reader then leaves whatever the target object already holds.
            if(obj.InventoryChanges != null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject tmp = obj.InventoryChanges;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        /// <summary>
        /// Reads a fetch-competitors reply from source into obj, or into a new instance when obj is
        /// null, and returns it. A non-null obj is filled in place, so fields missing from the
        /// input keep their current values, and that lets a caller merge input into an existing
        /// object.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject obj, global::ProtoBuf.ProtoReader source)
        {
            int field;
            global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError newVal;
            // ReadFieldHeader returns zero once the current message, or the length of the
            // enclosing sub-item, is used up. The same loop therefore stops at the right boundary
            // whether it runs at the top level or inside a StartSubItem.
            while (source.ReadFieldHeader() > 0)
            {
                // Fields may arrive in any order and more than once. For a repeated string or enum
                // field the last value wins, because each case just assigns.
                field = source.FieldNumber;
                switch (field)
                {
                    case 1:
                        // The instance is created lazily on the first field and registered with
                        // the reader through NoteObject as soon as it exists, before any nested
                        // read starts.
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        // The raw int32 is cast to LeagueRequestError and then checked. Values 0
                        // to 9 pass, and any other value, such as 10 or -1, throws through
                        // ThrowEnumException before Error is assigned. A 0 on the wire is accepted
                        // and sets Error to 0.
                        switch (newVal = ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)source.ReadInt32()))
                        {
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)0):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)1):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)2):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)3):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)4):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)5):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)6):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)7):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)8):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)9):
                                break;
                            default:
                                source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError), (int)newVal);
                                break;
                        }
                        obj.Error = newVal;
                        break;
                    case 2:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        // If field 2 appears twice, the later string replaces the earlier one. The
                        // null check keeps the current ErrorText when the reader yields null.
                        string newErrorText = source.ReadString();
                        if(newErrorText != null)
                        {
                            obj.ErrorText = newErrorText;
                        }
                        break;
                    case 3:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        // GroupId in field 3 follows the same rule: the last non-null string read
                        // is the one kept.
                        string newGroupId = source.ReadString();
                        if(newGroupId != null)
                        {
                            obj.GroupId = newGroupId;
                        }
                        break;
                    case 4:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        {
                            // The current GroupMembers is handed to the LeaderboardScores Read
                            // overload so that overload can fill the existing object. StartSubItem
                            // limits the nested read to the sub-item's declared length, and
                            // EndSubItem with the same token must run before the next field header
                            // is read.
                            var tmp = obj.GroupMembers;
                            var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::PELVAVIO.Shared.vLatest.Generic.LeaderboardScores newGroupMembers = Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            // Only a non-null result is assigned, so an existing GroupMembers
                            // survives if the nested read returns null.
                            if(newGroupMembers != null)
                            {
                                obj.GroupMembers = newGroupMembers;
                            }
                        }
                        break;
                    case 5:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        {
                            // InventoryChanges in field 5 follows the same pattern: pass the
                            // current value, read inside the sub-item frame, and keep the old
                            // value on a null result.
                            var tmp = obj.InventoryChanges;
                            var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject newInventoryChanges = Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            if(newInventoryChanges != null)
                            {
                                obj.InventoryChanges = newInventoryChanges;
                            }
                        }
                        break;
                    // Any other field number, such as 6 here, is skipped by SkipField according to
                    // its wire type, so the rest of the message still reads. The object is still
                    // created, so input that holds only unknown fields still yields an instance.
                    default:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }

            // Input with no fields at all reaches this point with obj still null. Creating the
            // object here means the method never returns null.
            if (obj == null)
            {
                obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        #endregion
        #region PELVAVIO_Shared_vLatest_SharedDataObjects_ServerRequests_JoinLeagueSharedDataObject
        /// <summary>
        /// Writes the join reply. Error uses the LeagueJoinRequestError enum, which accepts only 0
        /// to 6, and fields 3 to 8 follow in a fixed number order.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject obj, global::ProtoBuf.ProtoWriter dest)
        {
            // As in the other Write overloads, an instance of a subclass is rejected before any
            // byte reaches dest.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject), obj.GetType());
            global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError val;
            val = ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)(obj.Error));
            // Zero is omitted, so Error 5 becomes the two bytes 0x08 0x05, and Error 0 produces
            // nothing.
            if (val != ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)0):
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)1):
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)2):
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)3):
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)4):
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)5):
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)6):
                        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                        break;
                    // A LeagueJoinRequestError value above 6 throws after the field header has
                    // been written.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
            // Fields 2 to 5 are plain strings, each written only when non-null. An empty string
            // still produces its tag and a zero length.
            if(obj.ErrorText != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.ErrorText, dest);
            }
            // JoinedLeagueId goes out as field 3 with the tag 0x1A, and JoinedScheduleId follows
            // as field 4 with the tag 0x22.
            if(obj.JoinedLeagueId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.JoinedLeagueId, dest);
            }
            if(obj.JoinedScheduleId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.JoinedScheduleId, dest);
            }
            // PastJoinLeagueUniqueId is field 5, with the tag (5 << 3) | 2 = 0x2A.
            if(obj.PastJoinLeagueUniqueId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.PastJoinLeagueUniqueId, dest);
            }
            // Fields 6, 7 and 8 are sub-messages framed by StartSubItem and EndSubItem. Each
            // nested object goes to the Write overload that matches the declared type of its tmp.
            if(obj.InventoryChanges != null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject tmp = obj.InventoryChanges;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            if(obj.QuestChanges != null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject tmp = obj.QuestChanges;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            // Field 8's tag is (8 << 3) | 2 = 0x42, the largest this method writes, so every tag
            // here fits in one byte.
            if(obj.SocialChanges != null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject tmp = obj.SocialChanges;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        /// <summary>
        /// Reads a join reply the same way as the fetch-competitors reader, with fields 1 to 8. A
        /// non-null obj is filled in place, and a null one is created on the first field or at the
        /// end.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject obj, global::ProtoBuf.ProtoReader source)
        {
            int field;
            global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError newVal;
            while (source.ReadFieldHeader() > 0)
            {
                field = source.FieldNumber;
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        // Only the members 0 to 6 of LeagueJoinRequestError are accepted. Any
                        // other number throws, so adding a member means updating both this switch
                        // and the writer's.
                        switch (newVal = ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)source.ReadInt32()))
                        {
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)0):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)1):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)2):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)3):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)4):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)5):
                            case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError)6):
                                break;
                            default:
                                source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.LeagueJoinRequestError), (int)newVal);
                                break;
                        }
                        // Error is assigned only after the range check, so a bad value leaves the
                        // previous Error in place when the exception escapes.
                        obj.Error = newVal;
                        break;
                    case 2:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        // Fields 2 to 5 share one rule: each occurrence overwrites the property,
                        // and a null result leaves it unchanged.
                        string newErrorText = source.ReadString();
                        if(newErrorText != null)
                        {
                            obj.ErrorText = newErrorText;
                        }
                        break;
                    case 3:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        string newJoinedLeagueId = source.ReadString();
                        if(newJoinedLeagueId != null)
                        {
                            obj.JoinedLeagueId = newJoinedLeagueId;
                        }
                        break;
                    case 4:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        string newJoinedScheduleId = source.ReadString();
                        if(newJoinedScheduleId != null)
                        {
                            obj.JoinedScheduleId = newJoinedScheduleId;
                        }
                        break;
                    case 5:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        string newPastJoinLeagueUniqueId = source.ReadString();
                        if(newPastJoinLeagueUniqueId != null)
                        {
                            obj.PastJoinLeagueUniqueId = newPastJoinLeagueUniqueId;
                        }
                        break;
                    case 6:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        {
                            // Fields 6 to 8 each pass the current nested object to its Read
                            // overload, read it inside a StartSubItem and EndSubItem pair, and
                            // keep the old value if the overload returns null.
                            var tmp = obj.InventoryChanges;
                            var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject newInventoryChanges = Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            if(newInventoryChanges != null)
                            {
                                obj.InventoryChanges = newInventoryChanges;
                            }
                        }
                        break;
                    case 7:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        {
                            var tmp = obj.QuestChanges;
                            var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject newQuestChanges = Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            if(newQuestChanges != null)
                            {
                                obj.QuestChanges = newQuestChanges;
                            }
                        }
                        break;
                    case 8:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        {
                            var tmp = obj.SocialChanges;
                            var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject newSocialChanges = Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            if(newSocialChanges != null)
                            {
                                obj.SocialChanges = newSocialChanges;
                            }
                        }
                        break;
                    // Skipping unknown numbers lets a message that carries, say, a field 9 still
                    // be read. Only fields 1 to 8 are kept.
                    default:
                        if (obj == null)
                        {
                            obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }

            // obj is still null here only when the input had no fields, and the method then
            // returns an empty JoinLeagueSharedDataObject rather than null.
            if (obj == null)
            {
                obj = new global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        #endregion
        #region PELVAVIO_Shared_vLatest_SharedDataObjects_ServerRequests_FinishLeagueSharedDataObject
        /// <summary>
        /// Writes a finish-league reply with up to eleven fields. These are Error, ErrorText and
        /// JoinedLeagueGroupId (1 to 3), three change sub-messages (4 to 6), LeagueLevelChange (7),
        /// the RawDrops list (8) and three more strings (9 to 11). Error uses the same
        /// LeagueRequestError range of 0 to 9 as the fetch-competitors writer.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject obj, global::ProtoBuf.ProtoWriter dest)
        {
            // The exact-type check runs first, so a subclass instance throws before any field is
            // written.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishLeagueSharedDataObject), obj.GetType());
            global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError val;
            val = ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)(obj.Error));
            // A non-zero Error such as 9, the largest value accepted, goes out as the bytes 0x08
            // 0x09.
            if (val != ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)0):
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)1):
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)2):
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)3):
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)4):
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)5):
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)6):
                        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)7):
                        global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)8):
                        global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                        break;
                    case ((global::PELVAVIO.Shared.vLatest.Generic.LeagueRequestError)9):
                        global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                        break;
                    // Any other value, such as 10, throws after the field 1 header is already
                    // written.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
            if(obj.ErrorText != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.ErrorText, dest);
            }
            // JoinedLeagueGroupId is the string in field 3, with the tag 0x1A.
            if(obj.JoinedLeagueGroupId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.JoinedLeagueGroupId, dest);
            }
            // Fields 4 to 7 are single sub-messages, each written with the usual sequence of
            // header, StartSubItem, nested Write and EndSubItem.
            if(obj.InventoryChanges != null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject tmp = obj.InventoryChanges;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            if(obj.QuestChanges != null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject tmp = obj.QuestChanges;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            if(obj.SocialChanges != null)
            {
                global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject tmp = obj.SocialChanges;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            // LeagueLevelChange goes to the Write overload for its own type. When it is null,
            // field 7 is left out.
            if(obj.LeagueLevelChange != null)
            {
                global::PELVAVIO.Shared.vLatest.Generic.LeagueLevelChange tmp = obj.LeagueLevelChange;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            // RawDrops is a repeated field. Each element gets its own field 8 header and its own
            // length-framed sub-message, in enumeration order. A null list and an empty list both
            // produce no bytes, so a reader cannot tell them apart.
            if(obj.RawDrops != null)
            {
                foreach (var tmp in obj.RawDrops)
                {
                    // With two drops the output holds two separate entries tagged 0x42, each with
                    // its own length. They are not combined into one packed block.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                    // Each element is written through the overload for the list's element type.
                    // StartSubItem receives the element itself, not the list.
                    Write(tmp, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
            // The last three strings take fields 9, 10 and 11 and are written after the list.
            // Field 9 has the tag (9 << 3) | 2 = 0x4A.
            if(obj.JoinedScheduleId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.JoinedScheduleId, dest);
            }
            // LastJoinedScheduleId is field 10, with the tag 0x52. It is separate from
            // JoinedScheduleId in field 9, so both can be set at once.
            if(obj.LastJoinedScheduleId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.LastJoinedScheduleId, dest);
            }
            // JoinedLeagueNameId is field 11, with the tag (11 << 3) | 2 = 0x5A, which still fits
            // in one byte because the field number is below 16.
            if(obj.JoinedLeagueNameId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.JoinedLeagueNameId, dest);
            }
        }
        #endregion
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
