namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
/// <summary>
/// The order fixes the numeric values, so new states go at the end, after Claimed, to keep stored
/// numbers valid.
/// </summary>
public enum QuestStatusType
{
    Unknown,
    PendingOnHub, // Player hasnt started it and isnt notified about it yet      
    Accepted, // Next 2 phases for every task
    Resolved, // Player finished it but hasnt told the server yet (this normally is only a hand done state)

    /// <summary>
    /// Sits between Resolved and the reward step.
    /// </summary>
    ResolvedAndUserConfirmed, // Finished Task but isnt Rewarded

    New,
    Failed, // Re-Accquirable
    FailedAndUserConfirmed, // Player has confirmed that the task is failed

    OnlyTalk, // no longer this is the Init State of a Tasksystem with first task a talk

    NewAndAccepted, //INIT State
    Removed, // delete from storage
    
    /// <summary>
    /// Added last, so its number does not disturb the earlier states.
    /// </summary>
    Claimed
}
}
