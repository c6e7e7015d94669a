/*
 * Field-less request payload; Validate returns true unconditionally, so any instance passes
 * validation.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;
    using PELVAVIO.Shared.DTO;

    [ProtoContract]
    public class ClaimDailyLoginRewardRequestDTO : TNTBaseRequest
    {
        public override bool Validate()
        {
         return true;
        }
    }
}
