/// <summary>
/// Reports whether a critical coroutine is still running, has failed, or has succeeded.
/// </summary>
public enum CriticalCoroutineRunningState
{
    Running,
    Failed,
    Succesfull
}
