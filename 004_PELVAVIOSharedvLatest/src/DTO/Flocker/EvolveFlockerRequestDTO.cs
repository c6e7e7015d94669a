using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Request transfer object for the evolve flocker request
    /// </summary>
    [ProtoContract]
    public class EvolveFlockerRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Are we going to purchase the flockers for the cost premium currency.?
        /// </summary>
        [ProtoMember(1)]
        public bool ByPremium { get; set;}

        /// <summary>
        /// List of flocker ids which we want to use for fuse(evolve) the flockers.
        /// </summary>
        [ProtoMember(2)]
        public List<int> SelectedFlockerIds { get; set;}


        #region implemented abstract members of MxRFileSerializable

        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // Only the id list is checked: null or empty fails, and ByPremium is accepted either
            // way.
            return m_MissingArgumentCheckFactory.Create().CheckListForNullOrEmpty(SelectedFlockerIds).Perform();
        }
        #endregion
    }
}
