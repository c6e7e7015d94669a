using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Request transfer object for the abort flocker evolve quest request
    /// </summary>
    [ProtoContract]
    public class AbortFlockerEvolveQuestRequestDTO : TNTBaseRequest
    {
        #region implemented abstract members of MxRFileSerializable

        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // The request carries no fields of its own, so there is nothing to check and it always
            // passes.
            return true;
        }
        #endregion
    }
}
