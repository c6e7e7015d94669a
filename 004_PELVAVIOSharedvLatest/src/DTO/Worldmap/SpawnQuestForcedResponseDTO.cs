/*
 * Holds a GenericSharedDataObject as protobuf field 1. The SharedDataObject override hands back
 * that same field, typed as object.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SpawnQuestForcedResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public GenericSharedDataObject GenericSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return GenericSharedData; }
        }
    }
}
