/*
 * Reply holding a FetchSpecificPublicClansSharedDataObject at tag 1, a different payload type from
 * the non-public variant, and SharedDataObject returns it as object.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class FetchSpecificPublicClansResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FetchSpecificPublicClansSharedDataObject FetchSpecificPublicClansSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FetchSpecificPublicClansSharedData; }
        }
    }
}
