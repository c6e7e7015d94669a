/*
 * Outcomes of spawning scout target hotspots: no scouts, missing requirements, or an invalid scout
 * target.
 */
using System;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "SpawnScoutTargetHotspotsError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum SpawnScoutTargetHotspotsError
{
    None,
    NoScouts,
    MissingRequirements,
    InvalidScoutTarget
}
}
