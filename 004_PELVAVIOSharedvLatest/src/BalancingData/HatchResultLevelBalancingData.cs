/*
 * Balancing row tying a hatch result type to a level and the probability of that level, serialized
 * by protobuf-net under fixed tags.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class HatchResultLevelBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int Level { get; set; }

        [ProtoMember(3)]
        public float Probability { get; set; }

        [ProtoMember(4)]
        public string HatchResultType { get; set; }
    }
}
