/*
 * Carries the server's reply to fetching the competitors of a league group: the group id, the
 * group's leaderboard scores and inventory changes. The reply reaches the player in one of two
 * ways. ApplyChangesOnPlayer writes the scores and group id straight onto the player's league
 * environment, logs each entry and then applies the inventory changes.
 * MergeIntoFrequentUpdateContainer instead copies the same data into a frequent-update container.
 * ServerLogicErrorToRestResult maps the league error code to a REST result category.
 */
using System;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League
{
    [ProtoContract]
    public class FetchCompetitorsRequestSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// Only InventoryChanges is created here, because it is the only change set that both
        /// ApplyChangesOnPlayer and the merge method dereference.
        /// </summary>
        public FetchCompetitorsRequestSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
        }
        
        [ProtoMember(1)]
        public LeagueRequestError Error { get; set; }
        
        [ProtoMember(2)]
        public String ErrorText { get; set; }
        
        [ProtoMember(3)]
        public String GroupId { get; set; }
        [ProtoMember(4)]
        public LeaderboardScores GroupMembers { get; set; }
        
        [ProtoMember(5)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        public void ApplyChangesOnPlayer
        (
            PlayerSharedGameData player,
            IInventoryService inventoryService,
            ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider,
            ILogger logger
        )
        {
            // A null GroupMembers is replaced by an empty LeaderboardScores, so code reading
            // LeagueLeaderboardScores afterwards gets an empty set rather than null.
            player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores = GroupMembers ?? new LeaderboardScores();
            player.SocialEnvironment.LeagueEnvironment.Data.JoinedLeagueGroupId = GroupId;
            
            logger.Log(GetType(), "Fetched Leaderboard Scores for group id: " + player.SocialEnvironment.LeagueEnvironment.Data.JoinedLeagueGroupId);
            if (player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores != null)
            {
                // Logs one line per competitor, using each entry's own ToString output.
                foreach (var memberScore in player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries)
                {
                    logger.Log(GetType(), memberScore.ToString());
                }
            }
            
            // Inventory changes are applied last, after the scores and group id are stored.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
        }

        /// <summary>
        /// The group id and members overwrite what the container already holds, so when replies are
        /// merged in sequence the last one wins. The inventory changes are instead combined with
        /// the container's existing changes. Here a null GroupMembers is passed through as null,
        /// unlike in ApplyChangesOnPlayer.
        /// </summary>
        public override void MergeIntoFrequentUpdateContainer(ManagedFrequentUpdateSharedDataObject frequentUpdateSharedDataObject)
        {
            frequentUpdateSharedDataObject.LeagueGroupId = GroupId;
            frequentUpdateSharedDataObject.LeagueGroupMembers = GroupMembers;
            InventoryChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.InventoryChanges);
        }

        /// <summary>
        /// Uses the same mapping as the finish-league reply: invalid ids or setup map to
        /// DataNotFound, pending, queued or not-joined states map to SemanticError, fetch failures
        /// and exceptions map to Unknown, and None maps to Success. Any other value throws.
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
