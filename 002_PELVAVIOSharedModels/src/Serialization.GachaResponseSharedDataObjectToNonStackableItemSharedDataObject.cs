/*
 * Converts several shared data objects to and from the protobuf binary format, using one static
 * Write and Read pair per concrete type inside the partial TypeModel class. Each Write emits only
 * non-default properties under fixed field numbers. Each Read merges fields into the instance it
 * is given, or into a new one, until the current message or sub-message ends. Nested objects are
 * framed with StartSubItem/EndSubItem tokens and decoded by the Read or Write overload that
 * matches the property's declared type. That is how a container's Content items and the gacha
 * response's two child objects pass through the other overloads.
 */
using System;
using ProtoBuf.Meta;
using ProtoBuf;
using PELVAVIO.Shared.Models;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        #region Serialization Methods
        /// <summary>
        /// Fills a gacha response from the reader, merging into the given instance when one is
        /// passed. Fields 1 and 2 are length-delimited sub-messages, decoded by the Read overloads
        /// for the declared types of UpdatedProfile and GachaResult.
        /// </summary>
        private static GachaResponseSharedDataObject Read(GachaResponseSharedDataObject instance, ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-message, which
            // ends the loop; each case ends in continue so the next header is read.
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            case 1:
                // The instance is created only when the first field arrives. NoteObject registers
                // it with the reader, which protobuf-net uses for reference tracking, so it must
                // run right after construction and before any nested reads.
                if (instance == null) { instance = new GachaResponseSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                var token = ProtoReader.StartSubItem(source);
                var oldValue = instance.UpdatedProfile;
                // The existing child value is passed in so the nested Read merges into it rather
                // than replacing it; with null it builds a fresh object.
                var newValue =  Read(oldValue, source);
                // Closing the sub-item with its token moves the reader past the nested message's
                // end. Without it, the outer loop would keep reading fields from inside the child.
                ProtoReader.EndSubItem(token, source);
                // A null result leaves the current property value untouched instead of clearing
                // it.
                if (newValue != null) instance.UpdatedProfile = newValue;
                continue;
            case 2:
                if (instance == null) { instance = new GachaResponseSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                token = ProtoReader.StartSubItem(source);
                var oldValue0 = instance.GachaResult;
                var newValue0 =  Read(oldValue0, source);
                ProtoReader.EndSubItem(token, source);
                if (newValue0 != null) instance.GachaResult = newValue0;
                continue;
            default:
                if (instance == null) { instance = new GachaResponseSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                // Unknown field numbers are skipped by wire type, so data from a writer with extra
                // fields still decodes.
                source.SkipField();
                continue;
        }
            // An empty message (no fields at all) still yields a new, registered object rather
            // than null.
            if (instance == null) { instance = new GachaResponseSharedDataObject(); ProtoReader.NoteObject(instance, source); }
            return instance;
        }
    
            /// <summary>
            /// Writes the one Name field. Writing is the mirror of the Read below, and field
            /// numbers must match on both sides.
            /// </summary>
            private static void Write(HelloRequestDTO instance, ProtoWriter destination)
        {
            // Only the exact type is accepted; a derived instance throws, because this writer
            // would silently drop any subtype fields.
            if (instance.GetType() != typeof(HelloRequestDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(HelloRequestDTO), instance.GetType());
            string oldValue__property_Name = instance.Name;
            // A null Name is omitted entirely. A present Name is written with key byte 0x0A ((1 <<
            // 3) | 2, length-delimited) followed by the length and the string bytes.
            if (oldValue__property_Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, destination); ProtoWriter.WriteString(oldValue__property_Name, destination); }
        }
        
        /// <summary>
        /// Reads field 1 into Name and skips anything else; if Name is absent, it keeps whatever
        /// value the instance already had.
        /// </summary>
        private static HelloRequestDTO Read(HelloRequestDTO instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
                case 1:
                    if (instance == null) { instance = new HelloRequestDTO(); ProtoReader.NoteObject(instance, source); }
                    string newValue__property_Name = source.ReadString();
                    // The null guard keeps an existing Name when the reader yields null, so a
                    // merge never erases a value.
                    if (newValue__property_Name != null) instance.Name = newValue__property_Name;
                    continue;
    
                default:
                    if (instance == null) { instance = new HelloRequestDTO(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    continue;
            }
            if (instance == null) { instance = new HelloRequestDTO(); ProtoReader.NoteObject(instance, source); }
            return instance;
        }
        
            /// <summary>
            /// Same single-string layout as the request, with Greetings as field 1; a null
            /// Greetings produces an empty message.
            /// </summary>
            private static void Write(HelloResponseDTO instance, ProtoWriter destination)
        {
            if (instance.GetType() != typeof(HelloResponseDTO)) TypeModel.ThrowUnexpectedSubtype(typeof(HelloResponseDTO), instance.GetType());
            string oldValue__property_Greetings = instance.Greetings;
            if (oldValue__property_Greetings != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, destination); ProtoWriter.WriteString(oldValue__property_Greetings, destination); }
        }
        
        /// <summary>
        /// Mirror of the Write above. If field 1 is missing, Greetings keeps the value set when the
        /// object was built.
        /// </summary>
        private static HelloResponseDTO Read(HelloResponseDTO instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
                case 1:
                    if (instance == null) { instance = new HelloResponseDTO(); ProtoReader.NoteObject(instance, source); }
                    string newValue__property_Greetings = source.ReadString();
                    if (newValue__property_Greetings != null) instance.Greetings = newValue__property_Greetings;
                    continue;
    
                default:
                    if (instance == null) { instance = new HelloResponseDTO(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    continue;
            }
            if (instance == null) { instance = new HelloResponseDTO(); ProtoReader.NoteObject(instance, source); }
            return instance;
        }
        
            /// <summary>
            /// Writes fields 1 to 4 for a basic item, skipping each one that holds its type's
            /// default (null, 0 or false). Because defaults are skipped, reading back leaves those
            /// properties at whatever the new object starts with.
            /// </summary>
            private static void Write(BasicItemSharedDataObject instance, ProtoWriter destination)
        {
            if (instance.GetType() != typeof(BasicItemSharedDataObject)) TypeModel.ThrowUnexpectedSubtype(typeof(BasicItemSharedDataObject), instance.GetType());
            string oldValue__property_NameId = instance.NameId;
            if (oldValue__property_NameId != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, destination); ProtoWriter.WriteString(oldValue__property_NameId, destination); }
            int oldValue__property_Level = instance.Level;
            // Example: Level 5 is written as key byte 0x10 ((2 << 3) | 0, varint) and then 0x05. A
            // negative Level still fits, but as a varint int32 it takes ten bytes.
            if (oldValue__property_Level != 0) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, destination); ProtoWriter.WriteInt32(oldValue__property_Level, destination); }
            int oldValue__property_Value = instance.Value;
            if (oldValue__property_Value != 0) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, destination); ProtoWriter.WriteInt32(oldValue__property_Value, destination); }
            bool oldValue__property_IsNew = instance.IsNew;
            // Only true is written, as field 4 varint 1; false produces no bytes.
            if (oldValue__property_IsNew != default) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, destination); ProtoWriter.WriteBoolean(oldValue__property_IsNew, destination); }
        }
        
        /// <summary>
        /// Reads the four basic item fields. Unlike strings, the integer and bool fields are
        /// assigned as read, so a later duplicate of the same field number overwrites an earlier
        /// one.
        /// </summary>
        private static BasicItemSharedDataObject Read(BasicItemSharedDataObject instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
                case 1:
                    if (instance == null) { instance = new BasicItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    string newValue__property_NameId = source.ReadString();
                    if (newValue__property_NameId != null) instance.NameId = newValue__property_NameId;
                    continue;
                case 2:
                    if (instance == null) { instance = new BasicItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    int newValue__property_Level = source.ReadInt32();
                    // No null check is needed here: ReadInt32 always yields a value for a present
                    // field.
                    instance.Level = newValue__property_Level;
                    continue;
                case 3:
                    if (instance == null) { instance = new BasicItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    int newValue__property_Value = source.ReadInt32();
                    instance.Value = newValue__property_Value;
                    continue;
                case 4:
                    if (instance == null) { instance = new BasicItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    bool newValue__property_IsNew = source.ReadBoolean();
                    instance.IsNew = newValue__property_IsNew;
                    continue;
    
                default:
                    if (instance == null) { instance = new BasicItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    continue;
            }
            if (instance == null) { instance = new BasicItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
            return instance;
        }
        
            /// <summary>
            /// Writes the same four fields as a basic item, plus repeated field 5 for Content and
            /// field 6 for ShinyType.
            /// </summary>
            private static void Write(ContainerItemSharedDataObject instance, ProtoWriter destination)
        {
            if (instance.GetType() != typeof(ContainerItemSharedDataObject)) TypeModel.ThrowUnexpectedSubtype(typeof(ContainerItemSharedDataObject), instance.GetType());
                        string oldValue__property_NameId = instance.NameId;
            if (oldValue__property_NameId != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, destination); ProtoWriter.WriteString(oldValue__property_NameId, destination); }
            int oldValue__property_Level = instance.Level;
            if (oldValue__property_Level != 0) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, destination); ProtoWriter.WriteInt32(oldValue__property_Level, destination); }
            int oldValue__property_Value = instance.Value;
            if (oldValue__property_Value != 0) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, destination); ProtoWriter.WriteInt32(oldValue__property_Value, destination); }
            bool oldValue__property_IsNew = instance.IsNew;
            if (oldValue__property_IsNew != default) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, destination); ProtoWriter.WriteBoolean(oldValue__property_IsNew, destination); }
            var oldValue__property_Content = instance.Content;
            if (oldValue__property_Content != null)
            {
                // Content must actually be a List of IInventoryItemSharedDataObject at run time;
                // the cast throws InvalidCastException for any other collection type.
                var tmpList = (System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject>)oldValue__property_Content;
                foreach (var item in tmpList)
                {
                    // Each item becomes its own field 5 entry, so three items produce three
                    // consecutive length-delimited field 5 records. An empty list writes nothing,
                    // and reads back the same as a null Content.
                    ProtoWriter.WriteFieldHeader(5, WireType.String, destination);
                    var token = ProtoWriter.StartSubItem(item, destination);
                    // Dispatches to the Write overload for the IInventoryItemSharedDataObject
                    // interface type, inside the sub-item frame opened just above.
                    Write(item, destination);
                    ProtoWriter.EndSubItem(token, destination);
                };
            }
            ShinyType oldValue__property_ShinyType = instance.ShinyType;
            // ShinyType is written only when it differs from the enum default. Wire values are
            // None 1, Gold 2 and Xp 3, so Gold is sent as field 6 varint 2. No branch emits 0.
            if (oldValue__property_ShinyType != default) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, destination); switch (oldValue__property_ShinyType)
            {
                case ShinyType.None: ProtoWriter.WriteInt32(1, destination); break;
                case ShinyType.Gold: ProtoWriter.WriteInt32(2, destination); break;
                case ShinyType.Xp: ProtoWriter.WriteInt32(3, destination); break;
                // Any other value, including members not listed in this switch, aborts the write
                // with an enum exception.
                default: ProtoWriter.ThrowEnumException(destination, oldValue__property_ShinyType); break;
            } }
        }
        
        /// <summary>
        /// Reads a container item. Content entries are appended, and ShinyType is translated from
        /// its wire number back to an enum member.
        /// </summary>
        private static ContainerItemSharedDataObject Read(ContainerItemSharedDataObject instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
                case 1:
                    if (instance == null) { instance = new ContainerItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    string newValue__property_NameId = source.ReadString();
                    if (newValue__property_NameId != null) instance.NameId = newValue__property_NameId;
                    continue;
                case 2:
                    if (instance == null) { instance = new ContainerItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    int newValue__property_Level = source.ReadInt32();
                    instance.Level = newValue__property_Level;
                    continue;
                case 3:
                    if (instance == null) { instance = new ContainerItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    int newValue__property_Value = source.ReadInt32();
                    instance.Value = newValue__property_Value;
                    continue;
                case 4:
                    if (instance == null) { instance = new ContainerItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    bool newValue__property_IsNew = source.ReadBoolean();
                    instance.IsNew = newValue__property_IsNew;
                    continue;
                case 5:
                    if (instance == null) { instance = new ContainerItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    // The existing Content, if any, must be a List of
                    // IInventoryItemSharedDataObject, or this cast throws. Appending to that list
                    // means new items are added after the ones already there.
                    var oldValue__property_Content = (System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject>)instance.Content;
                    // Reads one sub-message per item and then keeps going while the next header is
                    // field 5 again, consuming a whole run of repeated entries in one pass. Each
                    // item is read from null, so it is always a fresh object. Field 5 records that
                    // come later, separated by other fields, re-enter this case and append to the
                    // same list.
                    var newValue__property_Content = oldValue__property_Content ?? new  System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject>(); int field = source.FieldNumber; do { var tmpToken = ProtoReader.StartSubItem(source);var listItem = Read((PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemSharedDataObject)null, source); ProtoReader.EndSubItem(tmpToken, source);newValue__property_Content.Add(listItem); } while (source.TryReadFieldHeader(field));
                    // The property is assigned only when a new list had to be created. An existing
                    // list was already extended in place.
                    if (!object.ReferenceEquals(oldValue__property_Content, newValue__property_Content)) instance.Content = newValue__property_Content;
                    continue;
                case 6:
                    if (instance == null) { instance = new ContainerItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    ShinyType newValue__property_ShinyType;
                    // Wire 0 maps to Any, 1 to None, 2 to Gold and 3 to Xp. For example, reading 3
                    // sets ShinyType to Xp.
                    int tmp; switch (tmp = source.ReadInt32())
                    {
                        case 0: ShinyType shinytype = ShinyType.Any; newValue__property_ShinyType = shinytype; break;
    
                        case 1: ShinyType shinytype1 = ShinyType.None; newValue__property_ShinyType = shinytype1; break;
    
                        case 2: ShinyType shinytype2 = ShinyType.Gold; newValue__property_ShinyType = shinytype2; break;
    
                        case 3: ShinyType shinytype3 = ShinyType.Xp; newValue__property_ShinyType = shinytype3; break;
    
                        // Any number outside 0 to 3 throws through the reader; the default
                        // assignment only satisfies definite assignment.
                        default: source.ThrowEnumException(typeof(ShinyType), tmp); newValue__property_ShinyType = default; break;
                    }                   
                    
                    // If field 6 is absent, this line never runs and ShinyType stays at its
                    // initial value.
                    instance.ShinyType = newValue__property_ShinyType;
                    continue;
    
                default:
                    if (instance == null) { instance = new ContainerItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    continue;
            }
            if (instance == null) { instance = new ContainerItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
            return instance;
        }

        /// <summary>
        /// Same four-field layout and default-skipping rules as the basic item writer, under this
        /// concrete type's exact-type check.
        /// </summary>
        private static void Write(FlockerPartItemSharedDataObject instance, ProtoWriter destination)
        {
            if (instance.GetType() != typeof(FlockerPartItemSharedDataObject)) TypeModel.ThrowUnexpectedSubtype(typeof(FlockerPartItemSharedDataObject), instance.GetType());
            string oldValue__property_NameId = instance.NameId;
            if (oldValue__property_NameId != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, destination); ProtoWriter.WriteString(oldValue__property_NameId, destination); }
            int oldValue__property_Level = instance.Level;
            if (oldValue__property_Level != 0) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, destination); ProtoWriter.WriteInt32(oldValue__property_Level, destination); }
            int oldValue__property_Value = instance.Value;
            if (oldValue__property_Value != 0) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, destination); ProtoWriter.WriteInt32(oldValue__property_Value, destination); }
            bool oldValue__property_IsNew = instance.IsNew;
            if (oldValue__property_IsNew != default) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, destination); ProtoWriter.WriteBoolean(oldValue__property_IsNew, destination); }
        }
        
        /// <summary>
        /// Mirror of the writer above: fields 1 to 4 are merged in, and other field numbers are
        /// skipped.
        /// </summary>
        private static FlockerPartItemSharedDataObject Read(FlockerPartItemSharedDataObject instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
                case 1:
                    if (instance == null) { instance = new FlockerPartItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    string newValue__property_NameId = source.ReadString();
                    if (newValue__property_NameId != null) instance.NameId = newValue__property_NameId;
                    continue;
                case 2:
                    if (instance == null) { instance = new FlockerPartItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    int newValue__property_Level = source.ReadInt32();
                    instance.Level = newValue__property_Level;
                    continue;
                case 3:
                    if (instance == null) { instance = new FlockerPartItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    int newValue__property_Value = source.ReadInt32();
                    instance.Value = newValue__property_Value;
                    continue;
                case 4:
                    if (instance == null) { instance = new FlockerPartItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    bool newValue__property_IsNew = source.ReadBoolean();
                    instance.IsNew = newValue__property_IsNew;
                    continue;
    
                default:
                    if (instance == null) { instance = new FlockerPartItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    continue;
            }
            if (instance == null) { instance = new FlockerPartItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
            return instance;
        }
    
       
    
            /// <summary>
            /// Writes the four common item fields and adds KeyId as field 5, a length-delimited
            /// string.
            /// </summary>
            private static void Write(NonStackableItemSharedDataObject instance, ProtoWriter destination)
        {
            if (instance.GetType() != typeof(NonStackableItemSharedDataObject)) TypeModel.ThrowUnexpectedSubtype(typeof(NonStackableItemSharedDataObject), instance.GetType());
                        string oldValue__property_NameId = instance.NameId;
            if (oldValue__property_NameId != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, destination); ProtoWriter.WriteString(oldValue__property_NameId, destination); }
            int oldValue__property_Level = instance.Level;
            if (oldValue__property_Level != 0) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, destination); ProtoWriter.WriteInt32(oldValue__property_Level, destination); }
            int oldValue__property_Value = instance.Value;
            if (oldValue__property_Value != 0) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, destination); ProtoWriter.WriteInt32(oldValue__property_Value, destination); }
            bool oldValue__property_IsNew = instance.IsNew;
            if (oldValue__property_IsNew != default) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, destination); ProtoWriter.WriteBoolean(oldValue__property_IsNew, destination); }
            string oldValue__property_KeyId = instance.KeyId;
            // A null KeyId is omitted. A set one is written with key byte 0x2A ((5 << 3) | 2)
            // ahead of its length and bytes.
            if (oldValue__property_KeyId != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, destination); ProtoWriter.WriteString(oldValue__property_KeyId, destination); }
        }
        
        /// <summary>
        /// Reads the common item fields plus KeyId. Field 5 here is a plain string, unlike field 5
        /// in the container reader, which holds nested items.
        /// </summary>
        private static NonStackableItemSharedDataObject Read(NonStackableItemSharedDataObject instance, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
                case 1:
                    if (instance == null) { instance = new NonStackableItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    string newValue__property_NameId = source.ReadString();
                    if (newValue__property_NameId != null) instance.NameId = newValue__property_NameId;
                    continue;
                case 2:
                    if (instance == null) { instance = new NonStackableItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    int newValue__property_Level = source.ReadInt32();
                    instance.Level = newValue__property_Level;
                    continue;
                case 3:
                    if (instance == null) { instance = new NonStackableItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    int newValue__property_Value = source.ReadInt32();
                    instance.Value = newValue__property_Value;
                    continue;
                case 4:
                    if (instance == null) { instance = new NonStackableItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    bool newValue__property_IsNew = source.ReadBoolean();
                    instance.IsNew = newValue__property_IsNew;
                    continue;
                case 5:
                    if (instance == null) { instance = new NonStackableItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    string newValue__property_KeyId = source.ReadString();
                    // Keeps an existing KeyId when the reader yields null, the same rule that is
                    // used for NameId.
                    if (newValue__property_KeyId != null) instance.KeyId = newValue__property_KeyId;
                    continue;
    
                default:
                    if (instance == null) { instance = new NonStackableItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    continue;
            }
            if (instance == null) { instance = new NonStackableItemSharedDataObject(); ProtoReader.NoteObject(instance, source); }
            return instance;
        }
        #endregion
    }
}
