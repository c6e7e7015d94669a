/*
 * Response holding the fetched friends as shared data at tag 1; SharedDataObject returns it as
 * object, or null if it was not set.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    [ProtoContract]
    public class GetAcceptedFriendsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FetchFriendsSharedDataObject FetchFriendsSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FetchFriendsSharedData; }
        }
    }
}
