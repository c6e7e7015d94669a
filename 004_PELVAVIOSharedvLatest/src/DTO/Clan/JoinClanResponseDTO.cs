/*
 * Join-clan response carrying a JoinClanSharedDataObject as protobuf field 1; the SharedDataObject
 * override returns that property, so it is null until the field is set.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

    [ProtoBuf.ProtoContractAttribute]
    public class JoinClanResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public JoinClanSharedDataObject JoinClanSharedData { get; set; }
        override public object SharedDataObject { get { return JoinClanSharedData; } }
    }
}
