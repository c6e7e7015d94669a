using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Response transfer object for the evolve flocker instantly request
    /// </summary>
    [ProtoContract]
    public class EvolveFlockerInstantlyResponseDTO : TNTBaseResponse
    {
        #region implemented abstract members of TNTBaseResponse

        /// <summary>
        /// Gets / sets the evolve flocker response shared data.
        /// </summary>
        /// <value>The evolve flocker response shared data.</value>
        [ProtoMember(1)]
        public EvolveFlockerResultSharedDataObject EvolveFlockerResultSharedData { get; set; }

        /// <summary>
        /// Gets the SharedData object
        /// </summary>
        public override object SharedDataObject
        {
            get
            {
                // Returns the evolve result object as the untyped shared data, null if the server
                // sent none.
                return EvolveFlockerResultSharedData;
            }
        }

        #endregion
    }
}
