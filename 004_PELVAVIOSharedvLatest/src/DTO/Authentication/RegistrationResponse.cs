/*
 * Registration reply that, unlike the other responses, has no base class, and its OperationResult
 * sits at tag 100, apart from fields 1 to 3.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Authentication
{
    [ProtoContract]
    public class RegistrationResponse
    {
        [ProtoMember(100)]
        public RESTResultEnum OperationResult { get; set; }

        [ProtoMember(1)]
        public string Error { get; set; }

        [ProtoMember(2)]
        public string UserToken { get; set; }

        [ProtoMember(3)]
        public int ValidDuration { get; set; }
    }
}
