/*
 * Carries a scout target and the hotspot resolved for it as protobuf fields 1 and 2. Validate runs
 * the base class's missing-argument checker over both objects and returns what Perform returns.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class ResolveCollectibleRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public ScoutTargetSharedDataObject ScoutTarget { get; set; }

        [ProtoMember(2)]        
        public ScoutTargetHotspotSharedDataObject ResolvedHotspot { get; set; }

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckObjectForNull(ScoutTarget)
                .CheckObjectForNull(ResolvedHotspot)
                .Perform();
        }
    }
}
