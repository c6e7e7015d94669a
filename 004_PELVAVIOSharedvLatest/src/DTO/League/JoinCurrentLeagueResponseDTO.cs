/*
 * Response to joining a league; the join-league data is stored in a property named
 * FinishLeagueSharedData, which SharedDataObject returns.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.League
{
    [ProtoContract]
    public class JoinCurrentLeagueResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public JoinLeagueSharedDataObject FinishLeagueSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FinishLeagueSharedData; }
        }
    }
}
