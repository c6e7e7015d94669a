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
    /// <summary>
    /// Result of fusing two flockers. An Error of None means success, and the three change sets
    /// plus UpdatedFlocker carry the outcome.
    /// </summary>
    [ProtoContract]
    public class FuseFlockerResultSharedDataObject : SharedDataBaseObject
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

        [ProtoMember(4)]
        public FlockerSharedDataObject UpdatedFlocker { get; set; }

        //---------------------------------------
        // Response Data
        //---------------------------------------
        [ProtoMember(5)]
        public FuseFlockerResult Error { get; set; }

        /// <summary>
        /// additional info for the Client about the given Error e.g. Serialized C# Exception
        /// </summary>
        [ProtoMember(6)]
        public string ErrorText { get; set; }

        /// <summary>
        /// apply changes to char. Can be invoked on old version when expected Data is not available. In this case no changes should be applied
        /// </summary>
        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService,
            ITimingService timingService,IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // This class has no constructor that creates the change objects. A change set that
            // was not set before this call is skipped.
            if (InventoryChanges != null)
                InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            if (QuestChanges != null)
                QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            if (SocialChanges != null)
                SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }
        #endregion

        #region Error Mapping

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // A missing or invalid source or target flocker maps to DataNotFound. Rule violations
            // such as fusing with itself, max level, too little currency, not in evolution, or the
            // source on an adventure map to SemanticError.
            switch (Error)
            {
                case FuseFlockerResult.InvalidSourceOrTargetFlocker:
                    return RESTResultEnum.DataNotFound;

                case FuseFlockerResult.NoFusionWithSelf:
                case FuseFlockerResult.MaxLevel:
                case FuseFlockerResult.NotEnoughCurrency:
                case FuseFlockerResult.NotInEvolution:
                case FuseFlockerResult.SourceFlockerOnAdventure:
                    return RESTResultEnum.SemanticError;

                case FuseFlockerResult.None:
                    return RESTResultEnum.Success;

                // Any FuseFlockerResult value not listed above throws. A new enum member needs a
                // case here before the server can send it.
                default:
                    throw new InvalidOperationException(
                        string.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
        #endregion
    }
}
