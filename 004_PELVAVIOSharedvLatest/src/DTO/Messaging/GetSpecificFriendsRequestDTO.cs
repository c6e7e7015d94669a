/*
 * Request payload listing SocialIds; Validate applies a null-or-empty list check to them.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using global::System.Collections.Generic;   
    using PELVAVIO.Shared.DTO;
    using global::ProtoBuf;

    [ProtoContract]
    public class GetSpecificFriendsRequestDTO : TNTBaseRequest
    { 
        /// <summary>
        /// The backing field starts as an empty list, so a default instance is not null here but is
        /// still empty until IDs are added.
        /// </summary>
        [ProtoMember(1)]
        public List<string> SocialIds
        {
            get { return m_socialIds; }
            set { m_socialIds = value;}
        }

        private List<string> m_socialIds = new List<string>();

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckListForNullOrEmpty(SocialIds)
                .Perform();
        }
    }
}
