/*
 * Maps a NameId to a single float damage bonus, serialized under tags 1 and 2.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class ComboDamageBonusBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public float DamageBonus { get; set; }
    }
}
