using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    /// <summary>
    /// The player's quest log. Quests wraps the quests of Data.Quests; adding and removing through
    /// this class keeps both lists in step.
    /// </summary>
    public class QuestLogSharedGameData
    {
        public QuestLogBalancingData BalancingData { get; set; }
        public QuestLogSharedDataObject Data { get; set; }
        public List<QuestSharedGameData> Quests { get; set; }

        /// <summary>
        /// Raised with the quest's status, the quest and the tasks that changed.
        /// </summary>
        public event Action<QuestStatusType, QuestSharedGameData, List<TaskSharedDataObject>> QuestChanged;

        /// <summary>
        /// A new, empty quest log from its balancing.
        /// </summary>
        public QuestLogSharedGameData(string nameId, IBalancingDataProvider<QuestLogBalancingData> balancingDataProvider)
        {
            BalancingData = balancingDataProvider.GetBalancingData(nameId);
            Data = new QuestLogSharedDataObject
            {
                NameId = nameId,
                Quests = new List<QuestSharedDataObject>()
            };
            Quests = new List<QuestSharedGameData>();
        }

        /// <summary>
        /// An existing quest log; FillQuestLog wraps its quests.
        /// </summary>
        public QuestLogSharedGameData(QuestLogSharedDataObject instance, IBalancingDataProvider<QuestLogBalancingData> balancingDataProvider)
        {
            Data = instance;
            BalancingData = balancingDataProvider.GetBalancingData(instance.NameId);
            if (Data.Quests == null)
            {
                Data.Quests = new List<QuestSharedDataObject>();
            }
            Quests = new List<QuestSharedGameData>();
        }

        /// <summary>
        /// Wraps every quest of the instance data with its balancing, replacing Quests.
        /// </summary>
        /// <summary>
        /// Where the client keeps what only it knows about the quests (e.g. which were seen); null
        /// on the server.
        /// </summary>
        public IPersistentKeyValueStorage ClientPersistence { get; private set; }

        public QuestLogSharedGameData SetClientPersistenceStrategy(IPersistentKeyValueStorage clientPersistence)
        {
            ClientPersistence = clientPersistence;
            return this;
        }

        public void FillQuestLog(QuestLogSharedDataObject instance, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            Quests = new List<QuestSharedGameData>();
            if (instance.Quests == null)
            {
                return;
            }
            foreach (QuestSharedDataObject quest in instance.Quests)
            {
                Quests.Add(new QuestSharedGameData(quest, questBalancingDataProvider, taskBalancingDataProvider));
            }
        }

        public void AddQuest(QuestSharedGameData quest)
        {
            Quests.Add(quest);
            if (!Data.Quests.Contains(quest.Data))
            {
                Data.Quests.Add(quest.Data);
            }
        }

        /// <summary>
        /// The first quest with this NameId, or null.
        /// </summary>
        public QuestSharedGameData GetQuestGameDataByName(string nameId)
        {
            return Quests.Find(q => q.Data.NameId == nameId);
        }

        public void RemoveQuestFromLog(QuestSharedGameData quest)
        {
            Quests.Remove(quest);
            Data.Quests.Remove(quest.Data);
        }

        /// <summary>
        /// Removes every quest with this NameId.
        /// </summary>
        public void RemoveQuestFromLog(string nameId)
        {
            Quests.RemoveAll(q => q.Data.NameId == nameId);
            Data.Quests.RemoveAll(q => q.NameId == nameId);
        }

        public void RaiseQuestChanged(QuestStatusType status, QuestSharedGameData quest, List<TaskSharedDataObject> taskChanges)
        {
            if (QuestChanged != null)
            {
                QuestChanged(status, quest, taskChanges);
            }
        }
    }
}
