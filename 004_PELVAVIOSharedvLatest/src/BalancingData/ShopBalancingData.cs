/*
 * Holds a shop definition as a protobuf-net contract: how many slots it shows, its category ids,
 * and the ids of its asset, localization text, shop state and shopkeeper.
 */
using System.Collections.Generic;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class ShopBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public int ShowableSlots { get; set; }
        /// <summary>
        /// Starts as an empty list, so Categories is not null unless a caller assigns null.
        /// </summary>
        [ProtoMember(3)]
        public List<string> Categories { get; set; } = new List<string>();
        [ProtoMember(4)]
        public string AssetId { get; set; }
        [ProtoMember(5)]
        public string LocaId { get; set; }
        [ProtoMember(6)]
        public string ShopStateId { get; set; }
        [ProtoMember(7)]
        public string ShopkeeperId { get; set; }
    }
}
