/*
 * Response payload returning a GenericSharedDataObject under tag 1, which the SharedDataObject
 * override exposes unchanged as an object.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class RemoveAcceptedFriendsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public GenericSharedDataObject GenericSharedData{ get; set; }

        public override object SharedDataObject { get { return GenericSharedData; } }
    }
}
