/*
 * Holds the shared state for one run of frequent-update jobs: a state object per job, an int
 * cursor that starts at 0, lists of player and clan ids to fetch, jobs kept apart as ignoring
 * timers, event and league setup strings, a news-refresh flag, and three competitor id lists.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;

namespace TNTServerLogic.vLatest
{
    public class ManagedFrequentUpdateJobManager
    {
        public List<ManagedFrequentUpdateJobStateObject> m_FrequentUpdateJobStates = new List<ManagedFrequentUpdateJobStateObject>();

        public List<string> m_UpdatePublicPlayerDatasToFetch = new List<string>();
        public List<string> m_ClanPublicDatasToFetch = new List<string>();

        public List<FrequentUpdateJob> m_IgnoreTimerFrequentUpdateJobs = new List<FrequentUpdateJob>();

        public int m_CurrentJobIndex = 0;

        public string m_EventSetupBalancing;
        public string m_LeagueSetupId;
        public string m_LeagueIdentifier;

        public bool m_RefreshNews;

        public List<string> m_OwnCompetitors = new List<string>();
        public List<string> m_OtherCompetiors = new List<string>();
        public List<string> m_LeagueCompetitors = new List<string>();


    }
}
