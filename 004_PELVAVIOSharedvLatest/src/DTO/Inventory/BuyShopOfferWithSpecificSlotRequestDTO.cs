using System.IO;
using ProtoBuf;
using PELVAVIO.Shared.DTO;


namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    /// <summary>
    /// Request transfer object for the buy shop offer with specific slot request
    /// </summary>
    [ProtoContract]
    public class BuyShopOfferWithSpecificSlotRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Gets / sets the shop name
        /// </summary>
        [ProtoMember(1)]
        public string ShopName { get; set; }


        /// <summary>
        /// Gets / sets the slot id
        /// </summary>
        [ProtoMember(2)]
        public int SlotId { get; set; }


        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // Only the shop name is checked; any SlotId, 0 included, passes.
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(ShopName)
               .Perform();
        }
    }
}
