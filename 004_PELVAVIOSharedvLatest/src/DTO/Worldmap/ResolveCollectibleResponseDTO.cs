/*
 * Wraps a ResolveCollectibleSharedDataObject as protobuf field 1 and hands the same instance back,
 * typed as object, through the base response's SharedDataObject override.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class ResolveCollectibleResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public ResolveCollectibleSharedDataObject ResolveCollectibleSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return ResolveCollectibleSharedData; }
        }
    }
}
