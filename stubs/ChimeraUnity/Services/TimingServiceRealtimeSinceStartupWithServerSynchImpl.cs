// Stands in for the maker's library (Chimera): the client's clock, synced once with the game server's time and then run on engine real time.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Chimera.Library.Components.Interfaces;
using ChimeraWS.Shared.WebService.DTO;
using UnityEngine;

namespace Chimera.Library.Components.Services
{
    /// <summary>
    /// Until the server time has arrived the present time is the device's UTC clock and no time
    /// is trusted. RequestTimeFromServer asks the game server (ChWebServiceSettings.ServerUrl) and
    /// takes the Date header of its answer; from then on the present time is that server time
    /// plus the engine's real time passed since (Time.realtimeSinceStartup), so changing the
    /// device clock does not move it. The answer arrives on a worker thread and is taken in on
    /// the next call to this service (or on the synchronization context the request was made
    /// on); then OnServerTimeReceived is raised and the GetTrustedTime callbacks run.
    /// Times are UTC; a DateTime of unspecified kind is read as UTC.
    /// </summary>
    public class TimingServiceRealtimeSinceStartupWithServerSynchImpl : ITimingService
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(10);
        private static readonly HttpClient s_client = new HttpClient { Timeout = RequestTimeout };

        private readonly object m_lock = new object();
        private readonly List<Action<DateTime>> m_waitingForTrustedTime = new List<Action<DateTime>>();
        private bool m_synced;
        private DateTime m_serverTimeAtSync;
        private float m_realtimeAtSync;
        private bool m_requestRunning;
        private bool m_answerPending;
        private DateTime m_pendingServerTime;
        private float m_pendingRealtime;

        public event Action<long> OnServerTimeReceived;

        public long GetCurrentTimestamp()
        {
            return GetTimestamp(GetPresentTime());
        }

        public long GetTimestamp(DateTime time)
        {
            return (long)Math.Floor((AsUtc(time) - Epoch).TotalSeconds);
        }

        public DateTime GetDateTimeFromTimestamp(long timestamp)
        {
            return Epoch.AddSeconds(timestamp);
        }

        public DateTime GetPresentTime()
        {
            TakeInAnswer();
            if (!m_synced)
            {
                return DateTime.UtcNow;
            }
            return m_serverTimeAtSync.AddSeconds(Time.realtimeSinceStartup - m_realtimeAtSync);
        }

        public int GetDifferenceInDays(DateTime from, DateTime to)
        {
            return (int)(AsUtc(from) - AsUtc(to)).TotalDays;
        }

        public bool IsAfter(DateTime time)
        {
            return GetPresentTime() > AsUtc(time);
        }

        public bool IsBefore(DateTime time)
        {
            return GetPresentTime() < AsUtc(time);
        }

        public TimeSpan TimeLeftUntil(DateTime time)
        {
            return AsUtc(time) - GetPresentTime();
        }

        public TimeSpan TimeSince(DateTime time)
        {
            return GetPresentTime() - AsUtc(time);
        }

        public bool TryGetTrustedTime(out DateTime trustedTime)
        {
            TakeInAnswer();
            trustedTime = m_synced ? GetPresentTime() : default(DateTime);
            return m_synced;
        }

        public void GetTrustedTime(Action<DateTime> callback)
        {
            TakeInAnswer();
            if (m_synced)
            {
                callback(GetPresentTime());
                return;
            }
            m_waitingForTrustedTime.Add(callback);
            RequestTimeFromServer();
        }

        public void RequestTimeFromServer()
        {
            TakeInAnswer();
            string serverUrl = ChWebServiceSettings.ServerUrl;
            if (string.IsNullOrEmpty(serverUrl))
            {
                UnityEngine.Debug.LogWarning(GetType().Name + ": no server to take the time from (" + ChWebServiceSettings.ServerUrlVariable + " is not set)");
                return;
            }
            lock (m_lock)
            {
                if (m_requestRunning)
                {
                    return;
                }
                m_requestRunning = true;
            }
            SynchronizationContext context = SynchronizationContext.Current;
            Task.Run(() => FetchServerTime(serverUrl, context));
        }

        private async Task FetchServerTime(string serverUrl, SynchronizationContext context)
        {
            DateTimeOffset? serverTime = null;
            try
            {
                using (HttpResponseMessage answer = await s_client.GetAsync(serverUrl, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    serverTime = answer.Headers.Date;
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning(GetType().Name + ": server time request to " + serverUrl + " failed: " + e.Message);
            }

            lock (m_lock)
            {
                m_requestRunning = false;
                if (serverTime.HasValue)
                {
                    m_pendingServerTime = serverTime.Value.UtcDateTime;
                    m_pendingRealtime = Time.realtimeSinceStartup;
                    m_answerPending = true;
                }
            }
            if (serverTime.HasValue && context != null)
            {
                context.Post(_ => TakeInAnswer(), null);
            }
        }

        private void TakeInAnswer()
        {
            lock (m_lock)
            {
                if (!m_answerPending)
                {
                    return;
                }
                m_answerPending = false;
                m_serverTimeAtSync = m_pendingServerTime;
                m_realtimeAtSync = m_pendingRealtime;
                m_synced = true;
            }

            DateTime now = GetPresentTime();
            if (OnServerTimeReceived != null)
            {
                OnServerTimeReceived(GetTimestamp(now));
            }
            List<Action<DateTime>> waiting = new List<Action<DateTime>>(m_waitingForTrustedTime);
            m_waitingForTrustedTime.Clear();
            foreach (Action<DateTime> callback in waiting)
            {
                callback(now);
            }
        }

        private static DateTime AsUtc(DateTime time)
        {
            if (time.Kind == DateTimeKind.Local)
            {
                return time.ToUniversalTime();
            }
            return DateTime.SpecifyKind(time, DateTimeKind.Utc);
        }
    }
}
