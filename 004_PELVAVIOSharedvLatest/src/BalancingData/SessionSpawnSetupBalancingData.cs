/*
 * Describes one session spawn setup as a protobuf contract: an id, three string lists of session
 * slot names grouped by random, event and story marker, an iteration count, and a list of setup
 * requirements. Only the requirements list has a text entry point:
 * DeserializeSessionSetupRequirementsFromString passes the string to RequirementSerializerHelper
 * and returns its result unchanged, leaving it to the caller to assign it.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    /// <summary>
    /// This class is just a data class that holds important game balancing values. 
    /// refer to member variables for info on what is used for what.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class SessionSpawnSetupBalancingData : IBalancingData
    {
        #region Serialized members



        private string m_nameId;
        /// <summary>
        /// A plain int with no range check here, so zero or a negative value is stored as given.
        /// </summary>
        private int m_amountOfSessionSlotIterations;

    

        /// <summary>
        /// Tags 1 to 6 identify these members on the wire, so keep them stable when adding or
        /// reordering properties.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public string NameId { get => m_nameId; set => m_nameId = value; }

        [ProtoBuf.ProtoMember(2)]
        public List<string> RandomMarkerSessionSlots { get { return m_randomMarkerSessionSlots; } set { m_randomMarkerSessionSlots = value; } }
        [ProtoBuf.ProtoMember(3)]
        public List<string> EventMarkerSessionSlots { get { return m_eventMarkerSessionSlots; } set { m_eventMarkerSessionSlots = value; } }
        [ProtoBuf.ProtoMember(4)]
        public List<string> StoryMarkerSessionSlots { get { return m_storyMarkerSessionSlots; } set { m_storyMarkerSessionSlots = value; } }
        /// <summary>
        /// Defines how often SessionSpawnRules may be added.
        /// </summary>
        [ProtoBuf.ProtoMember(5)]
        public int AmountOfSessionSlotIterations { get => m_amountOfSessionSlotIterations; set => m_amountOfSessionSlotIterations = value; }
        [ProtoBuf.ProtoMember(6)]
        public List<Requirement> SessionSetupRequirements { get { return m_sessionSetupRequirements; } set { m_sessionSetupRequirements = value; } }


        #endregion
        #region Serialized Object managing functions

        public List<Requirement> DeserializeSessionSetupRequirementsFromString(string serialized)
        {
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }

        #endregion

        /// <summary>
        /// The slot lists start empty and their setters replace the whole list, so code still
        /// holding the old list does not see a newly assigned one.
        /// </summary>
        private List<string> m_randomMarkerSessionSlots = new List<string>();
        private List<string> m_eventMarkerSessionSlots = new List<string>();
        private List<string> m_storyMarkerSessionSlots = new List<string>();
        private List<Requirement> m_sessionSetupRequirements = new List<Requirement>();
    }
}
