using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Response transfer object for the fuse flocker request
    /// </summary>
    [ProtoContract]
    public class FuseFlockersResponseDTO : TNTBaseResponse
    {
        #region implemented abstract members of TNTBaseResponse

        /// <summary>
        /// Gets / sets the fuse flocker response shared data.
        /// </summary>
        /// <value>The fuse flocker response shared data.</value>
        [ProtoMember(1)]
        public FuseFlockerResultSharedDataObject FuseFlockerResultSharedData { get; set; }

        /// <summary>
        /// Gets the SharedData object
        /// </summary>
        public override object SharedDataObject
        {
            get
            {
                // Returns the fuse result as the untyped shared data, null when member 1 was
                // absent.
                return FuseFlockerResultSharedData;
            }
        }

        #endregion
	}
}
