/*
 * Quest progress moves in two steps: a trigger raises a task's TriggersDone and may mark it
 * Completed, and a later UpdateQuestLogStatus rolls that task's loot and resolves quests that are
 * done. Callers have to run that second step after a trigger, and every request handler here does
 * so at its end. Each request handler first checks the request, and on failure it sets Error and
 * calls the callback straight away. Otherwise it changes the player inside ObservePlayerChanges,
 * which gathers inventory, quest and social changes into the result, and then calls the callback.
 * The player's QuestLog, including its LastMaxUniqueId counter, is the state every method shares.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// Keeps the player's quest log: counts the triggers the other modules raise, rolls task and
    /// quest loot once they are done, hands out new quests and rewards finished ones. Every change
    /// goes through the quest log's QuestChanged, so an observing QuestChangesSharedDataObject
    /// records it.
    /// </summary>
    public class ServerLogicQuests
    {
        /// <summary>
        /// Gives access to the sibling modules: ServerLogicRequirements rolls loot and executes
        /// requirements, and ServerLogicInventory pays out loot.
        /// </summary>
        private readonly ServerLogic m_serverLogic;
        private readonly ILogger m_logger;
        private readonly ILootService m_lootService;
        private readonly IInventoryService m_inventoryService;
        private readonly IRequirementService m_requirementService;
        private readonly IQuestService m_questService;
        /// <summary>
        /// Fetched once by the constructor and passed to every QuestSharedGameData built here,
        /// which uses them to look up its quest and task balancing by name.
        /// </summary>
        private readonly IBalancingDataProvider<QuestBalancingData> m_questProvider;
        private readonly IBalancingDataProvider<TaskBalancingData> m_taskProvider;

        /// <summary>
        /// Triggers the server counts itself; a client may not register them a second time.
        /// </summary>
        private static readonly HashSet<TargetType> m_serverTriggers = new HashSet<TargetType>
        {
            TargetType.JoinClan, TargetType.CreateClan, TargetType.ActivateClanPerk, TargetType.OpenChest, TargetType.Defeat,
            TargetType.DefeatWithTag, TargetType.CompleteBattle, TargetType.EnterDungeon, TargetType.LevelUp, TargetType.LevelReached,
            TargetType.ObtainedFlocker, TargetType.OwnItem, TargetType.Collect, TargetType.CollectType, TargetType.CollectFlocker,
            TargetType.CollectPig, TargetType.StartAdventure, TargetType.FinishAdventure, TargetType.LoginOnExternalSocialService,
            TargetType.ChangeName, TargetType.EditProfilePicture, TargetType.BuyOffer, TargetType.TalkToNpc, TargetType.FlockerAddXP,
            TargetType.FlockerPrestigeAddXP, TargetType.FlockerFuse, TargetType.FlockerPrestigeFuse, TargetType.FlockerLevelUp,
            TargetType.FlockerPrestigeLevelUp, TargetType.FlockerLevelReached, TargetType.FlockerPrestigeLevelReached,
            TargetType.FlockerSell, TargetType.FlockerEvolve, TargetType.FinishQuest, TargetType.SkippedTask,
        };

        /// <summary>
        /// The quest types the log hands out itself; the others come from their own rules
        /// (achievements, evolutions, events, clan tasks).
        /// </summary>
        private static readonly HashSet<QuestType> m_logSpawnedTypes = new HashSet<QuestType> { QuestType.Default, QuestType.Story, QuestType.Daily };

        /// <summary>
        /// Only stores what the methods below use; the balancing providers are resolved here once
        /// instead of on each call.
        /// </summary>
        public ServerLogicQuests(ServerLogic serverLogic, ILogger logger, ILootService lootService, IInventoryService inventoryService, IRequirementService requirementService, IQuestService questService, ITimingService timingService, IBalancingDataService balancing, Random random)
        {
            m_serverLogic = serverLogic;
            m_logger = logger;
            m_lootService = lootService;
            m_inventoryService = inventoryService;
            m_requirementService = requirementService;
            m_questService = questService;

            m_questProvider = balancing.GetBalancingDataProvider<QuestBalancingData>();
            m_taskProvider = balancing.GetBalancingDataProvider<TaskBalancingData>();
        }

        #region Server rules

        /// <summary>
        /// Counts a trigger on every progressing task it matches (IQuestService.DoTriggerNeedsUpdate)
        /// in the quests that take triggers. A task reaching its TargetAmount is Completed; its loot
        /// and the quest's resolution follow in UpdateQuestLogStatus, which knows the player.
        /// </summary>
        public void RegisterServerTrigger(QuestLogSharedGameData questLog, QuestTriggerSetup trigger)
        {
            // The loop walks a copy of Quests, so changes to the log's list while it runs cannot
            // invalidate the enumeration.
            foreach (QuestSharedGameData quest in new List<QuestSharedGameData>(questLog.Quests))
            {
                // Quests the service rules out for trigger updates are skipped with all their
                // tasks.
                if (!m_questService.IsQuestTriggerUpdatingPossible(quest))
                {
                    continue;
                }

                // Collects the changes for this quest only, so each changed quest raises one
                // QuestChanged carrying all of its task changes.
                List<TaskSharedDataObject> taskChanges = new List<TaskSharedDataObject>();
                foreach (TaskSharedGameData task in quest.Tasks)
                {
                    if (!m_questService.DoTriggerNeedsUpdate(trigger, task))
                    {
                        continue;
                    }

                    // Kept so the change record can carry the difference and not the new total.
                    int triggersDoneBefore = task.Data.TriggersDone;
                    // Examples starting from TriggersDone 2: Increment gives 3, AddValue with
                    // m_Value 5 gives 7, Set with 4 gives 4, and Reset gives 0. Set and Reset can
                    // lower the count. Any other operation type leaves it unchanged.
                    switch (trigger.m_OperationType)
                    {
                        case TriggerRequirementOperationType.Increment:
                            task.Data.TriggersDone += 1;
                            break;
                        case TriggerRequirementOperationType.AddValue:
                            task.Data.TriggersDone += trigger.m_Value;
                            break;
                        case TriggerRequirementOperationType.Set:
                            task.Data.TriggersDone = trigger.m_Value;
                            break;
                        case TriggerRequirementOperationType.Reset:
                            task.Data.TriggersDone = 0;
                            break;
                    }
                    // Reaching or passing the target completes the task. With TargetAmount 5, both
                    // 5 and 7 give Completed. Nothing in this method sets Status back to
                    // Progressing, so a later Reset leaves a Completed task Completed.
                    if (task.Data.TriggersDone >= task.BalancingData.TargetAmount)
                    {
                        task.Data.Status = TaskDoneState.Completed;
                    }
                    // An unchanged count on a still-progressing task produces no record, for
                    // example Set 3 when the count is already 3. A Completed task is always
                    // recorded, even when its count did not change.
                    if (task.Data.TriggersDone == triggersDoneBefore && task.Data.Status == TaskDoneState.Progressing)
                    {
                        continue;
                    }

                    // TriggersDone here is the difference: going from 2 to 7 records 5, and a
                    // Reset from 4 records -4.
                    taskChanges.Add(new TaskSharedDataObject
                    {
                        NameId = task.Data.NameId,
                        TriggersDone = task.Data.TriggersDone - triggersDoneBefore,
                        Status = task.Data.Status
                    });
                }

                if (taskChanges.Count > 0)
                {
                    // The quest's status is passed through unchanged; resolving the quest is left
                    // to UpdateQuestLogStatus.
                    questLog.RaiseQuestChanged(quest.Data.Status, quest, taskChanges);
                }
            }
        }

        /// <summary>
        /// Rolls the loot of completed tasks that have none yet, and resolves the quests whose tasks
        /// are all done and whose completion requirements the player now meets (rolling the
        /// quest's loot).
        /// </summary>
        public void UpdateQuestLogStatus(IServerContext context)
        {
            PlayerSharedGameData player = context.Player;
            // Loops over a copy of the list, as in RegisterServerTrigger.
            foreach (QuestSharedGameData quest in new List<QuestSharedGameData>(player.QuestLog.Quests))
            {
                if (!m_questService.IsQuestTriggerUpdatingPossible(quest))
                {
                    continue;
                }

                List<TaskSharedDataObject> taskChanges = new List<TaskSharedDataObject>();
                foreach (TaskSharedGameData task in quest.Tasks)
                {
                    // Only Completed tasks that have balancing and no loot are rolled. Skipped
                    // tasks get their loot in SkipTaskInstant, and CompletedAndCollected tasks
                    // fail the status test. Because of the HasLoot test, calling this method again
                    // does not roll a second time.
                    if (task.BalancingData == null || task.Data.Status != TaskDoneState.Completed || task.HasLoot())
                    {
                        continue;
                    }
                    // Loot is scaled by the quest's Level, which AddNewQuest set when the quest
                    // was added, and not by the player's current level.
                    task.Data.Loot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, task.BalancingData.TaskLoot, quest.Data.Level, player);
                    // If the roll gave nothing, no record is made and HasLoot stays false, so the
                    // next call of this method rolls this task again.
                    if (task.HasLoot())
                    {
                        taskChanges.Add(new TaskSharedDataObject { NameId = task.Data.NameId, Status = task.Data.Status, Loot = task.Data.Loot });
                    }
                }

                // Both conditions must hold: all tasks finished and the completion requirements
                // met against the player as they are now.
                bool resolved = quest.IsQuestFinished() && m_requirementService.CheckGenericRequirements(player, quest.BalancingData.CompletionRequirements);
                if (resolved)
                {
                    quest.Data.Status = QuestStatusType.Resolved;
                    // Quest loot is rolled only while the quest has none, so resolving the same
                    // quest again does not roll new loot.
                    if (quest.Data.Loot == null || quest.Data.Loot.Count == 0)
                    {
                        quest.Data.Loot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, quest.BalancingData.Loot, quest.Data.Level, player);
                    }
                }

                // A resolved quest is reported even when none of its tasks changed; a quest with
                // neither is not reported.
                if (resolved || taskChanges.Count > 0)
                {
                    player.QuestLog.RaiseQuestChanged(quest.Data.Status, quest, taskChanges);
                }
            }
        }

        /// <summary>
        /// Hands out every achievement the log does not hold yet and whose spawn requirements the
        /// player meets. An existing player's log is then brought up to date, as progress may
        /// already complete the new ones.
        /// </summary>
        public void AddAchievementQuests(IServerContext context, bool existingPlayer)
        {
            PlayerSharedGameData player = context.Player;
            // Achievements already in the log, looked up by NameId, are skipped, so each one is
            // handed out at most once. This includes those kept as Claimed.
            foreach (QuestBalancingData achievement in m_questService.GetQuestBalancingDataByType(QuestType.Achievement))
            {
                if (player.QuestLog.GetQuestGameDataByName(achievement.NameId) != null
                    || !m_requirementService.CheckGenericRequirements(player, achievement.SpawnRequirements))
                {
                    continue;
                }
                AddNewQuest(context, new QuestSharedGameData(achievement.NameId, m_questProvider, m_taskProvider));
            }

            // A new player's log gets no status update here.
            if (existingPlayer)
            {
                UpdateQuestLogStatus(context);
            }
        }

        /// <summary>
        /// Fills the log with the quests it spawns itself (Default, Story and Daily ones not marked
        /// NotSpawnable) that it does not hold yet, whose spawn requirements the player meets, while
        /// the log's QuestTypeLimits allow their type.
        /// </summary>
        public void SpawnQuests(IServerContext context)
        {
            PlayerSharedGameData player = context.Player;
            // Each candidate is checked against the log as it stands, so quests added earlier in
            // this loop are already in the log when IsQuestSpawnPossible checks the type limits
            // for later ones.
            foreach (QuestBalancingData questBalancing in m_questProvider.GetBalancingDataList())
            {
                if (questBalancing.NotSpawnable || !m_logSpawnedTypes.Contains(questBalancing.QuestType)
                    || player.QuestLog.GetQuestGameDataByName(questBalancing.NameId) != null
                    || !m_questService.IsQuestSpawnPossible(player.QuestLog, questBalancing.QuestType)
                    || !m_requirementService.CheckGenericRequirements(player, questBalancing.SpawnRequirements))
                {
                    continue;
                }
                AddNewQuest(context, new QuestSharedGameData(questBalancing.NameId, m_questProvider, m_taskProvider));
            }
        }

        /// <summary>
        /// Puts a quest into the player's log under the next unique id, at the player's level.
        /// </summary>
        public void AddNewQuest(IServerContext context, QuestSharedGameData quest)
        {
            PlayerSharedGameData player = context.Player;
            // The counter is raised before it is assigned and is never lowered here, so ids are
            // not reused after a removal. If LastMaxUniqueId is 7, the quest gets 8 and the
            // counter stays at 8.
            player.QuestLog.Data.LastMaxUniqueId += 1;
            quest.Data.UniqueId = player.QuestLog.Data.LastMaxUniqueId;
            // A level below 1 is raised to 1, so a level of 0 gives a quest of level 1.
            quest.Data.Level = Math.Max(1, player.GetLevel(m_inventoryService));
            player.QuestLog.AddQuest(quest);
            // An empty task list means the change is the quest itself being added.
            player.QuestLog.RaiseQuestChanged(quest.Data.Status, quest, new List<TaskSharedDataObject>());
        }

        /// <summary>
        /// Gives the quest's loot and marks it Claimed; the quest stays in the log (the caller
        /// decides whether it goes or starts again). Finishing counts as a FinishQuest trigger.
        /// </summary>
        public void ConfirmAndRewardQuest(IServerContext context, QuestSharedGameData quest)
        {
            PlayerSharedGameData player = context.Player;
            // With no loot, nothing is paid out, but the quest is still marked Claimed below.
            if (quest.Data.Loot != null && quest.Data.Loot.Count > 0)
            {
                m_serverLogic.ServerLogicInventory.RewardLoot(context, quest.Data.Loot, new Dictionary<string, string> { { "AddReason", "QuestReward" }, { "QuestName", quest.Data.NameId } }, EquipmentSource.Reward);
            }
            quest.Data.Status = QuestStatusType.Claimed;
            player.QuestLog.RaiseQuestChanged(quest.Data.Status, quest, new List<TaskSharedDataObject>());
            // This method does not call UpdateQuestLogStatus. Callers run it afterwards, so a task
            // completed by this FinishQuest trigger also gets its loot.
            RegisterServerTrigger(player.QuestLog, new QuestTriggerSetup(TargetType.FinishQuest, quest.Data.NameId));
        }

        #endregion

        #region Requests

        /// <summary>
        /// Rewards a resolved quest and takes it out of the log, together with the scout targets it
        /// forced; its follow-up quest is handed out. Achievements stay in the log as Claimed, so
        /// they are not given again.
        /// </summary>
        public void ConfirmAndRewardQuest(IServerContext context, QuestSharedDataObject questData, Action<ConfirmAndRewardQuestSharedDataObject> callback)
        {
            PlayerSharedGameData player = context.Player;
            // The three change objects are filled by ObservePlayerChanges while the lambda below
            // runs.
            ConfirmAndRewardQuestSharedDataObject result = new ConfirmAndRewardQuestSharedDataObject
            {
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject()
            };

            QuestSharedGameData quest = FindQuest(player, questData.UniqueId, questData.NameId);
            // A missing quest, an unresolved one and an already Claimed one all give the same
            // QuestNotFinished error.
            if (quest == null || quest.Data.Status != QuestStatusType.Resolved)
            {
                result.Error = ConfirmAndRewardQuestError.QuestNotFinished;
                callback(result);
                return;
            }

            player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                // The reward comes before the removal, so the Claimed change and the FinishQuest
                // trigger run while the quest is still in the log.
                ConfirmAndRewardQuest(context, quest);

                if (quest.BalancingData.QuestType != QuestType.Achievement)
                {
                    // Status is set to Removed before the quest leaves the log, so the change
                    // raised afterwards carries that status.
                    quest.Data.Status = QuestStatusType.Removed;
                    player.QuestLog.RemoveQuestFromLog(quest);
                    player.QuestLog.RaiseQuestChanged(quest.Data.Status, quest, new List<TaskSharedDataObject>());
                }

                if (quest.BalancingData.ForcedScoutTargets != null)
                {
                    // Loops over a copy, because RemoveScoutTarget changes the list being
                    // searched.
                    foreach (ScoutTargetSharedGameData scoutTarget in new List<ScoutTargetSharedGameData>(player.ScoutTargets))
                    {
                        if (quest.BalancingData.ForcedScoutTargets.Contains(scoutTarget.Data.NameId))
                        {
                            player.RemoveScoutTarget(scoutTarget);
                            result.RemoveScoutTargets.Add(scoutTarget.Data);
                        }
                    }
                }

                // The follow-up quest is added with the usual next unique id and player level.
                if (!string.IsNullOrEmpty(quest.BalancingData.FollowupId))
                {
                    AddNewQuest(context, new QuestSharedGameData(quest.BalancingData.FollowupId, m_questProvider, m_taskProvider));
                }

                // Rolls loot and resolves quests for anything the FinishQuest trigger or the new
                // follow-up quest has already completed.
                UpdateQuestLogStatus(context);
                return true;
            }, m_logger);

            // The callback runs exactly once on this path, after all changes have been observed
            // into the result.
            callback(result);
        }

        /// <summary>
        /// Gives the loot of a completed or skipped task and marks it collected.
        /// </summary>
        public void ClaimTaskReward(IServerContext context, QuestSharedDataObject questData, TaskSharedDataObject taskData, Action<ClaimTaskRewardSharedDataObject> callback)
        {
            PlayerSharedGameData player = context.Player;
            ClaimTaskRewardSharedDataObject result = new ClaimTaskRewardSharedDataObject
            {
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject()
            };

            QuestSharedGameData quest = FindQuest(player, questData.UniqueId, questData.NameId);
            // The task is looked up by NameId only inside the quest that was found.
            TaskSharedGameData task = quest != null ? quest.Tasks.Find(t => t.Data.NameId == taskData.NameId) : null;
            // IsTaskLootClaimable decides which statuses may claim; the method's summary names
            // Completed and Skipped. A failure here comes before the loot check, so a task that is
            // not finished reports TaskNotFinished even when it has no loot.
            if (task == null || !task.IsTaskLootClaimable())
            {
                result.Error = ClaimTaskRewardError.TaskNotFinished;
                callback(result);
                return;
            }
            if (!task.HasLoot())
            {
                result.Error = ClaimTaskRewardError.NoReward;
                callback(result);
                return;
            }

            player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                m_serverLogic.ServerLogicInventory.RewardLoot(context, task.Data.Loot, new Dictionary<string, string> { { "AddReason", "TaskReward" }, { "TaskName", task.Data.NameId } }, EquipmentSource.Reward);
                // Once a task is CompletedAndCollected, it fails both IsTaskLootClaimable-based
                // claims and the Completed test in UpdateQuestLogStatus, so its loot is neither
                // paid out nor rolled again.
                task.Data.Status = TaskDoneState.CompletedAndCollected;
                // The record has no TriggersDone set, so it carries a difference of 0.
                player.QuestLog.RaiseQuestChanged(quest.Data.Status, quest, new List<TaskSharedDataObject>
                {
                    new TaskSharedDataObject { NameId = task.Data.NameId, Status = task.Data.Status }
                });
                UpdateQuestLogStatus(context);
                return true;
            }, m_logger);

            callback(result);
        }

        /// <summary>
        /// Finishes a progressing task at once for the price of its skip requirements; the task
        /// then counts as done and its loot is rolled.
        /// </summary>
        public void SkipTaskInstant(IServerContext context, string questNameId, string taskNameId, Action<SkipTaskSharedDataObject> callback)
        {
            PlayerSharedGameData player = context.Player;
            SkipTaskSharedDataObject result = new SkipTaskSharedDataObject
            {
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject()
            };

            // Unlike the other requests, this one finds the quest by name only, without a unique
            // id.
            QuestSharedGameData quest = player.QuestLog.GetQuestGameDataByName(questNameId);
            TaskSharedGameData task = quest != null ? quest.Tasks.Find(t => t.Data.NameId == taskNameId) : null;
            // Any task that is missing, has no balancing or is not Progressing is answered with
            // TaskAlreadySkipped.
            if (task == null || task.BalancingData == null || task.Data.Status != TaskDoneState.Progressing)
            {
                result.Error = SkipTaskError.TaskAlreadySkipped;
                callback(result);
                return;
            }
            // Requirements are only checked here; the cost is taken inside the observed block, so
            // its inventory changes reach the result.
            if (!m_requirementService.CheckGenericRequirements(player, task.BalancingData.SkipTaskRequirements))
            {
                result.Error = SkipTaskError.NotEnoughCurrency;
                callback(result);
                return;
            }

            player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, task.BalancingData.SkipTaskRequirements, new Dictionary<string, string> { { "RemoveReason", "SkipTask" }, { "TaskName", task.Data.NameId } });
                int triggersDoneBefore = task.Data.TriggersDone;
                // Raises the count to the target but never lowers it. With 3 of 10 it becomes 10,
                // and the record below carries 7.
                task.Data.TriggersDone = Math.Max(task.Data.TriggersDone, task.BalancingData.TargetAmount);
                // The status is Skipped and not Completed, so UpdateQuestLogStatus does not roll
                // this task's loot; it is rolled on the next line instead.
                task.Data.Status = TaskDoneState.Skipped;
                task.Data.Loot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, task.BalancingData.TaskLoot, quest.Data.Level, player);
                player.QuestLog.RaiseQuestChanged(quest.Data.Status, quest, new List<TaskSharedDataObject>
                {
                    new TaskSharedDataObject { NameId = task.Data.NameId, TriggersDone = task.Data.TriggersDone - triggersDoneBefore, Status = task.Data.Status, Loot = task.Data.Loot }
                });
                // The skip counts as a SkippedTask trigger on other tasks before the log status is
                // brought up to date.
                RegisterServerTrigger(player.QuestLog, new QuestTriggerSetup(TargetType.SkippedTask, task.Data.NameId));
                UpdateQuestLogStatus(context);
                return true;
            }, m_logger);

            callback(result);
        }

        /// <summary>
        /// Hands out the named quest whatever its spawn rules; refused for an unknown quest or one
        /// the log already holds.
        /// </summary>
        public void SpawnQuestForced(IServerContext context, string questNameId, Action<GenericSharedDataObject> callback)
        {
            PlayerSharedGameData player = context.Player;
            GenericSharedDataObject result = new GenericSharedDataObject();

            QuestBalancingData questBalancing;
            // Refuses a name with no balancing data, and a quest the log already holds under that
            // name, whatever its status.
            if (!m_questProvider.TryGetBalancingData(questNameId, out questBalancing) || player.QuestLog.GetQuestGameDataByName(questNameId) != null)
            {
                result.Error = GenericSharedError.RequestError;
                callback(result);
                return;
            }

            player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                // Spawn requirements and type limits are not checked on this path.
                AddNewQuest(context, new QuestSharedGameData(questNameId, m_questProvider, m_taskProvider));
                UpdateQuestLogStatus(context);
                return true;
            }, m_logger);

            callback(result);
        }

        /// <summary>
        /// Counts a trigger only the client sees (screens, hits, skills and the like) through the
        /// quest service; triggers the server counts itself are refused.
        /// </summary>
        public void RegisterClientQuestTrigger(IServerContext context, TargetType triggerTargetType, string triggerTargetName, TriggerRequirementOperationType operationType, int triggerChangeValue, Action<RegisterClientQuestTriggerSharedDataObject> callback)
        {
            PlayerSharedGameData player = context.Player;
            RegisterClientQuestTriggerSharedDataObject result = new RegisterClientQuestTriggerSharedDataObject
            {
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject()
            };

            // Only triggers listed in m_serverTriggers are refused; every other TargetType is
            // accepted from the client.
            if (m_serverTriggers.Contains(triggerTargetType))
            {
                m_logger.Warn(GetType(), "Client may not register trigger " + triggerTargetType);
                result.Error = RegisterClientQuestTriggerError.NotAllowedTrigger;
                callback(result);
                return;
            }

            player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                // Client triggers go through the quest service and not through
                // RegisterServerTrigger, with the operation and value the client sent.
                m_questService.RegisterClientTriggerAndCheckForQuestUpdate(player, new QuestTriggerSetup(triggerTargetType, triggerTargetName, operationType, triggerChangeValue));
                UpdateQuestLogStatus(context);
                return true;
            }, m_logger);

            callback(result);
        }

        #endregion

        private static QuestSharedGameData FindQuest(PlayerSharedGameData player, int uniqueId, string nameId)
        {
            // A match on UniqueId comes first. Only if none exists is the quest looked up by
            // NameId, which may return a quest with a different unique id than the one requested.
            return player.QuestLog.Quests.Find(q => q.Data.UniqueId == uniqueId) ?? player.QuestLog.GetQuestGameDataByName(nameId);
        }
    }
}
