// Stands in for the game server: its clock, the machine's UTC time (moved by the --now setting), trusted from the start.
using System;
using Chimera.Library.Components.Interfaces;

namespace GameServer
{
    /// <summary>
    /// The server is the source of time, so every time it gives is trusted. Timestamps are unix
    /// seconds; a DateTime of unspecified kind is read as UTC.
    /// </summary>
    public class ServerTimingService : ITimingService
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>How far the server's clock is from the machine's (the --now setting).</summary>
        public TimeSpan Offset;

        public event Action<long> OnServerTimeReceived { add { } remove { } }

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
            return DateTime.UtcNow + Offset;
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
            trustedTime = GetPresentTime();
            return true;
        }

        public void GetTrustedTime(Action<DateTime> callback)
        {
            callback(GetPresentTime());
        }

        public void RequestTimeFromServer()
        {
        }

        private static DateTime AsUtc(DateTime time)
        {
            return time.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : time.ToUniversalTime();
        }
    }
}
