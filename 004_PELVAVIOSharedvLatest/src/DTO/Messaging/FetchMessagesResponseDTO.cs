/*
 * Response with fetched messages as read-message shared data, the same type
 * ReadMessagesResponseDTO uses; SharedDataObject returns it untyped.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    [ProtoContract]
    public class FetchMessagesResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public ReadMessageSharedDataObject ReadMessageSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return ReadMessageSharedData; }
        }
    }
}
