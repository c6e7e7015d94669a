/*
 * Reply carrying an EditClanSharedDataObject at tag 1, the same payload type
 * EditClanDataResponseDTO uses, exposed untyped through SharedDataObject.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class ChangeClanMemberRoleResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public EditClanSharedDataObject EditClanSharedData { get; set; }
        
        public override object SharedDataObject
        {
            get { return EditClanSharedData; }
        }
    }
}
