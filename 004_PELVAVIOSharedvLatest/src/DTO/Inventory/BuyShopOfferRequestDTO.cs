using System.IO;
using ProtoBuf;
using PELVAVIO.Shared.DTO;


namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    /// <summary>
    /// Request transfer object for the buy shop offer request
    /// </summary>
    [ProtoContract]
    public class BuyShopOfferRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Gets / sets the offer name
        /// </summary>
        [ProtoMember(1)]
        public string OfferName { get; set; }


        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // The offer name must be non-null and non-empty.
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(OfferName)
               .Perform();
        }
    }
}
