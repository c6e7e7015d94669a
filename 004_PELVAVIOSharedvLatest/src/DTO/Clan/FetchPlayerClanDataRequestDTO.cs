/*
 * Request with no fields of its own, so Validate always returns true and nothing is checked.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
	[ProtoContract]
    public class FetchPlayerClanDataRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        public override bool Validate()
        {
            return true;
        }
    }
}
