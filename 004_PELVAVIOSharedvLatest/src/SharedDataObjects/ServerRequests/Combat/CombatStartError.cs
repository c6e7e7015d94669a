/*
 * Outcomes of starting a combat, from a missing battle template or failed loot and wave generation
 * to invalid flockers or unmet requirements.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "CombatStartError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum CombatStartError
{
    None,
    UnableToGetBattleTemplate,
    GenerateLootFailed,
    InvalidFlockers,
    CombatStartRequirementFailed,
    UnableToGenerateWave
}
}
