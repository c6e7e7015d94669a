/*
 * Kinds of combat wave. Undefined is the zero default and values follow declaration order, so
 * FinalBoss is 11.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "WaveType", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum WaveType
{
    Undefined,
    Combat,
    Special,
    Boss,
    Social,
    Healing,
    TreasureSmall,
    TreasureBig,
    PORTAL,
    TIMEGATE,
    EGGSTREME,
    FinalBoss,
}
}
