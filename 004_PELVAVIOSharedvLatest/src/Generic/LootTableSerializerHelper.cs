/*
 * Parses balancing text into LootDropTable objects. The list method removes line breaks, splits on
 * ';' and passes each piece to the single-entry parser. That parser splits on ',' and reads a name
 * and an integer amount in the invariant culture. Both methods are static and keep no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PELVAVIO.Shared.vLatest.Generic
{
    /// <summary>
    /// Reads loot tables from balancing text of the form "lootTableId,amount;" repeated, e.g.
    /// "loot_chest_small,1;item_currency_soft,250".
    /// </summary>
    public class LootTableSerializerHelper
    {
        public static List<LootDropTable> DeserializeLootDropTableEntriesFromString(string serialized)
        {
            List<LootDropTable> deserializedTables = new List<LootDropTable>();
            if (string.IsNullOrEmpty(serialized))
                return deserializedTables;

            // Line breaks are removed before splitting, so entries may span lines; for example
            // "a,1;\nb,2" becomes "a,1;b,2".
            serialized = serialized.Replace("\r", "").Replace("\n", "");

            // RemoveEmptyEntries drops the empty piece left by a trailing ';' or by ';;'.
            string[] subEntries = serialized.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < subEntries.Length; index++)
            {
                // Entries without an amount return null and are skipped; an amount that is no
                // whole number throws.
                LootDropTable table = DeserializeSingleLootDropTableFromString(subEntries[index]);
                if (table == null)
                    continue;

                deserializedTables.Add(table);
            }
            return deserializedTables;
        }

        public static LootDropTable DeserializeSingleLootDropTableFromString(string serialized)
        {
            if (string.IsNullOrEmpty(serialized))
                return null;

            // Empty fields are dropped as well, so "loot_a,,5" reads as name loot_a with amount 5,
            // and any fields after the second are ignored.
            string[] args = serialized.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length < 2)
                return null;

            LootDropTable table = new LootDropTable();
            table.NameId = args[0].Trim();
            // The invariant culture keeps the parse independent of the machine's locale.
            // NumberStyles.Integer allows a sign and surrounding spaces, so "-3" gives -3, while a
            // number beyond the int range throws OverflowException.
            table.Amount = int.Parse(args[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);

            return table;
        }
    }
}
