/*
 * Finish-event response carrying a FinishEventSharedDataObject under tag 1 and surfacing it
 * through the SharedDataObject override; the value is null if the sender left it unset.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
    using PELVAVIO.Shared.vLatest.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class FinishEventResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public FinishEventSharedDataObject FinishEventSharedData { get; set; }
        override public object SharedDataObject { get { return FinishEventSharedData; } }
    }
}
