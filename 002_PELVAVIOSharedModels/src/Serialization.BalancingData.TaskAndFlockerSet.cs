/*
 * Hand-written protobuf-net read and write routines for two balancing-data types, as part of the
 * partial Serialization type model. Each Read method loops over field headers until the current
 * message ends and switches on the field number. It creates its target object lazily, checks enum
 * values against fixed ranges, and hands each nested list element to the Read overload for that
 * element type. The FlockerSetBalancingData Write and Read must use the same field numbers (1 to
 * 8) and wire types for data to round-trip. Unknown field numbers are skipped, and both Read
 * methods return a non-null object even for an empty message.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Fills obj, or a new instance when obj is null, from source. Fields may arrive in any
        /// order. A scalar field that appears twice keeps its last value, while list fields
        /// accumulate every occurrence.
        /// </summary>
        private static TaskBalancingData Read(TaskBalancingData obj, ProtoReader source)
        {
            int field;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop.
            while ((field = source.ReadFieldHeader()) > 0)
            {
                // The instance is created inside the loop, before the first field is assigned, and
                // registered with the reader via NoteObject. The check after the loop covers the
                // case where no fields arrive.
                if (obj == null)
                {
                    obj = new TaskBalancingData();
                    ProtoReader.NoteObject(obj, source);
                }
                switch (field)
                {
                    case 1:
                    {
                        string nameId = source.ReadString();
                        // A null string is not assigned, so a value already on obj survives. The
                        // same guard is used for every string field below.
                        if (nameId != null)
                        {
                            obj.NameId = nameId;
                        }
                        break;
                    }
                    case 2:
                    {
                        string locaId = source.ReadString();
                        if (locaId != null)
                        {
                            obj.LocaId = locaId;
                        }
                        break;
                    }
                    case 3:
                    {
                        string assetId = source.ReadString();
                        if (assetId != null)
                        {
                            obj.AssetId = assetId;
                        }
                        break;
                    }
                    case 4:
                    {
                        int targetType = source.ReadInt32();
                        // Values outside 0..49 make ThrowEnumException throw before the cast. For
                        // example, 50 is rejected and 49 is accepted.
                        if (targetType < 0 || targetType > 49)
                        {
                            source.ThrowEnumException(typeof(TargetType), targetType);
                        }
                        obj.TargetType = (TargetType)targetType;
                        break;
                    }
                    case 5:
                    {
                        string targetFilter = source.ReadString();
                        if (targetFilter != null)
                        {
                            obj.TargetFilter = targetFilter;
                        }
                        break;
                    }
                    case 6:
                    {
                        // Stored as read, with no range check, so negative amounts are accepted.
                        obj.TargetAmount = source.ReadInt32();
                        break;
                    }
                    case 7:
                    {
                        int filterRule = source.ReadInt32();
                        if (filterRule < 0 || filterRule > 7)
                        {
                            source.ThrowEnumException(typeof(FilterRule), filterRule);
                        }
                        obj.AppliedFilterRule = (FilterRule)filterRule;
                        break;
                    }
                    case 8:
                    {
                        // Reuses the list already on obj and appends to it, so reading into a
                        // populated object adds items rather than replacing them. The property is
                        // only assigned when a new list had to be created.
                        List<LootDropTable> taskLoot = obj.TaskLoot;
                        List<LootDropTable> existing = taskLoot;
                        if (taskLoot == null)
                        {
                            taskLoot = new List<LootDropTable>();
                        }
                        // The current field number is kept so that the do/while keeps consuming
                        // consecutive entries with the same number. If the entries are not
                        // consecutive, for example field 8, then field 9, then field 8 again, case
                        // 8 runs twice, finds the list from the first pass and appends the second
                        // entry to it.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            // Each element is a length-delimited sub-message. The token from
                            // StartSubItem must be passed to EndSubItem, which closes that element
                            // before the next header is read.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // Passing null makes the element reader create a fresh LootDropTable
                            // for every entry.
                            LootDropTable item = Read((LootDropTable)null, source);
                            ProtoReader.EndSubItem(token, source);
                            taskLoot.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        if (existing != taskLoot)
                        {
                            obj.TaskLoot = taskLoot;
                        }
                        break;
                    }
                    case 9:
                    {
                        int triggerDifficulty = source.ReadInt32();
                        // TaskDifficulty is accepted only in the range 0..3, so 4 or -1 throws.
                        if (triggerDifficulty < 0 || triggerDifficulty > 3)
                        {
                            source.ThrowEnumException(typeof(TaskDifficulty), triggerDifficulty);
                        }
                        obj.TriggerDifficulty = (TaskDifficulty)triggerDifficulty;
                        break;
                    }
                    case 10:
                    {
                        // Same list pattern as field 8, filling SkipTaskRequirements with
                        // Requirement sub-messages.
                        List<Requirement> skipTaskRequirements = obj.SkipTaskRequirements;
                        List<Requirement> existing = skipTaskRequirements;
                        if (skipTaskRequirements == null)
                        {
                            skipTaskRequirements = new List<Requirement>();
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            Requirement item = Read((Requirement)null, source);
                            ProtoReader.EndSubItem(token, source);
                            skipTaskRequirements.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        if (existing != skipTaskRequirements)
                        {
                            obj.SkipTaskRequirements = skipTaskRequirements;
                        }
                        break;
                    }
                    case 11:
                    {
                        // Read as a plain int rather than an enum, so no range check applies.
                        obj.DailyBonusType = source.ReadInt32();
                        break;
                    }
                    case 12:
                    {
                        obj.StartAmount = source.ReadInt32();
                        break;
                    }
                    case 13:
                    {
                        // Same list pattern, appending QuestDependentLootAdjustments elements.
                        List<QuestDependentLootAdjustments> adjustments = obj.QuestDependentLootAdjustments;
                        List<QuestDependentLootAdjustments> existing = adjustments;
                        if (adjustments == null)
                        {
                            adjustments = new List<QuestDependentLootAdjustments>();
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            QuestDependentLootAdjustments item = Read((QuestDependentLootAdjustments)null, source);
                            ProtoReader.EndSubItem(token, source);
                            adjustments.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        if (existing != adjustments)
                        {
                            obj.QuestDependentLootAdjustments = adjustments;
                        }
                        break;
                    }
                    case 14:
                    {
                        // Uses the same Requirement reader as field 10 but fills a separate list,
                        // so the field number alone decides which list an entry joins.
                        List<Requirement> spawnRequirements = obj.SpawnRequirements;
                        List<Requirement> existing = spawnRequirements;
                        if (spawnRequirements == null)
                        {
                            spawnRequirements = new List<Requirement>();
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            Requirement item = Read((Requirement)null, source);
                            ProtoReader.EndSubItem(token, source);
                            spawnRequirements.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        if (existing != spawnRequirements)
                        {
                            obj.SpawnRequirements = spawnRequirements;
                        }
                        break;
                    }
                    case 15:
                    {
                        // Stored as read, with no range check.
                        obj.AmountOffset = source.ReadInt32();
                        break;
                    }
                    default:
                    {
                        // Unknown field numbers are skipped rather than rejected, so data carrying
                        // extra fields still loads.
                        source.SkipField();
                        break;
                    }
                }
            }
            // Reached with obj still null only when the caller passed null and the message had no
            // fields. A default instance is returned so callers never get null.
            if (obj == null)
            {
                obj = new TaskBalancingData();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }

        /// <summary>
        /// Writes only fields whose values are non-null. The exact-type check makes an instance of
        /// a derived type throw via ThrowUnexpectedSubtype instead of being written as the base
        /// type.
        /// </summary>
        private static void Write(FlockerSetBalancingData obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(FlockerSetBalancingData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(FlockerSetBalancingData), obj.GetType());
            }

            string nameId = obj.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }

            // Each element gets its own field-2 header, which is the repeated layout Read expects.
            // An empty list writes nothing, and Read then leaves Flockers untouched, so empty and
            // null look the same on the wire.
            List<string> flockers = obj.Flockers;
            if (flockers != null)
            {
                foreach (string current in flockers)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    ProtoWriter.WriteString(current, dest);
                }
            }

            string stackingBonus = obj.StackingBonus;
            if (stackingBonus != null)
            {
                // The field numbers here must stay matched to the cases in the
                // FlockerSetBalancingData Read below; swapping two of them would silently move
                // values between properties.
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(stackingBonus, dest);
            }

            string completionBonus = obj.CompletionBonus;
            if (completionBonus != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(completionBonus, dest);
            }

            string nameLocaId = obj.NameLocaId;
            if (nameLocaId != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(nameLocaId, dest);
            }

            string bonusLocaId = obj.BonusLocaId;
            if (bonusLocaId != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                ProtoWriter.WriteString(bonusLocaId, dest);
            }

            string bonusDescLocaId = obj.BonusDescLocaId;
            if (bonusDescLocaId != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                ProtoWriter.WriteString(bonusDescLocaId, dest);
            }

            string iconAssetId = obj.IconAssetId;
            if (iconAssetId != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                ProtoWriter.WriteString(iconAssetId, dest);
            }
        }

        /// <summary>
        /// Mirrors the Write above, field for field. Like the TaskBalancingData reader, it creates
        /// obj lazily and keeps existing values when a string reads as null.
        /// </summary>
        private static FlockerSetBalancingData Read(FlockerSetBalancingData obj, ProtoReader source)
        {
            int field;

            while ((field = source.ReadFieldHeader()) > 0)
            {
                if (obj == null)
                {
                    obj = new FlockerSetBalancingData();
                    ProtoReader.NoteObject(obj, source);
                }
                switch (field)
                {
                    case 1:
                    {
                        string nameId = source.ReadString();
                        if (nameId != null)
                        {
                            obj.NameId = nameId;
                        }
                        break;
                    }
                    case 2:
                    {
                        // Appends to any list already on obj and only assigns the property when a
                        // new list was created.
                        List<string> flockers = obj.Flockers;
                        List<string> existing = flockers;
                        if (flockers == null)
                        {
                            flockers = new List<string>();
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            // Strings are length-delimited by themselves, so no
                            // StartSubItem/EndSubItem pair is needed around each one. Consecutive
                            // field-2 entries are consumed by the do/while.
                            flockers.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(fieldNumber));
                        if (existing != flockers)
                        {
                            obj.Flockers = flockers;
                        }
                        break;
                    }
                    case 3:
                    {
                        string stackingBonus = source.ReadString();
                        if (stackingBonus != null)
                        {
                            obj.StackingBonus = stackingBonus;
                        }
                        break;
                    }
                    case 4:
                    {
                        string completionBonus = source.ReadString();
                        if (completionBonus != null)
                        {
                            obj.CompletionBonus = completionBonus;
                        }
                        break;
                    }
                    case 5:
                    {
                        string nameLocaId = source.ReadString();
                        if (nameLocaId != null)
                        {
                            obj.NameLocaId = nameLocaId;
                        }
                        break;
                    }
                    case 6:
                    {
                        string bonusLocaId = source.ReadString();
                        if (bonusLocaId != null)
                        {
                            obj.BonusLocaId = bonusLocaId;
                        }
                        break;
                    }
                    case 7:
                    {
                        string bonusDescLocaId = source.ReadString();
                        if (bonusDescLocaId != null)
                        {
                            obj.BonusDescLocaId = bonusDescLocaId;
                        }
                        break;
                    }
                    case 8:
                    {
                        string iconAssetId = source.ReadString();
                        if (iconAssetId != null)
                        {
                            obj.IconAssetId = iconAssetId;
                        }
                        break;
                    }
                    default:
                    {
                        // Unknown numbers are skipped, as in the task reader.
                        source.SkipField();
                        break;
                    }
                }
            }
            // Guarantees a non-null result when the message had no fields and no instance was
            // passed in.
            if (obj == null)
            {
                obj = new FlockerSetBalancingData();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
    }
}
