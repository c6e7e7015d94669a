/*
 * Maps a global balancing record (a name, a string value and a value type) to and from protobuf
 * fields 1 to 3. The Type enum is not written as its own numeric value. Instead, explicit switches
 * pin each member to a fixed wire number, and Read reverses the same table, so both switches must
 * change together when a member is added. Read follows the same lazy-create, skip-unknown and
 * never-null pattern as the other balancing records.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization
    {
        /// <summary>
        /// obj must be non-null and of exactly this type. NameId and Value are written only when
        /// they are not null.
        /// </summary>
        static void Write(vLatest.BalancingData.GlobalBalancingData obj, ProtoBuf.ProtoWriter writer)
        { if (obj.GetType() != typeof(vLatest.BalancingData.GlobalBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(vLatest.BalancingData.GlobalBalancingData), obj.GetType());
            {
                string val = obj.NameId;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                string val = obj.Value;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                vLatest.Logic.GlobalGamePlayValuesType val = obj.Type;
                // A Type equal to default(GlobalGamePlayValuesType) is omitted entirely. When
                // field 3 is absent, reading leaves Type at the new object's default.
                if (val != default(vLatest.Logic.GlobalGamePlayValuesType))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);

                    // For example, String is always stored as 3. A value outside the listed
                    // members throws rather than writing an unmapped number.
                    switch (val)
                    {
                        case vLatest.Logic.GlobalGamePlayValuesType.Integer:
                            ProtoBuf.ProtoWriter.WriteInt32(0, writer); break;
                        case vLatest.Logic.GlobalGamePlayValuesType.Float:
                            ProtoBuf.ProtoWriter.WriteInt32(1, writer); break;
                        case vLatest.Logic.GlobalGamePlayValuesType.FloatList:
                            ProtoBuf.ProtoWriter.WriteInt32(2, writer); break;
                        case vLatest.Logic.GlobalGamePlayValuesType.String:
                            ProtoBuf.ProtoWriter.WriteInt32(3, writer); break;
                        case vLatest.Logic.GlobalGamePlayValuesType.StringList:
                            ProtoBuf.ProtoWriter.WriteInt32(4, writer); break;
                        case vLatest.Logic.GlobalGamePlayValuesType.IntList:
                            ProtoBuf.ProtoWriter.WriteInt32(5, writer); break;
                        case vLatest.Logic.GlobalGamePlayValuesType.RequirementList:
                            ProtoBuf.ProtoWriter.WriteInt32(6, writer); break;
                        case vLatest.Logic.GlobalGamePlayValuesType.LootTable:
                            ProtoBuf.ProtoWriter.WriteInt32(7, writer); break;
                        case vLatest.Logic.GlobalGamePlayValuesType.IntDictionary:
                            ProtoBuf.ProtoWriter.WriteInt32(8, writer); break;
                        default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, val); break;
                    }
                }
            }
        }
        static vLatest.BalancingData.GlobalBalancingData Read(vLatest.BalancingData.GlobalBalancingData obj, ProtoBuf.ProtoReader reader)
        { vLatest.Logic.GlobalGamePlayValuesType typeVal = default(vLatest.Logic.GlobalGamePlayValuesType);
            int num;

            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (obj == null) { vLatest.BalancingData.GlobalBalancingData val = new vLatest.BalancingData.GlobalBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.NameId = val; }continue;
                    case 2:
                        if (obj == null) { vLatest.BalancingData.GlobalBalancingData val = new vLatest.BalancingData.GlobalBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        { string val = reader.ReadString(); if (val != null) obj.Value = val; }continue;
                    case 3:
                        if (obj == null) { vLatest.BalancingData.GlobalBalancingData val = new vLatest.BalancingData.GlobalBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        // The number is read as a raw int and translated back through the wire
                        // table. For example, 7 becomes LootTable regardless of the enum's own
                        // numeric values.
                        int rawVal = reader.ReadInt32();
                        switch (rawVal)
                        {
                            case 0: typeVal = vLatest.Logic.GlobalGamePlayValuesType.Integer; break;
                            case 1: typeVal = vLatest.Logic.GlobalGamePlayValuesType.Float; break;
                            case 2: typeVal = vLatest.Logic.GlobalGamePlayValuesType.FloatList; break;
                            case 3: typeVal = vLatest.Logic.GlobalGamePlayValuesType.String; break;
                            case 4: typeVal = vLatest.Logic.GlobalGamePlayValuesType.StringList; break;
                            case 5: typeVal = vLatest.Logic.GlobalGamePlayValuesType.IntList; break;
                            case 6: typeVal = vLatest.Logic.GlobalGamePlayValuesType.RequirementList; break;
                            case 7: typeVal = vLatest.Logic.GlobalGamePlayValuesType.LootTable; break;
                            case 8: typeVal = vLatest.Logic.GlobalGamePlayValuesType.IntDictionary; break;
                            // An unmapped number such as 9 is passed to ThrowEnumException instead
                            // of being cast into the enum.
                            default: reader.ThrowEnumException(typeof(vLatest.Logic.GlobalGamePlayValuesType), rawVal); break;
                        }
                        {
                            var val = typeVal;
                            obj.Type = val;
                        }continue;
                    default:
                        if (obj == null) { vLatest.BalancingData.GlobalBalancingData val = new vLatest.BalancingData.GlobalBalancingData(); ProtoBuf.ProtoReader.NoteObject(val, reader); obj = val; }
                        // Unknown fields are skipped, so records with extra fields can still be
                        // read.
                        reader.SkipField();
                        continue;
                }
            // An empty message still yields a new, registered object, so Read never returns null.
            if (obj == null)
            {
                vLatest.BalancingData.GlobalBalancingData val = new vLatest.BalancingData.GlobalBalancingData();
                ProtoBuf.ProtoReader.NoteObject(val, reader);
                obj = val;
            }

            return obj;
        }
    }
}
