/*
 * Results of evolving a flocker, covering evolution, level, premium, quest, material, star and
 * balancing checks. None is 0 and BalancingMissing, the last member, is 11.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "EvolveFlockerResult", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum EvolveFlockerResult
{
    None,
    NoEvolutionInProgress,
    NotMaxLevel,
    NoValidEvolution,
    NotEnoughPremium,
    NotFinishedEvolutionQuest,
    NotEnoughEvolutionMaterial,
    FlockerNotFound,
    NoRequirements,
    AlreadyMaximumStars,
    NameIdMissmatch,
    BalancingMissing,
}
}
