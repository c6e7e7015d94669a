/*
 * Names one quest id as protobuf field 1. Validate checks that id with the base checker's
 * null-or-empty test and returns Perform's result.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SpawnQuestForcedRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public string QuestNameId { get; set; }

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(QuestNameId)
                .Perform();
        }
    }
}
