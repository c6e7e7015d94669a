/// <summary>
/// Reports a network sync status: syncing, none, or one of several error reasons.
/// </summary>
public enum SynchNetworkStatus
{
    Synching,
    None,
    ErrorInvalidParameters,
    ErrorConflict,
    ErrorDuplicateNetwork,
    ErrorNetworkFailure,
    ErrorOtherReason
}
