/*
 * Carries the server reply to a scout update as a protobuf-net message. ApplyChangesOnPlayer
 * replays its inventory, quest and social change sets on the player.
 * MergeIntoFrequentUpdateContainer folds the same three sets into a shared frequent-update
 * container. ServerLogicErrorToRestResult maps the error to a REST result.
 */
using System;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class UpdateScoutsSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public string ErrorText { get; set; }

        [ProtoMember(2)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(3)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(4)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(5)]
        public UpdateScoutsError Error { get; set; }

        [ProtoMember(6)]
        public string ScoutUpdateTimerId { get; set; }

        public void ApplyChangesOnPlayer(PlayerSharedGameData player,
            IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // The change sets are used without null checks, so each must be set before this runs;
            // they are applied in the order inventory, quests, social.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        public override void MergeIntoFrequentUpdateContainer(ManagedFrequentUpdateSharedDataObject frequentUpdateSharedDataObject)
        {
            // Each change set is handed the container's matching change set through
            // MergeWithOtherChanges. Only these three sets are passed to the container.
            InventoryChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.InventoryChanges);
            SocialChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.SocialChanges);
            QuestChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.QuestChanges);
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                // Only None maps to Success; every other value throws InvalidOperationException
                // with the enum type and value in its message.
                case UpdateScoutsError.None:
                    return RESTResultEnum.Success;
                default:
                    throw new InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
