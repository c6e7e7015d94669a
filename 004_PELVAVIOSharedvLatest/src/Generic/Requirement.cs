/*
 * A protobuf-net contract for one requirement: a RequirementType, a name id that
 * RequirementSerializerHelper may leave empty, and a float value.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class Requirement
    {
        [ProtoMember(1)]
        public RequirementType RequirementType { get; set; }

        [ProtoMember(2)]
        public string NameId { get; set; }

        [ProtoMember(3)]
        public float Value { get; set; }
    }
}
