/*
 * Outcomes of confirming and rewarding a quest: None, not finished, or not found.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "ConfirmAndRewardQuestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum ConfirmAndRewardQuestError
{
    None,
    QuestNotFinished,
    QuestNotFound,
}
}
