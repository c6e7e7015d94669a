/*
 * Competitor fetch request sending two lists of competitor ids and an event setup balancing string
 * under tags 1 to 3.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using System.Collections.Generic;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class FetchEventCompetitorsRequestDTO : TNTBaseRequest
    {
        #region Interface for Protobuffer

        /// <summary>
        /// Neither id list has a default value or a check in Validate, so either may arrive null or
        /// empty.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public List<string> OwnCompetitorIds { get; set; }

        [ProtoBuf.ProtoMemberAttribute(2)]
        public List<string> OtherCompetitorIds { get; set; }

        [ProtoBuf.ProtoMemberAttribute(3)]
        public string EventSetupBalancingData { get; set; }

        #endregion Interface for Protobuffer

        #region Internals

        /// <summary>
        /// Only EventSetupBalancingData is checked, using a fresh chain whose Perform result is
        /// returned.
        /// </summary>
        override public bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create().CheckStringForNullOrEmpty(EventSetupBalancingData)
                                                                                    .Perform();
        }

        #endregion Internals
    }
}
