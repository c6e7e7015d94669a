/*
 * Holds one level's balancing entry for a progression type, with integer level, points and fuse
 * gold cost, serialised by protobuf-net under tags 1 to 5.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class LevelProgressionBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string ProgressionType { get; set; }
        [ProtoMember(3)]
        public int Level { get; set; }
        [ProtoMember(4)]
        public int PointsForLevel { get; set; }
        [ProtoMember(5)]
        public int FuseGoldCost { get; set; }

    }
}
