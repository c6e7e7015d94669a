/*
 * Request payload carrying one SocialId string; Validate chains a null-or-empty string check on it
 * and returns the Perform result.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Social
{
    using PELVAVIO.Shared.DTO;
    using global::ProtoBuf;

    [ProtoContract]
    public class SetExternalSocialIdRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public string SocialId { get; set; }

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(SocialId)
                .Perform();
        }
    }
}
