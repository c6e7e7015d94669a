using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    /// <summary>
    /// Response transfer object for the buy shop offer request
    /// </summary>
    [ProtoContract]
    public class BuyShopOfferResponseDTO : TNTBaseResponse
    {
        #region implemented abstract members of TNTBaseResponse

        /// <summary>
        /// Gets / sets the purchase offer response shared data.
        /// </summary>
        /// <value>The purchase offer response shared data.</value>
        [ProtoMember(1)]
        public BuyShopOfferSharedDataObject BuyShopOfferSharedData { get; set; }

        /// <summary>
        /// Gets the SharedData object
        /// </summary>
        public override object SharedDataObject
        {
            get
            {
                // Returns the purchase result as the untyped shared data, null when member 1 was
                // absent.
                return BuyShopOfferSharedData;
            }
        }

        #endregion
    }
}
