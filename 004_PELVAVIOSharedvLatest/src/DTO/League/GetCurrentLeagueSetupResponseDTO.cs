/*
 * Response with the current league setup, reusing the finish-league shared data type;
 * SharedDataObject returns that member, or null when it is unset.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.League
{
    [ProtoContract]
    public class GetCurrentLeagueSetupResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FinishLeagueSharedDataObject FinishLeagueSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FinishLeagueSharedData; }
        }
    }
}
