/*
 * Protobuf-net record of payments and offers: three lists of PaymentHistoryElementDataObject for
 * payments, shown offers and declined offers, plus three totals.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    /// <summary>
    /// The lists start empty: PaymentHistorySharedGameData adds to them without null checks.
    /// </summary>
    [ProtoContract]
    public class PaymentHistoryDataObject
    {
        [ProtoMember(1)]
        public List<PaymentHistoryElementDataObject> PaymentList { get; set; } = new List<PaymentHistoryElementDataObject>();

        [ProtoMember(2)]
        public List<PaymentHistoryElementDataObject> DisplayedSpecialOffers { get; set; } = new List<PaymentHistoryElementDataObject>();

        [ProtoMember(3)]
        public List<PaymentHistoryElementDataObject> DeclinedSpecialOffers { get; set; } = new List<PaymentHistoryElementDataObject>();

        /// <summary>
        /// The totals are stored fields; nothing here computes them from the lists' counts or
        /// prices, so code that adds to a list must also update the matching total.
        /// </summary>
        [ProtoMember(4)]
        public int TotalPaymentAmount { get; set; }

        [ProtoMember(5)]
        public int TotalDeclinedOffers { get; set; }

        [ProtoMember(6)]
        public float TotalMoneySpent { get; set; }
    }
}
