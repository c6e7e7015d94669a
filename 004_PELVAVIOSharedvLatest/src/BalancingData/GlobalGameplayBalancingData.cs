/*
 * Protobuf-serialized balancing record for one combat skill: a template type, float parameters
 * keyed by name string, a visual effect asset and an integer usage cost.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class GlobalGameplayBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string CombatSkillTemplateType { get; set; }

        /// <summary>
        /// Indexing this dictionary with an absent key throws KeyNotFoundException; TryGetValue
        /// avoids that.
        /// </summary>
        [ProtoMember(3)]
        public Dictionary<string, float> SkillParameters { get; set; }

        [ProtoMember(4)]
        public string VisualEffectAssetId { get; set; }

        [ProtoMember(5)]
        public int SkillUsageCost { get; set; }
    }
}
