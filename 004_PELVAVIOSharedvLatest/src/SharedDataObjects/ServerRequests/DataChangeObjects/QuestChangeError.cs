/*
 * Quest change outcomes; InvalidTriggerChange is the only failure besides the zero default None.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "QuestChangeError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum QuestChangeError
{
    None,
    InvalidTriggerChange,
}
}
