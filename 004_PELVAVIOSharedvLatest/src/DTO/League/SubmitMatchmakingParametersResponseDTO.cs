/*
 * Response with no payload; SharedDataObject is always null for this type.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.League
{
    [ProtoContract]
    public class SubmitMatchmakingParametersResponseDTO : TNTBaseResponse
    {
        public override object SharedDataObject
        {
            get { return null; }
        }
    }
}
