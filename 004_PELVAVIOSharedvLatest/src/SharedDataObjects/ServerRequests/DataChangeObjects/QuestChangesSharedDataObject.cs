/*
 * Collects quest and task changes into one protobuf-serializable list, and later replays that list
 * onto a quest log. ObserveQuestChanges hooks a handler onto the quest log's QuestChanged event,
 * runs a caller-supplied action, unhooks the handler and logs the gathered changes. Each event
 * goes through OnQuestChanged into AddChange. AddChange folds repeated changes to the same quest
 * into one entry, matched by unique id, and sums task trigger counts, matched by task name.
 * ApplyChangesOnQuests passes the list to QuestSharedGameData.SynchQuestSharedDataDeltas, and
 * MergeWithOtherChanges appends this list into another instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects
{
    [ProtoContract]
    public class QuestChangesSharedDataObject
    {
        private List<QuestSharedDataObject> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            m_questChanges = new List<QuestSharedDataObject>();

        /// <summary>
        /// This is field number 1 in the protobuf contract. The setter replaces the whole list.
        /// ToString, AddChange and MergeWithOtherChanges all enumerate or extend it, so it must not
        /// be set to null.
        /// </summary>
        [ProtoMember(1)]
        public List<QuestSharedDataObject> QuestChanges
        {
            get { return m_questChanges; }
            set { m_questChanges = value; }
        }


        /// <summary>
        /// Replaces the list made by the field initializer, so a newly constructed instance starts
        /// with an empty change list.
        /// </summary>
        public QuestChangesSharedDataObject()
        {
            QuestChanges = new List<QuestSharedDataObject>(); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
        }

        /// <summary>
        /// Builds debug text: a header, then for each quest its NameId, then one line per task with
        /// its name, accumulated TriggersDone and Status. ObserveQuestChanges logs this text after
        /// the observed actions run.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("[QuestChangesSharedDataObject] "); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            sb.AppendLine().Append("QuestChanges:"); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            foreach (QuestSharedDataObject quest in QuestChanges)
            {
                sb.Append(" ").Append(quest.NameId).Append(" Tasks:").AppendLine(); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                foreach (TaskSharedDataObject questTrigger in quest.Tasks)
                {
                    sb.Append("Name: ").Append(questTrigger.NameId).Append(" task progres ").Append(questTrigger.TriggersDone).Append(" task status ").Append(questTrigger.Status).AppendLine(); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                }
            }

            return sb.ToString();
        }



        /// <summary>
        /// Returns the action's result, or true when no action is given. Only QuestChanged events
        /// raised during the Invoke reach this instance. Changes made before or after it are not
        /// recorded.
        /// </summary>
        public bool ObserveQuestChanges(Func<bool> questModifyingActions, vLatest.SharedGameData.QuestLogSharedGameData questLog,
                        ILogger logger)
        {
            bool actionResult = true;
            // The lambda is stored in a local so that the same delegate instance can be removed
            // with -= afterwards. A second lambda expression would be a different delegate and
            // would not unsubscribe.
            Action<QuestStatusType, SharedGameData.QuestSharedGameData, List<TaskSharedDataObject>> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                questUpdate = (status, data, triggers) => OnQuestChanged(status, data, triggers, logger);
            questLog.QuestChanged += questUpdate;
            if (questModifyingActions != null)
            {
                actionResult = questModifyingActions.Invoke();
            }
            questLog.QuestChanged -= questUpdate;
            logger.Log(ToString()); // **** ATTENTION: NO LOCALIZATION HERE!!! ****

            return actionResult;
        }

        /// <summary>
        /// Logs the quest's unique id, its balancing NameId and its status, then each task change,
        /// before merging them through AddChange.
        /// </summary>
        private void OnQuestChanged(QuestStatusType status,
            vLatest.SharedGameData.QuestSharedGameData quest, List<TaskSharedDataObject> taskChanges, ILogger logger)
        {
            logger.Log(GetType(), "Got Quest change: " + quest.Data.UniqueId + " Name: " + quest.BalancingData.NameId + " quest status: " + quest.Data.Status); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            foreach (TaskSharedDataObject questTrigger in taskChanges)
            {
                logger.Log(GetType(), "Got Task change: " + questTrigger.NameId + " task state change " + questTrigger.Status + " task trigger change " + questTrigger.TriggersDone); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            }

            AddChange(quest, taskChanges);
        }

        /// <summary>
        /// Holds no logic of its own: the accumulated QuestChanges list and both balancing
        /// providers go straight to SynchQuestSharedDataDeltas.
        /// </summary>
        public void ApplyChangesOnQuests(vLatest.SharedGameData.QuestLogSharedGameData questLog,
            Chimera.Library.Components.Interfaces.IBalancingDataProvider<BalancingData.QuestBalancingData> questBalancingDataProvider,
            Chimera.Library.Components.Interfaces.IBalancingDataProvider<BalancingData.TaskBalancingData> questTriggerBalancingDataProvider)
        {
            vLatest.SharedGameData.QuestSharedGameData.SynchQuestSharedDataDeltas(questLog,
                questBalancingDataProvider, questTriggerBalancingDataProvider, QuestChanges);
        }

        /// <summary>
        /// Appends this instance's entries to the other instance's list and returns the other
        /// instance; this instance is left as it was. Quests are not matched by UniqueId here, so
        /// this [A] merged into other [B, A] gives [B, A, A].
        /// </summary>
        public QuestChangesSharedDataObject MergeWithOtherChanges(QuestChangesSharedDataObject other)
        {
            other.QuestChanges.AddRange(QuestChanges);
            return other;
        }

        /// <summary>
        /// Merges one quest event into the list. Example: the list holds quest q1 with task t1 at
        /// TriggersDone 2, and a change for q1 brings t1 with 3 and a new task t2. The result is t1
        /// at 5 with the new status, and t2 added as given.
        /// </summary>
        public void AddChange(vLatest.SharedGameData.QuestSharedGameData quest, List<TaskSharedDataObject> taskChanges)
        {
            bool foundQuest = false;
            foreach (QuestSharedDataObject questSharedDataObject in QuestChanges)
            {
                if (quest.Data.UniqueId != questSharedDataObject.UniqueId)
                {
                    continue;
                }
                // The loop does not stop at the first match, so if the list ever held two entries
                // with the same UniqueId, both would be updated.
                foundQuest = true;
                //update quest:
                questSharedDataObject.Status = quest.Data.Status;
                questSharedDataObject.Loot = quest.Data.Loot;
                questSharedDataObject.UniqueId = quest.Data.UniqueId;

                //merge updates into the tasks
                foreach (TaskSharedDataObject taskChange in taskChanges)
                {
                    bool foundTrigger = false;
                    foreach (TaskSharedDataObject taskSharedDataObject in questSharedDataObject.Tasks)
                    {
                        if (taskChange.NameId != taskSharedDataObject.NameId)
                        {
                            continue;
                        }
                        foundTrigger = true;
                        // TriggersDone is added, so task changes count as deltas, while Status is
                        // simply overwritten with the latest value.
                        taskSharedDataObject.TriggersDone += taskChange.TriggersDone;
                        taskSharedDataObject.Status = taskChange.Status;
                        // A null or empty loot list in the change keeps the loot recorded earlier.
                        if (taskChange.Loot != null && taskChange.Loot.Count > 0)
                        {
                            taskSharedDataObject.Loot = taskChange.Loot;
                        }
                    }
                    if (!foundTrigger)
                    {
                        // The change object itself is stored, so later merges for the same task
                        // add to that same object.
                        questSharedDataObject.Tasks.Add(taskChange);
                    }
                }
            }

            if (foundQuest)
            {
                return;
            }

            // A quest seen for the first time gets a new entry built from quest.Data. Its Tasks
            // list is new, but it holds the same task change objects that were passed in.
            QuestSharedDataObject questSharedDataObjectNew = new QuestSharedDataObject()
            {
                Level = quest.Data.Level,
                NameId = quest.Data.NameId,
                Tasks = new List<TaskSharedDataObject>(),
                Status = quest.Data.Status,
                Loot = quest.Data.Loot,
                UniqueId = quest.Data.UniqueId
            };
            foreach (TaskSharedDataObject taskSharedDataObject in taskChanges)
            {
                questSharedDataObjectNew.Tasks.Add(taskSharedDataObject);
            }
            QuestChanges.Add(questSharedDataObjectNew);
        }
    }
}
