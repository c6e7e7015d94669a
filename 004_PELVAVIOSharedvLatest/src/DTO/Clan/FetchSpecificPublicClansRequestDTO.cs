/*
 * Request with the same shape as FetchSpecificClansRequestDTO: a list of clan ids at tag 1 that
 * Validate passes to CheckListForNullOrEmpty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class FetchSpecificPublicClansRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        /// <summary>
        /// The initializer gives each new instance an empty, non-null list, while the setter can
        /// still replace it with null.
        /// </summary>
        private List<string> m_clanIds = new List<string>();

        [ProtoMember(1)]
        public List<string> ClanIds
        {
            get { return m_clanIds; }
            set { m_clanIds = value; }
        }

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                                                .CheckListForNullOrEmpty(ClanIds)
                                                .Perform();
        }
    }
}
