/*
 * Error codes shared across requests, such as a failed add, a request error, a segregated region
 * or too many messages.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "GenericSharedError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum GenericSharedError
{
    None,
    AddFailed,
    RequestError,
    SegregatedRegion,
    NotAllowed,
    CouldnotFindMyPlayerInformation,
    CommandNotAllow,
    SendTooManyMessagesAtATime,
}
}
