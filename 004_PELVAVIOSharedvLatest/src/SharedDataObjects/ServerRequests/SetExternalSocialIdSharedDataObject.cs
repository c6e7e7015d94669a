using System.Linq;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;


namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    ///<summary>
    /// This is the response got back from the server.
    ///</summary>
    [ProtoContract]
    public class SetExternalSocialIdSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// The changes in the inventory of the player.
        /// </summary>
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }


        /// <summary>
        /// The changes in the quest log of the player.
        /// </summary>
        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }


        /// <summary>
        /// The changes in the social environment of the player.
        /// </summary>
        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }


        /// <summary>
        /// Any error that might have happened on the server.
        /// </summary>
        [ProtoMember(4)]
        public GenericSharedError Error { get; set; }

        /// <summary>
        /// A text string that represents more information on an error.
        /// </summary>
        [ProtoMember(5)]
        public string ErrorText { get; set; }

        /// <summary>
        /// The new External Social ID
        /// </summary>
        [ProtoMember(6)]
        public string ExternalSocialId { get; set; }


        /// <summary>
        /// Applies the changes to the player.
        /// </summary>
        /// <param name="player">The player.</param>
        /// <param name="inventoryService">The inventory service.</param>
        /// <param name="timingService">The timing service.</param>
        /// <param name="questBalancingDataProvider">The quest balancing data provider.</param>
        /// <param name="taskBalancingDataProvider">The task balancing data provider.</param>
        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // The change objects are created by the constructor, so a response that omits them
            // still applies as empty changes.
            this.InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            this.QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            this.SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
            // The id is assigned without a check and after the change sets, so a null or empty
            // value clears the stored id. It also wins over any value the social changes may have
            // written.
            player.SocialEnvironment.Data.ExternalSocialId = this.ExternalSocialId;
        }


        public SetExternalSocialIdSharedDataObject()
        {
            // Only to allow the default serializing of the passed data object in case the other side e.g. server side does
            // no know it explicitly
            this.InventoryChanges = new InventoryChangesSharedDataObject();
            this.QuestChanges = new QuestChangesSharedDataObject();
            this.SocialChanges = new SocialChangesSharedDataObject();
        }

        /// <summary>
        /// Error is a GenericSharedError, so the shared mapping from the base class decides the
        /// result code.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            return GenericErrorToRestResult(this.Error);
        }
    }
}
