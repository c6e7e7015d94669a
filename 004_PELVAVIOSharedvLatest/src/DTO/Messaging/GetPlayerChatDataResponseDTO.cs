/*
 * Response payload with a PlayerChatInfoSharedDataObject under tag 1, returned as-is, typed as
 * object, by the SharedDataObject override.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class GetPlayerChatDataResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public PlayerChatInfoSharedDataObject PlayerChatInfo{ get; set; }
        

         public override object SharedDataObject { get { return PlayerChatInfo; } }
     }
}
