/*
 * Holds a booster event's setup balancing, state and timer; state starts as NoEvent, and IsRunning
 * is true only for Running.
 */
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    public class BoosterEventStateSetup
    {
        public BoosterEventSetupBalancingData m_EventSetup;
        public EventState m_EventState = EventState.NoEvent;
        public TimerSharedGameData m_EventTimer;

        public bool IsRunning()
        {
            return m_EventState == EventState.Running;
        }
    }
}
