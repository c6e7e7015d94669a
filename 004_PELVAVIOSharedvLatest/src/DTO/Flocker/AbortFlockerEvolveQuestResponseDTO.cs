using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Response transfer object for the abort flocker evolve quest request
    /// </summary>
    [ProtoContract]
    public class AbortFlockerEvolveQuestResponseDTO : TNTBaseResponse
    {
        #region implemented abstract members of TNTBaseResponse

        /// <summary>
        /// Gets / sets the evolve flocker response shared data.
        /// </summary>
        [ProtoMember(1)]
        public EvolveFlockerResultSharedDataObject EvolveFlockerResultSharedData { get; set; }

        /// <summary>
        /// Gets the SharedData object
        /// </summary>
        public override object SharedDataObject
        {
            get
            {
                // Exposes the evolve result through the base type; it is null until the field is
                // set or deserialized.
                return EvolveFlockerResultSharedData;
            }
        }

        #endregion
    }
}
