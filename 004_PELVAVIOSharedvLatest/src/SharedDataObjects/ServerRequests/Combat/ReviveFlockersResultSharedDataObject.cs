/*
 * Carries the result of a revive-flockers request as a protobuf message with tags 1 to 5:
 * inventory, quest and social change sets plus an error code and text. ApplyChangesOnPlayer
 * applies the change sets to a PlayerSharedGameData in the order inventory, quests, social, and
 * ServerLogicErrorToRestResult maps the error to the REST result for the response.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
    [ProtoContract]
    public class ReviveFlockersResultSharedDataObject : SharedDataBaseObject
    {
        private InventoryChangesSharedDataObject m_inventoryChanges;
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges
        {
            get => m_inventoryChanges;
            set => m_inventoryChanges = value;
        }
        
        private QuestChangesSharedDataObject m_questChanges;
        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges
        {
            get => m_questChanges;
            set => m_questChanges = value;
        }
        
        private SocialChangesSharedDataObject m_socialChanges;
        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges
        {
            get => m_socialChanges;
            set => m_socialChanges = value;
        }
        
        private ReviveFlockersError m_error;
        [ProtoMember(4)]
        public ReviveFlockersError Error
        {
            get => m_error;
            set => m_error = value;
        }

        private string m_errorText;
        [ProtoMember(5)]
        public string ErrorText
        {
            get => m_errorText;
            set => m_errorText = value;
        }

        /// <summary>
        /// InventoryChanges and QuestChanges are dereferenced directly and must be non-null before
        /// this is called; SocialChanges is optional.
        /// </summary>
        public void ApplyChangesOnPlayer(
            PlayerSharedGameData player,
            IInventoryService inventoryService,
            ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            // The null-conditional call skips social changes entirely when none were sent, leaving
            // the player's social environment untouched.
            SocialChanges?.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        /// <summary>
        /// NotEnoughCurrency becomes SemanticError and None becomes Success; any other value throws
        /// InvalidOperationException with the enum type and value in its message.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                case ReviveFlockersError.NotEnoughCurrency:
                    return RESTResultEnum.SemanticError;
                case ReviveFlockersError.None:
                    return RESTResultEnum.Success;
                default:
                    throw new System.InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
