/*
 * Buy-offer results are stored as a byte with explicit values, so None is 0 regardless of member
 * order.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "BuyShopOfferError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum BuyShopOfferError : byte{
    None = 0,
    BalancingMissing = 1,
    OfferNotShowable = 2,
    OfferNotBuyable = 3,
    InvalidSlot = 4
}
}
