/*
 * Holds a three-part float position as a protobuf-net message, with X, Y and Z written under field
 * numbers 1, 2 and 3. Those numbers, not the property names, identify the values in serialized
 * data, so changing them breaks reading of existing data.
 */
namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    using ProtoBuf;

    [ProtoBuf.ProtoContractAttribute()]
    public class CustomVector3
    {
        float m_x;
        float m_y;
        float m_z;
        [ProtoBuf.ProtoMemberAttribute(1)]
        public float X
        {
            get
            {
                return this.m_x;
            }

            set
            {
                this.m_x = value;
            }
        }

        [ProtoBuf.ProtoMemberAttribute(2)]
        public float Y
        {
            get
            {
                return this.m_y;
            }

            set
            {
                this.m_y = value;
            }
        }

        [ProtoBuf.ProtoMemberAttribute(3)]
        public float Z
        {
            get
            {
                return this.m_z;
            }

            set
            {
                this.m_z = value;
            }
        }

        /// <summary>
        /// protobuf-net uses this parameterless constructor by default when deserializing; a new
        /// vector starts at the origin.
        /// </summary>
        public CustomVector3()
        {
            Z = Y = X = 0f;
        }

        public CustomVector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
