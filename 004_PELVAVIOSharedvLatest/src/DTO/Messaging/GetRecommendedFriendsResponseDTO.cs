/*
 * Response payload with a FetchFriendsSharedDataObject under tag 1, exposed untyped by the
 * SharedDataObject override; GetSpecificFriendsResponseDTO uses the same payload type.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class GetRecommendedFriendsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FetchFriendsSharedDataObject FetchFriendsSharedData{ get; set; }

        public override object SharedDataObject { get { return FetchFriendsSharedData; } }
    }
}
