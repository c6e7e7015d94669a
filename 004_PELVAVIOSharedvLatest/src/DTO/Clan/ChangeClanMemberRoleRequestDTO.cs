/*
 * Request naming a clan member by MemberId and the ClanTitle to assign to them.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class ChangeClanMemberRoleRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public string MemberId{get;set;}
        
        [ProtoMember(2)]
        public ClanTitle NewMemberRole{get;set;}

        /// <summary>
        /// Only MemberId is checked, so any NewMemberRole value the message carries passes.
        /// </summary>
        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                                                .CheckStringForNullOrEmpty(MemberId)
                                                .Perform();
        }
    }
}
