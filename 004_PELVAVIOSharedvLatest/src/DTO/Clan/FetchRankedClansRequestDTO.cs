/*
 * Request giving a ClanRankingFetchMethod and a FetchAmount.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class FetchRankedClansRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public ClanRankingFetchMethod FetchMethod { get; set; }

        [ProtoMember(2)]
        public int FetchAmount { get; set; }

        public override bool Validate()
        {
            // Only FetchAmount is checked, against the bounds 0 and 200. An absent amount
            // deserializes as 0, the lower bound itself, and FetchMethod is never checked.
            return m_MissingArgumentCheckFactory.Create()
                                                .CheckValueInRange<int>(FetchAmount, 0, 200)
                                                .Perform();
        }
    }
}
