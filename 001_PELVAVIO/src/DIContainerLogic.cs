/*
 * Lazily creates and caches the client's gameplay services as statics, wiring each to balancing
 * data providers, the timing service, the logger and to one another. The getters form a chain.
 * Inventory has no service dependency, requirements need inventory, and loot needs inventory and
 * requirements. Quests need requirements and loot, and the shop needs loot, inventory and
 * requirements. Reading any one of them first therefore builds everything it depends on.
 */
using PELVAVIO.Client.Logic.InventoryService;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Logic.QuestService;
using PELVAVIO.Shared.vLatest.Logic.RequirementService;
using PELVAVIO.Shared.vLatest.Logic.ShopService;

public class DIContainerLogic
{
	private static IInventoryService m_inventoryService = null;

	public static IInventoryService InventoryService
	{
		get
		{
			if (m_inventoryService == null)
			{
				m_inventoryService = new InventoryServiceClientOnlyImpl().InitializeInventoryService(DIContainer.TimingService, DIContainerBalancing.InventoryItemBalancingDataProvider, DIContainerBalancing.BasicItemBalancingDataProvider, DIContainerBalancing.ContainerItemBalancingDataProvider, DIContainerBalancing.FlockerBalancingDataProvider, DIContainerBalancing.QuestItemBalancingDataProvider, DIContainerBalancing.FlockerPartItemBalancingDataProvider, DIContainerBalancing.NonStackableItemBalancingDataProvider, DIContainerBalancing.GenericLevelProgressionBalancingDataProvider, DIContainerBalancing.TimerBalancingDataProvider, DIContainerBalancing.NpcItemBalancingDataProvider, DIContainer.Logger.Log, DIContainer.Logger.Error);
			}
			return m_inventoryService;
		}
		set
		{
			// Assigning a value changes only what later reads return; services already built were
			// handed the instance that existed when they were created. Assigning null makes the
			// next read build a fresh default.
			m_inventoryService = value;
		}
	}
    
	private static ILootService m_lootService;

	public static ILootService LootService
	{
		get
		{
			if (m_lootService == null)
			{
				// Each new loot service gets its own System.Random, created here once per
				// instance.
				m_lootService = new LootServiceClientOnlyImpl().InitializeLootService(new System.Random(), DIContainerBalancing.LootBalancingDataProvider, DIContainerBalancing.InventoryItemBalancingDataProvider, DIContainerBalancing.GenericLevelProgressionBalancingDataProvider, InventoryService, RequirementService, DIContainer.Logger.Log, DIContainer.Logger.Error);
			}
			return m_lootService;
		}
		set
		{
			m_lootService = value;
		}
	}

	private static IRequirementService m_requirementService;

	public static IRequirementService RequirementService
	{
		get
		{
			if (m_requirementService == null)
			{
				m_requirementService = new RequirementService().InitializeRequirementOperations(InventoryService, DIContainer.Logger, DIContainer.TimingService, DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainerBalancing.Balancing);
			}
			return m_requirementService;
		}
		set
		{
			m_requirementService = value;
		}
	}

	private static IQuestService m_questService;

	public static IQuestService QuestService
	{
		get
		{
			if (m_questService == null)
			{
				// Reading QuestService first triggers RequirementService, which builds
				// InventoryService. LootService is built next and reuses both cached instances.
				m_questService = new QuestService().InitializeQuestService(RequirementService, LootService, DIContainerBalancing.QuestLogBalancingDataProvider, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
			}
			return m_questService;
		}
		set
		{
			m_questService = value;
		}
	}

	private static IShopService m_shopService;

	public static IShopService ShopService
	{
		get
		{
			if (m_shopService == null)
			{
				m_shopService = new ShopService().InitializeShopOfferService(DIContainerBalancing.ShopBalancingDataProvider, DIContainerBalancing.OfferBalancingDataProvider, LootService, InventoryService, RequirementService, DIContainer.Logger);
			}
			return m_shopService;
		}
		set { m_shopService = value; }
	}
}
