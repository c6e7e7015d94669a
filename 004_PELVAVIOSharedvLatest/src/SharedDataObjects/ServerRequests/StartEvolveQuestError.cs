/*
 * Outcomes of starting an evolve quest: not max level, no valid evolution, or too little material.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "StartEvolveQuestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum StartEvolveQuestError
{
    None,
    NotMaxLevel,
    NoValidEvolution,
    NotEnoughEvolutionMaterial,
}
}
