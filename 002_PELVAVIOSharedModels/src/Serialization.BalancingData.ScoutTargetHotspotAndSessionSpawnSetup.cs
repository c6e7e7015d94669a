/*
 * Decodes a protocol-buffer stream into a ScoutTargetHotspotBalancingData and encodes a
 * SessionSpawnSetupBalancingData into one, as part of a TypeModel whose other Read and Write
 * overloads handle the nested message types. Read loops over field headers and dispatches on the
 * field number. Scalar fields are assigned directly and enum values are range-checked. Repeated
 * fields are appended into the target's existing collections or into new ones. Nested messages are
 * bracketed by StartSubItem and EndSubItem around a call to the matching overload. Write works the
 * other way: it emits each populated field with its number and wire type, skipping null references
 * and zero integers, and the reader is built to accept exactly that layout.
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
        /// Reads fields until the current message ends and returns the populated object. When a is
        /// null, the object is created only once a field arrives, or at the end if none did. When a
        /// is an existing object, the stream is merged into it: fields absent from the stream keep
        /// their values, and repeated fields are appended rather than replaced.
        /// </summary>
        private static ScoutTargetHotspotBalancingData Read(ScoutTargetHotspotBalancingData a, ProtoReader b)
        {
            // These enum locals live outside the loop, but each enum case either assigns a
            // validated value or throws before the property is set, so a stale or default value is
            // never written.
            MissionTemplateType missionTemplateType = default(MissionTemplateType);
            RelativeLevelType relativeLevelType = default(RelativeLevelType);
            CombatTableType combatTableType = default(CombatTableType);
            int num;
            // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item,
            // which ends the loop.
            while ((num = b.ReadFieldHeader()) > 0)
            {
                // The instance is created and registered with the reader before any field is
                // stored or any nested message is read, so the reader knows the object from its
                // first field on.
                if (a == null)
                {
                    a = new ScoutTargetHotspotBalancingData();
                    ProtoReader.NoteObject(a, b);
                }
                string text;
                int num2;
                int fieldNumber;
                switch (num)
                {
                    case 1:
                        text = b.ReadString();
                        // A null result leaves the property's previous value untouched instead of
                        // clearing it; the same pattern is used for every string field below.
                        if (text != null)
                        {
                            a.NameId = text;
                        }
                        break;
                    case 2:
                        text = b.ReadString();
                        if (text != null)
                        {
                            a.AssetId = text;
                        }
                        break;
                    case 3:
                        num2 = b.ReadInt32();
                        // Only 0 through 25 are accepted; any other number, for example 26 or -1,
                        // raises an enum exception instead of storing an undefined
                        // MissionTemplateType.
                        if (num2 >= 0 && num2 <= 25)
                        {
                            missionTemplateType = (MissionTemplateType)num2;
                        }
                        else
                        {
                            b.ThrowEnumException(typeof(MissionTemplateType), num2);
                        }
                        a.MissionType = missionTemplateType;
                        break;
                    case 4:
                        num2 = b.ReadInt32();
                        // Valid RelativeLevelType numbers are 0 through 3, so a stored 4 or -1
                        // raises an enum exception.
                        if (num2 >= 0 && num2 <= 3)
                        {
                            relativeLevelType = (RelativeLevelType)num2;
                        }
                        else
                        {
                            b.ThrowEnumException(typeof(RelativeLevelType), num2);
                        }
                        a.LevelType = relativeLevelType;
                        break;
                    case 5:
                        num2 = b.ReadInt32();
                        // Level, Weight, Rarity and the other plain integers are stored without
                        // any range check, so negative values are accepted as they are.
                        a.Level = num2;
                        break;
                    case 6:
                        num2 = b.ReadInt32();
                        a.Weight = num2;
                        break;
                    case 7:
                    {
                        // The existing list is kept so that a merge appends to it. For example, an
                        // existing ["a"] followed by stream entries "b" and "c" ends as
                        // ["a","b","c"]. The copy in list lets the code detect later whether a new
                        // list had to be created.
                        List<string> templateFilterList = a.TemplateFilterList;
                        List<string> list = templateFilterList;
                        if (templateFilterList == null)
                        {
                            templateFilterList = new List<string>();
                        }
                        fieldNumber = b.FieldNumber;
                        // A do-while is used because the header for the first element was already
                        // consumed by the outer loop. TryReadFieldHeader consumes the next header
                        // only if it carries the same field number, so adjacent entries are
                        // collected in one pass. A later, non-adjacent entry re-enters this case
                        // and appends to the same list.
                        do
                        {
                            templateFilterList.Add(b.ReadString());
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                        // The setter is called only when a new list was created; otherwise the
                        // existing list was filled in place.
                        if (!ReferenceEquals(list, templateFilterList))
                        {
                            a.TemplateFilterList = templateFilterList;
                        }
                        break;
                    }
                    case 8:
                    {
                        // The same append-or-create pattern as field 7 applies to this second
                        // string filter list.
                        List<string> combatBackgroundFilterList = a.CombatBackgroundFilterList;
                        List<string> list = combatBackgroundFilterList;
                        if (combatBackgroundFilterList == null)
                        {
                            combatBackgroundFilterList = new List<string>();
                        }
                        fieldNumber = b.FieldNumber;
                        do
                        {
                            combatBackgroundFilterList.Add(b.ReadString());
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                        if (!ReferenceEquals(list, combatBackgroundFilterList))
                        {
                            a.CombatBackgroundFilterList = combatBackgroundFilterList;
                        }
                        break;
                    }
                    case 9:
                    {
                        // Requirements are nested messages. Each element is read through its own
                        // sub-item.
                        List<Requirement> spawnRequirements = a.SpawnRequirements;
                        List<Requirement> list = spawnRequirements;
                        if (spawnRequirements == null)
                        {
                            spawnRequirements = new List<Requirement>();
                        }
                        fieldNumber = b.FieldNumber;
                        do
                        {
                            // StartSubItem limits the reader to this element's length-prefixed
                            // bytes. Passing null to Read makes it create a fresh Requirement.
                            // EndSubItem then returns the reader to the outer message.
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            Requirement requirement = Read((Requirement)null, b);
                            ProtoReader.EndSubItem(token, b);
                            spawnRequirements.Add(requirement);
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                        if (!ReferenceEquals(list, spawnRequirements))
                        {
                            a.SpawnRequirements = spawnRequirements;
                        }
                        break;
                    }
                    case 10:
                    {
                        // The same repeated-sub-item pattern is used for LootDropTable elements
                        // here and in fields 18 to 20.
                        List<LootDropTable> hiddenLootTable = a.HiddenLootTable;
                        List<LootDropTable> list = hiddenLootTable;
                        if (hiddenLootTable == null)
                        {
                            hiddenLootTable = new List<LootDropTable>();
                        }
                        fieldNumber = b.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            LootDropTable lootDropTable = Read((LootDropTable)null, b);
                            ProtoReader.EndSubItem(token, b);
                            hiddenLootTable.Add(lootDropTable);
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                        if (!ReferenceEquals(list, hiddenLootTable))
                        {
                            a.HiddenLootTable = hiddenLootTable;
                        }
                        break;
                    }
                    case 11:
                        num2 = b.ReadInt32();
                        a.Rarity = num2;
                        break;
                    case 12:
                        text = b.ReadString();
                        if (text != null)
                        {
                            a.LocaId = text;
                        }
                        break;
                    case 13:
                    {
                        // OpenRequirements is filled exactly like SpawnRequirements in field 9,
                        // only from field 13.
                        List<Requirement> openRequirements = a.OpenRequirements;
                        List<Requirement> list = openRequirements;
                        if (openRequirements == null)
                        {
                            openRequirements = new List<Requirement>();
                        }
                        fieldNumber = b.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            Requirement requirement = Read((Requirement)null, b);
                            ProtoReader.EndSubItem(token, b);
                            openRequirements.Add(requirement);
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                        if (!ReferenceEquals(list, openRequirements))
                        {
                            a.OpenRequirements = openRequirements;
                        }
                        break;
                    }
                    case 14:
                        text = b.ReadString();
                        if (text != null)
                        {
                            a.EnemyIconId = text;
                        }
                        break;
                    case 15:
                        text = b.ReadString();
                        if (text != null)
                        {
                            a.PresenterId = text;
                        }
                        break;
                    case 16:
                    {
                        // Dialog triggers arrive as repeated key/value sub-messages and are merged
                        // into the existing dictionary when one is present.
                        Dictionary<DialogTrigger, string> dialogTriggers = a.DialogTriggers;
                        Dictionary<DialogTrigger, string> dictionary = dialogTriggers;
                        if (dialogTriggers == null)
                        {
                            dialogTriggers = new Dictionary<DialogTrigger, string>();
                        }
                        fieldNumber = b.FieldNumber;
                        do
                        {
                            // Each pair is read starting from a default KeyValuePair, because the
                            // pair is a struct and has nothing to merge into.
                            KeyValuePair<DialogTrigger, string> item = default(KeyValuePair<DialogTrigger, string>);
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            KeyValuePair<DialogTrigger, string> keyValuePair = Read(item, b);
                            ProtoReader.EndSubItem(token, b);
                            ((ICollection<KeyValuePair<DialogTrigger, string>>)dialogTriggers).Add(keyValuePair);
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                        if (!ReferenceEquals(dictionary, dialogTriggers))
                        {
                            a.DialogTriggers = dialogTriggers;
                        }
                        break;
                    }
                    case 17:
                        num2 = b.ReadInt32();
                        a.ForcedTeamPower = num2;
                        break;
                    case 18:
                    {
                        // The normal, hard and insane loot tables in fields 18, 19 and 20 follow
                        // identical logic and differ only in the target property.
                        List<LootDropTable> lootTableNormal = a.LootTableNormal;
                        List<LootDropTable> list = lootTableNormal;
                        if (lootTableNormal == null)
                        {
                            lootTableNormal = new List<LootDropTable>();
                        }
                        fieldNumber = b.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            LootDropTable lootDropTable = Read((LootDropTable)null, b);
                            ProtoReader.EndSubItem(token, b);
                            lootTableNormal.Add(lootDropTable);
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                        if (!ReferenceEquals(list, lootTableNormal))
                        {
                            a.LootTableNormal = lootTableNormal;
                        }
                        break;
                    }
                    case 19:
                    {
                        List<LootDropTable> lootTableHard = a.LootTableHard;
                        List<LootDropTable> list = lootTableHard;
                        if (lootTableHard == null)
                        {
                            lootTableHard = new List<LootDropTable>();
                        }
                        fieldNumber = b.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            LootDropTable lootDropTable = Read((LootDropTable)null, b);
                            ProtoReader.EndSubItem(token, b);
                            lootTableHard.Add(lootDropTable);
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                        if (!ReferenceEquals(list, lootTableHard))
                        {
                            a.LootTableHard = lootTableHard;
                        }
                        break;
                    }
                    case 20:
                    {
                        List<LootDropTable> lootTableInsane = a.LootTableInsane;
                        List<LootDropTable> list = lootTableInsane;
                        if (lootTableInsane == null)
                        {
                            lootTableInsane = new List<LootDropTable>();
                        }
                        fieldNumber = b.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            LootDropTable lootDropTable = Read((LootDropTable)null, b);
                            ProtoReader.EndSubItem(token, b);
                            lootTableInsane.Add(lootDropTable);
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                        if (!ReferenceEquals(list, lootTableInsane))
                        {
                            a.LootTableInsane = lootTableInsane;
                        }
                        break;
                    }
                    case 21:
                        // Booleans are assigned directly with no null handling, because the read
                        // always yields a value.
                        a.UnlimitedLifeTime = b.ReadBoolean();
                        break;
                    case 22:
                        num2 = b.ReadInt32();
                        a.WaveCount = num2;
                        break;
                    case 23:
                        a.IsBoss = b.ReadBoolean();
                        break;
                    case 24:
                        num2 = b.ReadInt32();
                        a.OverrideZone = num2;
                        break;
                    case 25:
                        text = b.ReadString();
                        if (text != null)
                        {
                            a.OverrideHint = text;
                        }
                        break;
                    case 26:
                        text = b.ReadString();
                        if (text != null)
                        {
                            a.ContentAssetId = text;
                        }
                        break;
                    case 27:
                        text = b.ReadString();
                        if (text != null)
                        {
                            a.LockedContentAssetId = text;
                        }
                        break;
                    case 28:
                        a.ClanEgg = b.ReadBoolean();
                        break;
                    case 29:
                        a.AllowQuickBattle = b.ReadBoolean();
                        break;
                    case 30:
                        num2 = b.ReadInt32();
                        // Valid CombatTableType numbers are 0 through 5. Anything else raises an
                        // enum exception before DefaultCombatTableType is assigned.
                        if (num2 >= 0 && num2 <= 5)
                        {
                            combatTableType = (CombatTableType)num2;
                        }
                        else
                        {
                            b.ThrowEnumException(typeof(CombatTableType), num2);
                        }
                        a.DefaultCombatTableType = combatTableType;
                        break;
                    default:
                        // Unknown field numbers are skipped rather than rejected, so data carrying
                        // extra fields still reads, and those extra fields are discarded.
                        b.SkipField();
                        break;
                }
            }
            // If the message had no fields and no object was passed in, a new default instance is
            // still created and registered, so the method returns a non-null object in that case.
            if (a == null)
            {
                a = new ScoutTargetHotspotBalancingData();
                ProtoReader.NoteObject(a, b);
            }
            return a;
        }

        /// <summary>
        /// Writes fields 1 to 6 in numeric order. Null references and a zero iteration count are
        /// omitted, so reading them back leaves those properties at whatever the reader's target
        /// already holds.
        /// </summary>
        private static void Write(SessionSpawnSetupBalancingData sessionSpawnSetupBalancingData, ProtoWriter protoWriter)
        {
            // Only the exact type is accepted. Derived instances are rejected because this method
            // has no way to encode their extra data.
            if (sessionSpawnSetupBalancingData.GetType() != typeof(SessionSpawnSetupBalancingData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(SessionSpawnSetupBalancingData), sessionSpawnSetupBalancingData.GetType());
            }
            string nameId = sessionSpawnSetupBalancingData.NameId;
            // A null NameId writes nothing, which matches the reader leaving the property
            // unchanged when the field is missing.
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, protoWriter);
                ProtoWriter.WriteString(nameId, protoWriter);
            }
            List<string> randomMarkerSessionSlots = sessionSpawnSetupBalancingData.RandomMarkerSessionSlots;
            if (randomMarkerSessionSlots != null)
            {
                // Each element gets its own field header rather than a packed block. This is the
                // layout a reader collects with a same-number header loop. An empty list writes
                // nothing, so on the wire it looks the same as a null list.
                foreach (string slot in randomMarkerSessionSlots)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, protoWriter);
                    ProtoWriter.WriteString(slot, protoWriter);
                }
            }
            List<string> eventMarkerSessionSlots = sessionSpawnSetupBalancingData.EventMarkerSessionSlots;
            // Event marker slots use the same unpacked per-element layout as field 2, under field
            // number 3.
            if (eventMarkerSessionSlots != null)
            {
                foreach (string slot in eventMarkerSessionSlots)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, protoWriter);
                    ProtoWriter.WriteString(slot, protoWriter);
                }
            }
            List<string> storyMarkerSessionSlots = sessionSpawnSetupBalancingData.StoryMarkerSessionSlots;
            // Story marker slots use the same per-element layout again, under field number 4.
            if (storyMarkerSessionSlots != null)
            {
                foreach (string slot in storyMarkerSessionSlots)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, protoWriter);
                    ProtoWriter.WriteString(slot, protoWriter);
                }
            }
            int amountOfSessionSlotIterations = sessionSpawnSetupBalancingData.AmountOfSessionSlotIterations;
            // Zero is treated as the default and is not written. A reader that never sees field 5
            // keeps its current value, which is 0 for a fresh object.
            if (amountOfSessionSlotIterations != 0)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, protoWriter);
                ProtoWriter.WriteInt32(amountOfSessionSlotIterations, protoWriter);
            }
            // Requirements are written as nested length-delimited messages under field 6, one
            // header per element.
            List<Requirement> sessionSetupRequirements = sessionSpawnSetupBalancingData.SessionSetupRequirements;
            if (sessionSetupRequirements != null)
            {
                foreach (Requirement current in sessionSetupRequirements)
                {
                    ProtoWriter.WriteFieldHeader(6, WireType.String, protoWriter);
                    // StartSubItem reserves the length prefix for this element. The Requirement
                    // overload of Write fills in its fields, and EndSubItem finalizes the length
                    // so the reader can bound the nested message.
                    SubItemToken token = ProtoWriter.StartSubItem(current, protoWriter);
                    Write(current, protoWriter);
                    ProtoWriter.EndSubItem(token, protoWriter);
                }
            }
        }
    }
}
