/*
 * Converts a set of shared data objects to and from the protobuf wire format using protobuf-net's
 * low-level ProtoWriter and ProtoReader, as static Write and Read overloads on the partial
 * Serialization type model. Each Write first refuses any instance whose runtime type is a
 * subclass. It then emits every non-null or non-default property under a fixed field number, and
 * writes nested objects and list elements as length-delimited sub-items through the matching Write
 * overload. Each Read loops over field headers until the current message or sub-item ends. It
 * creates and registers the target object on first need, appends list items onto any existing
 * list, and skips unrecognised field numbers. A sub-item must always be bracketed by a
 * StartSubItem/EndSubItem pair using the returned token, in the same order on both sides.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes a daily-login object as fields 1 to 8. Strings and lists are left out when null,
        /// and numbers are left out when zero, so a zero Progression or a zero StartDate produces
        /// no bytes at all. A reader then sees the field as absent and keeps whatever value the
        /// freshly constructed object holds.
        /// </summary>
        private static void Write(DailyLoginSharedDataObject obj, ProtoBuf.ProtoWriter dest)
        {
            // The comparison is on the exact runtime type, so a derived instance is routed to
            // ThrowUnexpectedSubtype instead of being written. Writing it here would drop any
            // members the subclass adds.
            var actual = obj.GetType();
            if (actual != typeof(DailyLoginSharedDataObject))
            {
                ThrowUnexpectedSubtype(typeof(DailyLoginSharedDataObject), actual);
            }
            // A null NameId writes nothing. An empty string is still written as a length-prefixed
            // string of length zero.
            if (obj.NameId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(obj.NameId, dest);
            }
            // Every LootDropResult becomes its own field-2 record rather than one combined block.
            // An empty list therefore writes no bytes and reads back exactly like a null list.
            if (obj.DailyLoot != null)
            {
                var tmp0 = obj.DailyLoot;
                foreach (var elem in tmp0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                    // StartSubItem reserves room for the length prefix and returns a token.
                    // EndSubItem must receive that same token after the nested write so the real
                    // length can be filled in. Nesting these calls out of order corrupts the
                    // framing of the outer message.
                    var token = ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
                    // This resolves to the Write overload for the element type, so each loot entry
                    // is encoded by its own field layout inside the sub-item.
                    Write(elem, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            // The dates are stored as 64-bit varints and are omitted when they are 0. By protobuf
            // varint rules, a negative value would take the full ten bytes.
            if (obj.StartDate != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(obj.StartDate, dest);
            }
            if (obj.EndDate != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(obj.EndDate, dest);
            }
            if (obj.LastClaimDate != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(obj.LastClaimDate, dest);
            }
            if (obj.LastClaimDateVideoAd != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(obj.LastClaimDateVideoAd, dest);
            }
            // Progression is written as an int32 varint and is only emitted when it is non-zero.
            if (obj.Progression != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(obj.Progression, dest);
            }
            // The days are written unpacked: each integer gets its own field-8 header. For
            // example, days [3, 7] become two header-plus-varint pairs. The matching Read accepts
            // both this form and the packed form.
            if (obj.SpecialLootDays != null)
            {
                var tmp0 = obj.SpecialLootDays;
                foreach (var elem in tmp0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(elem, dest);
                }
            }
        }
        /// <summary>
        /// Reads a daily-login object from the current message or sub-item. obj may be null or an
        /// existing instance to merge into, and the method returns the instance it filled. Fields
        /// missing from the stream leave the target's current values untouched.
        /// </summary>
        private static DailyLoginSharedDataObject Read(DailyLoginSharedDataObject obj, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 once the end of the message or of the enclosing sub-item
            // is reached, which ends the loop.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            // The object is only created when the first field arrives. It is
                            // registered through NoteObject before any property is set, so the
                            // reader knows about the instance while its fields are being filled.
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadString();
                            // A null result leaves any existing NameId in place instead of
                            // clearing it.
                            if (tmp0 != null)
                                obj.NameId = tmp0;
                        }
                        continue;
                    case 2:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
                            }
                            // tmp101 remembers the list the object already had, so the code can
                            // later tell whether a new list was created.
                            var tmp100 = obj.DailyLoot;
                            var tmp101 = tmp100;
                            // If the object already holds a list, new items are appended to it.
                            // For example, an object holding 2 loot entries that reads 3 field-2
                            // records ends with 5.
                            if (tmp100 == null) tmp100 = new List<LootDropResult>();
                            // The field number is captured so the loop below can keep consuming
                            // records for the same field.
                            var fieldNumber102 = source.FieldNumber;
                            do
                            {
                                var tmp103 = tmp100;
                                var token = ProtoBuf.ProtoReader.StartSubItem(source);
                                // Each element starts from default, so every record builds a fresh
                                // LootDropResult rather than merging into a previous one.
                                var tmp104 = Read(default(LootDropResult), source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp103.Add(tmp104);
                            }
                            while (source.TryReadFieldHeader(fieldNumber102));
                            // If the existing list was reused, its items were added in place and
                            // nothing needs reassigning, so tmp101 becomes null. Only a newly
                            // created list is assigned to the property.
                            tmp101 = ReferenceEquals(tmp101, tmp100) ? null : tmp100;
                            if (tmp101 != null) obj.DailyLoot = tmp101;
                        }
                        continue;
                    case 3:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
                            }
                            // The value read replaces the property outright; a repeated field 3
                            // leaves the last value read.
                            var tmp0 = source.ReadInt64();
                            obj.StartDate = tmp0;
                        }
                        continue;
                    case 4:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt64();
                            obj.EndDate = tmp0;
                        }
                        continue;
                    case 5:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt64();
                            obj.LastClaimDate = tmp0;
                        }
                        continue;
                    case 6:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt64();
                            obj.LastClaimDateVideoAd = tmp0;
                        }
                        continue;
                    case 7:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
                            }
                            // A repeated field 7 overwrites Progression with each value read, so
                            // the last one wins.
                            var tmp0 = source.ReadInt32();
                            obj.Progression = tmp0;
                        }
                        continue;
                    case 8:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
                            }
                            var tmp100 = obj.SpecialLootDays;
                            var tmp101 = tmp100;
                            if (tmp100 == null) tmp100 = new List<int>();
                            // The wire type tells the two encodings apart. A varint header means
                            // one unpacked value per header. A length-delimited header means a
                            // packed block holding several varints, such as [3, 7] under one
                            // header followed by a byte length.
                            if (source.WireType != ProtoBuf.WireType.String)
                            {
                                var fieldNumber102 = source.FieldNumber;
                                do
                                {
                                    // Adjacent unpacked field-8 values are gathered in one pass,
                                    // the same way as the loot records.
                                    tmp100.Add(source.ReadInt32());
                                }
                                while (source.TryReadFieldHeader(fieldNumber102));
                            }
                            else
                            {
                                var token = ProtoBuf.ProtoReader.StartSubItem(source);
                                // HasSubValue keeps returning true until the packed block's length
                                // is used up. Each varint inside the block becomes one more day in
                                // the list.
                                while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                                    tmp100.Add(source.ReadInt32()
                                );
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }
                            // As with the loot list, only a newly created list is stored back. A
                            // reused list already holds the appended values.
                            tmp101 = ReferenceEquals(tmp101, tmp100) ? null : tmp100;
                            if (tmp101 != null) obj.SpecialLootDays = tmp101;
                        }
                        continue;
                }
                // Unknown field numbers still cause the object to be created and registered, so a
                // message made up only of unrecognised fields returns a non-null object.
                if (obj == null)
                {
                    ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
                }
                // SkipField consumes the unknown field's payload according to its wire type, so
                // reading can continue at the next header.
                source.SkipField();
            }
            // An empty message reaches this point with obj still null. The method then returns a
            // new default object rather than null.
            if (obj == null)
            {
                ProtoBuf.ProtoReader.NoteObject(obj = new DailyLoginSharedDataObject(), source);
            }
            return obj;
        }
        /// <summary>
        /// Writes an event-environment object as four string fields, numbered 1 to 4, each omitted
        /// when null.
        /// </summary>
        private static void Write(EventEnvironmentSharedDataObject obj, ProtoBuf.ProtoWriter dest)
        {
            // As with the other Write overloads, any subclass instance is routed to
            // ThrowUnexpectedSubtype instead of being written.
            var actual = obj.GetType();
            if (actual != typeof(EventEnvironmentSharedDataObject))
            {
                ThrowUnexpectedSubtype(typeof(EventEnvironmentSharedDataObject), actual);
            }
            if (obj.JoinedEventSetupNameId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(obj.JoinedEventSetupNameId, dest);
            }
            if (obj.EventOwnGroupId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(obj.EventOwnGroupId, dest);
            }
            if (obj.EventOtherGroupId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(obj.EventOtherGroupId, dest);
            }
            if (obj.CurrentEventQuestsAssociatedEventId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(obj.CurrentEventQuestsAssociatedEventId, dest);
            }
        }
        /// <summary>
        /// Reads an event-environment object, creating it lazily on the first field. It accepts the
        /// four string fields in any order and any number of times, with the last non-null value
        /// winning.
        /// </summary>
        private static EventEnvironmentSharedDataObject Read(EventEnvironmentSharedDataObject obj, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new EventEnvironmentSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadString();
                            // Null strings are ignored, so a value already present on a supplied
                            // instance survives.
                            if (tmp0 != null)
                                obj.JoinedEventSetupNameId = tmp0;
                        }
                        continue;
                    case 2:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new EventEnvironmentSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadString();
                            if (tmp0 != null)
                                obj.EventOwnGroupId = tmp0;
                        }
                        continue;
                    case 3:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new EventEnvironmentSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadString();
                            if (tmp0 != null)
                                obj.EventOtherGroupId = tmp0;
                        }
                        continue;
                    case 4:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new EventEnvironmentSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadString();
                            if (tmp0 != null)
                                obj.CurrentEventQuestsAssociatedEventId = tmp0;
                        }
                        continue;
                }
                // Unrecognised fields still force creation of the object before SkipField discards
                // their bytes.
                if (obj == null)
                {
                    ProtoBuf.ProtoReader.NoteObject(obj = new EventEnvironmentSharedDataObject(), source);
                }
                source.SkipField();
            }
            // A message with no fields still yields a new, registered instance rather than null.
            if (obj == null)
            {
                ProtoBuf.ProtoReader.NoteObject(obj = new EventEnvironmentSharedDataObject(), source);
            }
            return obj;
        }
        /// <summary>
        /// Writes a flocker object as fields 1 to 11: one string, eight int32 varints and three
        /// booleans. Zero integers and false flags are left out, so a default-valued object writes
        /// only its NameId, if that is set.
        /// </summary>
        private static void Write(FlockerSharedDataObject obj, ProtoBuf.ProtoWriter dest)
        {
            var actual = obj.GetType();
            if (actual != typeof(FlockerSharedDataObject))
            {
                ThrowUnexpectedSubtype(typeof(FlockerSharedDataObject), actual);
            }
            if (obj.NameId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(obj.NameId, dest);
            }
            // int32 values are written as plain varints, not zigzag. Under protobuf rules, a
            // negative Value or Level therefore takes ten bytes.
            if (obj.Value != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(obj.Value, dest);
            }
            if (obj.Level != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(obj.Level, dest);
            }
            if (obj.UniqueId != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(obj.UniqueId, dest);
            }
            // Booleans are only written when true. On reading, an absent flag leaves the target's
            // current value, which is false on a freshly created object.
            if (obj.IsNew != default(bool))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(obj.IsNew, dest);
            }
            if (obj.IsShinyExp != default(bool))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(obj.IsShinyExp, dest);
            }
            if (obj.IsShinyGold != default(bool))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(obj.IsShinyGold, dest);
            }
            if (obj.Experience != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(obj.Experience, dest);
            }
            if (obj.PrestigeLevel != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(obj.PrestigeLevel, dest);
            }
            if (obj.PrestigeExperience != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(obj.PrestigeExperience, dest);
            }
            if (obj.SkillLevel != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(obj.SkillLevel, dest);
            }
        }
        /// <summary>
        /// Reads a flocker object field by field, creating it on first need. Each scalar field read
        /// overwrites the property, so a repeated field number keeps the last value.
        /// </summary>
        private static FlockerSharedDataObject Read(FlockerSharedDataObject obj, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadString();
                            if (tmp0 != null)
                                obj.NameId = tmp0;
                        }
                        continue;
                    case 2:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt32();
                            obj.Value = tmp0;
                        }
                        continue;
                    case 3:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt32();
                            obj.Level = tmp0;
                        }
                        continue;
                    case 4:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt32();
                            obj.UniqueId = tmp0;
                        }
                        continue;
                    case 5:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            // ReadBoolean consumes a varint for the flag; the writer only ever
                            // sends the true case.
                            var tmp0 = source.ReadBoolean();
                            obj.IsNew = tmp0;
                        }
                        continue;
                    case 6:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadBoolean();
                            obj.IsShinyExp = tmp0;
                        }
                        continue;
                    case 7:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadBoolean();
                            obj.IsShinyGold = tmp0;
                        }
                        continue;
                    case 8:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt32();
                            obj.Experience = tmp0;
                        }
                        continue;
                    case 9:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt32();
                            obj.PrestigeLevel = tmp0;
                        }
                        continue;
                    case 10:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt32();
                            obj.PrestigeExperience = tmp0;
                        }
                        continue;
                    case 11:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadInt32();
                            obj.SkillLevel = tmp0;
                        }
                        continue;
                }
                // Field numbers outside 1 to 11 are skipped after making sure the object exists,
                // so unknown data does not stop the read.
                if (obj == null)
                {
                    ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
                }
                source.SkipField();
            }
            // With no fields in the message, a fresh registered instance is returned so callers
            // never get null from this method.
            if (obj == null)
            {
                ProtoBuf.ProtoReader.NoteObject(obj = new FlockerSharedDataObject(), source);
            }
            return obj;
        }
        /// <summary>
        /// Writes a gacha request: the profile as a nested field-1 sub-message, then the table name
        /// and the access token as string fields 2 and 3. Each of these is left out when null.
        /// </summary>
        private static void Write(GachaRequestSharedDataObject obj, ProtoBuf.ProtoWriter dest)
        {
            var actual = obj.GetType();
            if (actual != typeof(GachaRequestSharedDataObject))
            {
                ThrowUnexpectedSubtype(typeof(GachaRequestSharedDataObject), actual);
            }
            if (obj.Profile != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                // The profile is encoded by its own Write overload between the StartSubItem and
                // EndSubItem calls. That pair supplies the length prefix the reader uses to find
                // where the nested message ends.
                var tmp0 = obj.Profile;
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp0, dest);
                Write(tmp0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            if (obj.TableName != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(obj.TableName, dest);
            }
            if (obj.Level2AccessToken != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(obj.Level2AccessToken, dest);
            }
        }
        /// <summary>
        /// Reads a gacha request, filling the nested profile from field 1 and the two strings from
        /// fields 2 and 3. The object is created and registered lazily, as in the other Read
        /// methods.
        /// </summary>
        private static GachaRequestSharedDataObject Read(GachaRequestSharedDataObject obj, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new GachaRequestSharedDataObject(), source);
                            }
                            // The current Profile is passed into the nested Read so it merges into
                            // that instance. Where the property is null, the nested Read creates a
                            // fresh profile instead.
                            var tmp0 = obj.Profile;
                            // The sub-item token confines the nested Read to the profile's bytes.
                            // EndSubItem must follow with that token before the outer loop reads
                            // its next header.
                            var token = ProtoBuf.ProtoReader.StartSubItem(source);
                            var tmp1 = Read(tmp0, source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            tmp0 = tmp1;
                            // The result is stored back only when it is non-null.
                            if (tmp0 != null)
                                obj.Profile = tmp0;
                        }
                        continue;
                    case 2:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new GachaRequestSharedDataObject(), source);
                            }
                            var tmp0 = source.ReadString();
                            if (tmp0 != null)
                                obj.TableName = tmp0;
                        }
                        continue;
                    case 3:
                        {
                            if (obj == null)
                            {
                                ProtoBuf.ProtoReader.NoteObject(obj = new GachaRequestSharedDataObject(), source);
                            }
                            // The access token is read as an ordinary string and stored only when
                            // non-null.
                            var tmp0 = source.ReadString();
                            if (tmp0 != null)
                                obj.Level2AccessToken = tmp0;
                        }
                        continue;
                }
                // Unknown fields are skipped once the object exists, so newer fields in a message
                // do not break reading.
                if (obj == null)
                {
                    ProtoBuf.ProtoReader.NoteObject(obj = new GachaRequestSharedDataObject(), source);
                }
                source.SkipField();
            }
            if (obj == null)
            {
                ProtoBuf.ProtoReader.NoteObject(obj = new GachaRequestSharedDataObject(), source);
            }
            return obj;
        }
        /// <summary>
        /// Writes a gacha response: the updated profile as field 1 and the gacha result as field 2.
        /// Both are nested length-delimited sub-messages and are omitted when null.
        /// </summary>
        private static void Write(GachaResponseSharedDataObject obj, ProtoBuf.ProtoWriter dest)
        {
            var actual = obj.GetType();
            if (actual != typeof(GachaResponseSharedDataObject))
            {
                ThrowUnexpectedSubtype(typeof(GachaResponseSharedDataObject), actual);
            }
            if (obj.UpdatedProfile != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                var tmp0 = obj.UpdatedProfile;
                // Each nested object gets its own StartSubItem/EndSubItem pair. The profile's
                // length prefix is therefore completed before the gacha result begins.
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp0, dest);
                Write(tmp0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            if (obj.GachaResult != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                var tmp0 = obj.GachaResult;
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp0, dest);
                // The gacha result is encoded by the Write overload for its own type inside its
                // sub-item.
                Write(tmp0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
}
