/*
 * Protobuf-serialized request naming a clan and a join type; Validate runs the inherited
 * missing-argument chain on ClanId alone and returns its Perform result, leaving JoinType
 * unchecked.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract()]
    public class JoinClanRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        /// <summary>
        /// Tags 1 and 2 fix the wire layout that sender and receiver must share.
        /// </summary>
        [ProtoMember(1)]
        public string ClanId { get; set; }
        [ProtoMember(2)]
        public ClanJoinType JoinType { get; set; }

        public override bool Validate()
        {
            return (m_MissingArgumentCheckFactory.Create()
                                                    .CheckStringForNullOrEmpty(ClanId)
                                                    .Perform());
        }
    }
}
