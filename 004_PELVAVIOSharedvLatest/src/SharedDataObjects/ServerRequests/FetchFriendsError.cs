/*
 * Outcomes of fetching friends: None, not enough currency, or a server request error.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "FetchFriendsError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum FetchFriendsError
{
    None,
    NotEnoughCurrency,
    ServerRequestError,
}
}
