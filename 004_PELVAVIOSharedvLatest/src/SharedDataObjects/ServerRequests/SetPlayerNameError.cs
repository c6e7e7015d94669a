/*
 * Outcomes of setting the player name, covering currency, change frequency, balancing, name
 * validity and characters, command rights and player data retrieval.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "SetPlayerNameError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum SetPlayerNameError
{
    None,
    NotEnoughCurrency,
    ChangeTooOften,
    MissingBalancing,
    InvalidName,
    CommandNotAllow,
    CouldnotRetrievePlayerData,
    NameContainsInvalidCharacters,
}
}
