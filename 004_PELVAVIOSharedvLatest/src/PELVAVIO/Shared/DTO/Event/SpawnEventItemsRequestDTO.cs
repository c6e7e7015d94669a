/*
 * Request to spawn event items with no fields of its own; Validate returns true for every
 * instance.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class SpawnEventItemsRequestDTO : TNTBaseRequest
    {
        #region Separated
                override public bool Validate()
        {
            return true;
        }
        #endregion Separated
    }
}
