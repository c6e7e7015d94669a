/*
 * Writes a hatch result level balancing record (name, level, probability and result type) as
 * protobuf fields 1 to 4, skipping null strings and zero numbers.
 */
namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization
    {
        /// <summary>
        /// obj must be non-null and of exactly this type. A Level of 0 or a Probability of 0
        /// produces no bytes, so a reader sees those fields as absent.
        /// </summary>
        static void Write(vLatest.BalancingData.HatchResultLevelBalancingData obj, ProtoBuf.ProtoWriter writer)
        { if (obj.GetType() != typeof(vLatest.BalancingData.HatchResultLevelBalancingData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(vLatest.BalancingData.HatchResultLevelBalancingData), obj.GetType());
            {
                string val = obj.NameId;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                int val = obj.Level;
                if (val != default(int))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(val, writer); }
            }
            {
                float val = obj.Probability;
                // Probability uses Fixed32, taking four bytes for any non-zero value, while Level
                // is written as a varint.
                if (val != default(float))
                { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer); ProtoBuf.ProtoWriter.WriteSingle(val, writer); }
            }
            {
                string val = obj.HatchResultType;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
        }
    }
}
