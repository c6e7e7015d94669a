/*
 * Leave-clan response carrying a LeaveClanSharedDataObject as protobuf member 1, returned by the
 * SharedDataObject override so code holding only the base response type can reach it.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

    [ProtoBuf.ProtoContractAttribute]
    public class LeaveCurrentClanResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public LeaveClanSharedDataObject LeaveClanSharedData { get; set; }
        override public object SharedDataObject { get { return LeaveClanSharedData; } }
    }
}
