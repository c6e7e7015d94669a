/*
 * Outcomes of finishing a clan event, from an event not over or not existing to failed fetches of
 * competitors or their scores.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "FinishEventRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum FinishEventRequestError
{
    None,
    EventNotOver,
    EventNotExisting,
    EventFetchCompetitorsFailed,
    EventFetchCompetitorsScoresFailed,
    UsersJoinedEventBiggerThanServerUsersJoined,
}
}
