/*
 * Balancing record for one arrow on a wave combat map node: whether it is active and its direction
 * as a serialized three-component vector.
 */
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class WaveCombatMapNodeArrowBalancing : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public bool IsActive { get; set; }

        [ProtoMember(3)]
        public SerializedVector3 Direction { get; set; }
    }
}
