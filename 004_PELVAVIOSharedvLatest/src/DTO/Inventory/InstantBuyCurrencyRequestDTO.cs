/*
 * Request to buy an amount of a named currency at once.
 */
using PELVAVIO.Shared.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    [ProtoContract]
    public class InstantBuyCurrencyRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public string CurrencyType { get; set; }

        [ProtoMember(2)]
        public int CurrencyAmount { get; set; }

        /// <summary>
        /// The currency to buy must be named.
        /// </summary>
        public override bool Validate()
        {
            // The chain comes from the inherited factory and Perform yields the bool;
            // CurrencyAmount is not in it, so an amount of 0 still passes.
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(CurrencyType)
                .Perform();
        }
    }
}
