/*
 * Serves town requests that change a player's inventory and flockers: buying the scout item's next
 * level with hard currency, raising the inventory limit, talking to NPCs, and fusing, selling and
 * evolving flockers. Each public method builds a result with fresh inventory, quest and social
 * change containers. It then validates against the player in the context and the balancing data.
 * On failure it sets an error code and passes the result to the callback before anything is
 * changed. On success it does all mutations inside player.ObservePlayerChanges, which records them
 * into those containers. Paying, adding or removing items and quest triggers are handed to the
 * sibling components reached through the ServerLogic reference. Evolution progress is kept on
 * player data as branch, flocker id and quest id: StartEvolveFlockerQuest writes it, EvolveFlocker
 * reads and clears it, AbortFlockerEvolveQuest clears it, and EvolveFlockerInstantly presets it
 * before delegating to EvolveFlocker.
 */
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace TNTServerLogic.vLatest
{
	/// <summary>
	/// Keeps no per-request state of its own; everything a request changes lives on the player
	/// reached through the IServerContext, so one instance can serve any number of players.
	/// </summary>
	public class ServerLogicTown
	{
		#region Fields

		/// <summary>
		/// Owning logic object, used to reach its requirement, inventory and quest components so
		/// that payments, item changes and quest triggers run through the same code paths as other
		/// requests.
		/// </summary>
		private ServerLogic m_serverLogic;

		private ILogger m_logger;
		private IInventoryService m_inventoryService;
		private IRequirementService m_requirementService;
		private ILootService m_lootService;
		private GlobalGamePlayValues m_globalGamePlayValues;
		private IQuestService m_questService;

		/// <summary>
		/// Looked up by a source flocker to get its fuse XP, prestige fuse XP and sell gold values.
		/// </summary>
		private IBalancingDataProvider<FlockerFuseValuesBalancingData> m_flockerFuseValuesBalancing;
		/// <summary>
		/// Rows are keyed by progression type and level; fusion reads the row for the target's next
		/// level to price the fusion in gold.
		/// </summary>
		private IBalancingDataProvider<LevelProgressionBalancingData> m_levelProgressionBalancing;
		private IBalancingDataProvider<EvolutionProgressionBalancingData> m_evolutionProgressionBalancing;

		/// <summary>
		/// Quest rows are looked up by the name "quest_evolve_" plus the evolved flocker's NameId,
		/// both to create evolution quests and to decide whether an evolution is instant.
		/// </summary>
		private IBalancingDataProvider<QuestBalancingData> m_questProvider;
		private IBalancingDataProvider<TaskBalancingData> m_questTaskProvider;
		private IBalancingDataProvider<CombatSkillBalancingData> m_combatSkillProvider;
		private readonly IBalancingDataProvider<PerkBalancingData> m_perkBalancingDataProvider;

		#endregion

		public ServerLogicTown(ServerLogic serverLogic, ILogger logger, IInventoryService inventoryService, ILootService lootService, IRequirementService requirementService
			, GlobalGamePlayValues globalGamePlayValues, IQuestService questService, IBalancingDataService balancing)
		{
			m_serverLogic = serverLogic;

			m_logger = logger;
			m_inventoryService = inventoryService;
			m_requirementService = requirementService;
			m_globalGamePlayValues = globalGamePlayValues;
			m_questService = questService;

			// All providers are resolved once here, so each request reuses the same provider
			// objects instead of asking the balancing service again.
			m_flockerFuseValuesBalancing = balancing.GetBalancingDataProvider<FlockerFuseValuesBalancingData>();
			m_levelProgressionBalancing = balancing.GetBalancingDataProvider<LevelProgressionBalancingData>();
			m_evolutionProgressionBalancing = balancing.GetBalancingDataProvider<EvolutionProgressionBalancingData>();
			m_questProvider = balancing.GetBalancingDataProvider<QuestBalancingData>();
			m_questTaskProvider = balancing.GetBalancingDataProvider<TaskBalancingData>();
			m_combatSkillProvider = balancing.GetBalancingDataProvider<CombatSkillBalancingData>();
			m_perkBalancingDataProvider = balancing.GetBalancingDataProvider<PerkBalancingData>();

			m_lootService = lootService;
		}

		#region Town

		/// <summary>
		/// Skips the rest of the scout item's current level by paying hard currency for the XP
		/// still missing. For example, at level 3 with 40 XP and 100 needed, the price is
		/// GetLevelUpCostForItem(scouts, 3, 40, 100) and 60 XP is added.
		/// </summary>
		public void UpgradeScoutLevel(IServerContext context, Action<UpgradeScoutLevelSharedDataObject> callback)
		{
			UpgradeScoutLevelSharedDataObject result = new UpgradeScoutLevelSharedDataObject();
			result.InventoryChanges = new InventoryChangesSharedDataObject();
			result.QuestChanges = new QuestChangesSharedDataObject();
			result.SocialChanges = new SocialChangesSharedDataObject();

			PlayerSharedGameData player = context.Player;
			InventorySharedGameData inventory = player.Inventory;

			// A player without the scout item is treated as level 1 with no XP, so pricing and the
			// XP grant still work and AddItem creates the item.
			int level = 1;
			int xpProgresed = 0;
			IInventoryItemSharedGameData scoutItem;
			if (m_inventoryService.TryGetItemGameData(inventory, "item_levelable_scouts", out scoutItem))
			{
				level = scoutItem.ItemData.Level;
				xpProgresed = scoutItem.ItemValue;
			}

			// Both the XP gap and the price are based on the current level, so the grant only ever
			// fills up to the next level and never past it.
			int neededXP = m_inventoryService.GetNeededXPForNextItemLevel("item_levelable_scouts", level);
			int requiredHardCurrency = m_inventoryService.GetLevelUpCostForItem("item_levelable_scouts", level, xpProgresed, neededXP);
			Requirement payRequirement = new Requirement() { NameId = "item_currency_hard", RequirementType = RequirementType.PayItem, Value = requiredHardCurrency };
			// The payment is checked before ObservePlayerChanges, so a player who cannot pay gets
			// NotEnoughCurrency with empty change containers and an untouched inventory.
			if (!m_requirementService.CheckGenericRequirements(player, new List<Requirement>() { payRequirement }))
			{
				result.Error = UpdateScoutLevelError.NotEnoughCurrency;
				callback(result);
				return;
			}

			player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
			() =>
			{
				// The currency is taken first and the XP added second, both under the same
				// "SkipScoutLevel" reason, so both records appear in the one result.
				m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, new List<Requirement>() { payRequirement }
				, new Dictionary<string, string>()
				{
						{ "Reason", "SkipScoutLevel" }
				});

				// Adds neededXP - xpProgresed as item value at the current level, which is the
				// exact amount needed to reach the next level.
				m_serverLogic.ServerLogicInventory.AddItem(context, level,
					"item_levelable_scouts", neededXP - xpProgresed
					, new Dictionary<string, string>()
					{
					{ "Reason", "SkipScoutLevel" }
					}
					, EquipmentSource.Town);

				// Runs after the XP grant so that quests depending on the scout level see the new
				// value within the same request.
				m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

				return true;
			}
			, m_logger);

			callback(result);
		}

		/// <summary>
		/// Raises item_inventory_limit by the step "inventory_size_increase_step" (1 when missing)
		/// for the price "inventory_size_increase_cost", up to the item's maximum.
		/// </summary>
		public void IncreaseInventoryLimit(IServerContext context, Action<InventoryIncreaseSharedDataObject> callback)
		{
			// Filled on every path, including failures, so the client always receives the three
			// change containers and a NewLimit.
			InventoryIncreaseSharedDataObject result = new InventoryIncreaseSharedDataObject();
			result.InventoryChanges = new InventoryChangesSharedDataObject();
			result.QuestChanges = new QuestChangesSharedDataObject();
			result.SocialChanges = new SocialChangesSharedDataObject();

			PlayerSharedGameData player = context.Player;
			// A null cost list is replaced by an empty one, so the check and the payment below
			// never receive null.
			List<Requirement> payRequirements = player.Inventory.GetInventoryIncreaseCostRequirement(player, m_globalGamePlayValues) ?? new List<Requirement>();
			// The maximum is checked before the price, so a player at the cap gets
			// MaximumAlreadyReached even when they also lack currency.
			if (player.Inventory.HasReachedInventoryMaximum(m_globalGamePlayValues))
			{
				result.Error = InventoryIncreaseError.MaximumAlreadyReached;
			}
			else if (!m_requirementService.CheckGenericRequirements(player, payRequirements))
			{
				result.Error = InventoryIncreaseError.NotEnoughCurrency;
			}

			if (result.Error != InventoryIncreaseError.None)
			{
				// The current limit is reported even on failure, so the client can resync the
				// limit it shows.
				result.NewLimit = player.Inventory.GetCurrentInventoryLimit();
				callback(result);
				return;
			}

			int step;
			// A missing "inventory_size_increase_step" value falls back to a step of 1. With the
			// value 5, each purchase adds 5 to item_inventory_limit.
			if (!m_globalGamePlayValues.TryGetInt("inventory_size_increase_step", out step))
			{
				step = 1;
			}

			player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
			() =>
			{
				m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, payRequirements, new Dictionary<string, string>()
				{
					{ "Reason", "IncreaseInventoryLimit" }
				});
				// The limit is kept as the value of the item_inventory_limit item, so raising it
				// means adding the step as item value at level 1.
				m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_inventory_limit", step, new Dictionary<string, string>()
				{
					{ "Reason", "IncreaseInventoryLimit" }
				}, EquipmentSource.Town);
				return true;
			}
			, m_logger);

			// Read after the observed block so it reflects the added step.
			result.NewLimit = player.Inventory.GetCurrentInventoryLimit();
			callback(result);
		}

		/// <summary>
		/// Handles a conversation with a Talk-type NPC. Every valid talk counts, while payment and
		/// loot happen only when the NPC's resolve requirements are met at the time of the call.
		/// </summary>
		public void TalkWithNpcFlocker(IServerContext context, NpcItemSharedGameData npcItem, Action<GenericSharedDataObject> callback)
		{
			GenericSharedDataObject result = new GenericSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
			};

			// Any other NPC type is rejected with RequestError, and the type is put into ErrorText
			// so the caller can see which type was sent.
			if (npcItem.BalancingData.NpcType != NpcType.Talk)
			{
				result.Error = GenericSharedError.RequestError;
				result.ErrorText = "WrongType:" + npcItem.BalancingData.NpcType;
				callback(result);
				return;
			}

			PlayerSharedGameData inputPlayer = context.Player;
			// Checked once, outside the observed block, so the decision is based on the player's
			// state before any change this talk makes.
			bool isResolvable = m_requirementService.CheckGenericRequirements(inputPlayer, npcItem.BalancingData.ResolveTalkRequirements);

			inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
				() =>
				{
					// The NPC's Level is incremented on every talk, resolvable or not, and the
					// change is raised so the observer puts the NPC into the inventory changes.
					npcItem.Data.Level++;

					inputPlayer.Inventory.RaiseInventoryChanged(npcItem.BalancingData.ItemType, npcItem, 0);

					if (isResolvable)
					{
						// Pays the resolve requirements and then rewards loot. The loot is
						// generated from the NPC's drop tables at the player's progression level,
						// so the same NPC can drop different things as the player advances.
						m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, npcItem.BalancingData.ResolveTalkRequirements, new Dictionary<string, string>());

						m_serverLogic.ServerLogicInventory.RewardLoot(context, m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(
							context, npcItem.BalancingData.ResolveTalkLootDropTables, inputPlayer.GetProgressionLevel(m_inventoryService), inputPlayer),
							new Dictionary<string, string>(), EquipmentSource.Town);
					}

					// The TalkToNpc trigger fires on every talk, even unresolved ones, and is
					// keyed by the NPC item's NameId.
					m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.TalkToNpc, npcItem.ItemBalancing.NameId));

					m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

					return true;
				}

				, m_logger);

			callback(result);
		}

		/// <summary>
		/// Consumes sourceFlocker to give targetFlocker fuse XP, or prestige XP, and optional
		/// crystal effects in exchange for soft currency. The checks below each run only while no
		/// error is set yet, so the first rule that fails decides the reported error.
		/// </summary>
		public void FuseFlockers(IServerContext context, FlockerSharedGameData sourceFlocker, FlockerSharedGameData targetFlocker, List<int> selectedFlockerIds, Action<FuseFlockerResultSharedDataObject> callback)
		{
			FuseFlockerResultSharedDataObject result = new FuseFlockerResultSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
			};

			PlayerSharedGameData inputPlayer = context.Player;
			List<Requirement> payRequirements = new List<Requirement>();
			FlockerFuseValuesBalancingData fuseValue = null;
			bool isPrestigeFusion = false;

			// Must come first, because every later check and the cost lookup dereference both
			// flockers.
			if (sourceFlocker == null || targetFlocker == null)
			{
				m_logger.Error(GetType(), "Invalid flocker: source=" + (sourceFlocker != null ? sourceFlocker.BalancingData.NameId : "null") + ", target=" + (targetFlocker != null ? targetFlocker.BalancingData.NameId : "null"));
				result.Error = FuseFlockerResult.InvalidSourceOrTargetFlocker;
				callback(result);
				return;
			}
			else
			{
				// The target alone decides whether this is a prestige fusion, and that choice
				// selects the cost row, the XP value and the quest triggers used later.
				isPrestigeFusion = targetFlocker.IsFlockerPrestigable(m_globalGamePlayValues);

				// Prices the step to the next level. A prestige fusion on a 3-star target at
				// prestige 2 reads the "ProgressionTypePrestige3" row for level 3, while a normal
				// fusion reads the target's own ProgressionType at Level + 1. FuseGoldCost from
				// that row becomes the soft currency price.
				LevelProgressionBalancingData progressionBalances = isPrestigeFusion
					? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(m_levelProgressionBalancing, "ProgressionTypePrestige" + targetFlocker.BalancingData.RarityStars, targetFlocker.Data.PrestigeLevel + 1, m_logger)
					: BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(m_levelProgressionBalancing, targetFlocker.BalancingData.ProgressionType, targetFlocker.Data.Level + 1, m_logger);

				// XP values come from the source flocker, which is consumed, not from the target.
				fuseValue = sourceFlocker.GetFuseValues(m_flockerFuseValuesBalancing);

				payRequirements.Add(new Requirement()
				{
					NameId = "item_currency_soft",
					RequirementType = RequirementType.PayItem,
					Value = progressionBalances.FuseGoldCost,
				});
			}

			bool isCrystalSource = sourceFlocker.IsCrystal(m_requirementService);

			// Captured before any XP is added, so the later choice to skip AddExperience uses the
			// target's state at the start of the request.
			bool isTargetMaxLevel = targetFlocker.IsFlockerMaxLevel(m_globalGamePlayValues);
			if (result.Error == FuseFlockerResult.None && isPrestigeFusion && !targetFlocker.CanPrestigeFuse(sourceFlocker, m_globalGamePlayValues, m_requirementService))
			{
				m_logger.Error(GetType(), "Flockers cannot fuse for prestige");
				result.Error = FuseFlockerResult.InvalidSourceOrTargetFlocker;
			}

			if (result.Error == FuseFlockerResult.None && !isPrestigeFusion && sourceFlocker.IsCrystalOfType("Prestige", m_combatSkillProvider))
			{
				m_logger.Error(GetType(), "Prestige crystal cannot be used for normal fusions");
				result.Error = FuseFlockerResult.InvalidSourceOrTargetFlocker;
			}

			// A normal fusion into a max-level target is allowed only with a crystal source. In
			// that case the fusion applies only the crystal's effect, because AddExperience is
			// skipped for max-level targets.
			if (result.Error == FuseFlockerResult.None && !isPrestigeFusion && isTargetMaxLevel)
			{
				if (!isCrystalSource)
				{
					m_logger.Error(GetType(), "Flocker level has reached maximum");
					result.Error = FuseFlockerResult.InvalidSourceOrTargetFlocker;
				}
			}

			if (result.Error == FuseFlockerResult.None && sourceFlocker == targetFlocker)
			{
				m_logger.Error(GetType(), "Unable to fuse with itself");
				result.Error = FuseFlockerResult.NoFusionWithSelf;
			}

			// The gold check runs after the structural checks, so an invalid pair is reported as
			// InvalidSourceOrTargetFlocker even when the player is also short of gold.
			if (result.Error == FuseFlockerResult.None && !m_requirementService.CheckGenericRequirements(inputPlayer, payRequirements))
			{
				m_logger.Error(GetType(), "Not enough money!");
				result.Error = FuseFlockerResult.NotEnoughCurrency;
			}

			if (result.Error == FuseFlockerResult.None && inputPlayer.IsFlockerInEvolution(sourceFlocker))
			{
				m_logger.Error(GetType(), "Fusion of evolving flocker to another not possible!");
				result.Error = FuseFlockerResult.InvalidSourceOrTargetFlocker;
			}

			// A Shiny crystal sets IsShinyExp on the target, and it is refused when the target
			// already has any shiny type.
			bool makeShiny = sourceFlocker.IsCrystalOfType("Shiny", m_combatSkillProvider);
			if (result.Error == FuseFlockerResult.None && makeShiny && targetFlocker.IsShiny(ShinyType.Any))
			{
				m_logger.Error(GetType(), "Target is already shiny");
				result.Error = FuseFlockerResult.InvalidSourceOrTargetFlocker;
			}

			// A SkillLevel crystal adds one skill level, and it is refused when the target is
			// already at the maximum skill level.
			bool increaseSkillLevel = sourceFlocker.IsCrystalOfType("SkillLevel", m_combatSkillProvider);
			if (result.Error == FuseFlockerResult.None && increaseSkillLevel && targetFlocker.HasMaximumSkillLevel(m_globalGamePlayValues))
			{
				m_logger.Error(GetType(), "Target has already reached the maximum skill level");
				result.Error = FuseFlockerResult.InvalidSourceOrTargetFlocker;
			}

			// Scans every adventure's flocker id list for the source's UniqueId and skips lists
			// that are null. The loop does not stop at a match, but it only ever sets the same
			// error.
			if (result.Error == FuseFlockerResult.None)
			{
				if (inputPlayer.Adventures != null)
				{
					for (int adventureIndex = 0; adventureIndex < inputPlayer.Adventures.Count; adventureIndex++)
					{
						if (inputPlayer.Adventures[adventureIndex].Data.Flockers == null)
						{
							continue;
						}

						for (int flockerIndex = 0; flockerIndex < inputPlayer.Adventures[adventureIndex].Data.Flockers.Count; flockerIndex++)
						{
							if (inputPlayer.Adventures[adventureIndex].Data.Flockers[flockerIndex] == sourceFlocker.Data.UniqueId)
							{
								m_logger.Error(GetType(), "SourceFlocker is on Adventure");
								result.Error = FuseFlockerResult.SourceFlockerOnAdventure;
							}
						}
					}
				}
			}

			// On refusal the target's data is still returned, so the client can restore the target
			// it shows.
			if (result.Error != FuseFlockerResult.None)
			{
				result.UpdatedFlocker = targetFlocker.Data;
				m_logger.Error(GetType(), "Flocker Fuse invalid!");
				callback(result);
				return;
			}

			bool teamChanged = false;
			// teamChanged is set only when some selected id is not in the current selection. A
			// selection that is the same as, or a subset of, the current one leaves the team as it
			// is.
			foreach (int uniqueId in selectedFlockerIds)
			{
				if (!inputPlayer.Data.SelectedFlockers.Contains(uniqueId))
				{
					teamChanged = true;
					break;
				}
			}

			// Saved before the XP is added so a level-up can be detected afterwards. The prestige
			// level or the normal level is compared, matching the fusion type.
			int oldLevel = isPrestigeFusion ? targetFlocker.PrestigeLevel : targetFlocker.Level;
			int maxLevel = isPrestigeFusion ? targetFlocker.GetFlockerMaxPrestigeLevel(m_globalGamePlayValues) : targetFlocker.GetFlockerMaxLevel(m_globalGamePlayValues);
			List<AppliedPerkInfo> appliedPerks = new List<AppliedPerkInfo>();
			// The multiplier combines the player's perks, the source's IsShinyExp flag and whether
			// source and target share a BirdType. The perks that apply are collected in
			// appliedPerks.
			var modifier = inputPlayer.GetFlockerXpModifier(m_requirementService, m_perkBalancingDataProvider, ref appliedPerks, m_globalGamePlayValues, sourceFlocker.Data.IsShinyExp,
				sourceFlocker.BalancingData.BirdType == targetFlocker.BalancingData.BirdType);
			// Rounded with Math.Round's default to-even rule. For example, a modifier of 1.5 with
			// a FuseValue of 100 gives 150, while 1.25 × 10 = 12.5 rounds to 12.
			int exp = (int)Math.Round(modifier * (isPrestigeFusion ? fuseValue.PrestigeFuseValue : fuseValue.FuseValue));

			inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
				() =>
				{
					bool success = true;

					// success is the AND of the payment result and the source removal result, and
					// it is what the observed block returns. The steps after these still run
					// whatever the two calls return.
					success &= m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context,
					   payRequirements,
					   new Dictionary<string, string>()
					   {
							{ "RemoveReason", "FlockerFusion" },
							{ "SourceName", sourceFlocker.BalancingData.NameId },
							{ "SourceId", sourceFlocker.Data.UniqueId.ToString("0") },
							{ "TargetName", targetFlocker.BalancingData.NameId },
							{ "TargetId", targetFlocker.Data.UniqueId.ToString("0") },
					   }
					);


					success &= m_serverLogic.ServerLogicInventory.RemoveItem(context, sourceFlocker, 1, new Dictionary<string, string>()
					{
						{ "RemoveReason", "FlockerFusionSource" },
						{ "SourceId", sourceFlocker.Data.UniqueId.ToString("0") },
					});

					// Counts each fusion as one unit of item_unlock_fusioncount.
					m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_unlock_fusioncount", 1, new Dictionary<string, string>());

					if (isPrestigeFusion)
					{
						// Prestige XP receives the source as well, so the prestige rules can look
						// at what was consumed.
						targetFlocker.AddPrestigeExperience(sourceFlocker, exp, maxLevel, m_levelProgressionBalancing, m_globalGamePlayValues, m_requirementService, m_logger);
					}
					else if (!isTargetMaxLevel)
					{
						targetFlocker.AddExperience(exp, maxLevel, m_levelProgressionBalancing, m_logger);
					}

					// Both crystal effects change the target's data directly, so the change is
					// raised by hand to get the target into the inventory changes.
					if (makeShiny)
					{
						targetFlocker.Data.IsShinyExp = true;
						inputPlayer.Inventory.RaiseInventoryChanged(targetFlocker.BalancingData.ItemType, targetFlocker, 0);
					}

					if (increaseSkillLevel)
					{
						targetFlocker.Data.SkillLevel++;
						inputPlayer.Inventory.RaiseInventoryChanged(targetFlocker.BalancingData.ItemType, targetFlocker, 0);
					}

					//register quests
					m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(isPrestigeFusion ? TargetType.FlockerPrestigeAddXP : TargetType.FlockerAddXP, targetFlocker.ItemBalancing.NameId, TriggerRequirementOperationType.AddValue, (int)(isPrestigeFusion ? fuseValue.PrestigeFuseValue : fuseValue.FuseValue)));
					// The XP trigger above reports the unmodified fuse value, not the exp that was
					// added. This trigger counts one fusion for the target's AssetBaseId.
					m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(isPrestigeFusion ? TargetType.FlockerPrestigeFuse : TargetType.FlockerFuse, targetFlocker.BalancingData.AssetBaseId));
					// Fires the level-up and level-reached triggers only when the level changed.
					// The level-reached trigger sets the new level as an absolute value instead of
					// adding to it.
					if (oldLevel != (isPrestigeFusion ? targetFlocker.PrestigeLevel : targetFlocker.Level))
					{
						m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(isPrestigeFusion ? TargetType.FlockerPrestigeLevelUp : TargetType.FlockerLevelUp, targetFlocker.ItemBalancing.NameId));
						m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(isPrestigeFusion ? TargetType.FlockerPrestigeLevelReached : TargetType.FlockerLevelReached, targetFlocker.ItemBalancing.NameId, TriggerRequirementOperationType.Set, isPrestigeFusion ? targetFlocker.PrestigeLevel : targetFlocker.Level));
						// The highscore is compared with the normal Level even after a prestige
						// fusion, and it only ever rises.
						int levelHighscore = m_inventoryService.GetItemValue(context.Player.Inventory, "item_levelable_highest_flocker_level");

						if (targetFlocker.Level > levelHighscore)
						{
							// Adds only the difference: a highscore of 20 with a new level of 23
							// adds 3, which makes the item value 23.
							m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_levelable_highest_flocker_level", (targetFlocker.Level - levelHighscore), "flockerLevelUp", EquipmentSource.Town);
						}
					}
					m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

					// Runs after the source has been removed, so a new selection that still
					// contains the consumed source fails AreFlockersInInventory and is not
					// applied.
					if (teamChanged && AreFlockersInInventory(inputPlayer.Inventory, selectedFlockerIds))
					{
						inputPlayer.Data.SelectedFlockers = selectedFlockerIds;
					}

					return success;
				}

				, m_logger);

			// The client syncs the target from it after a fusion as after a refusal.
			result.UpdatedFlocker = targetFlocker.Data;
			callback(result);
		}

		/// <summary>
		/// Sell price of a flocker. It is GoldValue, raised by the "ShinyMultiplierGold" fraction
		/// when the flocker IsShinyGold. For example, 200 gold with a multiplier of 0.5 gives 200 ×
		/// 1.5 = 300.
		/// </summary>
		private float GetFlockerGoldValue(FlockerSharedGameData soldFlocker)
		{
			FlockerFuseValuesBalancingData fuseValue = soldFlocker.GetFuseValues(m_flockerFuseValuesBalancing);

			float goldValue = fuseValue.GoldValue;
			if (soldFlocker.Data.IsShinyGold)
			{
				float multiplierGold = 0f;
				m_globalGamePlayValues.TryGetFloat("ShinyMultiplierGold", out multiplierGold);

				goldValue *= (1 + multiplierGold);
			}

			return goldValue;
		}

		/// <summary>
		/// Checks that every id still resolves to a flocker in the inventory. It returns true for
		/// an empty list and false at the first missing id.
		/// </summary>
		private bool AreFlockersInInventory(InventorySharedGameData inventory, List<int> flockerIds)
		{
			foreach (int uniqueId in flockerIds)
			{
				if (FlockerSharedGameData.GetFlockerByUniqueId(inventory, uniqueId) == null)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Sells one flocker for soft currency, but refuses when that would leave no flockers, when
		/// the flocker is evolving, or when it is on an adventure.
		/// </summary>
		public void SellFlocker(IServerContext context, FlockerSharedGameData soldFlocker, List<int> selectedFlockerIds, Action<SellFlockerResultSharedDataObject> callback)
		{
			SellFlockerResultSharedDataObject result = new SellFlockerResultSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
			};

			PlayerSharedGameData inputPlayer = context.Player;
			InventorySharedGameData inventory = inputPlayer.Inventory;

			if (soldFlocker == null)
			{
				m_logger.Error(GetType(), "Flocker is null!");
				result.Error = SellFlockerError.FlockerNull;
			}

			// Counts every entry in the flocker list, so the last remaining flocker can never be
			// sold.
			if (result.Error == SellFlockerError.None && inventory.Items[InventoryItemType.Flocker].Count <= 1)
			{
				m_logger.Error(GetType(), "Only one Flocker left!");
				result.Error = SellFlockerError.OnlyOneFlockerLeft;
			}

			if (result.Error == SellFlockerError.None && inputPlayer.IsFlockerInEvolution(soldFlocker))
			{
				m_logger.Error(GetType(), "Sell of evolution flocker not possible!");
				result.Error = SellFlockerError.FlockerInEvolution;
			}

			// Uses the same adventure scan as fusion, and reports FlockerOnAdventure when any
			// adventure lists the flocker's UniqueId.
			if (result.Error == SellFlockerError.None)
			{
				if (inputPlayer.Adventures != null)
				{
					for (int adventureIndex = 0; adventureIndex < inputPlayer.Adventures.Count; adventureIndex++)
					{
						if (inputPlayer.Adventures[adventureIndex].Data.Flockers == null)
						{
							continue;
						}

						for (int flockerIndex = 0; flockerIndex < inputPlayer.Adventures[adventureIndex].Data.Flockers.Count; flockerIndex++)
						{
							if (inputPlayer.Adventures[adventureIndex].Data.Flockers[flockerIndex] == soldFlocker.Data.UniqueId)
							{
								m_logger.Error(GetType(), "SourceFlocker is on Adventure");
								result.Error = SellFlockerError.FlockerOnAdventure;
							}
						}
					}
				}
			}

			if (result.Error != SellFlockerError.None)
			{
				m_logger.Error(GetType(), "Flocker sell invalid!");
				callback(result);
				return;
			}

			bool teamChanged = false;
			foreach (int uniqueId in selectedFlockerIds)
			{
				if (!inputPlayer.Data.SelectedFlockers.Contains(uniqueId))
				{
					teamChanged = true;
					break;
				}
			}

			inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
			() =>
			{
				// Pay
				m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_currency_soft", (int)GetFlockerGoldValue(soldFlocker),
						   new Dictionary<string, string>()
						   {
						   { "AddReason", "FlockerSold" },
						   { "FlockerName", soldFlocker.BalancingData.NameId },
						   { "FlockerId", soldFlocker.Data.UniqueId.ToString("0") },
						   }, EquipmentSource.Reward);

				// Removed after the gold is paid. The logged Value is the same price formatted
				// with ToString("0"), which rounds, while the paid amount is truncated by the
				// (int) cast.
				m_serverLogic.ServerLogicInventory.RemoveItem(context, soldFlocker, 1
					, new Dictionary<string, string>()
					{
						{ "RemoveReason", "FlockerSold" },
						{ "Value", GetFlockerGoldValue(soldFlocker).ToString("0") },
						{ "FlockerId", soldFlocker.Data.UniqueId.ToString("0") },
					});

				//register quests
				m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.FlockerSell, soldFlocker.BalancingData.AssetBaseId));
				m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

				// Applied after the sale, so a selection that still contains the sold flocker is
				// rejected by AreFlockersInInventory.
				if (teamChanged && AreFlockersInInventory(inputPlayer.Inventory, selectedFlockerIds))
				{
					inputPlayer.Data.SelectedFlockers = selectedFlockerIds;
				}

				return true;
			}
			, m_logger);

			callback(result);
		}

		/// <summary>
		/// Cancels the evolution in progress: it clears the player's evolution fields and removes
		/// the Evolution quest from the quest log.
		/// </summary>
		public void AbortFlockerEvolveQuest(IServerContext context, Action<EvolveFlockerResultSharedDataObject> callback)
		{
			EvolveFlockerResultSharedDataObject result = new EvolveFlockerResultSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
				Error = EvolveFlockerResult.None,
			};

			PlayerSharedGameData inputPlayer = context.Player;

			// The flocker is found through the player's stored evolution fields. When they point
			// to nothing, the request ends with NoEvolutionInProgress and nothing changes.
			FlockerSharedGameData evolvableFlocker = inputPlayer.GetFlockerInEvolutionProgress();
			if (evolvableFlocker == null)
			{
				m_logger.Log(GetType(), "No evolvable Flocker cached!");
				result.Error = EvolveFlockerResult.NoEvolutionInProgress;
				callback(result);
				return;
			}
			FlockerSharedGameData evolution = evolvableFlocker.GetFlockerEvoltion(m_inventoryService, inputPlayer.Data.CurrentEvolutionBranch);

			// The fields are cleared outside the observed block and copied into the result
			// directly, because they do not go through the inventory or quest change containers.
			inputPlayer.Data.CurrentEvolutionBranch = 0;
			inputPlayer.Data.CurrentEvolutionProgressFlockerId = 0;
			inputPlayer.Data.CurrentEvolutionProgressQuestId = "";

			result.CurrentEvolutionBranch = inputPlayer.Data.CurrentEvolutionBranch;
			result.CurrentEvolutionProgressFlockerId = inputPlayer.Data.CurrentEvolutionProgressFlockerId;
			result.CurrentEvolutionProgressQuestId = inputPlayer.Data.CurrentEvolutionProgressQuestId;

			inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
			() =>
			{
				QuestSharedGameData evolveQuest = null;
				// Keeps the last Evolution quest in the log, so only that one is removed if there
				// are several.
				foreach (QuestSharedGameData quest in inputPlayer.QuestLog.Quests)
				{
					if (quest.BalancingData.QuestType != QuestType.Evolution)
					{
						continue;
					}

					evolveQuest = quest;
				}

				if (evolveQuest != null)
				{
					// The status is set to Removed before the quest leaves the log, and the change
					// is raised with an empty task list so the quest changes show the removal.
					evolveQuest.Data.Status = QuestStatusType.Removed;
					inputPlayer.QuestLog.RemoveQuestFromLog(evolveQuest);
					inputPlayer.QuestLog.RaiseQuestChanged(evolveQuest.Data.Status, evolveQuest, new List<TaskSharedDataObject>());
				}

				m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

				return true;
			}, m_logger);

			callback(result);
		}

		/// <summary>
		/// Starts a quest-based evolution. It charges the evolution cost, adds the quest
		/// "quest_evolve_&lt;evolved NameId&gt;" for the chosen branch, and saves branch, flocker
		/// id and quest id on the player for a later EvolveFlocker.
		/// </summary>
		public void StartEvolveFlockerQuest(IServerContext context
			, FlockerSharedGameData evolvableFlocker, int branchIndex
			, Action<StartEvolveFlockerQuestSharedDataObject> callback)
		{
			StartEvolveFlockerQuestSharedDataObject result = new StartEvolveFlockerQuestSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
			};

			List<Requirement> payRequirements = new List<Requirement>();
			PlayerSharedGameData inputPlayer = context.Player;

			if (evolvableFlocker == null)
			{
				m_logger.Error(GetType(), "Flocker is null!");
				result.Error = StartEvolveQuestError.NoValidEvolution;
				callback(result);
				return;
			}

			// Only a flocker at its maximum level can begin an evolution.
			if (!evolvableFlocker.IsFlockerMaxLevel(m_globalGamePlayValues, m_logger))
			{
				m_logger.Log(GetType(), "Flocker is not fully leveled! Level: " + evolvableFlocker.Data.Level + " and max: " + evolvableFlocker.GetFlockerMaxLevel(m_globalGamePlayValues, m_logger));
				result.Error = StartEvolveQuestError.NotMaxLevel;
			}

			if (result.Error == StartEvolveQuestError.None && !evolvableFlocker.IsFlockerEvolvable(m_evolutionProgressionBalancing, m_logger))
			{
				m_logger.Log(GetType(), "Flocker doesn't have a valid evolution!");
				result.Error = StartEvolveQuestError.NoValidEvolution;
			}

			// The cost is added whenever the flocker is non-null, but it is only checked when the
			// earlier checks passed.
			payRequirements.Add(evolvableFlocker.GetEvolutionCost(m_evolutionProgressionBalancing, m_logger));
			if (result.Error == StartEvolveQuestError.None && !m_requirementService.CheckGenericRequirements(inputPlayer, payRequirements))
			{
				m_logger.Log(GetType(), "Not enough evolution material!");
				result.Error = StartEvolveQuestError.NotEnoughEvolutionMaterial;
			}

			// The evolution is generated for the requested branch. Its NameId selects the quest,
			// and its UniqueId appears in the payment log.
			FlockerSharedGameData evolution = evolvableFlocker.GetFlockerEvoltion(m_inventoryService, branchIndex);
			if (result.Error == StartEvolveQuestError.None && evolution == null)
			{
				m_logger.Log(GetType(), "Could not generate evolution flocker");
				result.Error = StartEvolveQuestError.NoValidEvolution;
			}

			QuestSharedGameData evolveQuest = null;
			if (evolution != null)
			{
				QuestBalancingData questBalancingData = m_questProvider.GetBalancingData("quest_evolve_" + evolution.BalancingData.NameId);
				if (questBalancingData != null)
				{
					// A new quest instance is built from the balancing row and is only added to
					// the log inside the observed block.
					evolveQuest = new QuestSharedGameData(questBalancingData.NameId, m_questProvider, m_questTaskProvider);
				}
				else m_logger.Error(GetType(), "Unable to generate evolution flocker quest because no balancing data was found for 'quest_evolve_" + evolution.BalancingData.NameId + "'");
			}
			else m_logger.Error(GetType(), "Unable to generate evolution flocker quest because there is no valid evolution!");

			if (result.Error == StartEvolveQuestError.None && evolveQuest == null)
			{
				m_logger.Log(GetType(), "Could not generate evolution flocker quest");
				result.Error = StartEvolveQuestError.NoValidEvolution;
			}

			// Refuses when the quest log has reached its limit for the quest's type. evolveQuest
			// cannot be null here because the check before it stopped on null.
			if (result.Error == StartEvolveQuestError.None && !m_questService.IsQuestSpawnPossible(inputPlayer.QuestLog, evolveQuest.BalancingData.QuestType))
			{
				m_logger.Log(GetType(), "Maximum Limit for Quests of type: " + evolveQuest.BalancingData.QuestType + " reached.");
				result.Error = StartEvolveQuestError.NoValidEvolution;
			}

			if (result.Error != StartEvolveQuestError.None)
			{
				m_logger.Log(GetType(), "Flocker start evolution invalid! Error: " + result.Error);
				callback(result);
				return;
			}

			inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges,
			() =>
			{
				// Pay
				m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context,
						payRequirements,
						new Dictionary<string, string>()
						{
							{ "RemoveReason", "FlockerFusionQuestStart" },
							{ "SourceName", evolvableFlocker.BalancingData.NameId },
							{ "SourceId", evolvableFlocker.Data.UniqueId.ToString("0") },
							{ "TargetName", evolution.BalancingData.NameId },
							{ "TargetId", evolution.Data.UniqueId.ToString("0") },
						}
				);

				// Generate and Start Quest
				m_serverLogic.ServerLogicQuests.AddNewQuest(context, evolveQuest);
				// Runs after AddNewQuest so the new quest's status is evaluated in the same
				// request.
				m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

				return true;
			}, m_logger);

			// The evolution fields are written only after payment and quest creation.
			// GetFlockerInEvolutionProgress resolves the evolving flocker from these fields from
			// now on.
			inputPlayer.Data.CurrentEvolutionBranch = branchIndex;
			inputPlayer.Data.CurrentEvolutionProgressFlockerId = evolvableFlocker.Data.UniqueId;
			inputPlayer.Data.CurrentEvolutionProgressQuestId = evolveQuest.Data.NameId;

			result.CurrentEvolutionBranch = inputPlayer.Data.CurrentEvolutionBranch;
			result.CurrentEvolutionProgressFlockerId = inputPlayer.Data.CurrentEvolutionProgressFlockerId;
			result.CurrentEvolutionProgressQuestId = inputPlayer.Data.CurrentEvolutionProgressQuestId;

			callback(result);
		}

		/// <summary>
		/// Completes the evolution saved on the player. The old flocker is replaced by its evolved
		/// form under the same UniqueId, with shiny flags and skill level carried over. The payment
		/// depends on the mode: premium currency when byPremium, evolution material when the
		/// evolution quest has no tasks, and otherwise the requirement from
		/// GetFlockerEvolveUnlockedRequirement.
		/// </summary>
		public void EvolveFlocker(IServerContext context, bool byPremium, List<int> selectedFlockerIds,
			Action<EvolveFlockerResultSharedDataObject> callback)
		{
			EvolveFlockerResultSharedDataObject evolveFlockerResult = new EvolveFlockerResultSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
			};

			PlayerSharedGameData inputPlayer = context.Player;
			InventorySharedGameData inventory = inputPlayer.Inventory;

			List<Requirement> payRequirements = new List<Requirement>();

			FlockerSharedGameData evolvableFlocker = inputPlayer.GetFlockerInEvolutionProgress();
			// The error is still None at this point. The check is written in the same form as the
			// ones that follow.
			if (evolveFlockerResult.Error == EvolveFlockerResult.None && evolvableFlocker == null)
			{
				m_logger.Log(GetType(), "No evolvable Flocker cached!");
				evolveFlockerResult.Error = EvolveFlockerResult.NoEvolutionInProgress;
			}

			// Is not reached with a null flocker, because the error set above makes the first
			// condition false.
			if (evolveFlockerResult.Error == EvolveFlockerResult.None && !evolvableFlocker.IsFlockerMaxLevel(m_globalGamePlayValues, m_logger))
			{
				m_logger.Log(GetType(), "Flocker is not fully leveled! Level: " + evolvableFlocker.Data.Level + ", Max: " + evolvableFlocker.GetFlockerMaxLevel(m_globalGamePlayValues, m_logger));
				evolveFlockerResult.Error = EvolveFlockerResult.NotMaxLevel;
			}

			if (evolveFlockerResult.Error == EvolveFlockerResult.None && !evolvableFlocker.IsFlockerEvolvable(m_evolutionProgressionBalancing, m_logger))
			{
				m_logger.Log(GetType(), "Flocker '" + evolvableFlocker.BalancingData.NameId + "' doesn't have a valid evolution!");
				evolveFlockerResult.Error = EvolveFlockerResult.NoValidEvolution;
			}

			FlockerSharedGameData evolution = null;

			if (evolvableFlocker != null)
				evolution = evolvableFlocker.GetFlockerEvoltion(m_inventoryService, inputPlayer.Data.CurrentEvolutionBranch);

			if (evolveFlockerResult.Error == EvolveFlockerResult.None && evolution == null)
			{
				m_logger.Log(GetType(), "Could not generate evolution flocker");
				evolveFlockerResult.Error = EvolveFlockerResult.NoValidEvolution;
			}

			//Compare evolution with result of progress quest
			bool evolutionWasInstant = false;
			// An evolution counts as instant when its quest row is missing or has no tasks. In
			// that case material is paid here, because no quest was started that took the cost.
			if (evolution != null)
			{
				QuestBalancingData questBalancingData = m_questProvider.GetBalancingData("quest_evolve_" + evolution.BalancingData.NameId);
				evolutionWasInstant = questBalancingData?.QuestTasks == null || questBalancingData.QuestTasks.Count <= 0;
			}

			// Premium wins over the other modes whenever an evolution exists. The errors reported
			// below follow the same three-way order.
			if (byPremium && evolution != null)
			{
				payRequirements.Add(inputPlayer.GetFlockerInstantEvolveCost(m_globalGamePlayValues, inputPlayer));
			}
			else if (evolutionWasInstant)
			{
				payRequirements.Add(evolvableFlocker.GetEvolutionCost(m_evolutionProgressionBalancing, m_logger));
			}
			else
			{
				payRequirements.Add(inputPlayer.GetFlockerEvolveUnlockedRequirement(m_globalGamePlayValues));
			}

			if (evolveFlockerResult.Error == EvolveFlockerResult.None && !m_requirementService.CheckGenericRequirements(inputPlayer, payRequirements))
			{
				m_logger.Log(GetType(), "Evolution payment failed!");
				if (byPremium)
					evolveFlockerResult.Error = EvolveFlockerResult.NotEnoughPremium;
				else if (evolutionWasInstant)
					evolveFlockerResult.Error = EvolveFlockerResult.NotEnoughEvolutionMaterial;
				else
					evolveFlockerResult.Error = EvolveFlockerResult.NotFinishedEvolutionQuest;
			}

			if (evolveFlockerResult.Error != EvolveFlockerResult.None)
			{
				m_logger.Log(GetType(), "Flocker evolution failed! Error: " + evolveFlockerResult.Error);

				// After a failed instant evolution the saved fields are cleared, so the state
				// preset by EvolveFlockerInstantly does not stay behind. A quest-based evolution
				// keeps its state so it can be tried again.
				if (evolutionWasInstant)
				{
					inputPlayer.Data.CurrentEvolutionBranch = 0;
					inputPlayer.Data.CurrentEvolutionProgressFlockerId = 0;
					inputPlayer.Data.CurrentEvolutionProgressQuestId = "";
				}

				callback(evolveFlockerResult);
				return;
			}

			bool teamChanged = false;
			foreach (int uniqueId in selectedFlockerIds)
			{
				if (!inputPlayer.Data.SelectedFlockers.Contains(uniqueId))
				{
					teamChanged = true;
					break;
				}
			}

			// A missing "global_notification_flocker_rating_threshold" value falls back to 5
			// stars.
			int rarityAnnouncementThreshold = 5;
			if (!m_globalGamePlayValues.TryGetInt("global_notification_flocker_rating_threshold", out rarityAnnouncementThreshold))
			{
				rarityAnnouncementThreshold = 5;
			}

			// The global announcement is sent before the observed block runs. Its Parameter1 is
			// "playerName;sourceNameId;evolutionNameId;", and every part ends with a semicolon.
			if (evolution.BalancingData.RarityStars >= rarityAnnouncementThreshold)
			{
				MailboxMessageSharedDataObject teamMessageSharedDataObject = new MailboxMessageSharedDataObject();
				teamMessageSharedDataObject.NameId = "message_chat_global_rare_bird_evolution";
				string param1 = context.Player.SocialEnvironment.Data.SocialPlayerName + ";";
				param1 += evolvableFlocker.BalancingData.NameId + ";";
				param1 += evolution.BalancingData.NameId + ";";
				teamMessageSharedDataObject.Parameter1 = param1;
				context.SendGameNotificationToGlobalRoom(teamMessageSharedDataObject);
			}

			inputPlayer.ObservePlayerChanges(evolveFlockerResult.InventoryChanges, evolveFlockerResult.QuestChanges, evolveFlockerResult.SocialChanges,
			() =>
			{
				// success stays true in this block; the payment result is not added to it.
				bool success = true;

				// Pay
				m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context,
						payRequirements,
						new Dictionary<string, string>()
						{
							{ "RemoveReason", "FlockerFusion" },
							{ "SourceName", evolvableFlocker.BalancingData.NameId },
							{ "SourceId", evolvableFlocker.Data.UniqueId.ToString("0") },
							{ "TargetName", evolution.BalancingData.NameId },
							{ "TargetId", evolution.Data.UniqueId.ToString("0") },
						}
				);

				//move the unique id of the to be evolution flocker
				evolution.Data.UniqueId = evolvableFlocker.Data.UniqueId;
				// LastMaxUniqueId is saved before the remove and add steps, so the id counter can
				// be put back after the add and the evolved flocker keeps the old flocker's id.
				// For example, with the counter at 57 and the flocker id at 12, the counter ends
				// at 57 and the new flocker has id 12.
				int oldUniqueId = inventory.Data.LastMaxUniqueId;
				m_serverLogic.ServerLogicInventory.RemoveItem(context, evolvableFlocker, 1, new Dictionary<string, string>()
				{
					{ "RemoveReason", "FlockerEvolution" },
					{ "FlockerId", evolvableFlocker.Data.UniqueId.ToString("0") },
				});

				FlockerSharedGameData evolvedFlocker = m_serverLogic.ServerLogicInventory.AddItem(context, evolution.Data.Level, evolution.BalancingData.NameId, 1
					, new Dictionary<string, string>()
					{
						{ "AddReason", "FlockerEvolution" },
						{ "FlockerName", evolution.BalancingData.NameId },
						{ "FlockerId", evolution.Data.UniqueId.ToString("0") },
					}) as FlockerSharedGameData;
				// The changes are only carried over when AddItem returned a flocker.
				if (evolvedFlocker != null)
				{
					//Workaround to set the unique ids correct
					inventory.Data.LastMaxUniqueId = oldUniqueId;
					evolvedFlocker.Data.UniqueId = evolution.Data.UniqueId;
					evolvedFlocker.Data.IsShinyExp = evolvableFlocker.Data.IsShinyExp;
					evolvedFlocker.Data.IsShinyGold = evolvableFlocker.Data.IsShinyGold;
					evolvedFlocker.Data.SkillLevel = evolvableFlocker.Data.SkillLevel;

					inputPlayer.Inventory.RaiseInventoryChanged(evolvedFlocker.BalancingData.ItemType, evolvedFlocker, 0);
				}

				// Rewrites the inventory change entries that match the evolved flocker's id or
				// oldUniqueId + 1. This way the client receives the kept UniqueId and the carried
				// shiny flags and skill level.
				foreach (FlockerSharedDataObject flockerSharedDataObject in evolveFlockerResult.InventoryChanges.Flockers)
				{
					if (flockerSharedDataObject.UniqueId == evolvedFlocker.Data.UniqueId || flockerSharedDataObject.UniqueId == oldUniqueId + 1)
					{
						flockerSharedDataObject.UniqueId = evolvableFlocker.Data.UniqueId;
						flockerSharedDataObject.IsShinyExp = evolvableFlocker.Data.IsShinyExp;
						flockerSharedDataObject.IsShinyGold = evolvableFlocker.Data.IsShinyGold;
						flockerSharedDataObject.SkillLevel = evolvableFlocker.Data.SkillLevel;
					}
				}

				QuestSharedGameData evolveQuest = null;
				// Removes the last Evolution quest in the log, the same way
				// AbortFlockerEvolveQuest does.
				foreach (QuestSharedGameData quest in inputPlayer.QuestLog.Quests)
				{
					if (quest.BalancingData.QuestType != QuestType.Evolution)
					{
						continue;
					}

					evolveQuest = quest;
				}

				if (evolveQuest != null)
				{
					evolveQuest.Data.Status = QuestStatusType.Removed;
					inputPlayer.QuestLog.RemoveQuestFromLog(evolveQuest);
					inputPlayer.QuestLog.RaiseQuestChanged(evolveQuest.Data.Status, evolveQuest, new List<TaskSharedDataObject>());
				}

				//register quests
				m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.FlockerEvolve, evolution.BalancingData.AssetBaseId));
				// Runs after the FlockerEvolve trigger, which is keyed by the evolved flocker's
				// AssetBaseId, so quests can react to the evolution in this request.
				m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

				if (teamChanged && AreFlockersInInventory(inputPlayer.Inventory, selectedFlockerIds))
				{
					inputPlayer.Data.SelectedFlockers = selectedFlockerIds;
				}

				return success;
			}, m_logger);

			// The evolution fields are cleared only after a successful evolution and are mirrored
			// into the result.
			inputPlayer.Data.CurrentEvolutionBranch = 0;
			inputPlayer.Data.CurrentEvolutionProgressFlockerId = 0;
			inputPlayer.Data.CurrentEvolutionProgressQuestId = "";

			evolveFlockerResult.CurrentEvolutionBranch = inputPlayer.Data.CurrentEvolutionBranch;
			evolveFlockerResult.CurrentEvolutionProgressFlockerId = inputPlayer.Data.CurrentEvolutionProgressFlockerId;
			evolveFlockerResult.CurrentEvolutionProgressQuestId = inputPlayer.Data.CurrentEvolutionProgressQuestId;

			callback(evolveFlockerResult);
		}

		/// <summary>
		/// Evolves a flocker without starting a quest. It saves the chosen branch and flocker as
		/// the evolution in progress, with an empty quest id, and then lets EvolveFlocker pick the
		/// payment and do the evolution.
		/// </summary>
		public void EvolveFlockerInstantly(IServerContext context, int evolvableFlockerUniqueId, int branchIndex, bool byPremium
			, List<int> selectedFlockerIds, Action<EvolveFlockerResultSharedDataObject> callback)
		{
			EvolveFlockerResultSharedDataObject evolveFlockerResult = new EvolveFlockerResultSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject(),
			};

			// Any evolution already saved on the player blocks this request, so the saved fields
			// are never overwritten.
			FlockerSharedGameData cachedFlocker = context.Player.GetFlockerInEvolutionProgress();
			if (cachedFlocker != null)
			{
				m_logger.Log(GetType(), "Another evolution is already in progress! (" + cachedFlocker.BalancingData.NameId + ", " + context.Player.Data.CurrentEvolutionProgressFlockerId + ")");
				evolveFlockerResult.Error = EvolveFlockerResult.NoValidEvolution;
				callback(evolveFlockerResult);
				return;
			}

			FlockerSharedGameData evolvableFlocker = FlockerSharedGameData.GetFlockerByUniqueId(context.Player.Inventory, evolvableFlockerUniqueId);
			if (evolvableFlocker == null)
			{
				m_logger.Log(GetType(), "Specified flocker is null, instant evolution failed!");
				evolveFlockerResult.Error = EvolveFlockerResult.NoValidEvolution;
				callback(evolveFlockerResult);
				return;
			}

			// These fields must be set before the call below, because EvolveFlocker reads the
			// flocker and the branch only from the player data.
			context.Player.Data.CurrentEvolutionBranch = branchIndex;
			context.Player.Data.CurrentEvolutionProgressFlockerId = evolvableFlockerUniqueId;
			context.Player.Data.CurrentEvolutionProgressQuestId = string.Empty;

			// EvolveFlocker calls the callback itself. When its checks fail on an instant
			// evolution it also clears these fields again.
			EvolveFlocker(context, byPremium, selectedFlockerIds, callback);
		}

		#endregion
	}
}
