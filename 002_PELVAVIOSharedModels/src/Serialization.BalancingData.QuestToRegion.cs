/*
 * Reads and writes three balancing-data types in protobuf wire format through protobuf-net's
 * ProtoReader and ProtoWriter: quest entries are only read, while quest-log and region entries are
 * both written and read. Each Read loops over field headers until the reader reports none left. It
 * creates the target object on the first field it meets and registers it with NoteObject, and
 * sends unknown field numbers to SkipField. Nested messages and dictionary entries are framed by
 * StartSubItem/EndSubItem tokens and handed to other Read and Write overloads of this partial
 * class. The writers skip null strings and collections, a zero region index and the None color, so
 * on reading those properties keep whatever value the instance already had.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Fills value from the current message, or a new QuestBalancingData when value is null.
        /// Field numbers 1 to 19 map to properties and any other number is skipped. A message with
        /// no fields at all still yields a fresh instance from the check after the loop.
        /// </summary>
        private static QuestBalancingData Read(QuestBalancingData value, ProtoReader source)
        {
            // Both enum locals are declared outside the loop, so they keep their last decoded
            // value across iterations; each one is reassigned in its own case before it is stored.
            QuestType questType = default(QuestType);
            ScoutMarkerFilterType scoutMarkerFilterType = default(ScoutMarkerFilterType);
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the
            // loop. Fields may arrive in any order, and a scalar field that appears twice simply
            // overwrites the earlier value.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                   case 1:
                    {
                        // Every case repeats this lazy creation so the object exists before its
                        // first property is set. NoteObject records the new instance with the
                        // reader, which protobuf-net uses for its object-reference tracking.
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        string nameId;
                        nameId = source.ReadString();
                        // A null read leaves any existing NameId untouched instead of clearing it;
                        // the same guard is used for every string field below.
                        if (nameId != null)
                            value.NameId = nameId;
                    }
                    continue;
                   case 2:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        string locaId;
                        locaId = source.ReadString();
                        if (locaId != null)
                            value.LocaId = locaId;
                    }
                    continue;
                   case 3:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        string assetId;
                        assetId = source.ReadString();
                        if (assetId != null)
                            value.AssetId = assetId;
                    }
                    continue;
                   case 4:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        int spawnWeight;
                        // No range check is done, so a negative or zero weight is stored exactly
                        // as it arrives.
                        spawnWeight = source.ReadInt32();
                        value.SpawnWeight = spawnWeight;
                    }
                    continue;
                   case 5:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        List<Requirement> list;
                        List<Requirement> original;
                        // The existing list is reused, so repeated entries are appended to
                        // whatever the instance already holds. A new list is made only when the
                        // property is null.
                        list = value.SpawnRequirements;
                        original = list;
                        if (list == null)
                            list = new List<Requirement>();
                        int field;
                        // Remembers this field number so that TryReadFieldHeader can keep
                        // consuming consecutive entries of the same field. For example, three
                        // back-to-back field-5 entries are read in one pass of this case, while a
                        // field-5 entry that comes after some other field re-enters the case and
                        // appends to the same list.
                        field = source.FieldNumber;
                        do
                        {
                            List<Requirement> target;
                            SubItemToken token;
                            target = list;
                            // Each requirement is a length-delimited sub-message. The token bounds
                            // the nested Read so it stops at the entry's end, and EndSubItem must
                            // be called with that same token before the next header is read.
                            token = ProtoReader.StartSubItem(source);
                            Requirement item;
                            // Passing null makes the nested Read create a new Requirement for each
                            // entry rather than fill a shared one.
                            item = Read((Requirement)null, source);
                            ProtoReader.EndSubItem(token, source);
                            target.Add(item);
                        } while (source.TryReadFieldHeader(field));
                        // Only a freshly created list needs to be assigned back. When the property
                        // already held a list, the items went into it in place, so original
                        // becomes null and the setter is skipped.
                        original = list == original ? null : list;
                        if (original != null)
                            value.SpawnRequirements = original;
                    }
                    continue;
                   case 6:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        List<LootDropTable> list;
                        List<LootDropTable> original;
                        // Uses the same append-to-existing pattern as SpawnRequirements, but each
                        // entry is decoded as a LootDropTable sub-message.
                        list = value.SpawnLootDropTables;
                        original = list;
                        if (list == null)
                            list = new List<LootDropTable>();
                        int field;
                        field = source.FieldNumber;
                        do
                        {
                            List<LootDropTable> target;
                            SubItemToken token;
                            target = list;
                            token = ProtoReader.StartSubItem(source);
                            LootDropTable item;
                            item = Read((LootDropTable)null, source);
                            ProtoReader.EndSubItem(token, source);
                            target.Add(item);
                        } while (source.TryReadFieldHeader(field));
                        original = list == original ? null : list;
                        if (original != null)
                            value.SpawnLootDropTables = original;
                    }
                    continue;
                   case 7:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        List<Requirement> list;
                        List<Requirement> original;
                        // Completion requirements are decoded exactly like field 5 but fill their
                        // own list.
                        list = value.CompletionRequirements;
                        original = list;
                        if (list == null)
                            list = new List<Requirement>();
                        int field;
                        field = source.FieldNumber;
                        do
                        {
                            List<Requirement> target;
                            SubItemToken token;
                            target = list;
                            token = ProtoReader.StartSubItem(source);
                            Requirement item;
                            item = Read((Requirement)null, source);
                            ProtoReader.EndSubItem(token, source);
                            target.Add(item);
                        } while (source.TryReadFieldHeader(field));
                        original = list == original ? null : list;
                        if (original != null)
                            value.CompletionRequirements = original;
                    }
                    continue;
                   case 8:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        List<string> list;
                        List<string> original;
                        list = value.QuestTasks;
                        original = list;
                        if (list == null)
                            list = new List<string>();
                        int field;
                        field = source.FieldNumber;
                        do
                        {
                            // Strings are read directly with no sub-item framing. Protobuf cannot
                            // pack repeated strings, so only this unpacked loop is needed.
                            list.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(field));
                        original = list == original ? null : list;
                        if (original != null)
                            value.QuestTasks = original;
                    }
                    continue;
                   case 9:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        int rawValue;
                        rawValue = source.ReadInt32();
                        // Only raw values 0 to 9 are accepted. Any other number, such as 10 or -1,
                        // throws instead of being cast to an undefined QuestType.
                        switch (rawValue)
                        {
                           case 0:
                            questType = QuestType.Default;
                            break;
                           case 1:
                            questType = QuestType.Story;
                            break;
                           case 2:
                            questType = QuestType.Daily;
                            break;
                           case 3:
                            questType = QuestType.Evolution;
                            break;
                           case 4:
                            questType = QuestType.Event;
                            break;
                           case 5:
                            questType = QuestType.Achievement;
                            break;
                           case 6:
                            questType = QuestType.ClanTask;
                            break;
                           case 7:
                            questType = QuestType.Launch;
                            break;
                           case 8:
                            questType = QuestType.Invalid;
                            break;
                           case 9:
                            questType = QuestType.Artefact_SubQuest;
                            break;
                           default:
                            source.ThrowEnumException(typeof(QuestType), rawValue);
                            break;
                        }
                        // This line is reached only for a mapped value, because the default case
                        // throws before it.
                        value.QuestType = questType;
                    }
                    continue;
                   case 10:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        bool notSpawnable;
                        notSpawnable = source.ReadBoolean();
                        value.NotSpawnable = notSpawnable;
                    }
                    continue;
                   case 11:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        string followupId;
                        // As with the other string fields, a null follow-up id is ignored rather
                        // than clearing the property.
                        followupId = source.ReadString();
                        if (followupId != null)
                            value.FollowupId = followupId;
                    }
                    continue;
                   case 12:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        List<LootDropTable> list;
                        List<LootDropTable> original;
                        // Field 12 fills Loot with LootDropTable entries, kept apart from the
                        // spawn loot tables read from field 6.
                        list = value.Loot;
                        original = list;
                        if (list == null)
                            list = new List<LootDropTable>();
                        int field;
                        field = source.FieldNumber;
                        do
                        {
                            List<LootDropTable> target;
                            SubItemToken token;
                            target = list;
                            token = ProtoReader.StartSubItem(source);
                            LootDropTable item;
                            item = Read((LootDropTable)null, source);
                            ProtoReader.EndSubItem(token, source);
                            target.Add(item);
                        } while (source.TryReadFieldHeader(field));
                        original = list == original ? null : list;
                        if (original != null)
                            value.Loot = original;
                    }
                    continue;
                   case 13:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        int rawValue;
                        rawValue = source.ReadInt32();
                        // Only 0, 1 and 2 are accepted for ScoutMarkerFilterType. Any other raw
                        // value, such as 3, throws through ThrowEnumException instead of producing
                        // an undefined enum value.
                        switch (rawValue)
                        {
                           case 0:
                            scoutMarkerFilterType = ScoutMarkerFilterType.None;
                            break;
                           case 1:
                            scoutMarkerFilterType = ScoutMarkerFilterType.Additive;
                            break;
                           case 2:
                            scoutMarkerFilterType = ScoutMarkerFilterType.Overwrite;
                            break;
                           default:
                            source.ThrowEnumException(typeof(ScoutMarkerFilterType), rawValue);
                            break;
                        }
                        value.ScoutMarkerFiltersType = scoutMarkerFilterType;
                    }
                    continue;
                   case 14:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        List<string> list;
                        List<string> original;
                        // Filter names are appended to an existing list, so reading into a
                        // pre-filled instance merges the filters rather than replacing them.
                        list = value.ScoutMarkerFilters;
                        original = list;
                        if (list == null)
                            list = new List<string>();
                        int field;
                        field = source.FieldNumber;
                        do
                        {
                            list.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(field));
                        original = list == original ? null : list;
                        if (original != null)
                            value.ScoutMarkerFilters = original;
                    }
                    continue;
                   case 15:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        Dictionary<DialogTrigger, string> dictionary;
                        Dictionary<DialogTrigger, string> original;
                        // Each map entry arrives as its own sub-message holding one key and one
                        // value, because protobuf encodes a map as a repeated field of key/value
                        // pairs.
                        dictionary = value.DialogTriggers;
                        original = dictionary;
                        if (dictionary == null)
                            dictionary = new Dictionary<DialogTrigger, string>();
                        int field;
                        field = source.FieldNumber;
                        do
                        {
                            Dictionary<DialogTrigger, string> target;
                            KeyValuePair<DialogTrigger, string> empty;
                            target = dictionary;
                            // The default pair only seeds the KeyValuePair Read overload, which
                            // returns a pair holding the decoded key and value.
                            empty = default(KeyValuePair<DialogTrigger, string>);
                            KeyValuePair<DialogTrigger, string> entry;
                            entry = empty;
                            SubItemToken token;
                            token = ProtoReader.StartSubItem(source);
                            KeyValuePair<DialogTrigger, string> pair;
                            pair = Read(entry, source);
                            ProtoReader.EndSubItem(token, source);
                            // Dictionary.Add throws ArgumentException when the key is already
                            // present. A message that repeats a DialogTrigger, or names a key
                            // already in an existing dictionary, therefore fails the whole read
                            // instead of overwriting the entry.
                            target.Add(pair.Key, pair.Value);
                        } while (source.TryReadFieldHeader(field));
                        original = dictionary == original ? null : dictionary;
                        if (original != null)
                            value.DialogTriggers = original;
                    }
                    continue;
                   case 16:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        string presenterId;
                        presenterId = source.ReadString();
                        if (presenterId != null)
                            value.PresenterId = presenterId;
                    }
                    continue;
                   case 17:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        int groupId;
                        // The group id is stored as read, so an explicit 0 and an absent field end
                        // up looking the same.
                        groupId = source.ReadInt32();
                        value.GroupId = groupId;
                    }
                    continue;
                   case 18:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        List<string> list;
                        List<string> original;
                        list = value.ForcedScoutTargets;
                        original = list;
                        if (list == null)
                            list = new List<string>();
                        int field;
                        field = source.FieldNumber;
                        do
                        {
                            // Forced scout targets use the same unpacked string loop as fields 8
                            // and 14.
                            list.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(field));
                        original = list == original ? null : list;
                        if (original != null)
                            value.ForcedScoutTargets = original;
                    }
                    continue;
                   case 19:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        bool showTotal;
                        showTotal = source.ReadBoolean();
                        value.ShowTotal = showTotal;
                    }
                    continue;
                   default:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        // Unknown fields are skipped according to their wire type, so data
                        // carrying extra field numbers still reads. The object is still created
                        // first, so the result is never null.
                        source.SkipField();
                    }
                    continue;
                }
            }
            // This runs when the message had no fields at all, for example an empty sub-item, so
            // callers always get a non-null instance.
            if (value == null)
            {
                var typed_value = new QuestBalancingData();
                ProtoReader.NoteObject(typed_value, source);
                value = typed_value;
            }
            return value;
        }
        /// <summary>
        /// Serializes a quest log as field 1 for the name and one field 2 sub-message per
        /// QuestTypeLimits entry. Entries are written in the dictionary's enumeration order.
        /// </summary>
        private static void Write(QuestLogBalancingData value, ProtoWriter dest)
        {
            // Subclasses are rejected: ThrowUnexpectedSubtype throws whenever the runtime type is
            // anything other than QuestLogBalancingData itself.
            if (value.GetType() != typeof(QuestLogBalancingData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(QuestLogBalancingData), value.GetType());
            }
            string nameId;
            nameId = value.NameId;
            // A null name is omitted entirely, and the reader then leaves NameId at its existing
            // value.
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            Dictionary<QuestType, int> limits;
            limits = value.QuestTypeLimits;
            // A null dictionary and an empty one both write nothing, so the reader cannot tell
            // them apart after a round trip.
            if (limits != null)
            {
                Dictionary<QuestType, int> items;
                items = limits;
                using (Dictionary<QuestType, int>.Enumerator enumerator = items.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<QuestType, int> pair;
                        pair = enumerator.Current;
                        // Each entry is written as field 2 with the length-delimited wire type,
                        // which is the map encoding that the matching Read expects.
                        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                        SubItemToken token;
                        // StartSubItem opens a length-delimited frame and EndSubItem closes it, so
                        // the key and value that the KeyValuePair overload writes in between form
                        // one entry.
                        token = ProtoWriter.StartSubItem(null, dest);
                        Write(pair, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
        }
        /// <summary>
        /// Reverses the writer above: field 1 sets NameId, each field 2 sub-message adds one
        /// QuestType limit, and other fields are skipped.
        /// </summary>
        private static QuestLogBalancingData Read(QuestLogBalancingData value, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                   case 1:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestLogBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        string nameId;
                        nameId = source.ReadString();
                        if (nameId != null)
                            value.NameId = nameId;
                    }
                    continue;
                   case 2:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestLogBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        Dictionary<QuestType, int> dictionary;
                        Dictionary<QuestType, int> original;
                        // Limits read into an existing dictionary are added to it. A new
                        // dictionary is created and assigned only when the property was null.
                        dictionary = value.QuestTypeLimits;
                        original = dictionary;
                        if (dictionary == null)
                            dictionary = new Dictionary<QuestType, int>();
                        int field;
                        field = source.FieldNumber;
                        do
                        {
                            Dictionary<QuestType, int> target;
                            KeyValuePair<QuestType, int> empty;
                            target = dictionary;
                            empty = default(KeyValuePair<QuestType, int>);
                            KeyValuePair<QuestType, int> entry;
                            entry = empty;
                            SubItemToken token;
                            token = ProtoReader.StartSubItem(source);
                            KeyValuePair<QuestType, int> pair;
                            pair = Read(entry, source);
                            ProtoReader.EndSubItem(token, source);
                            // Add throws on a repeated QuestType key, such as two entries for
                            // Daily in one message, rather than keeping the last limit.
                            target.Add(pair.Key, pair.Value);
                        } while (source.TryReadFieldHeader(field));
                        original = dictionary == original ? null : dictionary;
                        if (original != null)
                            value.QuestTypeLimits = original;
                    }
                    continue;
                   default:
                    {
                        if (value == null)
                        {
                            var typed_value = new QuestLogBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        source.SkipField();
                    }
                    continue;
                }
            }
            // Guarantees a non-null result even for an empty message.
            if (value == null)
            {
                var typed_value = new QuestLogBalancingData();
                ProtoReader.NoteObject(typed_value, source);
                value = typed_value;
            }
            return value;
        }
        /// <summary>
        /// Writes a region's two strings, index, zone list and color as fields 1 to 5. Null
        /// strings, a zero index, a null list and the None color are omitted.
        /// </summary>
        private static void Write(RegionBalancingData value, ProtoWriter dest)
        {
            if (value.GetType() != typeof(RegionBalancingData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(RegionBalancingData), value.GetType());
            }
            string nameId;
            nameId = value.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            string locaId;
            locaId = value.LocaId;
            if (locaId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(locaId, dest);
            }
            int regionIndex;
            regionIndex = value.RegionIndex;
            // Zero is not written, so for index 0 the reader leaves RegionIndex at its current
            // value.
            if (regionIndex != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(regionIndex, dest);
            }
            List<int> zones;
            zones = value.ContainedZones;
            // Zones are written unpacked, one varint field 4 per item; zones [3, 7], for example,
            // produce two field-4 headers. The reader also accepts the packed form.
            if (zones != null)
            {
                List<int> items;
                items = zones;
                using (List<int>.Enumerator enumerator = items.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        int zone;
                        zone = enumerator.Current;
                        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                        ProtoWriter.WriteInt32(zone, dest);
                    }
                }
            }
            RegionColor color;
            color = value.Color;
            // None is skipped here, so only the wire numbers 1 to 5 normally reach the stream.
            if (color != RegionColor.None)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                // Each color maps to a fixed wire number instead of being cast, which ties the
                // stream values to this table rather than to the enum's own numbers. A color value
                // outside the table throws through ThrowEnumException.
                switch (color)
                {
                   case RegionColor.None:
                    ProtoWriter.WriteInt32(0, dest);
                    break;
                   case RegionColor.Yellow:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                   case RegionColor.Blue:
                    ProtoWriter.WriteInt32(2, dest);
                    break;
                   case RegionColor.Black:
                    ProtoWriter.WriteInt32(3, dest);
                    break;
                   case RegionColor.White:
                    ProtoWriter.WriteInt32(4, dest);
                    break;
                   case RegionColor.Red:
                    ProtoWriter.WriteInt32(5, dest);
                    break;
                   default:
                    ProtoWriter.ThrowEnumException(dest, color);
                    break;
                }
            }
        }
        /// <summary>
        /// Rebuilds a RegionBalancingData from fields 1 to 5, creating the object on the first
        /// field it meets and skipping unknown fields.
        /// </summary>
        private static RegionBalancingData Read(RegionBalancingData value, ProtoReader source)
        {
            // Declared before the loop and set only in case 5.
            RegionColor color = default(RegionColor);
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                   case 1:
                    {
                        if (value == null)
                        {
                            var typed_value = new RegionBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        string nameId;
                        nameId = source.ReadString();
                        if (nameId != null)
                            value.NameId = nameId;
                    }
                    continue;
                   case 2:
                    {
                        if (value == null)
                        {
                            var typed_value = new RegionBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        string locaId;
                        locaId = source.ReadString();
                        if (locaId != null)
                            value.LocaId = locaId;
                    }
                    continue;
                   case 3:
                    {
                        if (value == null)
                        {
                            var typed_value = new RegionBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        int regionIndex;
                        regionIndex = source.ReadInt32();
                        value.RegionIndex = regionIndex;
                    }
                    continue;
                   case 4:
                    {
                        if (value == null)
                        {
                            var typed_value = new RegionBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        List<int> list;
                        List<int> original;
                        // Zones are appended to an existing list, as with the other repeated
                        // fields.
                        list = value.ContainedZones;
                        original = list;
                        if (list == null)
                            list = new List<int>();
                        // Both encodings of a repeated Int32 are accepted here: separate varint
                        // fields, which the writer above emits, or one length-delimited packed
                        // block.
                        if (source.WireType != WireType.String)
                        {
                            int field;
                            field = source.FieldNumber;
                            // In the unpacked form each value has its own field-4 header, and
                            // consecutive ones are consumed in this loop.
                            do
                            {
                                list.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(field));
                        }
                        else
                        {
                            SubItemToken token;
                            token = ProtoReader.StartSubItem(source);
                            // In the packed form, HasSubValue keeps reading varints until the
                            // sub-item's length is used up. For example, a 3-byte block holding 1,
                            // 2 and 3 adds three zones.
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                                list.Add(source.ReadInt32());
                            ProtoReader.EndSubItem(token, source);
                        }
                        original = list == original ? null : list;
                        if (original != null)
                            value.ContainedZones = original;
                    }
                    continue;
                   case 5:
                    {
                        if (value == null)
                        {
                            var typed_value = new RegionBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        int rawValue;
                        rawValue = source.ReadInt32();
                        // Reverses the writer's color mapping: 0 to 5 map back to None through
                        // Red, and any other number throws.
                        switch (rawValue)
                        {
                           case 0:
                            color = RegionColor.None;
                            break;
                           case 1:
                            color = RegionColor.Yellow;
                            break;
                           case 2:
                            color = RegionColor.Blue;
                            break;
                           case 3:
                            color = RegionColor.Black;
                            break;
                           case 4:
                            color = RegionColor.White;
                            break;
                           case 5:
                            color = RegionColor.Red;
                            break;
                           default:
                            source.ThrowEnumException(typeof(RegionColor), rawValue);
                            break;
                        }
                        value.Color = color;
                    }
                    continue;
                   default:
                    {
                        if (value == null)
                        {
                            var typed_value = new RegionBalancingData();
                            ProtoReader.NoteObject(typed_value, source);
                            value = typed_value;
                        }
                        // Unknown fields are skipped so that data with extra fields still loads.
                        source.SkipField();
                    }
                    continue;
                }
            }
            // An empty message still returns a new instance, never null.
            if (value == null)
            {
                var typed_value = new RegionBalancingData();
                ProtoReader.NoteObject(typed_value, source);
                value = typed_value;
            }
            return value;
        }
    }
}
