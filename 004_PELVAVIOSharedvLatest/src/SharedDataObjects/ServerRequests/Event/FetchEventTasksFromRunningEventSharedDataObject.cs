/*
 * Carries the server's answer to fetching the event tasks of a running event and replays it on the
 * local player. ApplyChangesOnPlayer first records which event the current event quests belong to.
 * It then removes the listed old event quests and only after that applies the inventory, quest and
 * social change sets. The Error property uses the same JoinEventRequestError codes as the join
 * request, and ServerLogicErrorToRestResult maps them in the same way.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event
{
    [ProtoContract]
    public class FetchEventTasksFromRunningEventSharedDataObject : SharedDataBaseObject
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
        /// Written to CurrentEventQuestsAssociatedEventId on the player, replacing any earlier
        /// value, null included.
        /// </summary>
        [ProtoMember(6)]
        public string EventQuestsAssociatedEventId { get; set; }

        /// <summary>
        /// Starts empty, so the removal loop in ApplyChangesOnPlayer runs zero times when the
        /// server lists no quests.
        /// </summary>
        List<String> m_eventQuestsToRemove = new List<String>();

        [ProtoMember(7)]
        public List<String> EventQuestsToRemove
        {
            get { return m_eventQuestsToRemove; }
            set { m_eventQuestsToRemove = value; }
        }

        /// <summary>
        /// Creates the three change sets so ApplyChangesOnPlayer can call them on a new object
        /// without a null reference.
        /// </summary>
        public FetchEventTasksFromRunningEventSharedDataObject():base()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, ILogger logger)
        {
            // The event id is set before any quest changes, so it is already updated when the new
            // event quests reach the log.
            player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId = EventQuestsAssociatedEventId;

            // Removal runs before QuestChanges is applied, which is the reverse of the
            // finish-event request, so any quests that QuestChanges adds are not affected by this
            // loop.
            foreach(var questToRemove in EventQuestsToRemove)
            {
                player.QuestLog.RemoveQuestFromLog(questToRemove);
            }

            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Same mapping as the join request: AlreadyJoinedEvent and EventNotRunning give
            // SemanticError, EventNotExisting gives DataNotFound, None gives Success.
            switch(Error)
            {
                case JoinEventRequestError.AlreadyJoinedEvent: return RESTResultEnum.SemanticError;
                case JoinEventRequestError.EventNotExisting: return RESTResultEnum.DataNotFound;
                case JoinEventRequestError.EventNotRunning: return RESTResultEnum.SemanticError;
                    
                case JoinEventRequestError.None: return RESTResultEnum.Success;
            }
            // Any Error value with no case above ends here, with its enum type and value in the
            // message.
            throw new InvalidOperationException(String.Format("{0} unknown value: {1}", Error.GetType(), Error));
        }
    }       
}
