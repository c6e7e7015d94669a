/*
 * Reads and writes three clan request objects in the protobuf wire format, as overloads of static
 * Read and Write that protobuf-net's ProtoReader and ProtoWriter drive. Each Read loops over field
 * headers until none remain, creates its target on the first field if none was passed in, merges
 * nested change objects into any existing instances, maps error enums from fixed int32 codes, and
 * skips unknown fields. Each Write checks the exact runtime type, then emits fields in ascending
 * number order, leaving out null references and a zero error. Every nested object sits between a
 * StartSubItem and EndSubItem pair. The edit and fetch clan layouts share field numbers 1 to 6,
 * while the ranked public clans layout puts error and text first and ends with a repeated rank
 * entry list.
 */
using System;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Reads an EditClanSharedDataObject from the reader's current message or sub-message and
        /// merges it into value when one is passed. When value is null, a new instance is created,
        /// so the result is never null. Fields 1 to 3 and 6 are nested messages, 4 is the error
        /// code and 5 is the error text.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject value, ProtoBuf.ProtoReader reader)
        {
            // Holds the mapped error between loop iterations. If field 4 appears more than once,
            // each occurrence overwrites Error, so the last one on the wire wins.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError error = default;
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current sub-message or stream, which
            // ends the loop. Fields may arrive in any order, because each one is dispatched by its
            // number.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            // The target is created lazily on the first field that needs it, so
                            // that every nested Read below has a parent to merge into. The same
                            // block repeats in each case because any field may be the first one
                            // seen.
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject();
                                // NoteObject registers the newly created instance with the reader
                                // before any of its fields are read into it.
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // The existing nested object is passed down, so fields arriving for it
                            // are merged into that instance instead of replacing it with a fresh
                            // one.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject existingInventory = value.InventoryChanges;
                            // StartSubItem limits the nested Read to this field's length-delimited
                            // bytes. EndSubItem must follow with the same token, or the outer loop
                            // would resume at the wrong position.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject readInventory = Read(existingInventory, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = readInventory;
                            // Assignment happens only when the nested Read returns a non-null
                            // result, so an existing InventoryChanges is never cleared by this
                            // field.
                            if ((object)inventoryChanges != null)
                            {
                                value.InventoryChanges = inventoryChanges;
                            }
                            break;
                        }
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // Same merge pattern as field 1, applied to QuestChanges. Its nested
                            // Read is selected by overload on the QuestChangesSharedDataObject
                            // type of existingQuests.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject existingQuests = value.QuestChanges;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject readQuests = Read(existingQuests, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = readQuests;
                            if ((object)questChanges != null)
                            {
                                value.QuestChanges = questChanges;
                            }
                            break;
                        }
                    case 3:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // Same merge pattern again, applied to SocialChanges. A null
                            // existingSocial lets the nested Read create the instance.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject existingSocial = value.SocialChanges;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject readSocial = Read(existingSocial, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = readSocial;
                            if ((object)socialChanges != null)
                            {
                                value.SocialChanges = socialChanges;
                            }
                            break;
                        }
                    case 4:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // The wire value is a varint int32, and each known number is mapped
                            // explicitly to its enum member. The numbers 0 to 9 must stay in step
                            // with the Write side for this type.
                            int rawError = reader.ReadInt32();
                            switch (rawError)
                            {
                                // Worked example: a wire value of 5 reaches the case that selects
                                // InvalidLevelRange, and the shared assignment after the switch
                                // stores it in Error.
                                case 0:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.None;
                                    break;
                                case 1:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotUnlockedClanCreation;
                                    break;
                                case 2:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToEdit;
                                    break;
                                case 3:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NoClan;
                                    break;
                                case 4:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotMemberInClan;
                                    break;
                                case 5:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.InvalidLevelRange;
                                    break;
                                case 6:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToChangeOtherRole;
                                    break;
                                case 7:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.MemberToEditNotInClan;
                                    break;
                                case 8:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.UploadError;
                                    break;
                                case 9:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ServerError;
                                    break;
                                // Any number outside 0 to 9 throws, so an error code added on the
                                // sender is rejected here until a case is added for it.
                                default:
                                    reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError), rawError);
                                    break;
                            }
                            // Reached only after a recognised code. On an unknown code the throw
                            // above ends the read before Error is changed.
                            value.Error = error;
                            break;
                        }
                    case 5:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // The text is assigned only when ReadString returns non-null. A
                            // repeated field 5 replaces the text rather than appending to it.
                            string errorText = reader.ReadString();
                            if (errorText != null)
                            {
                                value.ErrorText = errorText;
                            }
                            break;
                        }
                    case 6:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // The clan data nests a full ClanSharedDataObject. It is merged like
                            // the change objects, through the Read overload for that type.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject existingClan = value.ClanData;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject readClan = Read(existingClan, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = readClan;
                            if ((object)clanData != null)
                            {
                                value.ClanData = clanData;
                            }
                            break;
                        }
                    // An unknown field number is still consumed with SkipField, so newer senders
                    // with extra fields can be read. The target is created first, so even a
                    // message made only of unknown fields yields an object.
                    default:
                        if ((object)value == null)
                        {
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                            value = created;
                        }
                        reader.SkipField();
                        break;
                }
            }
            // Covers input with no fields at all, such as an empty sub-message. A fresh default
            // object is returned instead of null.
            if ((object)value == null)
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                value = created;
            }
            return value;
        }
        /// <summary>
        /// Writes a FetchClanSharedDataObject using field numbers 1 to 6, which the FetchClan Read
        /// below decodes. value must not be null, because its GetType is called first.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject value, ProtoBuf.ProtoWriter writer)
        {
            // An exact type match is required. An instance of a derived type throws through
            // ThrowUnexpectedSubtype instead of being written without its extra members.
            if ((object)value.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject), value.GetType());
            }
            // A null InventoryChanges writes nothing for field 1. The reader then leaves the
            // target's existing InventoryChanges untouched.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
            if ((object)inventoryChanges != null)
            {
                // WireType.String is the length-delimited wire type, which protobuf uses both for
                // strings and for embedded messages such as this one.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)inventoryChanges, writer);
                // Resolves to the Write overload for InventoryChangesSharedDataObject. Its output
                // is framed by the token, so the EndSubItem call must run after it.
                Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = value.QuestChanges;
            if ((object)questChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)questChanges, writer);
                Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = value.SocialChanges;
            if ((object)socialChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)socialChanges, writer);
                Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // Field 4 carries ClanRequestError, whose wire codes differ from EditClanRequestError:
            // code 1 is NoClan here but NotUnlockedClanCreation in the edit reader.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError error = value.Error;
            // An error whose underlying value is zero is left off the wire entirely. A reader then
            // keeps whatever Error the target already had, which on a newly created object is that
            // enum's default.
            if (error != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                // Only None and NoClan have wire numbers. Any other ClanRequestError value,
                // including an undefined cast, throws rather than writing an unknown code.
                switch (error)
                {
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.None:
                        ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NoClan:
                        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)error);
                        break;
                }
            }
            // Null text is skipped. An empty string is still written, as a field 5 of length zero.
            string errorText = value.ErrorText;
            if (errorText != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
            // ClanData comes last as field 6. Its framing token is separate from the earlier ones
            // because each StartSubItem needs its own matching EndSubItem.
            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = value.ClanData;
            if ((object)clanData != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken clanToken = ProtoBuf.ProtoWriter.StartSubItem((object)clanData, writer);
                Write(clanData, writer);
                ProtoBuf.ProtoWriter.EndSubItem(clanToken, writer);
            }
        }
        /// <summary>
        /// Reads a FetchClanSharedDataObject and merges into value when given. It uses the same
        /// field numbers as the edit-clan reader, but the error enum here has only None and
        /// NoClan.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject value, ProtoBuf.ProtoReader reader)
        {
            // The error local works as in the edit reader. Fields 1 to 3, 5 and 6 use the same
            // create, merge and assign-if-non-null steps.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError error = default;
            int fieldNumber;
            // The loop ends when ReadFieldHeader returns 0, at the end of this sub-message or the
            // stream. Field order on the wire does not matter.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // Passing the existing InventoryChanges lets a second field 1 in the
                            // same message merge into the object built by the first.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject existingInventory = value.InventoryChanges;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject readInventory = Read(existingInventory, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = readInventory;
                            if ((object)inventoryChanges != null)
                            {
                                value.InventoryChanges = inventoryChanges;
                            }
                            break;
                        }
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject existingQuests = value.QuestChanges;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject readQuests = Read(existingQuests, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = readQuests;
                            if ((object)questChanges != null)
                            {
                                value.QuestChanges = questChanges;
                            }
                            break;
                        }
                    case 3:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // A missing field 3 leaves SocialChanges as it was on the target,
                            // because assignment happens only inside this case.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject existingSocial = value.SocialChanges;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject readSocial = Read(existingSocial, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = readSocial;
                            if ((object)socialChanges != null)
                            {
                                value.SocialChanges = socialChanges;
                            }
                            break;
                        }
                    case 4:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // Only 0 and 1 are accepted. Any other number throws, which includes
                            // the codes 2 to 9 that EditClanRequestError uses on the same field
                            // number.
                            int rawError = reader.ReadInt32();
                            switch (rawError)
                            {
                                // Worked example: wire 1 maps to NoClan. Wire 2 falls to the
                                // default branch and throws, even though the edit reader accepts 2
                                // on the same field number.
                                case 0:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.None;
                                    break;
                                case 1:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NoClan;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError), rawError);
                                    break;
                            }
                            // The assignment runs only after a code of 0 or 1, because the default
                            // branch throws before reaching it.
                            value.Error = error;
                            break;
                        }
                    case 5:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // Text arrives as field 5 here, matching the FetchClan Write, unlike
                            // the ranked public clans layout where text is field 2.
                            string errorText = reader.ReadString();
                            if (errorText != null)
                            {
                                value.ErrorText = errorText;
                            }
                            break;
                        }
                    case 6:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // The clan data merges into any ClanData already on the target, so a
                            // partial field 6 updates only the members it carries.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject existingClan = value.ClanData;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject readClan = Read(existingClan, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = readClan;
                            if ((object)clanData != null)
                            {
                                value.ClanData = clanData;
                            }
                            break;
                        }
                    // Unknown field numbers are skipped after ensuring a target exists, which
                    // keeps the reader tolerant of fields it has no case for.
                    default:
                        if ((object)value == null)
                        {
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                            value = created;
                        }
                        reader.SkipField();
                        break;
                }
            }
            // An empty input returns a new FetchClanSharedDataObject instead of null, so callers
            // never have to check the result for null.
            if ((object)value == null)
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                value = created;
            }
            return value;
        }
        /// <summary>
        /// Writes a FetchRankedPublicClansSharedDataObject. Its layout differs from the clan
        /// objects above: 1 error, 2 text, 3 to 5 change objects, and 6 repeated rank entries. The
        /// Read below uses the same numbers.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject value, ProtoBuf.ProtoWriter writer)
        {
            // A derived runtime type is rejected with ThrowUnexpectedSubtype, as in the FetchClan
            // writer.
            if ((object)value.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject), value.GetType());
            }
            PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError error = value.Error;
            // A zero-valued FetchClanRequestError is omitted. The matching reader then leaves
            // Error at the target's existing value.
            if (error != 0)
            {
                // The error is written as a varint (WireType.Variant) holding the int32 code
                // chosen by the switch below.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError errorCode = error;
                // Wire numbers are 0 None, 1 ClanNotFound, and 2 Exception. Any other value
                // throws during the write.
                switch (errorCode)
                {
                    case PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None:
                        ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound:
                        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception:
                        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)errorCode);
                        break;
                }
            }
            // ErrorText is field 2 in this layout. Null skips it, while an empty string is still
            // written with length zero.
            string errorText = value.ErrorText;
            if (errorText != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
            // The three change objects follow as fields 3, 4 and 5, each framed by its own
            // sub-item token in the same way as in the FetchClan writer.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = value.InventoryChanges;
            if ((object)inventoryChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)inventoryChanges, writer);
                Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = value.QuestChanges;
            if ((object)questChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)questChanges, writer);
                Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = value.SocialChanges;
            if ((object)socialChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)socialChanges, writer);
                Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // A null list writes nothing. An empty list also writes nothing, because the loop
            // below never runs, so a reader cannot tell the two apart.
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.ClanRankEntry> rankEntries = value.ClanRankEntries;
            if (rankEntries != null)
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.ClanRankEntry> entries = rankEntries;
                // The list's struct enumerator is driven by hand and disposed in the finally
                // block, which matches what a foreach over a List does.
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.ClanRankEntry>.Enumerator enumerator = entries.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        PELVAVIO.Shared.vLatest.Generic.ClanRankEntry entry = enumerator.Current;
                        // Each entry gets its own field 6 header and length prefix, as an unpacked
                        // repeated field. Three entries produce three consecutive field 6 records.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken entryToken = ProtoBuf.ProtoWriter.StartSubItem((object)entry, writer);
                        // Resolves to the Write overload for ClanRankEntry. Each call writes
                        // inside its own StartSubItem and EndSubItem pair.
                        Write(entry, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(entryToken, writer);
                    }
                }
                finally
                {
                    ((System.IDisposable)enumerator).Dispose();
                }
            }
        }
        /// <summary>
        /// Reads a FetchRankedPublicClansSharedDataObject using the field numbers of the Write
        /// above. As with the other readers, a missing target is created, so the result is never
        /// null.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject value, ProtoBuf.ProtoReader reader)
        {
            PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError error = default;
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // Codes 0, 1 and 2 map to None, ClanNotFound and Exception, mirroring
                            // the writer. Any other number throws before Error is assigned.
                            int rawError = reader.ReadInt32();
                            switch (rawError)
                            {
                                case 0:
                                    error = PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None;
                                    break;
                                case 1:
                                    error = PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound;
                                    break;
                                case 2:
                                    error = PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError), rawError);
                                    break;
                            }
                            // Because the error local outlives the loop iteration, a repeated
                            // field 1 leaves the last decoded code in Error.
                            value.Error = error;
                            break;
                        }
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // Text arrives as field 2 in this layout, so it is assigned here
                            // rather than under field 5 as in the clan readers.
                            string errorText = reader.ReadString();
                            if (errorText != null)
                            {
                                value.ErrorText = errorText;
                            }
                            break;
                        }
                    case 3:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // InventoryChanges is field 3 here and merges into any existing
                            // instance, using the same Read overload as the clan readers.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject existingInventory = value.InventoryChanges;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject readInventory = Read(existingInventory, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = readInventory;
                            if ((object)inventoryChanges != null)
                            {
                                value.InventoryChanges = inventoryChanges;
                            }
                            break;
                        }
                    case 4:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject existingQuests = value.QuestChanges;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject readQuests = Read(existingQuests, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = readQuests;
                            if ((object)questChanges != null)
                            {
                                value.QuestChanges = questChanges;
                            }
                            break;
                        }
                    case 5:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject existingSocial = value.SocialChanges;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject readSocial = Read(existingSocial, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = readSocial;
                            if ((object)socialChanges != null)
                            {
                                value.SocialChanges = socialChanges;
                            }
                            break;
                        }
                    case 6:
                        {
                            if ((object)value == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                                value = created;
                            }
                            // The existing list is reused if present, so incoming entries are
                            // appended to it rather than replacing it. Worked example: a target
                            // with 2 entries that reads 3 more ends with 5.
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.ClanRankEntry> entries = value.ClanRankEntries;
                            // Keeps the list reference from before reading, so the code can tell
                            // afterwards whether a new list was made.
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.ClanRankEntry> originalEntries = entries;
                            // Only when the target has no list does a new one get created to
                            // collect the entries.
                            if (entries == null)
                            {
                                entries = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.ClanRankEntry>();
                            }
                            // The current field number, 6 here, is captured so that only
                            // consecutive headers with that number are consumed by the loop below.
                            int listField = reader.FieldNumber;
                            // A do-while is used because the header for the first entry was
                            // already read by the outer loop.
                            do
                            {
                                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.ClanRankEntry> target = entries;
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                // Each entry is read with a null target, so every record becomes a
                                // new ClanRankEntry and none is merged into an earlier one.
                                PELVAVIO.Shared.vLatest.Generic.ClanRankEntry entry = Read((PELVAVIO.Shared.vLatest.Generic.ClanRankEntry)null, reader);
                                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                // Entries are added in wire order, which the writer takes from the
                                // list's order, so ranking order survives a round trip.
                                target.Add(entry);
                            } while (reader.TryReadFieldHeader(listField));
                            // If the reused list was appended in place, originalEntries becomes
                            // null and no assignment is needed. If a new list was created, it is
                            // kept for assignment. Worked example: a null ClanRankEntries with two
                            // entries gives a new list of 2, which is then assigned.
                            originalEntries = ((object)originalEntries == (object)entries) ? null : entries;
                            if (originalEntries != null)
                            {
                                // Only a newly created list is set on the target. A later,
                                // non-consecutive group of field 6 entries finds this list and
                                // appends to it.
                                value.ClanRankEntries = originalEntries;
                            }
                            break;
                        }
                    // Unknown fields are skipped after the target exists. An unknown field between
                    // two groups of field 6 entries does not stop the second group from being
                    // appended.
                    default:
                        if ((object)value == null)
                        {
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject();
                            ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                            value = created;
                        }
                        reader.SkipField();
                        break;
                }
            }
            // Input with no fields still yields a new object. ClanRankEntries then stays as the
            // constructor leaves it, because case 6 never ran.
            if ((object)value == null)
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject((object)created, reader);
                value = created;
            }
            // The returned instance is either the passed-in target with the fields merged in, or
            // the object created during this call.
            return value;
        }
    }
}
