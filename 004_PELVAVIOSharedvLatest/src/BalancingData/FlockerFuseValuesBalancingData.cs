/*
 * Defines a serialized row with a FuseType string, a level, and integer fuse, prestige fuse and
 * gold values under tags 1 to 6.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class FlockerFuseValuesBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string FuseType { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        [ProtoMember(4)]
        public int FuseValue { get; set; }

        [ProtoMember(5)]
        public int PrestigeFuseValue { get; set; }

        [ProtoMember(6)]
        public int GoldValue { get; set; }
    }
}
