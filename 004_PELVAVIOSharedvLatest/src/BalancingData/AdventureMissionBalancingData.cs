/*
 * Describes one adventure mission's balancing row as a protobuf-net contract. Tags 1 to 11 hold
 * ids, a zone, a color bonus, reward loot drop tables, in-progress and finished dialog ids,
 * duration strings, a progression type and a hotspot id, and four untagged properties follow them.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class AdventureMissionBalancingData : IBalancingData
    {
        /// <summary>
        /// ProtoMember numbers are wire tags, so if one is changed, data written under the old tag
        /// no longer lands in this property.
        /// </summary>
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string AssetId { get; set; }

        [ProtoMember(3)]
        public string LocaId { get; set; }

        [ProtoMember(4)]
        public int Zone { get; set; }

        [ProtoMember(5)]
        public string ColorBonus { get; set; }

        [ProtoMember(6)]
        public List<LootDropTable> Rewards { get; set; }

        [ProtoMember(7)]
        public string DialogInProgress { get; set; }

        [ProtoMember(8)]
        public string DialogFinished { get; set; }

        [ProtoMember(9)]
        public List<string> Durations { get; set; }

        [ProtoMember(10)]
        public string ProgressionType { get; set; }

        [ProtoMember(11)]
        public string HotspotId { get; set; }

        // Not serialized: the bonus prizes and camp the server's adventure finish reads.
        public MissionPVEType MissionPVEType { get; set; }

        public string GrandPrize { get; set; }

        public string DemonRelicPrize { get; set; }

        public string MonsterEquipmentPrize { get; set; }
    }
}
