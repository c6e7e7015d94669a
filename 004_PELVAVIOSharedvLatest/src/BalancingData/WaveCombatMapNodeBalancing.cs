/*
 * Balancing record for one node of a wave combat map: wave type, position, active flag, arrows in
 * and out, combat filters, entrance and exit flags, an int UID, and follow-up nodes held directly
 * as nested node objects.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class WaveCombatMapNodeBalancing : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public WaveType Type { get; set; }

        [ProtoMember(3)]
        public SerializedVector3 Position { get; set; }

        [ProtoMember(4)]
        public bool IsActive { get; set; }

        [ProtoMember(5)]
        public List<WaveCombatMapNodeArrowBalancing> FromArrows { get; set; }

        [ProtoMember(6)]
        public List<WaveCombatMapNodeArrowBalancing> ToArrows { get; set; }

        /// <summary>
        /// Tags jump from 6 to 8; protobuf-net identifies fields by these numbers, not by their
        /// order.
        /// </summary>
        [ProtoMember(8)]
        public List<string> CombatFilters { get; set; }

        [ProtoMember(9)]
        public List<WaveCombatMapNodeBalancing> FollowUpNodes { get; set; }

        [ProtoMember(10)]
        public bool IsEntranceNode { get; set; }

        [ProtoMember(11)]
        public bool IsExitNode { get; set; }

        [ProtoMember(12)]
        public int UID { get; set; }
    }
}
