/*
 * Pairs a TimerSharedDataObject with its TimerBalancingData and an ITimingService to tell when a
 * timer finishes, whether it has finished, how long is left and how many times it has run out.
 * Every answer starts from GetFinishDateTime, which picks a rule by Balancing.TimerType: fixed
 * seconds, the next UTC or player-local midnight after some days, a per-instance duration, or
 * never. DurationInSeconds and GetFinishDateTime call each other, but for disjoint timer types, so
 * neither loops back. The first constructor builds fresh data and relays trusted server time while
 * it is missing; the second wraps existing data.
 */
using System;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
   
    public class TimerSharedGameData
    {

        /// <summary>
        /// Raised only by instances built with the first constructor, and only after they
        /// subscribed because trusted time was missing; it passes the server timestamp on
        /// unchanged.
        /// </summary>
        public event Action<long> OnTrustedTimeReceived;
        
        private readonly ITimingService m_timingService;
        public DateTime StartTime => m_timingService.GetDateTimeFromTimestamp(Data.StartTimeStamp);

        /// <summary>
        /// The timer's length by type. Cooldown uses Balancing.Duration. DailyUTC and Forever
        /// measure from StartTime to the finish time; e.g. a start at 18:00 with Duration 1 gives
        /// 21600. DailyLocal and CooldownInternal use the stored Data.DurationInSec.
        /// CooldownExternal takes a positive stored value and otherwise Balancing.Duration, so
        /// stored 0 with Duration 300 gives 300. Calendar and any other type throw.
        /// </summary>
        public int DurationInSeconds => Balancing.TimerType == TimerType.Cooldown ? Balancing.Duration : 
            Balancing.TimerType == TimerType.DailyUTC ? (int) (GetFinishDateTime(null) - StartTime).TotalSeconds : 
            Balancing.TimerType == TimerType.DailyLocal ? Data.DurationInSec :
            Balancing.TimerType == TimerType.CooldownExternal ? (Data.DurationInSec > 0 ? Data.DurationInSec : Balancing.Duration) :
            Balancing.TimerType == TimerType.CooldownInternal ? Data.DurationInSec :
            Balancing.TimerType == TimerType.Forever ? (int)(GetFinishDateTime(null) - StartTime).TotalSeconds : 
            throw new ArgumentOutOfRangeException();

        /// <summary>
        /// Changes DurationInSeconds only for DailyLocal, CooldownExternal (when positive) and
        /// CooldownInternal, and changes the finish time only for the two cooldown types.
        /// </summary>
        public void SetDuration(int durationInSeconds)
        {
            Data.DurationInSec = durationInSeconds;
        }

        public TimerBalancingData Balancing { get; private set; }
        public TimerSharedDataObject Data { get; private set; }

        /// <summary>
        /// The stored NameId is copied from the balancing record found for nameId, not taken from
        /// the argument.
        /// </summary>
        public TimerSharedGameData(string nameId, string uniqueId, long startTimeStamp, IInventoryService inventoryService, ITimingService timingService)
        {
            m_timingService = timingService;
            

            Balancing = inventoryService.TimerBalancingDataProvider.GetBalancingData(nameId);

            Data = new TimerSharedDataObject
                       {
                           NameId = Balancing.NameId,
                           StartTimeStamp = startTimeStamp,
                           UniqueId = uniqueId
                       };

           
            
            m_timingService = timingService;
            
            DateTime dt = new DateTime();
            // When trusted time is already available nothing more is done; otherwise the handler
            // is hooked up so OnTrustedTimeReceived is raised once the timing service reports
            // server time.
            if (m_timingService.TryGetTrustedTime(out dt))
            {
               
            }
            else
            {
                // Removing the handler before adding it leaves exactly one subscription of it.
                m_timingService.OnServerTimeReceived -= OnTrustedTimeReceivedFromTimingService;
                m_timingService.OnServerTimeReceived += OnTrustedTimeReceivedFromTimingService;
            }
        }

        /// <summary>
        /// Keeps the given object itself as Data, so SetDuration and UpdateLastFinishedTimeStamp
        /// change the caller's object too. This path never subscribes to server time.
        /// </summary>
        public TimerSharedGameData(TimerSharedDataObject timer, IInventoryService inventoryService, ITimingService timingService)
        {
            Balancing = inventoryService.TimerBalancingDataProvider.GetBalancingData(timer.NameId);

            Data = timer;
            m_timingService = timingService;
            
        }


        private void OnTrustedTimeReceivedFromTimingService(long trustedTimeStamp)
        {
            if (OnTrustedTimeReceived != null)
                OnTrustedTimeReceived.Invoke(trustedTimeStamp);
        }

        /// <summary>
        /// Moves the start timestamp, so every finish time, time left and finish count is then
        /// measured from the new start.
        /// </summary>
        public void UpdateLastFinishedTimeStamp(InventorySharedGameData inventory, long startTimeStamp)
        {
            Data.StartTimeStamp = startTimeStamp;
        }


        /// <summary>
        /// True when the timing service can supply trusted time right now; the time itself is
        /// discarded.
        /// </summary>
        public bool IsTrusted
        {
            get
            {
                DateTime trustedTimeStamp;
                return m_timingService.TryGetTrustedTime(out trustedTimeStamp);

            }
        }

        /// <summary>
        /// Picks the finish instant by timer type; inventory affects only DailyLocal.
        /// </summary>
        public DateTime GetFinishDateTime(InventorySharedGameData inventory)
        {
            switch (Balancing.TimerType)
            {
                case TimerType.Cooldown:
                    // Example: a start at 10:00:00 with Duration 3600 finishes at 11:00:00.
                    return m_timingService.GetDateTimeFromTimestamp(Data.StartTimeStamp).AddSeconds(Balancing.Duration);
                case TimerType.DailyUTC:
                    return GetDailyFinishTimeUTC();
                case TimerType.DailyLocal:
                    
                    var start = m_timingService.GetDateTimeFromTimestamp(Data.StartTimeStamp);

                    if (inventory != null)
                    {
                        // Shifts the start to the player's wall clock, adds Duration days and cuts
                        // back to that local midnight. Example: with offset +2h, a start at 23:00
                        // UTC on day D is 01:00 local on D+1. Duration 1 gives 01:00 on D+2, whose
                        // midnight, 00:00 local, is 22:00 UTC on D+1.
                        var local = start.Add(inventory.UTCOffset).AddDays(Balancing.Duration);
                        // The midnight is converted back to UTC with the same inventory offset.
                        var playerFinish = new DateTime(local.Year, local.Month, local.Day, 0, 0, 0, DateTimeKind.Utc).Subtract(inventory.UTCOffset);
                        return playerFinish;
                    }
                    else
                    {
                        // Without an inventory there is no offset, so the UTC midnight rule
                        // applies.
                        return GetDailyFinishTimeUTC();
                    }

                case TimerType.CooldownExternal:
                case TimerType.CooldownInternal:
                    // Goes through DurationInSeconds, so for CooldownExternal a positive value set
                    // by SetDuration overrides the balancing duration.
                    return m_timingService.GetDateTimeFromTimestamp(Data.StartTimeStamp).AddSeconds(DurationInSeconds);
                
                case TimerType.Forever:
                    // The largest DateTime, placing the finish beyond any real timestamp.
                    return DateTime.MaxValue;
                
                default:
                    // Calendar reaches this case and throws ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Counts from the stored start, not the current time: adds Balancing.Duration days and
        /// truncates to midnight with Kind Utc. Example: a start at 15:30 on day D with Duration 1
        /// gives 00:00 on D+1. Duration 0 gives 00:00 on D itself, which is already before the
        /// start.
        /// </summary>
        private DateTime GetDailyFinishTimeUTC()
        {
            var now = m_timingService.GetDateTimeFromTimestamp(Data.StartTimeStamp);
            var tomorrow = now.AddDays(Balancing.Duration);
            var startOfTomorrow = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0, DateTimeKind.Utc);
            return startOfTomorrow;
        }

        public bool IsFinished(InventorySharedGameData inventory)
        {
            return m_timingService.IsAfter(GetFinishDateTime(inventory));
        }

        public TimeSpan TimeLeftTillFinished(InventorySharedGameData inventory )
        {
            return m_timingService.TimeLeftUntil(GetFinishDateTime(inventory));
        }

        /// <summary>
        /// Counts the whole periods elapsed since the start; the int casts drop fractions.
        /// </summary>
        public int GetTimesFinished(InventorySharedGameData inventory)
        {
            switch (Balancing.TimerType)
            {
                case TimerType.Cooldown:
                    // Example: Duration 600 with 1500 s elapsed gives 2.5, truncated to 2.
                    return (int) (m_timingService.TimeSince(m_timingService.GetDateTimeFromTimestamp(Data.StartTimeStamp)).TotalSeconds / Balancing.Duration);
                case TimerType.DailyUTC:
                    
                    // Adds one if the first finish has passed, then adds the whole days since the
                    // midnight after the start day. That step is always one day, whatever
                    // Balancing.Duration is. Example: start D 15:00, Duration 1, now D+2 06:00:
                    // finished gives 1, plus 1.25 days since D+1 00:00, so 2.25 truncates to 2.
                    int finishCounter = 0;
                    if (IsFinished(inventory))
                    {
                        finishCounter++;
                    }

                    var serverTime = m_timingService.GetDateTimeFromTimestamp(Data.StartTimeStamp);
                    var tomorrow = serverTime.AddDays(1);
                    var startOfTomorrow = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0, DateTimeKind.Utc);



                    return (int) (m_timingService.TimeSince(startOfTomorrow).TotalDays + finishCounter);
                
                case TimerType.DailyLocal:
                    // Same counting against the player's local midnight. inventory is dereferenced
                    // directly here, so it must not be null for DailyLocal.
                    int finishCounter2 = 0;
                    if (IsFinished(inventory))
                    {
                        finishCounter2++;
                    }

                    var serverTime2 = m_timingService.GetDateTimeFromTimestamp(Data.StartTimeStamp);
                    var local = serverTime2.Add(inventory.UTCOffset).AddDays(1);
                    var startOfTomorrowInLocal = new DateTime(local.Year, local.Month, local.Day, 0, 0, 0, DateTimeKind.Utc).Subtract(inventory.UTCOffset);



                    return (int) (m_timingService.TimeSince(startOfTomorrowInLocal).TotalDays + finishCounter2);
                
                case TimerType.CooldownExternal:
                case TimerType.CooldownInternal:
                    // Example: a duration of 120 with 500 s elapsed gives 4.
                    return (int) (m_timingService.TimeSince(m_timingService.GetDateTimeFromTimestamp(Data.StartTimeStamp))
                                                 .TotalSeconds / DurationInSeconds);
                case TimerType.Forever:
                    //this timer wont finish a second time
                    return 0;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
