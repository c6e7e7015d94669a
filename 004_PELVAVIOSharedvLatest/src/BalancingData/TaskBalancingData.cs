/*
 * Holds a task definition as a protobuf-net contract: its target type, filter and amount, a filter
 * rule, loot, difficulty, and requirements for skipping and spawning the task. The Deserialize
 * methods hand config strings to shared serializer helpers and only return the parsed list.
 * Assigning that list to TaskLoot, SkipTaskRequirements, QuestDependentLootAdjustments or
 * SpawnRequirements is left to the caller. Skip and spawn requirements share one helper and one
 * string format.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class TaskBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string LocaId { get; set; }
        [ProtoMember(3)]
        public string AssetId { get; set; }
        [ProtoMember(4)]
        public TargetType TargetType { get; set; }
        [ProtoMember(5)]
        public string TargetFilter { get; set; }
        [ProtoMember(6)]
        public int TargetAmount { get; set; }
        [ProtoMember(7)]
        public FilterRule AppliedFilterRule { get; set; }
        /// <summary>
        /// TaskLoot and SkipTaskRequirements have no initialiser, so they are null on a new
        /// instance and after deserializing data that has no entries for them.
        /// </summary>
        [ProtoMember(8)]
        public List<LootDropTable> TaskLoot { get; set; }
        [ProtoMember(9)]
        public TaskDifficulty TriggerDifficulty { get; set; }
        [ProtoMember(10)]
        public List<Requirement> SkipTaskRequirements { get; set; }
        [ProtoMember(11)]
        public int DailyBonusType { get; set; }
        [ProtoMember(12)]
        public int StartAmount { get; set; }

        /// <summary>
        /// Backed by a field set to an empty list, so unlike TaskLoot this list is not null unless
        /// a caller assigns null. The same holds for SpawnRequirements.
        /// </summary>
        [ProtoMember(13)]
        public List<QuestDependentLootAdjustments> QuestDependentLootAdjustments
        {
            get { return m_questDependentLootAdjustments; }
            set { m_questDependentLootAdjustments = value; }
        }

        [ProtoMember(14)]
        public List<Requirement> SpawnRequirements
        {
            get { return m_spawnRequirements; }
            set { m_spawnRequirements = value; }
        }
        
        /// <summary>
        /// The wire layout is fixed by tag numbers, not by the order of declaration, so any new
        /// member needs a tag number that no other member uses.
        /// </summary>
        [ProtoMember(15)]
        public int AmountOffset { get; set; }

        private List<QuestDependentLootAdjustments> m_questDependentLootAdjustments = new List<QuestDependentLootAdjustments>();

        private List<Requirement> m_spawnRequirements = new List<Requirement>();


        /// <summary>
        /// format entries:
        /// "lootId,lootWeight"
        /// "lootId,lootWeight;lootId,lootWeight"
        /// </summary>
        public List<LootDropTable> DeserializeTaskLootFromString(string serialized)
        {
            return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }

        /// <summary>
        /// format entries:
        /// requirementId,comparerId,value
        /// requirementId,comparerId,value;requirementId,comparerId,value
        /// </summary>
        public List<Requirement> DeserializeSkipTaskRequirementsFromString(string serialized)
        {
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }

        /// <summary>
        /// Passes the string straight to the adjustments helper, so that helper alone defines which
        /// layout is accepted, not the loot or requirement formats described here.
        /// </summary>
        public List<QuestDependentLootAdjustments> DeserializeQuestDependentLootAdjustmentsFromString(string serialized)
        {
            return QuestDependentLootAdjustmentsSerializerHelper.DeserializeQuestDependentLootAdjustmentsFromString(serialized);
        }

        /// <summary>
        /// format entries:
        /// requirementId,comparerId,value
        /// requirementId,comparerId,value;requirementId,comparerId,value
        /// </summary>
        public List<Requirement> DeserializeSpawnRequirementsFromString(string serialized)
        {
            return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }
    }
}
