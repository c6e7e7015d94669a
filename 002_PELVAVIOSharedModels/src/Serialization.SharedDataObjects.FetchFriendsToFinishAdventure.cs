/*
 * Decodes FetchFriends, FetchPlayer and FinishAdventure objects from the protocol buffer wire
 * format through protobuf-net's ProtoReader, and encodes the latter two through ProtoWriter, as
 * part of a partial TypeModel. Each Read overload loops over field headers until the current
 * message ends, creates its target object when it first needs one, dispatches on field number and
 * skips fields it does not know. Nested objects and list entries are framed by StartSubItem and
 * EndSubItem calls around a recursive Serialization.Read or Write overload for the nested type.
 * Each Write overload rejects subclasses, then emits only fields that are non-null or non-default,
 * in ascending field order, with enums mapped to fixed wire numbers by explicit switches.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills a FetchFriendsSharedDataObject from the reader. It merges into value when the
        /// caller passes an existing instance and builds a new one otherwise. Fields 1 and 2 carry
        /// the error code and text, fields 3 to 5 the nested change objects, and field 6 the
        /// repeated friend entries. The returned object is non-null, because the end of the method
        /// creates one if no field did.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value, ProtoReader source)
        {
            // This holds the decoded error code. default(FetchFriendsError) is the enum's zero
            // value, and the mapping below treats 0 as None.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError val = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError);
            int num;
            // ReadFieldHeader yields the next field number, or zero once the end of the current
            // message or sub-item is reached, which ends the loop. A field that appears twice is
            // processed twice, so for scalar properties the later value overwrites the earlier
            // one.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // The object is created lazily, so a caller passing null gets an
                            // instance only once data arrives. NoteObject registers it with the
                            // reader for protobuf-net's reference tracking. The same guard repeats
                            // in every case because any field may come first.
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value2 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject();
                                ProtoReader.NoteObject(value2, source);
                                value = value2;
                            }
                            // Example: the bytes 08 02 mean field 1 as a varint, value 2, and end
                            // up as ServerRequestError.
                            int num2 = source.ReadInt32();
                            // Only the wire values 0 to 2 are accepted. Any other number throws
                            // through ThrowEnumException rather than storing an undefined enum
                            // value. A new enum member needs a case here and in the matching
                            // writer.
                            switch (num2)
                            {
                                case 0:
                                    val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.None;
                                    break;
                                case 1:
                                    val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.NotEnoughCurrency;
                                    break;
                                case 2:
                                    val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.ServerRequestError;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError), num2);
                                    break;
                            }
                            // Error is overwritten each time field 1 appears, so the last
                            // occurrence wins, and an explicit 0 replaces an error held by a
                            // merged instance.
                            value.Error = val;
                            continue;
                        }
                    case 2:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value3 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject();
                                ProtoReader.NoteObject(value3, source);
                                value = value3;
                            }
                            // A null result leaves any ErrorText already held by a merged instance
                            // untouched rather than clearing it.
                            string text = source.ReadString();
                            if (text != null)
                            {
                                value.ErrorText = text;
                            }

                            continue;
                        }
                    case 3:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value4 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject();
                                ProtoReader.NoteObject(value4, source);
                                value = value4;
                            }
                            // The current InventoryChanges is handed to the nested Read so the
                            // sub-message merges into the existing object rather than replacing
                            // it. StartSubItem reads the length prefix and confines the nested
                            // Read to those bytes. EndSubItem then checks that the sub-message was
                            // fully consumed and restores the outer limit. Dropping either call,
                            // or swapping their order, would let the nested reader run into the
                            // outer message's fields.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChangesSharedDataObject = value.InventoryChanges;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject value5 = Serialization.Read(inventoryChangesSharedDataObject, source);
                            ProtoReader.EndSubItem(token, source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChangesSharedDataObject2 = value5;
                            // Only a non-null result is stored, so the property keeps its previous
                            // reference if the nested Read returns null.
                            if (inventoryChangesSharedDataObject2 != null)
                            {
                                value.InventoryChanges = inventoryChangesSharedDataObject2;
                            }

                            continue;
                        }
                    case 4:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value6 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject();
                                ProtoReader.NoteObject(value6, source);
                                value = value6;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChangesSharedDataObject = value.QuestChanges;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject value7 = Serialization.Read(questChangesSharedDataObject, source);
                            ProtoReader.EndSubItem(token, source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChangesSharedDataObject2 = value7;
                            if (questChangesSharedDataObject2 != null)
                            {
                                value.QuestChanges = questChangesSharedDataObject2;
                            }

                            continue;
                        }
                    case 5:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value8 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject();
                                ProtoReader.NoteObject(value8, source);
                                value = value8;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChangesSharedDataObject = value.SocialChanges;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject value9 = Serialization.Read(socialChangesSharedDataObject, source);
                            ProtoReader.EndSubItem(token, source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChangesSharedDataObject2 = value9;
                            if (socialChangesSharedDataObject2 != null)
                            {
                                value.SocialChanges = socialChangesSharedDataObject2;
                            }

                            continue;
                        }
                    case 6:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value10 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject();
                                ProtoReader.NoteObject(value10, source);
                                value = value10;
                            }
                            // An existing list is reused so that entries accumulate into it. The
                            // variable list keeps the original reference for the comparison after
                            // the loop.
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject> value2 = value.FriendPublicPlayerDatas;
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject> list = value2;
                            if (value2 == null)
                            {
                                value2 = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject>();
                            }
                            // Each element of the repeated field arrives with its own header.
                            // After the first element, the loop continues while TryReadFieldHeader
                            // finds the same field number next, and that call consumes the header
                            // only on a match. Example: three consecutive field 6 entries are
                            // added in one pass of this case. A field 6 entry that arrives after
                            // some other field re-enters the case and appends to the same list,
                            // since the property already refers to it.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject> friendList = value2;
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // Null is passed so each element is decoded into a fresh object
                                // rather than merged with an earlier one.
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject item = Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject)null, source);
                                ProtoReader.EndSubItem(token, source);
                                friendList.Add(item);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            // This is a reference comparison. Only a newly created list must be
                            // assigned back, because additions to a reused list already show
                            // through the property.
                            if ((object)list != (object)value2)
                            {
                                value.FriendPublicPlayerDatas = value2;
                            }

                            continue;
                        }
                }
                // A field number with no case falls out of the switch instead of reaching
                // continue. The object is still created, so a message made only of unknown fields
                // yields an instance. SkipField then discards the payload according to its wire
                // type, which lets senders add fields this reader ignores.
                if (value == null)
                {
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value11 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject();
                    ProtoReader.NoteObject(value11, source);
                    value = value11;
                }
                source.SkipField();
            }
            // This is reached when the message held no fields at all, for example a zero-length
            // sub-message, and the caller still gets an empty object rather than null.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject value12 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject();
                ProtoReader.NoteObject(value12, source);
                value = value12;
            }

            return value;
        }
        /// <summary>
        /// Writes a FetchPlayerSharedDataObject as fields 1 to 3, the inverse of the Read overload
        /// below. As the nested writes in this method show, the field header and sub-item framing
        /// for the message itself belong to the caller.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject value, ProtoWriter dest)
        {
            // The exact-type test rejects any subclass, because this method writes only the fields
            // of this type.
            if (value.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject))
            {
                TypeModel.ThrowUnexpectedSubtype(
                    typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject),
                    value.GetType());
            }
            // A null PlayerSharedDataObject is omitted entirely. When present, it is written as a
            // length-delimited field with tag byte (1 << 3) | 2 = 10. StartSubItem and EndSubItem
            // bracket the nested Write so the writer can supply the length prefix.
            PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject playerSharedDataObject = value.PlayerSharedDataObject;
            if (playerSharedDataObject != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(playerSharedDataObject, dest);
                Serialization.Write(playerSharedDataObject, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // None is not written, so a successful response carries no error field, and the reader
            // falls back to the property's own initial value. Field 2 as a varint gives the tag
            // byte (2 << 3) | 0 = 16.
            if (value.Error !=PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.None)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError error = value.Error;
                switch (error)
                {
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.None:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.DeviceSynch:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    // A value cast from a number outside the named members lands here and throws
                    // instead of writing an arbitrary number.
                    default:
                        ProtoWriter.ThrowEnumException(dest, error);
                        break;
                }
            }
            // ErrorText is written only when non-null, with tag byte (3 << 3) | 2 = 26 followed by
            // the UTF-8 length and bytes.
            if (value.ErrorText != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(value.ErrorText, dest);
            }
        }
        /// <summary>
        /// Mirrors the Write above for FetchPlayerSharedDataObject. The lazy creation, merge and
        /// skip rules of the FetchFriends reader apply, with field 1 the nested player object,
        /// field 2 the error code and field 3 the error text.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject value, ProtoReader source)
        {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError val = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError);
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject value2 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject();
                                ProtoReader.NoteObject(value2, source);
                                value = value2;
                            }
                            // The existing player object is passed in so its fields are merged.
                            // The framing and null handling follow the nested reads of the
                            // FetchFriends reader.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject playerSharedDataObject = value.PlayerSharedDataObject;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject playerSharedDataObject2 = Serialization.Read(playerSharedDataObject, source);
                            ProtoReader.EndSubItem(token, source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.PlayerSharedDataObject playerSharedDataObject3 = playerSharedDataObject2;
                            if (playerSharedDataObject3 != null)
                            {
                                value.PlayerSharedDataObject = playerSharedDataObject3;
                            }

                            continue;
                        }
                    case 2:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject value3 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject();
                                ProtoReader.NoteObject(value3, source);
                                value = value3;
                            }
                            int num2 = source.ReadInt32();
                            // Only 0 and 1 are accepted, the two values the Write above emits for
                            // named members. Anything else goes to ThrowEnumException. A 0 on the
                            // wire is still decoded to None, although that writer never sends it.
                            switch (num2)
                            {
                                case 0:
                                    val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.None;
                                    break;
                                case 1:
                                    val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError.DeviceSynch;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerError), num2);
                                    break;
                            }
                            // Error is assigned for every decoded value, so an explicit None on
                            // the wire replaces an error already held by a merged instance.
                            value.Error = val;
                            continue;
                        }
                    case 3:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject value4 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject();
                                ProtoReader.NoteObject(value4, source);
                                value = value4;
                            }
                            // A null string leaves ErrorText unchanged, as in the FetchFriends
                            // reader.
                            string text = source.ReadString();
                            if (text != null)
                            {
                                value.ErrorText = text;
                            }

                            continue;
                        }
                }
                // Unknown field numbers create the object if needed and are then skipped, so added
                // fields do not break this reader.
                if (value == null)
                {
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject value5 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject();
                    ProtoReader.NoteObject(value5, source);
                    value = value5;
                }
                source.SkipField();
            }
            // An input with no fields still returns a new, non-null instance.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject value6 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchPlayerSharedDataObject();
                ProtoReader.NoteObject(value6, source);
                value = value6;
            }

            return value;
        }
        /// <summary>
        /// Writes a FinishAdventureSharedDataObject. The three nested change objects go out as
        /// fields 1 to 3, then the error code, error text and removed adventure id as fields 4 to
        /// 6. Each is omitted when it is null, None or zero.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value, ProtoWriter dest)
        {
            if (value.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject))
            {
                TypeModel.ThrowUnexpectedSubtype(
                    typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject),
                    value.GetType());
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChangesSharedDataObject = value.InventoryChanges;
            // One token variable serves all three nested writes. This works only because each
            // StartSubItem is matched by its EndSubItem before the next one begins.
            SubItemToken token;
            if (inventoryChangesSharedDataObject != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                token = ProtoWriter.StartSubItem(inventoryChangesSharedDataObject, dest);
                Serialization.Write(inventoryChangesSharedDataObject, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChangesSharedDataObject = value.QuestChanges;
            if (questChangesSharedDataObject != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                token = ProtoWriter.StartSubItem(questChangesSharedDataObject, dest);
                Serialization.Write(questChangesSharedDataObject, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChangesSharedDataObject = value.SocialChanges;
            if (socialChangesSharedDataObject != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                token = ProtoWriter.StartSubItem(socialChangesSharedDataObject, dest);
                Serialization.Write(socialChangesSharedDataObject, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // A None error is not written. Error codes 1 to 4 are the wire values, and the reader
            // maps back using the same numbers.
            if (value.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.None)
            {
                // Tag byte (4 << 3) | 0 = 32 marks field 4 as a varint.
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError error = value.Error;
                switch (error)
                {
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.None:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.AdventureNotFound:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.AdventureNotFinished:
                        ProtoWriter.WriteInt32(2, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.NotEnoughHardCurrency:
                        ProtoWriter.WriteInt32(3, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.TimerNotFound:
                        ProtoWriter.WriteInt32(4, dest);
                        break;
                    // A numeric value outside the named members throws here, so no unmapped code
                    // reaches the wire.
                    default:
                        ProtoWriter.ThrowEnumException(dest, error);
                        break;
                }
            }
            // Field 5 uses tag byte (5 << 3) | 2 = 42 and is written only for a non-null
            // ErrorText.
            if (value.ErrorText != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(value.ErrorText, dest);
            }
            // Zero is treated as no id and omitted. Example: id 7 becomes the bytes 30 07, that is
            // tag (6 << 3) | 0 = 48 followed by the varint 7. A negative id is sign-extended by
            // WriteInt32 into a ten-byte varint.
            if (value.RemovedAdventureID != 0)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value.RemovedAdventureID, dest);
            }
        }
        /// <summary>
        /// Mirrors the FinishAdventure Write: lazy creation, merging of the three nested change
        /// objects, explicit enum decoding and skipping of unknown fields follow the same rules as
        /// the other readers. Fields absent from the input keep whatever the target already held,
        /// or the new object's initial values.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value, ProtoReader source)
        {
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError val = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError);
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value2 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject();
                                ProtoReader.NoteObject(value2, source);
                                value = value2;
                            }
                            // Passing the current InventoryChanges merges the sub-message into it,
                            // and a null result keeps the previous reference. Fields 2 and 3 below
                            // follow the same steps for quest and social changes.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChangesSharedDataObject = value.InventoryChanges;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject value3 = Serialization.Read(inventoryChangesSharedDataObject, source);
                            ProtoReader.EndSubItem(token, source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChangesSharedDataObject2 = value3;
                            if (inventoryChangesSharedDataObject2 != null)
                            {
                                value.InventoryChanges = inventoryChangesSharedDataObject2;
                            }

                            continue;
                        }
                    case 2:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value4 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject();
                                ProtoReader.NoteObject(value4, source);
                                value = value4;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChangesSharedDataObject = value.QuestChanges;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject value5 = Serialization.Read(questChangesSharedDataObject, source);
                            ProtoReader.EndSubItem(token, source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChangesSharedDataObject2 = value5;
                            if (questChangesSharedDataObject2 != null)
                            {
                                value.QuestChanges = questChangesSharedDataObject2;
                            }

                            continue;
                        }
                    case 3:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value6 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject();
                                ProtoReader.NoteObject(value6, source);
                                value = value6;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChangesSharedDataObject = value.SocialChanges;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject value7 = Serialization.Read(socialChangesSharedDataObject, source);
                            ProtoReader.EndSubItem(token, source);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChangesSharedDataObject2 = value7;
                            if (socialChangesSharedDataObject2 != null)
                            {
                                value.SocialChanges = socialChangesSharedDataObject2;
                            }

                            continue;
                        }
                    case 4:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value8 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject();
                                ProtoReader.NoteObject(value8, source);
                                value = value8;
                            }
                            // The nested comparisons act as a lookup from wire number to member: 0
                            // None, 1 AdventureNotFound, 2 AdventureNotFinished, 3
                            // NotEnoughHardCurrency, 4 TimerNotFound. Example: the bytes 20 03
                            // give tag 32, field 4 as a varint, then 3, which becomes
                            // NotEnoughHardCurrency. Any other number, such as 5, goes to
                            // ThrowEnumException instead of to a mapping.
                            int num2 = source.ReadInt32();
                            if (num2 != 0)
                            {
                                if (num2 != 1)
                                {
                                    if (num2 != 2)
                                    {
                                        if (num2 != 3)
                                        {
                                            if (num2 != 4)
                                            {
                                                source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError), num2);
                                            }
                                            else
                                            {
                                                val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.TimerNotFound;
                                            }
                                        }
                                        else
                                        {
                                            val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.NotEnoughHardCurrency;
                                        }
                                    }
                                    else
                                    {
                                        val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.AdventureNotFinished;
                                    }
                                }
                                else
                                {
                                    val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.AdventureNotFound;
                                }
                            }
                            else
                            {
                                val = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureError.None;
                            }
                            // Error is assigned even for None, so an explicit 0 on the wire clears
                            // an error held by a merged instance.
                            value.Error = val;
                            continue;
                        }
                    case 5:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value9 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject();
                                ProtoReader.NoteObject(value9, source);
                                value = value9;
                            }
                            // A null string keeps any ErrorText the instance already holds.
                            string text = source.ReadString();
                            if (text != null)
                            {
                                value.ErrorText = text;
                            }

                            continue;
                        }
                    case 6:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value10 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject();
                                ProtoReader.NoteObject(value10, source);
                                value = value10;
                            }
                            // The value is stored as read, including an explicit 0. A wire 0
                            // therefore resets the id of a merged instance, even though the writer
                            // never emits zero.
                            int removedAdventureID = source.ReadInt32();
                            value.RemovedAdventureID = removedAdventureID;
                            continue;
                        }
                }
                // Unrecognised field numbers are skipped after making sure an instance exists, as
                // in the other readers.
                if (value == null)
                {
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value11 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject();
                    ProtoReader.NoteObject(value11, source);
                    value = value11;
                }
                source.SkipField();
            }
            // With no fields in the input, the caller still receives a fresh, non-null instance.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject value12 = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject();
                ProtoReader.NoteObject(value12, source);
                value = value12;
            }

            return value;
        }
    }
}
