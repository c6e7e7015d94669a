/*
 * Updating scouts declares just one outcome, None, which is zero.
 */
using System;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "UpdateScoutsError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum UpdateScoutsError
{
    None
}
}
