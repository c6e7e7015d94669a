using System.Collections.Generic;
using PELVAVIO.Shared.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.League
{
    [ProtoContract]
    public class GetCompetitorsRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public List<string> CompetitorIds { get; set; }

        [ProtoMember(2)]
        public string LeagueIdentifier { get; set; }

        [ProtoMember(3)]
        public string LeagueSetupId { get; set; }

        /// <summary>
        /// The league setup must be named; the id lists may be empty.
        /// </summary>
        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(LeagueSetupId)
                .Perform();
        }
    }
}
