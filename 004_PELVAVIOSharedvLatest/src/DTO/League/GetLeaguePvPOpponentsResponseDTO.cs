/*
 * Response with league PvP opponents; SharedDataObject returns the opponents shared data from tag
 * 1 as object, or null when it is absent.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.League
{
    [ProtoContract]
    public class GetLeaguePvPOpponentsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public GetLeaguePvPOpponentsSharedDataObject GetLeaguePvPOpponentsSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return GetLeaguePvPOpponentsSharedData; }
        }
    }
}
