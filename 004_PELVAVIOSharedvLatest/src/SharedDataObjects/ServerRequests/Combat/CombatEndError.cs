/*
 * Outcomes of ending a combat, such as an invalid battle outcome or a failed loot add; None is 0.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "CombatEndError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum CombatEndError
{
    None,
    InvalidBattleOutcome,
    AddLootFailed,
    InvalidVIPLevel,
    InvalidTemplate,
}
}
