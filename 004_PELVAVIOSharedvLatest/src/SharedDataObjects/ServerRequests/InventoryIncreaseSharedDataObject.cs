/*
 * Carries the server's reply to a request to raise an inventory limit: the new limit, an error
 * code with text, and inventory, quest and social change sets. ApplyChangesOnPlayer applies
 * whichever change sets are present to the player, and ServerLogicErrorToRestResult maps the error
 * code to a REST result category.
 */
using System;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract()]
    public class InventoryIncreaseSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }
        
        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public Int32 NewLimit { get; set; }
        [ProtoMember(5)]
        public InventoryIncreaseError Error { get; set; }
        [ProtoMember(6)]
        public String ErrorText { get; set; }
        
        /// <summary>
        /// No constructor creates the three change objects, so any that did not arrive in the message
        /// and was not set before this runs is skipped.
        /// </summary>
        public void ApplyChangesOnPlayer(
            PlayerSharedGameData player, 
            IInventoryService inventoryService, 
            ITimingService timingService, 
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, 
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // Each change set is checked on its own, so a reply that carries only QuestChanges
            // still updates the quest log while inventory and messages stay untouched.
            if (InventoryChanges != null) InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            if (QuestChanges != null) QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            if (SocialChanges != null) SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        /// <summary>
        /// Both failure codes, NotEnoughCurrency and MaximumAlreadyReached, count as SemanticError;
        /// None is Success, and any other value throws InvalidOperationException with the enum type
        /// and value in the message.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                case InventoryIncreaseError.NotEnoughCurrency:
                case InventoryIncreaseError.MaximumAlreadyReached:
                    return RESTResultEnum.SemanticError;
                case InventoryIncreaseError.None:
                    return RESTResultEnum.Success;
                default:
                    throw new InvalidOperationException(String.Format("{0} unknown value: {1}",
                        Error.GetType(), Error));
            }
        }
    }
}
