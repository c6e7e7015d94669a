/*
 * Carries an UpgradeScoutLevelSharedDataObject as protobuf field 1 and returns that field, typed
 * as object, from the base response's SharedDataObject property.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class UpgradeScoutLevelResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public UpgradeScoutLevelSharedDataObject UpgradeScoutLevelSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return UpgradeScoutLevelSharedData; }
        }
    }
}
