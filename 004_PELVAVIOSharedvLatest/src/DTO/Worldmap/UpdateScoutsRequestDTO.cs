/*
 * Carries no data of its own, so Validate always returns true.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class UpdateScoutsRequestDTO : TNTBaseRequest
    {
        public override bool Validate()
        {
            return true;
        }
    }
}
