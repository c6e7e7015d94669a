/*
 * Converts a hatch result balancing record to and from protobuf fields 1 to 7: four strings, a
 * float probability and two integer chances. Write emits only fields with non-default values. Read
 * sets each field it finds, creating the object on the first field and skipping unknown numbers.
 * The field numbers and wire types in Write must match the cases in Read, because the reader picks
 * each property by number alone.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization
    {
        /// <summary>
        /// obj must be non-null and of exactly this type, or the subtype check throws before
        /// anything is written.
        /// </summary>
        static void Write(vLatest.BalancingData.HatchResultBalancingData obj, ProtoBuf.ProtoWriter writer)
        { if (obj.GetType() != typeof(vLatest.BalancingData.HatchResultBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(vLatest.BalancingData.HatchResultBalancingData), obj.GetType());
            {
                string val = obj.NameId;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                string val = obj.HatchResultType;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                float val = obj.Probability;
                // A Probability of 0 or negative zero compares equal to the default and is
                // omitted. NaN does not compare equal, so it is written. The value always takes a
                // fixed four bytes.
                if (val != default(float))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer); ProtoBuf.ProtoWriter.WriteSingle(val, writer); }
            }
            {
                string val = obj.BirdClass;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                int val = obj.GoldChance;
                // Ints are written as varints, so a small chance such as 25 takes one byte, while
                // any negative value takes ten.
                if (val != default(int))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(val, writer); }
            }
            {
                int val = obj.ExpChance;
                if (val != default(int))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(val, writer); }
            }
            {
                string val = obj.LevelTable;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
        }
        static vLatest.BalancingData.HatchResultBalancingData Read(vLatest.BalancingData.HatchResultBalancingData obj, ProtoBuf.ProtoReader reader)
        { int num;
            // Fields are read until the message ends. A repeated scalar field overwrites the
            // earlier value, and a string field read as null leaves the existing property
            // untouched.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (obj == null) { vLatest.BalancingData.HatchResultBalancingData val = new vLatest.BalancingData.HatchResultBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.NameId = val; }continue;
                    case 2:
                        if (obj == null) { vLatest.BalancingData.HatchResultBalancingData val = new vLatest.BalancingData.HatchResultBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.HatchResultType = val; }continue;
                    // ReadSingle pairs with the Fixed32 WriteSingle used for field 3 in Write.
                    case 3:
                        if (obj == null) { vLatest.BalancingData.HatchResultBalancingData val = new vLatest.BalancingData.HatchResultBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { float val = reader.ReadSingle(); obj.Probability = val; }continue;
                    case 4:
                        if (obj == null) { vLatest.BalancingData.HatchResultBalancingData val = new vLatest.BalancingData.HatchResultBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.BirdClass = val; }continue;
                    case 5:
                        if (obj == null) { vLatest.BalancingData.HatchResultBalancingData val = new vLatest.BalancingData.HatchResultBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { int val = reader.ReadInt32(); obj.GoldChance = val; }continue;
                    case 6:
                        if (obj == null) { vLatest.BalancingData.HatchResultBalancingData val = new vLatest.BalancingData.HatchResultBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { int val = reader.ReadInt32(); obj.ExpChance = val; }continue;
                    case 7:
                        if (obj == null) { vLatest.BalancingData.HatchResultBalancingData val = new vLatest.BalancingData.HatchResultBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.LevelTable = val; }continue;
                    default:
                        if (obj == null) { vLatest.BalancingData.HatchResultBalancingData val = new vLatest.BalancingData.HatchResultBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        // Unknown fields are skipped, so records with extra fields still load.
                        reader.SkipField();
                        continue;
                }
            // With no fields at all, the object is created here, so a blank record comes back
            // rather than null.
            if (obj == null)
            {
                vLatest.BalancingData.HatchResultBalancingData val = new vLatest.BalancingData.HatchResultBalancingData();
                ProtoBuf.ProtoReader.NoteObject(val, reader);
                obj = val;
            }

            return obj;
        }
    }
}
