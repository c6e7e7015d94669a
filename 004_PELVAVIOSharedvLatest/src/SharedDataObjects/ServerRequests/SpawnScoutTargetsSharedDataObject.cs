/*
 * Carries a server reply for spawning scout targets as a protobuf-net message and replays it on
 * the client-side player model. ApplyChangesOnPlayer works in a fixed order. It first drops the
 * listed completed campaigns. It then removes and adds scout targets, wrapping each transferred
 * object in a ScoutTargetSharedGameData built with the scout balancing provider. Last, it applies
 * the inventory, quest and social change sets. MergeIntoFrequentUpdateContainer folds the same
 * payload into a shared frequent-update container, and ServerLogicErrorToRestResult turns Error
 * into a REST result code.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class SpawnScoutTargetsSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// Both lists start empty, so the loops in ApplyChangesOnPlayer run zero times when no
        /// targets are sent, unless a caller stores null through a setter.
        /// </summary>
        private List<ScoutTargetSharedDataObject> m_newScoutTargets = new List<ScoutTargetSharedDataObject>();
        private List<ScoutTargetSharedDataObject> m_removeScoutTargets = new List<ScoutTargetSharedDataObject>();

        [ProtoMember(1)]
        public List<ScoutTargetSharedDataObject> NewScoutTargets
        {
            get { return m_newScoutTargets; }
            set { m_newScoutTargets = value; }
        }
        [ProtoMember(2)]
        public SpawnScoutTargetsError Error { get; set; }

        [ProtoMember(3)]
        public string ErrorText { get; set; }

        [ProtoMember(4)]
        public List<ScoutTargetSharedDataObject> RemoveScoutTargets
        {
            get { return m_removeScoutTargets; }
            set { m_removeScoutTargets = value; }
        }

        [ProtoMember(5)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(6)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(7)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(10)]
        public List<string> CompletedCampaignsToRemove { get; set; }

        public List<ScoutTargetSharedGameData> ApplyChangesOnPlayer(PlayerSharedGameData player,
            IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider,
            IBalancingDataProvider<ScoutTargetBalancingData> scoutTargetBalancing)
        {
            // The step is skipped when either this list or the player's list is null, so a reply
            // without this field does not throw here.
            if (CompletedCampaignsToRemove != null && player.Data.CompletedCampaigns != null)
            {
                foreach (var campaignId in CompletedCampaignsToRemove)
                {
                    player.Data.CompletedCampaigns.Remove(campaignId);
                }
            }

            List<ScoutTargetSharedGameData> newScoutTargetList = new List<ScoutTargetSharedGameData>();

            // Every RemoveScoutTarget call runs before any AddScoutTarget call, so a target listed
            // in both lists is passed to removal first and to addition last.
            foreach (ScoutTargetSharedDataObject scoutTargetSharedDataObject in RemoveScoutTargets)
            {
                ScoutTargetSharedGameData scoutTargetSharedGameData = new ScoutTargetSharedGameData(scoutTargetSharedDataObject, scoutTargetBalancing);
                player.RemoveScoutTarget(scoutTargetSharedGameData);
            }

            foreach (ScoutTargetSharedDataObject scoutTargetSharedDataObject in NewScoutTargets)
            {
                ScoutTargetSharedGameData scoutTargetSharedGameData = new ScoutTargetSharedGameData(scoutTargetSharedDataObject, scoutTargetBalancing);
                player.AddScoutTarget(scoutTargetSharedGameData);
                // Only added targets are collected for the return value; removed ones are not
                // reported back to the caller.
                newScoutTargetList.Add(scoutTargetSharedGameData);
            }

            // The three change sets are used without a null check, so they must be set on any
            // instance passed here.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            return newScoutTargetList;
        }

        public override void MergeIntoFrequentUpdateContainer(ManagedFrequentUpdateSharedDataObject frequentUpdateSharedDataObject)
        {
            // This is plain assignment: the container's lists are replaced by these same list
            // references rather than appended to, and a null CompletedCampaignsToRemove is copied
            // as null.
            frequentUpdateSharedDataObject.NewScoutTargets = NewScoutTargets;
            frequentUpdateSharedDataObject.RemoveScoutTargets = RemoveScoutTargets;

            frequentUpdateSharedDataObject.CompletedCampaignsToRemove = CompletedCampaignsToRemove;
            // Unlike the lists, each change set is combined with the container's matching one
            // through MergeWithOtherChanges.
            InventoryChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.InventoryChanges);
            SocialChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.SocialChanges);
            QuestChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.QuestChanges);
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Only None counts as success; any other value throws InvalidOperationException whose
            // message names the enum type and the value.
            switch (Error)
            {
                case SpawnScoutTargetsError.None:
                    return RESTResultEnum.Success;
                default:
                    throw new InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
