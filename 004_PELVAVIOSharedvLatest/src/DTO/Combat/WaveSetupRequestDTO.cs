/*
 * Wave setup request carrying mission balancing id, flocker ids, difficulty, hotspot, combat
 * template, map and coop partner id under protobuf tags 1 to 7.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.DTO;
    using System.Collections.Generic;

    [ProtoBuf.ProtoContractAttribute]
    public class WaveSetupRequestDTO : TNTBaseRequest
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public string MissionBalancingId { get; set; }
        [ProtoBuf.ProtoMemberAttribute(2)]
        public List<int> FlockerUniqueIds { set { m_flockerUniqueIds = value; } get { return m_flockerUniqueIds; } }
        [ProtoBuf.ProtoMemberAttribute(3)]
        public int DifficultyLevel { get; set; }
        [ProtoBuf.ProtoMemberAttribute(4)]
        public int HotspotId { get; set; }
        [ProtoBuf.ProtoMemberAttribute(5)]
        public string CombatTemplate { get; set; }
        [ProtoBuf.ProtoMemberAttribute(6)]
        public string CombatMap { get; set; }
        [ProtoBuf.ProtoMemberAttribute(7)]
        public string CoopPartnerId { get; set; }

        /// <summary>
        /// Initialised to an empty list, so a new instance holds no null here until something
        /// assigns one.
        /// </summary>
        private List<int> m_flockerUniqueIds = new List<int>();

        override public bool Validate()
        {
            // Same checks as the auto-battle request; HotspotId, CombatTemplate and CoopPartnerId
            // are left unchecked.
            return m_MissingArgumentCheckFactory.Create().CheckStringForNullOrEmpty(MissionBalancingId)
                                                 .CheckListForNullOrEmpty(FlockerUniqueIds)
                                                 .CheckValueInRange(DifficultyLevel, 0, 3)
                                                 .CheckStringForNullOrEmpty(CombatMap)
                                                 .Perform();
        }
    }
}
