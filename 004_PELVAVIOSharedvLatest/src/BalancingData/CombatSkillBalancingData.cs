/*
 * Declares a combat skill's serialized row: visual and icon asset ids, a timer, a localization id,
 * targeting and movement behaviour names, effect names, string parameters, triggers, a SkillTypes
 * value, start and end animations, an attack marker and a float damage percentage.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    /// <summary>
    /// The ProtoInclude writes PigCombatSkillBalancingData's members under tag 100, so an instance
    /// of that subtype deserializes as the subtype; 100 must stay clear of every member tag.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(PigCombatSkillBalancingData))]
    public class CombatSkillBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string VisualEffectAssetId { get; set; }

        [ProtoMember(3)]
        public int Timer { get; set; }

        [ProtoMember(4)]
        public string LocaID { get; set; }

        /// <summary>
        /// Tags 5 and 7 are not assigned in this class.
        /// </summary>
        [ProtoMember(6)]
        public string TargetingBehaviour { get; set; }

        [ProtoMember(8)]
        public string MovementBehaviour { get; set; }

        [ProtoMember(9)]
        public List<string> Effects { get; set; }

        [ProtoMember(10)]
        public Dictionary<string, string> Parameters { get; set; }

        [ProtoMember(11)]
        public string IconAssetID { get; set; }

        [ProtoMember(12)]
        public List<BehaviourTriggers> Triggers { get; set; }

        [ProtoMember(13)]
        public SkillTypes Type { get; set; }

        [ProtoMember(14)]
        public string AnimStart { get; set; }

        [ProtoMember(15)]
        public string AnimEnd { get; set; }

        [ProtoMember(16)]
        public string AttackMarker { get; set; }

        [ProtoMember(17)]
        public float DamageInPercent { get; set; }
    }
}
