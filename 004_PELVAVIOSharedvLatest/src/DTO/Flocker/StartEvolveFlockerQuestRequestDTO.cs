using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Request transfer object for the start evolve flocker quest request
    /// </summary>
    [ProtoContract]
    public class StartEvolveFlockerQuestRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Gets / sets unique id of the flocker.
        /// </summary>
        /// <value>The flock unique identifier.</value>
        [ProtoMember(1)]
        public int FlockerUniqueId { get;  set;}
        /// <summary>
        /// Gets / sets the index of the branch.
        /// </summary>
        /// <value>The index of the branch.</value>
        [ProtoMember(2)]
        public int BranchIndex { get;  set;}


        #region implemented abstract members of MxRFileSerializable

        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // Always passes, so a FlockerUniqueId or BranchIndex left at 0 is still sent.
            return true;
        }
        #endregion
    }
}
