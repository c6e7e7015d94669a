/*
 * Carries the server's answer to a request for spawning event items, with four counts for items to
 * add to and remove from the town and the island. ApplyChangesOnPlayer applies only the inventory,
 * quest and social change sets and does not touch those counts. MergeIntoFrequentUpdateContainer
 * passes the same three change sets to a frequent-update container instead.
 * ServerLogicErrorToRestResult maps the Error code to a REST result.
 */
using System;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League
{
    /// <summary>
    /// The tags here differ from the sibling requests, with Error at 1 and the change sets at 3 to
    /// 5, so each type must be read back with its own contract.
    /// </summary>
    [ProtoContract]
    public class SpawnEventItemsSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public SpawnEventItemsRequestError Error { get; set; }

        [ProtoMember(2)]
        public string ErrorText { get; set; }

        [ProtoMember(3)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(4)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(5)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        /// <summary>
        /// Counts of town and island items for the caller to act on; ApplyChangesOnPlayer does not
        /// apply these four values to the player.
        /// </summary>
        [ProtoMember(6)]
        public int TownItemsToAdd { get; set; }

        [ProtoMember(7)]
        public int TownItemsToRemove { get; set; }

        [ProtoMember(8)]
        public int IslandItemsToAdd { get; set; }

        [ProtoMember(9)]
        public int IslandItemsToRemove { get; set; }

        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, ILogger logger)
        {
            // Applies inventory, then quests, then social changes, the same order as the other
            // event requests.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        /// <summary>
        /// Hands each of the three change sets to MergeWithOtherChanges along with the container's
        /// matching set, in the order inventory, social, quests, and leaves the item counts out.
        /// </summary>
        public override void MergeIntoFrequentUpdateContainer(FrequentUpdate.ManagedFrequentUpdateSharedDataObject frequentUpdateSharedDataObject)
        {
            InventoryChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.InventoryChanges);
            SocialChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.SocialChanges);
            QuestChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.QuestChanges);
        }

        /// <summary>
        /// Creates the three change sets so both ApplyChangesOnPlayer and
        /// MergeIntoFrequentUpdateContainer can use them on a new object without a null reference.
        /// </summary>
        public SpawnEventItemsSharedDataObject():base()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Only two codes are known here: NoEventRunning gives SemanticError and None gives
            // Success.
            switch(Error)
            {
                case SpawnEventItemsRequestError.NoEventRunning: return RESTResultEnum.SemanticError;
                case SpawnEventItemsRequestError.None: return RESTResultEnum.Success;
            }
            // Any other SpawnEventItemsRequestError value throws, with its enum type and value in
            // the message.
            throw new InvalidOperationException(String.Format("{0} unknown value: {1}", Error.GetType(), Error));
        }
    }       
}
