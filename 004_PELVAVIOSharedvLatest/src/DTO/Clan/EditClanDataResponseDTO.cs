/*
 * Reply holding an EditClanSharedDataObject at tag 1, a type shared with
 * ChangeClanMemberRoleResponseDTO, and returned by SharedDataObject as an object.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class EditClanDataResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public EditClanSharedDataObject EditClanSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return EditClanSharedData; }
        }
    }
}
