using System;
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
    /// <summary>
    /// This is the response for sell of flocker data
    /// </summary>
    [ProtoContract]
    public class SellFlockerResultSharedDataObject : SharedDataBaseObject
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
        /// Any error that might have happened on the server
        /// </summary>
        [ProtoMember(4)]
        public SellFlockerError Error { get; set; }

        /// <summary>
        /// A text string that represents more information on an error
        /// </summary>
        [ProtoMember(5)]
        public string ErrorText { get; set; }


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
            // This class has no constructor that creates empty change objects. All three must be
            // set before this runs, or it throws a NullReferenceException.
            this.InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            this.QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            this.SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }


        /// <summary>
        /// Maps Error enums from this object to the common REST responses.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // A missing flocker maps to DataNotFound, and failed preconditions map to
            // SemanticError. Any value without a case throws, so new SellFlockerError members must
            // be added here.
            switch(this.Error)
            {
                case SellFlockerError.FlockerNull:
                    return RESTResultEnum.DataNotFound;

                // Each of these grouped errors means the sell was refused because a precondition
                // failed, not because data was missing.
                case SellFlockerError.OnlyOneFlockerLeft:
                case SellFlockerError.FlockerInEvolution: // preconditions are not fulfilled
                case SellFlockerError.FlockerOnAdventure:
                    return RESTResultEnum.SemanticError;

                case SellFlockerError.None:
                    return RESTResultEnum.Success;

                default:
                    throw new InvalidOperationException(string.Format("{0} unknown value: {1}", this.Error.GetType(), this.Error));
            }
        }

    }
}
