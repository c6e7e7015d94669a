/*
 * Holds a combat template row: participant entries, entry and exit filters, requirement wrappers,
 * a weight, wave type and power, start, end and last-hit dialog ids, battleground override filters
 * and per-template loot tables. Requirements has no ProtoMember and is derived from
 * RequirementWrappers on every read, so only the wrappers go over the wire.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class CombatTemplateBalancing : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public List<CombatParticipantBalancingEntry> CombatParticipants { get; set; }

        [ProtoMember(3)]
        public List<string> EntryFilters { get; set; }

        [ProtoMember(4)]
        public List<RequirementWrapper> RequirementWrappers { get; set; }

        [ProtoMember(5)]
        public float Weight { get; set; }

        [ProtoMember(6)]
        public List<string> ExitFilters { get; set; }

        [ProtoMember(7)]
        public WaveType WaveType { get; set; }

        [ProtoMember(8)]
        public int WavePower { get; set; }

        [ProtoMember(9)]
        public string StartDialogId { get; set; }

        [ProtoMember(10)]
        public string EndDialogId { get; set; }

        [ProtoMember(11)]
        public string LastHitDialogId { get; set; }

        [ProtoMember(12)]
        public List<string> BattlegroundOverrideFilterList { get; set; }

        [ProtoMember(13)]
        public List<LootDropTable> PerTemplateLootTable { get; set; }

        /// <summary>
        /// The requirement wrappers as requirements, built anew on each read (not serialized).
        /// Empty when the template has no wrappers.
        /// </summary>
        public List<Requirement> Requirements
        {
            get
            {
                // Each call builds a fresh list, so adding to or removing from the result leaves
                // RequirementWrappers unchanged.
                List<Requirement> requirements = new List<Requirement>();
                if (RequirementWrappers != null)
                {
                    foreach (RequirementWrapper wrapper in RequirementWrappers)
                    {
                        // Copies three fields one to one. For example, a wrapper with NameId "x"
                        // and Value 3 yields a Requirement with that NameId, that Value and the
                        // same RequirementType.
                        requirements.Add(new Requirement { RequirementType = wrapper.RequirementType, NameId = wrapper.NameId, Value = wrapper.Value });
                    }
                }
                return requirements;
            }
        }
    }
}
