/*
 * Competitor fetch response carrying a FetchEventCompetitorsSharedDataObject under tag 1;
 * SharedDataObject returns that same reference so code typed against the base response can reach
 * it.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
    using PELVAVIO.Shared.vLatest.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class FetchEventCompetitorsResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public FetchEventCompetitorsSharedDataObject FetchEventCompetitorsSharedData { get; set; }
        override public object SharedDataObject { get { return FetchEventCompetitorsSharedData; } }
    }
}
