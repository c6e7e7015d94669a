/*
 * Balancing record for one hint: its kind, text and icon ids, a priority, an action type, a
 * condition, and requirements that gate its display.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class HintBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public HintType Type { get; set; }

        [ProtoMember(3)]
        public string LocaId { get; set; }

        [ProtoMember(4)]
        public string IconAssetId { get; set; }

        /// <summary>
        /// After a protobuf round trip a null list and an empty list look the same, since an empty
        /// repeated field writes nothing.
        /// </summary>
        [ProtoMember(5)]
        public List<Requirement> DisplayRequirements { get; set; }

        [ProtoMember(6)]
        public int Priority { get; set; }

        [ProtoMember(7)]
        public HintActionType ActionType { get; set; }

        [ProtoMember(8)]
        public HintCondition Condition { get; set; }
    }
}
