/*
 * Reply holding the RefreshedChimeraAccessToken string with no shared payload, so SharedDataObject
 * always returns null and callers must allow for that.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Authentication
{
    [ProtoContract]
    public class UpdateCytavikAccessTokenResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public string RefreshedChimeraAccessToken { get; set; }
        
        public override object SharedDataObject
        {
            get { return null; }
        }
    }
}
