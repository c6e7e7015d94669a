/*
 * Converts event, event setup and evolution progression balancing records to and from the protobuf
 * wire format, using protobuf-net's ProtoWriter and ProtoReader through private static overloads
 * on the partial Serialization type model. Each Write first requires the record's runtime type to
 * match exactly, then emits its fields in ascending number and leaves out null references and zero
 * numbers, so absent fields stand for defaults. Each Read loops over field headers and dispatches
 * on the field number. It creates and registers the target lazily on the first field, or at the
 * end for an empty message, and skips numbers it does not know. Nested entries go through other
 * Write and Read overloads on the same class, bracketed by sub-item tokens that frame each nested
 * message.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Writes the set fields of an event balancing record as a protobuf message body, in
        /// ascending field number from 1 to 16. Field 5 is never written. Null strings and
        /// collections, zero counts and zero enum values are left out, so after a round trip they
        /// come back as whatever the target record already holds, which is the default for a new
        /// instance. Any length prefix around this body comes from the caller's sub-item, not from
        /// this method.
        /// </summary>
        private static void Write(EventBalancingData record, ProtoWriter dest)
        {
            // This is an exact type comparison rather than an is-check, so an instance of a
            // derived type is rejected through ThrowUnexpectedSubtype instead of being written
            // with only its base fields. A null record fails on this GetType call with a
            // NullReferenceException, so callers must pass an instance.
            if (((object)record).GetType() != typeof(EventBalancingData))
            {
                ThrowUnexpectedSubtype(typeof(EventBalancingData), ((object)record).GetType());
            }
            // Wire type 2 is length-delimited. The tag byte for field 1 is (1 << 3) | 2 = 0x0A, so
            // a name of "abc" goes out as 0A 03 61 62 63. An empty string is not null, so it is
            // still written, with length 0.
            string nameId = record.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, (global::ProtoBuf.WireType)2, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            // Wire type 0 is varint. The tag for field 2 is (2 << 3) | 0 = 0x10, so objective
            // archetype 3 becomes the two bytes 10 03. The value is checked against 0 to 4 only
            // after the header has been written, so an out-of-range value throws with the header
            // already in the output.
            EventObjectiveArchetype objectiveArchetype = record.EventObjectiveArchetype;
            EventObjectiveArchetype objectiveValue;
            if (objectiveArchetype != 0)
            {
                ProtoWriter.WriteFieldHeader(2, (global::ProtoBuf.WireType)0, dest);
                objectiveValue = objectiveArchetype;
                if (objectiveValue == 0)
                {
                    ProtoWriter.WriteInt32(0, dest);
                }
                else if (objectiveValue == (EventObjectiveArchetype)1)
                {
                    ProtoWriter.WriteInt32(1, dest);
                }
                else if (objectiveValue == (EventObjectiveArchetype)2)
                {
                    ProtoWriter.WriteInt32(2, dest);
                }
                else if (objectiveValue == (EventObjectiveArchetype)3)
                {
                    ProtoWriter.WriteInt32(3, dest);
                }
                else if (objectiveValue == (EventObjectiveArchetype)4)
                {
                    ProtoWriter.WriteInt32(4, dest);
                }
                else
                {
                    ProtoWriter.ThrowEnumException(dest, (object)objectiveValue);
                }
            }
            EventScoreArchetype scoreArchetype = record.EventScoreArchetype;
            EventScoreArchetype scoreValue;
            // Same rule as the objective archetype: 0 is omitted, 1 to 4 are written, and anything
            // else throws.
            if (scoreArchetype != 0)
            {
                // The tag for field 3 is (3 << 3) | 0 = 0x18, so score archetype 2 is written as
                // 18 02.
                ProtoWriter.WriteFieldHeader(3, (global::ProtoBuf.WireType)0, dest);
                scoreValue = scoreArchetype;
                if (scoreValue == 0)
                {
                    ProtoWriter.WriteInt32(0, dest);
                }
                else if (scoreValue == (EventScoreArchetype)1)
                {
                    ProtoWriter.WriteInt32(1, dest);
                }
                else if (scoreValue == (EventScoreArchetype)2)
                {
                    ProtoWriter.WriteInt32(2, dest);
                }
                else if (scoreValue == (EventScoreArchetype)3)
                {
                    ProtoWriter.WriteInt32(3, dest);
                }
                else if (scoreValue == (EventScoreArchetype)4)
                {
                    ProtoWriter.WriteInt32(4, dest);
                }
                else
                {
                    // Throws for any score archetype outside 0 to 4.
                    ProtoWriter.ThrowEnumException(dest, (object)scoreValue);
                }
            }
            // Each dictionary entry becomes its own field-4 sub-message, so a map with three keys
            // yields three field-4 records. A null map and an empty map both write nothing, and
            // the reader cannot tell them apart. Entries go out in the dictionary's enumeration
            // order, which Dictionary does not promise to be insertion order.
            global::System.Collections.Generic.Dictionary<EventSpawnObjectType, int> spawnMaximumCounts = record.EventSpawnMaximumCounts;
            global::System.Collections.Generic.Dictionary<EventSpawnObjectType, int>.Enumerator spawnCountEnumerator;
            SubItemToken token;
            if (spawnMaximumCounts != null)
            {
                // The struct enumerator is disposed in finally, so the walk is closed even when a
                // nested Write throws, for example on an invalid enum inside a pair. Changing the
                // dictionary while this loop runs makes MoveNext throw.
                spawnCountEnumerator = spawnMaximumCounts.GetEnumerator();
                try
                {
                    while (spawnCountEnumerator.MoveNext())
                    {
                        global::System.Collections.Generic.KeyValuePair<EventSpawnObjectType, int> spawnCount = spawnCountEnumerator.Current;
                        ProtoWriter.WriteFieldHeader(4, (global::ProtoBuf.WireType)2, dest);
                        // StartSubItem opens a length-prefixed nested message and EndSubItem
                        // closes it once Write(spawnCount) has filled it. The two calls must pair
                        // up on the same token and in this order. The key/value pair is a struct,
                        // so null is passed in place of an instance, while the list loops below
                        // pass the element itself.
                        token = ProtoWriter.StartSubItem((object)null, dest);
                        Write(spawnCount, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
                finally
                {
                    spawnCountEnumerator.Dispose();
                }
            }
            // Spawn loot tables go out one field-6 sub-message per element, in list order. The
            // reader appends them in arrival order, so the list order survives a round trip.
            global::System.Collections.Generic.List<EventSpawnLootDropTable> spawnLootDropTables = record.EventSpawnLootDropTables;
            global::System.Collections.Generic.List<EventSpawnLootDropTable>.Enumerator spawnLootEnumerator;
            if (spawnLootDropTables != null)
            {
                spawnLootEnumerator = spawnLootDropTables.GetEnumerator();
                try
                {
                    while (spawnLootEnumerator.MoveNext())
                    {
                        EventSpawnLootDropTable spawnLootDropTable = spawnLootEnumerator.Current;
                        ProtoWriter.WriteFieldHeader(6, (global::ProtoBuf.WireType)2, dest);
                        // Here the element is handed to StartSubItem along with the writer, unlike
                        // the pair loops, which hand over null.
                        token = ProtoWriter.StartSubItem((object)spawnLootDropTable, dest);
                        Write(spawnLootDropTable, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
                finally
                {
                    spawnLootEnumerator.Dispose();
                }
            }
            global::System.Collections.Generic.List<KeyedLootDropTable> primaryLootTables = record.PrimaryEventLootTablesPerRank;
            global::System.Collections.Generic.List<KeyedLootDropTable>.Enumerator primaryEnumerator;
            global::System.Collections.Generic.List<KeyedLootDropTable> secondaryLootTables;
            global::System.Collections.Generic.List<KeyedLootDropTable>.Enumerator secondaryEnumerator;
            string locaBaseId;
            string assetBaseId;
            int ownRankingMaxMembers;
            int otherRankingMaxMembers;
            int eventPointObjectives;
            global::System.Collections.Generic.Dictionary<string, int> clanQuests;
            global::System.Collections.Generic.Dictionary<string, int>.Enumerator clanQuestEnumerator;
            int playersNeeded;
            string eventContentTag;
            // Primary and secondary per-rank tables use the same KeyedLootDropTable writer but
            // different field numbers, 7 and 8. The field number is the only thing that lets the
            // reader route each table back to the matching list, and element order is kept within
            // each list.
            if (primaryLootTables != null)
            {
                primaryEnumerator = primaryLootTables.GetEnumerator();
                try
                {
                    while (primaryEnumerator.MoveNext())
                    {
                        KeyedLootDropTable primaryLootTable = primaryEnumerator.Current;
                        ProtoWriter.WriteFieldHeader(7, (global::ProtoBuf.WireType)2, dest);
                        token = ProtoWriter.StartSubItem((object)primaryLootTable, dest);
                        Write(primaryLootTable, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
                finally
                {
                    primaryEnumerator.Dispose();
                }
            }
            // Field 8 mirrors field 7. Swapping the two numbers here without swapping them in Read
            // would exchange the primary and secondary lists after a round trip.
            secondaryLootTables = record.SecondaryEventLootTablesPerRank;
            if (secondaryLootTables != null)
            {
                secondaryEnumerator = secondaryLootTables.GetEnumerator();
                try
                {
                    while (secondaryEnumerator.MoveNext())
                    {
                        KeyedLootDropTable secondaryLootTable = secondaryEnumerator.Current;
                        ProtoWriter.WriteFieldHeader(8, (global::ProtoBuf.WireType)2, dest);
                        token = ProtoWriter.StartSubItem((object)secondaryLootTable, dest);
                        Write(secondaryLootTable, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
                finally
                {
                    secondaryEnumerator.Dispose();
                }
            }
            // Field 9 takes the tag (9 << 3) | 2 = 0x4A, and field 10 below takes 0x52. Each
            // string is written only when it is not null.
            locaBaseId = record.LocaBaseId;
            if (locaBaseId != null)
            {
                ProtoWriter.WriteFieldHeader(9, (global::ProtoBuf.WireType)2, dest);
                ProtoWriter.WriteString(locaBaseId, dest);
            }
            assetBaseId = record.AssetBaseId;
            if (assetBaseId != null)
            {
                ProtoWriter.WriteFieldHeader(10, (global::ProtoBuf.WireType)2, dest);
                ProtoWriter.WriteString(assetBaseId, dest);
            }
            // The three counts go out as varints under fields 11 to 13. For field 11 the tag is
            // (11 << 3) = 0x58, so a value of 50 is written as 58 32. A negative count is still
            // written, and it takes ten bytes, as protobuf encodes negative int32 varints. Only
            // zero is left out.
            ownRankingMaxMembers = record.OwnRankingMaxMembers;
            if (ownRankingMaxMembers != 0)
            {
                ProtoWriter.WriteFieldHeader(11, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt32(ownRankingMaxMembers, dest);
            }
            otherRankingMaxMembers = record.OtherRankingMaxMembers;
            if (otherRankingMaxMembers != 0)
            {
                ProtoWriter.WriteFieldHeader(12, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt32(otherRankingMaxMembers, dest);
            }
            eventPointObjectives = record.AmountOfEventPointObjectives;
            if (eventPointObjectives != 0)
            {
                ProtoWriter.WriteFieldHeader(13, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt32(eventPointObjectives, dest);
            }
            // Clan quests follow the same one-sub-message-per-entry pattern as the spawn maximum
            // counts, under field 14 with string keys. Duplicate keys cannot occur on this side,
            // because the dictionary holds at most one entry per key.
            clanQuests = record.ClanQuests;
            if (clanQuests != null)
            {
                clanQuestEnumerator = clanQuests.GetEnumerator();
                try
                {
                    while (clanQuestEnumerator.MoveNext())
                    {
                        global::System.Collections.Generic.KeyValuePair<string, int> clanQuest = clanQuestEnumerator.Current;
                        // Each entry sits in its own length-delimited field-14 record, so the
                        // reader gets one pair per StartSubItem and EndSubItem.
                        ProtoWriter.WriteFieldHeader(14, (global::ProtoBuf.WireType)2, dest);
                        token = ProtoWriter.StartSubItem((object)null, dest);
                        Write(clanQuest, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
                finally
                {
                    clanQuestEnumerator.Dispose();
                }
            }
            // For field 15 the tag is (15 << 3) = 0x78, still a single byte, and a value of 4 goes
            // out as 78 04.
            playersNeeded = record.PlayersNeededForTaskCompletions;
            if (playersNeeded != 0)
            {
                ProtoWriter.WriteFieldHeader(15, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt32(playersNeeded, dest);
            }
            // Field 16 is the first field whose tag needs two bytes: (16 << 3) | 2 = 130, which is
            // encoded as the varint 82 01 and followed by the string's length and bytes.
            eventContentTag = record.EventContentTag;
            if (eventContentTag != null)
            {
                ProtoWriter.WriteFieldHeader(16, (global::ProtoBuf.WireType)2, dest);
                ProtoWriter.WriteString(eventContentTag, dest);
            }
        }

        /// <summary>
        /// Reads an event balancing record from the current message, merging into obj when one is
        /// given and creating one otherwise. Scalar fields overwrite, while collection fields
        /// append to the list or dictionary the record already holds. Unknown numbers, including 5,
        /// are skipped, and the loop ends when ReadFieldHeader returns 0 at the end of the message
        /// or sub-item. Because the writer leaves out defaults, a merge keeps whatever non-default
        /// values obj already had for fields absent from the stream.
        /// </summary>
        private static EventBalancingData Read(EventBalancingData obj, ProtoReader source)
        {
            // These locals carry a decoded enum value from its switch to the property. They start
            // at 0 and are stored on the record only after the switch has accepted the number.
            EventObjectiveArchetype objectiveArchetype = (EventObjectiveArchetype)default;
            EventScoreArchetype scoreArchetype = (EventScoreArchetype)default;
            int num;
            // The nested not-equal checks are a dispatch on the field number. Every branch falls
            // through to the bottom and comes back to this loop for the next header, so fields may
            // arrive in any order.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                string text;
                if (num != 1)
                {
                    int number;
                    if (num != 2)
                    {
                        if (num != 3)
                        {
                            global::System.Collections.Generic.Dictionary<EventSpawnObjectType, int> spawnCounts;
                            global::System.Collections.Generic.KeyValuePair<EventSpawnObjectType, int> spawnCountEntry;
                            SubItemToken token;
                            if (num != 4)
                            {
                                global::System.Collections.Generic.List<EventSpawnLootDropTable> spawnLootTables;
                                if (num != 6)
                                {
                                    global::System.Collections.Generic.List<KeyedLootDropTable> lootTables, existingLootTables;
                                    if (num != 7)
                                    {
                                        if (num != 8)
                                        {
                                            if (num != 9)
                                            {
                                                if (num != 10)
                                                {
                                                    if (num != 11)
                                                    {
                                                        if (num != 12)
                                                        {
                                                            if (num != 13)
                                                            {
                                                                global::System.Collections.Generic.Dictionary<string, int> clanQuests;
                                                                global::System.Collections.Generic.KeyValuePair<string, int> clanQuestEntry;
                                                                if (num != 14)
                                                                {
                                                                    if (num != 15)
                                                                    {
                                                                        if (num != 16)
                                                                        {
                                                                            // Every branch repeats this lazy creation, so the
                                                                            // instance exists and is registered with the reader
                                                                            // through NoteObject before any property is set.
                                                                            // Later branches see a non-null obj and reuse it, so
                                                                            // the registration happens once per call.
                                                                            if (obj == null)
                                                                            {
                                                                                EventBalancingData created = new EventBalancingData();
                                                                                ProtoReader.NoteObject(created, source);
                                                                                obj = created;
                                                                            }
                                                                            // An unknown field number is consumed according to
                                                                            // its wire type and dropped, so data carrying extra
                                                                            // fields still reads. The record is still created
                                                                            // here, so a message holding only unknown fields
                                                                            // yields an empty instance.
                                                                            source.SkipField();
                                                                        }
                                                                        else
                                                                        {
                                                                            if (obj == null)
                                                                            {
                                                                                EventBalancingData created = new EventBalancingData();
                                                                                ProtoReader.NoteObject(created, source);
                                                                                obj = created;
                                                                            }
                                                                            // The null guard means only a string actually
                                                                            // returned by ReadString replaces the stored value.
                                                                            text = source.ReadString();
                                                                            if (text != null)
                                                                            {
                                                                                obj.EventContentTag = text;
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (obj == null)
                                                                        {
                                                                            EventBalancingData created = new EventBalancingData();
                                                                            ProtoReader.NoteObject(created, source);
                                                                            obj = created;
                                                                        }
                                                                        // ReadInt32 decodes the varint. An explicit 0 in the
                                                                        // stream is accepted and overwrites the current
                                                                        // value, even though this class's writer never sends
                                                                        // one.
                                                                        number = source.ReadInt32();
                                                                        obj.PlayersNeededForTaskCompletions = number;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (obj == null)
                                                                    {
                                                                        EventBalancingData created = new EventBalancingData();
                                                                        ProtoReader.NoteObject(created, source);
                                                                        obj = created;
                                                                    }
                                                                    // Reuses the record's existing dictionary, so merged
                                                                    // data adds to it. Adding through ICollection throws
                                                                    // ArgumentException on a key already present,
                                                                    // whether that key came from an earlier field-14
                                                                    // entry or was in the dictionary obj already held.
                                                                    clanQuests = obj.ClanQuests;
                                                                    global::System.Collections.Generic.Dictionary<string, int> existingClanQuests = clanQuests;
                                                                    if (clanQuests == null)
                                                                    {
                                                                        clanQuests = new global::System.Collections.Generic.Dictionary<string, int>();
                                                                    }
                                                                    // num is reset to the current field number so
                                                                    // TryReadFieldHeader(num) consumes only further
                                                                    // headers with that same number; a header with any
                                                                    // other number is left for the outer loop. With
                                                                    // entries at fields 14, 14 and 15, the do-loop reads
                                                                    // two pairs and exits, and field 15 is handled on
                                                                    // the next outer pass.
                                                                    num = source.FieldNumber;
                                                                    do
                                                                    {
                                                                        global::System.Collections.Generic.Dictionary<string, int> target = clanQuests;
                                                                        // Each pair starts from default, a null key with
                                                                        // value 0. Read fills in a new pair, and the
                                                                        // returned pair, not this one, is the one added.
                                                                        clanQuestEntry = default(global::System.Collections.Generic.KeyValuePair<string, int>);
                                                                        global::System.Collections.Generic.KeyValuePair<string, int> entry = clanQuestEntry;
                                                                        token = ProtoReader.StartSubItem(source);
                                                                        global::System.Collections.Generic.KeyValuePair<string, int> clanQuest = Read(entry, source);
                                                                        ProtoReader.EndSubItem(token, source);
                                                                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, int>>)target).Add(clanQuest);
                                                                    }
                                                                    while (source.TryReadFieldHeader(num));
                                                                    // The dictionary is assigned back only when it was
                                                                    // created here. An existing one was filled in place,
                                                                    // so the setter is not called. Once assigned, a
                                                                    // dictionary created during the first field-14 run
                                                                    // counts as the existing one on later runs.
                                                                    existingClanQuests = (object)existingClanQuests == (object)clanQuests ? null : clanQuests;
                                                                    if (existingClanQuests != null)
                                                                    {
                                                                        obj.ClanQuests = existingClanQuests;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (obj == null)
                                                                {
                                                                    EventBalancingData created = new EventBalancingData();
                                                                    ProtoReader.NoteObject(created, source);
                                                                    obj = created;
                                                                }
                                                                // Field 13 is the same plain varint read, stored as
                                                                // the number of event point objectives.
                                                                number = source.ReadInt32();
                                                                obj.AmountOfEventPointObjectives = number;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (obj == null)
                                                            {
                                                                EventBalancingData created = new EventBalancingData();
                                                                ProtoReader.NoteObject(created, source);
                                                                obj = created;
                                                            }
                                                            // Field 12 is the other ranking's maximum member
                                                            // count. The last value in the stream wins when the
                                                            // field repeats, so 10 followed by 30 leaves 30.
                                                            number = source.ReadInt32();
                                                            obj.OtherRankingMaxMembers = number;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (obj == null)
                                                        {
                                                            EventBalancingData created = new EventBalancingData();
                                                            ProtoReader.NoteObject(created, source);
                                                            obj = created;
                                                        }
                                                        // Field 11 is the own ranking's maximum member
                                                        // count, decoded the same way.
                                                        number = source.ReadInt32();
                                                        obj.OwnRankingMaxMembers = number;
                                                    }
                                                }
                                                else
                                                {
                                                    if (obj == null)
                                                    {
                                                        EventBalancingData created = new EventBalancingData();
                                                        ProtoReader.NoteObject(created, source);
                                                        obj = created;
                                                    }
                                                    // Field 10 is the asset base id, read and guarded
                                                    // like the other strings.
                                                    text = source.ReadString();
                                                    if (text != null)
                                                    {
                                                        obj.AssetBaseId = text;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (obj == null)
                                                {
                                                    EventBalancingData created = new EventBalancingData();
                                                    ProtoReader.NoteObject(created, source);
                                                    obj = created;
                                                }
                                                // Field 9 is the localization base id.
                                                text = source.ReadString();
                                                if (text != null)
                                                {
                                                    obj.LocaBaseId = text;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (obj == null)
                                            {
                                                EventBalancingData created = new EventBalancingData();
                                                ProtoReader.NoteObject(created, source);
                                                obj = created;
                                            }
                                            // Field 8 fills the secondary list with the same
                                            // append-then-assign pattern as field 7. The two lists
                                            // stay separate, so each table lands in the list for
                                            // the field number it arrived under.
                                            lootTables = obj.SecondaryEventLootTablesPerRank;
                                            existingLootTables = lootTables;
                                            if (lootTables == null)
                                            {
                                                lootTables = new global::System.Collections.Generic.List<KeyedLootDropTable>();
                                            }
                                            num = source.FieldNumber;
                                            do
                                            {
                                                global::System.Collections.Generic.List<KeyedLootDropTable> target = lootTables;
                                                token = ProtoReader.StartSubItem(source);
                                                // Passing null makes Read build a new loot table for
                                                // each element. EndSubItem closes the nested message
                                                // before the table is appended.
                                                KeyedLootDropTable lootTable = Read((KeyedLootDropTable)null, source);
                                                ProtoReader.EndSubItem(token, source);
                                                target.Add(lootTable);
                                            }
                                            while (source.TryReadFieldHeader(num));
                                            // The same reference test as for the dictionaries: the
                                            // property is set only when this call created the
                                            // list.
                                            existingLootTables = (object)existingLootTables == (object)lootTables ? null : lootTables;
                                            if (existingLootTables != null)
                                            {
                                                obj.SecondaryEventLootTablesPerRank = existingLootTables;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (obj == null)
                                        {
                                            EventBalancingData created = new EventBalancingData();
                                            ProtoReader.NoteObject(created, source);
                                            obj = created;
                                        }
                                        // Field 7 appends to the primary per-rank list the record
                                        // already holds. For example, a record with two tables
                                        // that reads three more ends with five, the streamed ones
                                        // after the held ones.
                                        lootTables = obj.PrimaryEventLootTablesPerRank;
                                        existingLootTables = lootTables;
                                        if (lootTables == null)
                                        {
                                            lootTables = new global::System.Collections.Generic.List<KeyedLootDropTable>();
                                        }
                                        num = source.FieldNumber;
                                        do
                                        {
                                            global::System.Collections.Generic.List<KeyedLootDropTable> target = lootTables;
                                            token = ProtoReader.StartSubItem(source);
                                            KeyedLootDropTable lootTable = Read((KeyedLootDropTable)null, source);
                                            ProtoReader.EndSubItem(token, source);
                                            target.Add(lootTable);
                                        }
                                        while (source.TryReadFieldHeader(num));
                                        existingLootTables = (object)existingLootTables == (object)lootTables ? null : lootTables;
                                        if (existingLootTables != null)
                                        {
                                            obj.PrimaryEventLootTablesPerRank = existingLootTables;
                                        }
                                    }
                                }
                                else
                                {
                                    if (obj == null)
                                    {
                                        EventBalancingData created = new EventBalancingData();
                                        ProtoReader.NoteObject(created, source);
                                        obj = created;
                                    }
                                    // Field 6 collects spawn loot drop tables into the existing
                                    // list, or into a new one that is assigned once the run of
                                    // field-6 headers ends.
                                    spawnLootTables = obj.EventSpawnLootDropTables;
                                    global::System.Collections.Generic.List<EventSpawnLootDropTable> existingSpawnLootTables = spawnLootTables;
                                    if (spawnLootTables == null)
                                    {
                                        spawnLootTables = new global::System.Collections.Generic.List<EventSpawnLootDropTable>();
                                    }
                                    num = source.FieldNumber;
                                    do
                                    {
                                        global::System.Collections.Generic.List<EventSpawnLootDropTable> target = spawnLootTables;
                                        token = ProtoReader.StartSubItem(source);
                                        EventSpawnLootDropTable spawnLootTable = Read((EventSpawnLootDropTable)null, source);
                                        ProtoReader.EndSubItem(token, source);
                                        target.Add(spawnLootTable);
                                    }
                                    while (source.TryReadFieldHeader(num));
                                    existingSpawnLootTables = (object)existingSpawnLootTables == (object)spawnLootTables ? null : spawnLootTables;
                                    if (existingSpawnLootTables != null)
                                    {
                                        obj.EventSpawnLootDropTables = existingSpawnLootTables;
                                    }
                                }
                            }
                            else
                            {
                                if (obj == null)
                                {
                                    EventBalancingData created = new EventBalancingData();
                                    ProtoReader.NoteObject(created, source);
                                    obj = created;
                                }
                                // Field 4 rebuilds the spawn maximum counts one pair per
                                // sub-message. A key already in the dictionary throws, just as for
                                // clan quests.
                                spawnCounts = obj.EventSpawnMaximumCounts;
                                global::System.Collections.Generic.Dictionary<EventSpawnObjectType, int> existingSpawnCounts = spawnCounts;
                                if (spawnCounts == null)
                                {
                                    spawnCounts = new global::System.Collections.Generic.Dictionary<EventSpawnObjectType, int>();
                                }
                                num = source.FieldNumber;
                                do
                                {
                                    global::System.Collections.Generic.Dictionary<EventSpawnObjectType, int> target = spawnCounts;
                                    spawnCountEntry = default(global::System.Collections.Generic.KeyValuePair<EventSpawnObjectType, int>);
                                    global::System.Collections.Generic.KeyValuePair<EventSpawnObjectType, int> entry = spawnCountEntry;
                                    token = ProtoReader.StartSubItem(source);
                                    global::System.Collections.Generic.KeyValuePair<EventSpawnObjectType, int> spawnCount = Read(entry, source);
                                    ProtoReader.EndSubItem(token, source);
                                    ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<EventSpawnObjectType, int>>)target).Add(spawnCount);
                                }
                                while (source.TryReadFieldHeader(num));
                                existingSpawnCounts = (object)existingSpawnCounts == (object)spawnCounts ? null : spawnCounts;
                                if (existingSpawnCounts != null)
                                {
                                    obj.EventSpawnMaximumCounts = existingSpawnCounts;
                                }
                            }
                        }
                        else
                        {
                            if (obj == null)
                            {
                                EventBalancingData created = new EventBalancingData();
                                ProtoReader.NoteObject(created, source);
                                obj = created;
                            }
                            number = source.ReadInt32();
                            // The switch accepts 0 to 4. Any other number throws through
                            // ThrowEnumException, so no unknown value is stored.
                            switch (number)
                            {
                                case 0:
                                    scoreArchetype = (EventScoreArchetype)0;
                                    break;
                                case 1:
                                    scoreArchetype = (EventScoreArchetype)1;
                                    break;
                                case 2:
                                    scoreArchetype = (EventScoreArchetype)2;
                                    break;
                                case 3:
                                    scoreArchetype = (EventScoreArchetype)3;
                                    break;
                                case 4:
                                    scoreArchetype = (EventScoreArchetype)4;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(EventScoreArchetype), number);
                                    break;
                            }
                            obj.EventScoreArchetype = scoreArchetype;
                        }
                    }
                    else
                    {
                        if (obj == null)
                        {
                            EventBalancingData created = new EventBalancingData();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        number = source.ReadInt32();
                        // Numbers 0 to 4 map to the objective archetype, while a number such as 7
                        // throws through ThrowEnumException before the property is touched. An
                        // explicit 0 is accepted and stored here, even though the writer never
                        // sends it.
                        switch (number)
                        {
                            case 0:
                                objectiveArchetype = (EventObjectiveArchetype)0;
                                break;
                            case 1:
                                objectiveArchetype = (EventObjectiveArchetype)1;
                                break;
                            case 2:
                                objectiveArchetype = (EventObjectiveArchetype)2;
                                break;
                            case 3:
                                objectiveArchetype = (EventObjectiveArchetype)3;
                                break;
                            case 4:
                                objectiveArchetype = (EventObjectiveArchetype)4;
                                break;
                            default:
                                source.ThrowEnumException(typeof(EventObjectiveArchetype), number);
                                break;
                        }
                        obj.EventObjectiveArchetype = objectiveArchetype;
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        EventBalancingData created = new EventBalancingData();
                        ProtoReader.NoteObject(created, source);
                        obj = created;
                    }
                    // Field 1 is the record's name id. A repeated field 1 replaces the earlier
                    // name.
                    text = source.ReadString();
                    if (text != null)
                    {
                        obj.NameId = text;
                    }
                }
            }
            // obj is still null here only when the message had no fields at all, for example an
            // empty sub-item of length 0. The result is then a fresh, registered instance with
            // every property at its default, so this method never returns null.
            if (obj == null)
            {
                EventBalancingData created = new EventBalancingData();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes an event setup record: two strings under fields 1 and 2 and four 64-bit
        /// timestamps under fields 3 to 6. Null strings and zero timestamps are left out, so a
        /// timestamp of 0 reads back as whatever the target holds, which is 0 for a new instance.
        /// </summary>
        private static void Write(EventSetupBalancingData record, ProtoWriter dest)
        {
            // The same exact-type rule as the event record's writer: a derived instance throws,
            // and null fails on GetType.
            if (((object)record).GetType() != typeof(EventSetupBalancingData))
            {
                ThrowUnexpectedSubtype(typeof(EventSetupBalancingData), ((object)record).GetType());
            }
            string nameId = record.NameId;
            string eventBalancingNameId;
            long teaserStartTimeStamp;
            long startTimeStamp;
            long endTimeStamp;
            long expirationTimeStamp;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, (global::ProtoBuf.WireType)2, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            // Field 2 holds the name id of the event balancing record, written with tag 0x12 when
            // it is not null.
            eventBalancingNameId = record.EventBalancingNameId;
            if (eventBalancingNameId != null)
            {
                ProtoWriter.WriteFieldHeader(2, (global::ProtoBuf.WireType)2, dest);
                ProtoWriter.WriteString(eventBalancingNameId, dest);
            }
            // Timestamps are varint-encoded longs. The tag for field 3 is (3 << 3) = 0x18, so a
            // value of 1000 becomes 18 E8 07. A negative timestamp is written in ten bytes.
            teaserStartTimeStamp = record.EventTeaserStartTimeStamp;
            if (teaserStartTimeStamp != 0L)
            {
                ProtoWriter.WriteFieldHeader(3, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt64(teaserStartTimeStamp, dest);
            }
            // Field 4, tag 0x20, follows the same zero-omitting rule as the teaser start.
            startTimeStamp = record.EventStartTimeStamp;
            if (startTimeStamp != 0L)
            {
                ProtoWriter.WriteFieldHeader(4, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt64(startTimeStamp, dest);
            }
            // Field 5 holds the end timestamp, with tag 0x28. No ordering between start and end is
            // checked on either side.
            endTimeStamp = record.EventEndTimeStamp;
            if (endTimeStamp != 0L)
            {
                ProtoWriter.WriteFieldHeader(5, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt64(endTimeStamp, dest);
            }
            // Field 6 holds the expiration timestamp, with tag 0x30, written only when it is
            // non-zero.
            expirationTimeStamp = record.EventExpirationTimeStamp;
            if (expirationTimeStamp != 0L)
            {
                ProtoWriter.WriteFieldHeader(6, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt64(expirationTimeStamp, dest);
            }
        }

        /// <summary>
        /// Reads an event setup record, merging into obj when one is given and creating one
        /// otherwise. When a field repeats, the last value wins: two field-4 values, 100 and then
        /// 200, leave EventStartTimeStamp at 200. Numbers outside 1 to 6 are skipped.
        /// </summary>
        private static EventSetupBalancingData Read(EventSetupBalancingData obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                string text;
                if (num != 1)
                {
                    if (num != 2)
                    {
                        long timeStamp;
                        if (num != 3)
                        {
                            if (num != 4)
                            {
                                if (num != 5)
                                {
                                    if (num != 6)
                                    {
                                        if (obj == null)
                                        {
                                            EventSetupBalancingData created = new EventSetupBalancingData();
                                            ProtoReader.NoteObject(created, source);
                                            obj = created;
                                        }
                                        // Unknown fields are consumed and dropped, and the record
                                        // is still created, so the return value is never null.
                                        source.SkipField();
                                    }
                                    else
                                    {
                                        if (obj == null)
                                        {
                                            EventSetupBalancingData created = new EventSetupBalancingData();
                                            ProtoReader.NoteObject(created, source);
                                            obj = created;
                                        }
                                        // ReadInt64 decodes the varint as a signed long, so
                                        // ten-byte negative values written by WriteInt64 read back
                                        // unchanged.
                                        timeStamp = source.ReadInt64();
                                        obj.EventExpirationTimeStamp = timeStamp;
                                    }
                                }
                                else
                                {
                                    if (obj == null)
                                    {
                                        EventSetupBalancingData created = new EventSetupBalancingData();
                                        ProtoReader.NoteObject(created, source);
                                        obj = created;
                                    }
                                    timeStamp = source.ReadInt64();
                                    obj.EventEndTimeStamp = timeStamp;
                                }
                            }
                            else
                            {
                                if (obj == null)
                                {
                                    EventSetupBalancingData created = new EventSetupBalancingData();
                                    ProtoReader.NoteObject(created, source);
                                    obj = created;
                                }
                                timeStamp = source.ReadInt64();
                                obj.EventStartTimeStamp = timeStamp;
                            }
                        }
                        else
                        {
                            if (obj == null)
                            {
                                EventSetupBalancingData created = new EventSetupBalancingData();
                                ProtoReader.NoteObject(created, source);
                                obj = created;
                            }
                            timeStamp = source.ReadInt64();
                            obj.EventTeaserStartTimeStamp = timeStamp;
                        }
                    }
                    else
                    {
                        if (obj == null)
                        {
                            EventSetupBalancingData created = new EventSetupBalancingData();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // Field 2 is stored only when a string is returned, so a merge keeps the
                        // earlier value otherwise.
                        text = source.ReadString();
                        if (text != null)
                        {
                            obj.EventBalancingNameId = text;
                        }
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        EventSetupBalancingData created = new EventSetupBalancingData();
                        ProtoReader.NoteObject(created, source);
                        obj = created;
                    }
                    text = source.ReadString();
                    if (text != null)
                    {
                        obj.NameId = text;
                    }
                }
            }
            // This covers a message with no fields at all, so callers always get an instance.
            if (obj == null)
            {
                EventSetupBalancingData created = new EventSetupBalancingData();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes an evolution progression record: the name id under field 1 and three ints under
        /// fields 2 to 4, each only when it is not null or not zero. For example, RarityStars 5,
        /// EvolutionState 0 and EvolutionMaterialCost 20 give 10 05 20 14 after the name, and
        /// EvolutionState does not appear in the output at all.
        /// </summary>
        private static void Write(EvolutionProgressionBalancingData record, ProtoWriter dest)
        {
            // The same exact-type check as the other writers, so derived instances are refused
            // rather than written with only their base fields.
            if (((object)record).GetType() != typeof(EvolutionProgressionBalancingData))
            {
                ThrowUnexpectedSubtype(typeof(EvolutionProgressionBalancingData), ((object)record).GetType());
            }
            string nameId = record.NameId;
            int rarityStars;
            int evolutionState;
            int evolutionMaterialCost;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, (global::ProtoBuf.WireType)2, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            rarityStars = record.RarityStars;
            if (rarityStars != 0)
            {
                ProtoWriter.WriteFieldHeader(2, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt32(rarityStars, dest);
            }
            // Field 3 has tag 0x18. A state of 0 is left out, and the reader treats its absence as
            // the default.
            evolutionState = record.EvolutionState;
            if (evolutionState != 0)
            {
                ProtoWriter.WriteFieldHeader(3, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt32(evolutionState, dest);
            }
            // Field 4 has tag 0x20. A negative cost is still written, taking ten bytes as a
            // varint.
            evolutionMaterialCost = record.EvolutionMaterialCost;
            if (evolutionMaterialCost != 0)
            {
                ProtoWriter.WriteFieldHeader(4, (global::ProtoBuf.WireType)0, dest);
                ProtoWriter.WriteInt32(evolutionMaterialCost, dest);
            }
        }
    }
}
