/*
 * Player fetch outcomes: None at zero, or DeviceSynch at one.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "FetchPlayerError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum FetchPlayerError
{
    None,
    DeviceSynch,
}
}
