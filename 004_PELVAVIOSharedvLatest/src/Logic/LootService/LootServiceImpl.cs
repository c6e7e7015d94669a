using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.Logic.LootService
{
    /// <summary>
    /// Rolls loot shared by client and server. A LootDropTable names either a loot table
    /// (LootBalancingData), which is rolled Amount times, or anything else (an item, a timer, a
    /// pig), which drops as it is with Amount as its value. Every random draw comes from the
    /// Random given to InitializeLootService, so one seed gives one outcome.
    /// </summary>
    public class LootServiceImpl : ILootService
    {
        /// <summary>
        /// How deep loot tables may name other loot tables before rolling stops.
        /// </summary>
        private const int MaximumRecursionDepth = 10;

        public Action<string> Log { get; set; }
        public Action<string> LogError { get; set; }

        protected Random m_randomizer;
        protected IBalancingDataProvider<LootBalancingData> m_lootBalancingDataProvider;
        protected IBalancingDataProvider<IInventoryItemBalancingData> m_itemBalancingDataProvider;
        protected IBalancingDataProvider<GenericLevelProgressionBalancingData> m_levelProgressDataProvider;
        protected IInventoryService m_inventoryService;
        protected IRequirementService m_requirementService;

        public ILootService InitializeLootService(Random randomizer,
            IBalancingDataProvider<LootBalancingData> lootBalancingDataProvider,
            IBalancingDataProvider<IInventoryItemBalancingData> itemBalancingDataProvider,
            IBalancingDataProvider<GenericLevelProgressionBalancingData> levelProgressDataProvider,
            IInventoryService inventoryService,
            IRequirementService requirementService,
            Action<string> logAction,
            Action<string> logErrorAction)
        {
            m_randomizer = randomizer;
            m_lootBalancingDataProvider = lootBalancingDataProvider;
            m_itemBalancingDataProvider = itemBalancingDataProvider;
            m_levelProgressDataProvider = levelProgressDataProvider;
            m_inventoryService = inventoryService;
            m_requirementService = requirementService;
            Log = logAction;
            LogError = logErrorAction;
            return this;
        }

        /// <summary>
        /// Every drop the tables can give, each once and without rolling: all entries of a table
        /// whose requirements the owner meets, at their base amount.
        /// </summary>
        public List<LootDropResult> GenerateLootPreview(List<LootDropTable> loot, int level, object requirementOwner, out List<Requirement> requirementsToExecute)
        {
            return GenerateLoot(loot, level, true, requirementOwner, out requirementsToExecute);
        }

        public List<LootDropResult> GenerateLoot(List<LootDropTable> loot, int level, object requirementOwner)
        {
            List<Requirement> requirementsToExecute;
            return GenerateLoot(loot, level, false, requirementOwner, out requirementsToExecute);
        }

        public List<LootDropResult> GenerateLoot(List<LootDropTable> loot, int level, object requirementOwner, out List<Requirement> requirementsToExecute)
        {
            return GenerateLoot(loot, level, false, requirementOwner, out requirementsToExecute);
        }

        /// <summary>
        /// requirementsToExecute receives the requirements of every entry that dropped, for the
        /// caller to execute (consume the key that opened a drop, start a cooldown). Chests that
        /// rolled nothing are left out of the result.
        /// </summary>
        public List<LootDropResult> GenerateLoot(List<LootDropTable> loot, int level, bool preview, object requirementOwner, out List<Requirement> requirementsToExecute)
        {
            requirementsToExecute = new List<Requirement>();
            List<LootDropResult> result = new List<LootDropResult>();
            if (loot == null)
            {
                return result;
            }

            foreach (LootDropTable lootDropTable in loot)
            {
                GenerateLootRecursive(new KeyValuePair<string, int>(lootDropTable.NameId, lootDropTable.Amount), level, result, EquipmentSource.Loot, 0, MaximumRecursionDepth, requirementOwner, requirementsToExecute, preview);
            }
            return CleanupChests(result);
        }

        /// <summary>
        /// Drops chests (results with Content) that hold nothing after their own content is cleaned
        /// the same way. Returns a new list.
        /// </summary>
        public List<LootDropResult> CleanupChests(List<LootDropResult> loot)
        {
            List<LootDropResult> result = new List<LootDropResult>();
            foreach (LootDropResult drop in loot)
            {
                if (drop.Content != null)
                {
                    drop.Content = CleanupChests(drop.Content);
                    if (drop.Content.Count == 0)
                    {
                        Log("Empty chest left out of the loot: " + drop.NameId);
                        continue;
                    }
                }
                result.Add(drop);
            }
            return result;
        }

        /// <summary>
        /// item is a name and an amount. A name without loot balancing drops with the amount as
        /// value. A loot table is rolled amount times at its OverrideLevel (if above 0) or the loot
        /// level, passing on its OverrideEquipmentSource (if not Loot) or the one it was given;
        /// with a ContainerItemId each roll drops one such chest holding what the roll gave.
        /// </summary>
        public void GenerateLootRecursive(KeyValuePair<string, int> item, int lootLevel, List<LootDropResult> loot, EquipmentSource overrideEquipmentSource, int currentRecusionDepth, int maximumRecursionDepth, object requirementOwner, List<Requirement> requirementsToExecute, bool preview = false)
        {
            if (currentRecusionDepth > maximumRecursionDepth)
            {
                LogError("Loot tables nested deeper than " + maximumRecursionDepth + " at " + item.Key);
                return;
            }

            LootBalancingData lootTable;
            if (!m_lootBalancingDataProvider.TryGetBalancingData(item.Key, out lootTable))
            {
                loot.Add(new LootDropResult
                {
                    NameId = item.Key,
                    Value = item.Value,
                    Level = lootLevel,
                    OverrideEquipmentSource = overrideEquipmentSource
                });
                return;
            }

            int tableLevel = lootTable.OverrideLevel > 0 ? lootTable.OverrideLevel : lootLevel;
            EquipmentSource source = lootTable.OverrideEquipmentSource != EquipmentSource.Loot ? lootTable.OverrideEquipmentSource : overrideEquipmentSource;
            // A preview shows the possible drops once, however often the table would be rolled.
            int rolls = preview ? Math.Min(1, item.Value) : item.Value;
            List<LootTableEntry> droppedUniqueEntries = new List<LootTableEntry>();

            for (int roll = 0; roll < rolls; roll++)
            {
                List<LootDropResult> target = loot;
                if (!string.IsNullOrEmpty(lootTable.ContainerItemId))
                {
                    LootDropResult chest = new LootDropResult
                    {
                        NameId = lootTable.ContainerItemId,
                        Value = 1,
                        Level = tableLevel,
                        OverrideEquipmentSource = source,
                        Content = new List<LootDropResult>()
                    };
                    loot.Add(chest);
                    target = chest.Content;
                }

                foreach (LootTableEntry entry in SelectEntries(lootTable, tableLevel, requirementOwner, droppedUniqueEntries, preview))
                {
                    if (entry.Requirements != null)
                    {
                        requirementsToExecute.AddRange(entry.Requirements);
                    }
                    GenerateLootRecursive(new KeyValuePair<string, int>(entry.NameId, GetEntryAmount(lootTable, entry, tableLevel, preview)), tableLevel, target, source, currentRecusionDepth + 1, maximumRecursionDepth, requirementOwner, requirementsToExecute, preview);
                }
            }
        }

        /// <summary>
        /// The entries one roll of the table drops. Only entries with a name, whose requirements
        /// the owner meets and (if Unique) that have not dropped yet in this table's rolls take
        /// part. By the table's Type:
        /// Weighted: one entry, chosen with a chance of its Weight over the summed weights;
        /// Percent: each entry on its own, with its Weight as the chance in percent;
        /// Inventory: every entry;
        /// LevelBasedContainers: the entry with the highest Weight, read as a minimum level, that
        /// the level reaches.
        /// A preview takes every entry of Weighted and Percent tables that has a chance at all.
        /// </summary>
        private List<LootTableEntry> SelectEntries(LootBalancingData lootTable, int level, object requirementOwner, List<LootTableEntry> droppedUniqueEntries, bool preview)
        {
            List<LootTableEntry> candidates = new List<LootTableEntry>();
            if (lootTable.Content != null)
            {
                foreach (LootTableEntry entry in lootTable.Content)
                {
                    if (string.IsNullOrEmpty(entry.NameId) || droppedUniqueEntries.Contains(entry))
                    {
                        continue;
                    }
                    if (requirementOwner != null && entry.Requirements != null && entry.Requirements.Count > 0 && !m_requirementService.CheckGenericRequirements(requirementOwner, entry.Requirements))
                    {
                        continue;
                    }
                    candidates.Add(entry);
                }
            }

            List<LootTableEntry> selected = new List<LootTableEntry>();
            switch (lootTable.Type)
            {
                case LootTableType.Weighted:
                    if (preview)
                    {
                        selected.AddRange(candidates.FindAll(e => e.Weight > 0));
                        break;
                    }
                    int weightSum = 0;
                    foreach (LootTableEntry entry in candidates)
                    {
                        weightSum += Math.Max(0, entry.Weight);
                    }
                    if (weightSum <= 0)
                    {
                        break;
                    }
                    int pick = m_randomizer.Next(weightSum);
                    foreach (LootTableEntry entry in candidates)
                    {
                        pick -= Math.Max(0, entry.Weight);
                        if (pick < 0)
                        {
                            selected.Add(entry);
                            break;
                        }
                    }
                    break;
                case LootTableType.Percent:
                    foreach (LootTableEntry entry in candidates)
                    {
                        if (preview ? entry.Weight > 0 : m_randomizer.Next(100) < entry.Weight)
                        {
                            selected.Add(entry);
                        }
                    }
                    break;
                case LootTableType.Inventory:
                    selected.AddRange(candidates);
                    break;
                case LootTableType.LevelBasedContainers:
                    LootTableEntry levelEntry = null;
                    foreach (LootTableEntry entry in candidates)
                    {
                        if (entry.Weight <= level && (levelEntry == null || entry.Weight > levelEntry.Weight))
                        {
                            levelEntry = entry;
                        }
                    }
                    if (levelEntry != null)
                    {
                        selected.Add(levelEntry);
                    }
                    break;
                default:
                    LogError("Loot table " + lootTable.NameId + " has a type that is not rolled: " + lootTable.Type);
                    break;
            }

            foreach (LootTableEntry entry in selected)
            {
                if (entry.Unique)
                {
                    droppedUniqueEntries.Add(entry);
                }
            }
            return selected;
        }

        /// <summary>
        /// Amount plus a random 0 to Range (a preview shows Amount). For a dropped item of a
        /// LevelBased table the amount grows by ScalingPercentPerLevel percent per level above 1,
        /// rounded: 10 at 5% and level 5 gives 12. The roll count of a nested table is not scaled.
        /// </summary>
        private int GetEntryAmount(LootBalancingData lootTable, LootTableEntry entry, int level, bool preview)
        {
            int amount = entry.Amount;
            if (!preview && entry.Range > 0)
            {
                amount += m_randomizer.Next(entry.Range + 1);
            }

            LootBalancingData nestedTable;
            if (lootTable.LootTableScalingType == LootTableScalingType.LevelBased && level > 1 && !m_lootBalancingDataProvider.TryGetBalancingData(entry.NameId, out nestedTable))
            {
                amount = (int)Math.Round(amount * (1 + lootTable.ScalingPercentPerLevel / 100.0 * (level - 1)), MidpointRounding.AwayFromZero);
            }
            return amount;
        }

        /// <summary>
        /// Turns drops into items through the inventory service. The drop's own
        /// OverrideEquipmentSource wins over source unless it is Loot. A chest is either resolved
        /// into the items it holds or kept as a container item holding them. Drops that are no
        /// inventory item (timers, pigs) give no item.
        /// </summary>
        public List<IInventoryItemSharedGameData> GetItemsFromLoot(List<LootDropResult> loot, bool resolveChests = false, EquipmentSource source = EquipmentSource.Loot)
        {
            List<IInventoryItemSharedGameData> result = new List<IInventoryItemSharedGameData>();
            if (loot == null)
            {
                return result;
            }

            foreach (LootDropResult drop in loot)
            {
                EquipmentSource itemSource = drop.OverrideEquipmentSource != EquipmentSource.Loot ? drop.OverrideEquipmentSource : source;
                if (drop.Content != null && resolveChests)
                {
                    result.AddRange(GetItemsFromLoot(drop.Content, true, itemSource));
                    continue;
                }

                IInventoryItemSharedGameData item = m_inventoryService.GenerateNewInventoryItemGameData(drop.Level, drop.NameId, drop.Value, itemSource);
                if (item == null)
                {
                    continue;
                }
                ContainerItemSharedGameData chest = item as ContainerItemSharedGameData;
                if (chest != null && drop.Content != null)
                {
                    chest.Content = GetItemsFromLoot(drop.Content, false, itemSource);
                }
                result.Add(item);
            }
            return result;
        }
    }
}
