using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// The Logic class that is for the Server Only
    /// </summary>
    public class ServerLogicRequirements
    {
        /// <summary>
        /// The reference to the Parent Server Logic Class
        /// </summary>
        private ServerLogic m_serverLogic = null;

        /// <summary>
        /// The info logger
        /// </summary>
        private Chimera.Library.Components.Interfaces.ILogger m_logger = null;

        /// <summary>
        /// The inventory service
        /// </summary>
        private IInventoryService m_inventoryService = null;

        /// <summary>
        /// The timing service
        /// </summary>
        private Chimera.Library.Components.Interfaces.ITimingService m_timingService = null;

        private readonly ILootService m_lootService = null;

        /// <summary>
        /// Every dependency is stored as given, and each requirement method calls the parent logic
        /// or a service through them.
        /// </summary>
        public ServerLogicRequirements(ServerLogic serverLogic, Chimera.Library.Components.Interfaces.ILogger logger, IInventoryService inventoryService, Chimera.Library.Components.Interfaces.ITimingService timingService, ILootService lootService)
        {
            m_serverLogic = serverLogic;
            m_logger = logger;
            m_inventoryService = inventoryService;
            m_timingService = timingService;
            m_lootService = lootService;
        }
        #region RequirementLogic
        /// <summary>
        /// Executes the requirement.
        /// </summary>
        /// <param name="context">The game context whose turn it is.</param>
        /// <param name="requirements">The item requirements.</param>
        /// <param name="removeReason">The remove reason.</param>
        /// <returns>True if the requirement was successful.</returns>
        public bool ExecuteRequirements(IServerContext context, List<Requirement> requirements, string removeReason)
        {
            // Starts true so that an empty or null list, or a missing player, reports success with
            // nothing changed.
            bool requirementSuccessful = true;
            PELVAVIO.Shared.vLatest.SharedGameData.PlayerSharedGameData playerSharedGameData = context.Player;
            if (requirements != null && playerSharedGameData != null)
            {
                foreach (Requirement requirement in requirements)
                {
                    // Requirement types without a case here are skipped and leave the result
                    // unchanged.
                    switch (requirement.RequirementType)
                    {
                        case RequirementType.PayItem: // Check the consumption or requirement of an item in the players inventory
                            {
                                // requirement.Value is truncated to int before removal, e.g. 2.9
                                // becomes 2. With &= one failed removal makes the result false,
                                // but later requirements in the list still run.
                                requirementSuccessful &= m_serverLogic.ServerLogicInventory.RemoveItem(context, requirement.NameId, (int)requirement.Value, removeReason);
                                break;
                            }
                        case RequirementType.SetCooldown:
                            {
                                requirementSuccessful &= ExecuteCooldownRequirement(context, requirement);
                                break;
                            }
                        case RequirementType.PayAll:
                            {
                                // The amount removed is whatever GetItemValue reports for this
                                // NameId in the player's inventory, not requirement.Value, so the
                                // whole held value of that currency is taken.
                                int currencyValue = m_inventoryService.GetItemValue(playerSharedGameData.Inventory, requirement.NameId);
                                // The result of this removal is not folded into
                                // requirementSuccessful, so a currency removal never changes the
                                // returned flag.
                                m_serverLogic.ServerLogicInventory.RemoveItem(context, requirement.NameId, currencyValue, removeReason);
                                break;
                            }
                    }
                }
            }

            return requirementSuccessful;
        }

        /// <summary>
        /// Executes the cooldown requirement.
        /// </summary>
        private bool ExecuteCooldownRequirement(IServerContext context, Requirement requirement)
        {
            PELVAVIO.Shared.vLatest.SharedGameData.PlayerSharedGameData player = context.Player;
            // The timer for this NameId is set to the current timestamp, replacing any earlier
            // start, so the cooldown restarts each time the requirement runs.
            m_inventoryService.AddOrUpdateTimer(player.Inventory, requirement.NameId, m_timingService.GetCurrentTimestamp());
            // Starting a cooldown is always counted as a success here.
            return true;
        }

        /// <summary>
        /// Executes the requirement.
        /// </summary>
        /// <param name="context">The game context whose turn it is.</param>
        /// <param name="requirements">The item requirements.</param>
        /// <param name="trackingDictionary">The tracking data for the removal.</param>
        /// <returns>True if the requirement was successful.</returns>
        public bool ExecuteRequirements(IServerContext context, List<Requirement> requirements, Dictionary<string, string> trackingDictionary)
        {
            // Same rules as the string-reason overload; only the tracking data passed to
            // RemoveItem differs.
            bool requirementSuccessful = true;
            PELVAVIO.Shared.vLatest.SharedGameData.PlayerSharedGameData playerSharedGameData = context.Player;
            if (requirements != null && playerSharedGameData != null)
            {
                foreach (Requirement requirement in requirements)
                {
                    switch (requirement.RequirementType)
                    {
                        case RequirementType.PayItem: // Check the consumption or requirement of an item in the players inventory
                            {
                                requirementSuccessful &= m_serverLogic.ServerLogicInventory.RemoveItem(context, requirement.NameId, (int)requirement.Value, trackingDictionary);
                                break;
                            }
                        case RequirementType.SetCooldown:
                            {
                                requirementSuccessful &= ExecuteCooldownRequirement(context, requirement);
                                break;
                            }
                        case RequirementType.PayAll:
                            {
                                // Same as the other overload: the removed amount is the player's
                                // current value for this NameId, and the outcome does not affect
                                // the returned flag.
                                int currencyValue = m_inventoryService.GetItemValue(playerSharedGameData.Inventory, requirement.NameId);
                                m_serverLogic.ServerLogicInventory.RemoveItem(context, requirement.NameId, currencyValue, trackingDictionary);
                                break;
                            }
                    }
                }
            }

            return requirementSuccessful;
        }
        #endregion // RequirementLogic

        /// <summary>
        /// Rolls loot for the given level, applies the requirements the roll produced to the
        /// context's player, and returns the drops. A failed requirement does not stop or change
        /// the returned drops.
        /// </summary>
        public List<LootDropResult> GenerateAndExecuteLoot(IServerContext context, List<LootDropTable> loot, int level, object requirementOwner)
        {
            List<Requirement> requirements = new List<Requirement>();
            // The loot service fills requirements through the out parameter, replacing the empty
            // list created above.
            List<LootDropResult> lootResults = m_lootService.GenerateLoot(loot, level, requirementOwner, out requirements);

            // Will be executed regardless of if they can be consumed or not.
            ExecuteRequirements(context, requirements, new Dictionary<string, string>());

            return lootResults;
        }
    }
}
