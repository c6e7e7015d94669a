/*
 * Protobuf-net request contract with no fields of its own; every instance passes Validate.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.DTO.Misc
{
    [ProtoContract]
    public class FetchServerTimeRequestDTO : TNTBaseRequest
    {
        public override bool Validate()
        {
            return true;
        }
    }
}
