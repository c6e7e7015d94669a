/*
 * Request to send one balancing-defined message, with a string and an int parameter, to a list of
 * receivers.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    [ProtoContract]
    public class SendMessagesRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public string MessageBalancingId { get; set; }

        [ProtoMember(2)]
        public string Parameter1 { get; set; }

        [ProtoMember(3)]
        public int Parameter2 { get; set; }

        [ProtoMember(4)]
        public List<string> Receivers { get; set; }

        /// <summary>
        /// The message balancing id and at least one receiver must be given.
        /// </summary>
        public override bool Validate()
        {
            // Checks run in chain order, balancing id first and then receivers, and Perform
            // returns the combined bool. Parameter1 and Parameter2 are not checked, so a null
            // string or 0 passes.
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(MessageBalancingId)
                .CheckListForNullOrEmpty(Receivers)
                .Perform();
        }
    }
}
