/*
 * Converts several balancing-data records to and from the protocol buffer wire format with
 * protobuf-net's ProtoReader and ProtoWriter, as static Read and Write overloads on the shared
 * Serialization type model. Each Read loops over field headers until the reader reports no more
 * and dispatches on the field number. It creates the target object lazily on first use and skips
 * unknown numbers, so an existing instance can be passed in and merged into. Each Write first
 * rejects derived types, then emits fields in ascending number order and leaves out nulls, zeros
 * and false. Nested records and map entries are wrapped in StartSubItem/EndSubItem pairs and
 * handed to the overload for their type.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills or creates a HatchResultLevelBalancingData from the current message, with fields 1
        /// to 4 mapping to NameId, Level, Probability and HatchResultType. If obj is passed in,
        /// each value read overwrites its property and absent fields keep their old values.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.HatchResultLevelBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.HatchResultLevelBalancingData obj, ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns zero or less at the end of the message or sub-item, which
            // ends the loop. A field number seen twice is applied twice, so the last value wins.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // Creation waits for the first field so that a caller-supplied instance is
                        // reused. NoteObject registers the new instance with the reader right
                        // after construction, before any of its fields are read. A null from
                        // ReadString leaves NameId as it was.
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.HatchResultLevelBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { string val = source.ReadString(); if (val != (string)null) obj.NameId = val; }
                        break;
                    case 2:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.HatchResultLevelBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { int val = source.ReadInt32(); obj.Level = val; }
                        break;
                    case 3:
                        // Field 3 is read as a 32-bit float, so the writer must use the matching
                        // fixed 32-bit wire type. Probability is stored as read with no range
                        // check, so a value such as 1.5 is accepted unchanged.
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.HatchResultLevelBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { float val = source.ReadSingle(); obj.Probability = val; }
                        break;
                    case 4:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.HatchResultLevelBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { string val = source.ReadString(); if (val != (string)null) obj.HatchResultType = val; }
                        break;
                    default:
                        // Unknown field numbers, such as a field 5 sent by a newer writer, are
                        // skipped with SkipField so the rest of the message still loads. The
                        // object is still created first, so a message holding only unknown fields
                        // yields an instance, not null.
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.HatchResultLevelBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        source.SkipField();
                        break;
                }
            }
            // An empty message never enters the loop, and this line makes sure the method still
            // returns a fresh default instance rather than null.
            if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.HatchResultLevelBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }

        /// <summary>
        /// Serializes InventoryBalancingData as fields 1 to 5: NameId, the DefaultInventoryContent
        /// list, InitializingLevel, InventoryStartingLimit and the ItemAmountLimits map, in that
        /// order.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData obj, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact InventoryBalancingData type is accepted. An instance of a derived
            // class throws through ThrowUnexpectedSubtype instead of being written as its base.
            if ((object)obj.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData), obj.GetType());
            {
                string tmp = obj.NameId;
                // A null NameId writes no field at all, so a reader leaves its NameId untouched.
                // An empty string is still written, as a one-byte header followed by a zero
                // length.
                if (tmp != (string)null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> tmp = obj.DefaultInventoryContent;
                // A null list and an empty list both produce no bytes, so after a round trip a
                // reader cannot tell them apart.
                if (tmp != null)
                {
                    System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list = tmp;
                    foreach (PELVAVIO.Shared.vLatest.Generic.LootDropTable tmpItem in list)
                    {
                        // Each element gets its own field 2 header, so a list of three tables
                        // becomes three consecutive field 2 records rather than one packed block.
                        // The String wire type is the length-delimited type used for nested
                        // messages.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                        // StartSubItem reserves the length prefix and EndSubItem fills it in once
                        // the nested Write has finished. The token must be passed back unchanged,
                        // and the two calls must stay paired around the nested Write.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmpItem, dest);
                        Write(tmpItem, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
            {
                int tmp = obj.InitializingLevel;
                // Zero is treated as the default and skipped. For example, InitializingLevel 0
                // writes nothing, while 7 writes the header and a one-byte varint. WriteInt32
                // writes a negative value as a ten-byte varint.
                if (tmp != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
                }
            }
            {
                int tmp = obj.InventoryStartingLimit;
                // This follows the same zero-skipping rule as field 3, so a limit of 0 cannot be
                // told apart from one that was never set.
                if (tmp != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
                }
            }
            {
                System.Collections.Generic.Dictionary<string, int> tmp = obj.ItemAmountLimits;
                // Entries are written in the dictionary's enumeration order. Each entry becomes
                // its own field 5 sub-message holding one key/value pair.
                if (tmp != null)
                {
                    System.Collections.Generic.Dictionary<string, int> dict = tmp;
                    foreach (System.Collections.Generic.KeyValuePair<string, int> tmpItem in dict)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                        // Null is passed as the instance here. The entry is a KeyValuePair struct
                        // rather than an object, and the pair overload writes its key and value.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                        Write(tmpItem, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
        }

        /// <summary>
        /// Reads InventoryBalancingData using the same field numbers as the Write above. Repeated
        /// fields are merged into whatever collection obj already holds instead of replacing it.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { string val = source.ReadString(); if (val != (string)null) obj.NameId = val; }
                        break;
                    case 2:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        {
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> tmp = obj.DefaultInventoryContent;
                            // oldVal keeps the list found on obj, so after reading the code can
                            // tell whether a new list was created and must be assigned back.
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> oldVal = tmp, newVal;
                            if (tmp == null)
                            {
                                tmp = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
                            }
                            // The current field number is saved so that TryReadFieldHeader keeps
                            // consuming only directly following field 2 records. A different
                            // header is left for the outer loop and its switch.
                            int field = source.FieldNumber;
                            do
                            {
                                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> list = tmp;
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                // Each element is read into a fresh LootDropTable by passing null.
                                // The read happens inside its own sub-item, so the nested reader
                                // stops at the element's length boundary.
                                PELVAVIO.Shared.vLatest.Generic.LootDropTable newItem = Read((PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                list.Add(newItem);
                            } while (source.TryReadFieldHeader(field));
                            // If obj already had a list, items were appended in place and nothing
                            // is reassigned, so a list of 2 plus 3 read entries ends up holding 5.
                            // Only a newly created list is stored on obj.
                            newVal = oldVal == tmp ? null : tmp;
                            if (newVal != null) obj.DefaultInventoryContent = newVal;
                        }
                        break;
                    case 3:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { int val = source.ReadInt32(); obj.InitializingLevel = val; }
                        break;
                    case 4:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { int val = source.ReadInt32(); obj.InventoryStartingLimit = val; }
                        break;
                    case 5:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        {
                            System.Collections.Generic.Dictionary<string, int> tmp = obj.ItemAmountLimits;
                            System.Collections.Generic.Dictionary<string, int> oldVal = tmp, newVal;
                            // A missing dictionary is created here but is attached to obj only
                            // after all the consecutive entries have been read.
                            if (tmp == null)
                            {
                                tmp = new System.Collections.Generic.Dictionary<string, int>();
                            }
                            int field = source.FieldNumber;
                            do
                            {
                                System.Collections.Generic.Dictionary<string, int> dict = tmp;
                                // The default pair is passed as the starting value, and the pair
                                // overload returns the entry it read from the sub-item.
                                System.Collections.Generic.KeyValuePair<string, int> kvp = default(System.Collections.Generic.KeyValuePair<string, int>);
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                System.Collections.Generic.KeyValuePair<string, int> newItem = Read(kvp, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                // Dictionary.Add throws on a duplicate key. Two entries with the
                                // same key, or a key already present in a dictionary supplied on
                                // obj, therefore make the whole read fail.
                                dict.Add(newItem.Key, newItem.Value);
                            } while (source.TryReadFieldHeader(field));
                            // As with the list, an existing dictionary is filled in place and only
                            // a newly created one is assigned to ItemAmountLimits.
                            newVal = oldVal == tmp ? null : tmp;
                            if (newVal != null) obj.ItemAmountLimits = newVal;
                        }
                        break;
                    default:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.InventoryBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }

        /// <summary>
        /// Serializes BasicItemBalancingData as fields 1 to 6: NameId, ItemType, AssetBaseId,
        /// LocaBaseId, SortPriority and IsPublic. Strings are skipped when null, the int and the
        /// enum when zero, and the flag when false.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData obj, ProtoBuf.ProtoWriter dest)
        {
            if ((object)obj.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData), obj.GetType());
            {
                string tmp = obj.NameId;
                if (tmp != (string)null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                PELVAVIO.Shared.vLatest.Generic.InventoryItemType tmp = obj.ItemType;
                // The enum's zero value is never written, so in that case a reader keeps whatever
                // ItemType its object already has.
                if (tmp != (PELVAVIO.Shared.vLatest.Generic.InventoryItemType)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                    // Each member is mapped to its wire number by name instead of by a cast.
                    // Stored data stays stable only while this switch and the reader's switch stay
                    // in step.
                    switch (tmp)
                    {
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None:
                            ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Currency:
                            ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker:
                            ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Quest:
                            ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container:
                            ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Unlock:
                            ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.FlockerParts:
                            ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Levelable:
                            ProtoBuf.ProtoWriter.WriteInt32((int)7, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.LevelableNonStacking:
                            ProtoBuf.ProtoWriter.WriteInt32((int)8, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.UnlockNpc:
                            ProtoBuf.ProtoWriter.WriteInt32((int)9, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PowerUp:
                            ProtoBuf.ProtoWriter.WriteInt32((int)10, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PointsNonStacking:
                            ProtoBuf.ProtoWriter.WriteInt32((int)11, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.CampaignProgress:
                            ProtoBuf.ProtoWriter.WriteInt32((int)12, dest);
                            break;
                        default:
                            // A value that names no declared member, such as an arbitrary int cast
                            // to the enum, reaches this branch and throws through
                            // ThrowEnumException instead of writing an unknown number.
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp);
                            break;
                    }
                }
            }
            {
                string tmp = obj.AssetBaseId;
                if (tmp != (string)null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                string tmp = obj.LocaBaseId;
                if (tmp != (string)null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                int tmp = obj.SortPriority;
                if (tmp != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
                }
            }
            {
                bool tmp = obj.IsPublic;
                // Only true is written. False produces no bytes, so a reader's IsPublic stays as
                // it was.
                if (tmp)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteBoolean(tmp, dest);
                }
            }
        }

        /// <summary>
        /// Reads BasicItemBalancingData with the same lazy-creation, merge and skip rules as the
        /// other Read overloads.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { string val = source.ReadString(); if (val != (string)null) obj.NameId = val; }
                        break;
                    case 2:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        {
                            int val = source.ReadInt32();
                            PELVAVIO.Shared.vLatest.Generic.InventoryItemType tmp;
                            // This must mirror the writer's switch exactly. For example, wire 10
                            // becomes PowerUp and wire 11 becomes PointsNonStacking. A number outside 0 to 12
                            // throws, so older readers fail on records that use enum members added
                            // later.
                            switch (val)
                            {
                                case 0: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None; break;
                                case 1: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Currency; break;
                                case 2: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker; break;
                                case 3: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Quest; break;
                                case 4: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container; break;
                                case 5: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Unlock; break;
                                case 6: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.FlockerParts; break;
                                case 7: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Levelable; break;
                                case 8: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.LevelableNonStacking; break;
                                case 9: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.UnlockNpc; break;
                                case 10: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PowerUp; break;
                                case 11: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PointsNonStacking; break;
                                case 12: tmp = PELVAVIO.Shared.vLatest.Generic.InventoryItemType.CampaignProgress; break;
                                // The assignment after ThrowEnumException only gives tmp a
                                // definite value as C# requires. Because that call throws,
                                // ItemType is not set for an unknown number.
                                default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.InventoryItemType), val); tmp = default(PELVAVIO.Shared.vLatest.Generic.InventoryItemType); break;
                            }
                            obj.ItemType = tmp;
                        }
                        break;
                    case 3:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { string val = source.ReadString(); if (val != (string)null) obj.AssetBaseId = val; }
                        break;
                    case 4:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { string val = source.ReadString(); if (val != (string)null) obj.LocaBaseId = val; }
                        break;
                    case 5:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { int val = source.ReadInt32(); obj.SortPriority = val; }
                        break;
                    case 6:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { bool val = source.ReadBoolean(); obj.IsPublic = val; }
                        break;
                    default:
                        if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) { obj = new PELVAVIO.Shared.vLatest.BalancingData.BasicItemBalancingData(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }

        /// <summary>
        /// Serializes ContainerItemBalancingData with the same fields 1 to 5, numbers and omission
        /// rules as BasicItemBalancingData. It then adds ContainerType, Rarity and StackAmount as
        /// fields 6 to 8.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData obj, ProtoBuf.ProtoWriter dest)
        {
            if ((object)obj.GetType() != (object)typeof(PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData), obj.GetType());
            {
                string tmp = obj.NameId;
                if (tmp != (string)null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                PELVAVIO.Shared.vLatest.Generic.InventoryItemType tmp = obj.ItemType;
                if (tmp != (PELVAVIO.Shared.vLatest.Generic.InventoryItemType)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                    // This is the same member-to-number table as in the BasicItemBalancingData
                    // writer, so the two copies must be changed together.
                    switch (tmp)
                    {
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None:
                            ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Currency:
                            ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker:
                            ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Quest:
                            ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container:
                            ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Unlock:
                            ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.FlockerParts:
                            ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Levelable:
                            ProtoBuf.ProtoWriter.WriteInt32((int)7, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.LevelableNonStacking:
                            ProtoBuf.ProtoWriter.WriteInt32((int)8, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.UnlockNpc:
                            ProtoBuf.ProtoWriter.WriteInt32((int)9, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PowerUp:
                            ProtoBuf.ProtoWriter.WriteInt32((int)10, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PointsNonStacking:
                            ProtoBuf.ProtoWriter.WriteInt32((int)11, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.InventoryItemType.CampaignProgress:
                            ProtoBuf.ProtoWriter.WriteInt32((int)12, dest);
                            break;
                        default:
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp);
                            break;
                    }
                }
            }
            {
                string tmp = obj.AssetBaseId;
                if (tmp != (string)null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                string tmp = obj.LocaBaseId;
                if (tmp != (string)null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(tmp, dest);
                }
            }
            {
                int tmp = obj.SortPriority;
                if (tmp != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
                }
            }
            {
                // Wire numbers run from Chest = 0 to Coachchest = 6 in declaration order. Stored records
                // depend on these numbers, so never renumber them.
                PELVAVIO.Shared.vLatest.Generic.ContainerType tmp = obj.ContainerType;
                // As with ItemType, the zero value is not written, so on the wire it cannot be
                // told apart from a ContainerType that was never set.
                if (tmp != (PELVAVIO.Shared.vLatest.Generic.ContainerType)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
                    switch (tmp)
                    {
                        case PELVAVIO.Shared.vLatest.Generic.ContainerType.Chest:
                            ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.ContainerType.Egg:
                            ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.ContainerType.ItemStack:
                            ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.ContainerType.CoinStack:
                            ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.ContainerType.NPC:
                            ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.ContainerType.EventCollectible:
                            ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                            break;
                        case PELVAVIO.Shared.vLatest.Generic.ContainerType.Coachchest:
                            ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
                            break;
                        default:
                            // Any value outside the seven listed members throws instead of being
                            // written.
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp);
                            break;
                    }
                }
            }
            {
                // Rarity is a plain int with no range check. For example, 3 is written as a header
                // plus one byte, and 0 is omitted.
                int tmp = obj.Rarity;
                if (tmp != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
                }
            }
            {
                // StackAmount follows the same rule: 0 is left out, so a reader keeps its existing
                // StackAmount.
                int tmp = obj.StackAmount;
                if (tmp != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
                }
            }
        }

    }
}
