/*
 * Carries the server's answer to a request to leave a clan: inventory, quest and social change
 * sets, plus an error code with optional text. ApplyChangesOnPlayer replays the change sets on the
 * player in inventory, quest, social order. Only when the error code is None does it also clear
 * the player's clan id and current clan object. ServerLogicErrorToRestResult maps the error code
 * to a REST result.
 */
using System;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
    [ProtoContract]
    public class LeaveClanSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public LeaveClanRequestError Error { get; set; }

        /// <summary>
        /// Free text that goes with Error; nothing in this class reads it.
        /// </summary>
        [ProtoMember(5)]
        public string ErrorText { get; set; }

        /// <summary>
        /// Empty change sets let ApplyChangesOnPlayer run without null checks when the message
        /// omits them.
        /// </summary>
        public LeaveClanSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, ILogger logger)
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            // This answer carries no clan data, so success is decided by Error alone. On any
            // error, for example IsClanLeader, the player keeps the current clan, although the
            // change sets above have still been applied.
            if (Error == LeaveClanRequestError.None)
            {
                // An empty string, not null, is written as the "no clan" id. The banner stored in
                // the same data is not reset here.
                player.SocialEnvironment.Data.CurrentClanId = string.Empty;
                player.SocialEnvironment.CurrentClan = null;
            }
        }

        /// <summary>
        /// An Error value this switch does not list throws instead of mapping to a result.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Example: IsNotInClan maps to DataNotFound, IsClanLeader maps to SemanticError, and
            // None maps to Success.
            switch (Error)
            {
                case LeaveClanRequestError.None:
                    return RESTResultEnum.Success;
                case LeaveClanRequestError.IsNotInClan:
                    return RESTResultEnum.DataNotFound;
                case LeaveClanRequestError.IsClanLeader:
                    return RESTResultEnum.SemanticError;
                default:
                    throw new InvalidOperationException(String.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
