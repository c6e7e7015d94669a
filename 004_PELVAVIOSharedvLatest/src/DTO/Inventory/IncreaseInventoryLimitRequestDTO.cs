using ProtoBuf;
using PELVAVIO.Shared.DTO;


namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    /// <summary>
    /// Request transfer object for the increase inventory limit request
    /// </summary>
    [ProtoContract]
    public class IncreaseInventoryLimitRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // The request has no fields, so validation always succeeds.
            return true;
        }
    }
}
