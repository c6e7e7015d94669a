/*
 * Reward response returning a GenericSharedDataObject under tag 1; SharedDataObject returns that
 * same reference, or null if it was never set.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

    [ProtoBuf.ProtoContractAttribute]
    public class CollectCoinDoublerVideoRewardResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public GenericSharedDataObject GenericSharedData { get; set; }
        override public object SharedDataObject { get { return GenericSharedData; } }
    }
}
