/*
 * Balancing record for a map region: a display text id, an index, the zone numbers it contains as
 * ints, and its color.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class RegionBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string LocaId { get; set; }

        [ProtoMember(3)]
        public int RegionIndex { get; set; }

        [ProtoMember(4)]
        public List<int> ContainedZones { get; set; }

        [ProtoMember(5)]
        public RegionColor Color { get; set; }
    }
}
