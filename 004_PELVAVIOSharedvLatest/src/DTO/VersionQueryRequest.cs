/*
 * Field-less request payload; Validate always returns true, so every instance is accepted as
 * valid.
 */
namespace PELVAVIO.Shared.vLatest.DTO
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;
    using PELVAVIO.Shared.DTO;

    [ProtoContract]
    public class VersionQueryRequest : TNTBaseRequest
    {
        public override bool Validate()
        {
            return true;
        }
    }
}
