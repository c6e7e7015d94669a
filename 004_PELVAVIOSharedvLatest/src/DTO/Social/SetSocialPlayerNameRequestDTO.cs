/*
 * Request payload carrying a PlayerName; Validate only checks it for null or empty, so no length
 * or content rule is applied here.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Social
{
    using PELVAVIO.Shared.DTO;
    using global::ProtoBuf;

    [ProtoContract]
    public class SetSocialPlayerNameRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public string PlayerName { get; set; }


        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(PlayerName)
                .Perform();
        }
    }
}
