using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

namespace PELVAVIO.Shared.DTO.Event
{
    /// <summary>
    /// Response transfer object for the update clan event tasks request
    /// </summary>
    [ProtoContract]
    public class UpdateClanEventTasksResponseDTO : TNTBaseResponse
    {
        
        /// <summary>
        /// Gets / sets the fetch clan shared data.
        /// </summary>
        [ProtoMember(1)]
        public FetchClanSharedDataObject FetchClanSharedData { get; set;}


        #region implemented abstract members of TNTBaseResponse

        /// <summary>
        /// Gets the SharedData object
        /// </summary>
        public override object SharedDataObject
        {
            // Returns the same instance that is serialized as member 1, so a null
            // FetchClanSharedData yields null here rather than an empty object.
            get { return FetchClanSharedData; }
        }



        #endregion
    }
}
