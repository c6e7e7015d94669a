using System.Xml.Serialization;
using PELVAVIO.Shared.vLatest.Generic;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    /// <summary>
    /// This class is just a data class that holds important game balancing values. 
    /// refer to member variables for info on what is used for what.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class MoveableBalancingData : PigBalancingData
    {
        #region Serialized members

       
        /// <summary>
        /// Always reads true and discards writes, so any stored or configured value for member 14
        /// has no effect.
        /// </summary>
        [ProtoBuf.ProtoMember(14)]
        public bool IgnoreFinishCondition { get => true; set { } }


        #endregion
    }
}
