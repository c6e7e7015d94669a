// Stands in for the maker's library (Chimera): the analytics event sink.
using System.Collections.Generic;

namespace Chimera.Library.Components.Interfaces
{
    public interface IAnalyticsSystem
    {
        void Init(string appKey);
        void StartSession();
        void EndSession();
        void LogEventWithParameters(string eventName, Dictionary<string, string> parameters, bool timed = false);
    }
}
