using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    /// <summary>
    /// QuestTypeLimits is keyed by the same QuestType enum that QuestBalancingData.QuestType uses,
    /// so each quest's type selects its limit here.
    /// </summary>
    [ProtoContract]
    public class QuestLogBalancingData : IBalancingData
    {
        #region Properties
        /// <summary>
        /// Unique url name of this quest log type
        /// </summary>
        [ProtoMember(1)]
        public string NameId { get; set; }

        /// <summary>
        /// Collection with the limits of quest types
        /// </summary>
        [ProtoMember(2)]
        public Dictionary<QuestType, int> QuestTypeLimits { get; set; }
        #endregion
    }
}
