/*
 * Serves as the root of the server logic: its constructor builds each feature component from one
 * shared set of services and balancing data, handing each component the ServerLogic itself, and
 * read-only properties expose the components afterwards. Components are created once and held in
 * readonly fields, so the set stays the same for the lifetime of this object. A single Random is
 * shared by several of them.
 */
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest;
using System;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using Chimera.Library.Components.DotNet.Interfaces;

using PELVAVIO.Shared.vLatest.Interfaces;


namespace TNTServerLogic.vLatest
{
    public class ServerLogic
    {
        private readonly ServerLogicRequirements m_serverLogicRequirements;

        private readonly ServerLogicInventory m_serverLogicInventory;

        private readonly ServerLogicQuests m_serverLogicQuests;

        private readonly ServerLogicShop m_serverLogicShop;

        private readonly ServerLogicMap m_serverLogicMap;

        private readonly ServerLogicCombat m_serverLogicCombat;

        private readonly ServerLogicPlayer m_serverLogicPlayer;

        private readonly ServerLogicTown m_serverLogicTown;

        private readonly ServerLogicMessages m_serverLogicMessages;

        private readonly ServerLogicDailyLogin m_serverLogicDailyLogin;

        private readonly ServerLogicLeague m_serverLogicLeague;

        private readonly ServerLogicClan m_serverLogicClan;

        private readonly ServerLogicTutorial m_serverLogicTutorial;

        private readonly ServerLogicEvent m_serverLogicEvent;

        private readonly ServerLogicManagedFrequentUpdate m_serverLogicFrequentUpdate;

        /// <summary>
        /// This unseeded Random is handed to the inventory, quests, map, combat, player, messages,
        /// daily login and league components, so their random draws all come from one shared
        /// sequence.
        /// </summary>
        private readonly Random m_random = new Random();

        /// <summary>
        /// Each component receives this instance while the constructor is still running, so if a
        /// component constructor read a sibling through these properties, only siblings created
        /// earlier in the order below would be non-null.
        /// </summary>
        public ServerLogic(ILogger logger,
            ILootService lootService,
            IInventoryService inventoryService,
            IRequirementService requirementService,
            IShopService shopService,
            ITimingService timingService,
            IQuestService questService,
            GlobalGamePlayValues globalGamePlayValues,
            IBalancingDataService balancing)
        {

            // Requirements is built first and the managed frequent update last; moving a line
            // changes which siblings are already assigned when a constructor runs. Requirements
            // receives neither balancing data nor the global gameplay values.
            m_serverLogicRequirements = new ServerLogicRequirements(this, logger, inventoryService, timingService, lootService);


            m_serverLogicInventory = new ServerLogicInventory(this, m_random, logger, lootService, inventoryService, balancing, globalGamePlayValues, timingService);

            m_serverLogicQuests = new ServerLogicQuests(this, logger, lootService, inventoryService, requirementService, questService, timingService, balancing, m_random);

            // Shop, map and clan are the only components given the shop service.
            m_serverLogicShop = new ServerLogicShop(this, logger, lootService, shopService, timingService, requirementService, balancing, inventoryService, globalGamePlayValues);

            m_serverLogicMap = new ServerLogicMap(this, logger, lootService, inventoryService, shopService, timingService, requirementService, globalGamePlayValues, balancing, m_random);

            // Quests, combat and town are the only components given the quest service.
            m_serverLogicCombat = new ServerLogicCombat(this, logger, lootService, inventoryService, requirementService, globalGamePlayValues, timingService, questService, balancing, m_random);

            m_serverLogicPlayer = new ServerLogicPlayer(this, m_random, inventoryService, lootService, timingService, requirementService, globalGamePlayValues, balancing, logger);

            m_serverLogicTown = new ServerLogicTown(this, logger, inventoryService, lootService, requirementService, globalGamePlayValues, questService, balancing);

            m_serverLogicMessages = new ServerLogicMessages(this, logger, timingService, lootService, inventoryService, requirementService, globalGamePlayValues, m_random, balancing);

            m_serverLogicDailyLogin = new ServerLogicDailyLogin(this, logger, timingService, lootService, inventoryService, requirementService, globalGamePlayValues, m_random, balancing);

            m_serverLogicLeague = new ServerLogicLeague(this, logger, timingService, lootService, inventoryService, requirementService, globalGamePlayValues, m_random, balancing);

            m_serverLogicClan = new ServerLogicClan(this, inventoryService, lootService, timingService, shopService, requirementService, globalGamePlayValues, balancing, logger);

            // Tutorial, event and frequent update take the fewest services; none of them receives
            // the loot service, the global gameplay values or the Random.
            m_serverLogicTutorial = new ServerLogicTutorial(this, logger, inventoryService, requirementService, balancing);

            m_serverLogicEvent = new ServerLogicEvent(this, logger, timingService, inventoryService, balancing);

            m_serverLogicFrequentUpdate = new ServerLogicManagedFrequentUpdate(this, logger, timingService, inventoryService);
        }

        /// <summary>
        /// Each property only returns the field set in the constructor; with no setters, callers
        /// cannot swap a component.
        /// </summary>
        public ServerLogicManagedFrequentUpdate ServerLogicManagedFrequentUpdate
        {
            get { return m_serverLogicFrequentUpdate; }
        }

        public ServerLogicEvent ServerLogicEvent
        {
            get { return m_serverLogicEvent; }
        }

        public ServerLogicTutorial ServerLogicTutorial
        {
            get
            {
                return m_serverLogicTutorial;
            }
        }

        public ServerLogicClan ServerLogicClan
        {
            get { return m_serverLogicClan; }
        }

        public ServerLogicRequirements ServerLogicRequirements
        {
            get
            {
                return m_serverLogicRequirements;
            }
        }

        public ServerLogicInventory ServerLogicInventory
        {
            get
            {
                return m_serverLogicInventory;
            }
        }

        public ServerLogicQuests ServerLogicQuests
        {
            get
            {
                return m_serverLogicQuests;
            }
        }

        public ServerLogicShop ServerLogicShop
        {
            get
            {
                return m_serverLogicShop;
            }
        }

        public ServerLogicMap ServerLogicMap
        {
            get
            {
                return m_serverLogicMap;
            }
        }

        public ServerLogicCombat ServerLogicCombat
        {
            get
            {
                return m_serverLogicCombat;
            }
        }

        public ServerLogicPlayer ServerLogicPlayer
        {
            get { return m_serverLogicPlayer; }
        }

        public ServerLogicTown ServerLogicTown
        {
            get { return m_serverLogicTown; }
        }

        public ServerLogicMessages ServerLogicMessages
        {
            get { return m_serverLogicMessages; }
        }

        public ServerLogicDailyLogin ServerLogicDailyLogin
        {
            get { return m_serverLogicDailyLogin; }
        }

        public ServerLogicLeague ServerLogicLeague
        {
            get { return m_serverLogicLeague; }
        }
    }
}
