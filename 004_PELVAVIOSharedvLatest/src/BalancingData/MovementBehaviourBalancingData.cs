/*
 * Describes one movement behaviour as a protobuf contract, keyed by NameId, with its speed and
 * deceleration settings and an open map of named float parameters.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class MovementBehaviourBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string DecelerationCurveId { get; set; }

        /// <summary>
        /// Tag 3 is skipped, so tags here run 1, 2, 4, 5, 6, 7.
        /// </summary>
        [ProtoMember(4)]
        public string BehaviourTemplate { get; set; }

        [ProtoMember(5)]
        public float ActiveMaxSpeed { get; set; }

        [ProtoMember(6)]
        public float Deceleration { get; set; }

        [ProtoMember(7)]
        public Dictionary<string, float> MovementParameters { get; set; }
    }
}
