using System.IO;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.DTO.Event
{
    /// <summary>
    /// Request transfer object for the join event request
    /// </summary>
    [ProtoContract]
    public class JoinEventRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Gets / sets the name of the Event.
        /// </summary>
        [ProtoMember(1)]
        public string EventSetupBalancingData { get; set; }

        #region implemented abstract members of MxRFileSerializable

        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // The event setup string must be non-null and non-empty.
            return m_MissingArgumentCheckFactory.Create().CheckStringForNullOrEmpty(EventSetupBalancingData).Perform();
        }

        #endregion
    }
}
