/*
 * Holds the result of a periodic server update as a protobuf message and writes it into a player's
 * state on the receiving side. The message carries leaderboard scores and group ids, clan data,
 * campaign ids to remove, scout target additions and removals, and inventory, quest and social
 * change sets. ApplyChangesOnPlayer applies the leaderboard and scout sections only when
 * CheckIfJobHasApplied reports their job flag in FrequentUpdateJobsToApply as true. The three
 * change sets are applied on every call, whatever the flags say. The constructor creates them, and
 * GenericSharedDataObject merges its own change sets into them.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

using System;

using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate
{
    [ProtoContract]
    public class ManagedFrequentUpdateSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// These backing lists start empty, so a default-built object iterates zero entries instead
        /// of failing. ApplyChangesOnPlayer loops over RemoveScoutTargets and NewScoutTargets
        /// without a null check, so those two must hold a list.
        /// </summary>
        private List<PublicPlayerSharedDataObject> m_friendPublicPlayerDatas = new List<PublicPlayerSharedDataObject>();
        private List<PublicClanSharedDataObject> m_publicClanDatas = new List<PublicClanSharedDataObject>();
        private List<ScoutTargetSharedDataObject> m_newScoutTargets = new List<ScoutTargetSharedDataObject>();
        private List<ScoutTargetSharedDataObject> m_removeScoutTargets = new List<ScoutTargetSharedDataObject>();
        private List<string> m_completedCampaignsToRemove = new List<string>();
        /// <summary>
        /// Maps each update job to whether its data in this message should be applied. A job that
        /// is missing counts the same as one set to false.
        /// </summary>
        private Dictionary<FrequentUpdateJob, bool> m_frequentUpdateJobsToApply = new Dictionary<FrequentUpdateJob, bool>();

        #region ProtoBuf Members

        //---------------------------------------
        // Response Data
        //---------------------------------------
        [ProtoMember(1)]
        public GenericSharedError Error { get; set; }

        /// <summary>
        /// additional info for the Client about the given Error e.g. Serialized C# Exception
        /// </summary>
        [ProtoMember(2)]
        public string ErrorText { get; set; }

        [ProtoMember(3)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(4)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(5)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(6)]
        public string EventOwnGroupId { get; set; }

        [ProtoMember(7)]
        public string EventOtherGroupId { get; set; }

        [ProtoMember(8)]
        public string LeagueGroupId { get; set; }

        [ProtoMember(9)]
        public LeaderboardScores LeagueGroupMembers { get; set; }

        [ProtoMember(10)]
        public LeaderboardScores EventOwnGroupMembers { get; set; }

        [ProtoMember(11)]
        public LeaderboardScores EventOtherGroupMembers { get; set; }

        [ProtoMember(12)]
        public ClanSharedDataObject ClanData { get; set; }

        // public clan information of all shared players' clans
        [ProtoMember(13)]
        public List<PublicClanSharedDataObject> PublicClanDatas
        {
            get
            {
                return m_publicClanDatas;
            }
            set
            {
                m_publicClanDatas = value;
            }
        }

        [ProtoMember(14)]
        public List<PublicPlayerSharedDataObject> FriendPublicPlayerDatas
        {
            get
            {
                return m_friendPublicPlayerDatas;
            }
            set
            {
                m_friendPublicPlayerDatas = value;
            }
        }

        [ProtoMember(15)]
        public string JoinedClanId { get; set; }

        [ProtoMember(16)]
        public List<string> CompletedCampaignsToRemove
        {
            get
            {
                return m_completedCampaignsToRemove;
            }
            set
            {
                m_completedCampaignsToRemove = value;
            }
        }

        [ProtoMember(17)]
        public List<ScoutTargetSharedDataObject> NewScoutTargets
        {
            get
            {
                return m_newScoutTargets;
            }
            set
            {
                m_newScoutTargets = value;
            }
        }

        [ProtoMember(18)]
        public List<ScoutTargetSharedDataObject> RemoveScoutTargets
        {
            get
            {
                return m_removeScoutTargets;
            }
            set
            {
                m_removeScoutTargets = value;
            }
        }

        [ProtoMember(19)]
        public Dictionary<FrequentUpdateJob, bool> FrequentUpdateJobsToApply
        {
            get
            {
                return m_frequentUpdateJobsToApply;
            }
            set
            {
                m_frequentUpdateJobsToApply = value;
            }
        }

        [ProtoMember(20)]
        public long MaintenanceStartTimestamp { get; set; }
        
        [ProtoMember(21)]
        public int TownItemsToAdd { get; set; }

        [ProtoMember(22)]
        public int TownItemsToRemove { get; set; }

        [ProtoMember(23)]
        public int IslandItemsToAdd { get; set; }

        [ProtoMember(24)]
        public int IslandItemsToRemove { get; set; }


        /// <summary>
        /// apply changes to client. Can be invoked on old version when expected Data is not available. In this case no changes should be applied
        /// </summary>
        public List<ScoutTargetSharedGameData> ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, 
            ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, 
            IBalancingDataProvider<ScoutTargetBalancingData> scoutTargetBalancingDataProvider, ILogger logger)
        {
            // With FrequentUpdateJobsToApply = {FetchEventCompetitors: true}, this branch runs and
            // overwrites both event groups' scores and ids with whatever arrived, including null.
            // The logging below reads the values back from the player, not from this object.
            if (CheckIfJobHasApplied(FrequentUpdateJob.FetchEventCompetitors))
            {
                player.SocialEnvironment.EventEnvironment.OwnLeaderboardScores = EventOwnGroupMembers;
                player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId = EventOwnGroupId;

                player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores = EventOtherGroupMembers;
                player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId = EventOtherGroupId;

                // Scores are logged only for a non-empty group id, and the own group's entries are
                // enumerated directly.
                if (!string.IsNullOrEmpty(player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId))
                {
                    logger.Log(GetType(), "Fetched Own Leaderboard Scores for group id: " + player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId);

                    foreach(var score in player.SocialEnvironment.EventEnvironment.OwnLeaderboardScores.LeaderBoardEntries)
                    {
                        logger.Log(GetType(), score.ToString());
                    }
                }

                if (!string.IsNullOrEmpty(player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId))
                {
                    logger.Log(GetType(), "Fetched Other Leaderboard Scores for group id: " + player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId);

                    // The other group's entry list may be null, so it is only enumerated when
                    // present.
                    if (player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores.LeaderBoardEntries != null)
                    {
                        foreach (var score in player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores.LeaderBoardEntries)
                        {
                            logger.Log(GetType(), score.ToString());
                        }
                    }
                }
            }

            if (CheckIfJobHasApplied(FrequentUpdateJob.FetchLeagueCompetitors))
            {
                // Uses the same pattern as the event branch: assign first, then log the entries
                // when the joined group id is non-empty.
                player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores = LeagueGroupMembers;
                player.SocialEnvironment.LeagueEnvironment.Data.JoinedLeagueGroupId = LeagueGroupId;

                if (!string.IsNullOrEmpty(player.SocialEnvironment.LeagueEnvironment.Data.JoinedLeagueGroupId))
                {
                    logger.Log(GetType(), "Fetched Leaderboard Scores for group id: " + player.SocialEnvironment.LeagueEnvironment.Data.JoinedLeagueGroupId);

                    foreach (var score in player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries)
                    {
                        logger.Log(GetType(), score.ToString());
                    }
                }
            }

            // Returned to the caller. It holds only the targets added in this call and stays empty
            // when SpawnScoutTargets is not flagged.
            var addedScoutTargets = new List<ScoutTargetSharedGameData>();

            if(CheckIfJobHasApplied(FrequentUpdateJob.SpawnScoutTargets))
            {
                // Campaign removal is skipped entirely if either list is null. Otherwise each
                // listed id is passed to Remove on the player's completed campaigns.
                if(CompletedCampaignsToRemove != null && player.Data.CompletedCampaigns != null)
                {
                    foreach (var questLogEntryId in CompletedCampaignsToRemove)
                    {
                        player.Data.CompletedCampaigns.Remove(questLogEntryId);
                    }
                }
                

                // Removals run before additions, and each removed target is rebuilt from its wire
                // object before being passed to RemoveScoutTarget.
                foreach (var scoutTargetSharedDataObject in RemoveScoutTargets)
                {
                    player.RemoveScoutTarget(new ScoutTargetSharedGameData(scoutTargetSharedDataObject, scoutTargetBalancingDataProvider));
                }

                foreach (var scoutTargetSharedDataObject in NewScoutTargets)
                {
                    // The same instance is both stored on the player and returned, so the caller
                    // sees the object the player holds.
                    var scoutTarget = new ScoutTargetSharedGameData(scoutTargetSharedDataObject, scoutTargetBalancingDataProvider);

                    player.AddScoutTarget(scoutTarget);

                    addedScoutTargets.Add(scoutTarget);
                }
            }

            // These three calls sit outside any job check and depend on the change sets being
            // non-null, which the constructor ensures unless a setter replaced them.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            // Runs after the changes have been applied.
            logger.Log(GetType(), InventoryChanges.ToString());

            return addedScoutTargets;
        }
        #endregion

        /// <summary>
        /// Returns true only when the key exists and its value is true. For example,
        /// {SpawnScoutTargets: false} gives false, and an empty dictionary gives false for every
        /// job.
        /// </summary>
        public bool CheckIfJobHasApplied(FrequentUpdateJob jobType)
        {
            return FrequentUpdateJobsToApply.ContainsKey(jobType) && FrequentUpdateJobsToApply[jobType];
        }

        #region Init

        /// <summary>
        /// Creates the change sets so that ApplyChangesOnPlayer and merges from
        /// GenericSharedDataObject have targets to work on.
        /// </summary>
        public ManagedFrequentUpdateSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        #endregion

        #region Error Mapping
        /// <summary>
        /// Delegates the mapping of the GenericSharedError value to the shared base logic.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            return GenericErrorToRestResult(Error);            
        }

        #endregion
    }
}
