/*
 * Protobuf response object for collecting event items. It carries an error code, error text, and
 * the inventory, quest and social changes the server made. ApplyChangesOnPlayer replays those
 * three change sets onto the player's inventory, quest log and social environment.
 * ServerLogicErrorToRestResult turns the error code into a REST result.
 */
using System;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using Chimera.Library.Components.Interfaces;


namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League
{
    [ProtoContract]
    public class CollectEventItemSharedDataObject : SharedDataBaseObject
    {
        private CollectEventItemRequestError
            m_error;
        private string
            m_errorText;

        private InventoryChangesSharedDataObject
            m_inventoryChangesSharedDataObject;

        private QuestChangesSharedDataObject
            m_questChangesSharedDataObject;

        private SocialChangesSharedDataObject
            m_socialChangesSharedDataObject;

        [ProtoMember(1)]
        public CollectEventItemRequestError Error
        {
            get { return m_error; }
            set { m_error = value; }
        }


        /// <summary>
        /// ErrorText uses member number 2 even though it is declared last; the numbers, not the
        /// declaration order, fix the wire layout.
        /// </summary>
        [ProtoMember(3)]
        public InventoryChangesSharedDataObject
            InventoryChanges
        {
            get { return m_inventoryChangesSharedDataObject; }
            set { m_inventoryChangesSharedDataObject = value; }
        }

        [ProtoMember(4)]
        public QuestChangesSharedDataObject
            QuestChanges
        {
            get { return m_questChangesSharedDataObject; }
            set { m_questChangesSharedDataObject = value; }
        }

        [ProtoMember(5)]
        public SocialChangesSharedDataObject
            SocialChanges
        {
            get { return m_socialChangesSharedDataObject; }
            set { m_socialChangesSharedDataObject = value; }
        }

        [ProtoMember(2)]
        public string ErrorText
        {
            get { return m_errorText; }
            set { m_errorText = value; }
        }

        /// <summary>
        /// Applies inventory, then quest, then social changes, each through its own Apply method.
        /// All three change properties must be non-null; the constructor sets them. The logger
        /// parameter is passed in but nothing here uses it.
        /// </summary>
        public void ApplyChangesOnPlayer(SharedGameData.PlayerSharedGameData player,
            IInventoryService inventoryService,
            ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData>
                taskBalancingDataProvider, Chimera.Library.Components.Interfaces.ILogger logger
            )
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        /// <summary>
        /// Creates empty change sets, so an instance built without any changes still applies
        /// cleanly and changes nothing.
        /// </summary>
        public CollectEventItemSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        /// <summary>
        /// NoEventJoined, NoEventRunning and NoItemsToCollect map to SemanticError, and None maps
        /// to Success. Any other value throws InvalidOperationException naming the enum type and
        /// value.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                case CollectEventItemRequestError.NoEventJoined:
                case CollectEventItemRequestError.NoEventRunning:
                case CollectEventItemRequestError.NoItemsToCollect:
                    return RESTResultEnum.SemanticError;
                case CollectEventItemRequestError.None:
                    return RESTResultEnum.Success;
            }
            throw new InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
        }
    }
}
