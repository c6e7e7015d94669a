/*
 * Reply whose only field, an ActivateClanPerkSharedDataObject at tag 1, is returned untyped by
 * SharedDataObject for code that works with the base response type.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class ActivateClanPerkResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public ActivateClanPerkSharedDataObject ActivateClanPerkSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return ActivateClanPerkSharedData; }
        }
    }
}
