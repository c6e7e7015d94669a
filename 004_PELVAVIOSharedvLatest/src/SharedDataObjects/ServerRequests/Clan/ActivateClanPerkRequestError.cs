/*
 * Outcomes of activating a clan perk, with None as the zero default. Values follow declaration
 * order, so inserting a member shifts the later ones.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "ActivateClanPerkRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum ActivateClanPerkRequestError
{
    None,
    NoClan,
    PerkNotAvailable,
    PerkAlreadyActive,
    MissingBalancing,
    NotEnoughCurrency,
}
}
