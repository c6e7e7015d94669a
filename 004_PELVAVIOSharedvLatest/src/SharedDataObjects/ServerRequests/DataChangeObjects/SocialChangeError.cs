/*
 * Social change outcomes: None, an invalid message, or an exception, numbered 0 to 2.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "SocialChangeError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum SocialChangeError
{
    None,
    InvalidMessage,
    Exception
}
}
