using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Response transfer object for the start evolve flocker quest request
    /// </summary>
    [ProtoContract]
    public class StartEvolveFlockerQuestResponseDTO : TNTBaseResponse
    {
        #region implemented abstract members of TNTBaseResponse

        /// <summary>
        /// Gets / sets the start evolve flocker response shared data.
        /// </summary>
        [ProtoMember(1)]
        public StartEvolveFlockerQuestSharedDataObject StartEvolveFlockerQuestSharedData { get; set; }

        /// <summary>
        /// Gets the SharedData object
        /// </summary>
        public override object SharedDataObject
        {
            get
            {
                // Returns the start quest data as the untyped shared data, null when it was not
                // set.
                return StartEvolveFlockerQuestSharedData;
            }
        }

        #endregion
    }
}
