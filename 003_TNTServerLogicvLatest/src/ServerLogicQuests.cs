using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace TNTServerLogic.vLatest
{
    public class ServerLogicQuests
    {
        public ServerLogicQuests(ServerLogic serverLogic, ILogger logger, ILootService lootService, IInventoryService inventoryService, IRequirementService requirementService, IQuestService questService, ITimingService timingService, IBalancingDataService balancing, Random random)
        {
        }

        public void RegisterServerTrigger(QuestLogSharedGameData questLog, QuestTriggerSetup trigger) { }
        public void UpdateQuestLogStatus(IServerContext context) { }
        public void AddAchievementQuests(IServerContext context, bool existingPlayer) { }
        public void AddNewQuest(IServerContext context, QuestSharedGameData quest) { }
        public void ConfirmAndRewardQuest(IServerContext context, QuestSharedGameData quest) { }
    }
}
