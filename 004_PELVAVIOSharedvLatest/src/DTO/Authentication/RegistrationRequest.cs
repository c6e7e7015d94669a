/*
 * Carries registration data (account id, email, device id, culture) as a protobuf message whose
 * fields are identified by their numbered tags.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Authentication
{
    [ProtoContract]
    public class RegistrationRequest
    {
        /// <summary>
        /// Tags, not property names, identify fields on the wire, so renumbering breaks exchange
        /// with peers that use the current numbers.
        /// </summary>
        [ProtoMember(2)]
        public string CytavikId { get; set; }

        [ProtoMember(4)]
        public string Email { get; set; }

        [ProtoMember(5)]
        public string DeviceId { get; set; }

        [ProtoMember(6)]
        public string Culture { get; set; }
    }
}
