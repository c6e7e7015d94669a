/*
 * Protobuf response object for fetching event competitors. It carries an error code and text, the
 * ids and leaderboard scores of the player's own group and of the other group, and inventory
 * changes. MergeIntoFrequentUpdateContainer copies the group data into a frequent-update container
 * and merges the inventory changes there. ApplyChangesOnPlayer writes the same data into the
 * player's event environment, logs the fetched scores and applies the inventory changes.
 * ServerLogicErrorToRestResult maps the error code to a REST result.
 */
using System;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using Chimera.Library.Components.Interfaces;


namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League
{
    [ProtoContract]
    public class FetchEventCompetitorsSharedDataObject : SharedDataBaseObject
    {
        private FetchCompetitorRequestError m_error;
        private string m_errorText;
        private string m_ownGroupId;
        private string m_otherGroupId;

        /// <summary>
        /// Scores for the player's own group, paired with OwnGroupId; the other-group field below
        /// pairs with OtherGroupId.
        /// </summary>
        private LeaderboardScores
            m_ownGroupMembersSharedDataObjects;

        private LeaderboardScores
            m_otherGroupMembersSharedDataObjects;

        private InventoryChangesSharedDataObject m_inventoryChanges;

        [ProtoMember(1)]
        public FetchCompetitorRequestError Error
        {
            get { return m_error; }
            set { m_error = value; }
        }

        [ProtoMember(2)]
        public string ErrorText
        {
            get { return m_errorText; }
            set { m_errorText = value; }
        }

        [ProtoMember(3)]
        public string OwnGroupId
        {
            get { return m_ownGroupId; }
            set { m_ownGroupId = value; }
        }

        [ProtoMember(4)]
        public string OtherGroupId
        {
            get { return m_otherGroupId; }
            set { m_otherGroupId = value; }
        }

        [ProtoMember(5)]
        public LeaderboardScores
            OwnGroupMembers
        {
            get { return m_ownGroupMembersSharedDataObjects; }
            set { m_ownGroupMembersSharedDataObjects = value; }
        }

        [ProtoMember(6)]
        public LeaderboardScores
            OtherGroupMembers
        {
            get { return m_otherGroupMembersSharedDataObjects; }
            set { m_otherGroupMembersSharedDataObjects = value; }
        }

        [ProtoMember(7)]
        public InventoryChangesSharedDataObject
            InventoryChanges
        {
            get { return m_inventoryChanges; }
            set { m_inventoryChanges = value; }
        }

        /// <summary>
        /// Only InventoryChanges is created here. The group ids and both score sets stay null until
        /// they are set or deserialized.
        /// </summary>
        public FetchEventCompetitorsSharedDataObject()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
        }

        /// <summary>
        /// Overwrites the container's group ids and member scores with this response's values,
        /// including null ones. The container's InventoryChanges is passed as the target of
        /// MergeWithOtherChanges.
        /// </summary>
        public override void MergeIntoFrequentUpdateContainer(ManagedFrequentUpdateSharedDataObject frequentUpdateSharedDataObject)
        {
            frequentUpdateSharedDataObject.EventOwnGroupId = OwnGroupId;
            frequentUpdateSharedDataObject.EventOtherGroupId = OtherGroupId;
            frequentUpdateSharedDataObject.EventOwnGroupMembers = OwnGroupMembers;
            frequentUpdateSharedDataObject.EventOtherGroupMembers = OtherGroupMembers;
            InventoryChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.InventoryChanges);
        }

        /// <summary>
        /// The four assignments come before any check, so empty or null ids and scores from the
        /// response replace what the event environment held. Own scores are logged only when the
        /// own group id is non-empty and entries exist. Inventory changes are applied in every
        /// case. Other scores are logged only when the other group id is set.
        /// </summary>
        public void ApplyChangesOnPlayer(SharedGameData.PlayerSharedGameData player,
            IInventoryService inventoryService,
            ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData>
                taskBalancingDataProvider, Chimera.Library.Components.Interfaces.ILogger logger)
        {
            player.SocialEnvironment.EventEnvironment.OwnLeaderboardScores = OwnGroupMembers;
            player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId = OwnGroupId;
            player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores = OtherGroupMembers;
            player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId = OtherGroupId;
            if (!String.IsNullOrEmpty(player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId))
            {
                logger.Log(GetType(), "Fetched Own Leaderboard Scores for group id: " + player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                // Without braces, this null check guards only the foreach below; the log line
                // above runs whenever the own group id is non-empty.
                if (player.SocialEnvironment.EventEnvironment.OwnLeaderboardScores != null && player.SocialEnvironment.EventEnvironment.OwnLeaderboardScores.LeaderBoardEntries != null)
                foreach (LeaderBoardScore ownScore in player.SocialEnvironment.EventEnvironment.OwnLeaderboardScores.LeaderBoardEntries)
                {
                    logger.Log(GetType(),ownScore.ToString());
                }
            }
            // Runs regardless of either group id, between the two logging blocks.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            // This early return skips only the logging of the other group's scores; all data has
            // already been written.
            if (String.IsNullOrEmpty(player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId))
            {
                return;
            }
            if (player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores != null && player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores.LeaderBoardEntries != null)
            {
                logger.Log(GetType(), "Fetched Other Leaderboard Scores for group id: " + player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                foreach (LeaderBoardScore otherScore in player.SocialEnvironment.EventEnvironment.OtherLeaderboardScores.LeaderBoardEntries)
                {
                    logger.Log(GetType(),otherScore.ToString());
                }
            }
        }


        /// <summary>
        /// InvalidGroupId and InvalidLeaderboardId map to DataNotFound. Pending and
        /// QueuedForPreviousEvent map to SemanticError. Both fetch failures map to Unknown, and
        /// None maps to Success. Any other value throws InvalidOperationException naming the enum
        /// type and value.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                case FetchCompetitorRequestError.InvalidGroupId:
                case FetchCompetitorRequestError.InvalidLeaderboardId:
                    return RESTResultEnum.DataNotFound;
                case FetchCompetitorRequestError.Pending:
                case FetchCompetitorRequestError.QueuedForPreviousEvent:
                    return RESTResultEnum.SemanticError;
                case FetchCompetitorRequestError.UnableToFetchCompetitors:
                case FetchCompetitorRequestError.UnableToFetchScores:
                    return RESTResultEnum.Unknown;
                case FetchCompetitorRequestError.None:
                    return RESTResultEnum.Success;
            }
            throw new InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
        }
    }
}
