/*
 * Carries the server's reply to joining a league and applies it to the player's shared game data.
 * ApplyChangesOnPlayer applies the inventory, quest and social change sets first, then writes the
 * joined schedule, past schedule and league name identifiers onto the player's league environment
 * and logs the schedule id. Unlike the finish-league reply, it does not write JoinedLeagueGroupId,
 * so the player keeps whatever group id was stored before. ServerLogicErrorToRestResult maps the
 * join error code to a REST result category.
 */
using System;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract()]
    public class JoinLeagueSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// All three change sets are created up front because ApplyChangesOnPlayer dereferences
        /// them without null checks.
        /// </summary>
        public JoinLeagueSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }
        
        [ProtoMember(1)]
        public LeagueJoinRequestError Error { get; set; }
        
        [ProtoMember(2)]
        public String ErrorText { get; set; }

        [ProtoMember(3)]
        public string JoinedLeagueId { get; set; }
        
        [ProtoMember(4)]
        public string JoinedScheduleId { get; set; }
        
        [ProtoMember(5)]
        public string PastJoinLeagueUniqueId { get; set; }
        
        [ProtoMember(6)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }
        
        [ProtoMember(7)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }
        
        [ProtoMember(8)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        public void ApplyChangesOnPlayer
        (
            PlayerSharedGameData player, 
            IInventoryService inventoryService, 
            ITimingService timingService, 
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, 
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider,
            IBalancingDataProvider<LeagueSetupBalancingData> leagueSetupBalancing,
            IBalancingDataProvider<LeagueBalancingData> leagueBalancingDataProvider,
            ILogger logger
        )
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            var playerLeague = player.SocialEnvironment.LeagueEnvironment;
            // These writes overwrite unconditionally, so a null identifier in the reply clears the
            // stored one.
            playerLeague.Data.JoinedScheduleId = JoinedScheduleId;
            // The reply field names differ from the stored ones: PastJoinLeagueUniqueId goes to
            // PastJoinedScheduleId and JoinedLeagueId goes to JoinedLeagueNameId.
            playerLeague.Data.PastJoinedScheduleId = PastJoinLeagueUniqueId;
            playerLeague.Data.JoinedLeagueNameId = JoinedLeagueId;
            logger.Log(GetType(), "Current League unique id: " + JoinedScheduleId);
        }
        
        /// <summary>
        /// Example: AlreadyJoined, NoLeagueToJoin and LeagueResultPending all map to SemanticError,
        /// InvalidLeagueSetup to DataNotFound and None to Success; any other value throws
        /// InvalidOperationException.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                case LeagueJoinRequestError.InvalidLeagueSetup:
                    return RESTResultEnum.DataNotFound;

                case LeagueJoinRequestError.AlreadyJoined:
                case LeagueJoinRequestError.NoLeagueToJoin:
                case LeagueJoinRequestError.LeagueResultPending:
                    return RESTResultEnum.SemanticError;

                case LeagueJoinRequestError.None:
                    return RESTResultEnum.Success;

                default:
                    throw new InvalidOperationException(String.Format("{0} unknown value: {1}",
                        Error.GetType(), Error));
            }
        }
    }
}
