/*
 * Converts two balancing types to and from protobuf wire format by hand through protobuf-net's
 * ProtoReader and ProtoWriter, as part of the partial Serialization type model. A
 * RequirementWrapper is read here, and a CombatTemplateBalancing is both written and read. Write
 * emits fields 1 to 13 in ascending order and wraps each nested item in a StartSubItem/EndSubItem
 * pair around the Write overload for that item's type. Each Read loops over field headers, creates
 * its instance lazily, and dispatches on the field number. It hands nested items to the matching
 * Read overload with a null target, and the RequirementWrapper reader above serves the template's
 * field 4 entries. Enum values pass through explicit number switches in both directions, and an
 * unmapped number throws.
 */
using global::System;
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Reads one RequirementWrapper, merging into obj when it is not null. Field 1 is the
        /// requirement type, 2 the name id, 3 the value; fields may arrive in any order and a
        /// repeated field overwrites the earlier value.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper Read(PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper obj, global::ProtoBuf.ProtoReader source)
        {
            // Holds the decoded requirement type between the numeric switch and the assignment;
            // initialised to the enum default.
            PELVAVIO.Shared.vLatest.Generic.RequirementType tmpRequirementType = default;
            // Holds the field number of the header just read; ReadFieldHeader yields zero or less
            // once the current message or sub-item is exhausted, which is what ends the loop
            // below.
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                // Each case consumes exactly the payload of its field, so the next ReadFieldHeader
                // starts on a fresh header; a case that read too little or too much would misalign
                // every later field.
                switch (fieldNumber)
                {
                    // Field 1 is a varint carrying the requirement type's wire number, translated
                    // back to the enum by the inner switch rather than by a cast.
                    case 1:
                        // The instance is created lazily on the first field and registered with
                        // NoteObject so the reader can track it; every branch repeats this because
                        // any field may arrive first.
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper(), source);
                        // Wire numbers are not contiguous: 1 and 14 have no mapping, 51 is
                        // followed by 500 to 502 and 510 to 512. Any number without a case, including 1
                        // and 14, throws, so new enum members need a case here before data
                        // carrying them can be read.
                        int requirementTypeValue = source.ReadInt32();
                        switch (requirementTypeValue)
                        {
                            // Wire 0 maps to None explicitly, so a writer that sends None as 0
                            // round-trips; example: wire 500 becomes ExecutableRequirements, while
                            // wire 52 reaches the default case.
                            case 0: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.None; break;
                            case 2: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItem; break;
                            case 3: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItem; break;
                            case 4: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.Progression; break;
                            case 5: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.Level; break;
                            case 6: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownFinished; break;
                            case 7: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsSpecificWeekday; break;
                            case 8: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsNotSpecificWeekday; break;
                            case 9: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.CooldownActive; break;
                            case 10: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasTimer; break;
                            case 11: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithLevel; break;
                            case 12: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemWithLevel; break;
                            case 13: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactItemAmount; break;
                            case 15: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.OfflineRequirement; break;
                            case 16: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasZoneIndex; break;
                            case 17: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasRegionIndex; break;
                            case 18: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemMaximum; break;
                            case 19: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveItemMaximum; break;
                            case 20: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveItemWithExactLevel; break;
                            case 21: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.Generic; break;
                            case 22: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveFriends; break;
                            case 23: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsClanPerkActive; break;
                            case 24: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveLeaderSkillParameter; break;
                            case 25: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveLeaderSkillParameter; break;
                            case 26: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveSetFlockerTeam; break;
                            case 27: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveExactSetFlockerTeam; break;
                            case 28: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveSetFlockerTeam; break;
                            case 29: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerName; break;
                            case 30: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.ContainsFlockerName; break;
                            case 31: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasMinimumRarity; break;
                            case 32: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerColor; break;
                            case 33: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasShinyFlocker; break;
                            case 34: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasCrystalFlocker; break;
                            case 35: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasFlockerWithMaxLevel; break;
                            case 36: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HaveQuest; break;
                            case 37: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHaveQuest; break;
                            case 38: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.CheckTimestamp; break;
                            case 39: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasEvolvableFlocker; break;
                            case 40: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsBoosterEventWithTagActive; break;
                            case 41: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsPerkActive; break;
                            case 42: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasHotspot; break;
                            case 43: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.NotHasHotspot; break;
                            case 44: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastPurchase; break;
                            case 45: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.AfterLastSpecialOfferTimeout; break;
                            case 46: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqment; break;
                            case 47: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPaymentSeqmentOrHigher; break;
                            case 48: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.Session; break;
                            case 49: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.HasPlayerAge; break;
                            case 50: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.IsConnectedToSocial; break;
                            case 51: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.OfferVisible; break;
                            case 500: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.ExecutableRequirements; break;
                            case 501: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.PayItem; break;
                            case 502: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.PayAll; break;
                            case 510: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.SetCooldown; break;
                            case 511: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxPurchase; break;
                            case 512: tmpRequirementType = PELVAVIO.Shared.vLatest.Generic.RequirementType.MaxInvalid; break;
                            // ThrowEnumException does not return, so for an unmapped number the
                            // assignment after the switch is never reached and the whole read
                            // stops at this field.
                            default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.Generic.RequirementType), requirementTypeValue); break;
                        }
                        // Assigned only after a successful mapping; if field 1 occurs twice, the
                        // second value replaces the first.
                        obj.RequirementType = tmpRequirementType;
                        break;
                    // Field 2 is a length-delimited string holding the name id.
                    case 2:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper(), source);
                        // ReadString consumes the length prefix and the UTF-8 bytes together,
                        // leaving the reader on the next header.
                        string tmpString = source.ReadString();
                        // A null string leaves the existing NameId untouched instead of clearing
                        // it.
                        if (tmpString != null) obj.NameId = tmpString;
                        break;
                    // Field 3 is the value, encoded as a four-byte float.
                    case 3:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper(), source);
                        // ReadSingle decodes the float as it stands, so an explicit 0 on the wire
                        // overwrites any value already in a merged instance.
                        float tmpFloat = source.ReadSingle();
                        obj.Value = tmpFloat;
                        break;
                    default:
                        // Unknown field numbers are skipped rather than rejected, so data written
                        // with additional fields still reads.
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper(), source);
                        // SkipField uses the wire type from the header to decide how many bytes to
                        // pass over, which keeps the reader aligned for the next header.
                        source.SkipField();
                        break;
                }
            }
            // An empty message with no fields still yields a new instance rather than null.
            if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper(), source);
            // When the caller passed an existing instance, this is that same object with the read
            // fields merged in.
            return obj;
        }
    }
    partial class Serialization
    {
        /// <summary>
        /// Writes a template as fields 1 to 13 in ascending order. Null strings and lists, a zero
        /// Weight, a default WaveType and a zero WavePower are omitted, so on read those properties
        /// keep whatever the new instance starts with.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is written; a subclass instance throws here because its extra
            // members would have no field numbers.
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing))
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing), obj.GetType());
            // Field 1 is written only for a non-null NameId; an empty string is non-null, so it is
            // written and reads back as an empty string.
            string tmpString0 = obj.NameId;
            if (tmpString0 != null)
            {
                // WireType.String marks a length-delimited payload, the same wire type used below
                // for nested messages.
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                ProtoWriter.WriteString(tmpString0, dest);
            }
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry> tmpList1 = obj.CombatParticipants;
            if (tmpList1 != null)
            {
                // An alias of the list; iteration goes over the property's own list without
                // copying it.
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry> collectedItems47 = tmpList1;
                // Each list item gets its own header with the same field number, written unpacked;
                // an empty list writes nothing and reads back as not present.
                foreach (PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry item in collectedItems47)
                {
                    // Field 2 entries are nested messages, so they use the length-delimited wire
                    // type as well.
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem reserves room for the length prefix; the token must reach the
                    // matching EndSubItem so the length can be filled in once the nested bytes are
                    // known.
                    global::ProtoBuf.SubItemToken sti = ProtoWriter.StartSubItem(item, dest);
                    // Dispatches to the Write overload for CombatParticipantBalancingEntry, which
                    // writes only the entry's own fields inside the bounds opened above.
                    Write(item, dest);
                    ProtoWriter.EndSubItem(sti, dest);
                }
            }
            // EntryFilters becomes field 3, with one header per string in list order, and Read
            // appends them in the order they arrive.
            System.Collections.Generic.List<string> tmpList2 = obj.EntryFilters;
            if (tmpList2 != null)
            {
                System.Collections.Generic.List<string> collectedItems48 = tmpList2;
                foreach (string item in collectedItems48)
                {
                    ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    ProtoWriter.WriteString(item, dest);
                }
            }
            // Requirement wrappers become field 4 nested messages, decoded on the read side by the
            // RequirementWrapper reader at the top of this class.
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper> tmpList3 = obj.RequirementWrappers;
            if (tmpList3 != null)
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper> collectedItems49 = tmpList3;
                foreach (PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper item in collectedItems49)
                {
                    ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken sti = ProtoWriter.StartSubItem(item, dest);
                    // Resolves to the Write overload for RequirementWrapper, which sits between
                    // the sub-item markers like the participant entries above.
                    Write(item, dest);
                    ProtoWriter.EndSubItem(sti, dest);
                }
            }
            // Weight is field 5.
            float tmpProto = obj.Weight;
            // Zero is treated as the default and not written, so a Weight of 0 and an absent
            // Weight read back the same.
            if (tmpProto != 0F)
            {
                // Fixed32 matches the four bytes of a float, as ReadSingle expects on the read
                // side.
                ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
                // Because C# compares -0f equal to 0F, a negative-zero Weight is skipped as well,
                // while NaN compares unequal and is written.
                ProtoWriter.WriteSingle(tmpProto, dest);
            }
            // ExitFilters becomes field 6, repeated and unpacked like EntryFilters.
            System.Collections.Generic.List<string> tmpList5 = obj.ExitFilters;
            if (tmpList5 != null)
            {
                System.Collections.Generic.List<string> collectedItems50 = tmpList5;
                foreach (string item in collectedItems50)
                {
                    ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                    ProtoWriter.WriteString(item, dest);
                }
            }
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType tmpProto1 = obj.WaveType;
            // The enum default is skipped entirely, so the Undefined case below is only reached if Undefined
            // is not the default value.
            if (tmpProto1 != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType))
            {
                // The header goes out before the value switch, and field 7 uses the varint wire
                // type that ReadInt32 expects on the read side.
                ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                // These numbers must stay in step with the read switch in Read; an enum value with
                // no case throws instead of writing an unreadable number.
                switch (tmpProto1)
                {
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Undefined:
                        // Each enum member is written as an explicit number rather than by
                        // casting; example: Boss is written as 3, and Read's case 3 turns it back
                        // into Boss.
                        ProtoWriter.WriteInt32((int)0, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Combat:
                        ProtoWriter.WriteInt32((int)1, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Special:
                        ProtoWriter.WriteInt32((int)2, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Boss:
                        ProtoWriter.WriteInt32((int)3, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Social:
                        ProtoWriter.WriteInt32((int)4, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Healing:
                        ProtoWriter.WriteInt32((int)5, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureSmall:
                        ProtoWriter.WriteInt32((int)6, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureBig:
                        ProtoWriter.WriteInt32((int)7, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.PORTAL:
                        ProtoWriter.WriteInt32((int)8, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TIMEGATE:
                        ProtoWriter.WriteInt32((int)9, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.EGGSTREME:
                        ProtoWriter.WriteInt32((int)10, dest);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.FinalBoss:
                        ProtoWriter.WriteInt32((int)11, dest);
                        break;
                    default:
                        // Reached only for an enum value outside the listed members, such as a
                        // value cast from an unlisted integer.
                        ProtoWriter.ThrowEnumException(dest, tmpProto1);
                        break;
                }
            }
            // WavePower is field 8 and follows the same rule as Weight: zero is skipped, so 0 and
            // absent read back the same.
            int tmpProto2 = obj.WavePower;
            if (tmpProto2 != 0)
            {
                ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
                // WriteInt32 writes a varint, so a negative WavePower is sign-extended and takes
                // ten bytes, while 5 takes one.
                ProtoWriter.WriteInt32(tmpProto2, dest);
            }
            // The three dialog ids are fields 9, 10 and 11, each written only when non-null.
            string tmpProto3 = obj.StartDialogId;
            if (tmpProto3 != null)
            {
                ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                ProtoWriter.WriteString(tmpProto3, dest);
            }
            string tmpProto4 = obj.EndDialogId;
            if (tmpProto4 != null)
            {
                ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                ProtoWriter.WriteString(tmpProto4, dest);
            }
            string tmpProto5 = obj.LastHitDialogId;
            if (tmpProto5 != null)
            {
                ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
                ProtoWriter.WriteString(tmpProto5, dest);
            }
            // BattlegroundOverrideFilterList becomes field 12, one string per header.
            System.Collections.Generic.List<string> tmpList6 = obj.BattlegroundOverrideFilterList;
            if (tmpList6 != null)
            {
                System.Collections.Generic.List<string> collectedItems51 = tmpList6;
                foreach (string item in collectedItems51)
                {
                    ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
                    ProtoWriter.WriteString(item, dest);
                }
            }
            // PerTemplateLootTable becomes field 13, with each table a length-delimited nested
            // message written by the LootDropTable overload.
            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> tmpList7 = obj.PerTemplateLootTable;
            if (tmpList7 != null)
            {
                System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> collectedItems52 = tmpList7;
                foreach (PELVAVIO.Shared.vLatest.Generic.LootDropTable item in collectedItems52)
                {
                    ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken sti = ProtoWriter.StartSubItem(item, dest);
                    // The Write overload for LootDropTable runs between the markers, so its fields
                    // are counted into this item's length prefix.
                    Write(item, dest);
                    ProtoWriter.EndSubItem(sti, dest);
                }
            }
        }
        /// <summary>
        /// Reads a template, merging into obj when given. Scalar fields overwrite, repeated fields
        /// append to any existing lists, and a null string read leaves the existing value in place.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing Read(PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing obj, global::ProtoBuf.ProtoReader source)
        {
            // Keeps the decoded wave type across the switch; it starts at the enum default so an
            // unreachable fall-through still assigns a defined value.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType tmpProto1 = default;
            // Plays the same role as in the RequirementWrapper reader: it holds the header number,
            // and the loop ends when the header yields zero or less.
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                // The case numbers here must match the field numbers used by Write above; a
                // mismatch would send data to the wrong property or into the skip branch.
                switch (fieldNumber)
                {
                    case 1:
                        // Like every branch, this one first makes sure an instance exists, because
                        // any field may be the first on the wire.
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        string tmpString = source.ReadString();
                        if (tmpString != null) obj.NameId = tmpString;
                        break;
                    case 2:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // value47 keeps the property's original reference so that, after the loop,
                        // the code can tell whether the list was created here or already existed.
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry> tmpList47 = obj.CombatParticipants, value47 = tmpList47;
                        // A missing list is replaced by a new one only locally at first; the
                        // property is set after the loop.
                        if (tmpList47 == null) tmpList47 = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry>();
                        // The field number is captured before the loop because reading the
                        // sub-item moves the reader on, and TryReadFieldHeader must compare
                        // against the number that started this run.
                        int num47 = source.FieldNumber;
                        // Repeated field 2 is read as one run: the loop keeps consuming headers
                        // while the next one carries the same field number, so consecutive items
                        // are gathered in a single pass. Items of the same field split by other
                        // fields arrive through a later pass of this case and append to the same
                        // list.
                        do
                        {
                            // This alias names the list the item is added to on this pass; it is
                            // the same object as tmpList47.
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry> calculatedValue47 = tmpList47;
                            // Each participant is length-prefixed; StartSubItem and EndSubItem
                            // bound the nested read so the inner Read cannot consume fields that
                            // belong to this template, and the token pairing must stay balanced.
                            global::ProtoBuf.SubItemToken subTokenCombatParticipants = ProtoReader.StartSubItem(source);
                            // A null instance is passed so the nested Read always creates a new
                            // entry rather than merging into an existing one.
                            PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry tmpCombatParticipants = Read((PELVAVIO.Shared.vLatest.Generic.CombatParticipantBalancingEntry)null, source);
                            // EndSubItem checks that the nested Read stopped exactly at the
                            // sub-item's length and moves the reader past it, ready for the next
                            // header.
                            ProtoReader.EndSubItem(subTokenCombatParticipants, source);
                            // Items are appended in wire order, so the order Write used for the
                            // list is preserved.
                            calculatedValue47.Add(tmpCombatParticipants);
                        } while (source.TryReadFieldHeader(num47));
                        // When the property already held a list, items were appended to it in
                        // place, so reassigning is skipped; only a freshly created list is
                        // assigned back. Example: an existing list of 2 plus 3 read items ends as
                        // that same list with 5 entries, and a null property receives a new list
                        // of 3.
                        value47 = (object)value47 == (object)tmpList47 ? null : tmpList47;
                        if (value47 != null) obj.CombatParticipants = value47;
                        break;
                    case 3:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // EntryFilters uses the same run-and-append pattern with plain strings:
                        // each field 3 header adds one string, and several runs extend one list.
                        System.Collections.Generic.List<string> tmpList48 = obj.EntryFilters, value48 = tmpList48;
                        if (tmpList48 == null) tmpList48 = new System.Collections.Generic.List<string>();
                        int num48 = source.FieldNumber;
                        do
                        {
                            // Strings are added without a null check, unlike the scalar string
                            // fields, which skip the assignment when the read yields null.
                            tmpList48.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(num48));
                        value48 = (object)value48 == (object)tmpList48 ? null : tmpList48;
                        if (value48 != null) obj.EntryFilters = value48;
                        break;
                    case 4:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // Requirement wrappers follow the participant pattern, each one read
                        // inside its own sub-item bounds by the RequirementWrapper reader at the
                        // top of this class.
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper> tmpList49 = obj.RequirementWrappers, value49 = tmpList49;
                        if (tmpList49 == null) tmpList49 = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper>();
                        int num49 = source.FieldNumber;
                        do
                        {
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper> calculatedValue49 = tmpList49;
                            global::ProtoBuf.SubItemToken subTokenRequirementWrappers = ProtoReader.StartSubItem(source);
                            // Passing null makes the reader above build a new RequirementWrapper
                            // for each entry, so entries never share an instance.
                            PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper tmpRequirementWrappers = Read((PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper)null, source);
                            ProtoReader.EndSubItem(subTokenRequirementWrappers, source);
                            calculatedValue49.Add(tmpRequirementWrappers);
                        } while (source.TryReadFieldHeader(num49));
                        value49 = (object)value49 == (object)tmpList49 ? null : tmpList49;
                        if (value49 != null) obj.RequirementWrappers = value49;
                        break;
                    case 5:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // Field 5 is read as a four-byte float and assigned unconditionally, so a
                        // later field 5 replaces an earlier one.
                        float tmpFloat = source.ReadSingle();
                        obj.Weight = tmpFloat;
                        break;
                    case 6:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // ExitFilters, field 6, is gathered exactly like EntryFilters.
                        System.Collections.Generic.List<string> tmpList52 = obj.ExitFilters, value52 = tmpList52;
                        if (tmpList52 == null) tmpList52 = new System.Collections.Generic.List<string>();
                        int num52 = source.FieldNumber;
                        do
                        {
                            tmpList52.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(num52));
                        value52 = (object)value52 == (object)tmpList52 ? null : tmpList52;
                        if (value52 != null) obj.ExitFilters = value52;
                        break;
                    case 7:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // Wave type numbers map one to one onto the enum, 0 to 10, and must match
                        // the numbers written in Write; any other number throws, so an unknown
                        // wave type aborts the whole read instead of being stored.
                        int waveTypeValue = source.ReadInt32();
                        // Example: wire 3 becomes Boss, and wire 12 goes to the default case.
                        switch (waveTypeValue)
                        {
                            case 0: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Undefined; break;
                            case 1: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Combat; break;
                            case 2: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Special; break;
                            case 3: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Boss; break;
                            case 4: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Social; break;
                            case 5: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.Healing; break;
                            case 6: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureSmall; break;
                            case 7: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TreasureBig; break;
                            case 8: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.PORTAL; break;
                            case 9: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.TIMEGATE; break;
                            case 10: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.EGGSTREME; break;
                            case 11: tmpProto1 = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType.FinalBoss; break;
                            // The throw ends the read here, so a bad wave type never reaches the
                            // assignment below.
                            default: source.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.WaveType), waveTypeValue); break;
                        }
                        // The assignment comes after the switch so that it runs only with a mapped
                        // value.
                        obj.WaveType = tmpProto1;
                        break;
                    case 8:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // ReadInt32 decodes the varint written by WriteInt32, including the
                        // ten-byte form of negative numbers.
                        int tmpProto2 = source.ReadInt32();
                        obj.WavePower = tmpProto2;
                        break;
                    case 9:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // Fields 9 to 11 follow the NameId rule: a string replaces the current
                        // dialog id, but a null read leaves it as it was.
                        string tmpStartDialogId = source.ReadString();
                        if (tmpStartDialogId != null) obj.StartDialogId = tmpStartDialogId;
                        break;
                    case 10:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        string tmpEndDialogId = source.ReadString();
                        if (tmpEndDialogId != null) obj.EndDialogId = tmpEndDialogId;
                        break;
                    case 11:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        string tmpLastHitDialogId = source.ReadString();
                        if (tmpLastHitDialogId != null) obj.LastHitDialogId = tmpLastHitDialogId;
                        break;
                    case 12:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // BattlegroundOverrideFilterList, field 12, uses the same string-list
                        // pattern as fields 3 and 6.
                        System.Collections.Generic.List<string> tmpList51 = obj.BattlegroundOverrideFilterList, value51 = tmpList51;
                        if (tmpList51 == null) tmpList51 = new System.Collections.Generic.List<string>();
                        int num51 = source.FieldNumber;
                        do
                        {
                            tmpList51.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(num51));
                        value51 = (object)value51 == (object)tmpList51 ? null : tmpList51;
                        if (value51 != null) obj.BattlegroundOverrideFilterList = value51;
                        break;
                    case 13:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // Loot tables, field 13, are read as nested messages like the
                        // participants, each bounded by its own sub-item token.
                        System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> tmpList53 = obj.PerTemplateLootTable, value53 = tmpList53;
                        if (tmpList53 == null) tmpList53 = new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>();
                        int num53 = source.FieldNumber;
                        do
                        {
                            System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> calculatedValue53 = tmpList53;
                            global::ProtoBuf.SubItemToken subTokenPerTemplateLootTable = ProtoReader.StartSubItem(source);
                            // The LootDropTable Read overload receives null, so every table in the
                            // list is a fresh instance.
                            PELVAVIO.Shared.vLatest.Generic.LootDropTable tmpPerTemplateLootTable = Read((PELVAVIO.Shared.vLatest.Generic.LootDropTable)null, source);
                            ProtoReader.EndSubItem(subTokenPerTemplateLootTable, source);
                            calculatedValue53.Add(tmpPerTemplateLootTable);
                        } while (source.TryReadFieldHeader(num53));
                        // As with the other lists, the property is reassigned only when the list
                        // was created during this read.
                        value53 = (object)value53 == (object)tmpList53 ? null : tmpList53;
                        if (value53 != null) obj.PerTemplateLootTable = value53;
                        break;
                    // Fields outside 1 to 13 are skipped so readers tolerate data from writers
                    // that know more fields.
                    default:
                        if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
                        // Skipping here still creates the template first, so a message holding
                        // only unknown fields yields an empty instance.
                        source.SkipField();
                        break;
                }
            }
            // A message with no fields still returns a new, empty template rather than null.
            if (obj == null) ProtoReader.NoteObject(obj = new PELVAVIO.Shared.vLatest.BalancingData.CombatTemplateBalancing(), source);
            // A caller that passed an existing template gets that same object back, with scalars
            // overwritten and lists extended.
            return obj;
        }
    }
}
