/// <summary>
/// Tracks whether time is trusted, including fetching server time and a failed fetch.
/// </summary>
public enum TimingServiceState
{
    NotTrusted,
    FetchingServerTime,
    FetchingServerTimeFailed,
    Trusted,
}
