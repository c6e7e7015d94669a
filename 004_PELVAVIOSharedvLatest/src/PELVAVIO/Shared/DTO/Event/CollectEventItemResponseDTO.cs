/*
 * Response to collecting an event item: a CollectEventItemSharedDataObject under protobuf tag 1,
 * exposed untyped through the SharedDataObject override and null when unset.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
    using PELVAVIO.Shared.vLatest.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class CollectEventItemResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public CollectEventItemSharedDataObject CollectEventItemSharedData { get; set; }
        override public object SharedDataObject { get { return CollectEventItemSharedData; } }
    }
}
