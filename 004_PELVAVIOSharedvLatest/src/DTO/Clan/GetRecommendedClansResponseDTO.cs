/*
 * Response for recommended clans that reuses the shared data type of the filtered public-clan
 * fetch under tag 1 and exposes it through SharedDataObject.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

    [ProtoBuf.ProtoContractAttribute]
    public class GetRecommendedClansResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public FetchSpecificPublicClansSharedDataObject FetchSpecificPublicClansSharedData { get; set; }
        override public object SharedDataObject { get { return FetchSpecificPublicClansSharedData; } }
    }
}
