/*
 * Balancing row giving, for one pig level and type string, the pig team power at each of three
 * difficulties: normal, hard and insane.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class PigProgressionBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int PigTeamPowerNormal { get; set; }

        [ProtoMember(3)]
        public int PigTeamPowerHard { get; set; }

        [ProtoMember(4)]
        public int PigTeamPowerInsane { get; set; }

        [ProtoMember(5)]
        public int PigLevel { get; set; }

        [ProtoMember(6)]
        public string Type { get; set; }
    }
}
