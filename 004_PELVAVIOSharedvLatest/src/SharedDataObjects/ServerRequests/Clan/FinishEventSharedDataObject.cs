/*
 * Carries the server's answer to finishing an event, serialized with protobuf-net, and replays it
 * on the local player. ApplyChangesOnPlayer first applies the inventory, quest and social change
 * sets. It then removes the listed event quests from the quest log and copies the setup id, both
 * group ids and the associated event id into the player's event data. The object also holds ranks,
 * raw loot drops and member scores for both groups. ServerLogicErrorToRestResult turns the Error
 * code into a REST result and throws on any code it does not list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
    /// <summary>
    /// The ProtoMember numbers are the protobuf wire tags, so renumbering or reusing one stops data
    /// written with the old tags from being read into the right properties.
    /// </summary>
    [ProtoContract]
    public class FinishEventSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public FinishEventRequestError Error { get; set; }

        [ProtoMember(5)]
        public string ErrorText { get; set; }

        [ProtoMember(6)]
        public string ResolvedEventSetupNameId { get; set; }

        [ProtoMember(7)]
        public string OwnGroupId { get; set; }

        [ProtoMember(8)]
        public string OtherGroupId { get; set; }

        [ProtoMember(9)]
        public int OwnRank { get; set; }

        /// <summary>
        /// The backing list starts empty, so a new object has a non-null list that callers can read
        /// or add to without a null check.
        /// </summary>
        List<LootDropResult> m_ownRawDrops = new List<LootDropResult>();
        [ProtoMember(10)]
        public List<LootDropResult> OwnRawDrops
        {
            get { return m_ownRawDrops; }
            set { m_ownRawDrops = value; }
        }

        List<LootDropResult> m_otherRawDrops = new List<LootDropResult>();
        [ProtoMember(11)]
        public List<LootDropResult> OtherRawDrops
        {
            get { return m_otherRawDrops; }
            set { m_otherRawDrops = value; }
        }

        [ProtoMember(12)]
        public int OtherRank { get; set; }

        [ProtoMember(13)]
        public LeaderboardScores OwnGroupMembers { get; set; }

        [ProtoMember(14)]
        public LeaderboardScores OtherGroupMembers { get; set; }

        /// <summary>
        /// Starts as an empty list, so the foreach in ApplyChangesOnPlayer has something to iterate
        /// even when the server lists no quests to remove.
        /// </summary>
        List<String> m_eventQuestsToRemove = new List<String>();

        [ProtoMember(15)]
        public List<String> EventQuestsToRemove
        {
            get { return m_eventQuestsToRemove; }
            set { m_eventQuestsToRemove = value; }
        }

        [ProtoMember(16)]
        public string CurrentEventQuestsAssociatedEventId { get; set; }

        [ProtoMember(17)]
        public string JoinedEventSetupNameId { get; set; }

        /// <summary>
        /// Creates the three change sets so that ApplyChangesOnPlayer can call into them on a new
        /// object without a null reference.
        /// </summary>
        public FinishEventSharedDataObject():base()
        {
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }

        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
            IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, ILogger logger)
        {
            // The change sets go in before the quest removals below, so the removals act on the
            // quest log as it stands after QuestChanges has been applied.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            // Each id is passed to RemoveQuestFromLog in list order, and an empty list leaves the
            // log as the change sets left it.
            foreach(var questToRemove in EventQuestsToRemove)
            {
                player.QuestLog.RemoveQuestFromLog(questToRemove);
            }

            // These four fields are plain assignments, so a null string received here replaces
            // whatever value the player's event data held before.
            player.SocialEnvironment.EventEnvironment.Data.JoinedEventSetupNameId = JoinedEventSetupNameId;
            player.SocialEnvironment.EventEnvironment.Data.EventOwnGroupId = OwnGroupId;
            player.SocialEnvironment.EventEnvironment.Data.EventOtherGroupId = OtherGroupId;
            player.SocialEnvironment.EventEnvironment.Data.CurrentEventQuestsAssociatedEventId = CurrentEventQuestsAssociatedEventId;
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Maps each known error to a REST result, for example EventNotOver gives SemanticError
            // and both competitor fetch failures give Unknown.
            switch(Error)
            {
                case FinishEventRequestError.EventNotExisting: return RESTResultEnum.DataNotFound;
                case FinishEventRequestError.EventNotOver: return RESTResultEnum.SemanticError;
                case FinishEventRequestError.EventFetchCompetitorsScoresFailed: return RESTResultEnum.Unknown;
                case FinishEventRequestError.EventFetchCompetitorsFailed: return RESTResultEnum.Unknown;
                case FinishEventRequestError.None: return RESTResultEnum.Success;
            }
            // Reached only for an Error value with no case above, such as a new enum member; the
            // message names the enum type and the value.
            throw new InvalidOperationException(String.Format("{0} unknown value: {1}", Error.GetType(), Error));
        }
    }
}
