/*
 * Outcomes of collecting event items: no event joined or running, or nothing to collect.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "CollectEventItemRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum CollectEventItemRequestError
{
    None,
    NoEventJoined,
    NoEventRunning,
    NoItemsToCollect
}
}
