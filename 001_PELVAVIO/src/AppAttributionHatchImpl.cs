/// <summary>
/// Install attribution through the sign-in SDK. The SDK stand-in has no attribution service, so
/// completed levels are only logged.
/// </summary>
public class AppAttributionHatchImpl : IAppAttribution
{
    public void TrackCompletedLevel(string id)
    {
        DebugLog.Log(GetType(), "Completed level " + id);
    }
}
