/*
 * Converts several balancing-data types to and from the protobuf wire format, using protobuf-net's
 * ProtoReader and ProtoWriter inside the partial Serialization type model. Each Write emits set
 * properties in ascending field-number order and omits nulls, zeros and false. Each Read walks
 * field headers until the reader reports none are left, dispatches on the field number, and
 * creates the target object the first time it is needed. Nested messages (Requirement,
 * LootDropTable and string-to-float dictionary entries) go through other Read and Write overloads
 * of this class, between paired StartSubItem and EndSubItem calls. For each type, Write and Read
 * must agree on every field number and wire type, because that pairing is the only contract
 * between them.
 */
namespace PELVAVIO.Shared.Models
{
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;
    using System;
    using System.Collections.Generic;
    using PELVAVIO.Shared.vLatest.BalancingData;
    using PELVAVIO.Shared.vLatest.Generic;

    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Fills a DailyLoginBalancingData from the reader, or creates one if obj is null. No Write
        /// for this type appears here, so the field numbers below must match whatever writer
        /// produces this data: 1 NameId, 2 Requirements, 3 SpecialLootSlots, 4 LootPerDay, 5
        /// CalenderFinishedLoot.
        /// </summary>
        private static DailyLoginBalancingData Read(DailyLoginBalancingData obj, ProtoReader source)
        {
            // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item,
            // which ends the loop. Fields may arrive in any order, and a repeated scalar field may
            // appear again later.
            while (source.ReadFieldHeader() > 0)
            {
                string str;
                int fieldNumber;
                switch (source.FieldNumber)
                {
                    case 1:
                        // Every case creates the object lazily and registers it with NoteObject
                        // before reading. This lets protobuf-net's reference tracking see the
                        // instance before any nested data is read into it.
                        if (obj == null)
                        {
                            obj = new DailyLoginBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // A null string leaves any existing NameId untouched rather than clearing
                        // it.
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.NameId = str;
                        break;

                    case 2:
                        if (obj == null)
                        {
                            obj = new DailyLoginBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The existing list is kept and appended to, so reading into a pre-filled
                        // object adds to its items. For example, 2 existing items plus 3 read ones
                        // gives 5.
                        List<Requirement> requirements = obj.Requirements;
                        List<Requirement> originalRequirements = requirements;
                        if (requirements == null)
                        {
                            requirements = new List<Requirement>();
                        }
                        // Each repeated entry carries its own header. TryReadFieldHeader consumes
                        // the next header only when it has this same field number, so the loop
                        // stops right before a different field, and the outer loop handles that
                        // field.
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            // Each Requirement is a length-delimited sub-message. The token bounds
                            // the nested Read so that it stops at the sub-message end, and
                            // EndSubItem then checks that end and moves past it.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            Requirement item = Read((Requirement)null, source);
                            ProtoReader.EndSubItem(token, source);
                            requirements.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // The property is reassigned only when a new list was created because it
                        // was null. An existing list has already been changed in place.
                        requirements = (originalRequirements == requirements) ? null : requirements;
                        if (requirements != null)
                        {
                            obj.Requirements = requirements;
                        }
                        break;

                    case 3:
                        if (obj == null)
                        {
                            obj = new DailyLoginBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<int> specialLootSlots = obj.SpecialLootSlots;
                        List<int> originalSpecialLootSlots = specialLootSlots;
                        if (specialLootSlots == null)
                        {
                            specialLootSlots = new List<int>();
                        }
                        // Integers may arrive unpacked, one varint per header, or packed, as a
                        // single length-delimited block (wire type String). Both forms are
                        // accepted. For example, unpacked field 3 values 2, 5 and 7 come as three
                        // headers, and packed they come as one header followed by a block that
                        // holds three varints.
                        if (source.WireType != WireType.String)
                        {
                            fieldNumber = source.FieldNumber;
                            do
                            {
                                specialLootSlots.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // In the packed form, HasSubValue returns false once the block's
                            // length is used up, so an empty block adds nothing but still leaves
                            // the list in place.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                specialLootSlots.Add(source.ReadInt32());
                            }
                            ProtoReader.EndSubItem(token, source);
                        }
                        // The "original" variable is reused here to hold either null or the newly
                        // created list.
                        originalSpecialLootSlots = (originalSpecialLootSlots == specialLootSlots) ? null : specialLootSlots;
                        if (originalSpecialLootSlots != null)
                        {
                            obj.SpecialLootSlots = originalSpecialLootSlots;
                        }
                        break;

                    case 4:
                        if (obj == null)
                        {
                            obj = new DailyLoginBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // LootPerDay is read the same way as Requirements: consecutive field-4
                        // sub-messages are appended in arrival order.
                        List<LootDropTable> lootPerDay = obj.LootPerDay;
                        List<LootDropTable> originalLootPerDay = lootPerDay;
                        if (lootPerDay == null)
                        {
                            lootPerDay = new List<LootDropTable>();
                        }
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            LootDropTable item = Read((LootDropTable)null, source);
                            ProtoReader.EndSubItem(token, source);
                            lootPerDay.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        originalLootPerDay = (originalLootPerDay == lootPerDay) ? null : lootPerDay;
                        if (originalLootPerDay != null)
                        {
                            obj.LootPerDay = originalLootPerDay;
                        }
                        break;

                    case 5:
                        if (obj == null)
                        {
                            obj = new DailyLoginBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // CalenderFinishedLoot uses the same LootDropTable Read overload as field
                        // 4, so both lists hold elements of the same shape and differ only by
                        // field number.
                        List<LootDropTable> calenderFinishedLoot = obj.CalenderFinishedLoot;
                        List<LootDropTable> originalCalenderFinishedLoot = calenderFinishedLoot;
                        if (calenderFinishedLoot == null)
                        {
                            calenderFinishedLoot = new List<LootDropTable>();
                        }
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            LootDropTable item = Read((LootDropTable)null, source);
                            ProtoReader.EndSubItem(token, source);
                            calenderFinishedLoot.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        originalCalenderFinishedLoot = (originalCalenderFinishedLoot == calenderFinishedLoot) ? null : calenderFinishedLoot;
                        if (originalCalenderFinishedLoot != null)
                        {
                            obj.CalenderFinishedLoot = originalCalenderFinishedLoot;
                        }
                        break;

                    // Unknown field numbers are skipped instead of rejected, so data that carries
                    // extra fields still loads. The object is still created, so a message made
                    // only of unknown fields yields an empty instance, not null.
                    default:
                        if (obj == null)
                        {
                            obj = new DailyLoginBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // Empty input, or a sub-item with no fields, still returns a registered default
            // instance. Callers therefore get a non-null object when obj was null.
            if (obj == null)
            {
                obj = new DailyLoginBalancingData();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }

        /// <summary>
        /// Writes a DialogSequenceBalancingData as fields 1 through 7. Strings that are null are
        /// omitted, so reading them back leaves those properties at their defaults.
        /// </summary>
        private static void Write(DialogSequenceBalancingData obj, ProtoWriter dest)
        {
            // Only the exact type is accepted. A derived instance raises an exception instead of
            // being written without its extra data.
            if (obj.GetType() != typeof(DialogSequenceBalancingData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DialogSequenceBalancingData), obj.GetType());
            }
            // Fields are written in ascending number order. Read does not depend on this order,
            // but keeping it gives the same bytes for equal objects.
            string nameId = obj.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            string presenterLeftLocaId = obj.PresenterLeftLocaId;
            if (presenterLeftLocaId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(presenterLeftLocaId, dest);
            }
            string presenterLeftId = obj.PresenterLeftId;
            if (presenterLeftId != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(presenterLeftId, dest);
            }
            string presenterRightLocaId = obj.PresenterRightLocaId;
            if (presenterRightLocaId != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(presenterRightLocaId, dest);
            }
            string presenterRightId = obj.PresenterRightId;
            if (presenterRightId != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(presenterRightId, dest);
            }
            string cutsceneId = obj.CutsceneId;
            if (cutsceneId != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                ProtoWriter.WriteString(cutsceneId, dest);
            }
            // SequenceElements is written unpacked, one field-7 header per string, which matches
            // the header-by-header loop in the Read below. An empty list writes nothing and is
            // read back as null or unchanged.
            List<string> sequenceElements = obj.SequenceElements;
            if (sequenceElements != null)
            {
                List<string>.Enumerator enumerator = sequenceElements.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        string item = enumerator.Current;
                        ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                        ProtoWriter.WriteString(item, dest);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads a DialogSequenceBalancingData using the same field numbers as the Write above.
        /// Each string field keeps its current value when the read string is null.
        /// </summary>
        private static DialogSequenceBalancingData Read(DialogSequenceBalancingData obj, ProtoReader source)
        {
            while (source.ReadFieldHeader() > 0)
            {
                string str;
                switch (source.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            obj = new DialogSequenceBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.NameId = str;
                        break;

                    case 2:
                        if (obj == null)
                        {
                            obj = new DialogSequenceBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.PresenterLeftLocaId = str;
                        break;

                    case 3:
                        if (obj == null)
                        {
                            obj = new DialogSequenceBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.PresenterLeftId = str;
                        break;

                    case 4:
                        if (obj == null)
                        {
                            obj = new DialogSequenceBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.PresenterRightLocaId = str;
                        break;

                    case 5:
                        if (obj == null)
                        {
                            obj = new DialogSequenceBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.PresenterRightId = str;
                        break;

                    case 6:
                        if (obj == null)
                        {
                            obj = new DialogSequenceBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.CutsceneId = str;
                        break;

                    case 7:
                        if (obj == null)
                        {
                            obj = new DialogSequenceBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> sequenceElements = obj.SequenceElements;
                        List<string> originalSequenceElements = sequenceElements;
                        if (sequenceElements == null)
                        {
                            sequenceElements = new List<string>();
                        }
                        // Strings cannot be packed, so only the repeated-header form is read.
                        // Consecutive field-7 entries are appended in order, after any elements
                        // already in the list.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            sequenceElements.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // A list that already existed is changed in place and not reassigned. Only
                        // a list newly created because it was null is stored on the object.
                        originalSequenceElements = (originalSequenceElements == sequenceElements) ? null : sequenceElements;
                        if (originalSequenceElements != null)
                        {
                            obj.SequenceElements = originalSequenceElements;
                        }
                        break;

                    default:
                        if (obj == null)
                        {
                            obj = new DialogSequenceBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null)
            {
                obj = new DialogSequenceBalancingData();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }

        /// <summary>
        /// Writes an EffectZoneBalancingData. Its enum list is written as explicit integers, and
        /// its two dictionaries are written as repeated sub-messages, one per entry.
        /// </summary>
        private static void Write(EffectZoneBalancingData obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(EffectZoneBalancingData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(EffectZoneBalancingData), obj.GetType());
            }
            string nameId = obj.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            string assetId = obj.AssetId;
            if (assetId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(assetId, dest);
            }
            // Zero is omitted, and since Read only assigns fields it sees, a ZoneDuration of 0 is
            // read back as the property's default.
            int zoneDuration = obj.ZoneDuration;
            if (zoneDuration != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(zoneDuration, dest);
            }
            // Triggers are written unpacked as varints with a fixed mapping: Enter 0, Leave 1,
            // StayOnPigUpdate 2, WhileInside 3. The Read below reverses this mapping, so the two
            // switches must change together.
            List<EffectZoneTriggers> zoneTriggers = obj.ZoneTriggers;
            if (zoneTriggers != null)
            {
                List<EffectZoneTriggers>.Enumerator enumerator = zoneTriggers.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        EffectZoneTriggers current = enumerator.Current;
                        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                        switch (current)
                        {
                            case EffectZoneTriggers.Enter:
                                ProtoWriter.WriteInt32(0, dest);
                                break;

                            case EffectZoneTriggers.Leave:
                                ProtoWriter.WriteInt32(1, dest);
                                break;

                            case EffectZoneTriggers.StayOnPigUpdate:
                                ProtoWriter.WriteInt32(2, dest);
                                break;

                            case EffectZoneTriggers.WhileInside:
                                ProtoWriter.WriteInt32(3, dest);
                                break;

                            // A trigger value outside the four mapped members raises an enum
                            // exception instead of writing a number that Read would reject.
                            default:
                                ProtoWriter.ThrowEnumException(dest, current);
                                break;
                        }
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            // Booleans are written only when true, so false and "absent" cannot be told apart on
            // the wire.
            bool ignoreFlockers = obj.IgnoreFlockers;
            if (ignoreFlockers)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(ignoreFlockers, dest);
            }
            bool ignorePigs = obj.IgnorePigs;
            if (ignorePigs)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(ignorePigs, dest);
            }
            // Each dictionary entry becomes one field-7 sub-message written by the KeyValuePair
            // overload. StartSubItem with a null object takes no reference tracking for the entry,
            // and EndSubItem fixes the length prefix. Entry order follows the dictionary's own
            // enumeration order.
            Dictionary<string, float> zoneParameters = obj.ZoneParameters;
            if (zoneParameters != null)
            {
                Dictionary<string, float>.Enumerator zoneParameterEnumerator = zoneParameters.GetEnumerator();
                try
                {
                    while (zoneParameterEnumerator.MoveNext())
                    {
                        KeyValuePair<string, float> item = zoneParameterEnumerator.Current;
                        ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                        SubItemToken token = ProtoWriter.StartSubItem(null, dest);
                        Write(item, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
                finally
                {
                    zoneParameterEnumerator.Dispose();
                }
            }
            // Effects strings go out unpacked under field 8, one header each.
            List<string> effects = obj.Effects;
            if (effects != null)
            {
                List<string>.Enumerator effectEnumerator = effects.GetEnumerator();
                try
                {
                    while (effectEnumerator.MoveNext())
                    {
                        string effect = effectEnumerator.Current;
                        ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                        ProtoWriter.WriteString(effect, dest);
                    }
                }
                finally
                {
                    effectEnumerator.Dispose();
                }
            }
            // EffectParameters uses the same per-entry sub-message layout as ZoneParameters, only
            // under field 9.
            Dictionary<string, float> effectParameters = obj.EffectParameters;
            if (effectParameters != null)
            {
                Dictionary<string, float>.Enumerator effectParameterEnumerator = effectParameters.GetEnumerator();
                try
                {
                    while (effectParameterEnumerator.MoveNext())
                    {
                        KeyValuePair<string, float> item = effectParameterEnumerator.Current;
                        ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
                        SubItemToken token = ProtoWriter.StartSubItem(null, dest);
                        Write(item, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
                finally
                {
                    effectParameterEnumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads an EffectZoneBalancingData written by the method above. It maps trigger integers
        /// back to enum members and rebuilds the two dictionaries entry by entry.
        /// </summary>
        private static EffectZoneBalancingData Read(EffectZoneBalancingData obj, ProtoReader source)
        {
            // Declared outside the loop and only reassigned inside the switch. Every accepted raw
            // value sets it before Add, and any other value goes to the exception branch.
            EffectZoneTriggers triggers = default(EffectZoneTriggers);
            while (source.ReadFieldHeader() > 0)
            {
                string str;
                int fieldNumber;
                switch (source.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.NameId = str;
                        break;

                    case 2:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.AssetId = str;
                        break;

                    case 3:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.ZoneDuration = source.ReadInt32();
                        break;

                    case 4:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<EffectZoneTriggers> zoneTriggers = obj.ZoneTriggers;
                        List<EffectZoneTriggers> originalZoneTriggers = zoneTriggers;
                        if (zoneTriggers == null)
                        {
                            zoneTriggers = new List<EffectZoneTriggers>();
                        }
                        // As with the integer list in DailyLoginBalancingData, triggers are
                        // accepted both unpacked (the form Write produces) and packed.
                        if (source.WireType != WireType.String)
                        {
                            fieldNumber = source.FieldNumber;
                            do
                            {
                                // The integer is mapped back by the same fixed table used in
                                // Write. For example, a raw 2 becomes StayOnPigUpdate and is
                                // appended.
                                int rawValue = source.ReadInt32();
                                switch (rawValue)
                                {
                                    case 0:
                                        triggers = EffectZoneTriggers.Enter;
                                        break;

                                    case 1:
                                        triggers = EffectZoneTriggers.Leave;
                                        break;

                                    case 2:
                                        triggers = EffectZoneTriggers.StayOnPigUpdate;
                                        break;

                                    case 3:
                                        triggers = EffectZoneTriggers.WhileInside;
                                        break;

                                    // A raw value such as 4 has no member and raises an enum
                                    // exception, which stops the whole Read.
                                    default:
                                        source.ThrowEnumException(typeof(EffectZoneTriggers), rawValue);
                                        break;
                                }
                                zoneTriggers.Add(triggers);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // In a packed block, each varint is decoded with the same mapping
                            // until the block's length runs out.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                int rawValue = source.ReadInt32();
                                switch (rawValue)
                                {
                                    case 0:
                                        triggers = EffectZoneTriggers.Enter;
                                        break;

                                    case 1:
                                        triggers = EffectZoneTriggers.Leave;
                                        break;

                                    case 2:
                                        triggers = EffectZoneTriggers.StayOnPigUpdate;
                                        break;

                                    case 3:
                                        triggers = EffectZoneTriggers.WhileInside;
                                        break;

                                    default:
                                        source.ThrowEnumException(typeof(EffectZoneTriggers), rawValue);
                                        break;
                                }
                                zoneTriggers.Add(triggers);
                            }
                            ProtoReader.EndSubItem(token, source);
                        }
                        originalZoneTriggers = (originalZoneTriggers == zoneTriggers) ? null : zoneTriggers;
                        if (originalZoneTriggers != null)
                        {
                            obj.ZoneTriggers = originalZoneTriggers;
                        }
                        break;

                    case 5:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.IgnoreFlockers = source.ReadBoolean();
                        break;

                    case 6:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.IgnorePigs = source.ReadBoolean();
                        break;

                    case 7:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Entries are merged into any existing dictionary, and a new dictionary is
                        // stored only when the property was null.
                        Dictionary<string, float> zoneParameters = obj.ZoneParameters;
                        Dictionary<string, float> originalZoneParameters = zoneParameters;
                        if (zoneParameters == null)
                        {
                            zoneParameters = new Dictionary<string, float>();
                        }
                        // Each field-7 occurrence is one key/value sub-message, decoded by the
                        // KeyValuePair overload starting from a default pair.
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            KeyValuePair<string, float> item = Read(new KeyValuePair<string, float>(), source);
                            ProtoReader.EndSubItem(token, source);
                            // Dictionary.Add throws on a duplicate key. A key repeated in the
                            // data, or one already in a pre-filled dictionary, therefore fails the
                            // read instead of overwriting the value.
                            zoneParameters.Add(item.Key, item.Value);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        originalZoneParameters = (originalZoneParameters == zoneParameters) ? null : zoneParameters;
                        if (originalZoneParameters != null)
                        {
                            obj.ZoneParameters = originalZoneParameters;
                        }
                        break;

                    // Effects strings are appended in arrival order after any existing elements.
                    case 8:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> effects = obj.Effects;
                        List<string> originalEffects = effects;
                        if (effects == null)
                        {
                            effects = new List<string>();
                        }
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            effects.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        originalEffects = (originalEffects == effects) ? null : effects;
                        if (originalEffects != null)
                        {
                            obj.Effects = originalEffects;
                        }
                        break;

                    // EffectParameters is read exactly like ZoneParameters under field 9,
                    // including the exception on duplicate keys.
                    case 9:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        Dictionary<string, float> effectParameters = obj.EffectParameters;
                        Dictionary<string, float> originalEffectParameters = effectParameters;
                        if (effectParameters == null)
                        {
                            effectParameters = new Dictionary<string, float>();
                        }
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            KeyValuePair<string, float> item = Read(new KeyValuePair<string, float>(), source);
                            ProtoReader.EndSubItem(token, source);
                            effectParameters.Add(item.Key, item.Value);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        originalEffectParameters = (originalEffectParameters == effectParameters) ? null : effectParameters;
                        if (originalEffectParameters != null)
                        {
                            obj.EffectParameters = originalEffectParameters;
                        }
                        break;

                    default:
                        if (obj == null)
                        {
                            obj = new EffectZoneBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (obj == null)
            {
                obj = new EffectZoneBalancingData();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }

        /// <summary>
        /// Writes an EggBalancingData as two optional strings: field 1 NameId and field 2
        /// HatchResultType. Null values are left out.
        /// </summary>
        private static void Write(EggBalancingData obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(EggBalancingData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(EggBalancingData), obj.GetType());
            }
            string nameId = obj.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            string hatchResultType = obj.HatchResultType;
            if (hatchResultType != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(hatchResultType, dest);
            }
        }

        /// <summary>
        /// Reads an EggBalancingData, keeping any current value for a string field whose read value
        /// is null and skipping unknown fields.
        /// </summary>
        private static EggBalancingData Read(EggBalancingData obj, ProtoReader source)
        {
            while (source.ReadFieldHeader() > 0)
            {
                string str;
                switch (source.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            obj = new EggBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.NameId = str;
                        break;

                    case 2:
                        if (obj == null)
                        {
                            obj = new EggBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        str = source.ReadString();
                        if (str == null)
                        {
                            break;
                        }
                        obj.HatchResultType = str;
                        break;

                    default:
                        if (obj == null)
                        {
                            obj = new EggBalancingData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // A message with no fields still produces a new, registered EggBalancingData when obj
            // was null.
            if (obj == null)
            {
                obj = new EggBalancingData();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
    }
}
