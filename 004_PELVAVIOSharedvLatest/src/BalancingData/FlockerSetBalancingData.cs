/*
 * Holds one flocker set as a protobuf-net contract: the ids of its member flockers, the ids of its
 * stacking and completion bonuses, and the localization and icon ids used to show it.
 */
using System.Collections.Generic;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class FlockerSetBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }
        /// <summary>
        /// Backed by a field set to an empty list, so Flockers is not null on a new or deserialized
        /// instance unless a caller assigns null.
        /// </summary>
        [ProtoMember(2)]
        public List<string> Flockers
        {
            get { return m_flockerList; }
            set { m_flockerList = value; }
        }
        [ProtoMember(3)]
        public string StackingBonus { get; set; }
        [ProtoMember(4)]
        public string CompletionBonus { get; set; }
        [ProtoMember(5)]
        public string NameLocaId { get; set; }
        [ProtoMember(6)]
        public string BonusLocaId { get; set; }
        [ProtoMember(7)]
        public string BonusDescLocaId { get; set; }
        [ProtoMember(8)]
        public string IconAssetId { get; set; }

        // Internals
        List<string> m_flockerList = new List<string>();
    };
}
