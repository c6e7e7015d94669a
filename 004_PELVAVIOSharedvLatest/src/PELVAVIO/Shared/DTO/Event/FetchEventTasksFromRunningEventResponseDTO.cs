namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
    using PELVAVIO.Shared.vLatest.DTO;

    /// <summary>
    /// For the client to receive a list of available weekswitch tasks for a running event
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class FetchEventTasksFromRunningEventResponseDTO : TNTBaseResponse
    {
        /// <summary>
        /// Tag 1; the same type is returned by CleanupEventTasksResponseDTO.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public FetchEventTasksFromRunningEventSharedDataObject FetchEventTasksFromRunningEventSharedData { get; set; }
        override public object SharedDataObject { get { return FetchEventTasksFromRunningEventSharedData; } }
    }
}
