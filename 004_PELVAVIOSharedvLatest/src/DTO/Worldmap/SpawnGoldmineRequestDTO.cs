/*
 * Sends one goldmine name as protobuf field 1. Validate runs the base checker's null-or-empty test
 * on it and returns the Perform result.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SpawnGoldmineRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public string GoldmineName { get; set; }

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(GoldmineName)
                .Perform();
        }
    }
}
