using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

namespace PELVAVIO.Shared.DTO.Event
{
    /// <summary>
    /// Response transfer object for the join event request
    /// </summary>
    [ProtoContract]
    public class JoinEventResponseDTO : TNTBaseResponse
    {

        /// <summary>
        /// Gets /sets the shared data of the join event response
        /// </summary>
        [ProtoMember(1)]
        public JoinEventSharedDataObject JoinEventSharedData { get; set; }


        #region implemented abstract members of TNTBaseResponse

        /// <summary>
        /// Gets the SharedData object
        /// </summary>
        public override object SharedDataObject
        {
            // Returns the join event data as the untyped shared data, null if it was not set.
            get { return JoinEventSharedData; }
        }



        #endregion
    }
}
