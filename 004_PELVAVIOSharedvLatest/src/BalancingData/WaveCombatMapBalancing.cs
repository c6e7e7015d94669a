/*
 * Balancing record for one wave combat map: the nodes that make up the map, string filters and a
 * float weight, serialized under fixed protobuf tags.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class WaveCombatMapBalancing : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public List<WaveCombatMapNodeBalancing> Nodes { get; set; }

        [ProtoMember(3)]
        public List<string> Filters { get; set; }

        [ProtoMember(4)]
        public float Weight { get; set; }
    }
}
