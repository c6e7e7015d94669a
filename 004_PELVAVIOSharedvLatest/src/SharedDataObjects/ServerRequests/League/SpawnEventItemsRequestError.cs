/*
 * Spawning event items fails only with NoEventRunning; None is the zero default.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "SpawnEventItemsRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum SpawnEventItemsRequestError
{
    None,
    NoEventRunning,
}
}
