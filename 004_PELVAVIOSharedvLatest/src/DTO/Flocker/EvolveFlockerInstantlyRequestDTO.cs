using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Request transfer object for the evolve flocker instantly request
    /// </summary>
    [ProtoContract]
    public class EvolveFlockerInstantlyRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// The selected flocker ids.
        /// </summary>
        private List<int> m_selectedFlockerIds = new List<int>();

        /// <summary>
        /// Gets / sets the flocker ids to used for evolve this flocker.
        /// </summary>
        [ProtoMember(4)]
        public List<int> SelectedFlockerIds { 
            // The backing list starts empty, so reading before deserialization gives an empty list
            // instead of null.
            get { return m_selectedFlockerIds;}
            // Assigning null here replaces the pre-created empty list, and Validate then fails on
            // the null list.
            set { m_selectedFlockerIds = value;}
        }

        /// <summary>
        /// Unique id of the flocker.
        /// </summary>
        /// <value>The flock unique identifier.</value>
        [ProtoMember(1)]
        public int EvolvableFlockerUniqueId { get;  set;}

        /// <summary>
        /// The branch index of the evolve target
        /// </summary>
        /// <value>The index of the branch.</value>
        [ProtoMember(2)]
        public int BranchIndex { get;  set;}


        /// <summary>
        /// A boolean to make the evolving based on premium currency.
        /// </summary>
        /// <value><c>true</c> if by premium; otherwise, <c>false</c>.</value>
        [ProtoMember(3)]
        public bool ByPremium {get;set;}


        #region implemented abstract members of MxRFileSerializable

        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // The unique id must be at least 1, so the default 0 fails; the id list must be
            // non-null and hold at least one entry. Duplicate ids are not checked here.
            return m_MissingArgumentCheckFactory.Create()
                .CheckValueInRange(EvolvableFlockerUniqueId, 1, int.MaxValue)
                .CheckListForNullOrEmpty(SelectedFlockerIds)
                .Perform();
        }

        #endregion
    }
}
