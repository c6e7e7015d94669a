/*
 * Request payload sending a QuestSharedDataObject and a TaskSharedDataObject, each checked for
 * null in Validate.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;
    using PELVAVIO.Shared.vLatest.SharedDataObjects;

    [ProtoContract]
    public class ClaimTaskRewardRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public QuestSharedDataObject Quest { get; set; }

        [ProtoMember(2)]
        public TaskSharedDataObject Task { get; set; }

        /// <summary>
        /// Only null is checked here; the contents of Quest and Task are not inspected.
        /// </summary>
        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckObjectForNull(Quest)
                .CheckObjectForNull(Task)
                .Perform();
        }
    }
}
