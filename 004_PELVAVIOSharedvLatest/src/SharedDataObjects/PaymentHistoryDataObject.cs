using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class PaymentHistoryDataObject
    {
        [ProtoMember(1)]
        public List<PaymentHistoryElementDataObject> PaymentList { get; set; }

        [ProtoMember(2)]
        public List<PaymentHistoryElementDataObject> DisplayedSpecialOffers { get; set; }

        [ProtoMember(3)]
        public List<PaymentHistoryElementDataObject> DeclinedSpecialOffers { get; set; }

        [ProtoMember(4)]
        public int TotalPaymentAmount { get; set; }

        [ProtoMember(5)]
        public int TotalDeclinedOffers { get; set; }

        [ProtoMember(6)]
        public float TotalMoneySpent { get; set; }
    }
}
