/*
 * Response listing league competitors; the fetch-competitors shared data sits at tag 1 and
 * SharedDataObject returns it untyped, or null if unset.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.League
{
    [ProtoContract]
    public class GetCompetitorsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FetchCompetitorsRequestSharedDataObject FetchCompetitorsRequestSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FetchCompetitorsRequestSharedData; }
        }
    }
}
