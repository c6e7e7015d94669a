/*
 * Request payload listing accepted friend IDs to remove, validated by a null-or-empty list check.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;

    [ProtoContract]
    public class RemoveAcceptedFriendsRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        /// <summary>
        /// The field initializer makes a new instance hold an empty list rather than null, though
        /// null can still be assigned through the setter.
        /// </summary>
        [ProtoMember(1)]
        public List<string> RemovedAcceptedFriendIds
        {
            get { return m_removedAcceptedFriendIds; }
            set { m_removedAcceptedFriendIds = value; }
        }

        private List<string> m_removedAcceptedFriendIds = new List<string>();


        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckListForNullOrEmpty(RemovedAcceptedFriendIds)
                .Perform();
        }
    }
}
