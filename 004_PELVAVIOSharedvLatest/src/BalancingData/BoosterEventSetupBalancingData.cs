/*
 * Configures a booster event for protobuf serialization with requirement tags, perk NameIds and
 * three long timestamps. The two string lists start empty through their backing fields, so readers
 * can iterate them without a null check unless a setter assigns null.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    using Chimera.Library.Components.Interfaces;
    using ProtoBuf;
    using System.Collections.Generic;

    [ProtoContract]
    public class BoosterEventSetupBalancingData : IBalancingData
    {
        public BoosterEventSetupBalancingData()
        {
        }

        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public List<string> RequirementTags
        {
            get
            {
                return this.m_requirementTags;
            }
            set
            {
                this.m_requirementTags = value;
            }
        }
        [ProtoMember(3)]
        public List<string> BoosterEventPerkNameIds
        {
            get
            {
                return this.m_boosterEventPerkNameIds;
            }
            set
            {
                this.m_boosterEventPerkNameIds = value;
            }
        }
        /// <summary>
        /// The teaser, start and end timestamps are plain longs; this class neither orders them nor
        /// fixes their unit, so any check belongs to the code that reads them.
        /// </summary>
        [ProtoMember(4)]
        public long BoosterEventTeaserStartTimeStamp { get; set; }
        [ProtoMember(5)]
        public long BoosterEventStartTimeStamp { get; set; }
        [ProtoMember(6)]
        public long BoosterEventEndTimeStamp { get; set; }

        private List<string> m_boosterEventPerkNameIds = new List<string>();
        private List<string> m_requirementTags = new List<string>();
    }


}
