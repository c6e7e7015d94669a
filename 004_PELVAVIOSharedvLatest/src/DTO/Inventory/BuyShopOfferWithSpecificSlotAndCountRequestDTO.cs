/*
 * Request to buy a shop offer from a named shop at a given slot, a given number of times. Validate
 * builds a check chain from the inherited m_MissingArgumentCheckFactory and returns what Perform
 * reports.
 */
using PELVAVIO.Shared.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    [ProtoContract]
    public class BuyShopOfferWithSpecificSlotAndCountRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public string ShopName { get; set; }

        [ProtoMember(2)]
        public int SlotId { get; set; }

        [ProtoMember(3)]
        public int Count { get; set; }

        /// <summary>
        /// Only the shop name is checked, as for BuyShopOfferWithSpecificSlotRequestDTO.
        /// </summary>
        public override bool Validate()
        {
            // SlotId and Count are not in the chain, so a value of 0 passes.
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(ShopName)
                .Perform();
        }
    }
}
