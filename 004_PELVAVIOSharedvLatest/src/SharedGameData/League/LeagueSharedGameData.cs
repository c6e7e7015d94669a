/*
 * Wraps a league's balancing record and its persisted data object, and tracks the league's
 * lifetime through one run timer. For existing data, the constructors rebuild the timer from
 * Data.RunningTimer via SetupTimerGameDatas. For a new league, the timer is built from start and
 * end timestamps and written back into Data. The finish, remove, pause and time queries, and
 * ToString, all read that timer, so they need LeagueRunTimer to be set.
 */
namespace PELVAVIO.Shared.vLatest.SharedGameData.League
{
    using System;

    public class LeagueSharedGameData
    {
        /// <summary>
        /// Null until a constructor builds it, and it stays null when the data holds no running
        /// timer or no timer id can be chosen.
        /// </summary>
        public TimerSharedGameData LeagueRunTimer;

        private  Chimera.Library.Components.Interfaces.ILogger m_logger;
        PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData m_balancing;
        PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject m_data;
        public PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData Balancing
        {
            get
            {
                return this.m_balancing;
            }

            set
            {
                this.m_balancing = value;
            }
        }
        public PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject Data
        {
            get
            {
                return this.m_data;
            }

            set
            {
                this.m_data = value;
            }
        }
        public LeagueSharedGameData(
            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData balancing,
            PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject data,
            Chimera.Library.Components.Interfaces.ITimingService timingService,
            PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.IInventoryService inventoryService,
            Chimera.Library.Components.Interfaces.ILogger logger)
        {
            this.Balancing = balancing;
            this.Data = data;
            m_logger = logger;

            this.SetupTimerGameDatas(timingService, inventoryService);
        }


        public LeagueSharedGameData(string nameId, 
            PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject data, 
            Chimera.Library.Components.Interfaces.IBalancingDataProvider<PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData> leagueBalancingDataProvider,
            Chimera.Library.Components.Interfaces.ITimingService timingService,
            PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.IInventoryService inventoryService,
            Chimera.Library.Components.Interfaces.ILogger logger)
        {
            this.Balancing = leagueBalancingDataProvider.GetBalancingData(nameId);
            this.Data = data;
            m_logger = logger;

            this.SetupTimerGameDatas(timingService, inventoryService);
        }

        public LeagueSharedGameData(string nameId, string uniqueId, long startTime, long endTime, string runTimerId, 
            Chimera.Library.Components.Interfaces.IBalancingDataProvider<PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData> leagueBalancingDataProvider,
            Chimera.Library.Components.Interfaces.ITimingService timingService,
            PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.IInventoryService inventoryService,
            Chimera.Library.Components.Interfaces.ILogger logger)
        {
            m_logger = logger;
            this.Balancing = leagueBalancingDataProvider.GetBalancingData(nameId);

            // The new data object takes its NameId from the balancing record rather than from the
            // nameId argument.
            this.Data = new PELVAVIO.Shared.vLatest.SharedDataObjects.League.LeagueSharedDataObject()
            {
                NameId = this.Balancing.NameId,
                UniqueId = uniqueId,
            };

            string runTimerTemp;
            // An id from balancing wins; the runTimerId argument is used only when balancing
            // leaves it null or empty.
            if (!string.IsNullOrEmpty(this.Balancing.LeagueRunTimer))
                runTimerTemp = this.Balancing.LeagueRunTimer;
            else
                runTimerTemp = runTimerId;

            // With neither id available, the error is logged and construction ends early, leaving
            // LeagueRunTimer null and Data.RunningTimer unset.
            if (string.IsNullOrEmpty(runTimerTemp))
            {
                m_logger.Error(this.GetType(), "No run Timer is set for league: " + this.Balancing.NameId + " Balancing invalid!");
                return;
            }

            LeagueRunTimer = new TimerSharedGameData(runTimerTemp, string.Empty, startTime,inventoryService, timingService);
            // The duration is the whole seconds between the two timestamps, converted through the
            // timing service; an end one day after the start gives 86400. The int cast drops any
            // fractional second.
            LeagueRunTimer.SetDuration((int)(timingService.GetDateTimeFromTimestamp(endTime) - timingService.GetDateTimeFromTimestamp(startTime)).TotalSeconds);
            // Storing the timer's data in the league data lets SetupTimerGameDatas rebuild the
            // timer when this data object is later passed to the other constructors.
            this.Data.RunningTimer = LeagueRunTimer.Data;
        }

        /// <summary>
        /// Creates the timer only when none exists yet and the data object holds one, so repeated
        /// calls don't replace it; returns this for chaining.
        /// </summary>
        public LeagueSharedGameData SetupTimerGameDatas(Chimera.Library.Components.Interfaces.ITimingService timingService,PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.IInventoryService inventoryService)
        {
            if (LeagueRunTimer == null && this.Data.RunningTimer != null)
            {
                LeagueRunTimer = new TimerSharedGameData(this.Data.RunningTimer, inventoryService, timingService);
            }

            return this;
        }

        public bool IsLeagueFinished()
        {
            // Throws NullReferenceException if LeagueRunTimer was never set.
            return LeagueRunTimer.IsFinished(null);
        }

        /// <summary>
        /// A league is to be removed once its run timer has finished.
        /// </summary>
        public bool IsLeagueToRemove()
        {
            return this.IsLeagueFinished();
        }

        public bool IsLeagueOnPause()
        {
            return LeagueRunTimer.IsFinished(null);
        }

        public DateTime GetLeagueRemoveTime()
        {
            return LeagueRunTimer.GetFinishDateTime(null);
        }

        public DateTime GetLeagueFinishTime()
        {
            return LeagueRunTimer.GetFinishDateTime(null);
        }

        public DateTime GetLeaguePauseEndTime()
        {
            return LeagueRunTimer.GetFinishDateTime(null);
        }

        /// <summary>
        /// Returns the per-instance unique id, not the balancing NameId.
        /// </summary>
        public string GetLeagueIdentifier()
        {
            return this.Data.UniqueId;
        }

        public override String ToString()
        {
            // Needs both Balancing and LeagueRunTimer set, since every line after the header reads
            // one of them.
            System.Text.StringBuilder builder = new System.Text.StringBuilder("League Info:").AppendLine();

            builder.Append("League Balancing Id: ").Append(this.Balancing.NameId).AppendLine()
                .Append("League Unique Id: ").Append(this.Data.UniqueId).AppendLine()
                .Append("League Finish Time: ").Append(LeagueRunTimer.GetFinishDateTime(null)).AppendLine()
                .Append("Is League Finished: ").Append(this.IsLeagueFinished());

            return builder.ToString();
        }

    }
}
