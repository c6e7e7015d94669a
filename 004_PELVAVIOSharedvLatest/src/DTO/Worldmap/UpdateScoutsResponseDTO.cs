/*
 * Wraps an UpdateScoutsSharedDataObject as protobuf field 1 and exposes it untyped through the
 * base response's SharedDataObject override, returning the stored field as is.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class UpdateScoutsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public UpdateScoutsSharedDataObject UpdateScoutsSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return UpdateScoutsSharedData; }
        }
    }
}
