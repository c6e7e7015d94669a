/*
 * Converts a generic level progression balancing record to and from the protobuf wire format by
 * hand. Write emits fields 1 to 7, and Read walks field headers until the message ends. Both sides
 * must agree on every field number and wire type, so changing a number on one side breaks existing
 * data. Loot drop tables are nested messages handled by the LootDropTable overloads of Write and
 * Read in the same partial class. Read can fill an object passed in, merging the stream into it,
 * or build a new one.
 */
using System.Collections.Generic;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization
    {
        /// <summary>
        /// Serializes obj field by field in ascending field-number order. obj must not be null
        /// because GetType is called on it first. A derived type is rejected because only this
        /// exact type's fields would be written.
        /// </summary>
        static void Write(vLatest.BalancingData.GenericLevelProgressionBalancingData obj, ProtoBuf.ProtoWriter writer)
        { if (obj.GetType() != typeof(vLatest.BalancingData.GenericLevelProgressionBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(vLatest.BalancingData.GenericLevelProgressionBalancingData), obj.GetType());
            {
                string val = obj.NameId;
                // A null string writes nothing, so on reading the property keeps whatever value
                // the object already had rather than becoming null.
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                string val = obj.LevelableItemId;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                int val = obj.Level;
                // Zero is the implicit default and is left out. For example, Level 0 produces no
                // bytes, while Level 3 produces a varint tag for field 3 followed by the value 3.
                if (val != default(int))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(val, writer); }
            }
            {
                int val = obj.PointsForLevel;
                if (val != default(int))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(val, writer); }
            }
            {
                List<vLatest.Generic.LootDropTable> val = obj.LevelPassedDropTables;
                // A null list and an empty list both produce no output, so the reader cannot tell
                // them apart.
                if (val != null)
                {
                    using (List<vLatest.Generic.LootDropTable>.Enumerator en = val.GetEnumerator())
                        while (en.MoveNext())
                        {
                            vLatest.Generic.LootDropTable item = en.Current;
                            // Each table gets its own field 5 header, so three tables appear as
                            // three repeated field 5 entries rather than one packed block.
                            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                            // StartSubItem reserves a length prefix, the nested Write emits the
                            // table's fields, and EndSubItem fills in the length. These three
                            // calls must stay paired and in this order.
                            var token = ProtoBuf.ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                        }
                }
            }
            {
                int val = obj.BasicSkipCost;
                if (val != default(int))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(val, writer); }
            }
            {
                int val = obj.PvPPigLevel;
                if (val != default(int))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(val, writer); }
            }
        }
        /// <summary>
        /// Reads fields until ReadFieldHeader returns zero at the end of the current message.
        /// Fields may arrive in any order, and a later duplicate of a scalar field overwrites the
        /// earlier value.
        /// </summary>
        static vLatest.BalancingData.GenericLevelProgressionBalancingData Read(vLatest.BalancingData.GenericLevelProgressionBalancingData obj, ProtoBuf.ProtoReader reader)
        { int num;
            int fieldNumber;
            List<vLatest.Generic.LootDropTable> tmp_5;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        // The object is created lazily on the first field and registered with
                        // NoteObject so the reader can track it. Every case repeats this check
                        // because any field may come first.
                        if (obj == null) { vLatest.BalancingData.GenericLevelProgressionBalancingData val = new vLatest.BalancingData.GenericLevelProgressionBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.NameId = val; }continue;
                    case 2:
                        if (obj == null) { vLatest.BalancingData.GenericLevelProgressionBalancingData val = new vLatest.BalancingData.GenericLevelProgressionBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.LevelableItemId = val; }continue;
                    case 3:
                        if (obj == null) { vLatest.BalancingData.GenericLevelProgressionBalancingData val = new vLatest.BalancingData.GenericLevelProgressionBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { int val = reader.ReadInt32(); obj.Level = val; }continue;
                    case 4:
                        if (obj == null) { vLatest.BalancingData.GenericLevelProgressionBalancingData val = new vLatest.BalancingData.GenericLevelProgressionBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { int val = reader.ReadInt32(); obj.PointsForLevel = val; }continue;
                    case 5:
                        if (obj == null) { vLatest.BalancingData.GenericLevelProgressionBalancingData val = new vLatest.BalancingData.GenericLevelProgressionBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        {
                            // If the list is already set, new tables are appended to it; otherwise
                            // a fresh list is started.
                            var oldVal = (tmp_5 = obj.LevelPassedDropTables) ==null ? new List<vLatest.Generic.LootDropTable>() : tmp_5;
                            fieldNumber = reader.FieldNumber;
                            // TryReadFieldHeader consumes the next header only when it is field 5
                            // again, so consecutive tables are read in one pass. A later,
                            // separated field 5 re-enters this case and appends to the same list.
                            do { ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader); oldVal.Add(Read((vLatest.Generic.LootDropTable)null, reader)); ProtoBuf.ProtoReader.EndSubItem(token, reader); } while (reader.TryReadFieldHeader(fieldNumber));
                            // newVal is null when items went into the existing list, so the
                            // property is assigned only when a new list was created.
                            var newVal = ((object)(oldVal)) == tmp_5 ? null : oldVal;
                            if (newVal!=null) obj.LevelPassedDropTables = newVal;
                        }continue;
                    case 6:
                        if (obj == null) { vLatest.BalancingData.GenericLevelProgressionBalancingData val = new vLatest.BalancingData.GenericLevelProgressionBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { int val = reader.ReadInt32(); obj.BasicSkipCost = val; }continue;
                    case 7:
                        if (obj == null) { vLatest.BalancingData.GenericLevelProgressionBalancingData val = new vLatest.BalancingData.GenericLevelProgressionBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { int val = reader.ReadInt32(); obj.PvPPigLevel = val; }continue;
                    default:
                        if (obj == null) { vLatest.BalancingData.GenericLevelProgressionBalancingData val = new vLatest.BalancingData.GenericLevelProgressionBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        // Unknown field numbers are skipped, so data with extra fields still
                        // loads.
                        reader.SkipField();
                        continue;
                }
            // With an empty message no field creates the object, so one is built and registered
            // here. Read therefore never returns null.
            if (obj == null)
            {
                vLatest.BalancingData.GenericLevelProgressionBalancingData val = new vLatest.BalancingData.GenericLevelProgressionBalancingData();
                ProtoBuf.ProtoReader.NoteObject(val, reader);
                obj = val;
            }

            return obj;
        }
    }
}
