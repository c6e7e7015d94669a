/*
 * Holds a campaign's balancing row under tags 1 to 12: template type, quest id, requirements,
 * start and end values stored as long, content ids, a tracking item, blocked scout positions,
 * dialog ids keyed by DialogTrigger and a zone index.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class CampaignBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string AssetId { get; set; }

        [ProtoMember(3)]
        public CampaignTemplateType TemplateType { get; set; }

        [ProtoMember(4)]
        public string QuestID { get; set; }

        [ProtoMember(5)]
        public List<Requirement> Requirements { get; set; }

        [ProtoMember(6)]
        public long StartDate { get; set; }

        [ProtoMember(7)]
        public long EndData { get; set; }

        [ProtoMember(8)]
        public List<string> Content { get; set; }

        [ProtoMember(9)]
        public string TrackingItem { get; set; }

        [ProtoMember(10)]
        public List<string> BlockedScoutPositions { get; set; }

        /// <summary>
        /// Starts as an empty dictionary, so it is non-null even when the stream has no tag 11; the
        /// other collections here have no initializer.
        /// </summary>
        [ProtoMember(11)]
        public Dictionary<DialogTrigger, string> DialogTriggers { get; set; } = new Dictionary<DialogTrigger, string>();

        [ProtoMember(12)]
        public int ZoneIndex { get; set; }
    }
}
