/*
 * Describes one attack effect for protobuf serialization: an identifier, a component string, float
 * parameters keyed by string, and a list of AttackEffectTriggers. Both collections come from
 * backing fields created empty, so a new instance exposes empty rather than null collections
 * unless a setter assigns null.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    using Chimera.Library.Components.Interfaces;
    using ProtoBuf;
    using System.Collections.Generic;

    [ProtoContract]
    public class AttackEffectBalancingData : IBalancingData
    {
        public AttackEffectBalancingData()
        {
        }

        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string Component { get; set; }
        [ProtoMember(3)]
        public Dictionary<string, float> Parameters
        {
            get
            {
                return this.m_parameters;
            }
            set
            {
                this.m_parameters = value;
            }
        }
        [ProtoMember(4)]
        public List<AttackEffectTriggers> Triggers
        {
            get
            {
                return this.m_triggers;
            }
            set
            {
                this.m_triggers = value;
            }
        }

        private List<AttackEffectTriggers> m_triggers = new List<AttackEffectTriggers>();
        private Dictionary<string, float> m_parameters = new Dictionary<string, float>();
    }


}
