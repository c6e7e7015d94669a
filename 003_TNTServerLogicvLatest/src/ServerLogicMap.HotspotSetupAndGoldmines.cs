/*
 * Resolves the players shown on social hotspots, turns loot results into hotspots, sets up each
 * hotspot's id and lifetime timer, and runs goldmine spawning, goldmine collection and adventure
 * starts. Player selection is asynchronous: EvaluateSelectionStrategiesOnHotspots starts a
 * strategy for one unresolved hotspot, OnGotHotspotFriendSelectionStrategyCallback and
 * ApplyRecommendedFriendsOnHotspots fill its TargetIds, and control returns to
 * EvaluateSelectionStrategiesOnHotspots until none is left, which fires the final callback.
 * CollectGoldmine and StartAdventure validate first and make their changes to the player only
 * through the action passed to ObservePlayerChanges, which calls ClaimGoldmine or
 * SelectAdventureMission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using TNTServerLogic.vLatest.PlayerSelectionStrategy;

namespace TNTServerLogic.vLatest
{
	public partial class ServerLogicMap
	{
		#region Internal Variables
        #endregion
        #region New Version Building Functions
        /// <summary>
        /// Handles one hotspot per call. It starts the strategy for the first unresolved hotspot
        /// and returns, and the result chain calls back into this method once that hotspot is
        /// resolved. Each re-entry scans from index 0, and resolved hotspots are skipped, so the
        /// list is worked through in order.
        /// </summary>
        private void EvaluateSelectionStrategiesOnHotspots(IServerContext context,
			List<ScoutTargetHotspotSharedGameData> hotspotsWithFriends,
			SpawnScoutTargetHotspotsSharedDataObject scoutTargetsSharedData,
			Action<SpawnScoutTargetHotspotsSharedDataObject> callback)
		{
			for (int i = 0; i < hotspotsWithFriends.Count; ++i)
			{
				var hotspotWithFriend = hotspotsWithFriends[i];
				// hotspotWithFriend is declared inside the loop, so each lambda captures its own
				// hotspot and not a shared loop variable.
				Action<List<SelectionStrategyResult>> resultCallback = results => OnGotHotspotFriendSelectionStrategyCallback(context,
					hotspotsWithFriends,
					scoutTargetsSharedData,
					callback,
					hotspotWithFriend,
					results);

				if(hotspotWithFriend.ResolvedFriendSelection)
					continue;

				var player = context.Player;
				switch (hotspotWithFriend.BalancingData.MissionType)
				{
					case MissionTemplateType.PvP:
						
						// For the tutorial we need to spawn Otis so we override the selection strategy here
						if (m_inventoryService.GetItemValue(player.Inventory, "item_unlock_first_world_pvp_combat", "") > 0)
						{
							var tutorialFriendBalancingData = m_socialEnvironmentBalancingDataProvider.GetBalancingData("fallback_start_dungeon_tutorial");
							
							hotspotWithFriend.Data.TargetIds.Add(tutorialFriendBalancingData.InitialFriendSocialId);
							hotspotWithFriend.ResolvedFriendSelection = true;

							EvaluateSelectionStrategiesOnHotspots(context, hotspotsWithFriends, scoutTargetsSharedData, callback);
							
							return;
						}
						
						
						// One opponent is requested, and the player's accepted friends are
						// excluded so that a PvP target is never one of them.
						m_playerSelectionStrategyPvPCombat.EvaluateSelectionStrategy(new EvaluateSelectionStrategyParams
						{
							Amount = 1,
							Context = context,
							IdsToIgnore = new List<string>(player.SocialEnvironment.Data.AcceptedFriendIds),
							GlobalBalancing = m_globalGamePlayValues,
							ResultCallback = resultCallback
						});

						break;
					case MissionTemplateType.CoOp:

						// Co-op asks for two players and excludes no ids.
						m_playerSelectionStrategyCoopCombat.EvaluateSelectionStrategy(new EvaluateSelectionStrategyParams
						{
							Amount = 2,
							Context = context,
							IdsToIgnore =  new List<string>(),
							GlobalBalancing = m_globalGamePlayValues,
							InventoryService = m_inventoryService,
							InventoryBalancingDataProvider = m_inventoryBalancingDataProvider,
							CombatValueProgressionDataProvider = m_combatValueProgressionBalancingDataProvider,
							Random = m_random,
							TimingService = m_timingService,
							AdditionalIds = new List<string>(),
							ResultCallback = resultCallback
						});

						break;
					case MissionTemplateType.EncounterSocial:

						m_playerSelectionStrategySocialEncounter.EvaluateSelectionStrategy(new EvaluateSelectionStrategyParams
						{
							Amount = 1,
							Context = context,
							IdsToIgnore = new List<string>(player.SocialEnvironment.Data.AcceptedFriendIds),
							GlobalBalancing = m_globalGamePlayValues,
							InventoryService = m_inventoryService,
							Random = m_random,
							TimingService = m_timingService,
							AdditionalIds = new List<string>(),
							ResultCallback = resultCallback
						});
						break;
					default:
						// Any mission type other than the three handled here throws, so only PvP,
						// CoOp and EncounterSocial hotspots may be put in the list.
						throw new ArgumentOutOfRangeException();
				}

				// Returning here leaves the rest of the list to the resultCallback chain. Without
				// it, several strategies would run at once and the final callback could fire more
				// than once.
				return;
			}

			// Reached only when every hotspot is resolved, including when the list is empty.
			callback(scoutTargetsSharedData);
		}

		/// <summary>
		/// Takes the results in two passes. Results that are not strangers are added to TargetIds
		/// directly. Strangers are resolved with one recommended-friends request, and after that
		/// this method runs again on the same result list.
		/// </summary>
		private void OnGotHotspotFriendSelectionStrategyCallback(IServerContext context,
			List<ScoutTargetHotspotSharedGameData> hotspotsWithFriends,
			SpawnScoutTargetHotspotsSharedDataObject scoutTargetsSharedData,
			Action<SpawnScoutTargetHotspotsSharedDataObject> callback,
			ScoutTargetHotspotSharedGameData hotspot,
			List<SelectionStrategyResult> selectionStrategyResults)
		{

			var recommendedPlayerResults = new List<SelectionStrategyResult>();
			foreach (var selectionStrategyResult in selectionStrategyResults)
			{
				// Skipping resolved results makes the second pass after
				// ApplyRecommendedFriendsOnHotspots add nothing twice.
				if(selectionStrategyResult.IsResolved)
					continue;

				if(!selectionStrategyResult.IsStranger)
				{
					hotspot.Data.TargetIds.Add(selectionStrategyResult.Parameter);
					selectionStrategyResult.IsResolved = true;
					continue;
				}
			
				recommendedPlayerResults.Add(selectionStrategyResult);
			}

			if (recommendedPlayerResults.Count > 0)
			{
				// Only the number of strangers and the first stranger's Parameter are sent. The
				// returned list is applied to this hotspot as a whole.
				context.GetRecommendedFriendsCallbackRequest(recommendedPlayerResults.Count, recommendedPlayerResults[0].Parameter,
					(error, errorText, list) => ApplyRecommendedFriendsOnHotspots(context, 
						hotspotsWithFriends, 
						scoutTargetsSharedData, 
						callback, 
						hotspot, 
						selectionStrategyResults,
						list,
						recommendedPlayerResults));
			}
			else
			{
				// With no strangers left, the hotspot is done and control returns to the scan over
				// all hotspots.
				hotspot.ResolvedFriendSelection = true;
				EvaluateSelectionStrategiesOnHotspots(context, 
					hotspotsWithFriends, 
					scoutTargetsSharedData, 
					callback);
			}
		}

		/// <summary>
		/// Adds every recommended id to the hotspot and marks all stranger results resolved. The
		/// following call to OnGotHotspotFriendSelectionStrategyCallback then finds nothing open
		/// and completes the hotspot.
		/// </summary>
		private void ApplyRecommendedFriendsOnHotspots(IServerContext context,
			List<ScoutTargetHotspotSharedGameData> hotspotsWithFriends,
			SpawnScoutTargetHotspotsSharedDataObject scoutTargetsSharedData,
			Action<SpawnScoutTargetHotspotsSharedDataObject> callback,
			ScoutTargetHotspotSharedGameData hotspot,
			List<SelectionStrategyResult> selectionStrategyResults,
			List<string> recommendedFriends,
			List<SelectionStrategyResult> recommendedPlayerResults)
		{
			foreach (var recommendedFriend in recommendedFriends)
			{
				hotspot.Data.TargetIds.Add(recommendedFriend);
			}

			foreach (var result in recommendedPlayerResults)
			{
				result.IsResolved = true;
			}
			
			OnGotHotspotFriendSelectionStrategyCallback(context, hotspotsWithFriends, scoutTargetsSharedData,
				callback, hotspot, selectionStrategyResults);
		}
		#endregion

		#region Old Functions that need rework
		/// <summary>
		/// Loot with Content is treated as a container whose content becomes the hotspot's loot.
		/// Any other loot is a single auto-collect item.
		/// </summary>
		private ScoutTargetHotspotSharedGameData GenerateLootHotspot(LootDropResult item, IServerContext context)
		{
			ScoutTargetHotspotSharedGameData hotspotSharedGameData;
			if (item.Content != null)
			{
				hotspotSharedGameData = GenerateContainerHotspot(item, context);
			}
			else
			{
				hotspotSharedGameData = GenerateNormalAutoCollectHotspot(item);
			}
			return hotspotSharedGameData;
		}

		private ScoutTargetHotspotSharedGameData GenerateContainerHotspot(LootDropResult item, IServerContext context)
		{
			ScoutTargetHotspotSharedGameData hotspotSharedGameData = null;
			// The inventory item is built only to read its balancing. The as-cast yields null for
			// a non-container item, which leads to the final else branch.
			var containerItem = m_inventoryService.GenerateNewInventoryItemGameData(item.Level, item.NameId, item.Value, item.OverrideEquipmentSource) as ContainerItemSharedGameData;
			if (containerItem != null && containerItem.BalancingData.ContainerType == ContainerType.Chest)
			{
				// Rarity 0 or 1 gives the common chest, 99 the video chest, and any other value
				// the rare chest. For example, rarity 3 is rare.
				if (containerItem.BalancingData.Rarity <= 1)
					hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_chest_common", m_scoutTargetHotspotBalancingData);
				else if (containerItem.BalancingData.Rarity == 99)
				{
					hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_chest_video", m_scoutTargetHotspotBalancingData);
				}
				else
				{
					hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_chest_rare", m_scoutTargetHotspotBalancingData);
				}
				// The hotspot drops the container's content, not the container item itself.
				hotspotSharedGameData.Data.DroppedLoot = item.Content;
			}
			else if (containerItem != null && containerItem.BalancingData.ContainerType == ContainerType.NPC)
			{
				hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_npc_event", m_scoutTargetHotspotBalancingData);
				hotspotSharedGameData.Data.DroppedLoot = item.Content;
			}
			else if (containerItem != null && containerItem.BalancingData.ContainerType == ContainerType.EventCollectible)
			{
				// The event state is refreshed first so that the spawn tables of the current event
				// are read.
				EventStateSetup currentState = context.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupBalancingDataProvider,
					m_eventBalancingDataProvider,
					m_inventoryService,
					context.Player.Inventory,
					m_timingService,
					m_logger,
					false);
				var lootDrop = new List<LootDropTable>();
				foreach (var spawnObject in currentState.m_EventBalanicng.EventSpawnLootDropTables)
				{
					if (spawnObject.SpawnObjectType == EventSpawnObjectType.EventChest)
					{
						lootDrop.Add(new LootDropTable
						{
							NameId = spawnObject.NameId,
							Amount = spawnObject.Amount
						});
						// Only the first EventChest entry is used, even if the event lists
						// several.
						break;
					}
				}


				var loot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
					lootDrop,
					1,
					context.Player);

				// An empty roll leaves the result null, and null is returned to the caller.
				if (loot.Count > 0)
				{
					var lootItem = loot.FirstOrDefault();
					string chestName = lootItem.NameId;
					// The hotspot name is the rolled NameId plus the rarity padded to two digits.
					// For example, a rolled NameId N with rarity 2 gives N_02.
					hotspotSharedGameData = new ScoutTargetHotspotSharedGameData(chestName + "_" + containerItem.BalancingData.Rarity.ToString("00"), m_scoutTargetHotspotBalancingData);
					hotspotSharedGameData.Data.DroppedLoot = item.Content;
				}

			}
			else if (containerItem != null && (containerItem.BalancingData.ContainerType == ContainerType.ItemStack ||
											   containerItem.BalancingData.ContainerType == ContainerType.CoinStack))
			{
				// Rarity 1 to 4 picks common, uncommon, rare or super rare. Any other value falls
				// back to common.
				switch (containerItem.BalancingData.Rarity)
				{
					case 1:
						hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_autocollect_common", m_scoutTargetHotspotBalancingData);
						break;
					case 2:
						hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_autocollect_uncommon", m_scoutTargetHotspotBalancingData);
						break;
					case 3:
						hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_autocollect_rare", m_scoutTargetHotspotBalancingData);
						break;
					case 4:
						hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_autocollect_super_rare", m_scoutTargetHotspotBalancingData);
						break;
					default:
						hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_autocollect_common", m_scoutTargetHotspotBalancingData);
						break;
				}

				// Unlike chests, stack hotspots drop the stack item itself.
				hotspotSharedGameData.Data.DroppedLoot = new List<LootDropResult> { item };
			}
			else
			{
				hotspotSharedGameData = GenerateNormalAutoCollectHotspot(item);
			}

			return hotspotSharedGameData;
		}

		private ScoutTargetHotspotSharedGameData GenerateNormalAutoCollectHotspot(LootDropResult item)
		{
			ScoutTargetHotspotSharedGameData hotspotSharedGameData;
			// Any NameId with this prefix gets the key hotspot; everything else is a common
			// auto-collect hotspot.
			if (item.NameId.StartsWith("item_key"))
			{
				hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_key", m_scoutTargetHotspotBalancingData);
			}
			else
			{
				hotspotSharedGameData = new ScoutTargetHotspotSharedGameData("hotspot_collectable_autocollect_common", m_scoutTargetHotspotBalancingData);
			}
			hotspotSharedGameData.Data.DroppedLoot = new List<LootDropResult> { item };
			return hotspotSharedGameData;
		}

		/// <summary>
		/// Gives the hotspot its zone and a new unique id. Auto-collect hotspots go only to
		/// collectableList. All other hotspots are attached to the scout target, reported as new,
		/// and given a lifetime timer keyed by their unique id.
		/// </summary>
		private void SetupHotspot(IServerContext context, ScoutTargetSharedGameData scoutTarget, ScoutTargetHotspotSharedGameData hotspot, List<ScoutTargetHotspotSharedDataObject> collectableList, List<ScoutTargetHotspotSharedDataObject> newScoutTargetHotspots)
		{
			var player = context.Player;
			//Setup common Hotspot Data
			hotspot.Data.ZoneIndex = scoutTarget.Data.ZoneIndex;
			if (player.Inventory != null)
			{
				// The counter is raised before it is assigned, so each hotspot gets a value one
				// above the last one used in this inventory. With no inventory the hotspot keeps
				// its default UniqueId.
				player.Inventory.Data.LastMaxUniqueId += 1;
				hotspot.Data.UniqueId = player.Inventory.Data.LastMaxUniqueId;
			}

			// Auto-collect hotspots get no timer and are not stored on the scout target.
			if (hotspot.BalancingData.MissionType == MissionTemplateType.AutoCollect)
			{
				collectableList.Add(hotspot.Data);
			}
			else
			{
				//Add hotspots for non-collectables
				scoutTarget.Data.ScoutTargetHotspots.Add(hotspot.Data);
				scoutTarget.ScoutTargetHotspots.Add(hotspot);
				newScoutTargetHotspots.Add(hotspot.Data);
				// The lifetime timer is keyed by the hotspot's unique id, which is how the later
				// duration updates and SelectAdventureMission find it.
				var newTimer = m_inventoryService.AddOrUpdateTimer(player.Inventory, "timer_hotspot_lifetime_common", m_timingService.GetCurrentTimestamp(), hotspot.Data.UniqueId.ToString(""));

				//Determine expiration time
				if (hotspot.BalancingData.UnlimitedLifeTime || scoutTarget.BalancingData.LifeTimeInSeconds == 0)
				{
					//Make it last forever
					m_inventoryService.UpdateTimerDuration(player.Inventory, "timer_hotspot_lifetime_common", int.MaxValue, hotspot.Data.UniqueId.ToString(""));
				}

				// For world boss targets, the lifetime is cut down to the event timer's duration
				// when it is longer. For example, 86400 s against an event of 3600 s becomes 3600
				// s.
				if (scoutTarget.BalancingData.MissionType == MissionTemplateType.WorldBoss)
				{
					player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(
						m_eventSetupBalancingDataProvider,
						m_eventBalancingDataProvider,
						m_inventoryService,
						player.Inventory,
						m_timingService,
						m_logger,
						false);

					EventBalancingData eventInformation = player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventBalanicng;
					int durationInSeconds = player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventTimer.DurationInSeconds;
					if (newTimer.DurationInSeconds > durationInSeconds)
					{
						m_inventoryService.UpdateTimerDuration(player.Inventory, "timer_hotspot_lifetime_common", durationInSeconds, hotspot.Data.UniqueId.ToString(""));
					}

				}
				else if (hotspot.BalancingData.MissionType == MissionTemplateType.Adventure)
				{
					// An adventure hotspot needs its dropped loot, because StartAdventure reads
					// the adventure name from DroppedLoot[0]. A missing list is only logged.
					if (hotspot.Data.DroppedLoot == null || hotspot.Data.DroppedLoot.Count == 0)
						m_logger.Error("in adventure mode no adventure is set");


				}
				else if (hotspot.BalancingData.MissionType == MissionTemplateType.PvP || hotspot.BalancingData.MissionType == MissionTemplateType.SteamEvent)
				{
					//Update Expiration Time PvP or social encounter events
					m_inventoryService.UpdateTimerDuration(player.Inventory, "timer_hotspot_lifetime_common", int.MaxValue, hotspot.Data.UniqueId.ToString(""));
				}

			}
		}
		#endregion


		#region New Interface Functions
		/// <summary>
		/// Starts or restarts this goldmine's timer at the current time. The action reports success
		/// when a timer is returned, and the callback is always invoked.
		/// </summary>
		public void SpawnGoldmine(IServerContext context, string goldmineName, Action<GenericSharedDataObject> callback)
		{
			var inputPlayer = context.Player;

			var resultGenericSharedDataObject = new GenericSharedDataObject();

			resultGenericSharedDataObject.InventoryChanges = new InventoryChangesSharedDataObject();
			resultGenericSharedDataObject.QuestChanges = new QuestChangesSharedDataObject();
			resultGenericSharedDataObject.SocialChanges = new SocialChangesSharedDataObject();
			inputPlayer.ObservePlayerChanges(resultGenericSharedDataObject.InventoryChanges, 
				resultGenericSharedDataObject.QuestChanges, 
				resultGenericSharedDataObject.SocialChanges,
				() => m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, "timer_" + goldmineName, m_timingService.GetCurrentTimestamp()) != null,
				m_logger);

			callback(resultGenericSharedDataObject);
		}

		public void CollectGoldmine(IServerContext context, string goldmineName, Action<GenericSharedDataObject> callback)
		{
			var inputPlayer = context.Player;

			//Get its timer
			TimerSharedGameData timer;
			// Collection needs the timer that SpawnGoldmine created; without it the request fails.
			if (!m_inventoryService.TryGetTimerGameData(inputPlayer.Inventory, "timer_" + goldmineName, "", out timer))
			{
				m_logger.Error("Could not find the timer");
				callback(new GenericSharedDataObject { Error = GenericSharedError.RequestError });
			}
			else
			{
				//Get its timing modulo 
				int timePerTick = 0;
				var drops = new List<LootDropTable>();
				// TryGet returns true on success, so these flags are true when the values loaded.
				// Either one failing aborts the collection.
				bool errorTimePerTick = m_globalGamePlayValues.TryGetInt("goldmine_seconds_per_tick", out timePerTick);
				bool errorLootTable = m_globalGamePlayValues.TryGetLootTable("goldmine_loot", out drops);
				if (!errorTimePerTick || !errorLootTable)
				{
					m_logger.Error("CollectGoldmind: Failed! There is an error with the global balancing values!");
					callback(new GenericSharedDataObject { Error = GenericSharedError.RequestError });
					return;
				}

				//Step 3. Determine Amount from Loot Table
				int lootTablegoldReward = drops.First().Amount;
				long secondsElapsed = m_timingService.GetCurrentTimestamp() - timer.Data.StartTimeStamp;
				int cycleTime = 0;
				if (!m_globalGamePlayValues.TryGetInt("goldmine_cycle_max", out cycleTime))
				{
					m_logger.Error("GOLDMINE: Unable to load goldmine_cycle_max from the balancing! Using fallback.");
					// The fallback cap is 604800 seconds, which is seven days.
					cycleTime = 604800;
				}
				if (secondsElapsed > cycleTime)
					secondsElapsed = cycleTime;

				// Whole ticks only, using integer division: 250 s with 60 s ticks and 10 gold per
				// tick gives 250 / 60 = 4 ticks, so 40 gold. timePerTick must not be zero.
				int totalGold = (int)secondsElapsed / timePerTick * lootTablegoldReward;

				var iResultData = new GenericSharedDataObject();

				iResultData.InventoryChanges = new InventoryChangesSharedDataObject();
				iResultData.QuestChanges = new QuestChangesSharedDataObject();
				iResultData.SocialChanges = new SocialChangesSharedDataObject();
				inputPlayer.ObservePlayerChanges(iResultData.InventoryChanges,
					iResultData.QuestChanges,
					iResultData.SocialChanges,
					() => ClaimGoldmine(context, inputPlayer, goldmineName, totalGold, timePerTick, drops, secondsElapsed),
					m_logger);

				callback(iResultData);
			}
		}

		/// <summary>
		/// Runs the checks in order, and each failure reports its error through the callback and
		/// returns. The player is changed only at the end, once the adventure meets at least the
		/// first power tier.
		/// </summary>
		public void StartAdventure(IServerContext context, ScoutTargetHotspotSharedDataObject hotspot, List<int> flockers, Action<StartAdventureSharedDataObject> callback)
		{
			var inputPlayer = context.Player;
			// This only logs; a null inventory still fails later, when flockers are read.
			if (inputPlayer.Inventory == null)
				m_logger.Error("player inventory is null");

			var resultData = new StartAdventureSharedDataObject()
			{
				InventoryChanges = new InventoryChangesSharedDataObject(),
				QuestChanges = new QuestChangesSharedDataObject(),
				SocialChanges = new SocialChangesSharedDataObject()
			};

			//Step 1
			//Check if there is an adventure target in the content

			string adventureName = hotspot.DroppedLoot[0].NameId;

			AdventureMissionSharedDataObject newAdventure = null;

			//Step 2
			//Find the balancing of the adventure target and init the new adventure

			AdventureMissionBalancingData adventureBalancingData = m_adventureMissionBalancingDataProvider.GetBalancingData(adventureName);


			if (adventureBalancingData != null)
			{
				newAdventure = new AdventureMissionSharedDataObject();
			}

			if (newAdventure == null)
			{
				//Error
				resultData.Error = StartAdventureError.AdventureNotFound;
				callback(resultData);
				return;
			}

			//Step 3
			//Check for maximum of concurrent adventures
			int maxConcurrentAdventures = 0;
			if (!m_globalGamePlayValues.TryGetInt("adventures_max_concurrent", out maxConcurrentAdventures))
			{
				m_logger.Error(GetType(), "Unable to get the max adventure amount from m_globalGamePlayValues");
				// Fallback limit of 3 concurrent adventures.
				maxConcurrentAdventures = 3;
			}
			if (inputPlayer.Adventures.Count >= maxConcurrentAdventures)
			{
				resultData.Error = StartAdventureError.MaximumAdventuresReached;
				callback(resultData);
				return;
			}

			//Step 3.5
			//Check for used flockers
			foreach (int flockerId in flockers)
			{
				var currentFlockerId = flockerId;
				// A flocker that is already on any running adventure rejects the whole request.
				var currentAdventure = context.Player.Adventures.FirstOrDefault(obj => obj.Data.Flockers.Contains(currentFlockerId));
				if (currentAdventure != null)
				{
					resultData.Error = StartAdventureError.FlockerAlreadyOnAdventure;
					callback(resultData);
					return;
				}
			}

			//Step 3.6 
			//Check for Adventures started more than once
			var isAlreadyStarted = false;
			foreach (AdventureMissionSharedGameData adventureMissionSharedGameData in inputPlayer.Adventures)
			{
				// Only one running adventure per NameId is allowed.
				if (adventureMissionSharedGameData.BalancingData.NameId != adventureBalancingData.NameId) continue;

				isAlreadyStarted = true;
				break;
			}

			if (isAlreadyStarted)
			{
				resultData.Error = StartAdventureError.DuplicateAdventureActive;
				callback(resultData);
				return;
			}

			/*
			 * Step 4
			 * Apply Balancing to new Adventure
			 * */

			newAdventure.NameId = adventureBalancingData.NameId;

			for (int i = 0; i < flockers.Count; i++)
			{
				newAdventure.Flockers.Add(flockers[i]);
			}

			// The adventure shares the hotspot's UniqueId. FinishAdventureMission uses this to
			// find and remove the hotspot, and SelectAdventureMission uses it to key the hotspot's
			// timer.
			newAdventure.UniqueId = hotspot.UniqueId;
			// The progression level is padded to two digits. For example, level 7 reads
			// storyprogression_07.
			AdventureMissionProgressionBalancingData progressionBalancingData = m_adventureMissionProgressionBalancingDataProvider.GetBalancingData("storyprogression_" + inputPlayer.GetProgressionLevel(m_inventoryService).ToString("00"));
			if (progressionBalancingData == null)
			{
				m_logger.Error("Unable to load progression balancing");
				resultData.Error = StartAdventureError.AdventureNotFound;
				callback(resultData);
				return;
			}
			newAdventure.PowerRequirement.Add(progressionBalancingData.Level1);
			newAdventure.PowerRequirement.Add(progressionBalancingData.Level2);
			newAdventure.PowerRequirement.Add(progressionBalancingData.Level3);

			//Step 4.5
			//Apply health factor
			float healthFactor = 0;
			// Team power is the sum of the chosen flockers' power, doubled for those whose bird
			// type matches the color bonus. A matching flocker of 100 and another of 80 give 280.
			// Ids not found in the inventory add nothing.
			foreach (int flockerId in flockers)
			{
				int currentFlockerId = flockerId;
				foreach (
					FlockerSharedGameData flocker in
						inputPlayer.Inventory.Items[InventoryItemType.Flocker])
				{
					if (flocker.Data.UniqueId != currentFlockerId) continue;

					if (flocker.BalancingData.BirdType == adventureBalancingData.ColorBonus)
					{
						healthFactor += flocker.GetFlockerPowerValue(m_combatValueProgressionBalancingDataProvider, m_globalGamePlayValues) *2;
					}
					else
					{
						healthFactor += flocker.GetFlockerPowerValue(m_combatValueProgressionBalancingDataProvider, m_globalGamePlayValues);
					}
				}
			}

			newAdventure.TeamPower = healthFactor;

			//Step 5
			//Filling reward slots
			int powerIndexToUse = 0;
			// Tiers must be reached in order, and the first unmet tier stops the loop. With
			// requirements 150, 300 and 500 and power 280, only tier 1 passes, DroppedLoot[1] is
			// the reward, and powerIndexToUse is 1.
			for (int i = 0; i < 3; i++)
			{
				if (newAdventure.TeamPower >= newAdventure.PowerRequirement[i])
				{
					newAdventure.Rewards.Add(hotspot.DroppedLoot[i + 1]);
					powerIndexToUse = i+1;
				}
				else {
					break;
				}
			}

			// Zero means even the first requirement was not met, so nothing is added to the
			// player.
			if (powerIndexToUse <= 0)
			{
				resultData.Error = StartAdventureError.InsufficientRequirements;
				callback(resultData);
				return;
			}

			resultData.NewAdventure = newAdventure;
			//Step final
			//Apply new adventure
			inputPlayer.Data.Adventures.Add(newAdventure);
			// The adventure is added to both the raw data list and the game data list, which
			// StartAdventure's own checks read on later requests. SelectAdventureMission then uses
			// powerIndexToUse to pick the timer duration.
			inputPlayer.Adventures.Add(new AdventureMissionSharedGameData(newAdventure, m_adventureMissionBalancingDataProvider));
			inputPlayer.ObservePlayerChanges(resultData.InventoryChanges, resultData.QuestChanges, resultData.SocialChanges,
				() => SelectAdventureMission(context, inputPlayer, newAdventure, adventureBalancingData, powerIndexToUse, hotspot),
				m_logger);

			callback(resultData);
		}
        #endregion
    }
}
