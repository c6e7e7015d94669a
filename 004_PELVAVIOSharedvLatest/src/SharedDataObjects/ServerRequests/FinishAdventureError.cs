/*
 * Outcomes of finishing an adventure, such as a missing adventure or timer, or too little hard
 * currency.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "FinishAdventureError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum FinishAdventureError
{
    None,
    AdventureNotFound,
    AdventureNotFinished,
    NotEnoughHardCurrency,
    TimerNotFound,
}
}
