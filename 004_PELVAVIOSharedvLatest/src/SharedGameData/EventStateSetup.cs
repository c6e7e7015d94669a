/*
 * Bundles an event's balancing, setup, state, timer, asset completion and finish state; state
 * starts as NoEvent, and IsRunning counts both JoinedRunning and Running, unlike the booster
 * variant.
 */
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    public class EventStateSetup
    {
        public EventBalancingData m_EventBalanicng;
        public EventSetupBalancingData m_EventSetup;
        public EventState m_EventState = EventState.NoEvent;       
        public TimerSharedGameData m_EventTimer;
        public AssetCompletionState m_AssetCompletionState;
        public EventFinishState m_EventFinishState;

        public bool IsRunning()
        {
            return m_EventState == EventState.JoinedRunning || m_EventState == EventState.Running;
        }
    }    
}
