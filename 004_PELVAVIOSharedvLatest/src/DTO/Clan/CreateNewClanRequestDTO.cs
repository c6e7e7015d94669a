using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class CreateNewClanRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Tags 1 to 5 identify these fields when serialized; keep them stable.
        /// </summary>
        [ProtoMember(1)]
        public string ClanName { get; set; }

        [ProtoMember(2)]
        public string ClanDescription { get; set; }

        [ProtoMember(3)]
        public ClanJoinType JoinType { get; set; }

        [ProtoMember(4)]
        public int JoinLevelRequirement { get; set; }

        [ProtoMember(5)]
        public ClanBanner Banner { get; set; }

        public override bool Validate()
        {
            // Rejects an empty name, a null Banner, or a level outside 0 to 1000; the description may
            // be empty (the client sends an untouched one so); whether the bounds are inclusive
            // depends on CheckValueInRange.
            return m_MissingArgumentCheckFactory.Create()
                                                .CheckStringForNullOrEmpty(ClanName)
                                                .CheckObjectForNull(Banner)
                                                .CheckValueInRange(JoinLevelRequirement, 0, 1000)
                                                .Perform();
        }
    }
}
