/*
 * Holds a SpawnScoutTargetsSharedDataObject as protobuf field 1. SharedDataObject returns that
 * same reference as object for code working with the base response type.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SpawnScoutTargetsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public SpawnScoutTargetsSharedDataObject SpawnScoutTargetsSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return SpawnScoutTargetsSharedData; }
        }
    }
}
