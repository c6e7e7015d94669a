/*
 * Describes one combat wave as a protobuf message: its template id, participants, requirements,
 * entry filters, type, map node and path flag, with further waves nested through FollowUpWaves and
 * FromWave, so one wave can hold a tree of waves. CheckIfFiltersMatch decides whether a given
 * filter set satisfies the wave's entry filters.
 */
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
    [ProtoContract]
    public class WaveSharedDataObject : SharedDataBaseObject
    {
        private List<WaveSharedDataObject> m_followUpWaves = new List<WaveSharedDataObject>();
        private List<CombatParticipantSharedDataObject> m_participants = new List<CombatParticipantSharedDataObject>();
        private List<Requirement> m_requirements = new List<Requirement>();
        private List<string> m_entryFilters = new List<string>();

        [ProtoMember(1)]
        public string TemplateNameID { get; set; }
        [ProtoMember(2)]
        public List<CombatParticipantSharedDataObject> Participants
        {
            get { return m_participants; }
            set { m_participants = value; }
        }

        [ProtoMember(3)]
        public List<Requirement> Requirements
        {
            get { return m_requirements; }
            set { m_requirements = value; }
        }

        [ProtoMember(4)]
        public List<WaveSharedDataObject> FollowUpWaves
        {
            get { return m_followUpWaves; }
            set { m_followUpWaves = value; }
        }
        
        [ProtoMember(5)]
        public List<string> EntryFilters
        {
            get { return m_entryFilters; }
            set { m_entryFilters = value; }
        }

        [ProtoMember(6)]
        public WaveType WaveType { get; set; }

        [ProtoMember(7)]
        public int WaveCombatMapNodeID { get; set; }

        [ProtoMember(8)]
        public bool PathOnly { get; set; }
        
        [ProtoMember(9)]
        public WaveSharedDataObject FromWave { get; set; }

        /// <summary>
        /// Returns true only when every entry filter appears in filtersToCheck; extra filters there
        /// are ignored and an empty EntryFilters list always matches. Example: entry filters a and
        /// b checked against a, b, c give true; against a alone the method returns false on
        /// reaching b.
        /// </summary>
        public bool CheckIfFiltersMatch(List<string> filtersToCheck)
        {
            foreach (string filter in EntryFilters)
            {
                if (!filtersToCheck.Contains(filter))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Always Success, since this object carries no error state.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            return RESTResultEnum.Success;
        }
    }
}
