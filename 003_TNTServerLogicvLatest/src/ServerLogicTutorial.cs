/*
 * Finishes tutorials for a player on request and releases players from tutorials that look stuck.
 * The constructor keeps a list of the tutorials that qualify for the stuck check. FinishTutorial
 * looks up one tutorial and checks its finish requirements before reporting to a callback.
 * FinishTutorialsNotResolvedCorrectlyWhileGameplay scans the kept list. Both paths share
 * ApplyFinishTutorial, which executes the finish requirements, grants loot and refreshes the quest
 * log in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;

using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;

namespace TNTServerLogic.vLatest
{
    public class ServerLogicTutorial
    {        
        private ServerLogic m_serverLogic;
        private ILogger m_logger;

        private IInventoryService m_inventoryService;
        private IRequirementService m_requirementService;

        private readonly IBalancingDataProvider<TutorialBalancingData> m_tutorialBalancingDataProvider;
        /// <summary>
        /// Filled once in the constructor and only read afterwards.
        /// </summary>
        private List<TutorialBalancingData> m_tutorialsWithFallbackCheck;
        
        public ServerLogicTutorial(ServerLogic serverLogic, ILogger logger, IInventoryService inventoryService, IRequirementService requirementService, IBalancingDataService balancing)
        {
            m_serverLogic = serverLogic;
            m_logger = logger;
            m_inventoryService = inventoryService;
            m_requirementService = requirementService;

            m_tutorialBalancingDataProvider = balancing.GetBalancingDataProvider<TutorialBalancingData>();
            m_tutorialsWithFallbackCheck = new List<TutorialBalancingData>();
            foreach (var tutorial in m_tutorialBalancingDataProvider.GetBalancingDataList())
            {
                // Keeps a tutorial only when its fallback list is non-null and non-empty and it is
                // not marked NonPersistant.
                if (tutorial.TutorialFallbackFinishRequirments != null && !tutorial.NonPersistant && tutorial.TutorialFallbackFinishRequirments.Count > 0)
                {
                    m_tutorialsWithFallbackCheck.Add(tutorial);
                }
            }
        }

        public void FinishTutorialsNotResolvedCorrectlyWhileGameplay(IServerContext context)
        {
            for (int i = 0; i < m_tutorialsWithFallbackCheck.Count; i++)
            {
                var currentCheckTutorial = m_tutorialsWithFallbackCheck[i];
                // A tutorial is released only when its start, fallback and finish requirement sets
                // all pass for the player.
                if (m_requirementService.CheckGenericRequirements(context.Player, currentCheckTutorial.TutorialStartRequirment)
                    && m_requirementService.CheckGenericRequirements(context.Player, currentCheckTutorial.TutorialFallbackFinishRequirments)
                    && m_requirementService.CheckGenericRequirements(context.Player, currentCheckTutorial.TutorialFinishRequirment))
                {
                    m_logger.Error("FinishTutorialsNotResolvedCorrectlyWhileGameplay", "Releasing player from Stuck Tutorial: " + currentCheckTutorial.NameId);
                    // This method does not track which tutorials it has already released, so a
                    // later call applies any tutorial whose requirements still pass.
                    ApplyFinishTutorial(context, currentCheckTutorial, context.Player);
                }
            }
        }
        
        /// <summary>
        /// Invokes the callback exactly once on every path: with RequestError for an unknown id or
        /// unmet finish requirements, otherwise with the filled result.
        /// </summary>
        public void FinishTutorial(IServerContext context, string tutorialId, Action<GenericSharedDataObject> callback)
        {
            var inputPlayer = context.Player;
            var result = new GenericSharedDataObject();

            TutorialBalancingData tutorialToFinish = null;
            if (!m_tutorialBalancingDataProvider.TryGetBalancingData(tutorialId, out tutorialToFinish))
            {
                result.Error = GenericSharedError.RequestError;
                callback(result);
                return;
            }

            // Only the finish requirements are checked here, unlike the stuck-tutorial path, which
            // also checks the start and fallback sets.
            if (!m_requirementService.CheckGenericRequirements(context.Player, tutorialToFinish.TutorialFinishRequirment))
            {
                result.Error = GenericSharedError.RequestError;
                callback(result);
                return;
            }

            // The finish is applied inside the lambda passed with the result's inventory, quest
            // and social change collections. The callback on the next line runs after this call
            // returns.
            inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                ApplyFinishTutorial(context, tutorialToFinish, inputPlayer);
                
                return true;
            }, m_logger);
            callback(result);
        }

        void ApplyFinishTutorial(IServerContext context, TutorialBalancingData tutorialToFinish, PlayerSharedGameData inputPlayer)
        {
            // The requirements run first, so the progression level read for the loot reflects any
            // changes they made.
            m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, tutorialToFinish.TutorialFinishRequirment, new Dictionary<string, string>() { { "Reason", "SkipScoutLevel" } });
            m_serverLogic.ServerLogicInventory.RewardLoot(
                    context,
                    m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, tutorialToFinish.TutorialFinishLoot, inputPlayer.GetProgressionLevel(m_inventoryService), inputPlayer),
                    new Dictionary<string, string>(),
                    PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue,
                    "");

            // The quest log status is refreshed last, after both the requirements and the loot are
            // applied.
            m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
        }
    }
}
