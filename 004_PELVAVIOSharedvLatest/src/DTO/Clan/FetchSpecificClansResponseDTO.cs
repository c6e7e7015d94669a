/*
 * Reply carrying a FetchSpecificClansSharedDataObject at tag 1, returned as object by
 * SharedDataObject for handling through the base response type.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class FetchSpecificClansResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FetchSpecificClansSharedDataObject FetchSpecificClansSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FetchSpecificClansSharedData; }
        }
    }
}
