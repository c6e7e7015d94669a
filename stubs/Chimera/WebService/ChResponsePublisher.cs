// Stands in for the maker's library (Chimera): hands each answer of the web client to the listeners of its response type.
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Types;
using Chimera.Library.Components.Interfaces;
using ChimeraWS.Shared.WebService.DTO.IChDtos;

namespace ChimeraWS.Shared.WebService.DTO
{
    /// <summary>
    /// A listener that throws is logged and the others still get the answer. An answer nobody
    /// listens for is logged and dropped.
    /// </summary>
    public class ChResponsePublisher : IChResponsePublisher
    {
        private readonly ILogger m_logger;
        private readonly Dictionary<Type, List<object>> m_listeners = new Dictionary<Type, List<object>>();

        public ChResponsePublisher(ILogger logger)
        {
            m_logger = logger;
        }

        public void Register<T>(IChResponseListener<T> listener)
        {
            List<object> listeners;
            if (!m_listeners.TryGetValue(typeof(T), out listeners))
            {
                listeners = new List<object>();
                m_listeners[typeof(T)] = listeners;
            }
            listeners.Add(listener);
        }

        public void Publish<T>(int status, bool timeout, int roundTripTime, T response)
        {
            List<object> listeners;
            if (!m_listeners.TryGetValue(typeof(T), out listeners) || listeners.Count == 0)
            {
                if (m_logger != null)
                {
                    m_logger.Warn(GetType(), "No listener for " + typeof(T) + ", answer dropped");
                }
                return;
            }

            foreach (object listener in listeners.ToArray())
            {
                try
                {
                    ((IChResponseListener<T>)listener).Consume(status, timeout, roundTripTime, response);
                }
                catch (Exception e)
                {
                    if (m_logger != null)
                    {
                        m_logger.Error(GetType(), "Listener for " + typeof(T) + " failed: " + e);
                    }
                }
            }
        }
    }
}
