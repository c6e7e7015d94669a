/*
 * Carries a SpawnScoutTargetHotspotsSharedDataObject as protobuf field 1 and returns it from the
 * SharedDataObject override, so code holding only the base response can still reach the payload.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SpawnScoutTargetHotspotsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public SpawnScoutTargetHotspotsSharedDataObject SpawnScoutTargetHotspotsSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return SpawnScoutTargetHotspotsSharedData; }
        }
    }
}
