/*
 * Defines a serialized progression row with a NameId, a Type string and three integer values, one
 * for each of levels 1 to 3, under tags 1 to 5.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class AdventureMissionProgressionBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string Type { get; set; }

        [ProtoMember(3)]
        public int Level1 { get; set; }

        [ProtoMember(4)]
        public int Level2 { get; set; }

        [ProtoMember(5)]
        public int Level3 { get; set; }
    }
}
