/*
 * Converts two shared data objects, a mailbox message and a player's public profile, to and from
 * the protobuf binary format, using a static Write and Read pair for each type inside the
 * serializer model. Write emits fields in ascending field-number order, leaves out null references
 * and zero numbers, and passes nested objects (loot results, flocker, inventory, clan banner) to
 * their own Write overloads inside length-delimited sub-items. Read loops over field headers and
 * creates the target object on first need. It merges into an object the caller passes in, appends
 * to existing lists and skips field numbers it does not know. Each type's Write and Read must
 * agree on every field number and wire type, or data written by one cannot be read back by the
 * other.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes only the inner fields of a mailbox message. When the message is nested, the
        /// caller has already written the field header and opened the sub-item, and closes it after
        /// this returns.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject message, ProtoBuf.ProtoWriter writer)
        {
            // Compares the exact runtime type, so an instance of a derived class goes to
            // ThrowUnexpectedSubtype instead of being written as if it held only the base-class
            // fields.
            if (object.ReferenceEquals(message.GetType(), typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject)))
            {
                string uniqueId = message.UniqueId;
                // A null string writes nothing, while an empty string is still written as a
                // zero-length field: UniqueId "" becomes the bytes 0x0A 0x00, which are the tag
                // for field 1 with wire type String followed by length 0.
                if (uniqueId != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(uniqueId, writer);
                }
                string nameId = message.NameId;
                if (nameId != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(nameId, writer);
                }
                string senderId = message.SenderId;
                if (senderId != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(senderId, writer);
                }
                long receivedAt = message.ReceivedAt;
                // Zero is not written, so a ReceivedAt of 0 leaves no bytes at all, and a reader
                // keeps whatever value its target object already has. When written, field 4 as
                // Variant gives the tag byte 0x20, from (4 << 3) | 0.
                if (receivedAt != default(long))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                    // Variant encoding stores 7 bits per byte, so 150 becomes 0x96 0x01. A
                    // negative long always takes ten bytes because it is written in two's
                    // complement, not zigzag.
                    ProtoBuf.ProtoWriter.WriteInt64(receivedAt, writer);
                }
                long usedAt = message.UsedAt;
                if (usedAt != default(long))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt64(usedAt, writer);
                }
                long sentAt = message.SentAt;
                if (sentAt != default(long))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt64(sentAt, writer);
                }
                // Parameter1 follows the same null rule as the other strings and goes under field
                // 7, tag byte 0x3A.
                string parameter1 = message.Parameter1;
                if (parameter1 != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(parameter1, writer);
                }
                int parameter2 = message.Parameter2;
                // Parameter2 has the same zero-skip rule. As an int it is written as Variant, and
                // a negative value is sign-extended to the full ten bytes.
                if (parameter2 != default(int))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(parameter2, writer);
                }
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> loot = message.Loot;
                // A null Loot list and an empty one produce the same output, with no field 9 at
                // all, so a reader cannot tell them apart.
                if (loot != null)
                {
                    System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> lootList = loot;
                    System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>.Enumerator enumerator = lootList.GetEnumerator();
                    // Each loot item gets its own field-9 header with wire type String (tag byte
                    // 0x4A), so items are repeated entries rather than one packed block. This
                    // matches the do/while in Read that collects consecutive field-9 entries.
                    while (enumerator.MoveNext())
                    {
                        PELVAVIO.Shared.vLatest.Generic.LootDropResult lootItem = enumerator.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
                        // StartSubItem must come right after the header. The token it returns goes
                        // to EndSubItem, which closes the block and fixes its length prefix, and a
                        // missing or mismatched EndSubItem would break the framing of every later
                        // field.
                        ProtoBuf.SubItemToken lootToken = ProtoBuf.ProtoWriter.StartSubItem(lootItem, writer);

                        // Recurses into the LootDropResult overload, which writes that item's own
                        // fields inside the sub-item that is now open.
                        Write(lootItem, writer);

                        ProtoBuf.ProtoWriter.EndSubItem(lootToken, writer);
                    }
                }
                PELVAVIO.Shared.vLatest.Generic.LootDropResult friendshipXP = message.FriendshipXPOnReceive;
                // FriendshipXPOnReceive is one nested LootDropResult under field 10 (tag byte
                // 0x52). It is written only when not null, with the same header, start, write, end
                // order as a loot item.
                if (friendshipXP != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken friendshipToken = ProtoBuf.ProtoWriter.StartSubItem(friendshipXP, writer);

                    Write(friendshipXP, writer);

                    ProtoBuf.ProtoWriter.EndSubItem(friendshipToken, writer);
                }
                PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject flocker = message.Flocker;
                // Flocker goes under field 11 (tag byte 0x5A) with the same sub-item framing, and
                // a null Flocker writes nothing.
                if (flocker != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken flockerToken = ProtoBuf.ProtoWriter.StartSubItem(flocker, writer);

                    Write(flocker, writer);

                    ProtoBuf.ProtoWriter.EndSubItem(flockerToken, writer);
                }
            }
            else
            {
                // The type check comes before any field is written, so no bytes of a derived-class
                // instance reach the writer before this is reached.
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject), message.GetType());
            }
        }

        /// <summary>
        /// Decodes fields into the given message, or into a new instance when it is null, and
        /// returns that instance. With an existing object this merges: scalars present in the input
        /// overwrite, nested objects are read into their current instance, and loot items are
        /// appended. The loop ends when ReadFieldHeader returns 0, at the end of the current
        /// sub-item or stream.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject message, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;

            // Each case must consume exactly its own field's payload before continue, or the next
            // ReadFieldHeader would take payload bytes for a header.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            // This check is repeated in every case so the object is created only
                            // once some field arrives. NoteObject registers the new instance with
                            // the reader right after construction, before any nested read runs.
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            string value = reader.ReadString();
                            // If field 1 appears more than once, each later value overwrites the
                            // earlier one, so the last one wins, as protobuf expects for scalar
                            // fields.
                            if (value != null) message.UniqueId = value;
                            continue;
                        }
                    case 2:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            string value = reader.ReadString();
                            // NameId, SenderId and Parameter1 follow the same last-value-wins rule
                            // under fields 2, 3 and 7.
                            if (value != null) message.NameId = value;
                            continue;
                        }
                    case 3:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) message.SenderId = value;
                            continue;
                        }
                    case 4:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            long value = reader.ReadInt64();
                            // The value is assigned without a zero check. An explicit 0 on the
                            // wire would overwrite an existing ReceivedAt even though Write never
                            // emits one.
                            message.ReceivedAt = value;
                            continue;
                        }
                    case 5:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            long value = reader.ReadInt64();
                            // UsedAt under field 5 and SentAt under field 6 use the same
                            // unconditional Variant assignment.
                            message.UsedAt = value;
                            continue;
                        }
                    case 6:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            long value = reader.ReadInt64();
                            message.SentAt = value;
                            continue;
                        }
                    case 7:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) message.Parameter1 = value;
                            continue;
                        }
                    case 8:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            int value = reader.ReadInt32();
                            // Parameter2 is read as a 32-bit Variant and always assigned, so the
                            // last field-8 entry in the input decides the value.
                            message.Parameter2 = value;
                            continue;
                        }
                    case 9:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            // The first reference is kept so the code can tell afterwards whether
                            // a new list was made. An existing list is appended to, not replaced:
                            // a message whose Loot already holds 2 items, read from input with 3
                            // field-9 entries, ends with 5.
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> list = message.Loot, original = list;
                            if (list == null)
                            {
                                list = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
                            }
                            // listField is 9 here. TryReadFieldHeader consumes the next header
                            // only if it is field 9 again, so a run of consecutive entries is read
                            // in one pass. A field-9 entry that comes after some other field
                            // re-enters case 9 and appends to the same list.
                            int listField = reader.FieldNumber;
                            do
                            {
                                PELVAVIO.Shared.vLatest.Generic.LootDropResult item;
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);

                                // Passes null so each element is read as a new object rather than
                                // merged into an element read earlier.
                                item = Read((PELVAVIO.Shared.vLatest.Generic.LootDropResult)null, reader);

                                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                // The element is appended exactly as the nested Read returned it,
                                // and the order of the input is kept.
                                list.Add(item);
                            } while (reader.TryReadFieldHeader(listField));
                            // The setter runs only when this case created the list. An existing
                            // list was already changed in place and needs no assignment.
                            if ((object)original != (object)list) message.Loot = list;
                            continue;
                        }
                    case 10:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            // Passes the current FriendshipXPOnReceive into the nested Read, so a
                            // repeated field 10, or a value already on the object, is merged into
                            // instead of replaced.
                            PELVAVIO.Shared.vLatest.Generic.LootDropResult item = message.FriendshipXPOnReceive;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);

                            item = Read(item, reader);

                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            // The guard keeps the existing value if the nested Read returns null.
                            if (item != null) message.FriendshipXPOnReceive = item;
                            continue;
                        }
                    case 11:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            // Flocker is merged the same way: a second field 11 reads into the
                            // instance made by the first.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject item = message.Flocker;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);

                            item = Read(item, reader);

                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (item != null) message.Flocker = item;
                            continue;
                        }
                    default:
                        {
                            if ((object)message == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                message = created;
                            }
                            // An unknown field number is skipped according to its wire type, so
                            // input carrying extra fields still reads. The object is still
                            // created, so input made only of unknown fields returns an instance.
                            reader.SkipField();
                            continue;
                        }
                }
            // Covers input with no fields at all, such as a mailbox message nested with length 0:
            // the loop never runs, yet the caller gets a new object instead of null.
            if ((object)message == null)
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.MailboxMessageSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                message = created;
            }
            return message;
        }

        /// <summary>
        /// Writes the inner fields of a public player profile, numbered 1 to 14. It uses the same
        /// null and zero omission and the same sub-item framing as the mailbox message writer.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject player, ProtoBuf.ProtoWriter writer)
        {
            if (object.ReferenceEquals(player.GetType(), typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject)))
            {
                string socialId = player.SocialId;
                if (socialId != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(socialId, writer);
                }
                // PublicInventory is nested under field 2 (tag byte 0x12). Its own Write runs
                // inside the length-delimited block opened here.
                PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject publicInventory = player.PublicInventory;
                if (publicInventory != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken inventoryToken = ProtoBuf.ProtoWriter.StartSubItem(publicInventory, writer);

                    Write(publicInventory, writer);

                    ProtoBuf.ProtoWriter.EndSubItem(inventoryToken, writer);
                }
                string socialPlayerName = player.SocialPlayerName;
                if (socialPlayerName != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(socialPlayerName, writer);
                }
                string externalSocialId = player.ExternalSocialId;
                if (externalSocialId != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(externalSocialId, writer);
                }
                string internalAvatarName = player.InternalAvatarName;
                if (internalAvatarName != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(internalAvatarName, writer);
                }
                string countryFlagAssetId = player.CountryFlagAssetId;
                if (countryFlagAssetId != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(countryFlagAssetId, writer);
                }
                // LastProfilesaveTime goes under field 7 (tag byte 0x38) and is omitted when 0.
                long lastProfileSaveTime = player.LastProfilesaveTime;
                if (lastProfileSaveTime != default(long))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt64(lastProfileSaveTime, writer);
                }
                System.Collections.Generic.List<int> selectedFlockers = player.SelectedFlockers;
                // SelectedFlockers is written unpacked, with each id carrying its own field-8
                // header. For [3, 300] the bytes are 0x40 0x03 0x40 0xAC 0x02. A null list and an
                // empty one both write nothing.
                if (selectedFlockers != null)
                {
                    System.Collections.Generic.List<int> flockerList = selectedFlockers;
                    System.Collections.Generic.List<int>.Enumerator enumerator = flockerList.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        int flockerId = enumerator.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                        ProtoBuf.ProtoWriter.WriteInt32(flockerId, writer);
                    }
                }
                // ClanID goes under field 9 (tag byte 0x4A) and is omitted only when null, so an
                // empty id is still sent.
                string clanId = player.ClanID;
                if (clanId != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(clanId, writer);
                }
                PELVAVIO.Shared.vLatest.Generic.ClanBanner banner = player.Banner;
                // Banner is a nested ClanBanner under field 10, framed as a sub-item like
                // PublicInventory.
                if (banner != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken bannerToken = ProtoBuf.ProtoWriter.StartSubItem(banner, writer);

                    Write(banner, writer);

                    ProtoBuf.ProtoWriter.EndSubItem(bannerToken, writer);
                }
                int level = player.Level;
                // A Level of 0 is not written, so on the wire it cannot be told apart from a
                // missing level. CurrentLeagueScore below follows the same rule.
                if (level != default(int))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(level, writer);
                }
                string selectedAvatarFrame = player.SelectedAvatarFrame;
                if (selectedAvatarFrame != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(selectedAvatarFrame, writer);
                }
                int currentLeagueScore = player.CurrentLeagueScore;
                if (currentLeagueScore != default(int))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(currentLeagueScore, writer);
                }
                string currentLeagueId = player.CurrentLeagueID;
                // CurrentLeagueID is the last field, 14 (tag byte 0x72).
                if (currentLeagueId != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(currentLeagueId, writer);
                }
            }
            else
            {
                // Reached only for a derived-class instance. Because the check comes first, none
                // of its fields have been written.
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject), player.GetType());
            }
        }

        /// <summary>
        /// Decodes a public player into the given instance, or a new one when null, with the same
        /// merge rules as the mailbox message Read. It also accepts SelectedFlockers in either
        /// packed or unpacked form.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject player, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;

            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) player.SocialId = value;
                            continue;
                        }
                    case 2:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            // Passes the current PublicInventory to the nested Read, so existing
                            // inventory data is merged into rather than discarded.
                            PELVAVIO.Shared.vLatest.SharedDataObjects.InventorySharedDataObject value = player.PublicInventory;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            value = Read(value, reader);

                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            // The guard keeps the current inventory if the nested Read returns
                            // null.
                            if (value != null) player.PublicInventory = value;
                            continue;
                        }
                    case 3:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) player.SocialPlayerName = value;
                            continue;
                        }
                    case 4:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) player.ExternalSocialId = value;
                            continue;
                        }
                    case 5:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) player.InternalAvatarName = value;
                            continue;
                        }
                    case 6:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) player.CountryFlagAssetId = value;
                            continue;
                        }
                    case 7:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            long value = reader.ReadInt64();
                            player.LastProfilesaveTime = value;
                            continue;
                        }
                    case 8:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            // As with Loot, ids are appended to any list the player already holds.
                            // A new list is made only when SelectedFlockers is null.
                            System.Collections.Generic.List<int> list = player.SelectedFlockers, original = list;
                            if (list == null)
                            {
                                list = new System.Collections.Generic.List<int>();
                            }
                            // Both protobuf encodings of a repeated int are accepted. Packed
                            // arrives as wire type String and unpacked as Variant, so Write's
                            // unpacked output and packed input from another writer both decode.
                            switch (reader.WireType)
                            {
                                case ProtoBuf.WireType.String:
                                    {
                                        // Packed example: [3, 300] arrives as 0x42 0x03 0x03 0xAC
                                        // 0x02, that is, the field-8 String header, a length of 3,
                                        // then two varints. HasSubValue stays true while bytes
                                        // remain in that block.
                                        ProtoBuf.SubItemToken packedToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                                        {
                                            list.Add(reader.ReadInt32());
                                            continue;
                                        }
                                        ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
                                        break;
                                    }
                                default:
                                    {
                                        // Unpacked example: 0x40 0x03 0x40 0xAC 0x02. The first
                                        // value is read here, and TryReadFieldHeader pulls each
                                        // directly following field-8 header until another field
                                        // appears.
                                        int listField = reader.FieldNumber;
                                        do
                                        {
                                            list.Add(reader.ReadInt32());
                                        } while (reader.TryReadFieldHeader(listField));
                                        break;
                                    }
                            }
                            // The setter runs only for a newly created list. An existing one was
                            // filled in place.
                            if ((object)original != (object)list) player.SelectedFlockers = list;
                            continue;
                        }
                    case 9:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) player.ClanID = value;
                            continue;
                        }
                    case 10:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            PELVAVIO.Shared.vLatest.Generic.ClanBanner value = player.Banner;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Banner is merged into its current instance in the same way as
                            // PublicInventory, and kept if the nested Read returns null.
                            value = Read(value, reader);

                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (value != null) player.Banner = value;
                            continue;
                        }
                    case 11:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            int value = reader.ReadInt32();
                            // Level is assigned even when it is 0, so the last field-11 entry
                            // wins. CurrentLeagueScore under field 13 behaves the same way.
                            player.Level = value;
                            continue;
                        }
                    case 12:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) player.SelectedAvatarFrame = value;
                            continue;
                        }
                    case 13:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            int value = reader.ReadInt32();
                            player.CurrentLeagueScore = value;
                            continue;
                        }
                    case 14:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            string value = reader.ReadString();
                            if (value != null) player.CurrentLeagueID = value;
                            continue;
                        }
                    default:
                        {
                            if ((object)player == null)
                            {
                                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                player = created;
                            }
                            // Skips any field number outside 1 to 14 by its wire type, after
                            // making sure an instance exists.
                            reader.SkipField();
                            continue;
                        }
                }
            // Input with no fields still returns a new player rather than null, so callers and the
            // nested case-2 style merges always get an object back.
            if ((object)player == null)
            {
                PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject created = new PELVAVIO.Shared.vLatest.SharedDataObjects.PublicPlayerSharedDataObject();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                player = created;
            }
            return player;
        }
    }
}
