/*
 * Holds a spawn location as a protobuf-net contract: its zone number, area id, hotspot slot count
 * and tag list.
 */
using System.Collections.Generic;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class SpawnLocationBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public int ZoneId { get; set; }
        [ProtoMember(3)]
        public string SoutingAreaId { get; set; }
        [ProtoMember(4)]
        public int HotspotSlotCount { get; set; }
        /// <summary>
        /// Has no initialiser, so Tags is null on a new instance and after reading data with no
        /// tags.
        /// </summary>
        [ProtoMember(5)]
        public List<string> Tags { get; set; }
    }
}
