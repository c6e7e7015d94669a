/*
 * Spawn response returning a SpawnEventItemsSharedDataObject under protobuf tag 1, which the
 * SharedDataObject override exposes as object for base-typed code.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
    using PELVAVIO.Shared.vLatest.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class SpawnEventItemsResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public SpawnEventItemsSharedDataObject SpawnEventItemsSharedData { get; set; }
        override public object SharedDataObject { get { return SpawnEventItemsSharedData; } }
    }
}
