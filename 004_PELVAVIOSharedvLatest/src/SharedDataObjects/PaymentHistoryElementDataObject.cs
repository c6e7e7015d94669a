/*
 * One payment history entry: two product ids, a float reference price and a date stored as a raw
 * long.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class PaymentHistoryElementDataObject
    {
        [ProtoMember(1)]
        public string HatchProductID { get; set; }

        [ProtoMember(2)]
        public string OfferProductID { get; set; }

        [ProtoMember(3)]
        public float ReferencePrice { get; set; }

        [ProtoMember(4)]
        public long Date { get; set; }
    }
}
