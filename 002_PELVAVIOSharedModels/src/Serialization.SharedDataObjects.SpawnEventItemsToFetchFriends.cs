/*
 * Hand-written protobuf-net serializers on a partial TypeModel: one reads spawn-event-item
 * results, a pair writes and reads evolve-flocker results, and one writes fetch-friends results.
 * Each Read loops over field headers and switches on the field number. It creates the target
 * object the first time any field arrives and registers it with NoteObject. Each Write checks the
 * exact runtime type, then emits only non-default values under fixed field numbers. Nested change
 * objects recurse into the overloaded Read/Write between StartSubItem and EndSubItem calls, and
 * enum codes are checked against fixed lists in both directions.
 */
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills value, or a new instance if value is null, from the current message until its
        /// fields run out. Field numbers here are 1 error code, 2 error text, 3 to 5 nested change
        /// objects and 6 to 9 item counts, which is a different layout from the two types below.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject value, ProtoBuf.ProtoReader source)
        {
            // Declared outside the loop so every field-1 occurrence goes through the same local
            // before it is copied into value.Error.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError error = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError);
            global::ProtoBuf.SubItemToken token;
            int fieldNumber;
            // ReadFieldHeader returns 0 or less at the end of the current message or sub-item,
            // which ends the loop. Fields may arrive in any order and may repeat.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                    {
                        // Every case repeats this lazy creation so that whichever field comes
                        // first creates the object. It is noted with the reader before any data is
                        // stored into it.
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        int errorValue = source.ReadInt32();
                        // Only codes 0 and 1 map to SpawnEventItemsRequestError. For example, a
                        // wire value of 2 reaches the default branch and throws, so the partly
                        // filled object is never returned.
                        switch(errorValue)
                        {
                            case 0:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError)0;
                                break;
                            case 1:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError)1;
                                break;
                            default:
                                source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsRequestError), errorValue);
                                break;
                        }
                        value.Error = error;
                        continue;
                    }
                    case 2:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        string errorText = source.ReadString();
                        // A null from ReadString leaves any ErrorText already on the object
                        // unchanged instead of clearing it.
                        if(errorText != null)value.ErrorText = errorText;
                        continue;
                    }
                    case 3:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // The token from StartSubItem must be handed to EndSubItem after the
                        // nested Read, so the reader knows where the embedded InventoryChanges
                        // message stops. The current InventoryChanges is passed in as the nested
                        // Read's starting object.
                        token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = Read(value.InventoryChanges, source);
                        ProtoReader.EndSubItem(token, source);
                        // The property is only replaced when the nested Read produced an object,
                        // so a null result keeps the previous value.
                        if(inventoryChanges != null)value.InventoryChanges = inventoryChanges;
                        continue;
                    }
                    case 4:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // Same framing as field 3, here for the QuestChanges sub-message.
                        token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = Read(value.QuestChanges, source);
                        ProtoReader.EndSubItem(token, source);
                        if(questChanges != null)value.QuestChanges = questChanges;
                        continue;
                    }
                    case 5:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // Same framing as field 3, here for the SocialChanges sub-message.
                        token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = Read(value.SocialChanges, source);
                        ProtoReader.EndSubItem(token, source);
                        if(socialChanges != null)value.SocialChanges = socialChanges;
                        continue;
                    }
                    case 6:
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // Plain assignment, so a repeated field keeps its last value. For example,
                        // field 6 arriving with 3 and then with 5 leaves TownItemsToAdd at 5.
                        value.TownItemsToAdd = source.ReadInt32();
                        continue;
                    case 7:
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // Like field 6, a later occurrence of field 7 overwrites an earlier one.
                        value.TownItemsToRemove = source.ReadInt32();
                        continue;
                    case 8:
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // Like field 6, a later occurrence of field 8 overwrites an earlier one.
                        value.IslandItemsToAdd = source.ReadInt32();
                        continue;
                    case 9:
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // Like field 6, a later occurrence of field 9 overwrites an earlier one.
                        value.IslandItemsToRemove = source.ReadInt32();
                        continue;
                    // Field numbers with no case, such as 10, are skipped by SkipField using their
                    // wire type, so the rest of the message still reads. The object is still
                    // created for them.
                    default:
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
                        source.SkipField();
                        continue;
                }
            }
            // Reached with value still null only when the message held no fields. The caller then
            // gets a fresh instance instead of null.
            if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject();ProtoReader.NoteObject(value, source);}
            return value;
        }
        /// <summary>
        /// Emits fields 1 to 3 as nested change messages, 4 and 6 as integers, 5 as the quest id
        /// string, 7 as the error code and 8 as the error text. Any member left at 0 or null is not
        /// written at all.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject value, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted. A subclass instance throws here rather than being
            // written as its base type.
            if(value.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject))TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject), value.GetType());
            if(value.InventoryChanges != null)
            {
                // Nested messages use the length-delimited wire type. StartSubItem and EndSubItem
                // bracket the nested Write so the writer can frame its length.
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                global::ProtoBuf.SubItemToken token;
                token = ProtoWriter.StartSubItem(value.InventoryChanges, dest);
                    // Overload resolution on the property's type picks the InventoryChanges Write
                    // in this partial class.
                    Write(value.InventoryChanges, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            if(value.QuestChanges != null)
            {
                // Field 2 holds the QuestChanges sub-message, framed the same way as field 1.
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                global::ProtoBuf.SubItemToken token;
                token = ProtoWriter.StartSubItem(value.QuestChanges, dest);
                    Write(value.QuestChanges, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            if(value.SocialChanges != null)
            {
                // Field 3 holds the SocialChanges sub-message, framed the same way as field 1.
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                global::ProtoBuf.SubItemToken token;
                token = ProtoWriter.StartSubItem(value.SocialChanges, dest);
                    Write(value.SocialChanges, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // A zero id is left out, so on reading, field 4 is absent and the property keeps
            // whatever the new or supplied object already holds.
            if(value.CurrentEvolutionProgressFlockerId != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.CurrentEvolutionProgressFlockerId, dest);
            }
            // Only null is skipped. An empty string is still written as field 5 with zero length,
            // and the Read below stores it because it is not null.
            if(value.CurrentEvolutionProgressQuestId != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(value.CurrentEvolutionProgressQuestId, dest);
            }
            // As with field 4, a zero branch produces no bytes on the wire.
            if(value.CurrentEvolutionBranch != 0)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.CurrentEvolutionBranch, dest);
            }
            // An Error of 0 is never written, so the matching Read leaves value.Error as the
            // object had it.
            if(value.Error != (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)0)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                // Codes 0 to 11 are the only ones this Write accepts. A new enum member must be
                // added here and in the matching Read, or writing it throws.
                switch(value.Error)
                {
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)0:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)1:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)2:
                        ProtoWriter.WriteInt32(2, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)3:
                        ProtoWriter.WriteInt32(3, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)4:
                        ProtoWriter.WriteInt32(4, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)5:
                        ProtoWriter.WriteInt32(5, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)6:
                        ProtoWriter.WriteInt32(6, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)7:
                        ProtoWriter.WriteInt32(7, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)8:
                        ProtoWriter.WriteInt32(8, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)9:
                        ProtoWriter.WriteInt32(9, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)10:
                        ProtoWriter.WriteInt32(10, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)11:
                        ProtoWriter.WriteInt32(11, dest);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(dest, value.Error);
                        break;
                }
            }
            // The error text goes last as field 8. A null text writes nothing and an empty one
            // writes an empty field.
            if(value.ErrorText != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                ProtoWriter.WriteString(value.ErrorText, dest);
            }
        }
        /// <summary>
        /// Reverses the Write above using the same field numbers 1 to 8. The fields are handled in
        /// whatever order they arrive, not in the order Write produced them.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject value, ProtoBuf.ProtoReader source)
        {
            // Holds the decoded code until it is copied into value.Error after the range check.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult error = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult);
            global::ProtoBuf.SubItemToken token;
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // StartSubItem and EndSubItem bound the nested InventoryChanges Read to
                        // the length written by the Write above.
                        token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = Read(value.InventoryChanges, source);
                        ProtoReader.EndSubItem(token, source);
                        if(inventoryChanges != null)value.InventoryChanges = inventoryChanges;
                        continue;
                    }
                    case 2:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // Same framing as field 1, here for QuestChanges.
                        token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = Read(value.QuestChanges, source);
                        ProtoReader.EndSubItem(token, source);
                        if(questChanges != null)value.QuestChanges = questChanges;
                        continue;
                    }
                    case 3:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // Same framing as field 1, here for SocialChanges.
                        token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = Read(value.SocialChanges, source);
                        ProtoReader.EndSubItem(token, source);
                        if(socialChanges != null)value.SocialChanges = socialChanges;
                        continue;
                    }
                    case 4:
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // A repeated field 4 overwrites the earlier value.
                        value.CurrentEvolutionProgressFlockerId = source.ReadInt32();
                        continue;
                    case 5:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
                        string questId = source.ReadString();
                        // Any string, including an empty one, replaces the current quest id. A
                        // null result leaves it unchanged.
                        if(questId != null)value.CurrentEvolutionProgressQuestId = questId;
                        continue;
                    }
                    case 6:
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
                        // A repeated field 6 overwrites the earlier value.
                        value.CurrentEvolutionBranch = source.ReadInt32();
                        continue;
                    case 7:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
                        int errorValue = source.ReadInt32();
                        // Accepts exactly the codes 0 to 11 that Write emits. An out-of-range code
                        // throws and aborts the whole deserialization.
                        switch(errorValue)
                        {
                            case 0:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)0;
                                break;
                            case 1:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)1;
                                break;
                            case 2:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)2;
                                break;
                            case 3:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)3;
                                break;
                            case 4:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)4;
                                break;
                            case 5:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)5;
                                break;
                            case 6:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)6;
                                break;
                            case 7:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)7;
                                break;
                            case 8:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)8;
                                break;
                            case 9:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)9;
                                break;
                            case 10:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)10;
                                break;
                            case 11:
                                error = (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult)11;
                                break;
                            default:
                                source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResult), errorValue);
                                break;
                        }
                        value.Error = error;
                        continue;
                    }
                    case 8:
                    {
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
                        string errorText = source.ReadString();
                        // As with field 5, only a non-null string replaces the existing text.
                        if(errorText != null)value.ErrorText = errorText;
                        continue;
                    }
                    // Unknown field numbers are skipped without failing, so extra fields sent by a
                    // writer with more fields still read.
                    default:
                        if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
                        source.SkipField();
                        continue;
                }
            }
            // An empty message still yields a new, default-filled instance instead of null.
            if(value == null){value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject();ProtoReader.NoteObject(value, source);}
            return value;
        }
        /// <summary>
        /// Field numbers here put the error code first (1) and the text second (2), followed by
        /// three nested change messages (3 to 5) and the repeated friend list (6).
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value, ProtoBuf.ProtoWriter dest)
        {
            if(value.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject))TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject), value.GetType());
            // Only codes 0 to 2 are valid. A non-zero unknown code throws while writing, and 0 is
            // omitted.
            if(value.Error != (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError)0)
            {
                // Once Error is non-zero, this header is written before the switch runs. An
                // unknown code therefore throws after the header has already gone to the writer.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                switch(value.Error)
                {
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError)0:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError)1:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    case (global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError)2:
                        ProtoWriter.WriteInt32(2, dest);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(dest, value.Error);
                        break;
                }
            }
            if(value.ErrorText != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(value.ErrorText, dest);
            }
            if(value.InventoryChanges != null)
            {
                // Nested change messages are framed by the same StartSubItem and EndSubItem
                // pairing used in the evolve-flocker Write.
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                global::ProtoBuf.SubItemToken token;
                token = ProtoWriter.StartSubItem(value.InventoryChanges, dest);
                    Write(value.InventoryChanges, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            if(value.QuestChanges != null)
            {
                // Field 4 holds the QuestChanges sub-message.
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                global::ProtoBuf.SubItemToken token;
                token = ProtoWriter.StartSubItem(value.QuestChanges, dest);
                    Write(value.QuestChanges, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            if(value.SocialChanges != null)
            {
                // Field 5 holds the SocialChanges sub-message.
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                global::ProtoBuf.SubItemToken token;
                token = ProtoWriter.StartSubItem(value.SocialChanges, dest);
                    Write(value.SocialChanges, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // A null list and an empty list both produce no field-6 entries.
            if(value.FriendPublicPlayerDatas != null)
            {
                global::ProtoBuf.SubItemToken token;
                // Each friend is written as its own field-6 sub-message rather than as one packed
                // block. For example, a list of three friends yields three field-6 entries in
                // enumeration order.
                foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject friend in value.FriendPublicPlayerDatas)
                {
                    ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                    token = ProtoWriter.StartSubItem(friend, dest);
                        // The PublicPlayerSharedDataObject overload of Write frames each entry
                        // between this element's own StartSubItem and EndSubItem pair.
                        Write(friend, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
    }
}
