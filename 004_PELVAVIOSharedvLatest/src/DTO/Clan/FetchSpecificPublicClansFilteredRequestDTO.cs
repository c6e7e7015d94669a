/*
 * Protobuf-serialized request pairing a clan search rule with a filter string; Validate hands only
 * Filter to the inherited missing-argument check chain, so SearchFilterRule is never checked.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract()]
    public class FetchSpecificPublicClansFilteredRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        /// <summary>
        /// The ProtoMember numbers are the wire identity of each field, so renumbering them breaks
        /// reading of messages already serialized.
        /// </summary>
        [ProtoMember(1)]
        public ClanSearchFilterRule SearchFilterRule { get; set; }
        [ProtoMember(2)]
        public string Filter { get; set; }

        public override bool Validate()
        {
            return (m_MissingArgumentCheckFactory.Create()
                                                    .CheckStringForNullOrEmpty(Filter)
                                                    .Perform());
        }
    }
}
