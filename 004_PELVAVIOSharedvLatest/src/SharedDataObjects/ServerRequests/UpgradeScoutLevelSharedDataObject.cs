/*
 * Carries the server's answer to a scout level upgrade request: an error code with text, plus
 * inventory, quest and social change sets. ApplyChangesOnPlayer replays those change sets onto a
 * player's game data, and ServerLogicErrorToRestResult turns the error code into a REST result.
 * The error path and the change path are independent; the mapping throws for codes it does not
 * list.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class UpgradeScoutLevelSharedDataObject : SharedDataBaseObject
    {
        private UpdateScoutLevelError m_error;

        [ProtoMember(1)]
        public UpdateScoutLevelError Error
        {
            get { return m_error; }
            set { m_error = value; }
        }

        private string m_errorText;

        [ProtoMember(2)]
        public string ErrorText
        {
            get { return m_errorText; }
            set { m_errorText = value; }
        }

        private InventoryChangesSharedDataObject m_inventoryChanges;

        [ProtoMember(3)]
        public InventoryChangesSharedDataObject InventoryChanges
        {
            get { return m_inventoryChanges; }
            set { m_inventoryChanges = value; }
        }

        private QuestChangesSharedDataObject m_questChanges;

        [ProtoMember(4)]
        public QuestChangesSharedDataObject QuestChanges
        {
            get { return m_questChanges; }
            set { m_questChanges = value; }
        }

        private SocialChangesSharedDataObject m_socialChanges;

        [ProtoMember(5)]
        public SocialChangesSharedDataObject SocialChanges
        {
            get { return m_socialChanges; }
            set { m_socialChanges = value; }
        }

        /// <summary>
        /// Applies the three change sets in a fixed order (inventory, then quests, then social
        /// messages), each onto the matching part of the player. All three change objects must be
        /// set; a null one throws NullReferenceException at its step, and the steps already run
        /// stay applied.
        /// </summary>
        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        /// <summary>
        /// None maps to Success and NotEnoughCurrency to SemanticError. Any other
        /// UpdateScoutLevelError value, including a new enum member or an undefined number cast to
        /// the enum, reaches the default branch and throws, so a new error code needs its own case
        /// here.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                case UpdateScoutLevelError.None:
                    return RESTResultEnum.Success;
                case UpdateScoutLevelError.NotEnoughCurrency:
                    return RESTResultEnum.SemanticError;
                default:
                    // The message names the enum type and the value, so an undefined value 5 is
                    // reported as the number 5 after "unknown value: ".
                    throw new System.InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
