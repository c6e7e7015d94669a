/*
 * Updating the scout level fails only with NotEnoughCurrency; None is the zero default.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "UpdateScoutLevelError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum UpdateScoutLevelError
{
    None,
    NotEnoughCurrency,
}
}
