/*
 * Outcomes of selling a flocker, such as the last flocker left, or one that is in evolution, null
 * or on an adventure.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "SellFlockerError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum SellFlockerError
{
    None,
    OnlyOneFlockerLeft,
    FlockerInEvolution,
    FlockerNull,
    FlockerOnAdventure,
}
}
