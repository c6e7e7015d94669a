/*
 * Reply carrying a FetchClanSharedDataObject at tag 1, which SharedDataObject hands out as object
 * to code using the base response type.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class FetchPlayerClanDataResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FetchClanSharedDataObject FetchClanSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FetchClanSharedData; }
        }
    }
}
