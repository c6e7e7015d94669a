/// <summary>
/// Tracks the server connection: disconnected, failed, connected, or a restore, login or register
/// step that is pending or in progress.
/// </summary>
public enum HatchConnectionState
{
    Disconnected,
    Failed,
    Connected,
    RestoreInProgress,
    RestorePending,
    LoginPending,
    LoginInProgress,
    RegisterPending,
    RegisterInProgress
}
