/*
 * Request to remove mailbox messages, sent as full message objects rather than ids.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    [ProtoContract]
    public class RemoveMessagesRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public List<MailboxMessageSharedDataObject> Messages { get; set; }

        /// <summary>
        /// At least one message must be given.
        /// </summary>
        public override bool Validate()
        {
            // Same single list check as ReadMessagesRequestDTO; Validate returns the bool that
            // Perform reports for the chain built from the inherited factory.
            return m_MissingArgumentCheckFactory.Create()
                .CheckListForNullOrEmpty(Messages)
                .Perform();
        }
    }
}
