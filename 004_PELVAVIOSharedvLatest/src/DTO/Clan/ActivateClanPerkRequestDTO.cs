/*
 * Request naming a clan by ClanId and a perk by PerkItemId, both serialized as protobuf strings.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class ActivateClanPerkRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public string ClanId{get;set;}

        [ProtoMember(2)]
        public string PerkItemId{get;set;}

        /// <summary>
        /// Both ids go through CheckStringForNullOrEmpty in one chain, and Perform gives a single
        /// result for the pair.
        /// </summary>
        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                                                .CheckStringForNullOrEmpty(ClanId)
                                                .CheckStringForNullOrEmpty(PerkItemId)
                                                .Perform();
        }
    }
}
