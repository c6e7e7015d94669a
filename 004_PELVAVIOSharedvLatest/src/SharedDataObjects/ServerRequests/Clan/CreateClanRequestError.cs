/*
 * Outcomes of creating a clan. The ProtoContract name is set explicitly, so the contract name
 * stays fixed if the type is renamed.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "CreateClanRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum CreateClanRequestError
{
    None,
    SameNameExists,
    NotUnlockedClanCreation,
    AlreadyInClan,
    InvalidClanName,
}
}
