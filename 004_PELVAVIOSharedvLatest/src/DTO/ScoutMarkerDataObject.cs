/*
 * Serialized state of one scout marker: balancing id, position, zone, destroy time, scouted flag
 * and attached scout missions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO
{
    [ProtoContract]
    public class ScoutMarkerDataObject
    {
        [ProtoMember(1)]
        public string ScoutMarkerBalancingId { get; set; }

        [ProtoMember(2)]
        public float PositionX { get; set; }

        [ProtoMember(3)]
        public float PositionZ { get; set; }

        [ProtoMember(4)]
        public DateTime TimeToDestroy { get; set; }

        [ProtoMember(5)]
        public List<ScoutMissionDataObject> ScoutMissions { get; set; }

        [ProtoMember(6)]
        public bool IsScouted { get; set; }

        [ProtoMember(7)]
        public int ZoneIndex { get; set; }

        /// <summary>
        /// PositionY has tag 8 while X and Z have 2 and 3; ScoutMissionDataObject numbers X, Y, Z
        /// as 2, 3, 4, so tags cannot be copied between the two types.
        /// </summary>
        [ProtoMember(8)]
        public float PositionY { get; set; }
    }
}
