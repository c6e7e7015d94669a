/*
 * Request payload listing SenderIds, validated by a null-or-empty list check.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;

    [ProtoContract]
    public class GetPlayerChatDataRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        /// <summary>
        /// This auto-property has no initializer, so a newly constructed instance holds null here,
        /// unlike the field-backed lists in the other requests.
        /// </summary>
        [ProtoMember(1)]
        public List<string> SenderIds { get; set; }


        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckListForNullOrEmpty(SenderIds)
                .Perform();
        }
    }
}
