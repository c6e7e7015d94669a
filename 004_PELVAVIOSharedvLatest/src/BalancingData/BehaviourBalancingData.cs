/*
 * Pairs a balancing entry's NameId with a BehaviourTemplate string, serialized by protobuf under
 * tags 1 and 2.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    using Chimera.Library.Components.Interfaces;
    using ProtoBuf;

    [ProtoContract]
    public class BehaviourBalancingData : IBalancingData
    {
        public BehaviourBalancingData()
        {
        }

        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string BehaviourTemplate { get; set; }

    }


}
