/*
 * Carries the server's answer to joining an event and replays it on the local player.
 * ApplyChangesOnPlayer applies the inventory, quest and social change sets and then stores the
 * joined setup id in the player's event data. ServerLogicErrorToRestResult maps the Error code to
 * a REST result and throws for any code it does not handle.
 */
using System;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
    [ProtoContract]
    public class JoinEventSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public JoinEventRequestError Error { get; set; }

        [ProtoMember(5)]
        public string ErrorText { get; set; }

        /// <summary>
        /// Copied into the player's event data by ApplyChangesOnPlayer, replacing any earlier
        /// value, null included.
        /// </summary>
        [ProtoMember(6)]
        public string JoinedEventSetupNameId { get; set; }


        /// <summary>
        /// The three change sets run in the order inventory, quests, social before the joined setup
        /// id is written.
        /// </summary>
        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, ILogger logger)
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId = JoinedEventSetupNameId;
        }

        /// <summary>
        /// Creates the three change sets so ApplyChangesOnPlayer can use them on a new object
        /// without a null reference.
        /// </summary>
        public JoinEventSharedDataObject():base()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Both AlreadyJoinedEvent and EventNotRunning map to SemanticError, EventNotExisting
            // to DataNotFound, and None to Success.
            switch(Error)
            {
                case JoinEventRequestError.AlreadyJoinedEvent: return RESTResultEnum.SemanticError;
                case JoinEventRequestError.EventNotExisting: return RESTResultEnum.DataNotFound;
                case JoinEventRequestError.EventNotRunning: return RESTResultEnum.SemanticError;
                    
                case JoinEventRequestError.None: return RESTResultEnum.Success;
            }
            // Any Error value without a case, for example a newly added enum member, ends here
            // with its type and value in the message.
            throw new InvalidOperationException(String.Format("{0} unknown value: {1}", Error.GetType(), Error));
        }
    }       
}
