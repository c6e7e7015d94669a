using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Request transfer object for the fuse flocker request
    /// </summary>
    [ProtoContract]
    public class FuseFlockersRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Unique id of the flocker.
        /// </summary>
        /// <value>The flock unique identifier.</value>
        [ProtoMember(1)]
        public int SourceFlockerId { get;  set;}

        /// <summary>
        /// target flock unique identifier.
        /// </summary>
        /// <value>The target unique identifier.</value>
        [ProtoMember(2)]
        public int TargetFlockerId {get;set;}

        /// <summary>
        /// Gets / sets the flocker ids to used for fuse.
        /// </summary>
        [ProtoMember(3)]
        public List<int> SelectedFlockerIds { get;  set;}


        #region implemented abstract members of MxRFileSerializable

        /// <summary>
        /// Validate this instance.
        /// </summary>
        public override bool Validate()
        {
            // Only the selected id list is checked; SourceFlockerId and TargetFlockerId pass even
            // at their default of 0.
            return m_MissingArgumentCheckFactory.Create()
                .CheckListForNullOrEmpty(SelectedFlockerIds)
                .Perform();
        }

		#endregion
	}
}
