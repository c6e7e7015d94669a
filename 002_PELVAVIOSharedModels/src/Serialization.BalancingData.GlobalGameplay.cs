/*
 * Serializes a global gameplay balancing record, whose skill parameters are a string-to-float
 * dictionary, to and from protobuf fields 1 to 5. The dictionary has no native wire form, so each
 * entry is written as a nested key-value message through the KeyValuePair overloads of Write and
 * Read in the same partial class. Read merges incoming entries into any dictionary already on the
 * object. Like the other balancing records, it skips unknown fields and never returns null.
 */
using System.Collections.Generic;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization
    {
        /// <summary>
        /// obj must be non-null and of exactly this type. Null strings and a zero SkillUsageCost
        /// are left out.
        /// </summary>
        static void Write(vLatest.BalancingData.GlobalGameplayBalancingData obj, ProtoBuf.ProtoWriter writer)
        { if (obj.GetType() != typeof(vLatest.BalancingData.GlobalGameplayBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(vLatest.BalancingData.GlobalGameplayBalancingData), obj.GetType());
            {
                string val = obj.NameId;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                string val = obj.CombatSkillTemplateType;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                Dictionary<string, float> val = obj.SkillParameters;
                if (val != null)
                {
                    // Entries are written in the dictionary's enumeration order, each as its own
                    // field 3 sub-message, so two parameters produce two field 3 entries.
                    using (Dictionary<string, float>.Enumerator en = val.GetEnumerator())
                        while (en.MoveNext())
                        {
                            KeyValuePair<string, float> item = en.Current;
                            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                            // null is passed to StartSubItem instead of the entry, since a
                            // KeyValuePair is a value type with no object identity to track.
                            var token = ProtoBuf.ProtoWriter.StartSubItem(null, writer); Write(item, writer); ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                        }
                }
            }
            {
                string val = obj.VisualEffectAssetId;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                int val = obj.SkillUsageCost;
                if (val != default(int))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(val, writer); }
            }
        }
        static vLatest.BalancingData.GlobalGameplayBalancingData Read(vLatest.BalancingData.GlobalGameplayBalancingData obj, ProtoBuf.ProtoReader reader)
        { int num;
            int fieldNumber;
            Dictionary<string, float> tmp_3;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (obj == null) { vLatest.BalancingData.GlobalGameplayBalancingData val = new vLatest.BalancingData.GlobalGameplayBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.NameId = val; }continue;
                    case 2:
                        if (obj == null) { vLatest.BalancingData.GlobalGameplayBalancingData val = new vLatest.BalancingData.GlobalGameplayBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.CombatSkillTemplateType = val; }continue;
                    case 3:
                        if (obj == null) { vLatest.BalancingData.GlobalGameplayBalancingData o = new vLatest.BalancingData.GlobalGameplayBalancingData(); ProtoBuf.ProtoReader.NoteObject(o, reader); obj = o; }
                        {
                            // An existing dictionary is added to in place. Only when none is set
                            // is a new one created and later assigned.
                            var oldVal = (tmp_3 = obj.SkillParameters) ==null ? new Dictionary<string, float >() : tmp_3;
                            fieldNumber = reader.FieldNumber;
                            // Adding through ICollection calls Dictionary's Add. A key that is
                            // already present, whether from the stream or from a dictionary filled
                            // earlier, throws ArgumentException instead of being overwritten.
                            do { ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader); ((ICollection<KeyValuePair<string, float>>)oldVal).Add(Read(default(KeyValuePair<string, float>), reader)); ProtoBuf.ProtoReader.EndSubItem(token, reader); } while (reader.TryReadFieldHeader(fieldNumber));
                            // When entries went into the dictionary that was already set, newVal
                            // is null and the property is not reassigned.
                            var newVal = ((object)(oldVal)) == tmp_3 ? null : oldVal;
                            if (newVal!=null) obj.SkillParameters = newVal;
                        }continue;
                    case 4:
                        if (obj == null) { vLatest.BalancingData.GlobalGameplayBalancingData val = new vLatest.BalancingData.GlobalGameplayBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.VisualEffectAssetId = val; }continue;
                    case 5:
                        if (obj == null) { vLatest.BalancingData.GlobalGameplayBalancingData val = new vLatest.BalancingData.GlobalGameplayBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { int val = reader.ReadInt32(); obj.SkillUsageCost = val; }continue;
                    default:
                        if (obj == null) { vLatest.BalancingData.GlobalGameplayBalancingData val = new vLatest.BalancingData.GlobalGameplayBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        // Unknown field numbers are skipped, leaving the rest of the message
                        // readable.
                        reader.SkipField();
                        continue;
                }
            // An empty message still produces a new registered object instead of null.
            if (obj == null)
            {
                vLatest.BalancingData.GlobalGameplayBalancingData val = new vLatest.BalancingData.GlobalGameplayBalancingData();
                ProtoBuf.ProtoReader.NoteObject(val, reader);
                obj = val;
            }

            return obj;
        }
    }
}
