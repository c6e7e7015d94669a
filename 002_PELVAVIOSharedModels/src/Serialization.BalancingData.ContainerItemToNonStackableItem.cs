#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace PELVAVIO.Shared.Models
{

    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Decodes one ContainerItemBalancingData message into obj, or into a new instance when obj
        /// is null, and returns that instance. Field layout: 1 NameId, 2 ItemType, 3 AssetBaseId, 4
        /// LocaBaseId, 5 SortPriority, 6 ContainerType, 7 Rarity, 8 StackAmount. Fields may arrive
        /// in any order, and if a number repeats, the last occurrence wins because each one simply
        /// overwrites the property. A field that is absent leaves the property as it was, so
        /// passing a pre-filled object merges the message into it.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData obj, global::ProtoBuf.ProtoReader reader)
        {
            // Holds the decoded enum between the switch and the property assignment. It is
            // declared once outside the loop, but every successful case assigns it before use, so
            // a value from an earlier field never leaks into a later one.
            global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType typed___ItemType__ = default(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType);
            // Same role as the ItemType local, for field 6.
            global::PELVAVIO.Shared.vLatest.Generic.ContainerType typed___ContainerType__ = default(global::PELVAVIO.Shared.vLatest.Generic.ContainerType);
            int fieldNumber;
            // ReadFieldHeader returns the next field number, and a result of zero or less ends the
            // loop; that is how the reader signals the end of this message.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    // Field 1 is the NameId string. Fields 1 to 5 use the same numbers and value
                    // types in all three readers in this file.
                    case 1:
                        // The instance is created only when the first field arrives, and
                        // NoteObject registers it with the reader straight away, before any value
                        // is read into it. Every case repeats this check because the field order
                        // on the wire is not fixed.
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
                        }
                        // If the read yields null, the guard below leaves NameId unchanged rather
                        // than clearing it. A merge therefore never wipes an existing string.
                        string __read__NameId__ = reader.ReadString();
                        if (__read__NameId__ != null)
                        {
                            obj.NameId = __read__NameId__;
                        }
                        break;
                    case 2:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
                        }
                        // The raw wire number is read as a signed 32-bit integer and then mapped
                        // through the switch below, not cast directly.
                        var __enum__ItemType__ = reader.ReadInt32();
                        // Wire numbers map one to one onto InventoryItemType members, 0 to 12.
                        // Adding a member means adding a case here and in every writer, or those
                        // values will throw on read or on write.
                        switch (__enum__ItemType__)
                        {
                            case 0: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None; break;
                            case 1: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Currency; break;
                            case 2: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker; break;
                            case 3: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Quest; break;
                            case 4: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container; break;
                            case 5: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Unlock; break;
                            case 6: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.FlockerParts; break;
                            case 7: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Levelable; break;
                            case 8: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.LevelableNonStacking; break;
                            case 9: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.UnlockNpc; break;
                            case 10: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PowerUp; break;
                            case 11: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PointsNonStacking; break;
                            case 12: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.CampaignProgress; break;
                            // Any number outside 0 to 12, including negatives, throws here rather
                            // than being cast to an undefined enum value.
                            default: reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType), __enum__ItemType__); break;
                        }
                        // Reached only when the switch matched a known number, so the property
                        // always receives a defined enum member.
                        obj.ItemType = typed___ItemType__;
                        break;
                    case 3:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
                        }
                        string __read__AssetBaseId__ = reader.ReadString();
                        if (__read__AssetBaseId__ != null)
                        {
                            obj.AssetBaseId = __read__AssetBaseId__;
                        }
                        break;
                    case 4:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
                        }
                        string __read__LocaBaseId__ = reader.ReadString();
                        if (__read__LocaBaseId__ != null)
                        {
                            obj.LocaBaseId = __read__LocaBaseId__;
                        }
                        break;
                    case 5:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
                        }
                        // Any Int32 is accepted as is, including zero and negatives. There is no
                        // range check on SortPriority.
                        int __read__SortPriority__ = reader.ReadInt32();
                        obj.SortPriority = __read__SortPriority__;
                        break;
                    case 6:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
                        }
                        // Example: a wire value of 3 becomes CoinStack; a wire value of 7 falls to
                        // the default branch and throws.
                        var __enum__ContainerType__ = reader.ReadInt32();
                        // ContainerType wire numbers 0 to 6 map in declaration order. Any other
                        // number throws.
                        switch (__enum__ContainerType__)
                        {
                            case 0: typed___ContainerType__ = global::PELVAVIO.Shared.vLatest.Generic.ContainerType.Chest; break;
                            case 1: typed___ContainerType__ = global::PELVAVIO.Shared.vLatest.Generic.ContainerType.Egg; break;
                            case 2: typed___ContainerType__ = global::PELVAVIO.Shared.vLatest.Generic.ContainerType.ItemStack; break;
                            case 3: typed___ContainerType__ = global::PELVAVIO.Shared.vLatest.Generic.ContainerType.CoinStack; break;
                            case 4: typed___ContainerType__ = global::PELVAVIO.Shared.vLatest.Generic.ContainerType.NPC; break;
                            case 5: typed___ContainerType__ = global::PELVAVIO.Shared.vLatest.Generic.ContainerType.EventCollectible; break;
                            case 6: typed___ContainerType__ = global::PELVAVIO.Shared.vLatest.Generic.ContainerType.Coachchest; break;
                            default: reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.ContainerType), __enum__ContainerType__); break;
                        }
                        // A ContainerType of Chest arrives only when the message explicitly
                        // carries 0. When field 6 is absent, the property keeps whatever the
                        // object already held.
                        obj.ContainerType = typed___ContainerType__;
                        break;
                    case 7:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
                        }
                        // Rarity is stored as a raw Int32 with no mapping or bounds, so any value
                        // the writer sent, including negatives, is kept.
                        int __read__Rarity__ = reader.ReadInt32();
                        obj.Rarity = __read__Rarity__;
                        break;
                    case 8:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
                        }
                        // StackAmount is taken as read. Zero and negative amounts are not rejected
                        // here, so any limit must be enforced by the code that uses the object.
                        int __read__StackAmount__ = reader.ReadInt32();
                        obj.StackAmount = __read__StackAmount__;
                        break;
                    // Unknown field numbers, for example fields added by a newer writer, are
                    // skipped rather than rejected. The object is still created first, so a
                    // message holding only unknown fields still yields an instance.
                    default:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
                        }
                        // SkipField consumes the unknown field's payload according to its wire
                        // type, so the next ReadFieldHeader starts at the following field.
                        reader.SkipField();
                        break;
                }
            }
            // Covers the empty message: no header was read, so nothing created the instance. A
            // zero-length payload with a null obj therefore returns a fresh default object, not
            // null.
            if (obj == null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.ContainerItemBalancingData(), reader);
            }
            // Never null: either the caller's instance, now updated in place, or the one created
            // above.
            return obj;
        }
        /// <summary>
        /// Serializes only the exact FlockerPartItemBalancingData type. A field is written only
        /// when it differs from its default (null strings, None enum, zero ints), so a
        /// default-valued object produces an empty message.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData obj, global::ProtoBuf.ProtoWriter writer)
        {
            // The exact-type comparison means a derived instance throws instead of being written
            // with only these seven fields. A null obj fails even earlier, on the GetType call, so
            // callers must pass a non-null object.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData), obj.GetType());
            }
            // Null strings are omitted, while any non-null string, even an empty one, is written
            // as a length-prefixed field. The reader's null guard then keeps the existing value
            // for omitted fields.
            if (obj.NameId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(obj.NameId, writer);
            }
            // None (0) is never written. The reader leaves ItemType at its existing value when
            // the field is absent, which for a new object is the default, None.
            if (obj.ItemType != global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None)
            {
                // Enums travel as Variant (varint) numbers taken from the switch below, not from
                // the enum's underlying value. The wire number for each member stays fixed even if
                // the enum declaration is reordered.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                // The values written here must match the reader's switch. Because None is
                // filtered out above, its case is never reached in practice.
                switch (obj.ItemType)
                {
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Currency: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Quest: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container: global::ProtoBuf.ProtoWriter.WriteInt32((int)4, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Unlock: global::ProtoBuf.ProtoWriter.WriteInt32((int)5, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.FlockerParts: global::ProtoBuf.ProtoWriter.WriteInt32((int)6, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Levelable: global::ProtoBuf.ProtoWriter.WriteInt32((int)7, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.LevelableNonStacking: global::ProtoBuf.ProtoWriter.WriteInt32((int)8, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.UnlockNpc: global::ProtoBuf.ProtoWriter.WriteInt32((int)9, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PowerUp: global::ProtoBuf.ProtoWriter.WriteInt32((int)10, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PointsNonStacking: global::ProtoBuf.ProtoWriter.WriteInt32((int)11, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.CampaignProgress: global::ProtoBuf.ProtoWriter.WriteInt32((int)12, writer); break;
                    // A value that is not one of the thirteen listed members, for example a cast
                    // from an out-of-range integer, throws here. Nothing is written for the value,
                    // although the header above has already been emitted.
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.ItemType); break;
                }

            }
            // Field 3 is the AssetBaseId string, written only when non-null, under the same rule
            // as NameId.
            if (obj.AssetBaseId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(obj.AssetBaseId, writer);
            }
            // Field 4 is the LocaBaseId string, written only when non-null.
            if (obj.LocaBaseId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(obj.LocaBaseId, writer);
            }
            // A SortPriority of 0 is not written, and a reader decoding into a new object gets 0
            // anyway, so the round trip holds. Negative values are written; under standard
            // protobuf int32 encoding they take ten bytes each.
            if (obj.SortPriority != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(obj.SortPriority, writer);
            }
            // Field 6 means NeededParts only for this type; the non-stackable writer uses 6 for
            // IsPublic, so field numbers above 5 are not interchangeable between these messages.
            // Example: NeededParts = 3 with SortPriority = 0 emits field 6 with value 3 and
            // nothing for field 5.
            if (obj.NeededParts != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(obj.NeededParts, writer);
            }
            // Field 7 is the last field written, and it is written only when LinkedFlockerNameId
            // is non-null. The reader accepts it in any position.
            if (obj.LinkedFlockerNameId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(obj.LinkedFlockerNameId, writer);
            }
        }
        /// <summary>
        /// Decodes a FlockerPartItemBalancingData message into obj, or into a new instance when obj
        /// is null. Its field numbers match the Write above: 1 to 5 as in the other readers, 6
        /// NeededParts and 7 LinkedFlockerNameId. It can read back every field the writer emits.
        /// Absent fields keep their prior values, and repeated fields end with the last value seen.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData obj, global::ProtoBuf.ProtoReader reader)
        {
            // Assigned by each matching case in the switch below before it is copied to the
            // property, so no value carries over between fields.
            global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType typed___ItemType__ = default(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType);
            int fieldNumber;
            // Loops until the reader reports the end of the message. Each pass handles exactly one
            // field.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    // The instance is created and registered with the reader on whichever field
                    // comes first, so every case carries the same null check.
                    case 1:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData(), reader);
                        }
                        string __read__NameId__ = reader.ReadString();
                        if (__read__NameId__ != null)
                        {
                            obj.NameId = __read__NameId__;
                        }
                        break;
                    case 2:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData(), reader);
                        }
                        // The number read here is the one the writer's switch emitted; the two
                        // switches must list identical pairs.
                        var __enum__ItemType__ = reader.ReadInt32();
                        switch (__enum__ItemType__)
                        {
                            case 0: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None; break;
                            case 1: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Currency; break;
                            case 2: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker; break;
                            case 3: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Quest; break;
                            case 4: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container; break;
                            case 5: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Unlock; break;
                            case 6: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.FlockerParts; break;
                            case 7: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Levelable; break;
                            case 8: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.LevelableNonStacking; break;
                            case 9: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.UnlockNpc; break;
                            case 10: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PowerUp; break;
                            case 11: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PointsNonStacking; break;
                            case 12: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.CampaignProgress; break;
                            // Numbers outside 0 to 12 throw, so an unknown item type cannot reach
                            // the object as an undefined enum value.
                            default: reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType), __enum__ItemType__); break;
                        }
                        // An explicit 0 on the wire sets None here; an absent field 2 leaves
                        // ItemType unchanged.
                        obj.ItemType = typed___ItemType__;
                        break;
                    case 3:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData(), reader);
                        }
                        string __read__AssetBaseId__ = reader.ReadString();
                        if (__read__AssetBaseId__ != null)
                        {
                            obj.AssetBaseId = __read__AssetBaseId__;
                        }
                        break;
                    case 4:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData(), reader);
                        }
                        string __read__LocaBaseId__ = reader.ReadString();
                        if (__read__LocaBaseId__ != null)
                        {
                            obj.LocaBaseId = __read__LocaBaseId__;
                        }
                        break;
                    case 5:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData(), reader);
                        }
                        // Field 5 is read as a plain Int32 with no range check.
                        int __read__SortPriority__ = reader.ReadInt32();
                        obj.SortPriority = __read__SortPriority__;
                        break;
                    case 6:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData(), reader);
                        }
                        // NeededParts is stored without validation. A zero or negative count from
                        // the wire is kept as is.
                        int __read__NeededParts__ = reader.ReadInt32();
                        obj.NeededParts = __read__NeededParts__;
                        break;
                    case 7:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData(), reader);
                        }
                        // If the read yields null, LinkedFlockerNameId keeps its previous value,
                        // mirroring the writer, which omits null.
                        string __read__LinkedFlockerNameId__ = reader.ReadString();
                        if (__read__LinkedFlockerNameId__ != null)
                        {
                            obj.LinkedFlockerNameId = __read__LinkedFlockerNameId__;
                        }
                        break;
                    // Skips any field number other than 1 to 7, so messages carrying extra fields
                    // still decode.
                    default:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData(), reader);
                        }
                        reader.SkipField();
                        break;
                }
            }
            // An empty message with a null obj still produces a new instance, so callers never
            // receive null.
            if (obj == null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.FlockerPartItemBalancingData(), reader);
            }
            // Returns the same reference the caller passed when obj was non-null; its properties
            // have been updated in place.
            return obj;
        }
        /// <summary>
        /// Serializes exactly NonStackableItemBalancingData, writing fields 1 to 5 like the
        /// flocker-part writer plus IsPublic as field 6. Only non-default values are emitted.
        /// Example: NameId set, ItemType Currency, SortPriority 0, IsPublic true, other strings
        /// null. The output is field 1 (String), field 2 with value 1, and field 6 with true;
        /// fields 3, 4 and 5 are left out.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData obj, global::ProtoBuf.ProtoWriter writer)
        {
            // A derived type throws here rather than being written as this type. A null obj fails
            // on the GetType call.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData), obj.GetType());
            }
            // NameId is written only when non-null; the reader keeps its existing value for an
            // omitted field.
            if (obj.NameId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(obj.NameId, writer);
            }
            // None is not written, so it decodes as an absent field rather than as an explicit
            // 0.
            if (obj.ItemType != global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None)
            {
                // Writes the Variant header before the value, so the switch below must always
                // write a value unless it throws.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                switch (obj.ItemType)
                {
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Currency: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Quest: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container: global::ProtoBuf.ProtoWriter.WriteInt32((int)4, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Unlock: global::ProtoBuf.ProtoWriter.WriteInt32((int)5, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.FlockerParts: global::ProtoBuf.ProtoWriter.WriteInt32((int)6, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Levelable: global::ProtoBuf.ProtoWriter.WriteInt32((int)7, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.LevelableNonStacking: global::ProtoBuf.ProtoWriter.WriteInt32((int)8, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.UnlockNpc: global::ProtoBuf.ProtoWriter.WriteInt32((int)9, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PowerUp: global::ProtoBuf.ProtoWriter.WriteInt32((int)10, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PointsNonStacking: global::ProtoBuf.ProtoWriter.WriteInt32((int)11, writer); break;
                    case global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.CampaignProgress: global::ProtoBuf.ProtoWriter.WriteInt32((int)12, writer); break;
                    // Any value outside the listed members throws, the same as in the flocker-part
                    // writer.
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.ItemType); break;
                }

            }
            if (obj.AssetBaseId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(obj.AssetBaseId, writer);
            }
            if (obj.LocaBaseId != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(obj.LocaBaseId, writer);
            }
            // Zero is omitted, and a new object read back defaults to zero, so the value survives
            // the round trip.
            if (obj.SortPriority != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(obj.SortPriority, writer);
            }
            // Only true is written, because false is the default. A reader decoding into a
            // pre-filled object whose IsPublic is true therefore keeps true when the writer had
            // false.
            if (obj.IsPublic != default(bool))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                // WriteBoolean encodes the flag as a Variant, which the reader's ReadBoolean on
                // field 6 decodes.
                global::ProtoBuf.ProtoWriter.WriteBoolean(obj.IsPublic, writer);
            }
        }
        /// <summary>
        /// Decodes a NonStackableItemBalancingData message into obj, or into a new instance, using
        /// the layout of the writer above: 1 to 5 shared with the other readers and 6 IsPublic.
        /// Fields may come in any order and may repeat, with the last occurrence winning. Omitted
        /// fields keep their current values, which matches how the writer skips defaults.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData Read(global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData obj, global::ProtoBuf.ProtoReader reader)
        {
            global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType typed___ItemType__ = default(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType);
            int fieldNumber;
            // The loop ends when ReadFieldHeader returns zero or less, at the end of this message.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData(), reader);
                        }
                        string __read__NameId__ = reader.ReadString();
                        if (__read__NameId__ != null)
                        {
                            obj.NameId = __read__NameId__;
                        }
                        break;
                    case 2:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData(), reader);
                        }
                        // The wire number is mapped through the switch below, so only 0 to 12 are
                        // accepted.
                        var __enum__ItemType__ = reader.ReadInt32();
                        switch (__enum__ItemType__)
                        {
                            case 0: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None; break;
                            case 1: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Currency; break;
                            case 2: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker; break;
                            case 3: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Quest; break;
                            case 4: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container; break;
                            case 5: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Unlock; break;
                            case 6: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.FlockerParts; break;
                            case 7: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Levelable; break;
                            case 8: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.LevelableNonStacking; break;
                            case 9: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.UnlockNpc; break;
                            case 10: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PowerUp; break;
                            case 11: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.PointsNonStacking; break;
                            case 12: typed___ItemType__ = global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType.CampaignProgress; break;
                            // Out-of-range numbers, including negatives, throw here.
                            default: reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.InventoryItemType), __enum__ItemType__); break;
                        }
                        // Only a defined member reaches the property; an absent field 2 leaves the
                        // current ItemType unchanged.
                        obj.ItemType = typed___ItemType__;
                        break;
                    case 3:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData(), reader);
                        }
                        string __read__AssetBaseId__ = reader.ReadString();
                        if (__read__AssetBaseId__ != null)
                        {
                            obj.AssetBaseId = __read__AssetBaseId__;
                        }
                        break;
                    case 4:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData(), reader);
                        }
                        string __read__LocaBaseId__ = reader.ReadString();
                        if (__read__LocaBaseId__ != null)
                        {
                            obj.LocaBaseId = __read__LocaBaseId__;
                        }
                        break;
                    case 5:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData(), reader);
                        }
                        int __read__SortPriority__ = reader.ReadInt32();
                        obj.SortPriority = __read__SortPriority__;
                        break;
                    case 6:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData(), reader);
                        }
                        // Field 6 is a boolean for this type only. The same number carries an
                        // Int32 NeededParts in the flocker-part reader and a ContainerType in the
                        // container reader.
                        bool __read__IsPublic__ = reader.ReadBoolean();
                        obj.IsPublic = __read__IsPublic__;
                        break;
                    // Any other field number is skipped. Creating the object first keeps the
                    // result non-null even when every field is unknown.
                    default:
                        if (obj == null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData(), reader);
                        }
                        reader.SkipField();
                        break;
                }
            }
            // Handles a message with no fields: a new default instance is created and registered
            // with the reader.
            if (obj == null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::PELVAVIO.Shared.vLatest.BalancingData.NonStackableItemBalancingData(), reader);
            }
            // The returned instance is the caller's obj when one was passed, otherwise the one
            // created during reading.
            return obj;
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
