using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;

/// <summary>
/// Analytics through the social SDK's app events. Nobody is logged in to the SDK stand-in, so no
/// event is sent.
/// </summary>
public class AnalyticsSystemFacebookImpl : IAnalyticsSystem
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
    }
}
