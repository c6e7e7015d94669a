/*
 * Response payload with a SetPlayerAvatarSharedDataObject under tag 1, which the SharedDataObject
 * override returns untyped through the base response.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class SetPlayerAvatarResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public SetPlayerAvatarSharedDataObject SetPlayerAvatarSharedData{ get; set; }


        public override object SharedDataObject { get { return SetPlayerAvatarSharedData; } }
    }
}
