/*
 * Converts three clan request result objects to and from the protobuf wire format as part of the
 * Serialization type model. Each Write emits up to six numbered fields in ascending order: three
 * nested change objects as fields 1 to 3, an error enum as a varint in field 4, an error string in
 * field 5 and clan data in field 6. It skips null references and a None error. Nested objects are
 * framed with StartSubItem/EndSubItem and handed to the matching Write or Read overload. Each Read
 * loops over field headers, creates its target object lazily, merges nested objects into existing
 * ones and skips unknown fields. Enum values pass through explicit switches, so each wire number
 * is fixed by a switch arm and not by the enum's underlying value.
 */
using ProtoBuf.Meta;
using System;

namespace PELVAVIO.Shared.Models
{
    /// <summary>Serialization configuration for all ProtoBuf data classes.</summary>
    /// <seealso cref="ProtoBuf.Meta.TypeModel" />
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Serializes an ActivateClanPerk result into the writer's current message. It writes only
        /// field headers and values, with no length prefix of its own; in this file, framing comes
        /// from the StartSubItem/EndSubItem pair around each nested object. When every field is
        /// null and the error is None, no bytes are produced.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject instance, ProtoBuf.ProtoWriter writer)
        {
            // The exact-type check rejects subclasses, because their extra members would otherwise
            // be dropped without notice; ThrowUnexpectedSubtype is raised instead. Comparing the
            // two Type objects by reference is enough, because each runtime type has a single Type
            // instance.
            if ((object)instance.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject)) ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject), instance.GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = instance.InventoryChanges;
            // One token variable serves every nested object. This works because each StartSubItem
            // is closed by its EndSubItem before the next one opens, so the regions never overlap.
            ProtoBuf.SubItemToken token;
            // A null value means the field is absent: no header is written, and on reading the
            // property keeps whatever value it already had.
            if (inventoryChanges != null)
            {
                // Field 1 uses the length-delimited wire type, which protobuf uses for embedded
                // messages as well as for text; the header byte is (1 << 3) | 2 = 10.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                // StartSubItem opens a length-prefixed region for the nested object, and
                // EndSubItem completes the prefix once the nested bytes are known. Every
                // StartSubItem must therefore be paired with its EndSubItem on the same writer.
                token = ProtoBuf.ProtoWriter.StartSubItem(inventoryChanges, writer);
                // Overload resolution picks the InventoryChangesSharedDataObject overload of
                // Write, which writes that object's own fields inside the region opened above.
                Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = instance.QuestChanges;
            if (questChanges != null)
            {
                // QuestChanges goes in field 2 with the same framing as field 1; its header byte
                // is (2 << 3) | 2 = 18.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(questChanges, writer);
                Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = instance.SocialChanges;
            if (socialChanges != null)
            {
                // SocialChanges goes in field 3; its header byte is (3 << 3) | 2 = 26.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(socialChanges, writer);
                Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError error = instance.Error;
            // A None error is left off the wire entirely, so a reader that meets no field 4 keeps
            // the property's existing value.
            if (error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.None)
            {
                // Field 4 is a varint. For example, PerkAlreadyActive is written as header byte (4
                // << 3) | 0 = 32, followed by the value 3.
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                switch (error)
                {
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.None:
                        ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NoClan:
                        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkNotAvailable:
                        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkAlreadyActive:
                        ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.MissingBalancing:
                        ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughCurrency:
                        ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                        break;
                    default:
                        // A value outside the listed members, such as an integer cast to the enum,
                        // stops serialization with an exception instead of putting an undefined
                        // number on the wire.
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, error);
                        break;
                }
            }
            string errorText = instance.ErrorText;
            // ErrorText is omitted only when null. An empty string is not null, so it is still
            // written as field 5 with length zero.
            if (errorText != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                // Protobuf encodes the string as a length prefix followed by its UTF-8 bytes.
                ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = instance.ClanData;
            // ClanData comes last as field 6. It uses the same nested framing as fields 1 to 3 and
            // delegates to the ClanSharedDataObject overload.
            if (clanData != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(clanData, writer);
                Write(clanData, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Deserializes an ActivateClanPerk result, filling the passed instance when one is given
        /// and creating a new object otherwise; the returned object is never null. Fields may
        /// arrive in any order and may repeat. A repeated nested field merges into the existing
        /// nested object, while a repeated scalar field keeps the last value read.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject instance, ProtoBuf.ProtoReader reader)
        {
            // Holds the decoded error between the switch and the assignment. It starts at the
            // enum's default and reaches instance only when field 4 is actually present.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError error = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError);
            int field;
            // ReadFieldHeader returns 0 when the current message or sub-item ends, which stops the
            // loop; any positive result is a field number.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                ProtoBuf.SubItemToken token;
                switch (field)
                {
                    case 1:
                        {
                            // The object is created lazily at the first field so that an instance
                            // supplied by the caller is reused. The same guard appears in every
                            // case and again after the switch.
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject();
                                // The new object is registered with the reader right after
                                // construction, before any of its fields are filled.
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            // Passing the current InventoryChanges lets the nested Read update it
                            // in place. Two field-1 occurrences in one message therefore merge
                            // into one object instead of the second replacing the first.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject current = instance.InventoryChanges;
                            // StartSubItem reads the length prefix and limits the reader to that
                            // many bytes, so the nested Read's loop stops at the end of the
                            // sub-message and not at the end of the whole stream. EndSubItem then
                            // restores the outer limit.
                            token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject read = Read(current, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = read;
                            // The null guard means an existing InventoryChanges value is never
                            // cleared by this step.
                            if (inventoryChanges != null) instance.InventoryChanges = inventoryChanges;
                        }
                        continue;
                    case 2:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            // QuestChanges merges the same way: the existing object, if any, is
                            // passed in and updated.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject current = instance.QuestChanges;
                            token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject read = Read(current, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = read;
                            if (questChanges != null) instance.QuestChanges = questChanges;
                        }
                        continue;
                    case 3:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            // SocialChanges follows the same merge rule for field 3.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject current = instance.SocialChanges;
                            token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject read = Read(current, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = read;
                            if (socialChanges != null) instance.SocialChanges = socialChanges;
                        }
                        continue;
                    case 4:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            // The wire numbers here are the contract with the writer: 0 None, 1
                            // NoClan, 2 PerkNotAvailable, 3 PerkAlreadyActive, 4 MissingBalancing,
                            // 5 NotEnoughCurrency. Renumbering one side alone breaks compatibility.
                            int number = reader.ReadInt32();
                            switch (number)
                            {
                                case 0:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.None;
                                    break;
                                case 1:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NoClan;
                                    break;
                                case 2:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkNotAvailable;
                                    break;
                                case 3:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkAlreadyActive;
                                    break;
                                case 4:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.MissingBalancing;
                                    break;
                                case 5:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughCurrency;
                                    break;
                                default:
                                    // An unknown number, for example 6, throws through the reader
                                    // instead of being stored as an undefined enum value.
                                    reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError), number);
                                    break;
                            }
                            // Every arm that does not throw assigns error, so this stores the
                            // value just decoded. If field 4 appears twice, the second value wins.
                            instance.Error = error;
                        }
                        continue;
                    case 5:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            string text = reader.ReadString();
                            // A null result leaves ErrorText unchanged, while an empty string on
                            // the wire still replaces it.
                            if (text != null) instance.ErrorText = text;
                        }
                        continue;
                    case 6:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            // ClanData merges like fields 1 to 3: any ClanSharedDataObject already
                            // on instance is passed in and updated.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject current = instance.ClanData;
                            token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject read = Read(current, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = read;
                            if (clanData != null) instance.ClanData = clanData;
                        }
                        continue;
                }
                // Reached only for field numbers outside 1 to 6. The object is still created, so a
                // message that holds only unknown fields yields a non-null result.
                if (instance == null)
                {
                    var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject();
                    ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }
                // SkipField consumes the unknown field according to its wire type, so messages
                // that carry extra fields can still be read without failing.
                reader.SkipField();
            }
            // An empty message never enters the loop, so this step creates the default object;
            // zero bytes of input still produce an object.
            if (instance == null)
            {
                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                instance = obj;
            }
            // Returns either the caller's instance, filled in place, or the object created above.
            return instance;
        }

        /// <summary>
        /// Uses the same layout as the ActivateClanPerk writer for fields 1, 2, 3, 5 and 6. Only
        /// field 4 differs: it carries a CreateClanRequestError.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject instance, ProtoBuf.ProtoWriter writer)
        {
            // The same exact-type rule applies: a subclass of CreateClanSharedDataObject raises
            // ThrowUnexpectedSubtype.
            if ((object)instance.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject)) ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject), instance.GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = instance.InventoryChanges;
            ProtoBuf.SubItemToken token;
            // InventoryChanges is written as field 1 only when non-null, framed as a
            // length-delimited sub-message.
            if (inventoryChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(inventoryChanges, writer);
                Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = instance.QuestChanges;
            if (questChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(questChanges, writer);
                Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = instance.SocialChanges;
            if (socialChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(socialChanges, writer);
                Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError error = instance.Error;
            // None is not written. For example, InvalidClanName is written as header byte 32
            // followed by the value 4.
            if (error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.None)
            {
                // The wire numbers are 0 None, 1 SameNameExists, 2 NotUnlockedClanCreation, 3 AlreadyInClan
                // and 4 InvalidClanName. They must match the reader's switch below.
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                switch (error)
                {
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.None:
                        ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.SameNameExists:
                        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotUnlockedClanCreation:
                        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.AlreadyInClan:
                        ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.InvalidClanName:
                        ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                        break;
                    default:
                        // An enum value without an arm here, such as a cast integer, stops
                        // serialization with an exception.
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, error);
                        break;
                }
            }
            string errorText = instance.ErrorText;
            if (errorText != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = instance.ClanData;
            // ClanData is written last as field 6 and framed like the other nested objects.
            if (clanData != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(clanData, writer);
                Write(clanData, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Mirrors the ActivateClanPerk reader: lazy creation, in-place merge of nested objects,
        /// last value wins for scalar fields, SkipField for unknown numbers, and a non-null result
        /// even for an empty message.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject instance, ProtoBuf.ProtoReader reader)
        {
            // Starts at the default value and is copied into instance only when field 4 is read.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError error = default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError);
            int field;
            // The loop ends when ReadFieldHeader returns 0 at the end of the message or sub-item.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                ProtoBuf.SubItemToken token;
                switch (field)
                {
                    case 1:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject current = instance.InventoryChanges;
                            token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject read = Read(current, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = read;
                            // The null guard leaves any existing InventoryChanges in place.
                            if (inventoryChanges != null) instance.InventoryChanges = inventoryChanges;
                        }
                        continue;
                    case 2:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject current = instance.QuestChanges;
                            token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject read = Read(current, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = read;
                            if (questChanges != null) instance.QuestChanges = questChanges;
                        }
                        continue;
                    case 3:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject current = instance.SocialChanges;
                            token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject read = Read(current, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = read;
                            if (socialChanges != null) instance.SocialChanges = socialChanges;
                        }
                        continue;
                    case 4:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            // The numbers must mirror the CreateClan writer: 0 through 4, with 4
                            // as InvalidClanName.
                            int number = reader.ReadInt32();
                            switch (number)
                            {
                                case 0:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.None;
                                    break;
                                case 1:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.SameNameExists;
                                    break;
                                case 2:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotUnlockedClanCreation;
                                    break;
                                case 3:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.AlreadyInClan;
                                    break;
                                case 4:
                                    error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.InvalidClanName;
                                    break;
                                default:
                                    // Any number outside 0 to 4, for example 5, throws instead of
                                    // producing an undefined CreateClanRequestError.
                                    reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError), number);
                                    break;
                            }
                            // Stores the decoded value. When field 4 is missing, this line is
                            // never reached and instance.Error stays as it was.
                            instance.Error = error;
                        }
                        continue;
                    case 5:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            string text = reader.ReadString();
                            // A null result from ReadString leaves ErrorText unchanged.
                            if (text != null) instance.ErrorText = text;
                        }
                        continue;
                    case 6:
                        {
                            if (instance == null)
                            {
                                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                                instance = obj;
                            }
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject current = instance.ClanData;
                            token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject read = Read(current, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = read;
                            // An existing ClanData is updated in place through the nested Read and
                            // is never cleared by a null result.
                            if (clanData != null) instance.ClanData = clanData;
                        }
                        continue;
                }
                // Unknown field numbers still trigger creation of the object, and the field is
                // then skipped.
                if (instance == null)
                {
                    var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject();
                    ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }
                reader.SkipField();
            }
            // Input with no fields still yields a new default CreateClanSharedDataObject.
            if (instance == null)
            {
                var obj = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject(obj, reader);
                instance = obj;
            }
            // Returns the filled caller instance or the newly created object, never null.
            return instance;
        }

        /// <summary>
        /// Writes an EditClan result with the same field numbers 1 to 6 as the other two writers.
        /// Field 4 holds an EditClanRequestError, whose switch maps ten members to wire numbers 0
        /// to 9.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject instance, ProtoBuf.ProtoWriter writer)
        {
            // Exact-type check: a subclass of EditClanSharedDataObject raises
            // ThrowUnexpectedSubtype instead of being written as the base type.
            if ((object)instance.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject)) ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject), instance.GetType());
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = instance.InventoryChanges;
            ProtoBuf.SubItemToken token;
            if (inventoryChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(inventoryChanges, writer);
                Write(inventoryChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // QuestChanges, field 2, is written only when non-null.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = instance.QuestChanges;
            if (questChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(questChanges, writer);
                Write(questChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = instance.SocialChanges;
            if (socialChanges != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(socialChanges, writer);
                Write(socialChanges, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError error = instance.Error;
            // The numbers in this switch belong to EditClanRequestError alone. Here 1 is
            // NotUnlockedClanCreation, while 1 means NoClan for ActivateClanPerk and
            // SameNameExists for CreateClan, so a code only has meaning together with its message
            // type. For example, MemberToEditNotInClan is written as header byte 32 followed by 7.
            if (error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.None)
            {
                // This numbering differs from the other two clan errors: NotRoleToChangeOtherRole is 6 here
                // but 2 in ActivateClanPerk and CreateClan, and 2 here is NotRoleToEdit. A
                // shared decoder cannot treat these codes as interchangeable.
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                switch (error)
                {
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.None:
                        ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotUnlockedClanCreation:
                        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToEdit:
                        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NoClan:
                        ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotMemberInClan:
                        ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                        break;
                    // InvalidLevelRange is 5, and after it come NotRoleToChangeOtherRole as 6, MemberToEditNotInClan
                    // as 7, UploadError as 8 and ServerError as 9. Any reader of this message must use the same mapping.
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.InvalidLevelRange:
                        ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToChangeOtherRole:
                        ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.MemberToEditNotInClan:
                        ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.UploadError:
                        ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ServerError:
                        ProtoBuf.ProtoWriter.WriteInt32(9, writer);
                        break;
                    default:
                        // A value without an arm here, such as an integer cast to the enum, stops
                        // serialization with an exception.
                        ProtoBuf.ProtoWriter.ThrowEnumException(writer, error);
                        break;
                }
            }
            string errorText = instance.ErrorText;
            // ErrorText is omitted only when null; an empty string is still written as field 5.
            if (errorText != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(errorText, writer);
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanSharedDataObject clanData = instance.ClanData;
            // ClanData is written last as field 6, framed as a length-delimited sub-message and
            // delegated to the ClanSharedDataObject overload.
            if (clanData != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(clanData, writer);
                Write(clanData, writer);
                // EndSubItem closes the field-6 region and completes its length prefix; it must
                // run before the writer moves on to anything else.
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
}
