/*
 * Outcomes of joining an event, including a minimum point threshold not yet reached; None is the
 * zero default.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "JoinEventRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum JoinEventRequestError
{
    None,
    EventNotRunning,
    EventNotExisting,
    AlreadyJoinedEvent,
    MinimumEventPointThresholdNotReached,
}
}
