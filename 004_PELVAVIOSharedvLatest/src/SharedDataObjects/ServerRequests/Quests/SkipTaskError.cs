/*
 * Outcomes of skipping a task, such as lacking currency, a used-up daily bonus, time over or an
 * already skipped task.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "SkipTaskError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum SkipTaskError
{
    None,
    NotEnoughCurrency,
    DailyBonusExceeded,
    TimeOver,
    TaskAlreadySkipped,
}
}
