/*
 * Reads and writes three balancing-data records in protobuf wire format, as part of a partial
 * TypeModel class driven by ProtoReader and ProtoWriter. Each Read loops over field headers until
 * the current message ends. It creates its target object lazily and registers it with the reader,
 * appends repeated fields into an existing or new collection, and skips unknown field numbers.
 * Each Write emits a field only when it is non-null or not the enum default. Nested messages sit
 * between StartSubItem and EndSubItem and are handled by other Read and Write overloads of this
 * class, such as those for LootDropTable, Requirement and KeyValuePair<string,int>. Enums pass
 * through explicit switch tables, so wire numbers stay fixed no matter what numeric values the
 * enums hold.
 */
#pragma warning disable CS1591, CS0612, CS3021
using ProtoBuf;
using System;
using System.Collections.Generic;


namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills a SessionSpawnSetupBalancingData from the current message and returns it. A
        /// non-null obj is merged into, and a null obj yields a new instance. Field 1 is NameId,
        /// fields 2 to 4 are repeated strings, field 5 is an int32, and field 6 holds repeated
        /// Requirement sub-messages.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData obj, ProtoReader reader)
        {
            // ReadFieldHeader returns 0 once the message or the enclosing sub-item is used up,
            // which is the only way this loop ends.
            while (reader.ReadFieldHeader() > 0) switch (reader.FieldNumber)
                {
                    case 1:
                        // Every case repeats this lazy creation, so the instance exists and is
                        // registered with the reader before the first field value is stored,
                        // whichever field number comes first.
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        string nameId = reader.ReadString();
                        // A null result never overwrites a NameId the object already has.
                        if (nameId != null) obj.NameId = nameId;
                        break;
                    case 2:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The _nv copy keeps the original reference so that, after reading, the
                        // code can tell whether a new list was made. If the property was null, a
                        // new list is filled and assigned. If a list already existed, values are
                        // appended to it in place and the setter is not called.
                        List<string> randomMarkerSessionSlots = obj.RandomMarkerSessionSlots, randomMarkerSessionSlots_nv = randomMarkerSessionSlots;
                        if (randomMarkerSessionSlots == null) randomMarkerSessionSlots = new List<string>();

                        // Repeated strings are unpacked, so each one carries its own header.
                        // TryReadFieldHeader consumes the next header only if it has this same
                        // field number. For the stream 2:"a", 2:"b", 3:"c", the loop reads "a" and
                        // "b" and stops before field 3.
                        int randomMarkerSessionSlots_field = reader.FieldNumber;
                        do
                        {
                            // Occurrences of field 2 that are not next to each other re-enter this
                            // case and append to the same list, so order is preserved across gaps.
                            randomMarkerSessionSlots.Add(reader.ReadString());
                        } while (reader.TryReadFieldHeader(randomMarkerSessionSlots_field));
                        // Compares references, not contents: _nv ends up null when the existing
                        // list was reused, which skips the setter below.
                        randomMarkerSessionSlots_nv = randomMarkerSessionSlots == randomMarkerSessionSlots_nv ? null : randomMarkerSessionSlots;
                        if (randomMarkerSessionSlots_nv != null) obj.RandomMarkerSessionSlots = randomMarkerSessionSlots_nv;
                        break;
                    case 3:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Same append-or-create handling as field 2, applied to
                        // EventMarkerSessionSlots.
                        List<string> eventMarkerSessionSlots = obj.EventMarkerSessionSlots, eventMarkerSessionSlots_nv = eventMarkerSessionSlots;
                        if (eventMarkerSessionSlots == null) eventMarkerSessionSlots = new List<string>();
                        int eventMarkerSessionSlots_field = reader.FieldNumber;
                        do
                        {
                            eventMarkerSessionSlots.Add(reader.ReadString());
                        } while (reader.TryReadFieldHeader(eventMarkerSessionSlots_field));
                        eventMarkerSessionSlots_nv = eventMarkerSessionSlots == eventMarkerSessionSlots_nv ? null : eventMarkerSessionSlots;
                        if (eventMarkerSessionSlots_nv != null) obj.EventMarkerSessionSlots = eventMarkerSessionSlots_nv;
                        break;
                    case 4:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Same append-or-create handling, applied to StoryMarkerSessionSlots.
                        List<string> storyMarkerSessionSlots = obj.StoryMarkerSessionSlots, storyMarkerSessionSlots_nv = storyMarkerSessionSlots;
                        if (storyMarkerSessionSlots == null) storyMarkerSessionSlots = new List<string>();
                        int storyMarkerSessionSlots_field = reader.FieldNumber;
                        do
                        {
                            storyMarkerSessionSlots.Add(reader.ReadString());
                        } while (reader.TryReadFieldHeader(storyMarkerSessionSlots_field));
                        storyMarkerSessionSlots_nv = storyMarkerSessionSlots == storyMarkerSessionSlots_nv ? null : storyMarkerSessionSlots;
                        if (storyMarkerSessionSlots_nv != null) obj.StoryMarkerSessionSlots = storyMarkerSessionSlots_nv;
                        break;
                    case 5:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // A plain assignment, so if field 5 appears more than once the last value
                        // wins.
                        int amountOfSessionSlotIterations = reader.ReadInt32();
                        obj.AmountOfSessionSlotIterations = amountOfSessionSlotIterations;
                        break;
                    case 6:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Each Requirement is a length-delimited sub-message and is collected with
                        // the same append-or-create logic as the string lists.
                        List<PELVAVIO.Shared.vLatest.Generic.Requirement> sessionSetupRequirements = obj.SessionSetupRequirements, sessionSetupRequirements_nv = sessionSetupRequirements;
                        if (sessionSetupRequirements == null) sessionSetupRequirements = new List<PELVAVIO.Shared.vLatest.Generic.Requirement>();
                        int sessionSetupRequirements_field = reader.FieldNumber;
                        do
                        {
                            // StartSubItem limits the reader to the nested message's length. The
                            // token it returns must reach EndSubItem, or the outer message's
                            // position is lost.
                            var tmp = ProtoReader.StartSubItem(reader);
                            // Passing a typed null picks the Requirement overload and makes it
                            // build a new instance for each element.
                            PELVAVIO.Shared.vLatest.Generic.Requirement sessionSetupRequirements_newItem = Read((PELVAVIO.Shared.vLatest.Generic.Requirement)null, reader);
                            ProtoReader.EndSubItem(tmp, reader);
                            sessionSetupRequirements.Add(sessionSetupRequirements_newItem);
                        } while (reader.TryReadFieldHeader(sessionSetupRequirements_field));
                        sessionSetupRequirements_nv = sessionSetupRequirements == sessionSetupRequirements_nv ? null : sessionSetupRequirements;
                        if (sessionSetupRequirements_nv != null) obj.SessionSetupRequirements = sessionSetupRequirements_nv;
                        break;
                    // Unknown field numbers are skipped rather than rejected, so messages with
                    // extra fields still load. The object is created even when every field is
                    // unknown.
                    default:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                }
            // An empty message still returns a new, registered instance, never null.
            if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.SessionSpawnSetupBalancingData(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes a ScoutTargetSessionSlotBalancingData as fields 1 to 5, matching the numbering
        /// its Read overload below expects.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData obj, ProtoWriter dest)
        {
            // Only the exact type is accepted. A subclass instance throws, since this writer knows
            // only this type's fields.
            if (((object)obj).GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData), obj.GetType());
            string nameId = obj.NameId;
            // A null NameId is omitted entirely, and on reading the property is left as the
            // constructor set it.
            if (nameId != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoWriter.WriteString(nameId, dest); }
            List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> spawnRules = obj.SpawnRules, spawnRules_nv = spawnRules;
            // A null list writes nothing. An empty list also writes nothing, so after a round trip
            // the reader leaves SpawnRules untouched rather than setting an empty list.
            if (spawnRules != null)
            {
                foreach (var item in spawnRules_nv)
                {
                    // Each LootDropTable gets its own field-2 header and length-delimited body,
                    // which is the unpacked layout the reader's TryReadFieldHeader loop consumes.
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    // The token returned here must be handed back to EndSubItem, which completes
                    // the nested message's length.
                    var tmp = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(tmp, dest);
                }
            }
            Dictionary<string, int> minSpawnRulesPerSession = obj.MinSpawnRulesPerSession, minSpawnRulesPerSession_nv = minSpawnRulesPerSession;
            if (minSpawnRulesPerSession != null)
            {
                // Entries are written in the dictionary's enumeration order, one field-3
                // sub-message per KeyValuePair, through the KeyValuePair<string,int> Write
                // overload.
                foreach (var item in minSpawnRulesPerSession_nv)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    // No object reference is passed here because the entry is a KeyValuePair,
                    // which is a value type.
                    var tmp = ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(tmp, dest);
                }
            }
            Dictionary<string, int> maxSpawnRulesPerSession = obj.MaxSpawnRulesPerSession, maxSpawnRulesPerSession_nv = maxSpawnRulesPerSession;
            if (maxSpawnRulesPerSession != null)
            {
                foreach (var item in maxSpawnRulesPerSession_nv)
                {
                    // Max counts use field 4 with the same per-entry sub-message layout as the min
                    // counts.
                    ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                    var tmp = ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(tmp, dest);
                }
            }
            List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> spawnRuleAlternatives = obj.SpawnRuleAlternatives, spawnRuleAlternatives_nv = spawnRuleAlternatives;
            if (spawnRuleAlternatives != null)
            {
                foreach (var item in spawnRuleAlternatives_nv)
                {
                    // Same layout as SpawnRules, under field 5.
                    ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                    var tmp = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(tmp, dest);
                }
            }
        }
        /// <summary>
        /// Fills a ScoutTargetSessionSlotBalancingData, merging into obj when one is given. It uses
        /// the same lazy creation, append-or-create collections and skipping of unknown fields as
        /// the SessionSpawnSetup reader above.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData obj, ProtoReader reader)
        {
            while (reader.ReadFieldHeader() > 0) switch (reader.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        string nameId = reader.ReadString();
                        if (nameId != null) obj.NameId = nameId;
                        break;
                    case 2:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The _nv reference check again decides whether the setter runs: a null
                        // property gets a new filled list, and an existing list is appended to in
                        // place.
                        List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> spawnRules = obj.SpawnRules, spawnRules_nv = spawnRules;
                        if (spawnRules == null) spawnRules = new List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
                        int spawnRules_field = reader.FieldNumber;
                        do
                        {
                            // Each LootDropTable is read inside its own sub-item bounds, and a new
                            // instance is built per element.
                            var tmp = ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.Generic.LootDropTable spawnRules_newItem = Read((PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, reader);
                            ProtoReader.EndSubItem(tmp, reader);
                            spawnRules.Add(spawnRules_newItem);
                        } while (reader.TryReadFieldHeader(spawnRules_field));
                        spawnRules_nv = spawnRules == spawnRules_nv ? null : spawnRules;
                        if (spawnRules_nv != null) obj.SpawnRules = spawnRules_nv;
                        break;
                    case 3:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // When the object already holds a dictionary, entries from the stream are
                        // added into it rather than replacing it.
                        Dictionary<string, int> minSpawnRulesPerSession = obj.MinSpawnRulesPerSession, minSpawnRulesPerSession_nv = minSpawnRulesPerSession;
                        if (minSpawnRulesPerSession == null) minSpawnRulesPerSession = new Dictionary<string, int>();
                        int minSpawnRulesPerSession_field = reader.FieldNumber;
                        do
                        {
                            // Each entry starts as an empty KeyValuePair, and the KeyValuePair
                            // overload returns the pair it decoded from the sub-message.
                            KeyValuePair<string, int> minSpawnRulesPerSession_newItem = new KeyValuePair<string, int>();
                            {
                                var tmp = ProtoReader.StartSubItem(reader);
                                minSpawnRulesPerSession_newItem = Read(minSpawnRulesPerSession_newItem, reader);
                                ProtoReader.EndSubItem(tmp, reader);
                            }
                            // Dictionary.Add throws ArgumentException on a key already present,
                            // whether that key repeats within the stream or was already in a
                            // pre-existing dictionary. Entries are not overwritten.
                            minSpawnRulesPerSession.Add(minSpawnRulesPerSession_newItem.Key, minSpawnRulesPerSession_newItem.Value);
                        } while (reader.TryReadFieldHeader(minSpawnRulesPerSession_field));
                        // Assigns the dictionary only when a new one was created because the
                        // property was null.
                        minSpawnRulesPerSession_nv = minSpawnRulesPerSession == minSpawnRulesPerSession_nv ? null : minSpawnRulesPerSession;
                        if (minSpawnRulesPerSession_nv != null) obj.MinSpawnRulesPerSession = minSpawnRulesPerSession_nv;
                        break;
                    case 4:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Same per-entry decoding and duplicate-key behaviour as field 3, applied
                        // to MaxSpawnRulesPerSession.
                        Dictionary<string, int> maxSpawnRulesPerSession = obj.MaxSpawnRulesPerSession, maxSpawnRulesPerSession_nv = maxSpawnRulesPerSession;
                        if (maxSpawnRulesPerSession == null) maxSpawnRulesPerSession = new Dictionary<string, int>();
                        int maxSpawnRulesPerSession_field = reader.FieldNumber;
                        do
                        {
                            KeyValuePair<string, int> maxSpawnRulesPerSession_newItem = new KeyValuePair<string, int>();
                            {
                                var tmp = ProtoReader.StartSubItem(reader);
                                maxSpawnRulesPerSession_newItem = Read(maxSpawnRulesPerSession_newItem, reader);
                                ProtoReader.EndSubItem(tmp, reader);
                            }
                            maxSpawnRulesPerSession.Add(maxSpawnRulesPerSession_newItem.Key, maxSpawnRulesPerSession_newItem.Value);
                        } while (reader.TryReadFieldHeader(maxSpawnRulesPerSession_field));
                        maxSpawnRulesPerSession_nv = maxSpawnRulesPerSession == maxSpawnRulesPerSession_nv ? null : maxSpawnRulesPerSession;
                        if (maxSpawnRulesPerSession_nv != null) obj.MaxSpawnRulesPerSession = maxSpawnRulesPerSession_nv;
                        break;
                    case 5:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Field 5 is decoded exactly like field 2, into SpawnRuleAlternatives.
                        List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> spawnRuleAlternatives = obj.SpawnRuleAlternatives, spawnRuleAlternatives_nv = spawnRuleAlternatives;
                        if (spawnRuleAlternatives == null) spawnRuleAlternatives = new List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
                        int spawnRuleAlternatives_field = reader.FieldNumber;
                        do
                        {
                            var tmp = ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.Generic.LootDropTable spawnRuleAlternatives_newItem = Read((PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, reader);
                            ProtoReader.EndSubItem(tmp, reader);
                            spawnRuleAlternatives.Add(spawnRuleAlternatives_newItem);
                        } while (reader.TryReadFieldHeader(spawnRuleAlternatives_field));
                        spawnRuleAlternatives_nv = spawnRuleAlternatives == spawnRuleAlternatives_nv ? null : spawnRuleAlternatives;
                        if (spawnRuleAlternatives_nv != null) obj.SpawnRuleAlternatives = spawnRuleAlternatives_nv;
                        break;
                    // Unknown fields are skipped so that extra data does not stop the load.
                    default:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                }
            // A message with no fields still yields a new instance.
            if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSessionSlotBalancingData(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes a HotspotSpawnRuleBalancingData as fields 1 to 4: NameId, two enums as varints,
        /// and repeated LootDropTable sub-messages.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData obj, ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData), obj.GetType());
            string nameId = obj.NameId;
            if (nameId != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, dest); ProtoWriter.WriteString(nameId, dest); }
            PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType spawnContentType = obj.SpawnContentType;
            // A value equal to default(ScoutTargetSpawnContentType) is not written, and the reader
            // then leaves SpawnContentType at its constructed value.
            if (spawnContentType != default(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                // Each member maps explicitly to a wire number, for example Collectable to 1. Any
                // value not named here, such as an out-of-range cast integer, throws instead of
                // being written. This table must mirror the reader's switch for field 2.
                switch (spawnContentType)
                {
                    case PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType.Hotspot: ProtoWriter.WriteInt32(0, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType.Collectable: ProtoWriter.WriteInt32(1, dest); break;
                    default: ProtoWriter.ThrowEnumException(dest, spawnContentType); break;
                }
            }
            PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType spawnRuleType = obj.SpawnRuleType;
            // As with field 2, the default enum value is omitted from the output.
            if (spawnRuleType != default(PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                // The eleven named members map to wire numbers 0 to 10 in the listed order, for
                // example FromScoutTarget to 6 and Nothing to 10. Adding a member means extending
                // both this switch and the reader's switch.
                switch (spawnRuleType)
                {
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Basic: ProtoWriter.WriteInt32(0, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionBased: ProtoWriter.WriteInt32(1, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.QuestBased: ProtoWriter.WriteInt32(2, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionQuestBased: ProtoWriter.WriteInt32(3, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.EventBased: ProtoWriter.WriteInt32(4, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionEventBased: ProtoWriter.WriteInt32(5, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.FromScoutTarget: ProtoWriter.WriteInt32(6, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.AdReward: ProtoWriter.WriteInt32(7, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Adventure: ProtoWriter.WriteInt32(8, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Alternative: ProtoWriter.WriteInt32(9, dest); break;
                    case PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Nothing: ProtoWriter.WriteInt32(10, dest); break;
                    default: ProtoWriter.ThrowEnumException(dest, spawnRuleType); break;
                }
            }
            // A null or empty list writes nothing, and each template becomes its own field-4
            // sub-message.
            List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> lootTableTemplates = obj.LootTableTemplates, lootTableTemplates_nv = lootTableTemplates;
            if (lootTableTemplates != null)
            {
                foreach (var item in lootTableTemplates_nv)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                    var tmp = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(tmp, dest);
                }
            }
        }
        /// <summary>
        /// Fills a HotspotSpawnRuleBalancingData, merging into obj when one is given. Enum fields
        /// go through explicit reverse tables, and an unrecognized wire number raises an error
        /// instead of being stored.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData obj, ProtoReader reader)
        {
            while (reader.ReadFieldHeader() > 0) switch (reader.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        string nameId = reader.ReadString();
                        if (nameId != null) obj.NameId = nameId;
                        break;
                    case 2:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The wire value is read as an int32 and translated by the switch below,
                        // not cast, so only 0 and 1 are accepted. For example, 1 becomes
                        // Collectable.
                        int spawnContentType = reader.ReadInt32();
                        PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType spawnContentTypeValue = default(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType);
                        switch (spawnContentType)
                        {
                            case 0: spawnContentTypeValue = PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType.Hotspot; break;
                            case 1: spawnContentTypeValue = PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType.Collectable; break;
                            // The default branch raises an error through ThrowEnumException. The
                            // default value set above only gives the variable a value on that
                            // path.
                            default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.ScoutTargetSpawnContentType), spawnContentType); break;
                        }
                        obj.SpawnContentType = spawnContentTypeValue;
                        break;
                    case 3:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Reverses the writer's table, for example 9 to Alternative. A wire value
                        // of 11 or any other number outside 0 to 10 reaches ThrowEnumException, so
                        // no unmapped value can reach SpawnRuleType.
                        int spawnRuleType = reader.ReadInt32();
                        PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType spawnRuleTypeValue = default(PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType);
                        switch (spawnRuleType)
                        {
                            case 0: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Basic; break;
                            case 1: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionBased; break;
                            case 2: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.QuestBased; break;
                            case 3: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionQuestBased; break;
                            case 4: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.EventBased; break;
                            case 5: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.RegionEventBased; break;
                            case 6: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.FromScoutTarget; break;
                            case 7: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.AdReward; break;
                            case 8: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Adventure; break;
                            case 9: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Alternative; break;
                            case 10: spawnRuleTypeValue = PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType.Nothing; break;
                            default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleType), spawnRuleType); break;
                        }
                        obj.SpawnRuleType = spawnRuleTypeValue;
                        break;
                    case 4:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Loot table templates are collected with the same append-or-create logic
                        // and per-element sub-item reading as the other LootDropTable lists.
                        List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> lootTableTemplates = obj.LootTableTemplates, lootTableTemplates_nv = lootTableTemplates;
                        if (lootTableTemplates == null) lootTableTemplates = new List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
                        int lootTableTemplates_field = reader.FieldNumber;
                        do
                        {
                            var tmp = ProtoReader.StartSubItem(reader);
                            PELVAVIO.Shared.vLatest.Generic.LootDropTable lootTableTemplates_newItem = Read((PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, reader);
                            ProtoReader.EndSubItem(tmp, reader);
                            lootTableTemplates.Add(lootTableTemplates_newItem);
                        } while (reader.TryReadFieldHeader(lootTableTemplates_field));
                        lootTableTemplates_nv = lootTableTemplates == lootTableTemplates_nv ? null : lootTableTemplates;
                        if (lootTableTemplates_nv != null) obj.LootTableTemplates = lootTableTemplates_nv;
                        break;
                    // Unknown field numbers are skipped after the object has been created and
                    // registered.
                    default:
                        if (obj == null)
                        {
                            obj = new PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                        break;
                }
            // An empty message still returns a new, registered instance rather than null.
            if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.HotspotSpawnRuleBalancingData(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021
