/*
 * Carries a SpawnCampaignSharedDataObject as protobuf field 1 and exposes that same reference as
 * an object through the base response's SharedDataObject property.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SpawnCampaignResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public SpawnCampaignSharedDataObject SpawnCampaignSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return SpawnCampaignSharedData; }
        }
    }
}
