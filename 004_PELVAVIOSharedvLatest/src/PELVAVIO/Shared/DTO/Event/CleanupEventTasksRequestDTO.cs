/*
 * Event task cleanup request with no payload fields; Validate always returns true, so no argument
 * check runs for it.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class CleanupEventTasksRequestDTO : TNTBaseRequest
    {
        #region Separated
                override public bool Validate()
        {
            return true;
        }
        #endregion Separated

    }
}
