/*
 * Request listing clan ids at tag 1, which Validate passes to CheckListForNullOrEmpty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class FetchSpecificClansRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        /// <summary>
        /// The list starts empty, so a new request is non-null before any ids are added. The setter
        /// still accepts null, which the list check also covers.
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
