/*
 * Protobuf-net request payload carrying a NameId and an IsFlocker flag; only NameId takes part in
 * Validate.
 */
namespace PELVAVIO.Shared.vLatest.DTO
{
    using global::System.Collections.Generic;   
    using PELVAVIO.Shared.DTO;
    using global::ProtoBuf;

    [ProtoContract]
    public class ClaimCollectionRewardRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        /// <summary>
        /// Proto tags, not property names, identify fields on the wire, so renumbering breaks peers
        /// built against the current tags.
        /// </summary>
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public bool IsFlocker { get; set; }


        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(NameId)
                .Perform();
        }
    }
}
