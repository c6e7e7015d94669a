/*
 * Request payload naming a finished tutorial by TutorialId.
 */
namespace PELVAVIO.Shared.vLatest.DTO
{
    using global::System.Collections.Generic;   
    using PELVAVIO.Shared.DTO;
    using global::ProtoBuf;

    [ProtoContract]
    public class FinishTutorialRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public string TutorialId { get; set; }


        /// <summary>
        /// Builds a check chain from the inherited factory, adds a null-or-empty string check on
        /// TutorialId and returns the chain's Perform result.
        /// </summary>
        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(TutorialId)
                .Perform();
        }
    }
}
