/*
 * Carries the server's answer to a request to join a clan: inventory, quest and social change
 * sets, an error code with optional text, and the joined clan's data. ApplyChangesOnPlayer replays
 * the change sets on the player in inventory, quest, social order. If clan data came back, it then
 * records the clan's id and banner in the player's social data and builds a new current clan
 * object with its perks set up. ServerLogicErrorToRestResult maps the error code to a REST result.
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
    public class JoinClanSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public JoinClanRequestError Error { get; set; }

        /// <summary>
        /// Free text that goes with Error; nothing in this class reads it.
        /// </summary>
        [ProtoMember(5)]
        public string ErrorText { get; set; }

        /// <summary>
        /// Null when the join produced no clan, and then ApplyChangesOnPlayer leaves the player's
        /// clan id, banner and clan object untouched.
        /// </summary>
        [ProtoMember(6)]
        public ClanSharedDataObject ClanData { get; set; }

        /// <summary>
        /// Empty change sets let ApplyChangesOnPlayer run without null checks when the message
        /// omits them.
        /// </summary>
        public JoinClanSharedDataObject()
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

            if (ClanData != null)
            {
                // The id and banner are copied into the player's social data and the clan object
                // is then rebuilt from the same ClanData, so both name the same clan once this
                // block ends.
                player.SocialEnvironment.Data.CurrentClanId = ClanData.UniqueId;
                player.SocialEnvironment.Data.Banner = ClanData.Banner;
                // InitPerks runs on the new clan object, so it follows the assignment.
                player.SocialEnvironment.CurrentClan = new ClanSharedGameData(ClanData);
                player.SocialEnvironment.CurrentClan.InitPerks(timingService, inventoryService);
            }
        }

        /// <summary>
        /// An Error value this switch does not list throws instead of mapping to a result.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Example: the six rule violations, from NotUnlockedClanCreation to AlreadyJoined, all
            // map to SemanticError, while Exception maps to DatabaseError.
            switch (Error)
            {
                case JoinClanRequestError.None:
                    return RESTResultEnum.Success;
                case JoinClanRequestError.NoValidClan:
                    return RESTResultEnum.DataNotFound;
                case JoinClanRequestError.NotUnlockedClanCreation:
                case JoinClanRequestError.MemberInOtherClan:
                case JoinClanRequestError.JoinRequirementFailed:
                case JoinClanRequestError.ClanAlreadyFull:
                case JoinClanRequestError.WrongJoinType:
                case JoinClanRequestError.AlreadyJoined:
                    return RESTResultEnum.SemanticError;
                case JoinClanRequestError.Exception:
                    return RESTResultEnum.DatabaseError;
                default:
                    throw new InvalidOperationException(String.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }
        }
    }
}
