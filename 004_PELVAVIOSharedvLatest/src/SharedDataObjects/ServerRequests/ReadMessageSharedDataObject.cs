using System.Linq;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedGameData;


namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    ///<summary>
    /// This is the response got back from the server.
    ///</summary>
    [ProtoContract]
    public class ReadMessageSharedDataObject : SharedDataBaseObject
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
        /// The id of the clan the player has eventually joined because of the invitation.
        /// </summary>
        [ProtoMember(6)]
        public string JoinedClanId { get; set; }



        /// <summary>
        /// Applies the changes to the player.
        /// </summary>
        /// <param name="player">The player.</param>
        /// <param name="inventoryService">The inventory service.</param>
        /// <param name="timingService">The timing service.</param>
        /// <param name="questBalancingDataProvider">The quest balancing data provider.</param>
        /// <param name="taskBalancingDataProvider">The task balancing data provider.</param>
        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, Chimera.Library.Components.Interfaces.ITimingService timingService, Chimera.Library.Components.Interfaces.IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, Chimera.Library.Components.Interfaces.IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // The three change objects are used without null checks. The constructor creates empty
            // ones, so a response that omits them still applies, but a null assigned later would
            // throw here. The order is inventory, then quests, then messages.
            this.InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            this.QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            this.SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            // A null or empty id leaves the current clan unchanged, so a response without a join
            // never clears the player's clan.
            if (!string.IsNullOrEmpty(this.JoinedClanId))
            {
                player.SocialEnvironment.Data.CurrentClanId = this.JoinedClanId;
            }
        }



        /// <summary>
        /// Like ApplyChangesOnPlayer, this copies JoinedClanId only when it is set, so a null
        /// here keeps any clan id already held by the container.
        /// </summary>
        public override void MergeIntoFrequentUpdateContainer(ManagedFrequentUpdateSharedDataObject frequentUpdateSharedDataObject)
        {
            // Copy the inventory, social and quest changes into one framedata.
            if (!string.IsNullOrEmpty(this.JoinedClanId))
            {
                frequentUpdateSharedDataObject.JoinedClanId = this.JoinedClanId;
            }

            this.InventoryChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.InventoryChanges);


            this.SocialChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.SocialChanges);

            this.QuestChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.QuestChanges);
        }



        public ReadMessageSharedDataObject()
        {
            // Only to allow the default serializing of the passed data object in case the other side e.g. server side does
            // no know it explicitly
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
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
