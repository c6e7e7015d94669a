/*
 * Describes a combat background as a serialized row under tags 1 to 10: a filter, show and
 * download requirement lists, asset and asset provider ids, a fallback battleground name, looping
 * and one-shot sound lists and a music id.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class CombatBackgroundBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public string Filter { get; set; }

        /// <summary>
        /// This list is kept apart from DownloadRequirements at tag 7, so showing and downloading
        /// each get their own requirement list.
        /// </summary>
        [ProtoMember(3)]
        public List<Requirement> ShowRequirements { get; set; }

        [ProtoMember(4)]
        public string AssetId { get; set; }

        [ProtoMember(5)]
        public string AssetProviderId { get; set; }

        [ProtoMember(6)]
        public string FallbackBattleground { get; set; }

        [ProtoMember(7)]
        public List<Requirement> DownloadRequirements { get; set; }

        [ProtoMember(8)]
        public List<string> LoopingSounds { get; set; }

        [ProtoMember(9)]
        public List<string> OneShotSounds { get; set; }

        [ProtoMember(10)]
        public string Music { get; set; }
    }
}
