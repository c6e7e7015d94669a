/*
 * Declares a loot generator set up through a chained InitializeLootService call. That call
 * receives the random source, three balancing data providers, the inventory and requirement
 * services and two logging actions. Loot is produced from drop tables at a given level for a
 * requirement owner, optionally as a preview and optionally with the requirements to execute
 * handed back. The results can then be cleared of chests and turned into inventory items.
 */
#region

using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

#endregion

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices
{
	public interface ILootService
	{
        Action<string> Log { get; set; }
        Action<string> LogError { get; set; }

		/// <summary>
		/// Returns an ILootService so the call can be chained; the log actions are also exposed as
		/// settable properties.
		/// </summary>
		ILootService InitializeLootService(Random randomizer,
            IBalancingDataProvider<LootBalancingData> lootBalancingDataProvider,
            IBalancingDataProvider<IInventoryItemBalancingData> itemBalancingDataProvider,
            IBalancingDataProvider<GenericLevelProgressionBalancingData> levelProgressDataProvider, 
            IInventoryService inventoryService, 
            IRequirementService requirementService,
            Action<string> logAction,
            Action<string> logErrorAction);
		
        List<LootDropResult> GenerateLootPreview(List<LootDropTable> loot, int level, object requirementOwner, out List<Requirement> requirementsToExecute);
        List<LootDropResult> GenerateLoot(List<LootDropTable> loot, int level, object requirementOwner);
        List<LootDropResult> GenerateLoot(List<LootDropTable> loot, int level, object requirementOwner, out List<Requirement> requirementsToExecute);
        /// <summary>
        /// The GenerateLoot overloads differ only by the preview flag and by whether the
        /// requirements to execute come back through an out list.
        /// </summary>
        List<LootDropResult> GenerateLoot(List<LootDropTable> loot, int level, bool preview, object requirementOwner, out List<Requirement> requirementsToExecute);
        List<LootDropResult> CleanupChests(List<LootDropResult> loot);
        /// <summary>
        /// Takes one item as a string-int pair along with the current and maximum recursion depth;
        /// preview defaults to false.
        /// </summary>
        void GenerateLootRecursive(KeyValuePair<string, int> item, int lootLevel, List<LootDropResult> loot, EquipmentSource overrideEquipmentSource, int currentRecusionDepth, int maximumRecursionDepth, object requirementOwner, List<Requirement> requirementsToExecute, bool preview = false);

		/// <summary>
		/// resolveChests defaults to false and source defaults to EquipmentSource.Loot.
		/// </summary>
		List<IInventoryItemSharedGameData> GetItemsFromLoot(List<LootDropResult> loot, bool resolveChests = false, EquipmentSource source = EquipmentSource.Loot);
	    
    }
}
