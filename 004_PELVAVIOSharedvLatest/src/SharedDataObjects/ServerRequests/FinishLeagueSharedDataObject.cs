/*
 * Carries the server's reply to finishing a league, serialized with protobuf, and lets the client
 * replay it onto the player's shared game data. ApplyChangesOnPlayer first applies the inventory,
 * quest and social change sets, then overwrites the league identifiers on the player's league
 * environment and logs two of them. ServerLogicErrorToRestResult turns the league error code into
 * a REST result category and throws for a code it does not list.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    /// <summary>
    /// The ProtoMember numbers are the wire tags, so changing or reusing one breaks reading
    /// messages written with the old numbering.
    /// </summary>
    [ProtoContract]
    public class FinishLeagueSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// Creating the three change sets here is what lets ApplyChangesOnPlayer call into them
        /// without null checks, as long as nothing assigns null to them afterwards.
        /// </summary>
        public FinishLeagueSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        [ProtoMember(1)]
        public LeagueRequestError Error { get; set; }

        [ProtoMember(2)]
        public String ErrorText { get; set; }

        [ProtoMember(3)]
        public String JoinedLeagueGroupId { get; set; }

        [ProtoMember(4)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(5)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(6)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(7)]
        public LeagueLevelChange LeagueLevelChange { get; set; }

        /// <summary>
        /// Backed by a field that starts as an empty list, so reading it before any value is set
        /// gives an empty list rather than null; the setter still accepts null.
        /// </summary>
        [ProtoMember(8)]
        public List<LootDropResult> RawDrops
        {
            get { return m_rawDrops; }
            set { m_rawDrops = value; }
        }
        [ProtoMember(9)]
        public string JoinedScheduleId { get; set; }
        
        [ProtoMember(10)]
        public string LastJoinedScheduleId { get; set; }
        [ProtoMember(11)]
        public string JoinedLeagueNameId { get; set; }

        private List<LootDropResult> m_rawDrops = new List<LootDropResult>();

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
            
            // Each assignment below overwrites the stored value unconditionally, so an identifier
            // missing from the reply clears the one the player had.
            var playerLeague = player.SocialEnvironment.LeagueEnvironment;
            playerLeague.Data.JoinedLeagueGroupId = JoinedLeagueGroupId;
            playerLeague.Data.JoinedScheduleId = JoinedScheduleId;
            // The reply's LastJoinedScheduleId is stored under the differently named
            // PastJoinedScheduleId.
            playerLeague.Data.PastJoinedScheduleId = LastJoinedScheduleId;
            playerLeague.Data.JoinedLeagueNameId = JoinedLeagueNameId;
            logger.Log(GetType(), "Current League group id: " + JoinedLeagueGroupId);
            logger.Log(GetType(), "Joined League unique id: " + JoinedScheduleId);
        }
        
        
        /// <summary>
        /// Example: Pending maps to SemanticError, InvalidGroupId to DataNotFound, Exception to
        /// Unknown and None to Success. An enum value without a case here, such as a member added
        /// to LeagueRequestError without updating this switch, throws InvalidOperationException
        /// naming the enum type and value.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                case LeagueRequestError.InvalidGroupId:
                case LeagueRequestError.InvalidLeaderboardId:
                case LeagueRequestError.InvalidLeagueSetup:
                    return RESTResultEnum.DataNotFound;

                case LeagueRequestError.Pending:
                case LeagueRequestError.QueuedForPreviousLeague:
                case LeagueRequestError.NotJoinedLeague:
                    return RESTResultEnum.SemanticError;

                case LeagueRequestError.UnableToFetchCompetitors:
                case LeagueRequestError.UnableToFetchScores:
                case LeagueRequestError.Exception:
                    return RESTResultEnum.Unknown;

                case LeagueRequestError.None:
                    return RESTResultEnum.Success;

                default:
                    throw new InvalidOperationException(String.Format("{0} unknown value: {1}",
                        Error.GetType(), Error));
            }
        }
    }
}
