/*
 * Carries the server reply to starting an adventure as a protobuf-net message.
 * ApplyChangesOnPlayer replays the inventory, quest and social change sets on the player. When a
 * new adventure is included, it also records that adventure in both the player's raw data and its
 * game-data list. ServerLogicErrorToRestResult maps the start error to a REST result.
 */
using System;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class StartAdventureSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public StartAdventureError Error { get; set; }

        [ProtoMember(5)]
        public string ErrorText { get; set; }

        /// <summary>
        /// Null when no adventure is sent; ApplyChangesOnPlayer then applies only the change sets.
        /// </summary>
        [ProtoMember(6)]
        public AdventureMissionSharedDataObject NewAdventure { get; set; }

        public void ApplyChangesOnPlayer(PlayerSharedGameData player,
            IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider,
            IBalancingDataProvider<AdventureMissionBalancingData> adventureBalancingDataProvider)
        {
            // The change sets are applied before the adventure is added and are used without null
            // checks, so all three must be set.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            if (NewAdventure != null)
            {
                // The wrapper is built before either list is touched, so if construction throws,
                // neither Data.Adventures nor Adventures changes and the two stay in step.
                AdventureMissionSharedGameData adventureMissionSharedGameData = new AdventureMissionSharedGameData(NewAdventure, adventureBalancingDataProvider);

                // The transferred object goes into the data list and its wrapper into the
                // game-data list, adding one matching entry to each.
                player.Data.Adventures.Add(NewAdventure);
                player.Adventures.Add(adventureMissionSharedGameData);
            }
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                // A missing adventure maps to DataNotFound, and the four rule violations below map
                // to SemanticError; any value not listed throws InvalidOperationException naming
                // the enum type and value.
                case StartAdventureError.AdventureNotFound:
                    return RESTResultEnum.DataNotFound;
                case StartAdventureError.DuplicateAdventureActive:
                case StartAdventureError.MaximumAdventuresReached:
                case StartAdventureError.InsufficientRequirements:
                case StartAdventureError.FlockerAlreadyOnAdventure:
                    return RESTResultEnum.SemanticError;
                case StartAdventureError.None:
                    return RESTResultEnum.Success;
                default:
                    throw new InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }

        }
    }
}
