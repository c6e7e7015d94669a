/*
 * Leave-clan request with no fields to send; Validate returns true unconditionally, so no argument
 * check runs for it.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.DTO;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

    [ProtoBuf.ProtoContractAttribute]
    public class LeaveCurrentClanRequestDTO : TNTBaseRequest
    {
        override public bool Validate()
        {  
            return true;
        }
    }
}
