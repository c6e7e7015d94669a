/*
 * Converts four message types to and from the protocol buffers wire format using protobuf-net's
 * low-level ProtoReader and ProtoWriter. Each reader walks field headers until the message ends
 * and merges each known field into a supplied or lazily created instance. Each writer emits only
 * properties that differ from their type default. Nested inventory, quest, social and daily-login
 * objects are handed to the matching Read or Write overload elsewhere in this partial class,
 * bracketed by sub-item calls. Field numbers differ from type to type, so each reader must agree
 * with its own type's writer.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models {
    /// <summary>
    /// Has methods for serializing and deserializing these protocols:
    /// <seealso cref="PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject"/>
    /// <seealso cref="PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject"/>
    /// <seealso cref="PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject"/>
    /// <seealso cref="PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject"/>
    /// </summary>
    public sealed partial class Serialization : TypeModel {
        #region Read/Write methods
#pragma warning disable CS0675 // Bitwise-or operator used on a sign-extended operand
        /// <summary>
        /// Merges fields into value, or into a new instance when value is null, and returns that
        /// object. A caller that passes an existing instance gets it updated rather than replaced.
        /// Field numbers are 1 error text, 2 daily login calendar, 3 inventory changes, 4 quest
        /// changes and 5 social changes.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject value, ProtoBuf.ProtoReader reader) {
            int num;
            // ReadFieldHeader yields the next field number and returns 0 at the end of the current
            // message or sub-item, which ends the loop. Fields may arrive in any order, and a
            // repeated scalar field overwrites the earlier value.
            while ((num = reader.ReadFieldHeader()) > 0) switch(num) {
                case 1:
                    // The instance is created lazily by whichever field arrives first, and each
                    // branch repeats this check. NoteObject registers it with the reader right
                    // after construction, before any nested read starts.
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    value.ErrorText = reader.ReadString();
                    break;
                case 2: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // StartSubItem confines the reader to the length-prefixed nested message so
                    // the nested Read stops at its end. The returned token must go back to
                    // EndSubItem, which moves the reader past that sub-message.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // Passing the current DailyLoginCalender lets the nested reader merge into it;
                    // a null value there makes it build a new one.
                    PELVAVIO.Shared.vLatest.SharedDataObjects.DailyLoginSharedDataObject dailyLoginCalender = Read(value.DailyLoginCalender, reader);
                    ProtoReader.EndSubItem(token, reader);
                    // Only a non-null result replaces the property, so an existing nested object
                    // is kept if the nested read produces nothing.
                    if(dailyLoginCalender != null) value.DailyLoginCalender = dailyLoginCalender;
                    break;
                }
                case 3: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = Read(value.InventoryChanges, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(inventoryChanges != null) value.InventoryChanges = inventoryChanges;
                    break;
                }
                case 4: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = Read(value.QuestChanges, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(questChanges != null) value.QuestChanges = questChanges;
                    break;
                }
                case 5: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = Read(value.SocialChanges, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(socialChanges != null) value.SocialChanges = socialChanges;
                    break;
                }
                default:
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // Unknown field numbers are skipped according to their wire type instead of
                    // being rejected. Payloads that carry extra fields still decode, and the
                    // skipped data is dropped.
                    reader.SkipField();
                    break;
            }
            // An empty message yields no field headers, so the loop body never runs. This fallback
            // means the method never returns null: a zero-length payload gives a new object with
            // every property at its constructor default.
            if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateDailyLoginCalenderSharedDataObject(); ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Writes only properties that differ from their default, in this numbering: 1 error text,
        /// 2 inventory, 3 quest, 4 social, 5 error code, 6 scout update timer id. The Read overload
        /// for this type below must use the same numbers, which are not shared with the other types
        /// here.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject obj, ProtoBuf.ProtoWriter writer) {
            // Only the exact type is accepted. A subclass instance throws, because this writer
            // encodes none of a subclass's own members.
            if(obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject)) ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject), obj.GetType());
            // A null ErrorText is left out entirely, so a reader sees no field 1 and keeps
            // whatever ErrorText its target already holds.
            if (obj.ErrorText != default(string)) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(obj.ErrorText, writer);
            }
            if (obj.InventoryChanges != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject)) {
                // WireType.String marks a length-delimited field. In this file it is used both for
                // text and for nested messages.
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                // StartSubItem opens a length-delimited region for the nested message, and
                // EndSubItem closes it once the nested Write finishes. The two calls must bracket
                // exactly one nested write, or the length recorded for the field will not match
                // its contents.
                SubItemToken token = ProtoWriter.StartSubItem(obj.InventoryChanges, writer);
                // Overload resolution on the static type picks the InventoryChanges writer from
                // another part of this partial class; the quest and social branches work the same
                // way.
                Write(obj.InventoryChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            if (obj.QuestChanges != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject)) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(obj.QuestChanges, writer);
                Write(obj.QuestChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            if (obj.SocialChanges != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject)) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(obj.SocialChanges, writer);
                Write(obj.SocialChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            // The enum goes out as a varint of its integer value. Only None has a case, and any
            // other value reaching this switch throws through ThrowEnumException instead of
            // writing an unmapped number.
            if (obj.Error != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError)) {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                switch(obj.Error) {
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError.None:
                        ProtoWriter.WriteInt32((int)(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError.None), writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, obj.Error);
                        break;
                }
            }
            // The timer id is field 6, the last one, and is skipped when null, just like the error
            // text.
            if (obj.ScoutUpdateTimerId != default(string)) {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(obj.ScoutUpdateTimerId, writer);
            }
        }
        /// <summary>
        /// Mirrors the writer above field for field. For example, an object with only
        /// ScoutUpdateTimerId set is written as field 6 alone, and reading that into a null target
        /// gives a new instance with only ScoutUpdateTimerId filled.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject value, ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch(num) {
                case 1:
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    value.ErrorText = reader.ReadString();
                    break;
                case 2: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = Read(value.InventoryChanges, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(inventoryChanges != null) value.InventoryChanges = inventoryChanges;
                    break;
                }
                case 3: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = Read(value.QuestChanges, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(questChanges != null) value.QuestChanges = questChanges;
                    break;
                }
                case 4: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = Read(value.SocialChanges, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(socialChanges != null) value.SocialChanges = socialChanges;
                    break;
                }
                case 5: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // Only 0 maps to a member; any other number throws. An unexpected error code
                    // therefore fails the whole read, whereas an unexpected field number is
                    // quietly skipped.
                    int errorValue = reader.ReadInt32();
                    switch(errorValue) {
                        case 0: value.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError.None; break;
                        default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsError), errorValue); break;
                    }
                    break;
                }
                case 6:
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // ReadString reads the length-delimited text that WriteString produced for
                    // field 6.
                    value.ScoutUpdateTimerId = reader.ReadString();
                    break;
                default:
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // Unknown fields are skipped, so data carrying more than fields 1 to 6 still
                    // decodes.
                    reader.SkipField();
                    break;
            }
            // Guarantees a non-null result when the message has no fields at all.
            if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutsSharedDataObject(); ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Here the error code is field 1 and the error text field 2, the reverse of the scouts
        /// message, with the change objects at 3 to 5. A value written by one type's writer cannot
        /// be read as another type without fields landing in the wrong properties.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject obj, ProtoBuf.ProtoWriter writer) {
            if(obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject)) ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject), obj.GetType());
            // An Error equal to the enum's default is not written. A reader then leaves Error on
            // the target as it already was.
            if (obj.Error != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                // Two codes are known: None as 0 and NotEnoughCurrency as 1, matching the read
                // mapping. Adding a member means adding a case both here and in Read, or the new
                // value throws on one side.
                switch(obj.Error) {
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError.None:
                        ProtoWriter.WriteInt32((int)(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError.None), writer);
                        break;
                    case PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError.NotEnoughCurrency:
                        ProtoWriter.WriteInt32((int)(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError.NotEnoughCurrency), writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, obj.Error);
                        break;
                }
            }
            // A null error text is omitted; any other string, of any length, is written as field
            // 2.
            if (obj.ErrorText != default(string)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(obj.ErrorText, writer);
            }
            // Each change object is written as a nested message only when it is non-null, so the
            // receiver can tell an absent change set from one that is present.
            if (obj.InventoryChanges != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject)) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(obj.InventoryChanges, writer);
                Write(obj.InventoryChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            if (obj.QuestChanges != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject)) {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(obj.QuestChanges, writer);
                Write(obj.QuestChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            if (obj.SocialChanges != default(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject)) {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(obj.SocialChanges, writer);
                Write(obj.SocialChanges, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Uses the same numbering as the writer above and merges into value when one is passed.
        /// Missing fields leave the matching properties untouched.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject value, ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch(num) {
                case 1: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // ReadInt32 decodes the varint that WriteInt32 produced on the writing side.
                    int errorValue = reader.ReadInt32();
                    // For example, a wire value of 1 becomes NotEnoughCurrency, while a value of 2
                    // throws.
                    switch(errorValue) {
                        case 0: value.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError.None; break;
                        case 1: value.Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError.NotEnoughCurrency; break;
                        default: reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpdateScoutLevelError), errorValue); break;
                    }
                    break;
                }
                case 2:
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    value.ErrorText = reader.ReadString();
                    break;
                case 3: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // The nested inventory read is confined to this sub-message by the token and
                    // released by EndSubItem before the next header is read.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject inventoryChanges = Read(value.InventoryChanges, reader);
                    ProtoReader.EndSubItem(token, reader);
                    // An existing InventoryChanges object is kept unless the nested read returns a
                    // new non-null one.
                    if(inventoryChanges != null) value.InventoryChanges = inventoryChanges;
                    break;
                }
                case 4: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject questChanges = Read(value.QuestChanges, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(questChanges != null) value.QuestChanges = questChanges;
                    break;
                }
                case 5: {
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject socialChanges = Read(value.SocialChanges, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(socialChanges != null) value.SocialChanges = socialChanges;
                    break;
                }
                default:
                    // Any field number other than 1 to 5 is consumed and discarded.
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    reader.SkipField();
                    break;
            }
            // With no fields present, a new instance is still returned, so callers never receive
            // null.
            if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.UpgradeScoutLevelSharedDataObject(); ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Writes two scalar fields: the unique id as a varint in field 1 and the balancing id as a
        /// string in field 2. Unlike the other writers here, it writes no nested messages.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject obj, ProtoBuf.ProtoWriter writer) {
            if(obj.GetType() != typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject)) ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject), obj.GetType());
            // An id of 0 equals default(int) and is omitted, so a reader cannot tell 0 from an
            // absent id. For example, id 7 writes a field-1 varint header followed by the byte 7,
            // while id 0 writes nothing. Under protobuf int32 encoding, a negative id takes ten
            // bytes.
            if (obj.MessageUniqueId != default(int)) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(obj.MessageUniqueId, writer);
            }
            // A null balancing id is skipped; a reader then keeps its target's existing value.
            if (obj.AssociatedMessageBalancingId != default(string)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(obj.AssociatedMessageBalancingId, writer);
            }
        }
        /// <summary>
        /// Reads the two fields produced by the writer above into value or a new instance. If field
        /// 1 is absent, for example because the id was 0 when written, MessageUniqueId stays at
        /// whatever the target already held.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject Read(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject value, ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) switch(num) {
                case 1:
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // ReadInt32 reverses WriteInt32, including the ten-byte form used for negative
                    // numbers.
                    value.MessageUniqueId = reader.ReadInt32();
                    break;
                case 2:
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // A repeated field 2 overwrites the earlier string, so the last occurrence
                    // wins.
                    value.AssociatedMessageBalancingId = reader.ReadString();
                    break;
                default:
                    if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject(); ProtoReader.NoteObject(value, reader); }
                    // Unknown fields are skipped rather than treated as an error.
                    reader.SkipField();
                    break;
            }
            // An empty broadcast message still yields a new instance, with both properties at
            // their constructor defaults.
            if(value == null) { value = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerBroadcastMessageSharedDataObject(); ProtoReader.NoteObject(value, reader); }
            return value;
        }
#pragma warning restore CS0675 // Bitwise-or operator used on a sign-extended operand
        #endregion
    }
}
