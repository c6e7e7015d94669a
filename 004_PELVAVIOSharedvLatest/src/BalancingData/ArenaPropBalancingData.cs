/*
 * Holds one arena prop's balancing entry as a protobuf contract: string identifiers, four
 * string-to-float effect tables, four activation flags and a string-to-string parameter table.
 * Each property is serialized under its ProtoMember tag, so those tags must stay unique and
 * unchanged for stored data to remain readable.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    using Chimera.Library.Components.Interfaces;
    using ProtoBuf;
    using System.Collections.Generic;

    [ProtoContract]
    public class ArenaPropBalancingData : IBalancingData
    {
        public ArenaPropBalancingData()
        {
        }

        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string AssetId { get; set; }
        /// <summary>
        /// RecieveHitEffects, TurnEffects, DeathEffects and DealHitEffects have no initializer, so
        /// each stays null until assigned or filled in; only Parameters starts as an empty
        /// dictionary.
        /// </summary>
        [ProtoMember(3)]
        public Dictionary<string, float> RecieveHitEffects { get; set; }
        [ProtoMember(4)]
        public Dictionary<string, float> TurnEffects { get; set; }
        [ProtoMember(5)]
        public Dictionary<string, float> DeathEffects { get; set; }
        [ProtoMember(6)]
        public Dictionary<string, float> DealHitEffects { get; set; }
        [ProtoMember(7)]
        public bool PigActivation { get; set; }
        [ProtoMember(8)]
        public bool FlockerActivation { get; set; }
        [ProtoMember(9)]
        public bool PropActivation { get; set; }
        [ProtoMember(10)]
        public bool RangeActivation { get; set; }
        [ProtoMember(11)]
        public Dictionary<string, string> Parameters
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

        private Dictionary<string, string> m_parameters = new Dictionary<string, string>();
    }


}
