/*
 * Builds the per-player result that adds and removes scout targets on the map. The constructor
 * takes every balancing provider from the balancing service, then builds two lookups of
 * scout-target balancing data: one of dungeons, and one of weighted targets grouped by mission
 * type. The spawn routines read these lookups. SpawnScoutTargets is the entry point. It refreshes
 * existing targets, then adds missing dungeons, event scout targets, random combat targets and
 * event collectibles in that order, each step writing into one shared
 * SpawnScoutTargetsSharedDataObject and into the player state. Every new target or hotspot takes
 * its id by incrementing the player's inventory LastMaxUniqueId, so ids follow the order of these
 * steps.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.Logic;
using TNTServerLogic.vLatest.PlayerSelectionStrategy;

namespace TNTServerLogic.vLatest
{
    public partial class ServerLogicMap
    {

        private ServerLogic m_serverLogic;
        private ILogger m_logger;


        // Services
        private ILootService m_lootService;
        private IInventoryService m_inventoryService;
        private IShopService m_shopService;

        private ITimingService m_timingService;
        private IRequirementService m_requirementService;
        private GlobalGamePlayValues m_globalGamePlayValues;

        // Offer balancing
        private IBalancingDataProvider<OfferBalancingData> m_offerBalancing;

        private IBalancingDataProvider<ScoutTargetHotspotBalancingData> m_scoutTargetHotspotBalancingData;
        private IBalancingDataProvider<ScoutTargetBalancingData> m_scoutTargetBalancing;
        private IBalancingDataProvider<CampaignBalancingData> m_campaignBalancing;
        private IBalancingDataProvider<SpawnLocationBalancingData> m_spawnLocationBalancing;
        private readonly IBalancingDataProvider<RegionBalancingData> m_regionBalancing;

        /// <summary>
        /// Random source supplied by the caller and stored as given.
        /// </summary>
        private Random m_random;

        private IBalancingDataProvider<InventoryBalancingData> m_inventoryBalancingDataProvider;
        private IBalancingDataProvider<CombatValueProgressionBalancingData> m_combatValueProgressionBalancingDataProvider;
        private IBalancingDataProvider<AdventureMissionBalancingData> m_adventureMissionBalancingDataProvider;
        private IBalancingDataProvider<AdventureMissionProgressionBalancingData> m_adventureMissionProgressionBalancingDataProvider;
        private IBalancingDataProvider<TimerBalancingData> m_timerBalancingDataProvider;
        private IBalancingDataProvider<EventSetupBalancingData> m_eventSetupBalancingDataProvider;
        private IBalancingDataProvider<EventBalancingData> m_eventBalancingDataProvider;

        private readonly IBalancingDataProvider<SessionSpawnSetupBalancingData> m_sessionSpawnSetupBalancingDataProvider;
        private readonly IBalancingDataProvider<ScoutTargetSessionSlotBalancingData> m_scoutTargetSessionSlotBalancingDataProvider;
        private readonly IBalancingDataProvider<HotspotSpawnRuleBalancingData> m_hotspotSpawnRuleBalancingDataProvider;
        private readonly IBalancingDataProvider<SocialEnvironmentBalancingData> m_socialEnvironmentBalancingDataProvider;
        private readonly IBalancingDataProvider<QuestBalancingData> m_questBalancingDataProvider;

        /// <summary>
        /// The three player-selection strategies are created at field initialisation, so each
        /// ServerLogicMap instance holds its own set for its whole lifetime.
        /// </summary>
        IPlayerSelectionStrategy m_playerSelectionStrategySocialEncounter = new PlayerSelectionStrategySocialEncounterHotspot();
        IPlayerSelectionStrategy m_playerSelectionStrategyPvPCombat = new PlayerSelectionStrategyPvPHotspot();
        IPlayerSelectionStrategy m_playerSelectionStrategyCoopCombat = new PlayerSelectionStrategyCoopCombatHotspot();

        /// <summary>
        /// Holds dungeon scout targets from balancing and is filled during construction by
        /// CreateCachedDungeonList. Unlike the by-type lookup, it keeps entries whatever their
        /// weight.
        /// </summary>
        private List<ScoutTargetBalancingData> m_cachedDungeonList = new List<ScoutTargetBalancingData>();

        public ServerLogicMap(
            ServerLogic serverLogic,
            ILogger logger,
            ILootService lootService,
            IInventoryService inventoryService,
            IShopService shopService,
            ITimingService timingService,
            IRequirementService requirementService,
            GlobalGamePlayValues globalGamePlayValues,
            IBalancingDataService balancing,
            Random random)
        {
            m_serverLogic = serverLogic;
            m_logger = logger;

            m_lootService = lootService;
            m_inventoryService = inventoryService;
            m_shopService = shopService;
            m_timingService = timingService;
            m_requirementService = requirementService;
            m_globalGamePlayValues = globalGamePlayValues;
            // Each provider is fetched once here and kept in a field, so later calls reuse the
            // same provider instances.
            m_offerBalancing = balancing.GetBalancingDataProvider<OfferBalancingData>();

            m_scoutTargetHotspotBalancingData = balancing.GetBalancingDataProvider<ScoutTargetHotspotBalancingData>();
            m_scoutTargetBalancing = balancing.GetBalancingDataProvider<ScoutTargetBalancingData>();
            m_campaignBalancing = balancing.GetBalancingDataProvider<CampaignBalancingData>();
            m_spawnLocationBalancing = balancing.GetBalancingDataProvider<SpawnLocationBalancingData>();
            m_regionBalancing = balancing.GetBalancingDataProvider<RegionBalancingData>();
            m_random = random;
            m_inventoryBalancingDataProvider = balancing.GetBalancingDataProvider<InventoryBalancingData>();
            m_combatValueProgressionBalancingDataProvider = balancing.GetBalancingDataProvider<CombatValueProgressionBalancingData>();
            m_adventureMissionBalancingDataProvider = balancing.GetBalancingDataProvider<AdventureMissionBalancingData>();
            m_adventureMissionProgressionBalancingDataProvider = balancing.GetBalancingDataProvider<AdventureMissionProgressionBalancingData>();
            m_timerBalancingDataProvider = balancing.GetBalancingDataProvider<TimerBalancingData>();
            m_eventSetupBalancingDataProvider = balancing.GetBalancingDataProvider<EventSetupBalancingData>();
            m_eventBalancingDataProvider = balancing.GetBalancingDataProvider<EventBalancingData>();
            m_sessionSpawnSetupBalancingDataProvider = balancing.GetBalancingDataProvider<SessionSpawnSetupBalancingData>();
            m_scoutTargetSessionSlotBalancingDataProvider = balancing.GetBalancingDataProvider<ScoutTargetSessionSlotBalancingData>();
            m_hotspotSpawnRuleBalancingDataProvider = balancing.GetBalancingDataProvider<HotspotSpawnRuleBalancingData>();
            m_socialEnvironmentBalancingDataProvider = balancing.GetBalancingDataProvider<SocialEnvironmentBalancingData>();
            m_questBalancingDataProvider = balancing.GetBalancingDataProvider<QuestBalancingData>();

            // Both cache builders read m_scoutTargetBalancing, so they must run after that field
            // is assigned above.
            CreateCachedDungeonList();
            CreateCachedScoutTargetsByTypeList();
        }

        /// <summary>
        /// Maps each mission type to its spawnable scout targets. A type gets a key as soon as any
        /// balancing entry has it, even when all its entries have zero weight, so a present key may
        /// map to an empty list. A type with no entries has no key, and the indexer lookups below
        /// need their type to be present.
        /// </summary>
        private Dictionary<MissionTemplateType, List<ScoutTargetBalancingData>> m_scoutTargetsByType = new Dictionary<MissionTemplateType, List<ScoutTargetBalancingData>>();

        private void CreateCachedScoutTargetsByTypeList()
        {
            // Starts from a fresh dictionary, so a rebuild never mixes with entries from an
            // earlier build.
            m_scoutTargetsByType = new Dictionary<MissionTemplateType, List<ScoutTargetBalancingData>>();

            foreach (ScoutTargetBalancingData scoutTargetBalancingData in m_scoutTargetBalancing.GetBalancingDataList())
            {
                if (!m_scoutTargetsByType.ContainsKey(scoutTargetBalancingData.MissionType))
                {
                    m_scoutTargetsByType.Add(scoutTargetBalancingData.MissionType, new List<ScoutTargetBalancingData>());
                }
                // Only positive weights are listed. For example, three Combat entries with weights
                // 0.5, 0 and 2 leave two items in the Combat list, while the Combat key still
                // exists.
                if (scoutTargetBalancingData.Weight > 0.0f)
                    m_scoutTargetsByType[scoutTargetBalancingData.MissionType].Add(scoutTargetBalancingData);
            }
        }

        private void CreateCachedDungeonList()
        {
            List<ScoutTargetBalancingData> scoutTargetBalancingDataList = m_scoutTargetBalancing.GetBalancingDataList();

            foreach (ScoutTargetBalancingData scoutTargetBalancingData in scoutTargetBalancingDataList)
            {
                // Filters by mission type only; open requirements are checked later, in
                // SpawnDungeonsIfNeeded, for each player.
                if (scoutTargetBalancingData.MissionType == MissionTemplateType.Dungeon)
                {
                    m_cachedDungeonList.Add(scoutTargetBalancingData);
                }
            }
        }

        /// <summary>
        /// For each cached dungeon the player lacks, and whose open requirements the player meets,
        /// creates an already-scouted target with a single hotspot. It appends the target to
        /// updateData.NewScoutTargets and registers it on the player. A dungeon is treated as
        /// present when its NameId appears in the player's ScoutTargetDataObjectList.
        /// </summary>
        private void SpawnDungeonsIfNeeded(ref SpawnScoutTargetsSharedDataObject updateData, PlayerSharedGameData inputPlayer)
        {
            foreach (ScoutTargetBalancingData scoutTargetBalancingData in m_cachedDungeonList)
            {
                bool dungeonAlreadyExist = false;

                foreach (ScoutTargetSharedDataObject scoutTargetSharedDataObject in inputPlayer.Data.ScoutTargetDataObjectList)
                {
                    if (scoutTargetSharedDataObject.NameId.Equals(scoutTargetBalancingData.NameId))
                    {
                        dungeonAlreadyExist = true;
                        break;
                    }
                }
                
                if(dungeonAlreadyExist)
                {
                    continue;
                }

                // The requirement check comes after the existence check. A failing requirement
                // only skips the dungeon for this call; nothing is recorded, so it is evaluated
                // again on the next call.
                if (!m_requirementService.CheckGenericRequirements(inputPlayer, scoutTargetBalancingData.OpenRequirements))
                {
                    continue;
                }

                // The zone index is the last underscore-separated part of the NameId, so
                // "dungeon_3" gives 3. If that part is not an integer, TryParse leaves 0. A NameId
                // with no underscore is parsed as a whole.
                int indexOfZoneID = 0;
                string[] fields = scoutTargetBalancingData.NameId.Split('_');

                if (fields != null && fields.Length > 0)
                {
                    int.TryParse(fields[fields.Length - 1], out indexOfZoneID);
                }

                // create scout target
                ScoutTargetSharedDataObject scoutTargetSocialIsland = new ScoutTargetSharedDataObject();
                scoutTargetSocialIsland.NameId = scoutTargetBalancingData.NameId;
                scoutTargetSocialIsland.ScoutTargetHotspots = new List<ScoutTargetHotspotSharedDataObject>();
                // Dungeons are marked scouted at creation. The event and random targets below do
                // not set IsScouted in this code.
                scoutTargetSocialIsland.IsScouted = true;
                scoutTargetSocialIsland.ZoneIndex = indexOfZoneID;
                // Each dungeon uses two ids. With LastMaxUniqueId at N, the target gets N+1, its
                // hotspot gets N+2, and the counter is left at N+2.
                inputPlayer.Inventory.Data.LastMaxUniqueId += 1;
                scoutTargetSocialIsland.UniqueId = inputPlayer.Inventory.Data.LastMaxUniqueId;
                // The position comes straight from ForcedSpawnPosition instead of from the
                // spawn-location selection used for the other target kinds.
                scoutTargetSocialIsland.SpawnLocationId = scoutTargetBalancingData.ForcedSpawnPosition;

                // create the hotspot
                ScoutTargetHotspotSharedDataObject hotspotSharedDataObject = new ScoutTargetHotspotSharedDataObject();
                // The hotspot is named after the first LootTableCombat entry, so every dungeon
                // balancing entry needs at least one combat loot table item.
                hotspotSharedDataObject.NameId = scoutTargetBalancingData.LootTableCombat[0].NameId;
                hotspotSharedDataObject.ZoneIndex = indexOfZoneID;
                inputPlayer.Inventory.Data.LastMaxUniqueId += 1;
                hotspotSharedDataObject.UniqueId = inputPlayer.Inventory.Data.LastMaxUniqueId;
                // The single hotspot takes slot 0 and starts with an empty loot list.
                hotspotSharedDataObject.HotspotSlotIndex = 0;
                hotspotSharedDataObject.DroppedLoot = new List<LootDropResult>();

                scoutTargetSocialIsland.ScoutTargetHotspots.Add(hotspotSharedDataObject);

                updateData.NewScoutTargets.Add(scoutTargetSocialIsland);

                // Balancing is looked up again by NameId and paired with the new data object
                // before AddScoutTarget registers the pair on the player.
                ScoutTargetSharedGameData gameData = new ScoutTargetSharedGameData(m_scoutTargetBalancing.GetBalancingData(scoutTargetBalancingData.NameId), scoutTargetSocialIsland);

                inputPlayer.AddScoutTarget(gameData);

            }
        }


        /// <summary>
        /// Tops up event collectible targets while an event runs and returns a number of seconds.
        /// It returns int.MaxValue when the event is neither Running nor JoinedRunning. It returns
        /// the spawn timer's remaining seconds when that timer exists but is unfinished. Otherwise
        /// it returns the seconds left until the event timer finishes.
        /// </summary>
        private int TrySpawnEventCollectibles(ref SpawnScoutTargetsSharedDataObject updateData, IServerContext context, PlayerSharedGameData inputPlayer)
        {
            // The event state setup is refreshed first, so the state, balancing and timer read
            // below match the current time.
            inputPlayer.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupBalancingDataProvider, m_eventBalancingDataProvider, m_inventoryService, inputPlayer.Inventory, m_timingService, m_logger);

            EventState state = inputPlayer.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventState;

            if (state != EventState.JoinedRunning && state != EventState.Running)
            {
                return int.MaxValue;
            }


            EventBalancingData evBalancing = inputPlayer.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventBalanicng;
            // The cast truncates the remaining time to whole seconds, so 12.9 seconds becomes 12.
            int nextEvUpdate = (int)inputPlayer.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventTimer.TimeLeftTillFinished(inputPlayer.Inventory).TotalSeconds;

            // The spawn limit comes from EventSpawnMaximumCounts. Without an IslandCollectibles
            // entry the method logs an error and returns without spawning.
            if (!evBalancing.EventSpawnMaximumCounts.TryGetValue(EventSpawnObjectType.IslandCollectibles, out int missingCount))
            {
                m_logger.Error("current event has no EventScoutTargets");
                return nextEvUpdate;
            }


            // The spawn timer gates this step. If it exists but is unfinished, nothing spawns. If
            // it has finished, the count is capped by how often it finished: a maximum of 3 with
            // the timer finished twice gives 2. If no timer exists, one collectible is allowed.
            TimerSharedGameData sgd = null;
            if (m_inventoryService.TryGetTimerGameData(inputPlayer.Inventory, "timer_event_collectible_spawn", "", out sgd))
            {
                if (!sgd.IsFinished(inputPlayer.Inventory))
                {
                    return (int)sgd.TimeLeftTillFinished(inputPlayer.Inventory).TotalSeconds;
                }

                missingCount = Math.Min(missingCount, sgd.GetTimesFinished(inputPlayer.Inventory));
            }
            else
            {
                missingCount = 1;
            }

            // Every existing EventCollectible target, scouted or not, uses up one slot. For
            // example, 2 allowed with 1 already present leaves 1 to spawn.
            foreach (ScoutTargetSharedGameData ev in inputPlayer.ScoutTargets)
            {
                if (ev.BalancingData.MissionType != MissionTemplateType.EventCollectible)
                    continue;

                missingCount -= 1;
            }

            if (missingCount <= 0)
            {
                return nextEvUpdate;
            }
           
            // The loot input is a single table built from the first IslandCollectibles entry, with
            // a fixed name and the entry's Amount. With no such entry the list stays empty and
            // loot generation receives no tables.
            List<LootDropTable> collectableEvents = new List<LootDropTable>();
            foreach (EventSpawnLootDropTable evDataProvider in evBalancing.EventSpawnLootDropTables)
            {
                if (evDataProvider.SpawnObjectType == EventSpawnObjectType.IslandCollectibles)
                {
                    collectableEvents.Add(new LootDropTable()
                    {
                        NameId = "event_marker_collectible_island",
                        Amount = evDataProvider.Amount
                    });
                    break;
                }
            }


            // create the spawn locations
            int maxUnlockedContinentZoneIndex = inputPlayer.GetMaximumUnlockedZoneIndex(m_inventoryService, m_regionBalancing);
            // validSpawnLocations starts as the full list, and each iteration feeds the previous
            // result into the filters. Narrowing from one spawn therefore carries over to the
            // next.
            List<SpawnLocationBalancingData> validSpawnLocations = m_spawnLocationBalancing.GetBalancingDataList();
            for (int i = 0; i < missingCount; i++)
            {
                // Loot generation decides which scout target to spawn. An empty drop skips the
                // iteration with no retry, so fewer than missingCount targets may appear.
                List<LootDropResult> lootDrop = m_lootService.GenerateLoot(collectableEvents, inputPlayer.GetLevel(m_inventoryService), inputPlayer);
                if (lootDrop.Count == 0)
                {
                    continue;
                }

                validSpawnLocations = GetPossibleSpawnLocationsBeforeScoutSpawning(inputPlayer, maxUnlockedContinentZoneIndex, validSpawnLocations);

                List<string> allValidScoutMissionTagsThatCanBeUsed = new List<string>();
                // Collects the union of SpawnPositionTags over the positive-weight
                // EventCollectible targets, without duplicates. This needs the EventCollectible
                // key to exist in the by-type lookup.
                foreach (ScoutTargetBalancingData scoutTargetBalancingDataOfType in m_scoutTargetsByType[MissionTemplateType.EventCollectible])
                {
                    foreach (string tag in scoutTargetBalancingDataOfType.SpawnPositionTags)
                    {
                        if (!allValidScoutMissionTagsThatCanBeUsed.Contains(tag))
                            allValidScoutMissionTagsThatCanBeUsed.Add(tag);
                    }
                }

                validSpawnLocations = FilterPositionsByValidTags(allValidScoutMissionTagsThatCanBeUsed, validSpawnLocations);

                // calculate valid zone indecies
                List<int> validZoneIndecies = GetValidZoneIndecies(validSpawnLocations);

                // A result of -1 from GetNextZoneIndex skips this spawn before the player's
                // current zone is changed.
                int nextZoneIndex = GetNextZoneIndex(inputPlayer, validZoneIndecies);

                if (nextZoneIndex == -1)
                {
                    continue;
                }

                // update current zone
                inputPlayer.SetCurrentZoneAndRegion(nextZoneIndex, m_regionBalancing);

                // Only the first drop names the target, so each iteration creates at most one
                // target.
                string scoutTargetSpawned = lootDrop[0].NameId;

                // get scout target balancing data
                ScoutTargetBalancingData scoutTargetBalancingData = m_scoutTargetBalancing.GetBalancingData(scoutTargetSpawned);

                // get spawn location balancing data
                SpawnLocationBalancingData spawnLocationBalancingData = CreatePossibleSpawnLocation(inputPlayer, scoutTargetBalancingData, validSpawnLocations);

                // Either lookup may return null. In that case nothing is created and
                // LastMaxUniqueId stays unchanged.
                if (spawnLocationBalancingData != null && scoutTargetBalancingData != null)
                {
                    inputPlayer.Inventory.Data.LastMaxUniqueId += 1;
                    ScoutTargetSharedDataObject newScoutTargetSharedDataObject = new ScoutTargetSharedDataObject()
                    {
                        NameId = scoutTargetBalancingData.NameId,
                        SpawnLocationId = spawnLocationBalancingData.NameId,
                        ZoneIndex = spawnLocationBalancingData.ZoneId,
                        UniqueId = inputPlayer.Inventory.Data.LastMaxUniqueId
                    };

                    updateData.NewScoutTargets.Add(newScoutTargetSharedDataObject);

                    ScoutTargetSharedGameData gameData = new ScoutTargetSharedGameData(scoutTargetBalancingData, newScoutTargetSharedDataObject);

                    inputPlayer.AddScoutTarget(gameData);

                    // Unlike event scout targets, collectibles get their hotspots right away,
                    // using the zone index of the chosen spawn location.
                    FillWithHotspotsWhenScouted(context, inputPlayer, gameData.Data.ZoneIndex, gameData);
                }
            }
            return nextEvUpdate;
        }

        /// <summary>
        /// Follows the same flow as TrySpawnEventCollectibles but has no spawn timer. The limit
        /// comes from the EventScoutTarget maximum and is reduced only by unscouted Event-type
        /// targets. With a maximum of 2, one unscouted and one scouted event target leave one to
        /// spawn. It returns int.MaxValue without a running event, and otherwise the seconds until
        /// the event timer finishes.
        /// </summary>
        private int TrySpawnEventScoutTarget(ref SpawnScoutTargetsSharedDataObject updateData, PlayerSharedGameData inputPlayer)
        {
            
            inputPlayer.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupBalancingDataProvider, m_eventBalancingDataProvider, m_inventoryService, inputPlayer.Inventory, m_timingService, m_logger);

            EventState state = inputPlayer.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventState;

            if (state != EventState.JoinedRunning && state != EventState.Running)
            {
                return int.MaxValue;
            }

            
            EventBalancingData evBalancing = inputPlayer.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventBalanicng;
            int nextEvUpdate = (int)inputPlayer.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventTimer.TimeLeftTillFinished(inputPlayer.Inventory).TotalSeconds;

            // Without an EventScoutTarget maximum, the method logs an error and returns the
            // event's remaining seconds without spawning.
            if (!evBalancing.EventSpawnMaximumCounts.TryGetValue(EventSpawnObjectType.EventScoutTarget, out int missingCount))
            {
                m_logger.Error("current event has no EventScoutTargets");
                return nextEvUpdate;
            }
                
            foreach (ScoutTargetSharedGameData ev in inputPlayer.ScoutTargets)
            {
                // Scouted event targets are skipped in the count, so they no longer hold a slot.
                if (ev.Data.IsScouted || ev.BalancingData.MissionType != MissionTemplateType.Event)
                    continue;

                missingCount -= 1;
            }

            if (missingCount <= 0)
            {
                return nextEvUpdate;
            }
                
            // calculate valid Events
            List<LootDropTable> culledEvents = new List<LootDropTable>();
            // Only the first EventScoutTarget entry is used, keeping its own NameId and Amount as
            // the single loot table.
            foreach (EventSpawnLootDropTable evDataProvider in evBalancing.EventSpawnLootDropTables)
            {
                if (evDataProvider.SpawnObjectType == EventSpawnObjectType.EventScoutTarget)
                {
                    culledEvents.Add(new LootDropTable()
                    {
                        NameId = evDataProvider.NameId,
                        Amount = evDataProvider.Amount
                    });
                    break;
                }
            }


            // create the spawn locations
            int maxUnlockedContinentZoneIndex = inputPlayer.GetMaximumUnlockedZoneIndex(m_inventoryService, m_regionBalancing);
            List<SpawnLocationBalancingData> validSpawnLocations = m_spawnLocationBalancing.GetBalancingDataList();
            // Each iteration draws again from the same loot table and passes the narrowed spawn
            // locations on to the next iteration.
            for (int i = 0; i < missingCount; i++)
            {
                List<LootDropResult> lootDrop = m_lootService.GenerateLoot(culledEvents, inputPlayer.GetLevel(m_inventoryService), inputPlayer);
                if (lootDrop.Count == 0)
                {
                    continue;
                }

                validSpawnLocations = GetPossibleSpawnLocationsBeforeScoutSpawning(inputPlayer, maxUnlockedContinentZoneIndex, validSpawnLocations);

                List<string> allValidScoutMissionTagsThatCanBeUsed = new List<string>();
                // Spawn positions are restricted to tags used by positive-weight Event targets.
                // This needs the Event key to exist in the by-type lookup.
                foreach (ScoutTargetBalancingData scoutTargetBalancingDataOfType in m_scoutTargetsByType[MissionTemplateType.Event])
                {
                    foreach (string tag in scoutTargetBalancingDataOfType.SpawnPositionTags)
                    {
                        if (!allValidScoutMissionTagsThatCanBeUsed.Contains(tag))
                            allValidScoutMissionTagsThatCanBeUsed.Add(tag);
                    }
                }

                validSpawnLocations = FilterPositionsByValidTags(allValidScoutMissionTagsThatCanBeUsed, validSpawnLocations);

                // calculate valid zone indecies
                List<int> validZoneIndecies = GetValidZoneIndecies(validSpawnLocations);

                // A zone index of -1 skips the spawn and leaves the player's current zone
                // unchanged.
                int nextZoneIndex = GetNextZoneIndex(inputPlayer, validZoneIndecies);

                if (nextZoneIndex == -1)
                {
                    continue;
                }

                // update current zone
                inputPlayer.SetCurrentZoneAndRegion(nextZoneIndex, m_regionBalancing);

                string scoutTargetSpawned = lootDrop[0].NameId;

                // get scout target balancing data
                ScoutTargetBalancingData scoutTargetBalancingData = m_scoutTargetBalancing.GetBalancingData(scoutTargetSpawned);

                // get spawn location balancing data
                SpawnLocationBalancingData spawnLocationBalancingData = CreatePossibleSpawnLocation(inputPlayer, scoutTargetBalancingData, validSpawnLocations);

                // A null scout target or spawn location skips creation and consumes no id.
                if (spawnLocationBalancingData != null && scoutTargetBalancingData != null)
                {
                    inputPlayer.Inventory.Data.LastMaxUniqueId += 1;
                    ScoutTargetSharedDataObject newScoutTargetSharedDataObject = new ScoutTargetSharedDataObject()
                    {
                        NameId = scoutTargetBalancingData.NameId,
                        SpawnLocationId = spawnLocationBalancingData.NameId,
                        ZoneIndex = spawnLocationBalancingData.ZoneId,
                        UniqueId = inputPlayer.Inventory.Data.LastMaxUniqueId
                    };

                    updateData.NewScoutTargets.Add(newScoutTargetSharedDataObject);
                    // Event scout targets are registered without hotspots, unlike collectibles.
                    inputPlayer.AddScoutTarget(new ScoutTargetSharedGameData(scoutTargetBalancingData, newScoutTargetSharedDataObject));
                }
            }
            return nextEvUpdate;
        }

        /// <summary>
        /// Entry point for a spawn pass. The result object starts with every list and change
        /// container non-null, so each step can append to it. The callback is invoked once,
        /// synchronously, after all steps.
        /// </summary>
        public void SpawnScoutTargets(IServerContext context, Action<SpawnScoutTargetsSharedDataObject> callback, bool triggeredForced)
        {
            var inputPlayer = context.Player;
            var scoutTargetsSharedData = new SpawnScoutTargetsSharedDataObject()
            {
                Error = SpawnScoutTargetsError.None,
                NewScoutTargets = new List<ScoutTargetSharedDataObject>(),
                RemoveScoutTargets = new List<ScoutTargetSharedDataObject>(),
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject(),
                CompletedCampaignsToRemove = new List<string>()
            };

            // The respawn timestamp is computed first and then passed through the update of
            // existing targets, which returns the adjusted value. That update writes removals and
            // completed campaigns into the result lists.
            DateTime nextRespawnTimeStamp = EvaluateNextRespawnTimeStamp(context);
            nextRespawnTimeStamp = UpdateExistingScoutTargetsAndHotspots(inputPlayer, scoutTargetsSharedData.RemoveScoutTargets, nextRespawnTimeStamp, scoutTargetsSharedData.CompletedCampaignsToRemove);

            // Dungeons are spawned before the event and random targets, so they take the lowest
            // new ids of this pass.
            SpawnDungeonsIfNeeded(ref scoutTargetsSharedData, inputPlayer);

            int eventDuration = TrySpawnEventScoutTarget(ref scoutTargetsSharedData, inputPlayer);

            // Number of random combat targets attempted in this pass. A failed pick or location
            // reduces the actual count.
            int spawnAmount = GetRandomScoutTargetAmountToSpawn(inputPlayer);

            // Marker filter tags start with "all". Quests are scanned in order. The first
            // Overwrite quest replaces the whole list, dropping "all" and any earlier additions,
            // and ends the scan. Additive quests append their non-null filters. For example,
            // Additive ["a"] followed by Overwrite ["b"] yields ["b"].
            List<string> allMarkersScoutTargetMissionTagsThatCanBeUsed = new List<string>();
            allMarkersScoutTargetMissionTagsThatCanBeUsed.Add("all");
            foreach (QuestSharedGameData quest in inputPlayer.QuestLog.Quests)
            {
          
                if(quest.BalancingData.ScoutMarkerFiltersType == ScoutMarkerFilterType.Overwrite)
                {
                    allMarkersScoutTargetMissionTagsThatCanBeUsed = quest.BalancingData.ScoutMarkerFilters;
                    break;
                }
                
                if(quest.BalancingData.ScoutMarkerFiltersType == ScoutMarkerFilterType.Additive && quest.BalancingData.ScoutMarkerFilters != null)
                    allMarkersScoutTargetMissionTagsThatCanBeUsed.AddRange(quest.BalancingData.ScoutMarkerFilters);
            }

            int maxUnlockedContinentZoneIndex = inputPlayer.GetMaximumUnlockedZoneIndex(m_inventoryService, m_regionBalancing);

            // As in the event routines, the filtered location list carries over from one iteration
            // to the next.
            List<SpawnLocationBalancingData> validSpawnLocations = m_spawnLocationBalancing.GetBalancingDataList();
            for (int i = 0; i < spawnAmount; i++)
            {
                validSpawnLocations = GetPossibleSpawnLocationsBeforeScoutSpawning(inputPlayer, maxUnlockedContinentZoneIndex, validSpawnLocations);

                List<string> allValidScoutMissionTagsThatCanBeUsed = new List<string>();
                // Tags come from positive-weight Combat targets. The by-type lookup needs a Combat
                // key here.
                foreach (ScoutTargetBalancingData scoutTargetBalancingDataOfType in m_scoutTargetsByType[MissionTemplateType.Combat])
                {
                    foreach (string tag in scoutTargetBalancingDataOfType.SpawnPositionTags)
                    {
                        if (!allValidScoutMissionTagsThatCanBeUsed.Contains(tag))
                            allValidScoutMissionTagsThatCanBeUsed.Add(tag);
                    }
                }

                validSpawnLocations = FilterPositionsByValidTags(allValidScoutMissionTagsThatCanBeUsed, validSpawnLocations);

                // calculate valid zone indecies
                List<int> validZoneIndecies = GetValidZoneIndecies(validSpawnLocations);

                // get a random unlocked scout target to spawn based on weigh
                ScoutTargetBalancingData scoutTargetBalancingData = GetRandomScoutTarget(inputPlayer, validZoneIndecies);

                // get spawn location balancing data
                SpawnLocationBalancingData spawnLocationBalancingData = CreatePossibleSpawnLocation(inputPlayer, scoutTargetBalancingData, validSpawnLocations);

                // A null from either the weighted pick or the location choice skips this spawn.
                if (spawnLocationBalancingData != null && scoutTargetBalancingData != null)
                {
                    inputPlayer.Inventory.Data.LastMaxUniqueId += 1;
                    ScoutTargetSharedDataObject newScoutTargetSharedDataObject = new ScoutTargetSharedDataObject()
                    {
                        NameId = scoutTargetBalancingData.NameId,
                        SpawnLocationId = spawnLocationBalancingData.NameId,
                        ZoneIndex = spawnLocationBalancingData.ZoneId,
                        UniqueId = inputPlayer.Inventory.Data.LastMaxUniqueId
                    };

                    scoutTargetsSharedData.NewScoutTargets.Add(newScoutTargetSharedDataObject);

                    inputPlayer.AddScoutTarget(new ScoutTargetSharedGameData(scoutTargetBalancingData, newScoutTargetSharedDataObject));
                    // The new target's zone index is appended to the player's
                    // NextRandomMarkerZoneIndicies, so the newest entry is at the end.
                    inputPlayer.Data.NextRandomMarkerZoneIndicies.Add(newScoutTargetSharedDataObject.ZoneIndex);

                    // The cache size is read from global gameplay values for each spawned target.
                    // If it is missing, an error is logged and 4 is used.
                    int cacheSize = 0;
                    if (!m_globalGamePlayValues.TryGetInt("scout_marker_spawn_cache_size", out cacheSize))
                    {
                        m_logger.Error("Unable to get the zone index cache size!");
                        cacheSize = 4;
                    }

                    // Trimming with >= keeps at most cacheSize-1 entries. With a size of 4 and 3
                    // stored entries, adding one makes 4, and the loop removes the oldest, leaving
                    // 3.
                    while (inputPlayer.Data.NextRandomMarkerZoneIndicies.Count >= cacheSize)
                    {
                        inputPlayer.Data.NextRandomMarkerZoneIndicies.RemoveAt(0);
                    }
                }
            }

            // Event collectibles are spawned last, after the combat targets have updated the
            // player's zone state.
            int nextEvenTimerSpawn = TrySpawnEventCollectibles(ref scoutTargetsSharedData, context, inputPlayer);

            // Observe the players data changes
            inputPlayer.ObservePlayerChanges(scoutTargetsSharedData.InventoryChanges, scoutTargetsSharedData.QuestChanges, scoutTargetsSharedData.SocialChanges, () =>
            {
                return true;
            }, m_logger);



            // The callback receives the fully populated result after every spawn step has run.
            callback(scoutTargetsSharedData);
        }
    }
}
