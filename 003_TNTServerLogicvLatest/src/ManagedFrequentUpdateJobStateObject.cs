/*
 * Tracks one frequent-update job: the job, its timer id and an importance flag from the
 * constructor, plus a result object, error text and finish state; the constructor leaves the
 * result and error null and the finish state NotExecuted.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;

namespace TNTServerLogic.vLatest
{
    public class ManagedFrequentUpdateJobStateObject
    {
        public FrequentUpdateJob m_Job;
        public SharedDataBaseObject m_SharedDataBaseObject;
        public bool m_Important;
        public string m_Error;
        public string m_TimerId;

        public ManagedFrequentUpdateJobFinishState m_ManagedFrequentUpdateJobFinishState = ManagedFrequentUpdateJobFinishState.NotExecuted;

        public ManagedFrequentUpdateJobStateObject(FrequentUpdateJob job,string timerId,bool important)
        {
            m_TimerId = timerId;
            m_Job = job;
            m_Important = important;
        }
    }
}
