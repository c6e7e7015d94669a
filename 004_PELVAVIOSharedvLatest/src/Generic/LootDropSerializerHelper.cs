using System;
using System.Collections.Generic;
using System.Globalization;

namespace PELVAVIO.Shared.vLatest.Generic
{
    /// <summary>
    /// Reads loot tables from balancing text. Plain tables use the format of
    /// LootTableSerializerHelper ("lootTableId,amount;"); keyed tables carry a key in front,
    /// "keyId,lootTableId,amount;" repeated, e.g. "1,loot_league_rank_1,1;2,loot_league_rank_2,1".
    /// </summary>
    public class LootDropSerializerHelper
    {
        public static List<LootDropTable> DeserializeLootTableEntriesFromString(string serialized)
        {
            return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }

        public static List<KeyedLootDropTable> DeserializeKeyedLootTableEntriesFromString(string serialized)
        {
            List<KeyedLootDropTable> deserializedTables = new List<KeyedLootDropTable>();
            if (string.IsNullOrEmpty(serialized))
                return deserializedTables;

            serialized = serialized.Replace("\r", "").Replace("\n", "");

            string[] subEntries = serialized.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < subEntries.Length; index++)
            {
                // Entries with fewer than three fields return null and are skipped; a key or
                // amount that is no whole number throws.
                KeyedLootDropTable table = DeserializeSingleKeyedLootTableFromString(subEntries[index]);
                if (table == null)
                    continue;

                deserializedTables.Add(table);
            }
            return deserializedTables;
        }

        public static KeyedLootDropTable DeserializeSingleKeyedLootTableFromString(string serialized)
        {
            if (string.IsNullOrEmpty(serialized))
                return null;

            string[] args = serialized.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length < 3)
                return null;

            KeyedLootDropTable table = new KeyedLootDropTable();
            table.KeyId = int.Parse(args[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            table.NameId = args[1].Trim();
            table.Amount = int.Parse(args[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);

            return table;
        }
    }
}
