/*
 * Response payload holding one GenericSharedDataObject under tag 1, which the SharedDataObject
 * override returns as an untyped object through the base response.
 */
namespace PELVAVIO.Shared.vLatest.DTO
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class ClaimCollectionRewardResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public GenericSharedDataObject GenericSharedData{ get; set; }


        public override object SharedDataObject { get { return GenericSharedData; } }
    }
}
