/*
 * Protobuf-net response that carries the server time payload under tag 1 and also returns it,
 * untyped, through the base SharedDataObject property.
 */
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using ProtoBuf;

namespace PELVAVIO.Shared.DTO.Misc
{
    [ProtoContract]
    public class FetchServerTimeResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FetchServerTimeSharedDataObject FetchServerTimeSharedData { get; set; }

        /// <summary>
        /// Returns the same object as FetchServerTimeSharedData, so this is null when no payload
        /// was set or received.
        /// </summary>
        public override object SharedDataObject
        {
            get { return FetchServerTimeSharedData; }
        }
    }
}
