/*
 * Holds one quest-dependent loot rule (spawn object type, filter id, filter rule, loot table id
 * and a textual uniqueness flag) and parses lists of them from text. The text is a series of
 * ';'-separated records with line breaks removed. Each record has four or five comma fields, and
 * empty records or those with fewer than four fields are dropped.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class QuestDependentLootAdjustments
    {
        [ProtoMember(1)]
        public QuestSpawnObjectType SpawnObjectType { get; set; }

        [ProtoMember(2)]
        public string FilterId { get; set; }

        [ProtoMember(3)]
        public FilterRule FileRule { get; set; }

        [ProtoMember(4)]
        public string LootTableId { get; set; }

        /// <summary>
        /// Kept as text, not bool: the parser stores "false" when a record has no fifth field and
        /// otherwise copies that field unchecked.
        /// </summary>
        [ProtoMember(5)]
        public string IsUnique { get; set; }
    }

    public class QuestDependentLootAdjustmentsSerializerHelper
    {
        /// <summary>
        /// A null input throws at Replace. Each ';' piece goes to the single-record parser, and
        /// null results are skipped.
        /// </summary>
        public static List<QuestDependentLootAdjustments> DeserializeQuestDependentLootAdjustmentsFromString(string serialized)
        {
            List<QuestDependentLootAdjustments> deserializedAdjustments = new List<QuestDependentLootAdjustments>();
            serialized = serialized.Replace("\r", "").Replace("\n", "");

            string[] subEntries = serialized.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < subEntries.Length; index++)
            {
                string subEntry = subEntries[index];
                QuestDependentLootAdjustments adjustment = DeserializeSingleQuestDependentLootAdjustmentsFromString(subEntry);
                if (adjustment == null)
                    continue;

                deserializedAdjustments.Add(adjustment);
            }
            return deserializedAdjustments;
        }

        public static QuestDependentLootAdjustments DeserializeSingleQuestDependentLootAdjustmentsFromString(string serialized)
        {
            if (string.IsNullOrEmpty(serialized) == true)
                return null;

            QuestDependentLootAdjustments adjustment = new QuestDependentLootAdjustments();
            // Empty comma fields are discarded, so later values shift left. With exactly four
            // fields IsUnique defaults to "false", and anything past the fifth field is ignored.
            string[] args = serialized.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length < 4)
                return null;

            // Enum names match in any case; an unknown name throws instead of returning null.
            adjustment.SpawnObjectType = (QuestSpawnObjectType)Enum.Parse(typeof(QuestSpawnObjectType), args[0], true);
            adjustment.FilterId = args[1].Trim();
            adjustment.FileRule = (FilterRule)Enum.Parse(typeof(FilterRule), args[2], true);
            adjustment.LootTableId = args[3].Trim();
            if (args.Length < 5)
                adjustment.IsUnique = "false";
            else
                adjustment.IsUnique = args[4].Trim();

            return adjustment;
        }
    }
}
