/*
 * Converts LootDropResult, Requirement and ScoutMarkerContentEntry objects to and from the
 * protobuf wire format with protobuf-net, using explicit field-by-field code rather than
 * reflection. Each Write overload checks the exact runtime type, then emits only fields holding
 * non-default values, in ascending field-number order. Each Read overload loops over field
 * headers, creates its target object the first time it is needed, maps enum wire numbers through
 * explicit switches and skips field numbers it does not know. LootDropResult nests further
 * LootDropResult items in its Content list, so both its Write and Read recurse through the
 * matching overload. The static methods keep no state of their own; everything flows through the
 * reader or writer passed in.
 */
using ProtoBuf.Meta;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Emits the fields of one LootDropResult into the current message of the writer: NameId as
        /// field 1, Value as 2, Level as 3, each Content entry as a nested field 4, and
        /// OverrideEquipmentSource as 5. A value equal to its default is left out entirely, so an
        /// object with every field at its default produces zero bytes. Callers must pass a non-null
        /// object, since GetType is called first.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.Generic.LootDropResult obj, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted: a derived type could carry extra data that this
            // method would silently drop, so a subclass instance makes ThrowUnexpectedSubtype
            // throw before anything is written.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.Generic.LootDropResult))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.LootDropResult), obj.GetType());
            }
            {
                var value = obj.NameId;
                // A null NameId writes nothing, and the matching Read then leaves NameId as the
                // constructor set it; an empty string, by contrast, is not null and is written as
                // a zero-length field 1.
                if (value != null)
                {
                    // Strings use the length-delimited wire type, so the header is followed by the
                    // UTF-8 byte count and then the bytes.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
            {
                var value = obj.Value;
                // Zero is treated as the default and omitted, so on reading, Value is only
                // assigned when the field is present; a zero therefore survives a round trip only
                // if the constructor also leaves Value at zero.
                if (value != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                    // Int32 values go out as varints; a negative number such as -1 is
                    // sign-extended to 64 bits and costs ten bytes, while 0 to 127 take one byte.
                    ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.Level;
                // Level follows the same rule as Value: zero is skipped, any other value is
                // written as a varint under field 3.
                if (value != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.Content;
                // A null list and an empty list both produce no field 4 at all, so a reader cannot
                // tell them apart; after reading, Content is whatever the constructor assigned,
                // since case 4 of Read never runs.
                if (value != null)
                {
                    var list = value;
                    // Each element is written as its own field 4 record rather than a packed
                    // block, which is the only form nested messages can take; the reader then
                    // gathers consecutive records back into one list.
                    using (var enumerator = list.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            var item = enumerator.Current;
                            // Nested messages share the length-delimited wire type with strings;
                            // the reader tells them apart only by the field number it expects.
                            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                            // StartSubItem reserves room for the length prefix and returns a token
                            // that EndSubItem must receive once the nested fields are written, so
                            // the length can be filled in; every start needs exactly one matching
                            // end, in nested order.
                            var token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                            // Content holds LootDropResult items, so overload resolution picks
                            // this same method and the recursion depth equals the nesting depth of
                            // Content lists; a null element would fail at the GetType call at the
                            // top.
                            Write(item, writer);
                            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                        }
                    }
                }
            }
            {
                var value = obj.OverrideEquipmentSource;
                // Loot is the member written as wire value 0 below, so it is treated as the
                // default and skipped, mirroring the zero checks on the integer fields; Read
                // assigns the property only when field 5 is present.
                if (value != global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                    var enumVal = value;
                    // The switch maps each member to a fixed wire number instead of casting, so
                    // the stream stays tied to these numbers even if the enum's underlying values
                    // are reordered; for example Gacha is always written as 1 and Town as 12. The
                    // Loot case cannot be reached here because of the check above.
                    switch (enumVal)
                    {
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot:
                            ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Gacha:
                            ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.PremiumGacha:
                            ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue:
                            ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BoostedCombatLoot:
                            ProtoBuf.ProtoWriter.WriteInt32((int)4, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyGold:
                            ProtoBuf.ProtoWriter.WriteInt32((int)5, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyXp:
                            ProtoBuf.ProtoWriter.WriteInt32((int)6, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BufferMessage:
                            ProtoBuf.ProtoWriter.WriteInt32((int)7, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Dataconfig:
                            ProtoBuf.ProtoWriter.WriteInt32((int)8, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.FallbackPlayer:
                            ProtoBuf.ProtoWriter.WriteInt32((int)9, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.newHatchable:
                            ProtoBuf.ProtoWriter.WriteInt32((int)10, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Reward:
                            ProtoBuf.ProtoWriter.WriteInt32((int)11, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Town:
                            ProtoBuf.ProtoWriter.WriteInt32((int)12, writer);
                            break;
                        default:
                            // A value outside the listed members, such as an integer cast to
                            // EquipmentSource, has no wire number and is reported through
                            // ThrowEnumException instead of being written as its raw integer.
                            ProtoBuf.ProtoWriter.ThrowEnumException(writer, enumVal);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills obj from the fields of the current message, or builds a new LootDropResult when
        /// obj is null, and returns it. Fields may arrive in any order and repeated scalar fields
        /// overwrite earlier ones, so the last occurrence wins. Field 4 recurses into this method
        /// with a null target for each nested item. The result is never null once the method
        /// returns normally.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.Generic.LootDropResult Read(global::PELVAVIO.Shared.vLatest.Generic.LootDropResult obj, ProtoBuf.ProtoReader reader)
        {
            // Declared outside the loop, so it keeps the last mapped value; if field 5 appears
            // twice, the second occurrence's value is what ends up on the object.
            global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource source = default(global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource);
            int field;
            // ReadFieldHeader returns 0 when the current message or sub-item has no bytes left,
            // which ends the loop; inside a nested item this stops at the item's length boundary
            // rather than at the end of the whole stream.
            while ((field = reader.ReadFieldHeader()) > 0)
                switch (field)
                {
                    case 1:
                        {
                            // Every case repeats this lazy creation, so the object is built on the
                            // first field read regardless of which field comes first, and an
                            // existing target passed in by the caller is updated in place instead
                            // of being replaced.
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.LootDropResult();
                                // The new instance is registered with the reader right after
                                // construction, before any of its fields are filled in.
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            {
                                var value = reader.ReadString();
                                // ReadString returns the decoded text; the null check guards the
                                // assignment so an existing NameId is not overwritten with null.
                                if (value != null)
                                    obj.NameId = value;
                            }
                            break;
                        }
                    case 2:
                        {
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.LootDropResult();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            // The value is assigned even when it is 0, so an explicit zero in the
                            // stream overrides a non-zero value already on the target object.
                            var value = reader.ReadInt32();
                            { obj.Value = value; }
                            break;
                        }
                    case 3:
                        {
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.LootDropResult();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            // Level is read the same way as Value: a varint decoded to Int32 and
                            // assigned unconditionally.
                            var value = reader.ReadInt32();
                            { obj.Level = value; }
                            break;
                        }
                    case 4:
                        {
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.LootDropResult();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            // An existing Content list is appended to rather than replaced, so
                            // reading into a pre-filled object keeps its old items and adds the
                            // streamed ones after them.
                            var list = obj.Content;
                            var original = list;
                            if (list == null)
                            {
                                list = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropResult>();
                            }
                            // The field number is captured so the loop below can keep consuming
                            // records only while the next header repeats it.
                            var fieldNumber = reader.FieldNumber;
                            do
                            {
                                var target = list;
                                // StartSubItem reads the length prefix and limits the reader to
                                // that many bytes, so the recursive call below sees only this
                                // item's fields.
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                // Passing null makes the recursive call build a fresh
                                // LootDropResult for each item, so items never share an instance;
                                // since Read never returns null, the list receives no null entries
                                // from here.
                                var item = Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropResult)null, reader);
                                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                target.Add(item);
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));
                            // The property is assigned only when a new list was created here; when
                            // an existing list was used, the items were already added to it in
                            // place. For a target with null Content, list differs from original,
                            // so the new list is stored; on the later re-entry in the example
                            // above, list equals Content and no assignment happens.
                            original = list == original ? null : list;
                            if (original != null)
                                obj.Content = original;
                            break;
                        }
                    case 5:
                        {
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.LootDropResult();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            // The enum arrives as a plain varint; it is read as Int32 and then
                            // translated, so the in-memory enum values never need to match the
                            // wire numbers.
                            int raw = reader.ReadInt32();
                            // This is the inverse of the switch in Write: 0 becomes Loot, 1 Gacha
                            // and so on up to 12 for Town, so a value written by Write reads back
                            // as the same member.
                            switch (raw)
                            {
                                case (int)0:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot;
                                    break;
                                case (int)1:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Gacha;
                                    break;
                                case (int)2:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.PremiumGacha;
                                    break;
                                case (int)3:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue;
                                    break;
                                case (int)4:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BoostedCombatLoot;
                                    break;
                                case (int)5:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyGold;
                                    break;
                                case (int)6:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.ForcedShinyXp;
                                    break;
                                case (int)7:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.BufferMessage;
                                    break;
                                case (int)8:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Dataconfig;
                                    break;
                                case (int)9:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.FallbackPlayer;
                                    break;
                                case (int)10:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.newHatchable;
                                    break;
                                case (int)11:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Reward;
                                    break;
                                case (int)12:
                                    source = global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Town;
                                    break;
                                default:
                                    // Any raw number without a member, for example 13 or a
                                    // negative value, is passed to ThrowEnumException together
                                    // with the enum type rather than being cast to an undefined
                                    // member.
                                    reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.EquipmentSource), raw);
                                    break;
                            }
                            var value = source;
                            {
                                // The mapped value is assigned each time field 5 is read; when the
                                // field is absent, the property keeps the value the constructor
                                // gave it.
                                obj.OverrideEquipmentSource = value;
                            }
                            break;
                        }
                    default:
                        {
                            // Even an unknown field causes the object to be created, so a message
                            // holding only unrecognised fields still yields a new instance.
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.LootDropResult();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            // Unknown field numbers, such as a field 6 from another version of the
                            // message, are skipped according to their wire type, so extra fields
                            // do not stop the rest from being read.
                            reader.SkipField();
                            break;
                        }
                }
            // A message with no fields at all, such as a zero-length nested item produced by
            // writing an all-default object, never enters the loop, so this creates the empty
            // instance that the caller then receives.
            if (obj == null)
            {
                var created = new global::PELVAVIO.Shared.vLatest.Generic.LootDropResult();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes one Requirement as up to three fields: RequirementType as 1, NameId as 2 and
        /// Value as 3, each skipped when it holds its default. The field numbers here are
        /// independent of those used by LootDropResult; NameId is field 2 in this message, not
        /// field 1.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.Generic.Requirement obj, ProtoBuf.ProtoWriter writer)
        {
            // As for LootDropResult, only the exact Requirement type is written; a subclass makes
            // ThrowUnexpectedSubtype throw before any field is emitted.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.Generic.Requirement))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.Requirement), obj.GetType());
            }
            {
                var value = obj.RequirementType;
                // None maps to 0 and is left out of the stream, as protobuf does for
                // default values. Changing which member is 0 would change how older data without
                // field 1 is read.
                if (value != global::PELVAVIO.Shared.vLatest.Generic.RequirementType.None)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                    var enumVal = value;
                    // Wire numbers are assigned per member and are not contiguous: no member
                    // writes 1 or 14, and the later members jump to the 500 to 512 range. Keeping
                    // each member's number fixed is what lets older streams keep decoding to the
                    // same member.
                    switch (enumVal)
                    {
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.None:
                            ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItem:
                            ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItem:
                            ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.Progression:
                            ProtoBuf.ProtoWriter.WriteInt32((int)4, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.Level:
                            ProtoBuf.ProtoWriter.WriteInt32((int)5, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownFinished:
                            ProtoBuf.ProtoWriter.WriteInt32((int)6, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsSpecificWeekday:
                            ProtoBuf.ProtoWriter.WriteInt32((int)7, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsNotSpecificWeekday:
                            ProtoBuf.ProtoWriter.WriteInt32((int)8, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownActive:
                            ProtoBuf.ProtoWriter.WriteInt32((int)9, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasTimer:
                            ProtoBuf.ProtoWriter.WriteInt32((int)10, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithLevel:
                            ProtoBuf.ProtoWriter.WriteInt32((int)11, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemWithLevel:
                            ProtoBuf.ProtoWriter.WriteInt32((int)12, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactItemAmount:
                            ProtoBuf.ProtoWriter.WriteInt32((int)13, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.OfflineRequirement:
                            ProtoBuf.ProtoWriter.WriteInt32((int)15, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasZoneIndex:
                            ProtoBuf.ProtoWriter.WriteInt32((int)16, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasRegionIndex:
                            ProtoBuf.ProtoWriter.WriteInt32((int)17, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemMaximum:
                            ProtoBuf.ProtoWriter.WriteInt32((int)18, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemMaximum:
                            ProtoBuf.ProtoWriter.WriteInt32((int)19, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithExactLevel:
                            ProtoBuf.ProtoWriter.WriteInt32((int)20, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.Generic:
                            ProtoBuf.ProtoWriter.WriteInt32((int)21, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveFriends:
                            ProtoBuf.ProtoWriter.WriteInt32((int)22, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsClanPerkActive:
                            ProtoBuf.ProtoWriter.WriteInt32((int)23, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveLeaderSkillParameter:
                            ProtoBuf.ProtoWriter.WriteInt32((int)24, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveLeaderSkillParameter:
                            ProtoBuf.ProtoWriter.WriteInt32((int)25, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveSetFlockerTeam:
                            ProtoBuf.ProtoWriter.WriteInt32((int)26, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactSetFlockerTeam:
                            ProtoBuf.ProtoWriter.WriteInt32((int)27, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveSetFlockerTeam:
                            ProtoBuf.ProtoWriter.WriteInt32((int)28, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerName:
                            ProtoBuf.ProtoWriter.WriteInt32((int)29, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.ContainsFlockerName:
                            ProtoBuf.ProtoWriter.WriteInt32((int)30, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasMinimumRarity:
                            ProtoBuf.ProtoWriter.WriteInt32((int)31, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerColor:
                            ProtoBuf.ProtoWriter.WriteInt32((int)32, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasShinyFlocker:
                            ProtoBuf.ProtoWriter.WriteInt32((int)33, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasCrystalFlocker:
                            ProtoBuf.ProtoWriter.WriteInt32((int)34, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerWithMaxLevel:
                            ProtoBuf.ProtoWriter.WriteInt32((int)35, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveQuest:
                            ProtoBuf.ProtoWriter.WriteInt32((int)36, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveQuest:
                            ProtoBuf.ProtoWriter.WriteInt32((int)37, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.CheckTimestamp:
                            ProtoBuf.ProtoWriter.WriteInt32((int)38, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasEvolvableFlocker:
                            ProtoBuf.ProtoWriter.WriteInt32((int)39, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsBoosterEventWithTagActive:
                            ProtoBuf.ProtoWriter.WriteInt32((int)40, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsPerkActive:
                            ProtoBuf.ProtoWriter.WriteInt32((int)41, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasHotspot:
                            ProtoBuf.ProtoWriter.WriteInt32((int)42, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasHotspot:
                            ProtoBuf.ProtoWriter.WriteInt32((int)43, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastPurchase:
                            ProtoBuf.ProtoWriter.WriteInt32((int)44, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastSpecialOfferTimeout:
                            ProtoBuf.ProtoWriter.WriteInt32((int)45, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqment:
                            ProtoBuf.ProtoWriter.WriteInt32((int)46, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqmentOrHigher:
                            ProtoBuf.ProtoWriter.WriteInt32((int)47, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.Session:
                            ProtoBuf.ProtoWriter.WriteInt32((int)48, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPlayerAge:
                            ProtoBuf.ProtoWriter.WriteInt32((int)49, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsConnectedToSocial:
                            ProtoBuf.ProtoWriter.WriteInt32((int)50, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.OfferVisible:
                            ProtoBuf.ProtoWriter.WriteInt32((int)51, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.ExecutableRequirements:
                            // From here the numbering continues at 500, with a further jump from
                            // 502 to 510; a member added to the enum needs its own unused wire
                            // number and matching cases in both Write and Read.
                            ProtoBuf.ProtoWriter.WriteInt32((int)500, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.PayItem:
                            ProtoBuf.ProtoWriter.WriteInt32((int)501, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.PayAll:
                            ProtoBuf.ProtoWriter.WriteInt32((int)502, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.SetCooldown:
                            ProtoBuf.ProtoWriter.WriteInt32((int)510, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxPurchase:
                            ProtoBuf.ProtoWriter.WriteInt32((int)511, writer);
                            break;
                        case global::PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxInvalid:
                            ProtoBuf.ProtoWriter.WriteInt32((int)512, writer);
                            break;
                        default:
                            // Members without a case, including any value cast from an unlisted
                            // integer, are rejected through ThrowEnumException.
                            ProtoBuf.ProtoWriter.ThrowEnumException(writer, enumVal);
                            break;
                    }
                }
            }
            {
                var value = obj.NameId;
                // A null NameId is omitted and Read then leaves the property untouched, matching
                // the handling of NameId in LootDropResult.
                if (value != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
            {
                var value = obj.Value;
                // The float comparison decides what counts as default: -0.0F compares equal to 0F
                // and is therefore not written, while NaN compares unequal to everything and is
                // written like any other value.
                if (value != (float)0F)
                {
                    // Floats use the fixed 32-bit wire type, four little-endian bytes regardless
                    // of magnitude, so 1.5F and 1e30F both cost four bytes after the header.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
                    ProtoBuf.ProtoWriter.WriteSingle(value, writer);
                }
            }
        }

        /// <summary>
        /// Fills a Requirement from the current message, creating one when obj is null, and never
        /// returns null. Field 1 goes through an explicit wire-number switch, field 2 is a string,
        /// field 3 a fixed 32-bit float, and any other field number is skipped.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.Generic.Requirement Read(global::PELVAVIO.Shared.vLatest.Generic.Requirement obj, ProtoBuf.ProtoReader reader)
        {
            // Like source in the LootDropResult reader, this holds the most recently mapped enum
            // value, so with a repeated field 1 the last one wins.
            global::PELVAVIO.Shared.vLatest.Generic.RequirementType requirementType = default(global::PELVAVIO.Shared.vLatest.Generic.RequirementType);
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.Requirement();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            int raw = reader.ReadInt32();
                            // This mirrors the Write switch number for number; because no member
                            // uses 1 or 14, a stream carrying either of those numbers falls to the
                            // default case.
                            switch (raw)
                            {
                                case (int)0:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.None;
                                    break;
                                case (int)2:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItem;
                                    break;
                                case (int)3:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItem;
                                    break;
                                case (int)4:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.Progression;
                                    break;
                                case (int)5:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.Level;
                                    break;
                                case (int)6:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownFinished;
                                    break;
                                case (int)7:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsSpecificWeekday;
                                    break;
                                case (int)8:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsNotSpecificWeekday;
                                    break;
                                case (int)9:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownActive;
                                    break;
                                case (int)10:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasTimer;
                                    break;
                                case (int)11:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithLevel;
                                    break;
                                case (int)12:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemWithLevel;
                                    break;
                                case (int)13:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactItemAmount;
                                    break;
                                case (int)15:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.OfflineRequirement;
                                    break;
                                case (int)16:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasZoneIndex;
                                    break;
                                case (int)17:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasRegionIndex;
                                    break;
                                case (int)18:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemMaximum;
                                    break;
                                case (int)19:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemMaximum;
                                    break;
                                case (int)20:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithExactLevel;
                                    break;
                                case (int)21:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.Generic;
                                    break;
                                case (int)22:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveFriends;
                                    break;
                                case (int)23:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsClanPerkActive;
                                    break;
                                case (int)24:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveLeaderSkillParameter;
                                    break;
                                case (int)25:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveLeaderSkillParameter;
                                    break;
                                case (int)26:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveSetFlockerTeam;
                                    break;
                                case (int)27:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactSetFlockerTeam;
                                    break;
                                case (int)28:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveSetFlockerTeam;
                                    break;
                                case (int)29:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerName;
                                    break;
                                case (int)30:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.ContainsFlockerName;
                                    break;
                                case (int)31:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasMinimumRarity;
                                    break;
                                case (int)32:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerColor;
                                    break;
                                case (int)33:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasShinyFlocker;
                                    break;
                                case (int)34:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasCrystalFlocker;
                                    break;
                                case (int)35:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerWithMaxLevel;
                                    break;
                                case (int)36:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveQuest;
                                    break;
                                case (int)37:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveQuest;
                                    break;
                                case (int)38:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.CheckTimestamp;
                                    break;
                                case (int)39:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasEvolvableFlocker;
                                    break;
                                case (int)40:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsBoosterEventWithTagActive;
                                    break;
                                case (int)41:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsPerkActive;
                                    break;
                                case (int)42:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasHotspot;
                                    break;
                                case (int)43:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasHotspot;
                                    break;
                                case (int)44:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastPurchase;
                                    break;
                                case (int)45:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastSpecialOfferTimeout;
                                    break;
                                case (int)46:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqment;
                                    break;
                                case (int)47:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqmentOrHigher;
                                    break;
                                case (int)48:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.Session;
                                    break;
                                case (int)49:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPlayerAge;
                                    break;
                                case (int)50:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.IsConnectedToSocial;
                                    break;
                                case (int)51:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.OfferVisible;
                                    break;
                                case (int)500:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.ExecutableRequirements;
                                    break;
                                case (int)501:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.PayItem;
                                    break;
                                case (int)502:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.PayAll;
                                    break;
                                case (int)510:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.SetCooldown;
                                    break;
                                case (int)511:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxPurchase;
                                    break;
                                case (int)512:
                                    requirementType = global::PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxInvalid;
                                    break;
                                default:
                                    // Unmapped wire numbers, for example 1, 14, 52 or 503, reach
                                    // ThrowEnumException instead of producing an undefined
                                    // RequirementType.
                                    reader.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.RequirementType), raw);
                                    break;
                            }
                            var value = requirementType;
                            {
                                // The type is assigned whenever field 1 is present, even when it
                                // decodes to None; when field 1 is absent the property keeps its
                                // constructor value.
                                obj.RequirementType = value;
                            }
                            break;
                        }
                    case 2:
                        {
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.Requirement();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            {
                                var value = reader.ReadString();
                                // A decoded string replaces any NameId already on the target; the
                                // null check only guards against assigning null.
                                if (value != null)
                                    obj.NameId = value;
                            }
                            break;
                        }
                    case 3:
                        {
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.Requirement();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            // ReadSingle decodes the four-byte field, and the result is assigned
                            // unconditionally, including 0F and NaN.
                            var value = reader.ReadSingle();
                            { obj.Value = value; }
                            break;
                        }
                    default:
                        {
                            if (obj == null)
                            {
                                var created = new global::PELVAVIO.Shared.vLatest.Generic.Requirement();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                obj = created;
                            }
                            // Field numbers beyond 3 are skipped by wire type, so a Requirement
                            // carrying extra fields still reads its known ones.
                            reader.SkipField();
                            break;
                        }
                }
            // An empty Requirement message returns a fresh instance here, so callers receive an
            // object with constructor defaults rather than null.
            if (obj == null)
            {
                var created = new global::PELVAVIO.Shared.vLatest.Generic.Requirement();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes one ScoutMarkerContentEntry as up to four fields: ItemID as 1, Probability as 2,
        /// MinRank as 3 and MaxRank as 4. The same default rules apply as in the other writers:
        /// null strings and zero integers are left out, so an entry with only an ItemID costs one
        /// field.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry obj, ProtoBuf.ProtoWriter writer)
        {
            // The exact-type check mirrors the other writers; a derived instance makes
            // ThrowUnexpectedSubtype throw before anything is written.
            if (obj.GetType() != typeof(global::PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PELVAVIO.Shared.vLatest.Generic.ScoutMarkerContentEntry), obj.GetType());
            }
            {
                var value = obj.ItemID;
                // A null ItemID writes no field 1; an empty string is still written as a
                // zero-length field.
                if (value != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
            {
                var value = obj.Probability;
                // Probability is written as a plain Int32 varint when non-zero; no range is
                // enforced here, so negative numbers are written too, at ten bytes each.
                if (value != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.MinRank;
                // MinRank is written on its own, without being compared to MaxRank; zero is
                // omitted like the other integer fields.
                if (value != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.MaxRank;
                // MaxRank follows the same rule, so an entry with MinRank 0 and MaxRank 0 writes
                // neither rank field.
                if (value != (int)0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
        }
    }
}
