/*
 * Reviving flockers has a single failure, NotEnoughCurrency, besides the zero default None.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "ReviveFlockersError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum ReviveFlockersError
{
    None,
    NotEnoughCurrency
}
}
