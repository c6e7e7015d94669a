/*
 * Outcomes of spawning scout targets, including missing balancing and too few empty scout
 * positions; NotEnoughEmptyScoutPositions is 6.
 */
using System;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "SpawnScoutTargetsError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum SpawnScoutTargetsError
{
    None,
    NotMaxLevel,
    NoValidEvolution,
    NotEnoughEvolutionMaterial,
    PreconditionUpdatable,
    BalancingNotFound,
    NotEnoughEmptyScoutPositions
}
}
