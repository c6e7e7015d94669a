// Stands in for the maker's library (Chimera): the analytics system that passes every call on to the systems added to it.
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;

namespace Chimera.Library.Components.Services
{
    /// <summary>
    /// Each call goes to every added system, in the order they were added.
    /// </summary>
    public class AnalyticsSystemMultipleImpl : IAnalyticsSystem
    {
        private readonly List<IAnalyticsSystem> m_systems = new List<IAnalyticsSystem>();

        public void Add(IAnalyticsSystem system)
        {
            m_systems.Add(system);
        }

        public void Init(string appKey)
        {
            foreach (IAnalyticsSystem system in m_systems)
            {
                system.Init(appKey);
            }
        }

        public void StartSession()
        {
            foreach (IAnalyticsSystem system in m_systems)
            {
                system.StartSession();
            }
        }

        public void EndSession()
        {
            foreach (IAnalyticsSystem system in m_systems)
            {
                system.EndSession();
            }
        }

        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters, bool timed = false)
        {
            foreach (IAnalyticsSystem system in m_systems)
            {
                system.LogEventWithParameters(eventName, parameters, timed);
            }
        }
    }
}
