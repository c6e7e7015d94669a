/*
 * Sends one scout target as protobuf field 1. Validate runs the base class's null check on it
 * through the missing-argument checker and returns the Perform result.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SpawnScoutTargetHotspotsRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public ScoutTargetSharedDataObject ScoutTarget { get; set; }

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckObjectForNull(ScoutTarget)
                .Perform();
        }
    }
}
