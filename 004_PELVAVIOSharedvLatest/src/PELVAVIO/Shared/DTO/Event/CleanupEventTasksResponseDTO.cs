/*
 * Cleanup response that returns the same FetchEventTasksFromRunningEventSharedDataObject type as
 * the running-event task fetch response, under tag 1, so both replies can be read the same way;
 * SharedDataObject returns it.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
    using PELVAVIO.Shared.vLatest.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class CleanupEventTasksResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public FetchEventTasksFromRunningEventSharedDataObject FetchEventTasksFromRunningEventSharedData { get; set; }
        override public object SharedDataObject { get { return FetchEventTasksFromRunningEventSharedData; } }
    }
}
