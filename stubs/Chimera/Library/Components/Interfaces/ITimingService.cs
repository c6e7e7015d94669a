// Stands in for the maker's library (Chimera): the clock that client and server read game time from.
using System;

namespace Chimera.Library.Components.Interfaces
{
    /// <summary>
    /// Game time as unix timestamps (seconds) and DateTimes (UTC). Trusted time is the time synced
    /// with the server; until it has arrived TryGetTrustedTime answers false.
    /// </summary>
    public interface ITimingService
    {
        /// <summary>Raised with the server's timestamp once trusted time has arrived.</summary>
        event Action<long> OnServerTimeReceived;

        long GetCurrentTimestamp();
        long GetTimestamp(DateTime time);
        DateTime GetDateTimeFromTimestamp(long timestamp);
        DateTime GetPresentTime();

        /// <summary>Whole days from <paramref name="from"/> back to <paramref name="to"/> (from - to).</summary>
        int GetDifferenceInDays(DateTime from, DateTime to);

        /// <summary>True when the present time lies after <paramref name="time"/>.</summary>
        bool IsAfter(DateTime time);

        /// <summary>True when the present time lies before <paramref name="time"/>.</summary>
        bool IsBefore(DateTime time);

        TimeSpan TimeLeftUntil(DateTime time);
        TimeSpan TimeSince(DateTime time);

        bool TryGetTrustedTime(out DateTime trustedTime);
        void GetTrustedTime(Action<DateTime> callback);
        void RequestTimeFromServer();
    }
}
