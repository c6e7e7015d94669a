/*
 * Outcomes of leaving a clan: None, not in a clan, clan leader, or a server error.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "LeaveClanRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum LeaveClanRequestError
{
    None,
    IsNotInClan,
    IsClanLeader,
    ServerError,
}
}
