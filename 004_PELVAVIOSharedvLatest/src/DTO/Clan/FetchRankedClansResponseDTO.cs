/*
 * Reply whose only field is a FetchRankedPublicClansSharedDataObject at tag 1, and the
 * SharedDataObject override returns that same instance as object.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class FetchRankedClansResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FetchRankedPublicClansSharedDataObject FetchRankedPublicClansSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FetchRankedPublicClansSharedData; }
        }
    }
}
