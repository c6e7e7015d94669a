/*
 * Serialized scout mission: the scout marker balancing id it refers to and a three-float position
 * tagged X, Y, Z as 2, 3, 4.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO
{
    [ProtoContract]
    public class ScoutMissionDataObject
    {
        [ProtoMember(1)]
        public string ScoutMarkerBalancingId { get; set; }

        [ProtoMember(2)]
        public float PositionX { get; set; }

        [ProtoMember(3)]
        public float PositionY { get; set; }

        [ProtoMember(4)]
        public float PositionZ { get; set; }
    }
}
