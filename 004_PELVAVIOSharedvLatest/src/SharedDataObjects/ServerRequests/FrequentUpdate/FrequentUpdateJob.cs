/*
 * Names the jobs of a frequent update, from scout spawning to friend and clan refreshes. As
 * numbered, SpawnScoutTargets is 0 and UpdateClans is 9.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "FrequentUpdateJob", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum FrequentUpdateJob
{
    SpawnScoutTargets,
    UpdateScouts,
    FetchMessages,
    UpdateSpecialOfferEnvironment,
    FetchEventCompetitors,
    UpdateEventCollectibles,
    FetchLeagueCompetitors,
    UpdateAcceptedFriends,
    UpdateFriends,
    UpdateClans
}
}
