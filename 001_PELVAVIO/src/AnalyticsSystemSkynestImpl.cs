using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;

/// <summary>
/// Analytics through the sign-in SDK's service. The SDK stand-in sends nothing, so the events are
/// only counted in the log at debug level.
/// </summary>
public class AnalyticsSystemSkynestImpl : IAnalyticsSystem
{
    public void Init(string appKey)
    {
    }

    public void StartSession()
    {
    }

    public void EndSession()
    {
    }

    public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters, bool timed = false)
    {
        DebugLog.Debug(GetType(), eventName);
    }
}
