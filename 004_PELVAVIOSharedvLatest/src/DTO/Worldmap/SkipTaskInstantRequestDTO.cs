/*
 * Names a quest and one of its tasks by string id, as protobuf fields 1 and 2. Validate runs the
 * base class's null-or-empty string check on both ids and returns the Perform result.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SkipTaskInstantRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public string QuestNameId { get; set; }

        [ProtoMember(2)]
        public string TaskNameId { get; set; }

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(QuestNameId)
                .CheckStringForNullOrEmpty(TaskNameId)
                .Perform();
        }
    }
}
