/*
 * Finish-event request identifying the event setup by one balancing string, serialized as protobuf
 * member 1.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class FinishEventRequestDTO : TNTBaseRequest
    {
        #region Interface for ProtoBuffer

        [ProtoBuf.ProtoMemberAttribute(1)]
        public string EventSetupBalancingData { get; set; }

        #endregion Interface for ProtoBuffer

        #region Separated

                /// <summary>
                /// Runs a single null-or-empty check on EventSetupBalancingData through a new check
                /// chain and returns Perform's verdict.
                /// </summary>
                override public bool Validate()
        {          
            return m_MissingArgumentCheckFactory.Create().CheckStringForNullOrEmpty(EventSetupBalancingData)
                                                                                  .Perform();
        }

        #endregion Separated
    }
}
