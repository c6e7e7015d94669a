/*
 * Request with no payload fields; its Validate override always returns true, so every instance
 * passes.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class GetRecommendedClansRequestDTO : TNTBaseRequest
    {
        override public bool Validate()
        {
            return true;
        }
    }
}
