using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.Logic.QuestService
{
    /// <summary>
    /// Counts quest triggers against the tasks of a player's quest log and moves tasks and quests
    /// on when they are done. Every change is raised through the quest log's QuestChanged with the
    /// task deltas, so a QuestChangesSharedDataObject observing the log records it.
    /// InitializeQuestService must run before any other member.
    /// </summary>
    public class QuestService : IQuestService
    {
        /// <summary>
        /// Separates the parts of a filter value for the *Parts and ContainAny rules, as trigger
        /// names join their parts ("flocker_red|stars:3").
        /// </summary>
        private const char FilterPartSeparator = '|';

        private IRequirementService m_requirementService;
        private ILootService m_lootService;
        private IInventoryService m_inventoryService;
        private IBalancingDataProvider<QuestLogBalancingData> m_questLogBalancingDataProvider;
        private IBalancingDataProvider<QuestBalancingData> m_questBalancingDataProvider;
        private IBalancingDataProvider<TaskBalancingData> m_taskBalancingDataProvider;

        public IQuestService InitializeQuestService(IRequirementService requirementService,
            ILootService lootService, IBalancingDataProvider<QuestLogBalancingData> questLogBalancingDataProvider,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> questTriggerBalancingDataProvider)
        {
            m_requirementService = requirementService;
            m_lootService = lootService;
            m_questLogBalancingDataProvider = questLogBalancingDataProvider;
            m_questBalancingDataProvider = questBalancingDataProvider;
            m_taskBalancingDataProvider = questTriggerBalancingDataProvider;
            return this;
        }

        public IQuestService SetInventoryService(IInventoryService inventoryService)
        {
            m_inventoryService = inventoryService;
            return this;
        }

        public List<QuestBalancingData> GetQuestBalancingDataByType(QuestType questType)
        {
            return m_questBalancingDataProvider.GetBalancingDataList().FindAll(q => q.QuestType == questType);
        }

        /// <summary>
        /// Counts the trigger on every running task it matches (DoTriggerNeedsUpdate) whose spawn
        /// requirements the player meets. A task reaching its TargetAmount is Completed and rolls
        /// its TaskLoot; a quest whose tasks are all done and whose completion requirements are met
        /// is Resolved and rolls its Loot. Returns whether any task changed.
        /// </summary>
        public bool RegisterClientTriggerAndCheckForQuestUpdate(PlayerSharedGameData player, QuestTriggerSetup questTriggerSetup)
        {
            bool questUpdated = false;
            foreach (QuestSharedGameData quest in new List<QuestSharedGameData>(player.QuestLog.Quests))
            {
                if (!IsQuestTriggerUpdatingPossible(quest))
                {
                    continue;
                }

                List<TaskSharedDataObject> taskChanges = new List<TaskSharedDataObject>();
                foreach (TaskSharedGameData task in quest.Tasks)
                {
                    if (!DoTriggerNeedsUpdate(questTriggerSetup, task) || !m_requirementService.CheckGenericRequirements(player, task.BalancingData.SpawnRequirements))
                    {
                        continue;
                    }

                    int triggersDoneBefore = task.Data.TriggersDone;
                    task.Data.TriggersDone = GetTriggersDone(questTriggerSetup, triggersDoneBefore);
                    if (task.Data.TriggersDone >= task.BalancingData.TargetAmount)
                    {
                        task.Data.Status = TaskDoneState.Completed;
                        if (!task.HasLoot())
                        {
                            task.Data.Loot = m_lootService.GenerateLoot(task.BalancingData.TaskLoot, quest.Data.Level, player);
                        }
                    }
                    if (task.Data.TriggersDone == triggersDoneBefore && task.Data.Status == TaskDoneState.Progressing)
                    {
                        continue;
                    }

                    task.HasChanged = true;
                    task.AmountChanged = task.Data.TriggersDone - triggersDoneBefore;
                    // The change carries the delta, as the quest changes add task changes up.
                    taskChanges.Add(new TaskSharedDataObject
                    {
                        NameId = task.Data.NameId,
                        TriggersDone = task.AmountChanged,
                        Status = task.Data.Status,
                        Loot = task.Data.Loot
                    });
                }

                if (taskChanges.Count == 0)
                {
                    continue;
                }
                questUpdated = true;

                if (quest.Tasks.TrueForAll(t => t.Data.Status != TaskDoneState.Progressing)
                    && m_requirementService.CheckGenericRequirements(player, quest.BalancingData.CompletionRequirements))
                {
                    quest.Data.Status = QuestStatusType.Resolved;
                    if (quest.Data.Loot == null || quest.Data.Loot.Count == 0)
                    {
                        quest.Data.Loot = m_lootService.GenerateLoot(quest.BalancingData.Loot, quest.Data.Level, player);
                    }
                }
                player.QuestLog.RaiseQuestChanged(quest.Data.Status, quest, taskChanges);
            }
            return questUpdated;
        }

        /// <summary>
        /// Increment counts one, AddValue adds the trigger's value, Set takes it and Reset goes back
        /// to 0; Unknown changes nothing.
        /// </summary>
        private int GetTriggersDone(QuestTriggerSetup questTriggerSetup, int triggersDone)
        {
            switch (questTriggerSetup.m_OperationType)
            {
                case TriggerRequirementOperationType.Increment:
                    return triggersDone + 1;
                case TriggerRequirementOperationType.AddValue:
                    return triggersDone + questTriggerSetup.m_Value;
                case TriggerRequirementOperationType.Reset:
                    return 0;
                case TriggerRequirementOperationType.Set:
                    return questTriggerSetup.m_Value;
                default:
                    return triggersDone;
            }
        }

        /// <summary>
        /// Tasks progress only in a quest that has balancing and has been handed out but not
        /// finished: Accepted, New, NewAndAccepted or OnlyTalk.
        /// </summary>
        public bool IsQuestTriggerUpdatingPossible(QuestSharedGameData quest)
        {
            if (quest == null || quest.BalancingData == null || quest.Data == null)
            {
                return false;
            }
            switch (quest.Data.Status)
            {
                case QuestStatusType.Accepted:
                case QuestStatusType.New:
                case QuestStatusType.NewAndAccepted:
                case QuestStatusType.OnlyTalk:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A trigger counts for a task that is still Progressing, has the trigger's TargetType and
        /// whose TargetFilter passes the trigger's name under the task's filter rule.
        /// </summary>
        public bool DoTriggerNeedsUpdate(QuestTriggerSetup questTriggerSetup, TaskSharedGameData questTask)
        {
            return questTask != null && questTask.BalancingData != null && questTask.Data != null
                && questTask.Data.Status == TaskDoneState.Progressing
                && questTask.BalancingData.TargetType == questTriggerSetup.m_TriggerTargetType
                && questTriggerSetup.m_OperationType != TriggerRequirementOperationType.Unknown
                && IsFilterSuccesful(questTriggerSetup.m_TriggerTargetName, questTask.BalancingData.AppliedFilterRule, questTask.BalancingData.TargetFilter);
        }

        /// <summary>
        /// Compares ignoring case; null counts as empty. The Parts rules and ContainAny split the
        /// filter value at '|': ContainParts needs every part in the string, ContainAny one of them.
        /// Each Not rule is the opposite of its rule; Always passes.
        /// </summary>
        public bool IsFilterSuccesful(string filteredString, FilterRule filterRule, string filterValue)
        {
            string text = filteredString ?? "";
            string filter = filterValue ?? "";
            switch (filterRule)
            {
                case FilterRule.Equal:
                    return string.Equals(text, filter, StringComparison.OrdinalIgnoreCase);
                case FilterRule.NotEqual:
                    return !string.Equals(text, filter, StringComparison.OrdinalIgnoreCase);
                case FilterRule.Contain:
                    return text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
                case FilterRule.NotContain:
                    return text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0;
                case FilterRule.ContainParts:
                    return ContainsParts(text, filter, true);
                case FilterRule.NotContainParts:
                    return !ContainsParts(text, filter, true);
                case FilterRule.ContainAny:
                    return ContainsParts(text, filter, false);
                case FilterRule.Always:
                    return true;
                default:
                    return false;
            }
        }

        private static bool ContainsParts(string text, string filter, bool all)
        {
            foreach (string part in filter.Split(FilterPartSeparator))
            {
                bool contained = text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
                if (all && !contained)
                {
                    return false;
                }
                if (!all && contained)
                {
                    return true;
                }
            }
            return all;
        }

        /// <summary>
        /// A quest of the type may spawn while the log holds fewer quests of that type than the
        /// quest log balancing's QuestTypeLimits allows; a type without a limit always may.
        /// </summary>
        public bool IsQuestSpawnPossible(QuestLogSharedGameData questLogSharedGameData, QuestType questType)
        {
            int limit;
            if (questLogSharedGameData.BalancingData == null || questLogSharedGameData.BalancingData.QuestTypeLimits == null
                || !questLogSharedGameData.BalancingData.QuestTypeLimits.TryGetValue(questType, out limit))
            {
                return true;
            }

            int questsOfType = 0;
            foreach (QuestSharedGameData quest in questLogSharedGameData.Quests)
            {
                if (quest.BalancingData != null && quest.BalancingData.QuestType == questType && quest.Data.Status != QuestStatusType.Removed)
                {
                    questsOfType++;
                }
            }
            return questsOfType < limit;
        }
    }
}
