/*
 * Protobuf-serialized balancing record pairing a requirement type with a name id and a float
 * value; here NameId sits at tag 2, not 1.
 */
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class RequirementWrapper : IBalancingData
    {
        [ProtoMember(1)]
        public RequirementType RequirementType { get; set; }

        [ProtoMember(2)]
        public string NameId { get; set; }

        [ProtoMember(3)]
        public float Value { get; set; }
    }
}
