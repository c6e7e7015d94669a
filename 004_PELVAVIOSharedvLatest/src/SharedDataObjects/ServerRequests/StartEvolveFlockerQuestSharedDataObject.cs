/*
 * Carries the server reply to starting a flocker evolution quest as a protobuf-net message.
 * ApplyChangesOnPlayer writes the evolution progress fields onto the player's data and then
 * replays the inventory, quest and social change sets. ServerLogicErrorToRestResult maps the
 * evolve error to a REST result.
 */
using System;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class StartEvolveFlockerQuestSharedDataObject : SharedDataBaseObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public int CurrentEvolutionProgressFlockerId { get; set; }

        [ProtoMember(5)]
        public String CurrentEvolutionProgressQuestId { get; set; }

        [ProtoMember(6)]
        public int CurrentEvolutionBranch { get; set; }

        [ProtoMember(7)]
        public StartEvolveQuestError Error { get; set; }

        [ProtoMember(8)]
        public string ErrorText { get; set; }


        public void ApplyChangesOnPlayer(PlayerSharedGameData player,
            IInventoryService inventoryService, ITimingService timingService,
            IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // The three values overwrite the player's current ones without any check, so a reply
            // carrying defaults replaces the stored progress with 0, 0 and null.
            player.Data.CurrentEvolutionBranch = CurrentEvolutionBranch;
            player.Data.CurrentEvolutionProgressFlockerId = CurrentEvolutionProgressFlockerId;
            player.Data.CurrentEvolutionProgressQuestId = CurrentEvolutionProgressQuestId;

            // The change sets are used without null checks, so all three must be present; they are
            // applied after the evolution fields are written.
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            switch (Error)
            {
                // NoValidEvolution maps to DataNotFound, the level and material shortfalls map to
                // SemanticError, and None maps to Success; any other value throws
                // InvalidOperationException naming the enum type and value.
                case StartEvolveQuestError.NoValidEvolution:
                    return RESTResultEnum.DataNotFound;
                case StartEvolveQuestError.NotMaxLevel:
                case StartEvolveQuestError.NotEnoughEvolutionMaterial:
                    return RESTResultEnum.SemanticError;
                case StartEvolveQuestError.None:
                    return RESTResultEnum.Success;
                default:
                    throw new InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
            }

        }
    }
}
