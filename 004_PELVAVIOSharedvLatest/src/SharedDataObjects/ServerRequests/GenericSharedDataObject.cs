/*
 * Carries the inventory, quest and social change sets of a generic server response, along with a
 * GenericSharedError and error text, as a protobuf message. ApplyChangesOnPlayer applies the three
 * sets to a player immediately. MergeIntoFrequentUpdateContainer instead hands them to a
 * ManagedFrequentUpdateSharedDataObject, whose own ApplyChangesOnPlayer applies its change sets on
 * every call. The constructor creates all three sets so both paths can call them without null
 * checks.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class GenericSharedDataObject : SharedDataBaseObject
    {
        #region ProtoBuf Members

        //---------------------------------------
        // ChangeData
        //---------------------------------------
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        //---------------------------------------
        // Response Data
        //---------------------------------------
        [ProtoMember(4)]
        public GenericSharedError Error { get; set; }

        /// <summary>
        /// additional info for the Client about the given Error e.g. Serialized C# Exception
        /// </summary>
        [ProtoMember(5)]
        public string ErrorText { get; set; }

        /// <summary>
        /// apply changes to client. Can be invoked on old version when expected Data is not available. In this case no changes should be applied
        /// </summary>
        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // Inventory, quests, then social: each set acts on its own part of the player, and
            // none of the calls is guarded against null.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        /// <summary>
        /// Pairs each local change set with the container's matching set and leaves the combining
        /// to MergeWithOtherChanges. Merging runs in the order inventory, social, quest.
        /// </summary>
        public override void MergeIntoFrequentUpdateContainer(ManagedFrequentUpdateSharedDataObject frequentUpdateSharedDataObject)
        {
            InventoryChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.InventoryChanges);
            SocialChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.SocialChanges);
            QuestChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.QuestChanges);
        }

        #endregion

        #region Init

        /// <summary>
        /// Gives every change set a value, so the apply and merge calls above work on a
        /// default-built object.
        /// </summary>
        public GenericSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        #endregion

        #region Error Mapping
        /// <summary>
        /// Uses the same GenericSharedError mapping as ManagedFrequentUpdateSharedDataObject.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            return GenericErrorToRestResult(Error);            
        }

        #endregion
    }
}
