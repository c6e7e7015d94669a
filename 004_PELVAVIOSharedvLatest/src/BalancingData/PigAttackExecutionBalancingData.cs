/*
 * Balancing row for executing a pig attack group: a priority, the group type, a float delay, and a
 * combat behaviour state given as exit trigger.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class PigAttackExecutionBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int Priority { get; set; }

        [ProtoMember(3)]
        public PigAttackGroupType Type { get; set; }

        [ProtoMember(4)]
        public float Delay { get; set; }

        [ProtoMember(5)]
        public CombatBehaviourState ExitTrigger { get; set; }
    }
}
