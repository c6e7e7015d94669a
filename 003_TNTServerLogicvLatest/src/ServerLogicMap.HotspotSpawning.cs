/*
 * Spawns the hotspots of a scout target for a player. SpawnScoutTargetHotspots checks the target,
 * the first scouting shop offer and the open requirements. It then gathers quest filter ids and
 * the running event tag, and rolls loot either through a session slot or from the target's own
 * loot tables. EvaluateSpawnRules makes a weighted draw over spawn rules and fills a combat or
 * collectable loot list, with the Adjust helpers filling the {region}, {quest} and {event}
 * placeholders in loot table names. Some rules instead build a video chest or adventure hotspot
 * directly. Purchases, hotspot setup and loot rewards run through ObservePlayerChanges with the
 * result's change objects, and the result then goes to the callback, either directly or through
 * the selection strategies for social hotspots.
 */
#region Using Directives

#region System Usings

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

#region Lib Usings

using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

#endregion

#endregion

namespace TNTServerLogic.vLatest {
    public partial class ServerLogicMap {

        #region Calculation

        /// <summary>
        /// Picks one spawn rule from lootDropTables.Value by weight and applies it. Rolled loot
        /// goes to combatContent when the rule's content type is Hotspot and to collectableContent
        /// otherwise; AdReward and Adventure rules skip those lists and set up a hotspot
        /// themselves. lootDropTables.Key is only carried into the Alternative recursion. When no
        /// rule is eligible or the roll selects none, the method adds nothing.
        /// </summary>
        private void EvaluateSpawnRules(IServerContext context,
                                       ScoutTargetSessionSlotBalancingData sessionSlotBalancing,
                                       ScoutTargetSharedGameData scoutTarget, int regionIndex, string runningEvent,
                                       Dictionary<QuestSpawnObjectType, List<string>> questDependencies, int level,
                                       List<LootDropResult> collectableContent, List<LootDropResult> combatContent,
                                       SpawnScoutTargetHotspotsSharedDataObject spawnScoutTargetHotspotsSharedData,
                                       List<ScoutTargetHotspotSharedDataObject> collectibleHotspots,
                                       KeyValuePair<int, List<LootDropTable>> lootDropTables) {

            // Only rules that pass the eligibility filter below land here, and the summed Amount
            // weights cover only these rules, so the draw never looks at filtered-out ones.
            LootDropTable selectedRuleTable = null;
            var ruleProbabilitySum = 0;
            var localRulesWithProbability = new List<LootDropTable>();

            foreach (var ruleLootDropTable in lootDropTables.Value) {
                HotspotSpawnRuleBalancingData ruleBalancing = null;
                // A rule name without balancing data is logged and left out of the draw, so one
                // bad entry does not stop the rest from spawning.
                if (!m_hotspotSpawnRuleBalancingDataProvider.TryGetBalancingData(ruleLootDropTable.NameId, out ruleBalancing)) {
                    m_logger.Error(GetType(), "Not found spawn rule: " + ruleLootDropTable.NameId);
                    continue;
                }

                // Quest rules are dropped when there are no open quest filters, and event rules
                // when no event tag is passed, so the draw cannot land on a rule that would add
                // nothing for those reasons. Every other rule type is always eligible.
                switch (ruleBalancing.SpawnRuleType) {
                    case HotspotSpawnRuleType.QuestBased:
                        if (questDependencies.Count <= 0)
                            continue;
                        break;
                    case HotspotSpawnRuleType.RegionQuestBased:
                        if (questDependencies.Count <= 0)
                            continue;
                        break;
                    case HotspotSpawnRuleType.EventBased:
                        if (string.IsNullOrEmpty(runningEvent))
                            continue;
                        break;
                    case HotspotSpawnRuleType.RegionEventBased:
                        if (string.IsNullOrEmpty(runningEvent))
                            continue;
                        break;
                }

                // Amount acts as the rule's weight; a rule with Amount 0 adds no width to the
                // cumulative bands used by the draw below.
                ruleProbabilitySum += ruleLootDropTable.Amount;
                localRulesWithProbability.Add(ruleLootDropTable);
            }

            // The roll is matched against cumulative weights. With eligible weights 5, 3 and 2 and
            // a roll of 6, the first rule is passed (5 <= 6) and the second is chosen (8 > 6).
            var roll = m_random.Next(0, ruleProbabilitySum);

            // select rule to apply
            var curProp = 0;
            // The first rule whose running total exceeds the roll wins, so each rule owns the band
            // between the previous total and its own.
            for (var i = 0; i < localRulesWithProbability.Count; i++) {
                curProp += localRulesWithProbability[i].Amount;
                if (curProp <= roll)
                    continue;

                selectedRuleTable = localRulesWithProbability[i];
                break;
            }

            // Reached when no rule was eligible or the roll fell outside every band; the content
            // lists stay as they were.
            if (selectedRuleTable == null)
                return;

            // Looked up again by NameId; the filter loop above only admitted tables whose
            // balancing data was found.
            var ruleBalancingData = m_hotspotSpawnRuleBalancingDataProvider.GetBalancingData(selectedRuleTable.NameId);

            // Hotspot rules feed combatContent; every other content type, Collectable included,
            // feeds collectableContent.
            var content = ruleBalancingData.SpawnContentType == ScoutTargetSpawnContentType.Hotspot
                              ? combatContent
                              : collectableContent;

            // The quest and event cases check their inputs again and add nothing when those inputs
            // are empty.
            switch (ruleBalancingData.SpawnRuleType) {
                case HotspotSpawnRuleType.Basic:
                    content.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                        ruleBalancingData.LootTableTemplates, level, context.Player));
                    break;
                // Region rules put the region into each template name before rolling, so the same
                // rule resolves to different tables in different regions.
                case HotspotSpawnRuleType.RegionBased:
                    var regionLootTables = AdjustRegionBasedLoot(regionIndex, ruleBalancingData.LootTableTemplates);
                    content.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                        regionLootTables, level, context.Player));
                    break;
                case HotspotSpawnRuleType.QuestBased:
                    if (questDependencies.Count <= 0)
                        break;

                    // TryGetValue writes null when the key is missing, hence the null test below.
                    // A content type other than Hotspot or Collectable leaves this empty list in
                    // place, which also ends the case without loot.
                    var qests1 = new List<string>();
                    switch (ruleBalancingData.SpawnContentType) {
                        case ScoutTargetSpawnContentType.Hotspot:
                            questDependencies.TryGetValue(QuestSpawnObjectType.SpawnHotspot, out qests1);
                            break;
                        case ScoutTargetSpawnContentType.Collectable:
                            questDependencies.TryGetValue(QuestSpawnObjectType.SpawnMapItem, out qests1);
                            break;
                    }

                    if (qests1 == null || qests1.Count == 0)
                        break;

                    // Each template draws its own random quest id, so two templates in one rule
                    // may resolve to different quests.
                    var questLoot1 = AdjustQuestBasedDropTables(qests1, ruleBalancingData.LootTableTemplates);
                    content.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                        questLoot1, level, context.Player));
                    break;
                case HotspotSpawnRuleType.RegionQuestBased:
                    if (questDependencies.Count <= 0)
                        break;

                    var qests2 = new List<string>();
                    switch (ruleBalancingData.SpawnContentType) {
                        case ScoutTargetSpawnContentType.Hotspot:
                            questDependencies.TryGetValue(QuestSpawnObjectType.SpawnHotspot, out qests2);
                            break;
                        case ScoutTargetSpawnContentType.Collectable:
                            questDependencies.TryGetValue(QuestSpawnObjectType.SpawnMapItem, out qests2);
                            break;
                    }

                    if (qests2 == null || qests2.Count == 0)
                        break;

                    // The region is filled in first and the quest second, so one template name can
                    // carry both placeholders.
                    var regionSpecificLootTables = AdjustRegionBasedLoot(regionIndex,
                        ruleBalancingData.LootTableTemplates);
                    var questLoot2 = AdjustQuestBasedDropTables(qests2, regionSpecificLootTables);
                    content.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                        questLoot2, level, context.Player));
                    break;
                case HotspotSpawnRuleType.EventBased:
                    if (string.IsNullOrEmpty(runningEvent))
                        break;
                    var eventLootTables = AdjustEventBasedLoot(runningEvent, ruleBalancingData.LootTableTemplates);
                    content.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                        eventLootTables, level, context.Player));
                    break;
                case HotspotSpawnRuleType.RegionEventBased:
                    if (string.IsNullOrEmpty(runningEvent))
                        break;
                    // This is the same two-step substitution as the region quest case, with the
                    // event tag in place of a quest id.
                    var regionSpecificLootTables2 = AdjustRegionBasedLoot(regionIndex,
                        ruleBalancingData.LootTableTemplates);
                    var eventLootTables2 = AdjustEventBasedLoot(runningEvent, regionSpecificLootTables2);
                    content.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                        eventLootTables2, level, context.Player));
                    break;
                // The rule's templates are ignored here; the case rolls the scout target's own
                // combat or collect table, chosen by the rule's content type.
                case HotspotSpawnRuleType.FromScoutTarget:
                    content.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                        ruleBalancingData.SpawnContentType == ScoutTargetSpawnContentType.Hotspot
                            ? scoutTarget.BalancingData.LootTableCombat
                            : scoutTarget.BalancingData.LootTableCollect, level, context.Player));
                    break;
                // The chest hotspot goes straight into the spawn result and collectibleHotspots;
                // neither content list is touched.
                case HotspotSpawnRuleType.AdReward:
                    TryGenerateVideoChest(context, scoutTarget, context.Player, spawnScoutTargetHotspotsSharedData,
                        collectibleHotspots);
                    break;
                case HotspotSpawnRuleType.Adventure:
                    // Only {region} is filled in for adventure templates; no quest or event
                    // substitution applies here.
                    var lootTable = AdjustRegionBasedLoot(regionIndex, ruleBalancingData.LootTableTemplates);
                    TryGenerateAdventureHotspot(context, ruleBalancingData.NameId, lootTable, scoutTarget,
                                                   context.Player,
                                                   spawnScoutTargetHotspotsSharedData, collectibleHotspots); 
                    break;
                // Reruns the whole draw over the session slot's SpawnRuleAlternatives with the
                // same inputs and output lists. Loot from the alternative rule therefore lands in
                // the same combat or collectable list the first draw would have used.
                case HotspotSpawnRuleType.Alternative:
                    EvaluateSpawnRules(context, sessionSlotBalancing, scoutTarget, regionIndex, runningEvent,
                                       questDependencies, level, collectableContent, combatContent,
                                       spawnScoutTargetHotspotsSharedData, collectibleHotspots,
                                       new KeyValuePair<int, List<LootDropTable>>(lootDropTables.Key,
                                                                                  sessionSlotBalancing.SpawnRuleAlternatives));
                    break;
                case HotspotSpawnRuleType.Nothing:
                    break;
                // A rule type not listed here throws instead of being silently ignored.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns new tables in which every {event} in NameId is replaced by the running event
        /// tag, and Amount is kept. The input templates are left as they are, and a name without
        /// the placeholder is copied unchanged.
        /// </summary>
        private List<LootDropTable> AdjustEventBasedLoot(string runningEvent, List<LootDropTable> lootTableTemplates) {
            var regionSpecificLootTables = new List<LootDropTable>();

            foreach (var lootTableTemplate in lootTableTemplates) {
                regionSpecificLootTables.Add(new LootDropTable {
                    NameId = lootTableTemplate.NameId.Replace("{event}", runningEvent),
                    Amount = lootTableTemplate.Amount
                });
            }

            return regionSpecificLootTables;
        }

        /// <summary>
        /// Builds one new table per template, replacing {quest} with an id drawn at random from
        /// questDependencies and keeping Amount. Callers pass only a non-empty list. An id listed
        /// twice is twice as likely to be drawn.
        /// </summary>
        private List<LootDropTable> AdjustQuestBasedDropTables(List<string> questDependencies,
                                                                     List<LootDropTable> lootTableTemplates) {
            var regionSpecificLootTables = new List<LootDropTable>();

            foreach (var lootTableTemplate in lootTableTemplates) {
                regionSpecificLootTables.Add(new LootDropTable {
                    NameId =
                        lootTableTemplate.NameId.Replace("{quest}",
                                                         questDependencies[
                                                             m_random.Next(0, questDependencies.Count)]),
                    Amount = lootTableTemplate.Amount
                });
            }

            return regionSpecificLootTables;
        }

        /// <summary>
        /// Replaces {region} with region_ followed by the index padded to two digits: index 3 gives
        /// region_03 and index 12 gives region_12. Amount is copied and the templates themselves
        /// are not changed.
        /// </summary>
        private static List<LootDropTable> AdjustRegionBasedLoot(int regionIndex,
                                                                 List<LootDropTable> lootTableTemplates) {
            var regionSpecificLootTables = new List<LootDropTable>();

            foreach (var lootTableTemplate in lootTableTemplates) {
                regionSpecificLootTables.Add(new LootDropTable {
                    NameId = lootTableTemplate.NameId.Replace("{region}", "region_" + regionIndex.ToString("00")),
                    Amount = lootTableTemplate.Amount
                });
            }

            return regionSpecificLootTables;
        }

        /// <summary>
        /// Handles a scouting request for one target and reports the outcome through callback. Each
        /// early exit sets Error and calls it directly, before anything is bought, scouted or
        /// spawned. The normal path ends either by calling callback or by passing it on to
        /// EvaluateSelectionStrategiesOnHotspots.
        /// </summary>
        public void SpawnScoutTargetHotspots(IServerContext context, ScoutTargetSharedGameData scoutTarget,
                                             Action<SpawnScoutTargetHotspotsSharedDataObject> callback) {
            var inputPlayer = context.Player;
            if (inputPlayer == null || inputPlayer.Inventory == null)
                m_logger.Error("player inventory is null");

            // The result is built before validation, so even failure replies carry the target id
            // (0 when the target is null) and empty change containers.
            var scoutTargetsSharedData = new SpawnScoutTargetHotspotsSharedDataObject {
                Error = SpawnScoutTargetHotspotsError.None,
                NewScoutTargetHotspot = new List<ScoutTargetHotspotSharedDataObject>(),
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject(),
                AssociatedScoutTargetId = scoutTarget != null ? scoutTarget.Data.UniqueId : 0
            };

            if (scoutTarget == null) {
                scoutTargetsSharedData.Error = SpawnScoutTargetHotspotsError.InvalidScoutTarget;
                callback(scoutTargetsSharedData);
                return;
            }

            List<Requirement> unmetRequirements;

            var scoutOffers = m_shopService.GetShopOffers(inputPlayer, "shop_spawn_scout_target_hotspots", true);
            var collectableList = new List<ScoutTargetHotspotSharedDataObject>();

            // This is set before the offer check, so the player's current zone and region follow
            // this target even when the request is rejected.
            inputPlayer.SetCurrentZoneAndRegion(scoutTarget.Data.ZoneIndex, m_regionBalancing);

            // Only the first scout offer is checked; it is bought when the hotspots are made.
            if (scoutOffers.Count < 1 || !m_shopService.IsOfferBuyable(inputPlayer, scoutOffers[0], out unmetRequirements)) {
                scoutTargetsSharedData.Error = SpawnScoutTargetHotspotsError.NoScouts;
                callback(scoutTargetsSharedData);
                return;
            }

            // Requirements are checked after the offer, so a player with no scouts gets NoScouts
            // even if requirements are also missing.
            if (!m_requirementService.CheckGenericRequirements(inputPlayer, scoutTarget.BalancingData.OpenRequirements)){
                scoutTargetsSharedData.Error = SpawnScoutTargetHotspotsError.MissingRequirements;
                callback(scoutTargetsSharedData);
                return;
            }

            // The target is marked as scouted before any loot is rolled or any hotspot is built.
            scoutTarget.Data.IsScouted = true;

            SessionSlotsSharedDataObject validSessionSlot = null;

            // The event state is refreshed before loot is rolled, so the content tag passed into
            // spawning matches the current event. The final argument here differs from the refresh
            // calls inside the observed actions below.
            var updatedEventSetup = inputPlayer.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupBalancingDataProvider, m_eventBalancingDataProvider,
                                                      m_inventoryService, context.Player.Inventory, m_timingService, m_logger,false);
            List<SessionSlotsSharedDataObject> validSessionSlots = null;

            // RefillSessionSlotsIfNeccessary
            if (CheckIfSessionSlotsNeedToBeRefilled(inputPlayer, SessionSlotTypes.Random))
                RefillSessionSetup(context.Player, true);

            // Combat and None targets draw from Random session slots, and Adventure targets from
            // Adventure slots. CollectVideo, and any type not listed, leaves validSessionSlots
            // null and falls through to the target's own loot tables.
            switch (scoutTarget.BalancingData.MissionType) {
                case MissionTemplateType.Combat:
                case MissionTemplateType.None:
                    inputPlayer.Data.CurrentAvailableScoutTargetSessionSlots.TryGetValue(SessionSlotTypes.Random,
                                                                                     out validSessionSlots);
                    break;
                case MissionTemplateType.CollectVideo:
                    break;
                case MissionTemplateType.Adventure:
                    inputPlayer.Data.CurrentAvailableScoutTargetSessionSlots.TryGetValue(
                        SessionSlotTypes.Adventure, out validSessionSlots);
                    break;
            }

            // Maps SpawnHotspot and SpawnMapItem to the FilterIds of unfinished tasks, and these
            // lists feed the {quest} placeholder in spawn rules. A task whose TriggersDone equals
            // TargetAmount adds nothing. A FilterId listed by two tasks appears twice, which
            // doubles its chance in the random quest pick.
            var dicQuestsLootAdjustments = new Dictionary<QuestSpawnObjectType, List<string>>();
            foreach (var quest in context.Player.QuestLog.Quests) {
                foreach (var task in quest.Tasks) {
                    if (task.BalancingData.QuestDependentLootAdjustments.Count == 0)
                        continue;
                    for (int dependentLootAdjustment = 0; dependentLootAdjustment < task.BalancingData.QuestDependentLootAdjustments.Count; dependentLootAdjustment++) {
                        var questSpawnObjectType = task.BalancingData.QuestDependentLootAdjustments[dependentLootAdjustment].SpawnObjectType;
                        if (questSpawnObjectType != QuestSpawnObjectType.SpawnHotspot &&
                            questSpawnObjectType != QuestSpawnObjectType.SpawnMapItem)
                            continue;

                        if (task.Data.TriggersDone == task.BalancingData.TargetAmount) {
                            continue;
                        }

                        if (!dicQuestsLootAdjustments.ContainsKey(questSpawnObjectType))
                            dicQuestsLootAdjustments.Add(questSpawnObjectType, new List<string>());
                        
                        dicQuestsLootAdjustments[questSpawnObjectType].Add(
                            task.BalancingData.QuestDependentLootAdjustments[dependentLootAdjustment].FilterId);
                    }
                }
            }

            //get the items from the loot table
            var lootCombatResult = new List<LootDropResult>();
            var collectableItems = new List<LootDropResult>();

            // Only the first available slot is used. The event tag becomes an empty string when no
            // event is running, which makes event rules ineligible in the draw.
            if (validSessionSlots != null && validSessionSlots.Count > 0) {
                validSessionSlot = validSessionSlots.FirstOrDefault();

                // filter loot for quest and spawn dependencies
                SpawnContentFromSessionSlot(context, scoutTarget, inputPlayer.RegionIndex, updatedEventSetup.IsRunning() ? updatedEventSetup.m_EventBalanicng.EventContentTag : "", dicQuestsLootAdjustments,
                                            inputPlayer.GetProgressionLevel(m_inventoryService), collectableItems,
                                            lootCombatResult, scoutTargetsSharedData, collectableList,
                                            validSessionSlot);
            } else {
                // Without a session slot, the target's own tables are rolled directly. Combat loot
                // is appended, while collect loot replaces the list, which is still empty at this
                // point.
                if (scoutTarget.BalancingData.LootTableCombat != null &&
                    scoutTarget.BalancingData.LootTableCombat.Count > 0)
                    lootCombatResult.AddRange(
                        m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                                                                                       scoutTarget.BalancingData.
                                                                                                   LootTableCombat,
                                                                                       inputPlayer.
                                                                                           GetProgressionLevel(
                                                                                               m_inventoryService),
                                                                                       inputPlayer));

                if (scoutTarget.BalancingData.LootTableCollect != null &&
                    scoutTarget.BalancingData.LootTableCollect.Count > 0)
                    collectableItems =
                        m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                                                                                       scoutTarget.BalancingData.
                                                                                                   LootTableCollect,
                                                                                       inputPlayer.
                                                                                           GetProgressionLevel(
                                                                                               m_inventoryService),
                                                                                       inputPlayer);
            }

            if (scoutTarget.Data.ScoutTargetHotspots == null)
                scoutTarget.Data.ScoutTargetHotspots = new List<ScoutTargetHotspotSharedDataObject>();

            var hotspotsWithFriends = new List<ScoutTargetHotspotSharedGameData>();

            // Buying the first scout offer, setting up the combat and collectable hotspots and
            // refreshing the event state run together as one observed action, with the result's
            // inventory, quest and social change objects passed in. The offer is bought only here,
            // after all checks have passed.
            inputPlayer.ObservePlayerChanges(scoutTargetsSharedData.InventoryChanges,
                                             scoutTargetsSharedData.QuestChanges, scoutTargetsSharedData.SocialChanges,
                                             () =>
                                             {
                                                 m_serverLogic.ServerLogicShop.BuyShopOffers(context, new List<OfferBalancingData> { scoutOffers[0] }, "spawnScoutTargetHotspots");
                                                 foreach (var lootDrop in lootCombatResult) {
                                                     var combatHotspot = new ScoutTargetHotspotSharedGameData(lootDrop.NameId, m_scoutTargetHotspotBalancingData);
                                                     // SetupHotspot receives both collectableList and the
                                                     // result's hotspot list; entries placed in
                                                     // collectableList are handled only after slot
                                                     // numbering below.
                                                     SetupHotspot(context, scoutTarget, combatHotspot, collectableList, scoutTargetsSharedData.NewScoutTargetHotspot);
                                                     // PvP, coop and social encounter hotspots get their players from the selection strategies below.
                                                     if (combatHotspot.IsSocialHotspot)
                                                         hotspotsWithFriends.Add(combatHotspot);
                                                 }
                                                 foreach (var lootDrop in collectableItems)
                                                     SetupHotspot(context, scoutTarget, GenerateLootHotspot(lootDrop, context), collectableList, scoutTargetsSharedData.NewScoutTargetHotspot);
                                                 inputPlayer.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupBalancingDataProvider, m_eventBalancingDataProvider,
                                                                                        m_inventoryService,
                                                                                        context.Player.Inventory,
                                                                                        m_timingService, m_logger);
                                                 return true;
                                             }, m_logger);


            // Slot numbers run from 1 up to the number of hotspots in the result at this point;
            // collectables appended later get no number here.
            var freeIndexes = new List<int>();
            for (int i = 0; i < scoutTargetsSharedData.NewScoutTargetHotspot.Count; i++)
                freeIndexes.Add(i + 1);

            // Adventure targets number their hotspots in sorted order. The sort key is true for
            // hotspots whose mission type is none of Combat, None, Adventure or CollectVideo.
            // Descending order puts true first, so those hotspots take the lowest numbers, and
            // each group keeps its existing relative order.
            if (scoutTarget.BalancingData.MissionType == MissionTemplateType.Adventure) {
                var scoutTargetHotspotSharedGameData = new List<ScoutTargetHotspotSharedGameData>();
                foreach (var newScoutTargetHotspot in scoutTargetsSharedData.NewScoutTargetHotspot) 
                    scoutTargetHotspotSharedGameData.Add(new ScoutTargetHotspotSharedGameData(newScoutTargetHotspot, m_scoutTargetHotspotBalancingData));

                scoutTargetHotspotSharedGameData = scoutTargetHotspotSharedGameData.OrderByDescending(h =>
                                                                                                                          h
                                                                                                                              .BalancingData
                                                                                                                              .MissionType !=
                                                                                                                          MissionTemplateType
                                                                                                                              .Combat &&
                                                                                                                          h
                                                                                                                              .BalancingData
                                                                                                                              .MissionType !=
                                                                                                                          MissionTemplateType
                                                                                                                              .None && h.BalancingData.MissionType != MissionTemplateType.Adventure && h.BalancingData.MissionType != MissionTemplateType.CollectVideo).ToList();

                //move adventureMissions to slot 1
                for (int i = 0; i < scoutTargetHotspotSharedGameData.Count; i++) {
                    scoutTargetHotspotSharedGameData[i].Data.HotspotSlotIndex = i+1;
                    freeIndexes.Remove(i + 1);
                }
            } else {
            // Other targets get a random permutation of the slots. With three hotspots,
            // freeIndexes starts as 1, 2, 3, and each hotspot removes the index it drew, so no two
            // hotspots share a slot.
            foreach (var newScoutTargetHotspot in scoutTargetsSharedData.NewScoutTargetHotspot) {
                    var randomFreeIndex = freeIndexes[m_random.Next(freeIndexes.Count)];
                    newScoutTargetHotspot.HotspotSlotIndex = randomFreeIndex;
                    freeIndexes.Remove(randomFreeIndex);
                }
            }

            // The list is reused to collect the loot carried by collectable hotspots, which the
            // second observed action then grants to the player.
            lootCombatResult.Clear();

            // Collectable hotspots join the result only after slot assignment has finished.
            foreach (var collectableHotspot in collectableList) {
                lootCombatResult.AddRange(collectableHotspot.DroppedLoot);
                scoutTargetsSharedData.NewScoutTargetHotspot.Add(collectableHotspot);
            }

            inputPlayer.ObservePlayerChanges(scoutTargetsSharedData.InventoryChanges,
                                             scoutTargetsSharedData.QuestChanges, scoutTargetsSharedData.SocialChanges,
                                             () =>
                                             {
                                                 m_serverLogic.ServerLogicInventory.RewardLoot(context, lootCombatResult, "spawnScoutTargetHotspots");
                                                 inputPlayer.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupBalancingDataProvider, m_eventBalancingDataProvider,
                                                                                        m_inventoryService,
                                                                                        context.Player.Inventory,
                                                                                        m_timingService, m_logger);
                                                 return true;
                                             }, m_logger);

            // Social hotspots found during setup go through the selection strategies, which
            // receive the callback; without any, the reply is sent right away.
            if (hotspotsWithFriends.Count > 0) {
                EvaluateSelectionStrategiesOnHotspots(context, hotspotsWithFriends, scoutTargetsSharedData, callback);
            }
            else callback(scoutTargetsSharedData);
        }

        /// <summary>
        /// Does nothing once the inventory value of item_scout_chest_spawned is non-zero. Otherwise
        /// it builds a video chest whose content is rolled from a fixed table at the player's
        /// progression level. The chest is turned into a loot hotspot and passed to SetupHotspot
        /// with the result's lists.
        /// </summary>
        private void TryGenerateVideoChest(IServerContext context, ScoutTargetSharedGameData scoutTarget,
                                           PlayerSharedGameData inputPlayer,
                                           SpawnScoutTargetHotspotsSharedDataObject scoutTargetsSharedData,
                                           List<ScoutTargetHotspotSharedDataObject> collectableList) {
            if (m_inventoryService.GetItemValue(inputPlayer.Inventory, "item_scout_chest_spawned") != 0)
                return;
            // generate video chest loot
            var lootResult = new LootDropResult {
                NameId = "item_cont_chest_video",
                Level = 1,
                Value = 1,
            };

            var lootTable = new List<LootDropTable>();
            lootTable.Add(new LootDropTable { NameId = "loot_hotspot_chest_video_reward_content", Amount = 1 });
            lootResult.Content =
                m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, lootTable,
                                                                               inputPlayer.GetProgressionLevel(
                                                                                   m_inventoryService), inputPlayer);

            var scoutTargetHotspotSharedGameData = GenerateLootHotspot(lootResult, context);

            SetupHotspot(context, scoutTarget, scoutTargetHotspotSharedGameData, collectableList,
                         scoutTargetsSharedData.NewScoutTargetHotspot);

            // The observed action does no work of its own and just returns true.
            inputPlayer.ObservePlayerChanges(scoutTargetsSharedData.InventoryChanges,
                                                scoutTargetsSharedData.QuestChanges,
                                                scoutTargetsSharedData.SocialChanges, () => true, m_logger);
        }

        /// <summary>
        /// Counts adventure hotspots on scouted targets and stops at 3 or more. It also stops when
        /// the player has fewer adventures than such hotspots. It then rolls the region loot at
        /// level 1 and keeps only adventures the player does not already have. An empty result is
        /// logged and nothing is added; else one of them, drawn at random, spawns as a hotspot of
        /// its HotspotId whose dropped loot is the adventure followed by its rolled reward tiers.
        /// </summary>
        private void TryGenerateAdventureHotspot(IServerContext context, string ruleNameId, List<LootDropTable> regionAdventureLoot,
                                          ScoutTargetSharedGameData scoutTarget, PlayerSharedGameData inputPlayer,
                                          SpawnScoutTargetHotspotsSharedDataObject scoutTargetsSharedData,
                                          List<ScoutTargetHotspotSharedDataObject> collectableList) {
            // Only scouted targets that have a hotspot list are counted, and each hotspot's
            // mission type is read from its balancing data.
            var currentAdventureCount = inputPlayer.Adventures.Count;
            int currentAdventureHotspotCount = 0;
            
            foreach (var scoutTargetSharedGameData in inputPlayer.ScoutTargets) {
                if (!scoutTargetSharedGameData.Data.IsScouted || scoutTargetSharedGameData.Data.ScoutTargetHotspots == null)
                    continue;
                foreach (var scoutTargetHotspotSharedDataObject in scoutTargetSharedGameData.Data.ScoutTargetHotspots) {
                    var balancing = m_scoutTargetHotspotBalancingData.GetBalancingData(scoutTargetHotspotSharedDataObject.NameId);
                    if(balancing.MissionType != MissionTemplateType.Adventure)
                        continue;
                    currentAdventureHotspotCount++;
                }
            }
            // For example, two adventure hotspots with only one adventure owned gives 1 < 2, so
            // nothing spawns. With two adventures owned and two hotspots, the method goes on.
            if(currentAdventureHotspotCount >= 3 || currentAdventureCount < currentAdventureHotspotCount)
                return;

            var lootResult = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, regionAdventureLoot, 1,
                                                                        inputPlayer);

            var filteredAdventures = new List<AdventureMissionBalancingData>();
            foreach (var loot in lootResult) {
                AdventureMissionBalancingData adventureBalancing = null;
                if (m_adventureMissionBalancingDataProvider.TryGetBalancingData(loot.NameId, out adventureBalancing)) {
                    var hasAdventureAlready = false;
                    // An owned adventure with the same NameId marks the candidate as already
                    // owned, so it is left out.
                    foreach (var adventureMissionSharedGameData in inputPlayer.Adventures) {
                        if (adventureBalancing.NameId != adventureMissionSharedGameData.BalancingData.NameId) 
                        continue;
                        hasAdventureAlready=true;
                    }
                    if(!hasAdventureAlready)
                        filteredAdventures.Add(adventureBalancing);
                }else {
                    m_logger.Error("Adventure Balancing not found: " + loot.NameId);
                }
            }

            if (filteredAdventures.Count == 0) {
                m_logger.Error("there are no possible adventures for zone " + scoutTarget.Data.ZoneIndex);
                return;
            }
            // Only one adventure is chosen, even when several remain eligible.
            var adventure = filteredAdventures[m_random.Next(filteredAdventures.Count)];
            var adventureHotspot = new ScoutTargetHotspotSharedGameData(adventure.HotspotId, m_scoutTargetHotspotBalancingData);
            adventureHotspot.Data.DroppedLoot = new List<LootDropResult> { new LootDropResult { NameId = adventure.NameId, Level = 1, Value = 1 } };
            // The adventure entry stays first in DroppedLoot. Its rewards are rolled at the
            // player's progression level, unlike the level 1 roll of the region table above.
            adventureHotspot.Data.DroppedLoot.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, adventure.Rewards,
                                                       inputPlayer.GetProgressionLevel(m_inventoryService), inputPlayer));
            SetupHotspot(context, scoutTarget, adventureHotspot, collectableList, scoutTargetsSharedData.NewScoutTargetHotspot);
            inputPlayer.ObservePlayerChanges(scoutTargetsSharedData.InventoryChanges,
                                             scoutTargetsSharedData.QuestChanges,
                                             scoutTargetsSharedData.SocialChanges, () => true, m_logger);
        }

        #endregion
    }
}
