/*
 * Outcomes of registering a client quest trigger: None at 0 or NotAllowedTrigger at 1.
 */
using System;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "RegisterClientQuestTriggerError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum RegisterClientQuestTriggerError
{
    None,
    NotAllowedTrigger
}
}
