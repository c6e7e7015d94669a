/*
 * Response for a filtered fetch of public clans: protobuf-net serializes the clan data object
 * under tag 1, and SharedDataObject returns that same object untyped.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

    [ProtoBuf.ProtoContractAttribute]
    public class FetchSpecificPublicClansFilteredResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public FetchSpecificPublicClansSharedDataObject FetchSpecificPublicClansSharedData { get; set; }
        override public object SharedDataObject { get { return FetchSpecificPublicClansSharedData;} }
    }
}
