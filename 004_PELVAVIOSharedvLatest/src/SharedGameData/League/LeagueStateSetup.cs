/*
 * Holds the league status filled in by
 * LeagueEnvironmentSharedGameData.UpdateCurrentLeagueStateSetup. It keeps two sets of balancing
 * references, one for the current-or-next running schedule and one for the joined schedule. The
 * Current properties pick between them by state: joined states read the joined set, while NoLeague
 * and Running read the running set. Copy gives a separate instance that carries over every field.
 */
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.vLatest.SharedGameData.League
{
    public class LeagueStateSetup
    {
        public LeagueState m_LeagueState = LeagueState.NoLeague;
        public LeagueScheduleBalancingData m_RunningLeagueSchedule = null;
        public LeagueBalancingData m_RunningLeagueBalancing;
        public LeagueSetupBalancingData m_RunningLeagueSetupBalancing;

        public LeagueBalancingData m_JoinedLeagueBalancing;
        public LeagueSetupBalancingData m_JoinedLeagueSetupBalancing;
        public LeagueScheduleBalancingData m_JoinedScheduleBalancing;

        /// <summary>
        /// Null when neither a running nor a joined schedule resolved in the last update.
        /// </summary>
        public TimerSharedGameData m_LeagueTimer;

        public LeagueFinishState m_EventFinishState;

        public LeagueEnvironmentSharedGameData m_LeagueEnvironmentSharedGame;

        /// <summary>
        /// In JoinedFinished this still returns the joined schedule, not the upcoming one held in
        /// m_RunningLeagueSchedule.
        /// </summary>
        public LeagueScheduleBalancingData CurrentScheduleBalancing
        {
            get
            {
                return m_LeagueState == LeagueState.JoinedFinished || m_LeagueState == LeagueState.JoinedRunning
                    ? m_JoinedScheduleBalancing
                    : m_RunningLeagueSchedule;
            }
        }

        public LeagueSetupBalancingData CurrentLeagueSetupBalancing
        {
            get
            {
                return m_LeagueState == LeagueState.JoinedFinished || m_LeagueState == LeagueState.JoinedRunning
                    ? m_JoinedLeagueSetupBalancing
                    : m_RunningLeagueSetupBalancing;
            }
        }

        public LeagueBalancingData CurrentLeagueBalancing
        {
            get
            {
                return m_LeagueState == LeagueState.JoinedFinished || m_LeagueState == LeagueState.JoinedRunning
                    ? m_JoinedLeagueBalancing
                    : m_RunningLeagueBalancing;
            }
        }

        /// <summary>
        /// A joined league that has ended does not count as running, even if another schedule has
        /// started.
        /// </summary>
        public bool IsRunning()
        {
            return m_LeagueState == LeagueState.JoinedRunning || m_LeagueState == LeagueState.Running;
        }

        public LeagueStateSetup(LeagueEnvironmentSharedGameData leagueEnvironment)
        {
            m_LeagueEnvironmentSharedGame = leagueEnvironment;
        }

        public LeagueStateSetup Copy()
        {
            return new LeagueStateSetup(m_LeagueEnvironmentSharedGame)
            {
                m_LeagueState = m_LeagueState,
                m_EventFinishState = m_EventFinishState,
                m_JoinedLeagueBalancing = m_JoinedLeagueBalancing,
                m_RunningLeagueBalancing = m_RunningLeagueBalancing,
                m_JoinedLeagueSetupBalancing = m_JoinedLeagueSetupBalancing,
                m_JoinedScheduleBalancing = m_JoinedScheduleBalancing,
                m_RunningLeagueSchedule = m_RunningLeagueSchedule,
                m_RunningLeagueSetupBalancing = m_RunningLeagueSetupBalancing,
                m_LeagueTimer = m_LeagueTimer,
            };
        }
    }
}
