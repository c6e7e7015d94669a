/*
 * Auto-battle request giving mission balancing id, flocker ids, difficulty, hotspot, coop partner
 * and map under protobuf tags 1 to 6.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.DTO;
    using System.Collections.Generic;

    [ProtoBuf.ProtoContractAttribute]
    public class ExecuteAutoBattleRequestDTO : TNTBaseRequest
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public string MissionBalancingId { get; set; }
        [ProtoBuf.ProtoMemberAttribute(2)]
        public List<int> FlockerUniqueIds { set { m_flockerUniqueIds = value; } get { return m_flockerUniqueIds; }}
        [ProtoBuf.ProtoMemberAttribute(3)]
        public int DifficultyLevel { get; set; }
        [ProtoBuf.ProtoMemberAttribute(4)]
        public int HotspotId { get; set; }
        /// <summary>
        /// Tag 5 holds the partner here, whereas WaveSetupRequestDTO puts CombatTemplate at 5 and
        /// its partner id at 7, so the two layouts differ.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5)]
        public string CoopPartner { get; set; }
        [ProtoBuf.ProtoMemberAttribute(6)]
        public string CombatMap { get; set; }
        
        /// <summary>
        /// Empty by default, so ids that were never assigned reach the list check as an empty list,
        /// not null.
        /// </summary>
        private List<int> m_flockerUniqueIds = new List<int>();

        override public bool Validate()
        {
            // HotspotId and CoopPartner go unchecked; DifficultyLevel is checked against bounds 0
            // and 3.
            return m_MissingArgumentCheckFactory.Create().CheckStringForNullOrEmpty(MissionBalancingId)
                                                         .CheckListForNullOrEmpty(FlockerUniqueIds)
                                                         .CheckValueInRange(DifficultyLevel, 0, 3)
                                                         .CheckStringForNullOrEmpty(CombatMap)
                                                         .Perform();
            
        }
    }
}
