using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    /// <summary>
    /// A quest in the player's quest log: its instance data, its balancing and one
    /// TaskSharedGameData per task of Data.Tasks.
    /// </summary>
    public class QuestSharedGameData
    {
        public QuestBalancingData BalancingData { get; set; }
        public QuestSharedDataObject Data { get; set; }
        public List<TaskSharedGameData> Tasks { get; set; }

        /// <summary>
        /// What the client has shown of this quest (new, seen, completed); only the client keeps it.
        /// </summary>
        public QuestNewState NewState { get; set; }

        public QuestSharedGameData SetNewState(QuestNewState newState)
        {
            NewState = newState;
            return this;
        }

        /// <summary>
        /// A new quest from its balancing: every task of QuestTasks starts progressing at zero.
        /// UniqueId and Level are left for the quest log to set.
        /// </summary>
        public QuestSharedGameData(string nameId, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            BalancingData = questBalancingDataProvider.GetBalancingData(nameId);
            Data = new QuestSharedDataObject
            {
                NameId = nameId,
                Status = QuestStatusType.NewAndAccepted,
                Tasks = new List<TaskSharedDataObject>(),
                Loot = new List<LootDropResult>()
            };
            Tasks = new List<TaskSharedGameData>();
            if (BalancingData != null && BalancingData.QuestTasks != null)
            {
                foreach (string taskNameId in BalancingData.QuestTasks)
                {
                    TaskSharedGameData task = new TaskSharedGameData(taskNameId, taskBalancingDataProvider);
                    if (task.Data == null)
                    {
                        continue;
                    }
                    Tasks.Add(task);
                    Data.Tasks.Add(task.Data);
                }
            }
        }

        /// <summary>
        /// An existing quest from its instance data.
        /// </summary>
        public QuestSharedGameData(QuestSharedDataObject instance, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            Data = instance;
            BalancingData = questBalancingDataProvider.GetBalancingData(instance.NameId);
            if (Data.Tasks == null)
            {
                Data.Tasks = new List<TaskSharedDataObject>();
            }
            Tasks = new List<TaskSharedGameData>();
            foreach (TaskSharedDataObject task in Data.Tasks)
            {
                Tasks.Add(new TaskSharedGameData(task, taskBalancingDataProvider));
            }
        }

        /// <summary>
        /// True when no task is still progressing (completed, collected or skipped ones count as
        /// done); a quest without tasks is finished.
        /// </summary>
        public bool IsQuestFinished()
        {
            foreach (TaskSharedGameData task in Tasks)
            {
                if (task.Data.Status == TaskDoneState.Progressing)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sort key of an achievement in the collection list, lowest first: 0 for one that can be
        /// claimed (finished, or resolved and not yet claimed), 1 for one still in progress, 2 for
        /// one already claimed.
        /// </summary>
        public int GetAchievementStatusValue()
        {
            if (Data.Status == QuestStatusType.Claimed)
            {
                return 2;
            }
            if (Data.Status == QuestStatusType.Resolved || Data.Status == QuestStatusType.ResolvedAndUserConfirmed || IsQuestFinished())
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Applies quest changes recorded elsewhere (QuestChangesSharedDataObject) to a quest log.
        /// A change names its quest by UniqueId; a quest the log lacks is created from balancing
        /// first, a Removed one is dropped. Status and loot are taken over, task TriggersDone are
        /// deltas and add up, task loot is only replaced by non-empty loot. Each applied change
        /// raises the log's QuestChanged.
        /// </summary>
        public static void SynchQuestSharedDataDeltas(QuestLogSharedGameData questLog, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, List<QuestSharedDataObject> questChanges)
        {
            if (questChanges == null)
            {
                return;
            }

            foreach (QuestSharedDataObject change in questChanges)
            {
                QuestSharedGameData quest = questLog.Quests.Find(q => q.Data.UniqueId == change.UniqueId);
                if (change.Status == QuestStatusType.Removed)
                {
                    if (quest != null)
                    {
                        questLog.RemoveQuestFromLog(quest);
                    }
                    continue;
                }

                if (quest == null)
                {
                    quest = new QuestSharedGameData(change.NameId, questBalancingDataProvider, taskBalancingDataProvider);
                    quest.Data.UniqueId = change.UniqueId;
                    quest.Data.Level = change.Level;
                    questLog.AddQuest(quest);
                }

                quest.Data.Status = change.Status;
                if (change.Loot != null)
                {
                    quest.Data.Loot = change.Loot;
                }

                List<TaskSharedDataObject> taskChanges = change.Tasks ?? new List<TaskSharedDataObject>();
                foreach (TaskSharedDataObject taskChange in taskChanges)
                {
                    TaskSharedGameData task = quest.Tasks.Find(t => t.Data.NameId == taskChange.NameId);
                    if (task == null)
                    {
                        task = new TaskSharedGameData(new TaskSharedDataObject { NameId = taskChange.NameId }, taskBalancingDataProvider);
                        quest.Tasks.Add(task);
                        quest.Data.Tasks.Add(task.Data);
                    }
                    task.Data.TriggersDone += taskChange.TriggersDone;
                    task.Data.Status = taskChange.Status;
                    if (taskChange.Loot != null && taskChange.Loot.Count > 0)
                    {
                        task.Data.Loot = taskChange.Loot;
                    }
                }

                questLog.RaiseQuestChanged(quest.Data.Status, quest, taskChanges);
            }
        }
    }
}
