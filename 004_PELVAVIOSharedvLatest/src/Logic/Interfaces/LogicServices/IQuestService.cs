/*
 * Declares quest logic that is set up in two chained steps. InitializeQuestService takes the
 * requirement and loot services and three balancing data providers, and SetInventoryService adds
 * the inventory service afterwards. The remaining members are yes-or-no checks on trigger updates,
 * filters and quest spawning, plus a lookup of quest balancing data by type.
 */
#region

using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;

#endregion

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices
{
	public interface IQuestService
	{
		IQuestService InitializeQuestService(IRequirementService requirementService,
			ILootService lootService, IBalancingDataProvider<QuestLogBalancingData> questLogBalancingDataProvider,
			IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
			IBalancingDataProvider<TaskBalancingData> questTriggerBalancingDataProvider);

		IQuestService SetInventoryService(IInventoryService inventoryService);

		List<QuestBalancingData> GetQuestBalancingDataByType(QuestType questType);
		bool RegisterClientTriggerAndCheckForQuestUpdate(PlayerSharedGameData player, QuestTriggerSetup questTriggerSetup);
		bool IsQuestTriggerUpdatingPossible(QuestSharedGameData quest);
		bool DoTriggerNeedsUpdate(QuestTriggerSetup questTriggerSetup, TaskSharedGameData questTask);
	    bool IsFilterSuccesful(string filteredString, FilterRule filterRule, string filterValue);

	    bool IsQuestSpawnPossible(QuestLogSharedGameData questLogSharedGameData, QuestType questType);
	}
}
