/*
 * Reads loot balancing records from protobuf-net wire data and writes combat background records
 * back to it, as hand-written field-by-field serializers on the shared Serialization type model.
 * The base loot reader handles fields 1 to 8 itself and treats fields 10 to 14 as markers for the
 * egg, chest, coin, gacha and combat subtypes. On such a marker it switches the object under
 * construction to that subtype and hands the nested message to the subtype's own reader. Those
 * subtype readers declare no fields of their own, so they only make sure an instance exists and
 * skip whatever they meet; the matching writers only check the exact runtime type. Every reader
 * creates its object lazily and registers it with NoteObject as soon as it exists, and every
 * sub-message read or write is wrapped in a StartSubItem/EndSubItem pair sharing one token.
 */
#pragma warning disable CS1591

namespace PELVAVIO.Shared.Models {
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        #pragma warning disable CS0612, CS0618, CS1591, IDE1006
        /// <summary>
        /// Fills obj, or a new object when obj is null, until the current message ends, and returns
        /// it. The result can be a different instance of a derived type than the one passed in,
        /// because a subtype marker (fields 10 to 14) replaces it. Passing null lets the wire data
        /// choose the concrete type, and an empty message still yields a fresh base
        /// LootBalancingData.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData obj, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns 0 at the end of the current message, which ends the loop.
            // Positive values are field numbers handled one at a time in wire order, so a scalar
            // field that appears twice keeps its later value.
            while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // Each case creates the base object only when first needed and registers it
                    // with NoteObject straight away, before any nested read; the same pattern
                    // repeats in the cases below.
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string nameId = reader.ReadString();
                    // A null string leaves any NameId already on a passed-in object unchanged
                    // rather than clearing it.
                    if(nameId != null) obj.NameId = nameId;
                    break;
                case 2:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Entries are appended to any list the object already holds, so reading into
                    // an existing object adds to Content rather than replacing it; a new list is
                    // made only when Content was null.
                    var content = obj.Content;
                    var oldVal_content = content;
                    if(content == null) content = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry>();
                    // Each entry arrives as its own sub-message under this field number. The
                    // do/while reads the entry whose header the outer loop already consumed, then
                    // TryReadFieldHeader pulls in each directly following entry with the same
                    // number. For fields in the order 2, 2, 5, 2, the inner loop reads two
                    // entries, field 5 is handled, and the outer loop returns here to append the
                    // third, giving three entries.
                    int fieldNumber4 = reader.FieldNumber;
                    do
                    {
                        var entryToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing null makes the entry reader create a new LootTableEntry for each
                        // element, and its return value is what gets stored.
                        var entry = Read((global::PELVAVIO.Shared.vLatest.Generic.LootTableEntry)null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(entryToken, reader);
                        content.Add(entry);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber4));
                    // Assigns back only when this case created the list; an existing list was
                    // filled in place and needs no assignment.
                    if(oldVal_content != content) obj.Content = content;
                    break;
                case 3:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Wire values 0 to 3 map by number to Weighted, Inventory, Percent and
                    // LevelBasedContainers; any other value throws through ThrowEnumException, so
                    // Type is never set to an unlisted number.
                    int typeValue = reader.ReadInt32();
                    switch (typeValue)
                    {
                        case 0: obj.Type = global::PELVAVIO.Shared.vLatest.Generic.LootTableType.Weighted; break;
                        case 1: obj.Type = global::PELVAVIO.Shared.vLatest.Generic.LootTableType.Inventory; break;
                        case 2: obj.Type = global::PELVAVIO.Shared.vLatest.Generic.LootTableType.Percent; break;
                        case 3: obj.Type = global::PELVAVIO.Shared.vLatest.Generic.LootTableType.LevelBasedContainers; break;
                        default: reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.LootTableType), typeValue); break;
                    }
                    break;
                case 4:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string containerItemId = reader.ReadString();
                    if(containerItemId != null) obj.ContainerItemId = containerItemId;
                    break;
                case 5:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Read as a plain 32-bit integer with no range check, so negative values are
                    // kept as they are.
                    obj.OverrideLevel = reader.ReadInt32();
                    break;
                case 6:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ReadSingle reads a 32-bit float as it was written, with no scaling applied
                    // here.
                    obj.ScalingPercentPerLevel = reader.ReadSingle();
                    break;
                case 7:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Values 0, 1 and 2 map to None, LevelBased and Fixed; any other value throws,
                    // as for the fields above.
                    int scalingValue = reader.ReadInt32();
                    switch (scalingValue)
                    {
                        case 0: obj.LootTableScalingType = global::PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType.None; break;
                        case 1: obj.LootTableScalingType = global::PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType.LevelBased; break;
                        case 2: obj.LootTableScalingType = global::PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType.Fixed; break;
                        default: reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.LootTableScalingType), scalingValue); break;
                    }
                    break;
                case 8:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    int sourceValue = reader.ReadInt32();
                    // Wire values 0 to 12 are the only accepted equipment sources; anything else
                    // throws. The mapping is by number, so reordering these members changes what
                    // stored data means.
                    switch (sourceValue)
                    {
                        case 0: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot; break;
                        case 1: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Gacha; break;
                        case 2: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.PremiumGacha; break;
                        case 3: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue; break;
                        case 4: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BoostedCombatLoot; break;
                        case 5: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyGold; break;
                        case 6: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyXp; break;
                        case 7: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BufferMessage; break;
                        case 8: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Dataconfig; break;
                        case 9: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.FallbackPlayer; break;
                        case 10: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.newHatchable; break;
                        case 11: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Reward; break;
                        case 12: obj.OverrideEquipmentSource = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Town; break;
                        default: reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource), sourceValue); break;
                    }
                    break;
                // Each of fields 10 to 14 marks one subtype and carries that subtype's own fields
                // as a nested message. If base fields were already read into an object that is not
                // an egg, a new egg instance is created and registered, and Merge carries the
                // values read so far onto it. For example, NameId from field 1 followed by field
                // 10 gives an egg that still has that NameId. obj then points at the new instance,
                // so base fields that come later in the loop land on it.
                case 10:
                    if (obj != null && !(obj is global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData))
                    {
                        var egg = new global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData();
                        global::ProtoBuf.ProtoReader.NoteObject(egg, reader);
                        obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)global::ProtoBuf.ProtoReader.Merge(reader, obj, egg);
                    }
                    // The nested message is bounded by StartSubItem/EndSubItem, so the egg
                    // reader's loop stops at the end of that sub-message instead of consuming the
                    // rest of the base message.
                    var eggToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // When obj was null the cast passes null and the egg reader creates and
                    // registers the instance itself; when obj was already an egg, the same
                    // instance comes back without any copy.
                    obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)Read((global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData)obj
                        , reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(eggToken, reader);
                    break;
                case 11:
                    // Same switch-and-merge as field 10, for the chest subtype.
                    if (obj != null && !(obj is global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData))
                    {
                        var chest = new global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData();
                        global::ProtoBuf.ProtoReader.NoteObject(chest, reader);
                        obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)global::ProtoBuf.ProtoReader.Merge(reader, obj, chest);
                    }
                    var chestToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)Read((global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData)obj
                        , reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(chestToken, reader);
                    break;
                case 12:
                    // Same switch-and-merge as field 10, for the coin subtype.
                    if (obj != null && !(obj is global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData))
                    {
                        var coin = new global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData();
                        global::ProtoBuf.ProtoReader.NoteObject(coin, reader);
                        obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)global::ProtoBuf.ProtoReader.Merge(reader, obj, coin);
                    }
                    var coinToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)Read((global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData)obj
                        , reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(coinToken, reader);
                    break;
                case 13:
                    // Same switch-and-merge as field 10, for the gacha subtype.
                    if (obj != null && !(obj is global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData))
                    {
                        var gacha = new global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData();
                        global::ProtoBuf.ProtoReader.NoteObject(gacha, reader);
                        obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)global::ProtoBuf.ProtoReader.Merge(reader, obj, gacha);
                    }
                    var gachaToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)Read((global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData)obj
                        , reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(gachaToken, reader);
                    break;
                case 14:
                    // Same switch-and-merge as field 10, for the combat subtype.
                    if (obj != null && !(obj is global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData))
                    {
                        var combat = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData();
                        global::ProtoBuf.ProtoReader.NoteObject(combat, reader);
                        obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)global::ProtoBuf.ProtoReader.Merge(reader, obj, combat);
                    }
                    var combatToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    obj = (global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData)Read((global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData)obj
                        , reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(combatToken, reader);
                    break;
                default:
                    // Unknown field numbers, including 9, are skipped so data with extra fields
                    // still loads. The base object is still created, so a message holding only
                    // unknown fields returns a non-null result.
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
            // Covers an empty message, where the loop body never ran and obj can still be null.
            if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.LootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Writes no fields and rejects any runtime type other than exactly GachaLootBalancingData.
        /// An instance of a further-derived class therefore fails through ThrowUnexpectedSubtype
        /// instead of being written with only this type's fields. Because the subtype defines no
        /// fields here, the nested body it produces is empty.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData obj, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData), obj.GetType());
        }

        /// <summary>
        /// Skips every field in the nested message, since this subtype defines none, and returns
        /// obj unchanged. When obj is null it returns a new, registered GachaLootBalancingData
        /// instead, which is how the base reader gets a gacha instance when the marker comes first.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData obj, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                default:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
            if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.GachaLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Same exact-type check as the gacha writer, for CombatLootBalancingData; it writes no
        /// fields.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData obj, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData), obj.GetType());
        }

        /// <summary>
        /// Same as the gacha reader: every field is skipped and the given or newly created
        /// CombatLootBalancingData is returned.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData obj, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                default:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
            if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CombatLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Same exact-type check as the gacha writer, for ChestLootBalancingData; it writes no
        /// fields.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData obj, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData), obj.GetType());
        }

        /// <summary>
        /// Same as the gacha reader: every field is skipped and the given or newly created
        /// ChestLootBalancingData is returned.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData obj, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                default:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
            if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ChestLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Same exact-type check as the gacha writer, for CoinLootBalancingData; it writes no
        /// fields.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData obj, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData), obj.GetType());
        }

        /// <summary>
        /// Same as the gacha reader: every field is skipped and the given or newly created
        /// CoinLootBalancingData is returned.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData obj, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                default:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
            if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.CoinLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Same exact-type check as the gacha writer, for EggLootBalancingData; it writes no
        /// fields.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData obj, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData), obj.GetType());
        }

        /// <summary>
        /// Same as the gacha reader: every field is skipped and the given or newly created
        /// EggLootBalancingData is returned.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData obj, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                default:
                    if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
            if(obj == null) { obj = new global::PELVAVIO.Shared.vLatest.BalancingData.EggLootBalancingData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// After an exact-type check like the loot subtype writers, writes fields 1 to 10 in
        /// ascending number order. A null string or null collection is left out entirely, so on the
        /// wire a null property looks the same as an absent field; an empty collection likewise
        /// writes nothing.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData obj, global::ProtoBuf.ProtoWriter writer)
        {
            if ((object)obj.GetType() != (object)typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.CombatBackgroundBalancingData), obj.GetType());
            // A null NameId produces no bytes at all, not an empty string under field 1.
            string nameId = obj.NameId;
            if (nameId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(nameId, writer);
            }
            string filter = obj.Filter;
            if (filter != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(filter, writer);
            }
            // Each show requirement is written as its own length-delimited sub-message, with one
            // field-3 header per element rather than one packed block. That is the per-element
            // layout a repeated-field loop like the Content case above reads. EndSubItem needs the
            // token from StartSubItem to close the sub-message, so the three calls must stay
            // together in this order.
            var showRequirements = obj.ShowRequirements;
            if (showRequirements != null)
            {
                foreach (var item in showRequirements)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                    Write(item, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            // AssetId, AssetProviderId and FallbackBattleground follow the same skip-if-null
            // single-string pattern under fields 4, 5 and 6.
            string assetId = obj.AssetId;
            if (assetId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(assetId, writer);
            }
            string assetProviderId = obj.AssetProviderId;
            if (assetProviderId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(assetProviderId, writer);
            }
            string fallbackBattleground = obj.FallbackBattleground;
            if (fallbackBattleground != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(fallbackBattleground, writer);
            }
            // Same repeated sub-message layout as the show requirements, under field 7, with one
            // header and one token per element.
            var downloadRequirements = obj.DownloadRequirements;
            if (downloadRequirements != null)
            {
                foreach (var item in downloadRequirements)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                    Write(item, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            // Repeated strings with no packing: each looping sound gets its own field-8 header, so
            // a list of three ids writes three header and string pairs.
            var loopingSounds = obj.LoopingSounds;
            if (loopingSounds != null)
            {
                foreach (var item in loopingSounds)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(item, writer);
                }
            }
            // Same per-element string layout as the looping sounds, under field 9.
            var oneShotSounds = obj.OneShotSounds;
            if (oneShotSounds != null)
            {
                foreach (var item in oneShotSounds)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(item, writer);
                }
            }
            // The last field written; like the other single strings, a null Music produces no
            // bytes.
            string music = obj.Music;
            if (music != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(music, writer);
            }
        }
        #pragma warning restore CS0612, CS0618, CS1591, IDE1006
    }
}
#pragma warning restore CS1591
