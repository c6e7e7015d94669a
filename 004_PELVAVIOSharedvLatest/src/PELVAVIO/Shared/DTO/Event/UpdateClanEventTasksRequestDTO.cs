/*
 * Clan event task update request with no payload fields; its Validate override returns true, so
 * every instance passes validation.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class UpdateClanEventTasksRequestDTO : TNTBaseRequest
    {
        #region Separated

        override public bool Validate()
        {
            return true;
        }

        #endregion Separated
    }
}
