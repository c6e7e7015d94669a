/*
 * Carries the server's answer to activating a clan perk: inventory, quest and social change sets,
 * an error code with optional text, and optionally the clan's updated data. ApplyChangesOnPlayer
 * replays the change sets on the player in inventory, quest, social order. If clan data is
 * present, it then replaces the player's current clan with a new game object built from that data
 * and sets up its perks. ServerLogicErrorToRestResult maps the error code to a REST result.
 */
using System;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
    [ProtoContract]
    public class ActivateClanPerkSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public ActivateClanPerkRequestError Error { get; set; }

        /// <summary>
        /// Free text that goes with Error; nothing in this class reads it.
        /// </summary>
        [ProtoMember(5)]
        public string ErrorText { get; set; }

        /// <summary>
        /// Null when the answer carries no clan, and then the player's current clan is left as it
        /// was.
        /// </summary>
        [ProtoMember(6)]
        public ClanSharedDataObject ClanData { get; set; }

        /// <summary>
        /// Empty change sets let ApplyChangesOnPlayer run without null checks when the message
        /// omits them.
        /// </summary>
        public ActivateClanPerkSharedDataObject()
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

            // Only the clan game object is swapped here. Unlike joining, the stored clan id and
            // banner in SocialEnvironment.Data are not written.
            if (ClanData != null)
            {
                // A fresh ClanSharedGameData replaces the previous one, so anything held only by
                // the old object is dropped. InitPerks is called through CurrentClan, so it has to
                // follow this assignment.
                player.SocialEnvironment.CurrentClan = new ClanSharedGameData(ClanData);
                player.SocialEnvironment.CurrentClan.InitPerks(timingService, inventoryService);
            }
        }

        /// <summary>
        /// An Error value this switch does not list throws instead of mapping to a result.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Example: NoClan and MissingBalancing both map to DataNotFound, and the three
            // perk-state and currency errors all map to SemanticError.
            switch (Error)
            {
                case ActivateClanPerkRequestError.None:
                    return RESTResultEnum.Success;
                case ActivateClanPerkRequestError.NoClan:
                case ActivateClanPerkRequestError.MissingBalancing:
                    return RESTResultEnum.DataNotFound;
                case ActivateClanPerkRequestError.PerkNotAvailable:
                case ActivateClanPerkRequestError.PerkAlreadyActive:
                case ActivateClanPerkRequestError.NotEnoughCurrency:
                    return RESTResultEnum.SemanticError;
                default:
                    throw new InvalidOperationException(String.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
