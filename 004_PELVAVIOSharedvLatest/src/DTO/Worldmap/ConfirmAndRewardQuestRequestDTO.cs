/*
 * Request payload carrying one QuestSharedDataObject; Validate checks only that Quest is not null
 * and does not inspect its fields.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;
    using PELVAVIO.Shared.vLatest.SharedDataObjects;

    [ProtoContract]
    public class ConfirmAndRewardQuestRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public QuestSharedDataObject Quest { get; set; }

        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckObjectForNull(Quest)
                .Perform();
        }
    }
}
