/*
 * Request carrying a single CytavikAccessToken. Validate passes that token to
 * CheckStringForNullOrEmpty, its only check, so this one field alone decides the result.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Authentication
{
    [ProtoContract]
    public class UpdateCytavikAccessTokenRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public string CytavikAccessToken { get; set; }

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                                                .CheckStringForNullOrEmpty(CytavikAccessToken)
                                                .Perform();
        }
    }
}
