/*
 * Request to submit matchmaking parameters; it carries no fields, so Validate always succeeds.
 */
using PELVAVIO.Shared.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.League
{
    [ProtoContract]
    public class SubmitMatchmakingParametersRequestDTO : TNTBaseRequest
    {
        public override bool Validate()
        {
            return true;
        }
    }
}
