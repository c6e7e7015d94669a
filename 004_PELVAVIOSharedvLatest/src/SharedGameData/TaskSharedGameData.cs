/*
 * Wraps a task's persisted record together with its balancing entry, built either fresh with
 * status Progressing and no triggers done, or from a stored record, using setters that return the
 * object for chaining. Balancing is looked up with TryGetBalancingData, so a missing entry leaves
 * the object partly filled instead of throwing.
 */
#region

using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

#endregion

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    public class TaskSharedGameData
    {
        #region base

        public TaskBalancingData BalancingData { get; set; }
        public TaskSharedDataObject Data { get; set; }
        public bool HasChanged { get; set; }
        public int AmountChanged { get; set; }

        #endregion

        public TaskSharedGameData SetInstancedData(
            TaskSharedDataObject instance)
        {
            Data = instance;
            return this;
        }

        public TaskSharedGameData SetBalancingData(TaskBalancingData balancing)
        {
            BalancingData = balancing;
            return this;
        }

        /// <summary>
        /// BalancingData must already be set, since the new record copies its NameId.
        /// </summary>
        public TaskSharedGameData CreateNewInstance()
        {
            SetInstancedData(new TaskSharedDataObject
            {
                NameId = BalancingData.NameId,
                Status = TaskDoneState.Progressing,
                TriggersDone = 0,
            });
            return this;
        }

        /// <summary>
        /// If no balancing exists for nameId, both BalancingData and Data stay null and the object
        /// is returned anyway.
        /// </summary>
        public TaskSharedGameData CreateNewInstance(
            string nameId,
            IBalancingDataProvider<TaskBalancingData> balancingDataProvider)
        {
            TaskBalancingData balancing = null;
            if (balancingDataProvider.TryGetBalancingData(nameId, out balancing))
            {
                SetBalancingData(
                    balancing)
                    .CreateNewInstance();
            }
            return this;
        }

        /// <summary>
        /// Data is always set; BalancingData stays null when no entry exists for the record's
        /// NameId.
        /// </summary>
        public TaskSharedGameData CreateFromInstance(
            TaskSharedDataObject instance,
            IBalancingDataProvider<TaskBalancingData> balancingDataProvider)
        {
            TaskBalancingData balancing = null;
            SetInstancedData(instance);
            if (balancingDataProvider.TryGetBalancingData(instance.NameId, out balancing))
            {
                SetBalancingData(balancing);
            }
            return this;
        }

        public TaskSharedGameData(
            TaskBalancingData balancing,
            TaskSharedDataObject data)
        {
            SetBalancingData(balancing).SetInstancedData(data);
        }

        public TaskSharedGameData(
            string nameId,
            IBalancingDataProvider<TaskBalancingData> balancingDataProvider)
        {
            CreateNewInstance(nameId, balancingDataProvider);
        }

        public TaskSharedGameData(
            TaskSharedDataObject instance,
            IBalancingDataProvider<TaskBalancingData> balancingDataProvider)
        {
            CreateFromInstance(instance, balancingDataProvider);
        }

        #region Extension

        public bool HasLoot()
        {
            // False for a null or empty loot list.
            return Data.Loot != null && Data.Loot.Count > 0;
        }

        public bool IsTaskLootClaimable()
        {
            // True for any status other than Progressing and CompletedAndCollected; it does not
            // check whether loot exists, which HasLoot covers.
            return Data.Status != TaskDoneState.CompletedAndCollected && Data.Status != TaskDoneState.Progressing; 
        }

        #endregion
    }
}
