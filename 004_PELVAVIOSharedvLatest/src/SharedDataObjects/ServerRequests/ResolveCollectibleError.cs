/*
 * Resolving a collectible declares just one outcome, None, the zero default.
 */
using System;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoContract(Name = "ResolveCollectibleError", ImplicitFields = ImplicitFields.AllFields)]
public enum ResolveCollectibleError {
    None
}
}
