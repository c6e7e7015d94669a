/*
 * Response payload carrying a FetchFriendsSharedDataObject under tag 1, the same type
 * GetRecommendedFriendsResponseDTO uses; SharedDataObject returns it untyped.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class GetSpecificFriendsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FetchFriendsSharedDataObject FetchFriendsSharedData { get; set; }

        public override object SharedDataObject { get { return FetchFriendsSharedData; } }
    }
}
