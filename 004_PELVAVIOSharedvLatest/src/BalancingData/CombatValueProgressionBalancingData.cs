/*
 * Stores one progression row with a NameId, a ProgressionType string, and integer health and
 * damage modifiers under tags 1 to 4.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class CombatValueProgressionBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string ProgressionType { get; set; }

        [ProtoMember(3)]
        public int HealthModifier { get; set; }

        [ProtoMember(4)]
        public int DamageModifier { get; set; }
    }
}
