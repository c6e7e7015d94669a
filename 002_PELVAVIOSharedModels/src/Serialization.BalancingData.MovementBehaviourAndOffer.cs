/*
 * Converts two balancing-data types to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader. Each Write emits properties in ascending field-number order. It
 * skips nulls, zeros and false. Nested values such as dictionary pairs, loot tables and
 * requirements go to other Write overloads of this class, each inside a length-prefixed sub-item.
 * The Read overload merges incoming fields into a passed instance or into one it creates on the
 * first field. Both Write methods reject an instance whose runtime type is not exactly the
 * declared type before writing anything.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization: ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes fields 1, 2, 4, 5, 6 and 7 of the movement data; number 3 is not used here, and
        /// the Read below skips it as an unknown field if a stream carries it.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.MovementBehaviourBalancingData value, ProtoBuf.ProtoWriter writer)
        {
            // An exact type comparison, so a derived instance goes to ThrowUnexpectedSubtype
            // instead of being written as the base type.
            if(value.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.MovementBehaviourBalancingData))
            {
                ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.MovementBehaviourBalancingData), value.GetType());
            }
            string nameId = value.NameId;
            // A null string emits no header at all, so on read the property keeps whatever the
            // freshly created instance starts with.
            if(nameId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(nameId, writer);
            }
            string decelerationCurveId = value.DecelerationCurveId;
            if(decelerationCurveId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(decelerationCurveId, writer);
            }
            string behaviourTemplate = value.BehaviourTemplate;
            if(behaviourTemplate != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(behaviourTemplate, writer);
            }
            float activeMaxSpeed = value.ActiveMaxSpeed;
            // Zero counts as the default and is not written. Because -0f == 0f, negative zero is
            // dropped too, while NaN compares unequal to zero and is written.
            if(activeMaxSpeed != 0f)
            {
                // Fixed32 stores the float in exactly four bytes, whatever its value.
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(activeMaxSpeed, writer);
            }
            float deceleration = value.Deceleration;
            if(deceleration != 0f)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(deceleration, writer);
            }
            global::System.Collections.Generic.Dictionary<string, float> movementParameters = value.MovementParameters;
            // A null dictionary and an empty one both produce no output, so after a round trip the
            // reader cannot tell them apart.
            if(movementParameters != null)
            {
                // Each pair becomes its own field-7 entry. For example, two parameters give two
                // field-7 headers, each followed by a length-prefixed sub-item holding one pair.
                foreach(global::System.Collections.Generic.KeyValuePair<string, float> entry in movementParameters)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                    // No instance is handed to StartSubItem for the pair, unlike the list items in
                    // the offer writer. EndSubItem with the returned token closes the sub-item and
                    // settles its length.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(entry, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        /// <summary>
        /// Reads one message, merging into value when it is non-null and otherwise creating a new
        /// instance. A field that appears more than once overwrites scalars and appends to the
        /// dictionary.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.MovementBehaviourBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.MovementBehaviourBalancingData value, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop.
            while((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
                // The instance is created only once a field arrives, so a caller-supplied value is
                // used as-is and gets no second construction.
                if(value == null)
                {
                    value = new global::PELVAVIO.Shared.vLatest.BalancingData.MovementBehaviourBalancingData();
                    // NoteObject registers the new instance with the reader before any nested
                    // sub-items are read.
                    ProtoBuf.ProtoReader.NoteObject(value, reader);
                }
                switch(fieldNumber)
                {
                    case 1:
                        string nameId = reader.ReadString();
                        // Only a non-null result is assigned, so an existing value on a merged
                        // instance is not replaced by null.
                        if(nameId != null)
                        {
                            value.NameId = nameId;
                        }
                        break;
                    case 2:
                        string decelerationCurveId = reader.ReadString();
                        if(decelerationCurveId != null)
                        {
                            value.DecelerationCurveId = decelerationCurveId;
                        }
                        break;
                    case 4:
                        string behaviourTemplate = reader.ReadString();
                        if(behaviourTemplate != null)
                        {
                            value.BehaviourTemplate = behaviourTemplate;
                        }
                        break;
                    case 5:
                        // Floats are assigned directly; if field 5 appears twice, the later value
                        // wins.
                        value.ActiveMaxSpeed = reader.ReadSingle();
                        break;
                    case 6:
                        value.Deceleration = reader.ReadSingle();
                        break;
                    case 7:
                        // An existing dictionary is reused, so entries from the stream are added
                        // to those already present rather than replacing them.
                        global::System.Collections.Generic.Dictionary<string, float> existingParameters = value.MovementParameters;
                        global::System.Collections.Generic.Dictionary<string, float> parameters = existingParameters ?? new global::System.Collections.Generic.Dictionary<string, float>();
                        // Keeps the number of the field just read so the loop below can recognise
                        // further entries of the same field.
                        int repeatedField = reader.FieldNumber;
                        // TryReadFieldHeader consumes the next header only when it carries the
                        // same field number. Consecutive field-7 entries are therefore read in one
                        // pass, and any other field ends the loop and goes back to the outer
                        // while.
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The entry is added through ICollection of KeyValuePair, which goes
                            // to Dictionary.Add. That throws on a duplicate key, whether the key
                            // repeats in the stream or already exists in the reused dictionary.
                            global::System.Collections.Generic.KeyValuePair<string, float> entry = Read(default(global::System.Collections.Generic.KeyValuePair<string, float>), reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, float>>)parameters).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(repeatedField));
                        // The property is assigned only when a new dictionary was created. A
                        // reused one was filled in place.
                        if(!ReferenceEquals(existingParameters, parameters))
                        {
                            value.MovementParameters = parameters;
                        }
                        break;
                    default:
                        // Unknown field numbers, including 3 for this type, are skipped so that
                        // unrecognised data does not break the read.
                        reader.SkipField();
                        break;
                }
            }
            // An empty message still yields a new instance, so this method never returns null.
            if(value == null)
            {
                value = new global::PELVAVIO.Shared.vLatest.BalancingData.MovementBehaviourBalancingData();
                ProtoBuf.ProtoReader.NoteObject(value, reader);
            }
            return value;
        }
        /// <summary>
        /// Writes the offer data with field numbers 1 to 23. Each property is written only when it
        /// differs from its default: null, zero or false.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData value, ProtoBuf.ProtoWriter writer)
        {
            if(value.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData))
            {
                ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.OfferBalancingData), value.GetType());
            }
            string nameId = value.NameId;
            if(nameId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(nameId, writer);
            }
            PELVAVIO.Shared.vLatest.Generic.OfferType offerType = value.OfferType;
            // An enum value of 0 is treated as the default and not written.
            if(offerType != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                int offerTypeValue = (int)offerType;
                // Only values 0 to 3 are written. For example, (OfferType)5 or any negative value
                // reaches ThrowEnumException, which aborts the write after the header has already
                // been emitted.
                if(offerTypeValue >= 0 && offerTypeValue <= 3)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(offerTypeValue, writer);
                }
                else
                {
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, offerType);
                }
            }
            global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> offerContents = value.OfferContents;
            if(offerContents != null)
            {
                // Each loot table is written as a separate field-3 entry. A null list and an empty
                // list both write nothing.
                foreach(PELVAVIO.Shared.vLatest.Generic.LootDropTable content in offerContents)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                    // Here the element itself is passed to StartSubItem, unlike the dictionary
                    // pairs above.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(content, writer);
                    Write(content, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement> buyRequirements = value.BuyRequirements;
            if(buyRequirements != null)
            {
                // Buy and show requirements share one element type. On the wire they are told
                // apart only by field number, 4 versus 5, so swapping those numbers would swap the
                // two lists.
                foreach(PELVAVIO.Shared.vLatest.Generic.Requirement requirement in buyRequirements)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(requirement, writer);
                    Write(requirement, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            global::System.Collections.Generic.List<PELVAVIO.Shared.vLatest.Generic.Requirement> showRequirements = value.ShowRequirements;
            if(showRequirements != null)
            {
                foreach(PELVAVIO.Shared.vLatest.Generic.Requirement requirement in showRequirements)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(requirement, writer);
                    Write(requirement, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            int sortPriority = value.SortPriority;
            if(sortPriority != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                // WriteInt32 encodes a negative value such as -1 as a ten-byte varint, because
                // protobuf sign-extends int32 to 64 bits. Small positive values take one or two
                // bytes.
                ProtoBuf.ProtoWriter.WriteInt32(sortPriority, writer);
            }
            int slotId = value.SlotId;
            if(slotId != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(slotId, writer);
            }
            PELVAVIO.Shared.vLatest.Generic.RelativeLevelType levelType = value.LevelType;
            if(levelType != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
                int levelTypeValue = (int)levelType;
                // The same 0 to 3 range rule applies to the level type.
                if(levelTypeValue >= 0 && levelTypeValue <= 3)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(levelTypeValue, writer);
                }
                else
                {
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, levelType);
                }
            }
            int level = value.Level;
            if(level != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(level, writer);
            }
            string category = value.Category;
            if(category != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(category, writer);
            }
            string assetId = value.AssetId;
            if(assetId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(assetId, writer);
            }
            string locaId = value.LocaId;
            if(locaId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(locaId, writer);
            }
            string attentionMarker = value.AttentionMarker;
            if(attentionMarker != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(attentionMarker, writer);
            }
            string originalOffer = value.OriginalOffer;
            if(originalOffer != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(originalOffer, writer);
            }
            PELVAVIO.Shared.vLatest.Generic.TimingType timingType = value.TimingType;
            if(timingType != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
                int timingTypeValue = (int)timingType;
                // The timing type follows the same rule, and any value outside 0 to 3 throws.
                if(timingTypeValue >= 0 && timingTypeValue <= 3)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(timingTypeValue, writer);
                }
                else
                {
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, timingType);
                }
            }
            int cooldown = value.Cooldown;
            if(cooldown != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(cooldown, writer);
            }
            int duration = value.Duration;
            if(duration != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(duration, writer);
            }
            string buttonLocaId = value.ButtonLocaId;
            if(buttonLocaId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(buttonLocaId, writer);
            }
            bool showPossession = value.ShowPossession;
            // Only true is written. False is the default, so a reader that gets no field 19 leaves
            // the property as the instance starts.
            if(showPossession)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteBoolean(showPossession, writer);
            }
            string commentLocaId = value.CommentLocaId;
            if(commentLocaId != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(commentLocaId, writer);
            }
            PELVAVIO.Shared.vLatest.Generic.EquipmentSource equipmentSourceType = value.EquipmentSourceType;
            if(equipmentSourceType != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, writer);
                int equipmentSourceValue = (int)equipmentSourceType;
                // This enum accepts values up to 12, unlike the others here, which stop at 3.
                // Adding a member means widening this bound or writes will throw.
                if(equipmentSourceValue >= 0 && equipmentSourceValue <= 12)
                {
                    ProtoBuf.ProtoWriter.WriteInt32(equipmentSourceValue, writer);
                }
                else
                {
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, equipmentSourceType);
                }
            }
            int perPeriodAmount = value.PerPeriodAmount;
            if(perPeriodAmount != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(perPeriodAmount, writer);
            }
            float discount = value.Discount;
            // Like the other floats, a discount of zero or negative zero is omitted, and a
            // non-zero value is written as four Fixed32 bytes.
            if(discount != 0f)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(discount, writer);
            }
        }
    }
}
