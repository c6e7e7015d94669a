/*
 * Kick response that returns an EditClanSharedDataObject under tag 1, the shared type used for
 * clan edits, and exposes it untyped through SharedDataObject.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

    [ProtoBuf.ProtoContractAttribute]
    public class KickMemberResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public EditClanSharedDataObject EditClanSharedData { get; set; }
        override public object SharedDataObject { get { return EditClanSharedData; } }
    }
}
