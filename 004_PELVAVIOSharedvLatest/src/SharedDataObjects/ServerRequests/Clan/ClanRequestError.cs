/*
 * Clan request outcomes: NoClan, or None as the zero default.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "ClanRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum ClanRequestError
{
    None,
    NoClan,
}
}
