/*
 * Converts a set of response DTOs to and from the protobuf wire format with protobuf-net, as part
 * of a TypeModel subclass. Every DTO here has the same layout: one nested payload object stored in
 * field 1. Each Write method rejects subclasses, writes nothing when the payload is null, and
 * otherwise frames the payload as a length-delimited sub-message around a call to the payload's
 * own Write overload. Each Read method loops over field headers, merges field 1 into the DTO's
 * existing payload through the matching nested Read, skips every other field, and always returns a
 * non-null DTO. The reader or writer passed in is the only shared state, and on it the calls must
 * run in this order: header, StartSubItem, nested call, EndSubItem.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Deserializes into value, which may be null or an already populated instance. A non-null
        /// instance is filled in place rather than replaced. The result is either the same object
        /// or a new one, and it is never null, whatever the input bytes.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            // Holds the field number taken from the most recent header; 0 or less means there are
            // no more fields.
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message. When this method runs
            // as a nested read, that end is the limit set by the caller's StartSubItem, so the
            // loop stops at the payload's own bytes and does not consume the fields that follow it
            // in the outer message.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    // Field 1 is the only known field: a GenericSharedDataObject encoded as a
                    // length-delimited nested message.
                    case 1:
                        {
                            // The DTO is created only when the first field arrives. If the caller
                            // supplied an instance, that instance is kept and filled instead.
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO();
                                // The new instance is registered with the reader immediately after
                                // construction and before any nested data is read, so the reader
                                // knows about the parent while its child is being read.
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            // The current payload, possibly null, goes to the nested Read, which
                            // merges into it. For example, if field 1 appears twice in one stream,
                            // the first occurrence creates payload P and the second reads into P
                            // rather than creating a second object.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject existing = value.GenericSharedData;
                            // StartSubItem consumes the length prefix and limits the reader to
                            // that many bytes. The token it returns must be given back to
                            // EndSubItem on this same reader once the nested Read has finished.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject read = Read(existing, reader);
                            // EndSubItem restores the outer message's bounds, so the loop goes on
                            // with whatever fields follow the payload.
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject item = read;
                            // A null result leaves the property unchanged; a non-null result
                            // replaces it, which is usually the same object passed in as existing.
                            if (item != null)
                                value.GenericSharedData = item;
                            break;
                        }
                    // Unknown field numbers are tolerated. The DTO is still created, so the
                    // non-null result holds, and SkipField then consumes the field's bytes
                    // according to its wire type. Data written with extra fields therefore reads
                    // without error, and those extra fields are dropped.
                    default:
                        if (value == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        reader.SkipField();
                        break;
                }
            // This branch is reached only when the message contained no fields at all. A
            // zero-length message, for example, yields a fresh DTO whose payload is null.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Flocker.SetSelectedFlockerTeamResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Serializes a StartEvolveFlockerQuestResponseDTO as one optional field 1. The value
        /// itself must not be null, because calling GetType on null throws a NullReferenceException
        /// before any bytes are written.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            // The comparison is on the exact runtime type. An instance of a derived class is
            // rejected through ThrowUnexpectedSubtype instead of being written with this type's
            // layout.
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO), ((object)value).GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject shared = value.StartEvolveFlockerQuestSharedData;
            // When the payload is null, nothing is written and the message stays empty. Reading
            // those empty bytes produces a new DTO with a null payload, so a null payload survives
            // a round trip.
            if (shared == null)
                return;
            // WireType.String is protobuf's length-delimited wire type. For field 1 the tag is (1
            // << 3) | 2 = 10. The header has to be written before StartSubItem, which frames the
            // bytes that follow it.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            // The payload's length is not known until its fields have been written. StartSubItem
            // opens the block, and EndSubItem, given this same token, completes the length prefix.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            // The compiler chooses the Write overload that matches the payload's static type,
            // StartEvolveFlockerQuestSharedDataObject.
            Write(shared, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Same merge-and-create pattern as the other Read methods, with
        /// StartEvolveFlockerQuestSharedDataObject as the field 1 payload. It returns a non-null
        /// DTO even when the input is empty.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // The loop ends when the header read returns 0, which happens at the end of the stream
            // or of the enclosing sub-item.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            // Passing the existing payload lets a pre-populated DTO keep whatever
                            // the nested Read does not overwrite.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject existing = value.StartEvolveFlockerQuestSharedData;
                            // Must be paired with the EndSubItem two steps later. Reading the
                            // payload outside this bracket would let it run into the outer
                            // message's bytes.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject read = Read(existing, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartEvolveFlockerQuestSharedDataObject item = read;
                            if (item != null)
                                value.StartEvolveFlockerQuestSharedData = item;
                            break;
                        }
                    // Any field other than 1 is skipped after the DTO has been created.
                    default:
                        if (value == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        reader.SkipField();
                        break;
                }
            // Covers a message that contains no fields, so callers never receive null back.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Flocker.StartEvolveFlockerQuestResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Writes a TalkWithNpcFlockerResponseDTO. Its payload type, GenericSharedDataObject, is
        /// the same one used by SetSelectedFlockerTeam, ClaimCollectionReward and
        /// InstantBuyCurrency, so all four produce identically shaped bytes.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            // Only this exact type passes; a derived type triggers ThrowUnexpectedSubtype.
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO), ((object)value).GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject shared = value.GenericSharedData;
            // A null GenericSharedData produces an empty message, with no tag at all.
            if (shared == null)
                return;
            // Tag byte 10: field 1, length-delimited.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            Write(shared, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Reads a TalkWithNpcFlockerResponseDTO. The field layout matches the other DTOs that
        /// carry GenericSharedDataObject, so bytes written for any one of them read cleanly as this
        /// type.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            // The existing GenericSharedData is reused as the merge target for the
                            // nested Read.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject existing = value.GenericSharedData;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject read = Read(existing, reader);
                            // Returns the reader to the outer message's bounds after the nested
                            // payload has been read.
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject item = read;
                            if (item != null)
                                value.GenericSharedData = item;
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // SkipField uses the wire type from the header just read, so it must be
                        // called before the next ReadFieldHeader.
                        reader.SkipField();
                        break;
                }
            // Guarantees a non-null DTO when the stream had no fields.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Flocker.TalkWithNpcFlockerResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Writes a BuyExternalOfferFromShopResponseDTO. Its field 1 holds a
        /// BuyShopOfferSharedDataObject, the same payload type used by BuyShopOfferResponseDTO and
        /// BuyShopOfferWithSpecificSlotResponseDTO, so all three share one wire layout.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            // Subclass instances are rejected by the exact-type check rather than being written
            // with this type's layout.
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO), ((object)value).GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject shared = value.BuyShopOfferSharedData;
            // An absent payload means an empty message.
            if (shared == null)
                return;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            // StartSubItem opens the length-prefixed block that the nested Write fills.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            Write(shared, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Reads a BuyExternalOfferFromShopResponseDTO, merging field 1 into any
        /// BuyShopOfferSharedData already present.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject existing = value.BuyShopOfferSharedData;
                            // Limits reading to the payload's length prefix; the token is closed
                            // two steps later.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject read = Read(existing, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject item = read;
                            // The payload is assigned only when the nested Read returns an object.
                            if (item != null)
                                value.BuyShopOfferSharedData = item;
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Unrecognized fields are consumed and discarded.
                        reader.SkipField();
                        break;
                }
            // Empty input still returns a new, non-null DTO.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyExternalOfferFromShopResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Writes a BuyShopOfferResponseDTO with the same field 1 layout as the other DTOs that
        /// carry BuyShopOfferSharedDataObject.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO), ((object)value).GetType());
            // A null payload ends the method before any header is written.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject shared = value.BuyShopOfferSharedData;
            if (shared == null)
                return;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            // Dispatches to the BuyShopOfferSharedDataObject overload, which writes the payload's
            // own fields inside the open sub-item.
            Write(shared, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Reads a BuyShopOfferResponseDTO, creating it on the first field encountered or after the
        /// loop ends.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            // Merge target for the nested Read: a repeated field 1 updates this
                            // object rather than replacing it.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject existing = value.BuyShopOfferSharedData;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject read = Read(existing, reader);
                            // Closes the sub-item with the token from StartSubItem; the tokens
                            // must match one-for-one in nested order.
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject item = read;
                            if (item != null)
                                value.BuyShopOfferSharedData = item;
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Fields other than 1 are skipped by wire type.
                        reader.SkipField();
                        break;
                }
            // Covers a message with zero fields.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Writes a BuyShopOfferWithSpecificSlotResponseDTO. The DTO itself contributes no fields
        /// beyond field 1, which holds the BuyShopOfferSharedDataObject payload.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            // Exact runtime-type check; a derived class is rejected.
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO), ((object)value).GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject shared = value.BuyShopOfferSharedData;
            if (shared == null)
                return;
            // Writes tag 10 (field 1, length-delimited) before the framed payload.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            Write(shared, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Reads a BuyShopOfferWithSpecificSlotResponseDTO. Bytes written by either of the other
        /// two BuyShopOfferSharedDataObject response types also read here, because the layout is
        /// identical.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject existing = value.BuyShopOfferSharedData;
                            // StartSubItem and EndSubItem bound the nested Read so that it stops
                            // at the payload's length.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject read = Read(existing, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.BuyShopOfferSharedDataObject item = read;
                            if (item != null)
                                value.BuyShopOfferSharedData = item;
                            break;
                        }
                    default:
                        // The DTO is created before skipping, so even a message made only of
                        // unknown fields yields a non-null result.
                        if (value == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        reader.SkipField();
                        break;
                }
            // Ensures a non-null return when no field was present.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Writes a ClaimCollectionRewardResponseDTO with an optional GenericSharedDataObject in
        /// field 1.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO), ((object)value).GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject shared = value.GenericSharedData;
            // When GenericSharedData is null the message is empty, and Read later recreates the
            // DTO with a null payload.
            if (shared == null)
                return;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            // Uses the GenericSharedDataObject Write overload, the same one used by the other DTOs
            // that carry this payload.
            Write(shared, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Reads a ClaimCollectionRewardResponseDTO. Field 1 is merged into the existing payload;
        /// all other fields are skipped.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            // If the DTO was just created, this payload is null and the nested
                            // Read creates one.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject existing = value.GenericSharedData;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject read = Read(existing, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject item = read;
                            // A null result leaves any existing GenericSharedData in place.
                            if (item != null)
                                value.GenericSharedData = item;
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        reader.SkipField();
                        break;
                }
            // Covers empty input so the caller never receives null.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.ClaimCollectionRewardResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Writes a SetExternalSocialIdResponseDTO, whose field 1 holds a
        /// SetExternalSocialIdSharedDataObject.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            // Derived types are rejected by comparing the exact runtime type.
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO), ((object)value).GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject shared = value.SetExternalSocialIdSharedData;
            if (shared == null)
                return;
            // The length-delimited header for field 1 must come before the sub-item is opened.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            Write(shared, writer);
            // Completes the length prefix opened by StartSubItem once the payload's size is known.
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Reads a SetExternalSocialIdResponseDTO, with lazy creation and merging of field 1 into
        /// the existing payload.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject existing = value.SetExternalSocialIdSharedData;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The nested Read receives the existing payload so it can fill it in
                            // place.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject read = Read(existing, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.SetExternalSocialIdSharedDataObject item = read;
                            if (item != null)
                                value.SetExternalSocialIdSharedData = item;
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Unknown fields are skipped after the DTO has been created.
                        reader.SkipField();
                        break;
                }
            // Returns a new DTO when the message had no fields.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Social.SetExternalSocialIdResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Writes an InstantBuyCurrencyResponseDTO with an optional GenericSharedDataObject in
        /// field 1.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO), ((object)value).GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject shared = value.GenericSharedData;
            // A null payload is not written at all, rather than being written as an empty
            // sub-message.
            if (shared == null)
                return;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            // Opens the length-prefixed block; it is closed by EndSubItem with this same token.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            Write(shared, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Reads an InstantBuyCurrencyResponseDTO. It accepts bytes from any of the
        /// GenericSharedDataObject response types, since they share the same layout.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO Read(PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject existing = value.GenericSharedData;
                            // Restricts the reader to the payload's bytes for the nested Read.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject read = Read(existing, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.GenericSharedDataObject item = read;
                            if (item != null)
                                value.GenericSharedData = item;
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Consumes a field this type does not define.
                        reader.SkipField();
                        break;
                }
            // Ensures a non-null result for an empty message.
            if (value == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO created = new PELVAVIO.Shared.vLatest.DTO.Inventory.InstantBuyCurrencyResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Writes a StartAdventureResponseDTO. This type is in the PELVAVIO.Shared.DTO.Event
        /// namespace, while its payload type comes from vLatest. The layout is still a single field
        /// 1.
        /// </summary>
        private static void Write(PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            // The exact-type check rejects classes derived from StartAdventureResponseDTO.
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO), ((object)value).GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject shared = value.StartAdventureSharedData;
            // With no StartAdventureSharedData the output is empty.
            if (shared == null)
                return;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            // Resolves to the StartAdventureSharedDataObject Write overload.
            Write(shared, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// Reads a StartAdventureResponseDTO, creating it lazily and merging field 1 into its
        /// StartAdventureSharedData.
        /// </summary>
        private static PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO Read(PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO created = new PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                value = created;
                            }
                            // The existing payload is the merge target, so a pre-populated DTO is
                            // updated rather than replaced.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject existing = value.StartAdventureSharedData;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject read = Read(existing, reader);
                            // Restores the outer bounds so the loop continues after the payload.
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject item = read;
                            if (item != null)
                                value.StartAdventureSharedData = item;
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO created = new PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO();
                            ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Any other field number is skipped.
                        reader.SkipField();
                        break;
                }
            // Covers a message that had no fields.
            if (value == null)
            {
                PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO created = new PELVAVIO.Shared.DTO.Event.StartAdventureResponseDTO();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }

        /// <summary>
        /// Writes a GetCompetitorsResponseDTO, whose field 1 holds a
        /// FetchCompetitorsRequestSharedDataObject. The same exact-type check, null-payload early
        /// return and sub-item framing apply here as in the other Write methods.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsResponseDTO value, ProtoBuf.ProtoWriter writer)
        {
            if (((object)value).GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsResponseDTO))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.League.GetCompetitorsResponseDTO), ((object)value).GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League.FetchCompetitorsRequestSharedDataObject shared = value.FetchCompetitorsRequestSharedData;
            // A null FetchCompetitorsRequestSharedData leaves the message empty.
            if (shared == null)
                return;
            // Tag 10 (field 1, length-delimited), followed by the framed payload.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(shared, writer);
            Write(shared, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }

    }
}
