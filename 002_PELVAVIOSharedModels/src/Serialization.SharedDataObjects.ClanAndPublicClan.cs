/*
 * Converts clan data to and from protobuf wire format with protobuf-net's low-level ProtoReader
 * and ProtoWriter: one method reads a full ClanSharedDataObject, and two methods write and read
 * the smaller PublicClanSharedDataObject. Each reader loops over field headers, creates its target
 * on the first field, and dispatches on the field number. Nested messages (banner, items, timers,
 * members, dictionary entries) are handed to the Read or Write overload for their type, between
 * StartSubItem and EndSubItem, which bound the nested message. The public-clan writer and reader
 * use the same field numbers 1 to 8, so output of one is input for the other.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Fills the given instance, or a new one when value is null, from the current message, and
        /// returns it; existing values are only overwritten by fields present in the stream.
        /// </summary>
        private static ClanSharedDataObject Read(ClanSharedDataObject value, ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                // The object is created only when the first field arrives; NoteObject registers
                // the new instance with the reader.
                if (value == null)
                {
                    value = new ClanSharedDataObject();
                    ProtoReader.NoteObject(value, reader);
                }

                string text;
                SubItemToken token;
                switch (fieldNumber)
                {
                    case 1:
                        text = reader.ReadString();
                        // Assigns only a non-null string, so a present UniqueId is never replaced
                        // by null.
                        if (text != null)
                        {
                            value.UniqueId = text;
                        }
                        break;
                    case 2:
                        text = reader.ReadString();
                        if (text != null)
                        {
                            value.Name = text;
                        }
                        break;
                    case 3:
                        text = reader.ReadString();
                        if (text != null)
                        {
                            value.Description = text;
                        }
                        break;
                    case 4:
                        // Scalars are read as varints; if a field number repeats, the last
                        // occurrence wins.
                        value.Level = reader.ReadInt32();
                        break;
                    case 5:
                        value.XpCurrentRelativ = reader.ReadInt32();
                        break;
                    case 6:
                        value.XpTotal = reader.ReadInt32();
                        break;
                    // Repeated field with one sub-message per entry: the do/while reads every
                    // consecutive field-7 entry in one pass, and TryReadFieldHeader stops at the
                    // first different field number. Items are appended to an existing list, not
                    // replacing it. For example, three field-7 entries in a row add three items to
                    // whatever PerkItems already held.
                    case 7:
                    {
                        List<BasicItemSharedDataObject> perkItems = value.PerkItems;
                        List<BasicItemSharedDataObject> existingPerkItems = perkItems;
                        if (perkItems == null)
                        {
                            perkItems = new List<BasicItemSharedDataObject>();
                        }
                        do
                        {
                            token = ProtoReader.StartSubItem(reader);
                            // Null is passed so each item is built as a new instance.
                            BasicItemSharedDataObject item = Read((BasicItemSharedDataObject)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            perkItems.Add(item);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // The list is assigned back only when the property was null; otherwise the
                        // items were already added in place.
                        if (existingPerkItems == null)
                        {
                            value.PerkItems = perkItems;
                        }
                        break;
                    }
                    case 8:
                        value.JoinLevel = reader.ReadInt32();
                        break;
                    case 9:
                    {
                        // Only 0 to 3 are accepted for ClanJoinType; a value such as 4 or -1
                        // throws instead of being cast.
                        int joinType = reader.ReadInt32();
                        if (joinType < 0 || joinType > 3)
                        {
                            reader.ThrowEnumException(typeof(ClanJoinType), joinType);
                        }
                        value.JoinType = (ClanJoinType)joinType;
                        break;
                    }
                    case 10:
                    {
                        // The current banner is passed in so the nested message merges into it;
                        // the result is assigned only when non-null.
                        ClanBanner currentBanner = value.Banner;
                        token = ProtoReader.StartSubItem(reader);
                        ClanBanner banner = Read(currentBanner, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (banner != null)
                        {
                            value.Banner = banner;
                        }
                        break;
                    }
                    case 11:
                        // Read as a signed 64-bit varint.
                        value.ClanCreationTimeStamp = reader.ReadInt64();
                        break;
                    case 12:
                    {
                        // Same append-in-place pattern as the perk items, for the timer list.
                        List<TimerSharedDataObject> timers = value.ClanPerkUsageTimers;
                        List<TimerSharedDataObject> existingTimers = timers;
                        if (timers == null)
                        {
                            timers = new List<TimerSharedDataObject>();
                        }
                        do
                        {
                            token = ProtoReader.StartSubItem(reader);
                            TimerSharedDataObject timer = Read((TimerSharedDataObject)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            timers.Add(timer);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        if (existingTimers == null)
                        {
                            value.ClanPerkUsageTimers = timers;
                        }
                        break;
                    }
                    case 13:
                    {
                        // Same append-in-place pattern, for the member list.
                        List<ClanMember> members = value.ClanMembers;
                        List<ClanMember> existingMembers = members;
                        if (members == null)
                        {
                            members = new List<ClanMember>();
                        }
                        do
                        {
                            token = ProtoReader.StartSubItem(reader);
                            ClanMember member = Read((ClanMember)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            members.Add(member);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        if (existingMembers == null)
                        {
                            value.ClanMembers = members;
                        }
                        break;
                    }
                    case 14:
                        // Read as a varint boolean.
                        value.IsFull = reader.ReadBoolean();
                        break;
                    case 15:
                        value.AverageLevel = reader.ReadInt32();
                        break;
                    case 16:
                        text = reader.ReadString();
                        if (text != null)
                        {
                            value.ChatRoomName = text;
                        }
                        break;
                    case 17:
                    {
                        // Each map entry arrives as its own field-17 sub-message holding a key and
                        // a value.
                        Dictionary<string, int> memberLevels = value.ClanMemberLevels;
                        Dictionary<string, int> existingMemberLevels = memberLevels;
                        if (memberLevels == null)
                        {
                            memberLevels = new Dictionary<string, int>();
                        }
                        do
                        {
                            token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<string, int> entry = Read(default(KeyValuePair<string, int>), reader);
                            ProtoReader.EndSubItem(token, reader);
                            ((ICollection<KeyValuePair<string, int>>)memberLevels).Add(entry);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        if (existingMemberLevels == null)
                        {
                            value.ClanMemberLevels = memberLevels;
                        }
                        break;
                    }
                    case 18:
                    {
                        // Same map-reading pattern as field 17, for the event points.
                        Dictionary<string, int> eventPoints = value.ClanEventPoints;
                        Dictionary<string, int> existingEventPoints = eventPoints;
                        if (eventPoints == null)
                        {
                            eventPoints = new Dictionary<string, int>();
                        }
                        do
                        {
                            token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<string, int> entry = Read(default(KeyValuePair<string, int>), reader);
                            ProtoReader.EndSubItem(token, reader);
                            ((ICollection<KeyValuePair<string, int>>)eventPoints).Add(entry);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        if (existingEventPoints == null)
                        {
                            value.ClanEventPoints = eventPoints;
                        }
                        break;
                    }
                    case 19:
                    {
                        // Map whose values are lists; each entry's list is decoded inside the
                        // KeyValuePair Read overload.
                        Dictionary<string, List<ClanEventTaskState>> finishedTasks = value.FinishedClanTask;
                        Dictionary<string, List<ClanEventTaskState>> existingFinishedTasks = finishedTasks;
                        if (finishedTasks == null)
                        {
                            finishedTasks = new Dictionary<string, List<ClanEventTaskState>>();
                        }
                        do
                        {
                            token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<string, List<ClanEventTaskState>> entry = Read(default(KeyValuePair<string, List<ClanEventTaskState>>), reader);
                            ProtoReader.EndSubItem(token, reader);
                            ((ICollection<KeyValuePair<string, List<ClanEventTaskState>>>)finishedTasks).Add(entry);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        if (existingFinishedTasks == null)
                        {
                            value.FinishedClanTask = finishedTasks;
                        }
                        break;
                    }
                    default:
                        // Unknown field numbers are skipped rather than rejected.
                        reader.SkipField();
                        break;
                }
            }
            // A message with no fields still yields a new empty instance, never null.
            if (value == null)
            {
                value = new ClanSharedDataObject();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }

        /// <summary>
        /// Emits fields in ascending order 1 to 8. Null references, zero integers and the zero join
        /// type are left out, so a reader keeps its constructor defaults for them.
        /// </summary>
        private static void Write(PublicClanSharedDataObject value, ProtoWriter writer)
        {
            // Only the exact type is accepted; a subclass instance throws instead of being written
            // with missing fields.
            if (value.GetType() != typeof(PublicClanSharedDataObject))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PublicClanSharedDataObject), value.GetType());
            }
            string id = value.ID;
            if (id != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(id, writer);
            }
            string name = value.Name;
            if (name != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            int level = value.Level;
            // A zero Level writes nothing; Level 5 writes header 3 followed by varint 5.
            if (level != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(level, writer);
            }
            int xpTotal = value.XPTotal;
            if (xpTotal != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(xpTotal, writer);
            }
            // MemberCount is written with field number 5, which the reader assigns back to
            // MemberCount.
            int memberCount = value.MemberCount;
            if (memberCount != 0)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt32(memberCount, writer);
            }
            ClanBanner banner = value.Banner;
            SubItemToken token;
            if (banner != null)
            {
                // Written length-delimited: StartSubItem and EndSubItem wrap the banner's own
                // fields with their byte length.
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                token = ProtoWriter.StartSubItem(banner, writer);
                Write(banner, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            ClanJoinType joinType = value.JoinType;
            // The enum value 0 is the default and is omitted; values outside 0 to 3 throw before
            // the value is written.
            if (joinType != default(ClanJoinType))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                int joinTypeValue = (int)joinType;
                if (joinTypeValue < 0 || joinTypeValue > 3)
                {
                    ProtoWriter.ThrowEnumException(writer, joinType);
                }
                ProtoWriter.WriteInt32(joinTypeValue, writer);
            }
            Dictionary<string, int> eventPoints = value.ClanEventPoints;
            // A null dictionary writes nothing; an empty one also writes nothing because the loop
            // has no entries.
            if (eventPoints != null)
            {
                foreach (KeyValuePair<string, int> entry in eventPoints)
                {
                    // Each entry is written as a separate field-8 sub-message, the repeated form
                    // that the reader's do/while consumes.
                    ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                    // Null is passed because a KeyValuePair is a struct and has no object to
                    // track.
                    token = ProtoWriter.StartSubItem(null, writer);
                    Write(entry, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }

        /// <summary>
        /// Mirrors the writer's field numbers 1 to 8, and accepts a null value or an existing
        /// instance to fill.
        /// </summary>
        private static PublicClanSharedDataObject Read(PublicClanSharedDataObject value, ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                if (value == null)
                {
                    value = new PublicClanSharedDataObject();
                    // As in the clan reader, the object is created and registered only on the
                    // first field.
                    ProtoReader.NoteObject(value, reader);
                }

                string text;
                SubItemToken token;
                switch (fieldNumber)
                {
                    case 1:
                        text = reader.ReadString();
                        // Assigns only a non-null string, so an existing ID is kept when null is
                        // read.
                        if (text != null)
                        {
                            value.ID = text;
                        }
                        break;
                    case 2:
                        text = reader.ReadString();
                        if (text != null)
                        {
                            value.Name = text;
                        }
                        break;
                    case 3:
                        // Fields 3 to 5 are plain varints that the writer omits when they are
                        // zero, so a missing field leaves the property at its default.
                        value.Level = reader.ReadInt32();
                        break;
                    case 4:
                        value.XPTotal = reader.ReadInt32();
                        break;
                    case 5:
                        value.MemberCount = reader.ReadInt32();
                        break;
                    case 6:
                    {
                        // Merges into the existing banner and assigns only a non-null result.
                        ClanBanner currentBanner = value.Banner;
                        token = ProtoReader.StartSubItem(reader);
                        ClanBanner banner = Read(currentBanner, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (banner != null)
                        {
                            value.Banner = banner;
                        }
                        break;
                    }
                    case 7:
                    {
                        int joinType = reader.ReadInt32();
                        // Same 0 to 3 range check as the writer, so a value the writer refuses is
                        // also refused here.
                        if (joinType < 0 || joinType > 3)
                        {
                            reader.ThrowEnumException(typeof(ClanJoinType), joinType);
                        }
                        value.JoinType = (ClanJoinType)joinType;
                        break;
                    }
                    case 8:
                    {
                        // Entries are appended to an existing dictionary, and a duplicate key
                        // throws through ICollection.Add.
                        Dictionary<string, int> eventPoints = value.ClanEventPoints;
                        Dictionary<string, int> existingEventPoints = eventPoints;
                        if (eventPoints == null)
                        {
                            eventPoints = new Dictionary<string, int>();
                        }
                        do
                        {
                            token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<string, int> entry = Read(default(KeyValuePair<string, int>), reader);
                            ProtoReader.EndSubItem(token, reader);
                            ((ICollection<KeyValuePair<string, int>>)eventPoints).Add(entry);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // Assigned back only when the property started as null.
                        if (existingEventPoints == null)
                        {
                            value.ClanEventPoints = eventPoints;
                        }
                        break;
                    }
                    default:
                        // Fields above 8 or not listed are skipped.
                        reader.SkipField();
                        break;
                }
            }
            // An empty message returns a new default instance.
            if (value == null)
            {
                value = new PublicClanSharedDataObject();
                ProtoReader.NoteObject(value, reader);
            }
            return value;
        }
    }
}
