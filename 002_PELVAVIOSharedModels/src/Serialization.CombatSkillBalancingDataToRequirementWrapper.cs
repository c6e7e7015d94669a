/*
 * Decodes protobuf-net messages into CombatSkillBalancingData objects and encodes
 * RequirementWrapper and PigCombatSkillBalancingData objects, all as static members of the
 * Serialization type model. Each reader loops over field headers until the reader reports no more,
 * creates its target only when it first needs one, and registers each new object with
 * ProtoReader.NoteObject. Field numbers that no case handles are skipped. Field 100 of a combat
 * skill message carries the Pig subtype as a nested sub-item, so reading it can swap the object
 * being filled for a PigCombatSkillBalancingData. Each writer first rejects any object whose
 * runtime type is not exactly the declared type.
 */
namespace PELVAVIO.Shared.Models
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;

    #pragma warning disable CS1591, CS0612
    #pragma warning disable 1573 // CS1573: Parameter '...' has no matching param tag in the XML comment for ...
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Fills obj, which may be null or an existing instance to merge into, and returns the
        /// object that was filled. The returned object can differ from the argument when field 100
        /// switches it to the Pig subtype. The result is never null, because every path that
        /// reaches the return has created or kept an instance.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData obj, ProtoReader reader)
        {
            // num first holds the field number and is then reused for the integer values of fields
            // 3 and 13. That reuse is harmless because the loop condition reassigns num from the
            // next header before the switch reads it again.
            int num;
            // The loop stops when ReadFieldHeader returns zero or less, which marks the end of
            // this message or of the enclosing sub-item.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                string text;
                switch (num)
                {
                    case 1:
                        // Every case creates the object lazily like this, so an instance passed in
                        // by the caller is kept and filled in place. A new instance is registered
                        // with the reader before any value is read into it.
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        // A later occurrence of the same string field overwrites an earlier one,
                        // so the last value on the wire wins.
                        text = reader.ReadString();
                        // When ReadString gives null, any existing NameId is left as it was and is
                        // not cleared.
                        if (text != null)
                        {
                            obj.NameId = text;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        text = reader.ReadString();
                        if (text != null)
                        {
                            obj.VisualEffectAssetId = text;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        // Timer is read as a plain Int32 varint, with no range check.
                        num = reader.ReadInt32();
                        obj.Timer = num;
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        text = reader.ReadString();
                        if (text != null)
                        {
                            obj.LocaID = text;
                        }
                        continue;
                    case 6:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        text = reader.ReadString();
                        if (text != null)
                        {
                            obj.TargetingBehaviour = text;
                        }
                        continue;
                    case 8:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        text = reader.ReadString();
                        if (text != null)
                        {
                            obj.MovementBehaviour = text;
                        }
                        continue;
                    case 9:
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        // effectsToSet keeps the original reference. If obj already has a list,
                        // entries are appended to it in place and the property is not reassigned.
                        // For example, an existing ["a"] followed by entries "b" and "c" becomes
                        // ["a","b","c"] in the same list.
                        List<string> effects = obj.Effects;
                        List<string> effectsToSet = effects;
                        if (effects == null)
                        {
                            effects = new List<string>();
                        }
                        // TryReadFieldHeader moves past the next header only when it carries this
                        // same field number. A run of consecutive field 9 entries is therefore
                        // read in one pass, and a later, separate run re-enters case 9 and appends
                        // to the same list.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // Unlike the scalar string fields, each element is added without a
                            // null check.
                            effects.Add(reader.ReadString());
                        }                        while (reader.TryReadFieldHeader(fieldNumber));
                        // The property is assigned only when a new list was created, which happens
                        // when obj.Effects was null at the start.
                        effectsToSet = ((effectsToSet == effects) ? null : effects);
                        if (effectsToSet != null)
                        {
                            obj.Effects = effectsToSet;
                        }
                        continue;
                    }
                    case 10:
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        Dictionary<string, string> parameters = obj.Parameters;
                        Dictionary<string, string> parametersToSet = parameters;
                        if (parameters == null)
                        {
                            parameters = new Dictionary<string, string>();
                        }
                        // Consecutive map entries are gathered in one pass, in the same way as the
                        // list of field 9.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            Dictionary<string, string> target = parameters;
                            KeyValuePair<string, string> entry = default(KeyValuePair<string, string>);
                            // Each map entry is its own length-delimited sub-item. It is bounded
                            // by StartSubItem and EndSubItem and decoded by the KeyValuePair
                            // overload of Read.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<string, string> pair = Read(entry, reader);
                            // Adding through ICollection on a Dictionary throws when the key is
                            // already present. A duplicate key, whether within one message or
                            // against entries already in an existing dictionary, therefore aborts
                            // the read.
                            ProtoReader.EndSubItem(token, reader);
                            ((ICollection<KeyValuePair<string, string>>)target).Add(pair);
                        }                        while (reader.TryReadFieldHeader(fieldNumber));
                        // As with field 9, Parameters is reassigned only when a new dictionary had
                        // to be created.
                        parametersToSet = ((parametersToSet == parameters) ? null : parameters);
                        if (parametersToSet != null)
                        {
                            obj.Parameters = parametersToSet;
                        }
                        continue;
                    }
                    case 11:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        text = reader.ReadString();
                        if (text != null)
                        {
                            obj.IconAssetID = text;
                        }
                        continue;
                    case 12:
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        // The same keep-or-create rule as fields 9 and 10 applies to the trigger
                        // list, so triggers from several occurrences of field 12 accumulate.
                        List<PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers> triggers = obj.Triggers;
                        List<PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers> triggersToSet = triggers;
                        if (triggers == null)
                        {
                            triggers = new List<PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers>();
                        }
                        // Field 12 is accepted in two encodings. A Variant wire type means one
                        // enum value per field header, repeated while the same field number
                        // follows. A String wire type means a packed block of varints. Both paths
                        // apply the same 0..31 range check.
                        if (reader.WireType != WireType.String)
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                List<PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers> target = triggers;
                                int triggerValue = reader.ReadInt32();
                                // Values outside 0..31 throw through ThrowEnumException and are
                                // never cast into the enum. Values 0 and 31 are accepted; 32 or -1
                                // throw.
                                if (triggerValue < 0 || triggerValue > 31)
                                {
                                    reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers), triggerValue);
                                }
                                target.Add((PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers)triggerValue);
                            }                            while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // In the packed form, StartSubItem limits reading to the
                            // length-prefixed block, and HasSubValue keeps giving values until
                            // that block is used up.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                List<PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers> target = triggers;
                                int triggerValue = reader.ReadInt32();
                                if (triggerValue < 0 || triggerValue > 31)
                                {
                                    reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers), triggerValue);
                                }
                                target.Add((PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers)triggerValue);
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }
                        // Triggers is assigned only when obj.Triggers was null and a new list was
                        // built.
                        triggersToSet = ((triggersToSet == triggers) ? null : triggers);
                        if (triggersToSet != null)
                        {
                            obj.Triggers = triggersToSet;
                        }
                        continue;
                    }
                    case 13:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        // SkillTypes accepts only 0 through 3. A value of 3 is stored, while 4 or
                        // -1 goes to ThrowEnumException before the cast.
                        if (num < 0 || num > 3)
                        {
                            reader.ThrowEnumException(typeof(PELVAVIO.Shared.vLatest.BalancingData.SkillTypes), num);
                        }
                        obj.Type = (PELVAVIO.Shared.vLatest.BalancingData.SkillTypes)num;
                        continue;
                    case 14:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        text = reader.ReadString();
                        if (text != null)
                        {
                            obj.AnimStart = text;
                        }
                        continue;
                    case 15:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        text = reader.ReadString();
                        if (text != null)
                        {
                            obj.AnimEnd = text;
                        }
                        continue;
                    case 16:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        text = reader.ReadString();
                        if (text != null)
                        {
                            obj.AttackMarker = text;
                        }
                        continue;
                    case 17:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                            ProtoReader.NoteObject((object)created, reader);
                            obj = created;
                        }
                        // DamageInPercent is read as a 4-byte float and stored without any range
                        // check.
                        float damage = reader.ReadSingle();
                        obj.DamageInPercent = damage;
                        continue;
                    case 100:
                        {
                            // A replacement is needed only when an object already exists and is
                            // not the Pig subtype. When obj is null, the cast below yields null
                            // and the Pig reader creates the instance. When obj is already a Pig
                            // instance, it is filled directly.
                            if (obj != null && !(obj is PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData))
                            {
                                ProtoReader source = reader;
                                PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData original = obj;
                                PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData replacement = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData();
                                ProtoReader.NoteObject((object)replacement, reader);
                                // Merge is given both the original and the new Pig instance, so
                                // the base fields already read, such as NameId from field 1, carry
                                // over to the replacement, which then takes obj's place.
                                obj = (PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData)ProtoReader.Merge(source, (object)original, (object)replacement);
                            }
                            PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData pigCombatSkillBalancingData = (PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData)obj;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // The subtype's fields are confined to the sub-item by the token.
                            // EndSubItem must run after Read so that the outer loop resumes at the
                            // next field of this message.
                            PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData result = Read(pigCombatSkillBalancingData, reader);
                            ProtoReader.EndSubItem(token, reader);
                            // Base fields that follow field 100 on the wire are written onto the
                            // Pig instance from here on. The method then returns that subtype
                            // object through the base type.
                            obj = result;
                            continue;
                        }
                }

                // Unhandled field numbers, such as 5, 7 or 18, still force an object to exist
                // before being skipped. A message made only of unknown fields therefore still
                // yields an instance.
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                    ProtoReader.NoteObject((object)created, reader);
                    obj = created;
                }
                reader.SkipField();
            }

            // A message with no fields at all still produces a fresh default instance rather than
            // null.
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData();
                ProtoReader.NoteObject((object)created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// After the exact-type check nothing is written, so the subtype adds no bytes of its own.
        /// A type derived from PigCombatSkillBalancingData goes to ThrowUnexpectedSubtype, and a
        /// null obj fails on GetType.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData obj, ProtoWriter dest)
        {
            Type type = ((object)obj).GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData), type);
            }
        }

        /// <summary>
        /// Every field inside the Pig sub-item is skipped, so only the object itself comes out of
        /// it. As in the base reader, the result is never null, even for an empty sub-item.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData obj, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData();
                    ProtoReader.NoteObject((object)created, reader);
                    obj = created;
                }
                reader.SkipField();
            }

            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.PigCombatSkillBalancingData();
                ProtoReader.NoteObject((object)created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes fields 1, 2 and 3 in ascending order, and each one is left out when it holds its
        /// default: RequirementType 0, a null NameId, or a Value of zero. An instance with all
        /// three defaults produces no bytes.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper obj, ProtoWriter dest)
        {
            Type type = ((object)obj).GetType();
            if (type != typeof(PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.RequirementWrapper), type);
            }
            PELVAVIO.Shared.vLatest.Generic.RequirementType requirementType = obj.RequirementType;
            // A zero RequirementType is left out entirely, so the header-then-check path below
            // runs only for nonzero values.
            if (requirementType != 0)
            {
                // The header for field 1 with the Variant wire type is the single byte 0x08. For
                // example, RequirementType 15 is written as 08 0F.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                int requirementValue = (int)requirementType;
                // Only these RequirementType values may be written: 0..51 except 1 and 14, plus
                // 500, 501, 502, 510, 511 and 512. Any other value throws after the field header
                // has already gone out, so dest is left holding a partial field. For example, 14
                // throws while 15 and 501 are written.
                if ((requirementValue >= 0 && requirementValue <= 51 && requirementValue != 1 && requirementValue != 14)
                    || requirementValue == 500 || requirementValue == 501 || requirementValue == 502 || requirementValue == 510
                    || requirementValue == 511 || requirementValue == 512)
                {
                    ProtoWriter.WriteInt32(requirementValue, dest);
                }
                else
                {
                    ProtoWriter.ThrowEnumException(dest, (object)requirementType);
                }
            }

            string nameId = obj.NameId;
            // A null NameId is left out, while an empty string is written as field 2 with length
            // zero. The header byte for field 2 with the String wire type is 0x12.
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }

            float value = obj.Value;
            // Both 0.0 and -0.0 compare equal to zero and are left out, whereas NaN compares
            // unequal and is written.
            if (value != 0)
            {
                // The header for field 3 with the Fixed32 wire type is (3 << 3) | 5 = 29, or 0x1D.
                // WriteSingle then adds exactly four bytes, so a Value of 1.5 takes five bytes in
                // all.
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(value, dest);
            }
        }
    }
}
