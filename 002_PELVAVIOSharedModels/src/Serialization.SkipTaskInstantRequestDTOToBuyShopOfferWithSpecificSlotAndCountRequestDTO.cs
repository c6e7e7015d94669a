/*
 * Encodes and decodes protobuf wire data for a set of request DTOs, with one static Write and Read
 * pair per type inside the Serialization type model. Each Write first rejects any subtype of the
 * exact DTO type. It then emits each field under its tag number only when the value differs from
 * its default (null, zero or false), so an all-default object produces an empty message. Each Read
 * loops over field headers until the reader returns zero, creates the instance lazily and
 * registers it with NoteObject, assigns known tags and skips unknown ones. Nested values, the loot
 * table and each tracking dictionary entry, are framed by StartSubItem and EndSubItem around a
 * call to the overload for their own type. The tag numbers a Write emits must match the case
 * labels in the matching Read, or values are silently skipped on decode.
 */
using System;
using PELVAVIO.Shared.vLatest.Generic;
using System.Collections.Generic;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.DTO.Worldmap;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.DTO.Inventory;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace PELVAVIO.Shared.Models
{

    public sealed partial class Serialization : TypeModel
    {

        /// <summary>
        /// Decodes tag 1 as the quest name and tag 2 as the task name, into the given instance or
        /// into a new object when instance is null; passing an existing object merges the stream
        /// over its current values.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO instance, ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop; each pass consumes exactly one field.
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        // The object is created only once a field actually arrives, and it is
                        // registered with the reader through NoteObject before any of its
                        // properties are assigned.
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO(), source);
                        var questNameId = source.ReadString();
                        // A null string leaves the property's current value untouched instead of
                        // clearing it.
                        if (questNameId != null) instance.QuestNameId = questNameId;
                        break;
                    case 2:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO(), source);
                        var taskNameId = source.ReadString();
                        if (taskNameId != null) instance.TaskNameId = taskNameId;
                        break;
                    default:
                        // Unknown tags are consumed with SkipField so decoding can continue past
                        // fields this method does not map. The instance is still created, so a
                        // message that holds only unknown fields yields an object.
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            // An empty message never enters the loop, so this step keeps the result non-null: null
            // in with no fields returns a fresh default object.
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SkipTaskInstantRequestDTO(), source);
            return instance;
        }

        /// <summary>
        /// SpawnCampaignRequestDTO has no serialized fields, so after the exact-type check nothing
        /// is written and the encoded message is empty.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO instance, ProtoWriter dest)
        {
            // The comparison is on the exact runtime type, not an is-check, so a derived instance
            // goes to ThrowUnexpectedSubtype instead of being written with only this type's
            // fields.
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO), instance.GetType());
        }

        /// <summary>
        /// Accepts any fields but keeps none. Every tag is skipped, and the result is the passed
        /// instance or a new empty one.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnCampaignRequestDTO(), source);
            return instance;
        }

        /// <summary>
        /// Writes the goldmine name as tag 1 only when it is non-null. An empty string is still
        /// written, because only null is checked.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO), instance.GetType());
            var goldmineName = instance.GoldmineName;
            if (goldmineName != null)
            {
                // WireType.String is the length-delimited wire type, so the header is followed by
                // the string's byte length and then its UTF-8 bytes.
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(goldmineName, dest);
            }
        }

        /// <summary>
        /// Reads tag 1 into GoldmineName and skips every other tag; repeated tag 1 fields leave the
        /// last non-null value in place.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO(), source);
                        var goldmineName = source.ReadString();
                        if (goldmineName != null) instance.GoldmineName = goldmineName;
                        break;
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnGoldmineRequestDTO(), source);
            return instance;
        }

        /// <summary>
        /// Writes the forced quest's name under tag 1 when it is non-null; the Read below uses the
        /// same tag number.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO), instance.GetType());
            var questNameId = instance.QuestNameId;
            if (questNameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(questNameId, dest);
            }
        }

        /// <summary>
        /// Mirrors the Write above: tag 1 becomes QuestNameId, and anything else is skipped.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO(), source);
                        var questNameId = source.ReadString();
                        if (questNameId != null) instance.QuestNameId = questNameId;
                        break;
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnQuestForcedRequestDTO(), source);
            return instance;
        }

        /// <summary>
        /// A message with no fields, so only the subtype check runs and zero bytes are written.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO), instance.GetType());
        }

        private static PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.SpawnScoutTargetsRequestDTO(), source);
            return instance;
        }

        /// <summary>
        /// A message with no fields; the exact-type check is the only work done.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO), instance.GetType());
        }

        private static PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.UpdateScoutsRequestDTO(), source);
            return instance;
        }

        /// <summary>
        /// A message with no fields; the encoded message is always empty for an instance of the
        /// exact type.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO), instance.GetType());
        }

        private static PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Worldmap.UpgradeScoutLevelRequestDTO(), source);
            return instance;
        }

        /// <summary>
        /// Writes tag 1 as the nested loot table, tag 2 as one nested entry per tracking dictionary
        /// pair, and tag 3 as the level varint when it is non-zero.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO), instance.GetType());
            var lootTable = instance.LootTable;
            if (lootTable != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // StartSubItem reserves the length prefix for the nested loot table and EndSubItem
                // fills it in. The nested Write must therefore run between the two calls, and the
                // token must be passed back unchanged.
                SubItemToken subItemToken = ProtoWriter.StartSubItem(lootTable, dest);
                Write(lootTable, dest);
                ProtoWriter.EndSubItem(subItemToken, dest);
            }
            var trackingDictionary = instance.TrackingDictionary;
            if (trackingDictionary != null)
            {
                // Each dictionary entry becomes its own tag-2 sub-message, the protobuf map
                // layout. A dictionary with two entries produces two tag-2 fields, and an empty
                // dictionary writes nothing.
                Dictionary<string, string> trackingEntries = trackingDictionary as Dictionary<string, string>;
                foreach (var item in trackingEntries)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    // Unlike the loot table above, no object is handed to StartSubItem for an
                    // entry; the pair itself goes to the KeyValuePair overload of Write.
                    SubItemToken subItemToken = ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(subItemToken, dest);
                }
            }
            // A level of 0 is omitted and decodes back to the default 0, so zero round-trips
            // without being sent.
            int lootTableLevel = instance.LootTableLevel;
            if (lootTableLevel != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(lootTableLevel, dest);
            }
        }

        /// <summary>
        /// Decodes the three tags written above, merging into the given instance when one is
        /// passed.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO(), source);
                        // The current loot table is handed to the nested Read, so the decoded loot
                        // table fields are applied onto the existing object rather than onto a
                        // separate one.
                        var existingLootTable = instance.LootTable;
                        // The sub-item token bounds the nested read to this field's length, so the
                        // nested Read's own header loop stops at the end of the loot table and not
                        // at the end of the outer message.
                        var lootTableToken = ProtoReader.StartSubItem(source);

                        var readLootTable = Read(existingLootTable, source);
                        ProtoReader.EndSubItem(lootTableToken, source);
                        var lootTable = readLootTable;
                        // Only a non-null result is stored, so a null from the nested Read keeps
                        // the previous value.
                        if (lootTable != null) instance.LootTable = lootTable;
                        break;
                    case 2:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO(), source);
                        var existingDictionary = instance.TrackingDictionary;
                        // The original reference is kept so that later the code can tell whether a
                        // new dictionary had to be created.
                        var originalDictionary = (object)existingDictionary;
                        var dictionary = existingDictionary ?? new Dictionary<string, string>();
                        // The current field number is remembered so the loop can keep consuming
                        // consecutive entries that share this tag.
                        int fieldNumber = source.FieldNumber;

                        // Entries are read back to back. Each is a length-delimited sub-message
                        // decoded by the KeyValuePair overload of Read, starting from a default
                        // pair, and is added through ICollection Add. On a Dictionary that Add
                        // throws ArgumentException for a duplicate key, so a stream repeating a
                        // key fails instead of overwriting.
                        do
                        {
                            KeyValuePair<string, string> emptyPair = default(KeyValuePair<string, string>);
                            var pairToken = ProtoReader.StartSubItem(source);

                            var pair = Read(emptyPair, source);
                            ProtoReader.EndSubItem(pairToken, source);
                            ((ICollection<KeyValuePair<string, string>>)dictionary).Add(pair);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));

                        // An existing dictionary was filled in place and needs no reassignment, so
                        // only a newly created one is stored. Example: TrackingDictionary is null
                        // and two entries arrive, so a new two-entry dictionary is assigned. If it
                        // already held one entry, the two are appended to it and nothing is
                        // assigned.
                        var newDictionary = originalDictionary == (object)dictionary ? (Dictionary<string, string>)null : dictionary;
                        if (newDictionary != null) instance.TrackingDictionary = newDictionary;
                        break;
                    case 3:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO(), source);
                        // The level is assigned unconditionally, so a later tag 3 overwrites an
                        // earlier one and an explicit 0 on the wire is stored as 0.
                        var lootTableLevel = source.ReadInt32();
                        instance.LootTableLevel = lootTableLevel;
                        break;
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.AddLootTableRequestDTO(), source);
            return instance;
        }

        /// <summary>
        /// VersionQueryRequest carries no fields; its encoded form is always an empty message.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest), instance.GetType());
        }

        /// <summary>
        /// Returns the given instance or a new one, after skipping whatever fields the stream
        /// contains.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest Read(PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.VersionQueryRequest(), source);
            return instance;
        }

        /// <summary>
        /// Tags 1 to 3 are scalars written only when non-default. Tag 4 writes each selected id as
        /// its own varint field rather than one packed block, so the list [5, 9] produces two tag-4
        /// fields.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO), instance.GetType());
            int evolvableFlockerUniqueId = instance.EvolvableFlockerUniqueId;
            if (evolvableFlockerUniqueId != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(evolvableFlockerUniqueId, dest);
            }
            int branchIndex = instance.BranchIndex;
            if (branchIndex != 0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(branchIndex, dest);
            }
            bool byPremium = instance.ByPremium;
            // false is the default for ByPremium and is not sent; Read leaves the property at
            // false when the tag is absent.
            if (byPremium != default(bool))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(byPremium, dest);
            }
            var selectedFlockerIds = instance.SelectedFlockerIds;
            if (selectedFlockerIds != null)
            {
                // List order is preserved on the wire. An empty list writes nothing, which Read
                // treats the same as an absent list.
                List<int> selectedIds = selectedFlockerIds as List<int>;
                foreach (var item in selectedIds)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(item, dest);
                }
            }
        }

        /// <summary>
        /// Decodes the evolve request. Scalars overwrite on each occurrence, while tag 4 ids are
        /// appended to the existing list.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO(), source);
                        int evolvableFlockerUniqueId = source.ReadInt32();
                        instance.EvolvableFlockerUniqueId = evolvableFlockerUniqueId;
                        break;
                    case 2:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO(), source);
                        int branchIndex = source.ReadInt32();
                        instance.BranchIndex = branchIndex;
                        break;
                    case 3:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO(), source);
                        bool byPremium = source.ReadBoolean();
                        instance.ByPremium = byPremium;
                        break;
                    case 4:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO(), source);
                        var existingIds = instance.SelectedFlockerIds;
                        var originalIds = (object)existingIds;
                        // As with the dictionary above, the ids are appended to the existing list
                        // when there is one, and a new list is created only when the property is
                        // null.
                        var ids = existingIds ?? new List<int>();
                        // Tag 4 is accepted in both encodings: one length-delimited block of
                        // packed varints, or repeated single varint fields. Packed and unpacked
                        // senders therefore both decode, while the Write above produces the
                        // unpacked form.
                        if (source.WireType == WireType.String)
                        {
                            var packedToken = ProtoReader.StartSubItem(source);
                            // HasSubValue reports whether another varint remains before the end of
                            // the packed block. For a block holding 5 and 9, both are added and
                            // the loop then stops.
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                                ids.Add(source.ReadInt32());
                            ProtoReader.EndSubItem(packedToken, source);
                        }
                        else
                        {
                            // Consecutive tag-4 fields are drained in one go. TryReadFieldHeader
                            // advances only when the next header carries the same field number, so
                            // any other tag is left for the outer loop.
                            int fieldNumber = source.FieldNumber;

                            do
                            {
                                ids.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        // Only a newly created list is assigned; an existing list has already been
                        // appended to in place.
                        var newIds = originalIds == (object)ids ? (List<int>)null : ids;
                        if (newIds != null) instance.SelectedFlockerIds = newIds;
                        break;
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Flocker.EvolveFlockerInstantlyRequestDTO(), source);
            return instance;
        }

        /// <summary>
        /// Writes the shop name (tag 1, non-null only), the slot id (tag 2) and the count (tag 3);
        /// a slot id or count of 0 is not sent and reads back as 0.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO), instance.GetType());
            var shopName = instance.ShopName;
            if (shopName != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(shopName, dest);
            }
            int slotId = instance.SlotId;
            if (slotId != 0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(slotId, dest);
            }
            int count = instance.Count;
            if (count != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(count, dest);
            }
        }

        /// <summary>
        /// Mirrors the Write above, with tags 1 to 3 mapped onto ShopName, SlotId and Count.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO(), source);
                        var shopName = source.ReadString();
                        if (shopName != null) instance.ShopName = shopName;
                        break;
                    case 2:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO(), source);
                        int slotId = source.ReadInt32();
                        // SlotId is set unconditionally, so a repeated tag 2 leaves the last value
                        // read.
                        instance.SlotId = slotId;
                        break;
                    case 3:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO(), source);
                        int count = source.ReadInt32();
                        // Count is read as a signed 32-bit varint. A negative count written by
                        // WriteInt32 reads back as the same negative number.
                        instance.Count = count;
                        break;
                    default:
                        if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO(), source);
                        source.SkipField();
                        break;
                }
            if (instance == null) ProtoReader.NoteObject(instance = new PELVAVIO.Shared.vLatest.DTO.Inventory.BuyShopOfferWithSpecificSlotAndCountRequestDTO(), source);
            return instance;
        }
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
