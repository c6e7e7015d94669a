using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using System.Linq;
using PELVAVIO.Shared.DTO;


namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    /// <summary>
    /// Request transfer object for the buy external offer from shop request
    /// </summary>
    [ProtoContract]
    public class BuyExternalOfferFromShopRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Pre-created so the prices list is empty rather than null before it is deserialized.
        /// </summary>
        private List<float> m_voucherReferencePrices = new List<float>();
        /// <summary>
        /// Gets / sets the offer names
        /// </summary>
        [ProtoMember(1)]
        public List<string> VoucherIds { get; set; }


        /// <summary>
        /// Reference price for the voucher.
        /// </summary>
        /// <value>The voucher price.</value>
        [ProtoMember(2)]
        public List<float> VoucherReferencePrices { 
            get { return m_voucherReferencePrices; }
            // A null assignment replaces the empty default, and Validate then rejects it.
            set { m_voucherReferencePrices = value; } 
        }


        /// <summary>
        /// Gets / sets the provider of which the user has bought the voucher.
        /// </summary>
        [ProtoMember(3)]
        public string Provider { get; set; }


        #region implemented abstract members of MxRFileSerializable

        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // Both lists must be non-empty and the same length, so prices and ids pair up by
            // index; for example, 2 ids with 1 price fail. The provider must be non-empty. Each
            // list check runs before the count comparison, which dereferences both lists.
            return m_MissingArgumentCheckFactory.Create()
                .CheckListForNullOrEmpty(VoucherIds)
                .CheckListForNullOrEmpty(VoucherReferencePrices)
                .CustomCheck(() => VoucherReferencePrices.Count == VoucherIds.Count)
                .CheckStringForNullOrEmpty(Provider)
               .Perform();
        }
        #endregion
    }
}
