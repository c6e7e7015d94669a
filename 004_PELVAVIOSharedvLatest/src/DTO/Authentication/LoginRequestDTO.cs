using PELVAVIO.Shared.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Authentication
{
    [ProtoContract]
    public class LoginRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public string CytavikId { get; set; }

        [ProtoMember(2)]
        public string CytavikAccessToken { get; set; }

        [ProtoMember(3)]
        public string CurrentCytavikAppEnv { get; set; }

        /// <summary>
        /// Sent as a float rather than a zone id, so fractional offsets fit.
        /// </summary>
        [ProtoMember(4)]
        public float TimeZoneInfo { get; set; }

        [ProtoMember(5)]
        public string FacebookId {  get; set; }

        [ProtoMember(6)]
        public string ABGroupName { get; set; }

        /// <summary>
        /// Only CytavikId is required; the access token, environment, Facebook id and group name
        /// may be null or empty and still pass.
        /// </summary>
        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                                                .CheckStringForNullOrEmpty(CytavikId)
                                                .Perform();
        }
    }
}
