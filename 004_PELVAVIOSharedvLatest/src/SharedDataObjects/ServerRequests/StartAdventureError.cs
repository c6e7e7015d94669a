/*
 * Outcomes of starting an adventure, such as a duplicate already active, the adventure cap
 * reached, unmet requirements or a flocker already away.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "StartAdventureError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum StartAdventureError
{
    None,
    AdventureNotFound,
    DuplicateAdventureActive,
    MaximumAdventuresReached,
    InsufficientRequirements,
    FlockerAlreadyOnAdventure,
}
}
