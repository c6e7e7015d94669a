/*
 * Outcomes of claiming a task reward: no reward, task unfinished, or quest or task not found.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "ClaimTaskRewardError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum ClaimTaskRewardError
{
    None,
    NoReward,
    TaskNotFinished,
    QuestOrTaskNotFound,
}
}
