/*
 * Provides two test doubles. One is a logger built as a runtime proxy that records the arguments
 * of its error calls. The other is a clock frozen at one UTC instant that answers every
 * trusted-time request at once. Tests pass both to the shared services, so they can count logged
 * errors and rely on unchanging timestamps.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Tests.Shared
{
    /// <summary>
    /// An ILogger that keeps the messages of every Error call and ignores the rest.
    /// </summary>
    public class ErrorLog : DispatchProxy
    {
        public List<string> Errors = new List<string>();

        /// <summary>
        /// DispatchProxy.Create makes a runtime type that implements ILogger and derives from
        /// ErrorLog. The same object is returned as ILogger and handed out as ErrorLog, so tests
        /// can read Errors after the services have logged.
        /// </summary>
        public static ILogger Create(out ErrorLog log)
        {
            ILogger logger = Create<ILogger, ErrorLog>();
            log = (ErrorLog)(object)logger;
            return logger;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            // Any member whose name begins with "Error" counts, and all its arguments are joined
            // with spaces into one entry.
            if (targetMethod.Name.StartsWith("Error"))
                Errors.Add(string.Join(" ", args));
            // Members returning bool answer false; all others get null.
            return targetMethod.ReturnType == typeof(bool) ? (object)false : null;
        }
    }

    /// <summary>
    /// A clock standing still at Now (UTC), trusted from the start.
    /// </summary>
    public class FixedClock : ITimingService
    {
        public DateTime Now = new DateTime(2020, 6, 1, 12, 0, 0, DateTimeKind.Utc);

        public event Action<long> OnServerTimeReceived { add { } remove { } }
        public long GetCurrentTimestamp() => GetTimestamp(Now);
        /// <summary>
        /// Now is marked Utc, so the offset is zero and the result counts seconds since the Unix
        /// epoch.
        /// </summary>
        public long GetTimestamp(DateTime time) => new DateTimeOffset(time).ToUnixTimeSeconds();
        public DateTime GetDateTimeFromTimestamp(long timestamp) => DateTimeOffset.FromUnixTimeSeconds(timestamp).UtcDateTime;
        public DateTime GetPresentTime() => Now;
        /// <summary>
        /// Whole days of from minus to, truncated toward zero.
        /// </summary>
        public int GetDifferenceInDays(DateTime from, DateTime to) => (int)(from - to).TotalDays;
        public bool IsAfter(DateTime time) => Now > time;
        public bool IsBefore(DateTime time) => Now < time;
        public TimeSpan TimeLeftUntil(DateTime time) => time - Now;
        public TimeSpan TimeSince(DateTime time) => Now - time;
        /// <summary>
        /// Always succeeds and returns the frozen time.
        /// </summary>
        public bool TryGetTrustedTime(out DateTime trustedTime) { trustedTime = Now; return true; }
        public void GetTrustedTime(Action<DateTime> callback) => callback(Now);
        public void RequestTimeFromServer() { }
    }
}
