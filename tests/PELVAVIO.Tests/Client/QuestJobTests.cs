/*
 * Tests of the quest jobs. The QuestJobTests class runs against LogicLayerServer: VisitTown sends
 * the client trigger that completes the start quest's only task. It then builds a client-side
 * QuestSharedGameData from the answer, which the tests pass to ConfirmAndRewardQuest. The Soft and
 * Quests helpers read server state. QuestDetailsScreenTests builds its own balancing with one
 * daily quest and puts inventory, loot and player into the static containers. It then invokes
 * QuestDetailsUI's private SetRewards by reflection and restores the containers in finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Chimera.Library.Components.DotNet.Services;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Tests.Shared;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class QuestJobTests
    {
        /// <summary>
        /// Soft currency of the player as the server holds it.
        /// </summary>
        private static int Soft(LogicLayerServer server, string player)
        {
            return server.Value(player, "item_currency_soft");
        }

        /// <summary>
        /// NameIds of the server's quest log in log order; callers compare whole arrays, so order
        /// and count both matter.
        /// </summary>
        private static string[] Quests(LogicLayerServer server, string player)
        {
            return server.Record(player).Player.QuestLog.Quests.Select(q => q.Data.NameId).ToArray();
        }

        // The start quest's task (visit the town) counted from the client; the client's model of the quest
        // is the one the answer reports, with the shipped balancing.
        private static QuestSharedGameData VisitTown(LogicLayerServer server, LogicLayerServer.Player client)
        {
            // Increments the VisitScreen target "town" by one, which is enough to complete the
            // start quest's single task.
            RegisterClientQuestTriggerSharedDataObject trigger = client.Call<RegisterClientQuestTriggerSharedDataObject>(done =>
                client.Layer.RegisterClientQuestTrigger(TargetType.VisitScreen, "town", TriggerRequirementOperationType.Increment, 1, done));
            Assert.Equal(SharedDataBaseObject.NetworkError.Success, trigger.ServerError);
            // Assert.Single makes the trigger change exactly one quest, and that quest must come
            // back resolved.
            QuestSharedDataObject resolved = Assert.Single(trigger.QuestChanges.QuestChanges);
            Assert.Equal(QuestStatusType.Resolved, resolved.Status);
            Assert.Equal(TaskDoneState.Completed, Assert.Single(resolved.Tasks).Status);
            // Built with the server's own balancing providers, so the model matches what the
            // server checks on confirm.
            return new QuestSharedGameData(resolved, server.Server.Balancing.GetBalancingDataProvider<QuestBalancingData>(),
                server.Server.Balancing.GetBalancingDataProvider<TaskBalancingData>());
        }

        [Fact]
        public void ATownVisitResolvesTheStartQuestWhoseRewardIsGivenOnConfirmAndItsFollowUpSpawns()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("quest_player");
                // A new player's log holds only the first story quest.
                Assert.Equal(new[] { "quest_story_01" }, Quests(server, "quest_player"));
                QuestSharedGameData quest = VisitTown(server, client);
                // Read after the visit, so the difference measures the confirm's reward alone.
                int soft = Soft(server, "quest_player");

                ConfirmAndRewardQuestSharedDataObject confirmed = client.Call<ConfirmAndRewardQuestSharedDataObject>(done => client.Layer.ConfirmAndRewardQuest(quest, done));

                Assert.Equal(ConfirmAndRewardQuestError.None, confirmed.Error);
                // The reward is 100 soft: a balance of 500 becomes 600.
                Assert.Equal(soft + 100, Soft(server, "quest_player"));
                // The answer reports the same 100 soft among its inventory changes.
                Assert.Contains(confirmed.InventoryChanges.BasicItems, i => i.NameId == "item_currency_soft" && i.Value == 100);
                // The confirmed quest leaves the log and its follow-up quest_story_02 takes its
                // place.
                Assert.Equal(new[] { "quest_story_02" }, Quests(server, "quest_player"));
            }
        }

        [Fact]
        public void ASecondConfirmOfTheSameQuestIsRefusedAndRewardsNothing()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("quest_twice_player");
                QuestSharedGameData quest = VisitTown(server, client);
                // First confirm, whose answer is not checked; it pays the reward and spawns the
                // follow-up.
                client.Call<ConfirmAndRewardQuestSharedDataObject>(done => client.Layer.ConfirmAndRewardQuest(quest, done));
                // Balance after the first reward, so a second payout would show as a difference.
                int soft = Soft(server, "quest_twice_player");

                // The same client model is sent again, though the server no longer holds that
                // quest as resolved.
                ConfirmAndRewardQuestSharedDataObject second = client.Call<ConfirmAndRewardQuestSharedDataObject>(done => client.Layer.ConfirmAndRewardQuest(quest, done));

                // The server answers QuestNotFinished for the repeat.
                Assert.Equal(ConfirmAndRewardQuestError.QuestNotFinished, second.Error);
                Assert.Equal(soft, Soft(server, "quest_twice_player"));
                // No second follow-up is spawned; the log still holds only quest_story_02.
                Assert.Equal(new[] { "quest_story_02" }, Quests(server, "quest_twice_player"));
            }
        }
    }

    /// <summary>The quest details screen on the engine stand-in.</summary>
    [Collection("EngineHost")]
    public class QuestDetailsScreenTests
    {
        [Fact]
        public void ADailyQuestsRewardsAreSetUpWithoutTheDailyTimer()
        {
            EngineHost.Reset();
            var balancing = new BalancingDataService();
            // The balancing holds one daily quest and no tasks, which is all SetRewards is given
            // to work with.
            balancing.SetBalancingDataList(new List<QuestBalancingData> { new QuestBalancingData { NameId = "quest_daily_test", QuestType = QuestType.Daily } });
            // A seeded Random and a FixedClock keep the services deterministic; the ErrorLog's out
            // value is discarded.
            var services = new SharedServices(balancing, new System.Random(1), ErrorLog.Create(out ErrorLog _), new FixedClock());
            // Previous static values are kept so the finally block can put them back for other
            // tests.
            IInventoryService previousInventory = DIContainerLogic.InventoryService;
            PlayerSharedGameData previousPlayer = DIContainer.Player;
            DIContainerLogic.InventoryService = services.Inventory;
            DIContainerLogic.LootService = services.Loot;
            DIContainer.Player = new PlayerSharedGameData();
            try
            {
                // Built inactive: SetRewards alone, without the screen's other parts.
                var screen = new GameObject("QuestDetails");
                // Deactivated before AddComponent, so the component's Awake and OnEnable do not
                // run while the test sets its fields.
                screen.SetActive(false);
                QuestDetailsUI details = screen.AddComponent<QuestDetailsUI>();
                BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
                // m_model and m_rewardsRoot are private; reflection sets the quest model and an
                // empty parent transform for the reward entries.
                typeof(QuestDetailsUI).GetField("m_model", own).SetValue(details,
                    new QuestSharedGameData("quest_daily_test", balancing.GetBalancingDataProvider<QuestBalancingData>(), balancing.GetBalancingDataProvider<TaskBalancingData>()));
                typeof(QuestDetailsUI).GetField("m_rewardsRoot", own).SetValue(details, new GameObject("Rewards").transform);

                // Record.Exception returns null only if the call completes; an exception inside
                // SetRewards arrives wrapped by MethodInfo.Invoke and fails the test.
                Assert.Null(Record.Exception(() => typeof(QuestDetailsUI).GetMethod("SetRewards", own).Invoke(details, null)));
            }
            finally
            {
                DIContainerLogic.InventoryService = previousInventory;
                DIContainerLogic.LootService = null;
                DIContainer.Player = previousPlayer;
            }
        }
    }
}
