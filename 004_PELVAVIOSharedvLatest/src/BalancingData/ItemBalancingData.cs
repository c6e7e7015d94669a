/*
 * Holds one item's balancing entry as five strings, serialised by protobuf-net under tags 1 to 5
 * and used through IBalancingData.
 */
using System;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class ItemBalancingData : IBalancingData
    {
        /// <summary>
        /// Tag numbers, not property names, identify fields in serialised data, so renumbering
        /// breaks reading existing data.
        /// </summary>
        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string PrefabString { get; set; }
        [ProtoMember(3)]
        public string IconString { get; set; }
        [ProtoMember(4)]
        public string GachaTable { get; set; }
        [ProtoMember(5)]
        public string Type { get; set; }
    }
}
