/*
 * Request payload bundling a news-refresh flag, an EventSetupBalancing string, league setup and
 * identifier strings, three competitor ID lists and a list of FrequentUpdateJob values named
 * IgnoreTimerFrequentUpdateJobs. Validate returns true unconditionally, so none of these fields is
 * checked.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;

    [ProtoContract]
    public class ManagedFrequentUpdateRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public bool RefreshNews { get; set; }

        [ProtoMember(2)]
        public string EventSetupBalancing { get; set; }

        [ProtoMember(3)]
        public List<string> OwnCompetitors
        {
            get { return m_ownCompetitors; }
            set { m_ownCompetitors = value; }
        }

        /// <summary>
        /// OtherCompetiors and its field keep this spelling; serialization uses tag 4 rather than
        /// the name, so renaming the property would not change the wire format.
        /// </summary>
        [ProtoMember(4)]
        public List<string> OtherCompetiors
        {
            get { return m_otherCompetiors; }
            set { m_otherCompetiors = value; }
        }

        [ProtoMember(5)]
        public string LeagueSetupId { get; set; }

        [ProtoMember(6)]
        public string LeagueIdentifier { get; set; }

        [ProtoMember(7)]
        public List<string> LeagueCompetitors
        {
            get { return m_leagueCompetitors; }
            set { m_leagueCompetitors = value; }
        }

        [ProtoMember(8)]
        public List<FrequentUpdateJob> IgnoreTimerFrequentUpdateJobs
        {
            get { return m_ignoreTimerFrequentUpdateJobs; }
            set { m_ignoreTimerFrequentUpdateJobs = value; }
        }

        /// <summary>
        /// All four lists start empty through these initializers, so a new instance holds no null
        /// list unless a setter assigns null.
        /// </summary>
        private List<string> m_ownCompetitors = new List<string>();
        private List<string> m_otherCompetiors = new List<string>();
        private List<string> m_leagueCompetitors = new List<string>();

        private List<FrequentUpdateJob> m_ignoreTimerFrequentUpdateJobs = new List<FrequentUpdateJob>();

        public override bool Validate()
        {
            return true;
        }
    }
}
