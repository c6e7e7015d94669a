// Stands in for the maker's library (Chimera): the analytics system that sends nothing.
using System.Collections.Generic;

namespace Chimera.Library.Components.Interfaces
{
    public class AnalyticsSystemNullImpl : IAnalyticsSystem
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
}
