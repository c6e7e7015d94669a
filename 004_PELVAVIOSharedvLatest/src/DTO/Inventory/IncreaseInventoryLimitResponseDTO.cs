using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    /// <summary>
    /// Response transfer object for the increase inventory limit request
    /// </summary>
    [ProtoContract]
    public class IncreaseInventoryLimitResponseDTO : TNTBaseResponse
    {
        #region implemented abstract members of TNTBaseResponse

        /// <summary>
        /// Gets / sets the inventory increase response shared data.
        /// </summary>
        /// <value>The inventory increase response shared data.</value>
        [ProtoMember(1)]
        public InventoryIncreaseSharedDataObject InventoryIncreaseSharedData { get; set; }

        /// <summary>
        /// Gets the SharedData object
        /// </summary>
        public override object SharedDataObject
        {
            get
            {
                // Returns the inventory increase result as the untyped shared data, null if it was
                // not set.
                return InventoryIncreaseSharedData;
            }
        }

        #endregion
    }
}
