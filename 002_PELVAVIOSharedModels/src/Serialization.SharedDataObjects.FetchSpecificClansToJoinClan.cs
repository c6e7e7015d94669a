/*
 * Serializes clan-fetch and clan-join responses to and from the protocol-buffers wire format
 * through protobuf-net's ProtoWriter and ProtoReader, as one part of a TypeModel partial class.
 * Each Write emits the type's members as numbered fields, leaving out null references and a None
 * error, and hands nested change objects and clan entries to the Write overloads for their own
 * types inside length-prefixed sub-items. Each Read loops over field headers until the current
 * message or sub-item ends, creates its target object on the first field, merges fields into it,
 * and calls the matching Read overloads for nested objects. The two fetch types share one layout:
 * field 1 error, 2 error text, 3 to 5 inventory, quest and social changes, and 6 repeated clan
 * entries. The join type puts the three change objects first, then the error, the text and a
 * single clan.
 */
namespace PELVAVIO.Shared.Models
{
    using ProtoBuf.Meta;
    
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Emits fields 1 to 6 in ascending order, each only when it carries a value, so an object
        /// with a None error, null text, null change objects and a null or empty list produces a
        /// zero-length message. The value must be non-null, because its runtime type is read before
        /// anything else is touched.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject value, ProtoBuf.ProtoWriter writer)
        {
            // Type objects are compared by reference, so only the exact declared type passes; an
            // instance of any subclass is rejected here rather than written with this field
            // layout.
            if ((object)((object)value).GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject), ((object)value).GetType());
            }
            PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError error = value.Error;
            PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError errorValue;
            // None is skipped because the reader starts from default(FetchClanRequestError).
            // That round-trips only while None stays the enum's zero value, which is the number
            // 0 the reader maps to None.
            if ((error != PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None))
            {
                // Field 1 goes out with header byte 0x08, which is field 1 shifted left three bits
                // with wire type 0. The reader decodes 1 as ClanNotFound and 2 as Exception, so
                // the plain int casts below round-trip only while the enum keeps those numbers.
                // With those numbers, ClanNotFound is written as the two bytes 08 01.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                errorValue = error;
                if ((errorValue == PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None))
                {
                    ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                }
                else
                {
                    if ((errorValue == PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound))
                    {
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                    }
                    else
                    {
                        if ((errorValue == PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception))
                        {
                            ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                        }
                        else
                        {
                            // An unnamed value, such as an integer cast to FetchClanRequestError
                            // that matches no member, is never written as a number; it throws
                            // here, and the writer then holds a field-1 header with no value
                            // behind it.
                            ProtoBuf.ProtoWriter.ThrowEnumException(writer, errorValue);
                        }
                    }
                }
            }
            // When non-null, ErrorText goes out as length-delimited field 2. An empty string is
            // still written, as a zero-length value, so it reads back as an empty string; only
            // null is left out entirely.
            string errorText = value.ErrorText;
            if ((errorText != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
            // One token variable serves every sub-item in this method. Each StartSubItem is closed
            // by its own EndSubItem before the next one opens, which keeps the nesting balanced;
            // interleaving two open sub-items on this token would pair the wrong start and end.
            ProtoBuf.SubItemToken token;
            if ((inventoryChanges != null))
            {
                // The change object is framed as a length-delimited sub-item: StartSubItem opens
                // it, the Write overload for its type fills it, and EndSubItem closes it with the
                // length the reader later uses to find where the nested message stops.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(inventoryChanges, writer);
                PELVAVIO.Shared.Models.Serialization.Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = value.QuestChanges;
            if ((questChanges != null))
            {
                // Quest changes use the same framing under field 4; a null object writes no bytes
                // at all, not even a header.
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(questChanges, writer);
                PELVAVIO.Shared.Models.Serialization.Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = value.SocialChanges;
            if ((socialChanges != null))
            {
                // Social changes follow under field 5 with the same framing and the same null
                // rule.
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(socialChanges, writer);
                PELVAVIO.Shared.Models.Serialization.Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // Each list element gets its own field-6 header and sub-item, so three clans produce
            // three field-6 entries in list order and the reader rebuilds them in that order. A
            // null list and an empty list both write nothing, so the reader cannot tell them
            // apart.
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject> clanDatas = value.ClanDatas;
            if ((clanDatas != null))
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject> items = clanDatas;
                foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData in items)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                    token = ProtoBuf.ProtoWriter.StartSubItem(clanData, writer);
                    PELVAVIO.Shared.Models.Serialization.Write(clanData, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }

        /// <summary>
        /// Merges the fields of one message into value, or into a new object when value is null,
        /// and returns it. Fields found in the stream overwrite scalar members, merge into nested
        /// objects or extend lists; members with no field in the stream keep what value already
        /// held. The loop ends when ReadFieldHeader returns 0, which happens at the end of the
        /// enclosing sub-item or stream.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject value, ProtoBuf.ProtoReader reader)
        {
            // Holds the decoded error between loop passes. It is copied into value.Error only when
            // a field-1 header is read, so a message without field 1 leaves the property exactly
            // as the passed or newly created object had it.
            PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError error = default(PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError);
            int field;
            for (
            ; ((field = reader.ReadFieldHeader()) > 0); 
            )
            {
                int number;
                if ((field == 1))
                {
                    // The object is created on the first field seen, and NoteObject registers it
                    // with the reader before any nested read, so the reader already knows the new
                    // instance while its sub-items are being decoded. Every field branch repeats
                    // this check because any field may come first.
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Decodes 0, 1 and 2 to None, ClanNotFound and Exception. If field 1 appears
                    // twice, each pass reassigns value.Error and the later value is kept.
                    number = reader.ReadInt32();
                    if ((number == 0))
                    {
                        error = PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None;
                    }
                    else
                    {
                        if ((number == 1))
                        {
                            error = PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound;
                        }
                        else
                        {
                            if ((number == 2))
                            {
                                error = PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception;
                            }
                            else
                            {
                                // Any other number, for example 3, throws here; the assignment
                                // below is then never reached, so value.Error keeps its earlier
                                // state.
                                reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError), number);
                            }
                        }
                    }
                    value.Error = error;
                    continue;
                }
                if ((field == 2))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Only a non-null string replaces ErrorText; if field 2 appears twice, the
                    // second string is kept.
                    string errorText = reader.ReadString();
                    if ((errorText != null))
                    {
                        value.ErrorText = errorText;
                    }
                    continue;
                }
                if ((field == 3))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The current InventoryChanges, if any, is passed into the nested Read, so a
                    // repeated field 3 merges into the same object instead of replacing it.
                    // StartSubItem limits the reader to the sub-item's length until EndSubItem, so
                    // the nested Read's own loop stops at the end of this field rather than at the
                    // end of the outer message.
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject existing = value.InventoryChanges;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject read = PELVAVIO.Shared.Models.Serialization.Read(existing, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = read;
                    // A null result leaves the property as it was; a non-null one is stored, which
                    // is the same reference again when existing was merged into.
                    if ((inventoryChanges != null))
                    {
                        value.InventoryChanges = inventoryChanges;
                    }
                    continue;
                }
                if ((field == 4))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 4 follows the field-3 pattern for the quest changes, merging into any
                    // existing object.
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject existing = value.QuestChanges;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject read = PELVAVIO.Shared.Models.Serialization.Read(existing, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = read;
                    if ((questChanges != null))
                    {
                        value.QuestChanges = questChanges;
                    }
                    continue;
                }
                if ((field == 5))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 5 does the same for the social changes.
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject existing = value.SocialChanges;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject read = PELVAVIO.Shared.Models.Serialization.Read(existing, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = read;
                    if ((socialChanges != null))
                    {
                        value.SocialChanges = socialChanges;
                    }
                    continue;
                }
                if ((field == 6))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // The existing list is reused so items accumulate across occurrences of field
                    // 6. original keeps the reference that was there on entry, so the code after
                    // the loop can tell whether a new list had to be made.
                    System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject> list = value.ClanDatas;
                    System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject> original = list;
                    if ((list == null))
                    {
                        list = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject>();
                    }
                    // FieldNumber is the header just read, here 6. The do-while loop reads the
                    // first item unconditionally, then keeps pulling items while
                    // TryReadFieldHeader finds the next header is also field 6; any other header
                    // is left for the outer loop.
                    number = reader.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject> target = list;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each element is read into a fresh object by passing null, so consecutive
                        // items never merge into one another, and each one is framed by its own
                        // sub-item token.
                        PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject item = PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        target.Add(item);
                    }
                    while (reader.TryReadFieldHeader(number));
                    // original becomes null when the existing list was reused, because the items
                    // were added in place, and becomes the new list otherwise, which is then
                    // stored. Trace the fields 6, 6, 2, 6 on a fresh object whose ClanDatas is
                    // null: the first pass makes a list, adds two items and stores it; field 2 is
                    // read; the last field 6 finds that stored list, appends a third item and
                    // skips the assignment.
                    original = ((original == list) ? null : list);
                    if ((original != null))
                    {
                        value.ClanDatas = original;
                    }
                    continue;
                }
                // Any other field number is consumed whole by SkipField so the loop can read the
                // next header. The object is still created first, so a message holding only
                // unknown fields yields an object with its initial member values.
                if ((value == null))
                {
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
            }
            // value is still null here only when the message had no fields at all, such as a
            // zero-length sub-item with a null target; with this check, every path that does not
            // throw returns a non-null object.
            if ((value == null))
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }
        
        /// <summary>
        /// Uses the same field numbers and the same omission rules as the Write for
        /// FetchSpecificClansSharedDataObject; field 6 here carries PublicClanSharedDataObject
        /// entries taken from PublicClanDatas.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject value, ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object)value).GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject), ((object)value).GetType());
            }
            PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError error = value.Error;
            PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError errorValue;
            // None is omitted, so the reader's default of None stands in for it.
            if ((error != PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None))
            {
                // Header byte 0x08 again: field 1 with wire type 0. The value that follows is the
                // plain integer of the enum member, which the reader maps back using the same 0, 1
                // and 2.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                errorValue = error;
                if ((errorValue == PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None))
                {
                    ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                }
                else
                {
                    if ((errorValue == PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound))
                    {
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                    }
                    else
                    {
                        if ((errorValue == PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception))
                        {
                            ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                        }
                        else
                        {
                            // Values outside None, ClanNotFound and Exception throw after the
                            // field header has been written.
                            ProtoBuf.ProtoWriter.ThrowEnumException(writer, errorValue);
                        }
                    }
                }
            }
            // Strings are written as UTF-8 behind a varint length, under header byte 0x12, which
            // is field 2 with wire type 2. A ten-character ASCII text therefore takes twelve bytes
            // in all.
            string errorText = value.ErrorText;
            if ((errorText != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
            // Shared by the three change-object sub-items and each list entry below; every start
            // is matched by its end before the next start.
            ProtoBuf.SubItemToken token;
            if ((inventoryChanges != null))
            {
                // The inventory changes become field 3; a null object adds no bytes, so the reader
                // leaves the target's current InventoryChanges in place.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(inventoryChanges, writer);
                PELVAVIO.Shared.Models.Serialization.Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = value.QuestChanges;
            if ((questChanges != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(questChanges, writer);
                PELVAVIO.Shared.Models.Serialization.Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = value.SocialChanges;
            if ((socialChanges != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(socialChanges, writer);
                PELVAVIO.Shared.Models.Serialization.Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // Entries are written in list order with one header each. The list itself has no count
            // or length field, so the reader learns the count only by counting field-6 entries.
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject> publicClanDatas = value.PublicClanDatas;
            if ((publicClanDatas != null))
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject> items = publicClanDatas;
                foreach (PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject publicClanData in items)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                    token = ProtoBuf.ProtoWriter.StartSubItem(publicClanData, writer);
                    PELVAVIO.Shared.Models.Serialization.Write(publicClanData, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }

        /// <summary>
        /// Mirrors the FetchSpecificClans Read: the object is created on the first field and noted
        /// with the reader, nested change objects are merged, and repeated field 6 is appended,
        /// here into PublicClanDatas.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject value, ProtoBuf.ProtoReader reader)
        {
            // Used only by the field-1 branch, and copied into value.Error only when that branch
            // runs.
            PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError error = default(PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError);
            int field;
            for (
            ; ((field = reader.ReadFieldHeader()) > 0); 
            )
            {
                int number;
                if ((field == 1))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Same mapping of 0, 1 and 2 as the other fetch reader; the numbers are
                    // hard-coded in both readers, so both have to change together with the enum.
                    number = reader.ReadInt32();
                    if ((number == 0))
                    {
                        error = PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None;
                    }
                    else
                    {
                        if ((number == 1))
                        {
                            error = PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound;
                        }
                        else
                        {
                            if ((number == 2))
                            {
                                error = PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception;
                            }
                            else
                            {
                                reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError), number);
                            }
                        }
                    }
                    value.Error = error;
                    continue;
                }
                if ((field == 2))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // As for the other fetch type, a non-null string replaces ErrorText and the
                    // last occurrence wins.
                    string errorText = reader.ReadString();
                    if ((errorText != null))
                    {
                        value.ErrorText = errorText;
                    }
                    continue;
                }
                if ((field == 3))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Passing existing lets two field-3 entries in one message combine into one
                    // inventory-change object instead of the second replacing the first.
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject existing = value.InventoryChanges;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject read = PELVAVIO.Shared.Models.Serialization.Read(existing, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = read;
                    if ((inventoryChanges != null))
                    {
                        value.InventoryChanges = inventoryChanges;
                    }
                    continue;
                }
                if ((field == 4))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject existing = value.QuestChanges;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject read = PELVAVIO.Shared.Models.Serialization.Read(existing, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = read;
                    if ((questChanges != null))
                    {
                        value.QuestChanges = questChanges;
                    }
                    continue;
                }
                if ((field == 5))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject existing = value.SocialChanges;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject read = PELVAVIO.Shared.Models.Serialization.Read(existing, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = read;
                    if ((socialChanges != null))
                    {
                        value.SocialChanges = socialChanges;
                    }
                    continue;
                }
                if ((field == 6))
                {
                    if ((value == null))
                    {
                        PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Reused when present so that field 6 entries separated by other fields still
                    // end up in one list.
                    System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject> list = value.PublicClanDatas;
                    System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject> original = list;
                    if ((list == null))
                    {
                        list = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject>();
                    }
                    // Three public clans written back to back arrive as three field-6 headers: the
                    // outer loop consumes the first and TryReadFieldHeader the other two, so one
                    // pass through this branch adds all three items.
                    number = reader.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject> target = list;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject item = PELVAVIO.Shared.Models.Serialization.Read((PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.PublicClanSharedDataObject)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        target.Add(item);
                    }
                    while (reader.TryReadFieldHeader(number));
                    // Null when the items went into the list already held by value, so no store is
                    // needed; otherwise the newly made list is stored.
                    original = ((original == list) ? null : list);
                    if ((original != null))
                    {
                        value.PublicClanDatas = original;
                    }
                    continue;
                }
                // Unknown fields are skipped, not rejected, after making sure there is an object
                // to return.
                if ((value == null))
                {
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
            }
            // Handles a message with no fields, so the caller gets a new object rather than null.
            if ((value == null))
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }
        
        /// <summary>
        /// Writes the join response with the change objects as fields 1 to 3, the error as varint
        /// field 4, the text as field 5 and one optional clan as sub-item field 6. A None error,
        /// null text and null references are left out, so a join with no changes, no error, no text
        /// and no clan writes a zero-length message. As in the fetch writers, value must be
        /// non-null and of exactly this type.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject value, ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object)value).GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject), ((object)value).GetType());
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
            // Reused for the four possible sub-items in order: inventory, quest and social
            // changes, and the clan.
            ProtoBuf.SubItemToken token;
            if ((inventoryChanges != null))
            {
                // Unlike the fetch types, the inventory changes take field 1 here, so the two
                // layouts cannot be read with each other's reader.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(inventoryChanges, writer);
                PELVAVIO.Shared.Models.Serialization.Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = value.QuestChanges;
            if ((questChanges != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(questChanges, writer);
                PELVAVIO.Shared.Models.Serialization.Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = value.SocialChanges;
            if ((socialChanges != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(socialChanges, writer);
                PELVAVIO.Shared.Models.Serialization.Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError error = value.Error;
            // Field 4 is written only for errors other than None; a None error adds no bytes.
            if ((error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.None))
            {
                // Header byte 0x20: field 4 shifted left three bits, with wire type 0 for a
                // varint.
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError errorValue = error;
                // The chain names nine members including None and writes each as its own integer
                // value; it only checks that the value is a named member and does not renumber it.
                if ((errorValue == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.None))
                {
                    ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                }
                else
                {
                    if ((errorValue == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotUnlockedClanCreation))
                    {
                        ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                    }
                    else
                    {
                        if ((errorValue == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NoValidClan))
                        {
                            ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                        }
                        else
                        {
                            if ((errorValue == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.MemberInOtherClan))
                            {
                                ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                            }
                            else
                            {
                                if ((errorValue == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.JoinRequirementFailed))
                                {
                                    ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                                }
                                else
                                {
                                    if ((errorValue == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanAlreadyFull))
                                    {
                                        ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                                    }
                                    else
                                    {
                                        if ((errorValue == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.WrongJoinType))
                                        {
                                            ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                                        }
                                        else
                                        {
                                            if ((errorValue == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.AlreadyJoined))
                                            {
                                                ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                                            }
                                            else
                                            {
                                                if ((errorValue == PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.Exception))
                                                {
                                                    ProtoBuf.ProtoWriter.WriteInt32(((int)(errorValue)), writer);
                                                }
                                                else
                                                {
                                                    // A value outside those nine, such as an unlisted
                                                    // integer cast to JoinClanRequestError, throws here
                                                    // after the field-4 header has already been written.
                                                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, errorValue);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Written under header byte 0x2A, field 5 with wire type 2, when non-null; an empty
            // string still produces the header and a zero length.
            string errorText = value.ErrorText;
            if ((errorText != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
            // A single clan rather than a list, so at most one field-6 sub-item is written, framed
            // the same way as the change objects.
            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = value.ClanData;
            if ((clanData != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(clanData, writer);
                PELVAVIO.Shared.Models.Serialization.Write(clanData, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
}
