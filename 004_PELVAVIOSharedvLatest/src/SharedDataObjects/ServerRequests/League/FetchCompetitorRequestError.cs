/*
 * Outcomes of fetching league competitors. Besides fetch and id failures, it has Pending at 5 and
 * QueuedForPreviousEvent at 6.
 */
using System;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "FetchCompetitorRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum FetchCompetitorRequestError
{
    None,
    UnableToFetchCompetitors,
    InvalidGroupId,
    UnableToFetchScores,
    InvalidLeaderboardId,
    Pending,
    QueuedForPreviousEvent
}
}
