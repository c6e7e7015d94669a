using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
	[ProtoContract]
    public class EditClanDataRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public string NewClanDescription{get;set;}

        /// <summary>
        /// Join type is not validated; any enum value passes.
        /// </summary>
        [ProtoMember(2)]
        public ClanJoinType NewJoinType{get;set;}

        [ProtoMember(3)]
        public int NewJoinLevelRequirement {get;set;}

        [ProtoMember(4)]
        public ClanBanner NewBanner { get; set; }

        /// <summary>
        /// A banner must be present (the description may be empty); the join level requirement is
        /// limited to 0 to 1000, and 0 presumably means no requirement.
        /// </summary>
        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                                                .CheckObjectForNull(NewBanner)
                                                .CheckValueInRange<int>(NewJoinLevelRequirement, 0, 1000)
                                                .Perform();
        }
    }
}
