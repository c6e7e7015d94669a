/*
 * Runs the server side of one player's battle. StartCombat checks a mission's open requirements
 * and picks a combat template or a wave combat map. It fills the waves with fixed and randomly
 * rolled pigs and props, pre-rolls skill and hotspot loot onto those participants, and reports a
 * CombatStartSharedDataObject through a callback. EndCombat later takes that object back, gathers
 * the loot of defeated participants and chests, grants it inside ObservePlayerChanges and
 * registers quest triggers for opened chests, defeated pigs and the cleared battle.
 * ExecuteAutoBattle checks instant-battle requirements, may fetch a co-op partner's public data
 * and decides victory from flocker power against pig team power; on a win it builds a start object
 * from a generated wave and passes it straight to EndCombat. Random pig slots are filled from the
 * combat tables that the constructor groups by type and sorts by roll priority, and weighted picks
 * draw on the Random given to the constructor.
 */
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// Keeps no per-combat state in fields: each request builds its own dictionaries and result
    /// objects. The fields hold only services, balancing providers and the two pig lookups built
    /// once in the constructor.
    /// </summary>
    public class ServerLogicCombat
    {
        /// <summary>
        /// Gives access to the requirement, inventory and quest logic used here. Through it, loot
        /// tables are executed and rewarded, items are added or removed and quest triggers are
        /// registered.
        /// </summary>
        private ServerLogic m_serverLogic;
        private readonly ITimingService m_timingService;
        private readonly IQuestService m_questService;
        private readonly IBalancingDataProvider<CombatTemplateBalancing> m_combatTemplateBalancing;
        private readonly IBalancingDataProvider<WaveCombatMapBalancing> m_waveCombatMapBalancing;
        private readonly IBalancingDataProvider<FlockerBalancingData> m_flockerBalancing;
        private readonly IBalancingDataProvider<PigBalancingData> m_pigBalancing;
        private readonly IBalancingDataProvider<CombatSkillBalancingData> m_combatSkillBalancingDataProvider;
        private readonly IBalancingDataProvider<ArenaPropBalancingData> m_arenaPropBalancing;
        private readonly IBalancingDataProvider<ScoutTargetHotspotBalancingData> m_scoutTargetHotspotBalancingData;
        private readonly IBalancingDataProvider<PigProgressionBalancingData> m_pigProgressionBalancing;
        private readonly IBalancingDataProvider<InventoryBalancingData> m_inventoryBalancingDataProvider;
        private readonly IBalancingDataProvider<CombatValueProgressionBalancingData> m_combatValueProgressionBalancingDataProvider;
        private readonly IBalancingDataProvider<RegionBalancingData> m_regionBalancing;
        private readonly IBalancingDataProvider<EventBalancingData> m_eventBalancing;
        private readonly IBalancingDataProvider<EventSetupBalancingData> m_eventSetupBalancing;
        private readonly IBalancingDataProvider<PerkBalancingData> m_perkBalancing;
        private readonly IBalancingDataProvider<IInventoryItemBalancingData> m_itemBalancingDataProvider;
        private ILogger m_logger;
        private ILootService m_lootService;
        private IInventoryService m_inventoryService;
        private IRequirementService m_requirementService;
        private GlobalGamePlayValues m_globalGamePlayValues;
        /// <summary>
        /// Used by the weighted picks, slot choices, shuffles and the auto-battle roll. With a
        /// seeded instance, those outcomes depend on the exact order in which these steps run.
        /// </summary>
        private readonly Random m_random;
        private IBalancingDataProvider<PigCombatTableBalancingData> m_pigCombatTableBalancingDataProvider;
        /// <summary>
        /// Pig combat tables grouped by CombatTableType, each list sorted by ascending
        /// RollPriority. It is filled once by GeneratePigCombatTablesByType and only read
        /// afterwards.
        /// </summary>
        private Dictionary<CombatTableType, List<PigCombatTableBalancingData>> m_pigCombatTablesByType;
        /// <summary>
        /// Maps each zone index from 0 to m_zoneCount - 1 to the PvE and boss pigs whose
        /// AllowedRegions contain that index. It is filled once by GenerateCachedPigLists.
        /// </summary>
        private Dictionary<int, List<PigBalancingData>> m_cachedPigLists = new Dictionary<int, List<PigBalancingData>>();
        /// <summary>
        /// Number of zone indices for which GenerateCachedPigLists builds a list; with 14 the keys
        /// run from 0 to 13.
        /// </summary>
        private int m_zoneCount = 14;

        /// <summary>
        /// Stores the services, fetches every balancing provider from the balancing service and
        /// builds the two pig lookups. The balancing service is dereferenced for every provider, so
        /// it must be non-null.
        /// </summary>
        public ServerLogicCombat(ServerLogic serverLogic, ILogger logger, ILootService lootService, IInventoryService inventoryService,
            IRequirementService requirementService, GlobalGamePlayValues globalGamePlayValues, ITimingService timingService, IQuestService questService, IBalancingDataService balancing, Random random)
        {
            // Only timingService is checked for null; the other services are stored as given.
            if (timingService == null)
                throw new ArgumentNullException("timingService");

            m_serverLogic = serverLogic;
            m_logger = logger;
            m_lootService = lootService;
            m_inventoryService = inventoryService;
            m_requirementService = requirementService;
            m_globalGamePlayValues = globalGamePlayValues;
            m_timingService = timingService;
            m_questService = questService;
            m_combatTemplateBalancing = balancing.GetBalancingDataProvider<CombatTemplateBalancing>();
            m_waveCombatMapBalancing = balancing.GetBalancingDataProvider<WaveCombatMapBalancing>();
            m_flockerBalancing = balancing.GetBalancingDataProvider<FlockerBalancingData>();
            m_pigBalancing = balancing.GetBalancingDataProvider<PigBalancingData>();
            m_scoutTargetHotspotBalancingData = balancing.GetBalancingDataProvider<ScoutTargetHotspotBalancingData>();
            m_arenaPropBalancing = balancing.GetBalancingDataProvider<ArenaPropBalancingData>();
            m_combatSkillBalancingDataProvider = balancing.GetBalancingDataProvider<CombatSkillBalancingData>();
            m_pigProgressionBalancing = balancing.GetBalancingDataProvider<PigProgressionBalancingData>();
            m_inventoryBalancingDataProvider = balancing.GetBalancingDataProvider<InventoryBalancingData>();
            m_combatValueProgressionBalancingDataProvider = balancing.GetBalancingDataProvider<CombatValueProgressionBalancingData>();
            m_regionBalancing = balancing.GetBalancingDataProvider<RegionBalancingData>();
            m_eventBalancing = balancing.GetBalancingDataProvider<EventBalancingData>();
            m_eventSetupBalancing = balancing.GetBalancingDataProvider<EventSetupBalancingData>();
            m_perkBalancing = balancing.GetBalancingDataProvider<PerkBalancingData>();
            m_itemBalancingDataProvider = balancing.GetBalancingDataProvider<IInventoryItemBalancingData>();
            m_random = random;
            m_pigCombatTableBalancingDataProvider = balancing.GetBalancingDataProvider<PigCombatTableBalancingData>();
            // Both lookups are built last because they read m_pigCombatTableBalancingDataProvider
            // and m_pigBalancing. Moving these calls above the assignments would make them read
            // unassigned providers.
            GeneratePigCombatTablesByType();
            GenerateCachedPigLists();
        }

        /// <summary>
        /// Groups every pig combat table by its CombatTableType. The six known types get an empty
        /// list up front, so FillRandomSlots can index them even when balancing has no table of
        /// that type; any other type gets a list the first time it appears. Each list is then
        /// sorted by ascending RollPriority. GenerateRandomPigsByCombatTables relies on this order
        /// when it takes the first valid table's priority as the one to roll.
        /// </summary>
        private void GeneratePigCombatTablesByType()
        {
            m_pigCombatTablesByType = new Dictionary<CombatTableType, List<PigCombatTableBalancingData>>();
            m_pigCombatTablesByType.Add(CombatTableType.Random, new List<PigCombatTableBalancingData>());
            m_pigCombatTablesByType.Add(CombatTableType.Dungeon, new List<PigCombatTableBalancingData>());
            m_pigCombatTablesByType.Add(CombatTableType.PvP, new List<PigCombatTableBalancingData>());
            m_pigCombatTablesByType.Add(CombatTableType.QuestBased, new List<PigCombatTableBalancingData>());
            m_pigCombatTablesByType.Add(CombatTableType.Hidden, new List<PigCombatTableBalancingData>());
            m_pigCombatTablesByType.Add(CombatTableType.EventBased, new List<PigCombatTableBalancingData>());

            foreach (PigCombatTableBalancingData pct in m_pigCombatTableBalancingDataProvider.GetBalancingDataList())
            {
                if (!m_pigCombatTablesByType.ContainsKey(pct.CombatTableType))
                {
                    m_pigCombatTablesByType.Add(pct.CombatTableType, new List<PigCombatTableBalancingData>());
                }
                m_pigCombatTablesByType[pct.CombatTableType].Add(pct);
            }

            foreach (KeyValuePair<CombatTableType, List<PigCombatTableBalancingData>> pair in m_pigCombatTablesByType)
            {
                // List.Sort is not stable, so tables that share a RollPriority can end up in any
                // order among themselves. Tables of equal priority are later drawn by weight
                // rather than by position.
                pair.Value.Sort((a, b) => a.RollPriority.CompareTo(b.RollPriority));
            }
        }

        /// <summary>
        /// For each zone index from 0 to 13, collects the pigs whose AllowedRegions contain that
        /// index and whose SpawnType is BossPig or PvE. Pigs with no AllowedRegions are never
        /// listed. A pig allowed in regions 2 and 5 ends up in exactly the lists for keys 2 and 5.
        /// The dictionary is filled with Add, so the method can only run once per instance.
        /// </summary>
        private void GenerateCachedPigLists()
        {
            for (int i = 0; i < m_zoneCount; i++)
            {
                List<PigBalancingData> pigList = new List<PigBalancingData>();
                // Fetched again on every pass of the zone loop and only read, so the same pig set
                // is scanned for each zone.
                List<PigBalancingData> pigBalancingDataList = m_pigBalancing.GetBalancingDataList();
                foreach (PigBalancingData pig in pigBalancingDataList)
                {
                    if (pig.AllowedRegions == null)
                        continue;

                    if (pig.AllowedRegions.Contains(i) && (pig.SpawnType == PigTypeEnum.BossPig || pig.SpawnType == PigTypeEnum.PvE))
                        pigList.Add(pig);
                }

                m_cachedPigLists.Add(i, pigList);
            }
        }

        /// <summary>
        /// Turns a finished battle, described by combatStartSharedDataObject, into rewards. First
        /// it gathers loot already rolled onto defeated participants, collected chests and
        /// additional drops, and sends rare-flocker announcements. Then, inside
        /// ObservePlayerChanges, it grants loot and registers quest triggers. The main grants are
        /// gated on WavesLeft &lt;= 0, so a call with waves remaining still updates the pig
        /// collection and fires triggers but hands out no loot. The callback receives endData after
        /// ObservePlayerChanges returns.
        /// </summary>
        public void EndCombat(IServerContext context, CombatStartSharedDataObject combatStartSharedDataObject, bool autoBattle, Action<CombatEndSharedDataObject> callback)
        {
            List<LootDropResult> lootDrops = new List<LootDropResult>();
            PlayerSharedGameData inputPlayer = context.Player;

            // Counts, per NameId, the defeated participants that carried a loot list; these counts
            // become the Defeat and DefeatWithTag trigger amounts. Three defeated "pig_a" with
            // loot give pig_a → 3. Participants whose Loot is null are not counted and fire no
            // defeat trigger.
            Dictionary<string, int> stackedCombatants = new Dictionary<string, int>();
            // Holds the distinct NameIds of defeated pigs, passed to UpdatePigCollection whether
            // or not those pigs carried loot.
            List<string> encounteredPigs = new List<string>();

            // Only defeated participants are read, so loot sitting on participants that were not
            // defeated is never granted.
            foreach (CombatParticipantSharedDataObject combatant in combatStartSharedDataObject.DefeatedParticipants)
            {
                if (combatant.Loot != null)
                {
                    //DROP LOOT
                    List<LootDropResult> loot = combatant.Loot;
                    if (!stackedCombatants.ContainsKey(combatant.NameId))
                    {
                        stackedCombatants.Add(combatant.NameId, 0);
                    }
                    stackedCombatants[combatant.NameId] += 1;

                    // The participant's pre-rolled Loot is taken as it is; nothing is re-rolled
                    // for defeated participants at the end of the battle.
                    lootDrops.AddRange(loot);
                }
                if (combatant.PartType == ParticipantType.Pig)
                {
                    if (!encounteredPigs.Contains(combatant.NameId))
                    {
                        encounteredPigs.Add(combatant.NameId);
                    }
                }
            }

            // StartCombat and CalculateAutoBattle create CollectedChestLoot and append to
            // AdditionalDroppedLoot, so both lists are expected to exist here.
            lootDrops.AddRange(combatStartSharedDataObject.CollectedChestLoot);
            lootDrops.AddRange(combatStartSharedDataObject.AdditionalDroppedLoot);

            // The mission id must name an existing hotspot, because its MissionType and
            // HiddenLootTable are read below.
            ScoutTargetHotspotBalancingData hotSpot = m_scoutTargetHotspotBalancingData.GetBalancingData(combatStartSharedDataObject.MissionBalancingId);

            // Stays None unless a PathFindingOnly hotspot is removed below. Its string form
            // becomes the second field of the CompleteBattle trigger parameter.
            MissionTemplateType hotspotType = MissionTemplateType.None;
            foreach (ScoutTargetSharedGameData scoutTarget in inputPlayer.ScoutTargets)
            {
                // StartCombat keeps PathFindingOnly hotspots, and they are removed here only after
                // the last wave. The test is per scout target: any scout target with at least one
                // PathFindingOnly hotspot loses its hotspot whose UniqueId equals
                // HotspotIdToRemove.
                if (scoutTarget.ScoutTargetHotspots.Any(hotspot => hotspot.BalancingData.MissionType == MissionTemplateType.PathFindingOnly) && combatStartSharedDataObject.WavesLeft <= 0)
                {
                    // Walking backwards keeps the indices still to visit valid if
                    // RemoveScoutTargetHotspot shrinks the list during the loop.
                    for (int i = scoutTarget.ScoutTargetHotspots.Count - 1; i >= 0; i--)
                    {
                        ScoutTargetHotspotSharedGameData hotspot = scoutTarget.ScoutTargetHotspots[i];
                        if (hotspot.Data.UniqueId != combatStartSharedDataObject.HotspotIdToRemove)
                            continue;

                        // Records the scout target's MissionType, not the removed hotspot's own
                        // type.
                        hotspotType = scoutTarget.BalancingData.MissionType;
                        scoutTarget.RemoveScoutTargetHotspot(hotspot, m_inventoryService, inputPlayer.Inventory);
                    }
                }
            }

            // lootDrops keeps growing inside the delegate below, through league points, hidden
            // loot and forwarded loot, after it has been placed in RawDrops here.
            CombatEndSharedDataObject endData = new CombatEndSharedDataObject()
            {
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject(),
                RawDrops = lootDrops,
                Error = CombatEndError.None,
                Victory = true,
                HotspotIdToRemove = combatStartSharedDataObject.HotspotIdToRemove
            };

            // The bonus clan egg goes into a list of its own. It is granted separately with
            // EquipmentSource.NoValue, not with the loot source chosen by perks.
            if (combatStartSharedDataObject.BonusClanEgg != null)
            {
                endData.BonusClanEgg = new List<LootDropResult>(combatStartSharedDataObject.BonusClanEgg.ToArray());
            }

            // Items are resolved from the raw drops here only to find rare flockers to announce.
            // Granting happens later through RewardLoot inside the delegate.
            List<IInventoryItemSharedGameData> rewardedLoot = m_lootService.GetItemsFromLoot(endData.RawDrops, true, EquipmentSource.NoValue);
            foreach (IInventoryItemSharedGameData loot in rewardedLoot)
            {
                if (loot == null) continue;
                // Announces only items whose Name starts with "flocker_" and that are
                // FlockerSharedGameData.
                if (!loot.Name.StartsWith("flocker_")) continue;
                
                FlockerSharedGameData flocker = loot as FlockerSharedGameData;
                if (flocker == null) continue;

                int flockerNotifyThreshholdStars = 0;
                // Falls back to 5 rarity stars when the global value is missing. A flocker with 4
                // stars is then skipped, and one with 5 or more is announced.
                if (!m_globalGamePlayValues.TryGetInt("global_notification_flocker_rating_threshold", out flockerNotifyThreshholdStars))
                {
                    flockerNotifyThreshholdStars = 5;
                }

                if (flocker.BalancingData.RarityStars < flockerNotifyThreshholdStars) continue;

                MailboxMessageSharedDataObject message = new MailboxMessageSharedDataObject();
                // Parameter1 is a semicolon-separated list: player name, flocker NameId, then a
                // localization key for the place. The key index is RegionIndex minus 1, so a world
                // battle with RegionIndex 3 ends with "common_region2_name;".
                string parameter1 = context.Player.SocialEnvironment.Data.SocialPlayerName + ";";

                parameter1 += flocker.BalancingData.NameId + ";";

                // Dungeon hotspots use the dungeon message and a common_dungeonN_name key; every
                // other mission type is announced as a world find.
                if (hotSpot.MissionType == MissionTemplateType.Dungeon)
                {
                    message.NameId = "message_chat_global_rare_bird_dungeon";
                    parameter1 += "common_dungeon" + (context.Player.RegionIndex - 1).ToString() + "_name;";
                }
                else
                {
                    message.NameId = "message_chat_global_rare_bird_world";
                    parameter1 += "common_region" + (context.Player.RegionIndex - 1).ToString() + "_name;";
                }
                message.Parameter1 = parameter1;

                context.SendGameNotificationToGlobalRoom(message);
            }

            // The three change objects of endData are passed together with this delegate. Every
            // grant and quest update of the battle runs inside it, and the delegate returns true.
            inputPlayer.ObservePlayerChanges(endData.InventoryChanges, endData.QuestChanges, endData.SocialChanges, () =>
                {
                    // CoOpLeague battles roll league points from a global loot table keyed by the
                    // two-digit difficulty; difficulty 2 reads "league_points_difficulty_02". The
                    // level is computed with isPvP true, so a RelativeToTeamPower hotspot derives
                    // it from the player's own team power.
                    if(hotSpot.MissionType == MissionTemplateType.CoOpLeague)
                    {
                        List<LootDropTable> leaguePointsLoot = null;
                        m_globalGamePlayValues.TryGetLootTable("league_points_difficulty_" + combatStartSharedDataObject.DifficultyLevel.ToString("00"), out leaguePointsLoot);
                        lootDrops.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, leaguePointsLoot, CalculateLevelForDifficulty(combatStartSharedDataObject.DifficultyLevel, combatStartSharedDataObject.MissionBalancingId, inputPlayer, true), inputPlayer));
                    }

                    // The hotspot's hidden loot is rolled only after the final wave, at the level
                    // that the difficulty yields for this mission.
                    if (combatStartSharedDataObject.WavesLeft <= 0)
                    {
                        List<LootDropResult> hiddenLoot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, hotSpot.HiddenLootTable, CalculateLevelForDifficulty(combatStartSharedDataObject.DifficultyLevel, combatStartSharedDataObject.MissionBalancingId, inputPlayer), inputPlayer);
                        lootDrops.AddRange(hiddenLoot);
                    }

                    List<IInventoryItemSharedGameData> rewards = new List<IInventoryItemSharedGameData>();
                    // Scans every LootSource perk the player has unlocked. Each one with a
                    // parseable "EquipmentSource" parameter overwrites lootSource, so the last
                    // such perk in balancing order decides the source passed to RewardLoot. Perks
                    // without the parameter are skipped. A value that names no EquipmentSource
                    // logs an error and keeps the previous source.
                    List<PerkBalancingData> lootPerks = m_perkBalancing.GetBalancingDataList().Where(p => p.PerkType == PerkType.LootSource).ToList();
                    EquipmentSource lootSource = EquipmentSource.NoValue;
                    foreach (var perk in lootPerks)
                    {
                        if (!m_requirementService.CheckGenericRequirements(inputPlayer, perk.UnlockRequirements))
                            continue;

                        string source = "";
                        if(!perk.PerkParameters.TryGetValue("EquipmentSource", out source))
                        {
                            continue;
                        }

                        try
                        {
                            lootSource = (EquipmentSource)Enum.Parse(typeof(EquipmentSource), source);
                        }
                        catch(Exception)
                        {
                            m_logger.Error(GetType(), "Parse new loot source failed!");
                        }
                        
                    }

                    // In a CoOpLeague battle, all free tutorial tickets the player holds are
                    // removed at once; nothing happens when the amount is zero.
                    if (hotSpot.MissionType == MissionTemplateType.CoOpLeague)
                    {
                        int diceAmount = m_inventoryService.GetItemValue(context.Player.Inventory, "item_unlock_tutorial_free_ticket", string.Empty);
                        if (diceAmount > 0)
                        {
                            m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_unlock_tutorial_free_ticket", diceAmount, new Dictionary<string, string>());
                        }
                    }

                    // Forwarded loot is added only after the last wave. Then all of lootDrops
                    // (participant drops, chests, extras, league points and hidden loot) is
                    // granted in one RewardLoot call with the perk-chosen source. Otherwise
                    // rewards stays empty and no OpenChest trigger fires.
                    if (combatStartSharedDataObject.WavesLeft <= 0)
                    {
                        lootDrops.AddRange(combatStartSharedDataObject.ForwardedDroppedLoot);
                        rewards = m_serverLogic.ServerLogicInventory.RewardLoot(context, lootDrops, new Dictionary<string, string>(), lootSource);
                        if(endData.BonusClanEgg != null)
                        {
                            // The bonus clan egg is granted only after the last wave, like the
                            // main loot, and its items are not counted into the OpenChest
                            // triggers.
                            m_serverLogic.ServerLogicInventory.RewardLoot(context, endData.BonusClanEgg, new Dictionary<string, string>(), EquipmentSource.NoValue);
                        }
                    }

                    // Runs on every call, even with waves left, so every pig met in this part of
                    // the battle is recorded.
                    m_serverLogic.ServerLogicInventory.UpdatePigCollection(context, encounteredPigs, m_pigBalancing);

                    //compress a new rewardlist, so the trigger only gets triggered once with the amount of all items of the same guid
                    Dictionary<string, int> rewardsCompressed = new Dictionary<string, int>();
                    for (int idx = 0; idx < rewards.Count; ++idx)
                    {
                        if (rewardsCompressed.ContainsKey(rewards[idx].ItemBalancing.NameId))
                        {
                            rewardsCompressed[rewards[idx].ItemBalancing.NameId] += rewards[idx].ItemValue;
                        }
                        else
                        {
                            rewardsCompressed.Add(rewards[idx].ItemBalancing.NameId, rewards[idx].ItemValue);
                        }
                    }
                    // Rewards of 3 and 2 of "item_a" give one OpenChest trigger with amount 5 and
                    // a parameter of "item_a;5;" followed by the combat map name.
                    foreach (var reward in rewardsCompressed)
                    {
                        int itemValue = reward.Value;
                        string parameter = reward.Key + ";" + itemValue + ";" + combatStartSharedDataObject.CombatMapName;
                        m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.OpenChest, parameter, TriggerRequirementOperationType.AddValue, itemValue));
                    }
                    
                    // Each counted NameId fires one Defeat trigger with its count and a parameter
                    // of NameId_map; three "pig_a" on map "m1" give "pig_a_m1" with 3. If the
                    // NameId has pig balancing, a DefeatWithTag trigger follows. Its parameter
                    // lists the pig's tags, each followed by a comma, such as "boss,king,".
                    foreach (var combatant in stackedCombatants)
                    {
                        string combatId = combatant.Key + "_" + combatStartSharedDataObject.CombatMapName;
                        m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.Defeat, combatId, TriggerRequirementOperationType.AddValue, combatant.Value));
                        PigBalancingData pigBalancing = null;
                        if(m_pigBalancing.TryGetBalancingData(combatant.Key, out pigBalancing))
                        {
                            string parameters = "";
                            foreach (var tag in pigBalancing.Tags)
                            {
                                parameters += tag + ",";
                            }
                            m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.DefeatWithTag, parameters, TriggerRequirementOperationType.AddValue, combatant.Value));
                        }
                    }

                    // Builds the CompleteBattle parameter from semicolon-terminated fields: id_
                    // plus the mission, the hotspot type, the map name, an optional filterlist_
                    // plus the wave map, difficulty_n, flockercount_n, then any all_colour flags.
                    // A battle with mission "x" on map m1 at difficulty 1 with three red flockers
                    // gives "id_x;None;m1;difficulty_1;flockercount_3;all_red;".
                    string clearCombatMissionParameter = "";
                    clearCombatMissionParameter += "id_" + combatStartSharedDataObject.MissionBalancingId + ";";
                    clearCombatMissionParameter += hotspotType.ToString() + ";";
                    clearCombatMissionParameter += combatStartSharedDataObject.CombatMapName + ";";
                    if (!string.IsNullOrEmpty(combatStartSharedDataObject.WaveCombatMapNameID))
                    {
                        clearCombatMissionParameter += "filterlist_" + combatStartSharedDataObject.WaveCombatMapNameID + ";";
                    }
                    clearCombatMissionParameter += "difficulty_" + combatStartSharedDataObject.DifficultyLevel + ";";
                    clearCombatMissionParameter += "flockercount_" + combatStartSharedDataObject.FlockerUniqueIds.Count() + ";";

                    // Each flag starts true and is cleared by any flocker whose AssetBaseId
                    // contains another colour, so a flag survives only if no other colour appears.
                    // With no flockers, or none found in the inventory, all five flags stay true
                    // and all five are appended. A flocker whose AssetBaseId holds two colours
                    // clears every flag.
                    bool AllBlack = true;
                    bool AllRed = true;
                    bool AllBlue = true;
                    bool AllYellow = true;
                    bool AllWhite = true;
                    for (int idx = 0; idx < combatStartSharedDataObject.FlockerUniqueIds.Count(); ++idx)
                    {
                        FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(inputPlayer.Inventory, combatStartSharedDataObject.FlockerUniqueIds[idx]);

                        if (flocker == null)
                            continue;

                        if (flocker.BalancingData.AssetBaseId.Contains("_Red"))
                        {
                            AllBlack = AllYellow = AllWhite = AllBlue = false;
                        }
                        if (flocker.BalancingData.AssetBaseId.Contains("_Blue"))
                        {
                            AllBlack = AllYellow = AllWhite = AllRed = false;
                        }
                        if (flocker.BalancingData.AssetBaseId.Contains("_Yellow"))
                        {
                            AllBlack = AllWhite = AllBlue = AllRed = false;
                        }
                        if (flocker.BalancingData.AssetBaseId.Contains("_Black"))
                        {
                            AllWhite = AllYellow = AllBlue = AllRed = false;
                        }
                        if (flocker.BalancingData.AssetBaseId.Contains("_White"))
                        {
                            AllBlack = AllYellow = AllBlue = AllRed = false;
                        }
                    }
                    if (AllBlack) clearCombatMissionParameter += "all_black;";
                    if (AllRed)   clearCombatMissionParameter += "all_red;";
                    if (AllBlue)  clearCombatMissionParameter += "all_blue;";
                    if (AllYellow)clearCombatMissionParameter += "all_yellow;";
                    if (AllWhite) clearCombatMissionParameter += "all_white;";
                    // CompleteBattle is registered without an amount, unlike the other triggers
                    // here.
                    m_serverLogic.ServerLogicQuests.RegisterServerTrigger(inputPlayer.QuestLog, new QuestTriggerSetup(TargetType.CompleteBattle, clearCombatMissionParameter));

                    // Runs last so the quest log status reflects every trigger registered above.
                    m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

                    return true;
                }, m_logger);

            // Invoked after ObservePlayerChanges returns, with the endData whose change objects
            // were passed to it.
            callback.Invoke(endData);
        }

        /// <summary>
        /// Reads the pig team power for a level from the "playerprogression" pig progression.
        /// Difficulty 3 gives the insane value, 2 the hard value, and any other value, including 0
        /// or 4, the normal value. The lookup result is dereferenced directly, so a row for the
        /// level must exist.
        /// </summary>
        public float TeamPowerByDifficulty(int difficulty, int level)
        {
            if(difficulty == 3)
            {
                return BalancingHelper.GetBalancingDataOfTypeAndLevel(m_pigProgressionBalancing, "playerprogression", level, m_logger).PigTeamPowerInsane;
            }
            else if(difficulty == 2)
            {
                return BalancingHelper.GetBalancingDataOfTypeAndLevel(m_pigProgressionBalancing, "playerprogression", level, m_logger).PigTeamPowerHard;
            }
            else
            {
                return BalancingHelper.GetBalancingDataOfTypeAndLevel(m_pigProgressionBalancing, "playerprogression", level, m_logger).PigTeamPowerNormal;
            }
        }

        /// <summary>
        ///     This method calculates the pigdata level to be used
        /// </summary>
        /// <param name="difficultyLevel"></param>
        /// <param name="missionBalancingId"></param>
        /// <param name="player"></param>
        /// <returns>The PigProgression Level to be used for the specified parameters</returns>
        public int CalculateLevelForDifficulty(int difficultyLevel, string missionBalancingId, PlayerSharedGameData player, bool isPvP = false)
        {
            // The hotspot must exist, because its LevelType decides below how the level is
            // derived.
            ScoutTargetHotspotBalancingData hotspot;
            m_scoutTargetHotspotBalancingData.TryGetBalancingData(missionBalancingId, out hotspot);

            int returnLevel;
            // There are four rules. ExactLevel uses the hotspot level as it is. RelativeToPlayer
            // maps the player's level through pig progression. RelativeToProgression adds the
            // hotspot level to the player's progression level, with an optional team-power cap.
            // RelativeToTeamPower looks the level up from a team power. Any other LevelType throws
            // ArgumentOutOfRangeException.
            switch (hotspot.LevelType)
            {
                case RelativeLevelType.ExactLevel:
                    returnLevel = hotspot.Level;
                    break;
                case RelativeLevelType.RelativeToPlayer:
                    PigProgressionBalancingData pigProgression = BalancingHelper.GetBalancingDataOfTypeAndLevel(m_pigProgressionBalancing, "playerprogression", player.GetLevel(m_inventoryService), m_logger);
                    if(pigProgression != null)
                    {
                        returnLevel = pigProgression.PigLevel;
                    }
                    else
                    {
                        // Without a progression row for the player's level, the hotspot level is
                        // used as an offset: hotspot level 2 and player level 10 give 12. The log
                        // names the missing row with a two-digit level, such as
                        // playerprogression_10.
                        m_logger.Log(GetType(), "Unable to find pig progression 'playerprogression_" + player.GetLevel(m_inventoryService).ToString("00") + "'.");
                        returnLevel = hotspot.Level + player.GetLevel(m_inventoryService);
                    }
                    break;
                case RelativeLevelType.RelativeToProgression:
                    returnLevel = hotspot.Level + player.GetProgressionLevel(m_inventoryService);
                    // Only normal difficulty (1) on Story and SideStory missions is capped. The
                    // check compares the normal pig team power at the uncapped level with the
                    // player's team power times the cap factor. With team power 1000 and factor
                    // 1.2 the cap is 1200; if the pigs at that level have 1500, the level is
                    // looked up again for a team power of 1200. If the pigs are weaker than the
                    // cap, the uncapped level stays.
                    if(IsPigTeamPowerCapped(difficultyLevel, hotspot))
                    {
                        float powerCapPercentageIncrease = GetPigPowerCapIncreasePercentage(hotspot);
                        float pigTeamPowerNormal = BalancingHelper.GetBalancingDataOfTypeAndLevel(m_pigProgressionBalancing, "PlayerProgression", returnLevel, m_logger).PigTeamPowerNormal;
                        int playerTeamPower = player.GetTeamPower(m_combatValueProgressionBalancingDataProvider, m_globalGamePlayValues);
                        // Take the lower of the two values: The one calculated by progression
                        // or the one capped by the team power.
                        if (pigTeamPowerNormal > playerTeamPower * powerCapPercentageIncrease)
                        {
                            returnLevel = BalancingHelper.GetLevelByTeamPower(m_pigProgressionBalancing, "PlayerProgression", difficultyLevel, playerTeamPower * powerCapPercentageIncrease);
                        }
                    }
                    break;
                case RelativeLevelType.RelativeToTeamPower:
                    // With no forced team power (zero or negative) and outside PvP, the level
                    // follows the player's progression as in RelativeToProgression, but without
                    // the cap. PvP always uses the player's own team power, even when a forced
                    // power is set. Otherwise the hotspot's ForcedTeamPower is turned into a level
                    // through "StoryProgression" at this difficulty.
                    if(hotspot.ForcedTeamPower <= 0 && !isPvP)
                    {
                        returnLevel = hotspot.Level + player.GetProgressionLevel(m_inventoryService);
                    }
                    else
                    {
                        returnLevel = BalancingHelper.GetLevelByTeamPower(m_pigProgressionBalancing, "StoryProgression", difficultyLevel, isPvP ? player.GetTeamPower(m_combatValueProgressionBalancingDataProvider, m_globalGamePlayValues) : hotspot.ForcedTeamPower);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return returnLevel;
        }

        /// <summary>
        /// True only for difficulty 1 on Story or SideStory hotspots; every other combination
        /// leaves the progression level uncapped.
        /// </summary>
        private bool IsPigTeamPowerCapped(int difficulty, ScoutTargetHotspotBalancingData hotspot)
        {
            return difficulty == 1 && (hotspot.MissionType == MissionTemplateType.Story || hotspot.MissionType == MissionTemplateType.SideStory);
        }

        /// <summary>
        /// Returns 1.0 for Story, and for SideStory 1 plus the global percentage divided by 100; a
        /// value of 25 gives 1.25. A missing global value leaves SideStory at 1.0.
        /// </summary>
        private float GetPigPowerCapIncreasePercentage(ScoutTargetHotspotBalancingData hotspot)
        {
            float powerCapPercentageIncrease = 1.0f;
            if (hotspot.MissionType == MissionTemplateType.SideStory)
            {
                int coopBonus = 0;
                if(m_globalGamePlayValues.TryGetInt("teampowercap_coop_increasepercentage", out coopBonus))
                {
                    powerCapPercentageIncrease += (float)coopBonus / 100.0f;
                }
            }
            return powerCapPercentageIncrease;
        }

        /// <summary>
        /// Prepares a battle and reports it through the callback. The result either has Error and
        /// ErrorText set, or carries the generated wave(s), pre-rolled loot, extra drops and the id
        /// of the hotspot to remove. The order matters: requirements are checked before the zone is
        /// set, waves are generated before the hotspot is removed, and the open requirements are
        /// executed only inside ObservePlayerChanges, after generation has succeeded. The current
        /// zone is already set when a generation error is reported.
        /// </summary>
        public void StartCombat(IServerContext context, string missionBalancingId, int hotspotID, int difficultyLevel, List<int> uniqueFlockerIdList, string coopPartnerId, string combatMapName, string combatTemplate, Action<CombatStartSharedDataObject> callback)
        {
            ScoutTargetHotspotBalancingData scoutMissionBalancing = m_scoutTargetHotspotBalancingData.GetBalancingData(missionBalancingId);
            WaveCombatMapBalancing waveCombatMap = null;

            List<CombatTemplateBalancing> allCombatTemplates = m_combatTemplateBalancing.GetBalancingDataList();

            PlayerSharedGameData inputPlayer = context.Player;
            // Computed once and used for every participant and loot roll. Arena and CoOpLeague
            // pass isPvP true, so RelativeToTeamPower hotspots use the player's own team power.
            int playerLevel = CalculateLevelForDifficulty(difficultyLevel, missionBalancingId, inputPlayer,
                scoutMissionBalancing.MissionType == MissionTemplateType.Arena || scoutMissionBalancing.MissionType == MissionTemplateType.CoOpLeague);

            // Stays -1 when no scout target holds a hotspot with hotspotID and the mission sets no
            // OverrideZone.
            int combatZoneIndex = -1;
            CombatStartSharedDataObject combatStartSharedDataObject = new CombatStartSharedDataObject()
            {
                DifficultyLevel = difficultyLevel,
                FlockerUniqueIds = uniqueFlockerIdList,
                Error = CombatStartError.None,
                MissionBalancingId = missionBalancingId,
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                CollectedChestLoot = new List<LootDropResult>(),
                SocialChanges = new SocialChangesSharedDataObject(),
                DefeatedParticipants = new List<CombatParticipantSharedDataObject>(),
                CombatMapName = combatMapName
            };

            // The open requirements are only checked here; they are executed later, inside
            // ObservePlayerChanges, with the tag "combat_start". The first failing one ends the
            // call with CombatStartRequirementFailed. Its ErrorText is the requirement type, four
            // spaces, its NameId, a space and its value.
            if(scoutMissionBalancing.OpenRequirements != null)
            {
                foreach(Requirement req in scoutMissionBalancing.OpenRequirements)
                {
                    if(!m_requirementService.CheckRequirement(inputPlayer, req))
                    {
                        combatStartSharedDataObject.Error = CombatStartError.CombatStartRequirementFailed;
                        combatStartSharedDataObject.ErrorText = req.RequirementType.ToString() + "    " + req.NameId + " " + req.Value;
                        callback.Invoke(combatStartSharedDataObject);
                        return;
                    }
                }
            }

            ScoutTargetSharedGameData parentScoutTarget = null;
            // The inner loop stops at the first match but the outer loop continues, so if several
            // scout targets held the same hotspot id, the last one would decide the zone and
            // parent.
            foreach (ScoutTargetSharedGameData scoutTarget in inputPlayer.ScoutTargets)
            {
                ScoutTargetSharedGameData tempScoutTarget = scoutTarget;
                for (int i = tempScoutTarget.ScoutTargetHotspots.Count - 1; i >= 0; i--)
                {
                    ScoutTargetHotspotSharedGameData hotspot = tempScoutTarget.ScoutTargetHotspots[i];
                    if (hotspot.Data.UniqueId != hotspotID)
                        continue;

                    combatZoneIndex = hotspot.Data.ZoneIndex;
                    parentScoutTarget = tempScoutTarget;
                    break;
                }
            }

            // A positive OverrideZone replaces the hotspot's zone; zero or less keeps it.
            if(scoutMissionBalancing.OverrideZone > 0)
            {
                combatZoneIndex = scoutMissionBalancing.OverrideZone;
            }

            inputPlayer.SetCurrentZoneAndRegion(combatZoneIndex, m_regionBalancing);

            // Any amount of item_unlock_startup_combat above zero turns on bypass. Quest and event
            // loot are then not collected, pig loot and flocker skill loot are not pre-rolled, and
            // wave maps skip the story loot pass.
            bool bypassSetup = m_inventoryService.GetItemValue(inputPlayer.Inventory, "item_unlock_startup_combat", "") > 0;

            // For each unlocked SpecialCombat perk, only the first PerkParameters entry is used.
            // Its value is parsed as a PerkApplicationType, and its key is appended to
            // AppliedPassivePerks under that type. A value that names no PerkApplicationType makes
            // Enum.Parse throw out of StartCombat.
            List<PerkBalancingData> specialCombat = m_perkBalancing.GetBalancingDataList().Where(p => p.PerkType == PerkType.SpecialCombat).ToList();
            foreach (var perk in specialCombat)
            {
                if (!m_requirementService.CheckGenericRequirements(inputPlayer, perk.UnlockRequirements))
                    continue;

                KeyValuePair<string, string> parameters = new KeyValuePair<string, string>();
                foreach (KeyValuePair<string, string> pair in perk.PerkParameters)
                {
                    parameters = pair;
                    break;
                }
                string value = parameters.Value;
                PerkApplicationType perkApplicationType = (PerkApplicationType)Enum.Parse(typeof(PerkApplicationType), value);
                if (!combatStartSharedDataObject.AppliedPassivePerks.ContainsKey(perkApplicationType))
                {
                    combatStartSharedDataObject.AppliedPassivePerks.Add(perkApplicationType, new List<string>());
                }
                combatStartSharedDataObject.AppliedPassivePerks[perkApplicationType].Add(parameters.Key);
            }

            Dictionary<string, int> eventSpecificEventPointDrops = new Dictionary<string, int>();
            Dictionary<string, int> eventSpecificEventPointDropsByTag = new Dictionary<string, int>();
            Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops = new Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>>();
            // Fills the three dictionaries in place; with bypass on they stay empty.
            // questSpecificLootDrops gets its four keys only when bypass is off, and that is the
            // only case in which participant loot is generated later.
            CollectQuestAndEventDependentLoot(context, inputPlayer, bypassSetup, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag, questSpecificLootDrops);
            
            // PvP-type missions always use a single template wave with difficulty 0 and PvP combat
            // tables; the other mission types may use a wave combat map instead.
            if (scoutMissionBalancing.MissionType == MissionTemplateType.Arena
                || scoutMissionBalancing.MissionType == MissionTemplateType.CoOpLeague)
            {
                CombatStartError error = GeneratePvPBattle(
                    context, allCombatTemplates, inputPlayer, parentScoutTarget, scoutMissionBalancing, combatStartSharedDataObject, playerLevel, 
                    combatZoneIndex, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag, questSpecificLootDrops, bypassSetup);
                if (error != CombatStartError.None)
                {
                    m_logger.Error(GetType(), "Unable to generate pvp battle!");
                    combatStartSharedDataObject.Error = error;
                    combatStartSharedDataObject.ErrorText = "Unable to generate pvp battle!";
                    callback.Invoke(combatStartSharedDataObject);
                    return;
                }
            }
            else
            {
                // Generate Battle (if not provided)
                CombatTemplateBalancing template = GetTemplate(allCombatTemplates, inputPlayer, scoutMissionBalancing.TemplateFilterList, combatTemplate);
                // A non-empty combatTemplate is taken by name; otherwise a template is drawn by
                // weight from the mission's filters. A wave combat map is drawn from the same
                // filters only when no template results.
                if (template == null)
                    waveCombatMap = GetWaveCombatMap(scoutMissionBalancing.TemplateFilterList);
                if (template == null && waveCombatMap == null)
                {
                    m_logger.Error(GetType(), "Unable to find a valid template!");
                    combatStartSharedDataObject.Error = CombatStartError.UnableToGetBattleTemplate;
                    combatStartSharedDataObject.ErrorText = "No valid template found for filters: " + string.Join(", ", scoutMissionBalancing.TemplateFilterList.ToArray());
                    callback.Invoke(combatStartSharedDataObject);
                    return;
                }

                WaveSharedDataObject wave;
                if (waveCombatMap != null)
                {
                    // The first node flagged IsEntranceNode starts the nested wave tree. If no
                    // node is flagged, entranceNode stays null, CreateNestedWaveRecursive returns
                    // null and the caller gets UnableToGenerateWave.
                    combatStartSharedDataObject.WaveCombatMapNameID = waveCombatMap.NameId;
                    WaveCombatMapNodeBalancing entranceNode = null;
                    foreach (WaveCombatMapNodeBalancing node in waveCombatMap.Nodes)
                    {
                        if (!node.IsEntranceNode)
                            continue;

                        entranceNode = node;
                        break;
                    }
                    
                    // For Story missions the per-wave loot pass is deferred through
                    // generateLootAfterwards. Hotspot loot and per-battle quest items are then
                    // rolled once over the pigs of the whole map instead of once per wave, and no
                    // per-template loot is rolled. Other mission types roll loot in every wave.
                    bool evaluatePigDrops = scoutMissionBalancing.MissionType == MissionTemplateType.Story;
                    wave = CreateNestedWaveRecursive(context, entranceNode, inputPlayer, combatStartSharedDataObject.PreRolledLoot, allCombatTemplates, playerLevel, combatZoneIndex, parentScoutTarget, scoutMissionBalancing, difficultyLevel, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag, questSpecificLootDrops, bypassSetup, evaluatePigDrops);
                    if (wave == null)
                    {
                        m_logger.Error(GetType(), "Unable to generate nested wave recursively!");
                        combatStartSharedDataObject.Error = CombatStartError.UnableToGenerateWave;
                        combatStartSharedDataObject.ErrorText = "Unable to generate nested wave recursively for selected wave combat map: " + waveCombatMap.NameId;
                        callback.Invoke(combatStartSharedDataObject);
                        return;
                    }

                    // evaluatePigDrops already implies Story, so this condition reduces to story
                    // missions without bypass.
                    if (evaluatePigDrops && !bypassSetup && scoutMissionBalancing.MissionType == MissionTemplateType.Story)
                    {
                        WaveSharedDataObject currentWave = wave;
                        List<CombatParticipantSharedDataObject> allParticipants = new List<CombatParticipantSharedDataObject>();
                        allParticipants.AddRange(currentWave.Participants);
                        // Only the first follow-up of each wave is followed. If a wave has
                        // follow-ups B and C, pigs are collected from that wave, from B, from B's
                        // first follow-up and so on, but never from C.
                        while (currentWave.FollowUpWaves != null && currentWave.FollowUpWaves.Count > 0)
                        {
                            currentWave = currentWave.FollowUpWaves[0];
                            allParticipants.AddRange(currentWave.Participants);
                        }

                        List<CombatParticipantSharedDataObject> pigParticipants = new List<CombatParticipantSharedDataObject>();
                        Dictionary<string, PigBalancingData> pigBalancingDatas = new Dictionary<string, PigBalancingData>();
                        // Pigs whose NameId has no balancing are left out of the loot pass.
                        // pigBalancingDatas keeps one entry per distinct NameId for grouping pigs
                        // by power when containers are dealt.
                        foreach (CombatParticipantSharedDataObject participant in allParticipants)
                        {
                            if (participant.PartType != ParticipantType.Pig)
                                continue;

                            PigBalancingData pigBalancing = m_pigBalancing.GetBalancingData(participant.NameId);
                            if (pigBalancing == null)
                                continue;

                            pigParticipants.Add(participant);
                            if (!pigBalancingDatas.ContainsKey(pigBalancing.NameId))
                            {
                                pigBalancingDatas.Add(pigBalancing.NameId, pigBalancing);
                            }
                        }

                        // template is null here, so no per-template loot table is rolled for a
                        // wave map.
                        GenerateParticipantsLootTables(context, null, playerLevel,
                            combatStartSharedDataObject.PreRolledLoot, inputPlayer, scoutMissionBalancing,
                            difficultyLevel, pigParticipants, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag, questSpecificLootDrops, pigBalancingDatas);
                    }
                }
                else
                {
                    // Single-template battles pass the difficulty and the bypass flag through, and
                    // generate loot immediately.
                    wave = CreateWaveFromTemplate(context, 
                        template, 
                        playerLevel, 
                        combatStartSharedDataObject.PreRolledLoot, 
                        combatZoneIndex, 
                        inputPlayer, 
                        parentScoutTarget, 
                        scoutMissionBalancing, 
                        difficultyLevel, 
                        eventSpecificEventPointDrops, 
                        eventSpecificEventPointDropsByTag, 
                        questSpecificLootDrops, 
                        bypassSetup,
                        false);
                    if (wave == null)
                    {
                        m_logger.Error(GetType(), "Unable to create wave from template!");
                        combatStartSharedDataObject.Error = CombatStartError.UnableToGenerateWave;
                        combatStartSharedDataObject.ErrorText = "Unable to create wave from template: " + template.NameId;
                        callback.Invoke(combatStartSharedDataObject);
                        return;
                    }

                    // Dialog ids come only from a single template; wave-map and PvP battles leave
                    // them unset.
                    combatStartSharedDataObject.StartDialogId = template.StartDialogId;
                    combatStartSharedDataObject.EndDialogId = template.EndDialogId;
                    combatStartSharedDataObject.LastHitDialogId = template.LastHitDialogId;
                }
                
                combatStartSharedDataObject.Wave = wave;
            }

            // Remove hotspot only after generating result data, else possible pig slots are empty
            foreach (ScoutTargetSharedGameData scoutTarget in inputPlayer.ScoutTargets)
            {
                // Dungeon and CoOpLeague hotspots are never removed at start. For a match in any
                // other scout target, HotspotIdToRemove is set before the PathFindingOnly check.
                // PathFindingOnly hotspots, which are skipped here, are therefore still reported
                // and can be removed later by EndCombat once no waves are left.
                ScoutTargetSharedGameData tempScoutTarget = scoutTarget;
                if (tempScoutTarget.BalancingData.MissionType == MissionTemplateType.Dungeon)
                    continue;

                if (tempScoutTarget.BalancingData.MissionType == MissionTemplateType.CoOpLeague)
                    continue;
                
                for (int i = tempScoutTarget.ScoutTargetHotspots.Count - 1; i >= 0; i--)
                {
                    ScoutTargetHotspotSharedGameData hotspot = tempScoutTarget.ScoutTargetHotspots[i];
                    if (hotspot.Data.UniqueId != hotspotID)
                        continue;

                    combatStartSharedDataObject.HotspotIdToRemove = hotspotID;

                    if (tempScoutTarget.BalancingData.MissionType == MissionTemplateType.PathFindingOnly || hotspot.BalancingData.MissionType == MissionTemplateType.PathFindingOnly)
                        continue;

                    tempScoutTarget.RemoveScoutTargetHotspot(hotspot, m_inventoryService, inputPlayer.Inventory);
                    break;
                }
            }

            // A SideStory battle whose partner id is among the player's accepted friends rolls the
            // co-op friend bonus table, if that global table exists. The result goes into
            // AdditionalDroppedLoot, which EndCombat grants with the rest.
            if(scoutMissionBalancing.MissionType == MissionTemplateType.SideStory)
            {
                if (!string.IsNullOrEmpty(coopPartnerId) && inputPlayer.Data.SocialEnvironment.AcceptedFriendIds.Contains(coopPartnerId))
                {
                    List<LootDropTable> additionalCoopLoot = null;
                    if(m_globalGamePlayValues.TryGetLootTable("coop_battle_friend_bonus", out additionalCoopLoot))
                    {
                        List<LootDropResult> additionalLoot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, additionalCoopLoot, playerLevel, inputPlayer);
                        combatStartSharedDataObject.AdditionalDroppedLoot.AddRange(additionalLoot);
                    }
                }
            }

            // Outside Arena, a hotspot flagged ClanEgg gives a bonus clan egg when the player is
            // in a clan and the clan_perk_egg_bonus requirement with value 1 passes. The rolled
            // loot is kept in BonusClanEgg and granted separately by EndCombat.
            if (scoutMissionBalancing.MissionType != MissionTemplateType.Arena)
            {
                Requirement clanBoostRequirment = new Requirement();
                clanBoostRequirment.RequirementType = RequirementType.IsClanPerkActive;
                clanBoostRequirment.NameId = "clan_perk_egg_bonus";
                clanBoostRequirment.Value = 1;
                if (scoutMissionBalancing.ClanEgg && inputPlayer.SocialEnvironment.IsInClan()
                    && m_requirementService.CheckRequirement(inputPlayer, clanBoostRequirment))
                {
                    List<LootDropTable> additionalClanPerkLootTable = null;
                    if (m_globalGamePlayValues.TryGetLootTable("clan_perk_egg_bonus_loottable", out additionalClanPerkLootTable))
                    {
                        List<LootDropResult> additionalLoot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, additionalClanPerkLootTable, playerLevel, inputPlayer);
                        combatStartSharedDataObject.BonusClanEgg = new List<LootDropResult>();
                        combatStartSharedDataObject.BonusClanEgg.AddRange(additionalLoot);
                    }
                }
            }
            
            EventEnvironmentSharedGameData eventEnvironmentSharedGameData = context.Player.SocialEnvironment.EventEnvironment;
            bool spawnBattleCollectible = false;
            // While an event runs, a battle collectible spawns with the global chance. NextDouble
            // lies in [0, 1), so a chance of 0.3 succeeds for draws below 0.3 and a chance of 1
            // always succeeds.
            if (eventEnvironmentSharedGameData.IsEventRunning(m_eventSetupBalancing, m_timingService, m_inventoryService, context.Player.Inventory))
            {
                float dropChance = 0.5f;

                if(!m_globalGamePlayValues.TryGetFloat("event_collectible_battle_spawn_chance", out dropChance))
                {
                    m_logger.Error(GetType(), "Unable to get the battle collectible spawn chance");
                }

                if (m_random.NextDouble() < dropChance)
                {
                    spawnBattleCollectible = true;
                }
            }

            // Flocker skill loot is pre-rolled into the same dictionary as pig skill loot, so a
            // skill already pre-rolled for a pig is not rolled again.
            if (!bypassSetup)
            {
                GenerateFlockerPreRolledLoot(context, inputPlayer, uniqueFlockerIdList, combatStartSharedDataObject.PreRolledLoot);
            }

            inputPlayer.ObservePlayerChanges(combatStartSharedDataObject.InventoryChanges, combatStartSharedDataObject.QuestChanges, combatStartSharedDataObject.SocialChanges,
                () =>
                {
                    // The collectible is added inside the observed delegate so it is reported with
                    // this start.
                    if (spawnBattleCollectible)
                    {
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_event_collectible_battle", 1, "battlecollectible");
                    }

                    // Any mission id containing "dungeon" counts as entering a dungeon for quests.
                    if (missionBalancingId.Contains("dungeon"))
                    {
                        m_serverLogic.ServerLogicQuests.RegisterServerTrigger(context.Player.QuestLog, new QuestTriggerSetup(TargetType.EnterDungeon, missionBalancingId));
                    }

                    inputPlayer.Data.SelectedFlockers = uniqueFlockerIdList;
                    // The open requirements checked at the start of the method are executed here,
                    // after generation has succeeded, tagged "combat_start".
                    m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, scoutMissionBalancing.OpenRequirements, "combat_start");

                    // Removes every revive token the player holds, using the current amount as the
                    // count.
                    m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_revive_token",
                        m_inventoryService.GetItemValue(inputPlayer.Inventory, "item_revive_token"), new Dictionary<string, string>());

                    m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                    return true;
                }, m_logger);

            callback.Invoke(combatStartSharedDataObject);
        }

        /// <summary>
        /// Pre-rolls loot for the combat skill and the leader skill of each selected flocker, at
        /// that flocker's level. The number of permutations comes from
        /// prerolled_random_loot_permutations, or is 10 when that value is missing. Ids not found
        /// in the inventory are skipped.
        /// </summary>
        private void GenerateFlockerPreRolledLoot(IServerContext context, PlayerSharedGameData player, List<int> uniqueFlockerIds, Dictionary<string, List<LootDropContainer>> preRolledLoot)
        {
            int rollAmountForPrerolledRandomLoot = 0;
            if (!m_globalGamePlayValues.TryGetInt("prerolled_random_loot_permutations", out rollAmountForPrerolledRandomLoot))
            {
                rollAmountForPrerolledRandomLoot = 10;
            }

            foreach (int uniqueFlockerId in uniqueFlockerIds)
            {
                FlockerSharedGameData flockerSharedGameData = FlockerSharedGameData.GetFlockerByUniqueId(player.Inventory, uniqueFlockerId);
                if (flockerSharedGameData == null)
                    continue;
                CreatePreRolledLoot(context, flockerSharedGameData.BalancingData.CombatSkill,
                    preRolledLoot, rollAmountForPrerolledRandomLoot, flockerSharedGameData.Level, player);

                CreatePreRolledLoot(context, flockerSharedGameData.BalancingData.CombatLeaderSkill,
                    preRolledLoot, rollAmountForPrerolledRandomLoot, flockerSharedGameData.Level, player);
            }
        }

        /// <summary>
        /// Builds the single wave of an Arena or CoOpLeague battle from a template drawn by the
        /// mission's filters and stores it in combatStartData.Wave. The difficulty is passed as 0,
        /// which makes GetHotspotLootForDifficulty use the normal table. Returns
        /// UnableToGetBattleTemplate or UnableToGenerateWave on failure, otherwise None.
        /// </summary>
        private CombatStartError GeneratePvPBattle(IServerContext context,
            List<CombatTemplateBalancing> allCombatTemplates, PlayerSharedGameData inputPlayer,
            ScoutTargetSharedGameData hotspotParentScoutTarget,
            ScoutTargetHotspotBalancingData scoutMissionBalancing,
            CombatStartSharedDataObject combatStartData, int participantLevel, int zoneIndex,
            Dictionary<string, int> eventSpecificEventPointDrops, Dictionary<string, int> eventSpecificEventPointDropsByTag,
            Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops, 
            bool dissallowLoot)
        {
            CombatTemplateBalancing template = GetTemplate(allCombatTemplates, inputPlayer, scoutMissionBalancing.TemplateFilterList);
            if (template == null)
            {
                m_logger.Error(GetType(), "Unable to find combat template for pvp battle!");
                return CombatStartError.UnableToGetBattleTemplate;
            }

            combatStartData.Wave = CreateWaveFromTemplate(context, 
                template, 
                participantLevel, 
                combatStartData.PreRolledLoot, 
                zoneIndex, 
                inputPlayer, 
                hotspotParentScoutTarget, 
                scoutMissionBalancing, 
                0, 
                eventSpecificEventPointDrops, 
                eventSpecificEventPointDropsByTag, 
                questSpecificLootDrops, 
                dissallowLoot,
                false);

            if (combatStartData.Wave == null)
            {
                m_logger.Error(GetType(), "Unable to generate wave for pvp battle!");
                return CombatStartError.UnableToGenerateWave;
            }

            return CombatStartError.None;
        }

        /// <summary>
        /// Draws one wave combat map by weight from the maps that share at least one filter with
        /// the mission; maps without filters never qualify. With weights 2 and 3 the total is 5,
        /// and a draw of 0.5 gives 2.5. Subtracting 2 leaves 0.5, still positive; subtracting 3
        /// leaves -2.5, so the second map is returned. Returns null when no map fits.
        /// </summary>
        private WaveCombatMapBalancing GetWaveCombatMap(List<string> scoutTargetFilters)
        {
            List<WaveCombatMapBalancing> fittingWaveCombatMaps = new List<WaveCombatMapBalancing>();

            float totalWeight = 0f;
            foreach (WaveCombatMapBalancing waveCombatMap in m_waveCombatMapBalancing.GetBalancingDataList())
            {
                if (waveCombatMap.Filters == null)
                    continue;

                foreach (string filter in waveCombatMap.Filters)
                {
                    if (!scoutTargetFilters.Contains(filter))
                        continue;

                    fittingWaveCombatMaps.Add(waveCombatMap);
                    totalWeight += waveCombatMap.Weight;
                    break;
                }
            }

            double randoWeight = m_random.NextDouble() * totalWeight;
            foreach (WaveCombatMapBalancing waveCombatMap in fittingWaveCombatMaps)
            {
                randoWeight -= waveCombatMap.Weight;
                if (randoWeight > 0f)
                    continue;

                return waveCombatMap;
            }

            return null;
        }

        /// <summary>
        /// A named template skips filters and requirements entirely. Otherwise a template fits when
        /// one of its EntryFilters is in filters, or filters contains "all", or filters is null,
        /// and the player meets its Requirements; templates without EntryFilters never fit. The
        /// pick is weighted: with weights 1 and 4 and NextDouble 0.3 the roll is 1.5. That leaves
        /// 0.5 after the first template, still non-negative, and -3.5 after the second, which is
        /// returned. Null means nothing fits.
        /// </summary>
        private CombatTemplateBalancing GetTemplate(List<CombatTemplateBalancing> allCombatTemplates, PlayerSharedGameData inputPlayer, List<string> filters, string combatTemplate = "")
        {
            if (!string.IsNullOrEmpty(combatTemplate))
                return m_combatTemplateBalancing.GetBalancingData(combatTemplate);

            List<CombatTemplateBalancing> fittingCombatTemplates = new List<CombatTemplateBalancing>();

            float totalWeight = 0f;
            foreach (CombatTemplateBalancing combatTemplate1 in allCombatTemplates)
            {
                if (combatTemplate1.EntryFilters == null)
                    continue;

                foreach (string filter in combatTemplate1.EntryFilters)
                {
                    if (filters != null && !filters.Contains(filter) && !filters.Contains("all"))
                        continue;

                    // The requirement check sits inside the filter loop, so a template whose
                    // requirements fail is checked again for each of its matching filters and
                    // never added.
                    if (!m_requirementService.CheckGenericRequirements(inputPlayer, combatTemplate1.Requirements))
                        continue;

                    totalWeight += combatTemplate1.Weight;
                    fittingCombatTemplates.Add(combatTemplate1);
                    break;
                }
            }

            double randoWeight = m_random.NextDouble() * totalWeight;
            foreach (CombatTemplateBalancing combatTemplateBalancing in fittingCombatTemplates)
            {
                randoWeight -= combatTemplateBalancing.Weight;
                if (randoWeight >= 0f)
                    continue;

                return combatTemplateBalancing;
            }

            return null;
        }

        /// <summary>
        /// Builds the wave for a map node and then, depth first, the waves of all its follow-up
        /// nodes, stored as FollowUpWaves in node order. A node without a matching template, or any
        /// failing descendant, makes the whole call return null. An inactive node still gets a wave
        /// but is marked PathOnly.
        /// </summary>
        private WaveSharedDataObject CreateNestedWaveRecursive(IServerContext context,
            WaveCombatMapNodeBalancing nodeBalancing, PlayerSharedGameData inputPlayer, 
            Dictionary<string, List<LootDropContainer>> preRolledLoot, List<CombatTemplateBalancing> allTemplates,
            int participantLevel, int zoneIndex, ScoutTargetSharedGameData hotspotParentScoutTarget, 
            ScoutTargetHotspotBalancingData scoutTargetHotspotBalancing, int difficulty,
            Dictionary<string, int> eventSpecificEventPointDrops, Dictionary<string, int> eventSpecificEventPointDropsByTag, 
            Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops,
            bool dissallowLoot, bool generateLootAfterwards)
        {
            if (nodeBalancing == null)
            {
                m_logger.Error(GetType(), "Invalid node balancing!");
                return null;
            }

            // Missing filters only produce a warning; GetTemplate then treats the null filter list
            // as matching any template that has entry filters.
            if(nodeBalancing.CombatFilters == null)
            {
                m_logger.Warn("The Node has no combat filters set");
            }
            CombatTemplateBalancing template = GetTemplate(allTemplates, inputPlayer, nodeBalancing.CombatFilters);
            if (template == null)
            {
                m_logger.Error(GetType(), "Unable to find combat template for filters: " + string.Join(", ", nodeBalancing.CombatFilters.ToArray()));
                return null;
            }

            WaveSharedDataObject wave = CreateWaveFromTemplate(context, template, participantLevel, preRolledLoot, zoneIndex, inputPlayer, hotspotParentScoutTarget, scoutTargetHotspotBalancing, difficulty, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag, questSpecificLootDrops, dissallowLoot, generateLootAfterwards);
            wave.WaveCombatMapNodeID = nodeBalancing.UID;
            wave.PathOnly = !nodeBalancing.IsActive;
            if (nodeBalancing.FollowUpNodes != null && nodeBalancing.FollowUpNodes.Count > 0)
            {
                foreach (WaveCombatMapNodeBalancing followingNode in nodeBalancing.FollowUpNodes)
                {
                    WaveSharedDataObject nestedWave = CreateNestedWaveRecursive(context, followingNode, inputPlayer, preRolledLoot, allTemplates, participantLevel, zoneIndex, hotspotParentScoutTarget, scoutTargetHotspotBalancing, difficulty, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag, questSpecificLootDrops, dissallowLoot, generateLootAfterwards);
                    if (nestedWave == null)
                    {
                        m_logger.Error(GetType(), "Unable to create nested wave!");
                        return null;
                    }
                    wave.FollowUpWaves.Add(nestedWave);
                }
            }
            return wave;
        }

        /// <summary>
        /// Builds one wave. Fixed participants are copied at participantLevel, and each fixed pig's
        /// power is subtracted from the template's WavePower. Entries whose NameId contains
        /// "random" in any case become random pig or prop slots, and FillRandomSlots spends the
        /// remaining power on rolled pigs. With WavePower 100 and fixed pigs of power 30 and 20, 50
        /// is left for random slots. Loot is then generated unless it is disallowed, there are no
        /// pigs, or the caller generates it afterwards.
        /// </summary>
        private WaveSharedDataObject CreateWaveFromTemplate(IServerContext context, CombatTemplateBalancing template, int participantLevel, Dictionary<string, List<LootDropContainer>> preRolledLoot, int zoneIndex, PlayerSharedGameData player, ScoutTargetSharedGameData hotSpotParentScoutTarget, ScoutTargetHotspotBalancingData hotspot, int difficulty, Dictionary<string, int> eventSpecificEventPointDrops, Dictionary<string, int> eventSpecificEventPointDropsByTag, Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops, bool dissallowLoot, bool generateLootAfterwards)
        {
            if (template == null)
            {
                m_logger.Error("template is null");
                return null;
            }

            WaveSharedDataObject wave = new WaveSharedDataObject
            {
                Participants = new List<CombatParticipantSharedDataObject>(),
                TemplateNameID = template.NameId,
                FollowUpWaves = new List<WaveSharedDataObject>(),
                Requirements = template.Requirements,
                EntryFilters = template.EntryFilters,
                WaveType = template.WaveType
            };

            int wavePower = template.WavePower;

            List<CombatParticipantBalancingEntry> allRandomSlots = new List<CombatParticipantBalancingEntry>();
            List<CombatParticipantBalancingEntry> allRandomProps = new List<CombatParticipantBalancingEntry>();

            if (template.CombatParticipants != null)
            {
                foreach (CombatParticipantBalancingEntry participantBalancingEntry in template.CombatParticipants)
                {
                    // Random entries of a type other than Pig or Prop produce no participant.
                    if (participantBalancingEntry.NameId.ToLower().Contains("random"))
                    {
                        switch (participantBalancingEntry.ParticipantType)
                        {
                            case ParticipantType.Pig:
                                allRandomSlots.Add(participantBalancingEntry);
                                break;
                            case ParticipantType.Prop:
                                allRandomProps.Add(participantBalancingEntry);
                                break;
                        }
                    }
                    else
                    {
                        CombatParticipantSharedDataObject participant = new CombatParticipantSharedDataObject
                        {
                            NameId = participantBalancingEntry.NameId,
                            PartType = participantBalancingEntry.ParticipantType,
                            Position = participantBalancingEntry.Position,
                            Rotation = participantBalancingEntry.Rotation,
                            OptionalParameter = participantBalancingEntry.OptionalParameter
                        };
                        wave.Participants.Add(participant);

                        participant.Level = participantLevel;

                        // Only pigs reduce the wave power; props and other fixed participants cost
                        // nothing.
                        if (participantBalancingEntry.ParticipantType != ParticipantType.Pig)
                            continue;

                        PigBalancingData pig = m_pigBalancing.GetBalancingData(participantBalancingEntry.NameId);
                        if (pig != null)
                        {
                            // A fixed pig without balancing still appears in the wave but consumes
                            // no power.
                            wavePower -= pig.Power;
                        }
                        else
                        {
                            m_logger.Error(GetType(), "Unable to find pig balancing for NameId " + participantBalancingEntry.NameId);
                        }
                    }
                }
            }
            
            FillRandomSlots(context, allRandomSlots, allRandomProps, wavePower, ref wave, zoneIndex, participantLevel, player, hotSpotParentScoutTarget, hotspot, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag, questSpecificLootDrops);

            if (wave.Participants != null)
            {
                //Filter out all pigs from the other participants
                List<CombatParticipantSharedDataObject> pigParticipants = new List<CombatParticipantSharedDataObject>();
                Dictionary<string, PigBalancingData> pigBalancingDatas = new Dictionary<string, PigBalancingData>();
                // Only pigs with balancing take part in loot. pigBalancingDatas holds one entry
                // per NameId and is used to group pigs by power for the container distribution.
                foreach (CombatParticipantSharedDataObject participant in wave.Participants)
                {
                    if (participant.PartType != ParticipantType.Pig)
                        continue;

                    PigBalancingData pigBalancing = m_pigBalancing.GetBalancingData(participant.NameId);
                    if (pigBalancing == null)
                        continue;

                    pigParticipants.Add(participant);
                    if (!pigBalancingDatas.ContainsKey(pigBalancing.NameId))
                    {
                        pigBalancingDatas.Add(pigBalancing.NameId, pigBalancing);
                    }
                }

                // Story wave maps pass generateLootAfterwards true, which skips this per-wave pass
                // so StartCombat can run a single pass over the whole map.
                if (!dissallowLoot && pigParticipants.Count > 0 && !generateLootAfterwards)
                {
                    GenerateParticipantsLootTables(context, template, participantLevel, preRolledLoot, player, hotspot, difficulty, pigParticipants, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag, questSpecificLootDrops, pigBalancingDatas);
                }
            }

            return wave;
        }

        /// <summary>
        /// While the player's event is Running or JoinedRunning, each EventKillPig entry maps a pig
        /// NameId, and each EventKillPigWithTag entry maps a tag, to the event points a defeated
        /// pig carries. A later entry with the same key replaces the earlier amount. Both parts are
        /// gated on loot being allowed, so with dissallowLoot true all three dictionaries stay
        /// empty and questSpecificLootDrops gets no keys.
        /// </summary>
        private void CollectQuestAndEventDependentLoot(IServerContext context, PlayerSharedGameData player, bool dissallowLoot, Dictionary<string, int> eventSpecificEventPointDrops, Dictionary<string, int> eventSpecificEventPointDropsByTag, Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops)
        {
            EventStateSetup eventStateSetup = player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupBalancing, m_eventBalancing, m_inventoryService, player.Inventory, m_timingService, m_logger);
            if (!dissallowLoot && (eventStateSetup.m_EventState == EventState.JoinedRunning || eventStateSetup.m_EventState == EventState.Running))
            {
                EventBalancingData preStoryDataForEvent = null;
                preStoryDataForEvent = eventStateSetup.m_EventBalanicng;

                foreach (EventSpawnLootDropTable table in preStoryDataForEvent.EventSpawnLootDropTables)
                {
                    switch (table.SpawnObjectType)
                    {
                        case EventSpawnObjectType.EventKillPig:
                            eventSpecificEventPointDrops[table.NameId] = table.Amount;
                            break;
                        case EventSpawnObjectType.EventKillPigWithTag:
                            eventSpecificEventPointDropsByTag[table.NameId] = table.Amount;
                            break;
                    }
                }
            }

            if(!dissallowLoot)
            {
                AddQuestDependentLoot(context, questSpecificLootDrops);
            }
        }

        /// <summary>
        /// Rolls all loot carried by the given pigs: boss pigs' own tables, pre-rolled skill loot,
        /// event points, quest items, per-battle quest drops, hotspot loot and per-template loot.
        /// Hotspot loot is split in two: coach-chest containers go to the strongest pigs, rarest
        /// first, and every other drop goes to a random pig. questSpecificLootDrops must hold the
        /// HotspotUniqueQuestDrop, QuestKillPig and QuestKillPigWithTag keys, which
        /// AddQuestDependentLoot adds whenever loot is allowed.
        /// </summary>
        private void GenerateParticipantsLootTables(IServerContext context, CombatTemplateBalancing template, int participantLevel, Dictionary<string, List<LootDropContainer>> preRolledLoot, PlayerSharedGameData player, ScoutTargetHotspotBalancingData hotspot, int difficulty, List<CombatParticipantSharedDataObject> pigParticipants, Dictionary<string, int> eventSpecificEventPointDrops, Dictionary<string, int> eventSpecificEventPointDropsByTag, Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops, Dictionary<string, PigBalancingData> pigBalancingDatas)
        {
            int rollAmountForPrerolledRandomLoot;
            if(!m_globalGamePlayValues.TryGetInt("prerolled_random_loot_permutations", out rollAmountForPrerolledRandomLoot))
            {
                rollAmountForPrerolledRandomLoot = 10;
            }

            // Hotspot quest drops that match the player's region are worked out once here.
            // AddQuestItemsToPigDrops then rolls them again for every pig in the loop below.
            List<List<LootDropTable>> additionalQuestSpecificLootDrops = GetAdditionalQuestSpecificLootDrops(player, questSpecificLootDrops[QuestSpawnObjectType.HotspotUniqueQuestDrop]);
            QuestDependentLootAdjustments uniqueQuestSpecificLootDrop = null;
            // One unique quest adjustment is chosen at random among those that match any pig in
            // this pass. AddQuestItemsToPigDrops skips every other unique adjustment, so of the
            // matching unique ones only the chosen adjustment yields loot, on each pig its filter
            // matches.
            List<QuestDependentLootAdjustments> uniqueQuestDependentLootAdjustements = GetUniqueQuestDependentLootAdjustements(pigParticipants, questSpecificLootDrops[QuestSpawnObjectType.QuestKillPig], questSpecificLootDrops[QuestSpawnObjectType.QuestKillPigWithTag]);
            if (uniqueQuestDependentLootAdjustements.Count > 0)
            {
                uniqueQuestSpecificLootDrop = uniqueQuestDependentLootAdjustements[m_random.Next(0, uniqueQuestDependentLootAdjustements.Count)];
            }

            foreach (CombatParticipantSharedDataObject pigParticipant in pigParticipants)
            {
                PigBalancingData pig = m_pigBalancing.GetBalancingData(pigParticipant.NameId);

                //Only BOSS pigs are dropping their own loot tables
                if(pig.SpawnType == PigTypeEnum.BossPig)
                {
                    // Assignment replaces any Loot list the boss had before. Event points, quest
                    // items and hotspot drops are appended to it afterwards.
                    pigParticipant.Loot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                            pig.LootTables, pigParticipant.Level, player);
                }

                // Skill loot is keyed by skill name in preRolledLoot. It is rolled only for the
                // first pig or flocker with that skill, at that participant's level.
                CreatePreRolledLoot(context, pig.ActiveSkill, preRolledLoot, rollAmountForPrerolledRandomLoot, pigParticipant.Level, player);

                foreach (string passiveSkill in pig.PassiveSkill)
                {
                    CreatePreRolledLoot(context, passiveSkill, preRolledLoot, rollAmountForPrerolledRandomLoot, pigParticipant.Level, player);
                }

                AddEventPointsToPigDrops(pig, pigParticipant, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag);
                AddQuestItemsToPigDrops(context, player, questSpecificLootDrops[QuestSpawnObjectType.QuestKillPig], questSpecificLootDrops[QuestSpawnObjectType.QuestKillPigWithTag], uniqueQuestSpecificLootDrop, additionalQuestSpecificLootDrops, pigParticipant, pig);
            }

            // Per-battle quest items are spread once over all pigs of this pass, after the per-pig
            // drops.
            AddQuestItemPerBattleLootDrops(context, player, pigParticipants, questSpecificLootDrops);


            // Hotspot and per-template loot are rolled at participantLevel, not at each pig's own
            // level.
            List<LootDropResult> hotspotLoot = GenerateHotspotLoot(context, participantLevel, difficulty, hotspot, player);
            if (template != null
            && template.PerTemplateLootTable != null
            && template.PerTemplateLootTable.Count > 0)
            {
                hotspotLoot.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, template.PerTemplateLootTable, participantLevel, player));
            }

            List<LootDropResult> otherContainer = new List<LootDropResult>();
            Dictionary<string, ContainerItemBalancingData> containerBalancingDatas = new Dictionary<string, ContainerItemBalancingData>();

            // Walking backwards lets RemoveAt take coach chests out of hotspotLoot without
            // skipping the next item. otherContainer therefore holds them in reverse order until
            // it is sorted by rarity below.
            for (int iLoot = hotspotLoot.Count - 1; iLoot >= 0; --iLoot)
            {
                // Only items whose balancing is a ContainerItemBalancingData of type Coachchest
                // are pulled out; everything else stays for random distribution.
                ContainerItemBalancingData containerBalancingData = m_itemBalancingDataProvider.GetBalancingData(hotspotLoot[iLoot].NameId) as ContainerItemBalancingData;
                if (containerBalancingData == null || 
                    containerBalancingData.ContainerType != ContainerType.Coachchest)
                    continue;

                otherContainer.Add(hotspotLoot[iLoot]);

                if (!containerBalancingDatas.ContainsKey(containerBalancingData.NameId))
                {
                    containerBalancingDatas.Add(containerBalancingData.NameId, containerBalancingData);
                }

                hotspotLoot.RemoveAt(iLoot);
            }

            // Each remaining drop goes to a uniformly random pig, so one pig may collect several.
            for (int iLoot = 0; iLoot < hotspotLoot.Count; ++iLoot)
            {
                int pigIndex = m_random.Next(0, pigParticipants.Count);
                pigParticipants[pigIndex].Loot.Add(hotspotLoot[iLoot]);
            }

            if (otherContainer.Count > 0)
            {
                // Groups pigs by the Power in their balancing and orders the distinct powers from
                // highest to lowest. Pigs of power 30, 10 and 30 give the order 30, 10, with two
                // pigs in the 30 group.
                List<int> powerOfPigs = new List<int>();
                Dictionary<int, List<CombatParticipantSharedDataObject>> partipantsWithSamePower = new Dictionary<int, List<CombatParticipantSharedDataObject>>();
                foreach(CombatParticipantSharedDataObject participant in pigParticipants)
                {
                    if (powerOfPigs.Contains(pigBalancingDatas[participant.NameId].Power))
                    {
                        partipantsWithSamePower[pigBalancingDatas[participant.NameId].Power].Add(participant);
                    }
                    else
                    {
                        powerOfPigs.Add(pigBalancingDatas[participant.NameId].Power);
                        partipantsWithSamePower.Add(pigBalancingDatas[participant.NameId].Power, new List<CombatParticipantSharedDataObject>() { participant });
                    }
                }
                powerOfPigs.Sort();
                powerOfPigs.Reverse();

                List<CombatParticipantSharedDataObject> pigsWithHighestPower = partipantsWithSamePower[powerOfPigs[0]];
                pigsWithHighestPower.Sort((pig1, pig2) =>
                    {
                        return m_random.Next(-1,2);
                    });

                // Containers are ordered by descending Rarity so the rarest is dealt first.
                otherContainer.Sort((stack1, stack2) =>
                    {
                        return -containerBalancingDatas[stack1.NameId].Rarity.CompareTo(containerBalancingDatas[stack2.NameId].Rarity);
                    });

                // Containers are dealt round-robin: through every pig of the highest-power group,
                // then the next group, then back to the highest. With two pigs of power 30, one of
                // power 10 and four containers, the rarest two go to the power-30 pigs, the third
                // to the power-10 pig and the fourth to a power-30 pig again.
                int powerIndex = 0;
                int pigWithHighestPowerIndex = 0;
                for (int iOtherContainer = 0; iOtherContainer < otherContainer.Count; ++iOtherContainer)
                {
                    partipantsWithSamePower[powerOfPigs[powerIndex]][pigWithHighestPowerIndex].Loot.Add(otherContainer[iOtherContainer]);
                    ++pigWithHighestPowerIndex;
                    if (pigWithHighestPowerIndex >= partipantsWithSamePower[powerOfPigs[powerIndex]].Count)
                    {
                        pigWithHighestPowerIndex = 0;
                        ++powerIndex;
                        if(powerIndex >= powerOfPigs.Count)
                        {
                            powerIndex = 0;
                        }
                        List<CombatParticipantSharedDataObject> nextParticipants = partipantsWithSamePower[powerOfPigs[powerIndex]];
                        nextParticipants.Sort((pig1, pig2) =>
                            {
                                return m_random.Next(-1, 2);
                            });
                    }
                }
            }
        }

        /// <summary>
        /// For each QuestItemPerBattle adjustment, FilterId is read as a drop count (1 if it is not
        /// a number). That many single rolls of its loot table are dealt round-robin over a
        /// shuffled copy of the pigs. With a count of 3 and two pigs, the first shuffled pig gets
        /// two rolls and the second gets one. Nothing drops when there are no pigs or the key is
        /// absent.
        /// </summary>
        private void AddQuestItemPerBattleLootDrops(IServerContext context, PlayerSharedGameData player, List<CombatParticipantSharedDataObject> pigParticipants, Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops)
        {
            List<QuestDependentLootAdjustments> perBattleQuestSpecificLootDrops = null;
            if (questSpecificLootDrops.TryGetValue(QuestSpawnObjectType.QuestItemPerBattle, out perBattleQuestSpecificLootDrops))
            {
                if(pigParticipants.Count > 0)
                {
                    foreach (QuestDependentLootAdjustments questDependentLootAdjustment in perBattleQuestSpecificLootDrops)
                    {
                        List<CombatParticipantSharedDataObject> shuffeledPigParticipants = new List<CombatParticipantSharedDataObject>(pigParticipants);
                        ShuffleList<CombatParticipantSharedDataObject>(shuffeledPigParticipants);
                        int dropAmount = 1;
                        if (!int.TryParse(questDependentLootAdjustment.FilterId, out dropAmount))
                        {
                            dropAmount = 1;
                        }
                        while (dropAmount > 0)
                        {
                            for (int i = 0; i < shuffeledPigParticipants.Count && dropAmount > 0; ++i)
                            {
                                CombatParticipantSharedDataObject randomPig = shuffeledPigParticipants[i];
                                randomPig.Loot.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                                    new List<LootDropTable>() { new LootDropTable() { NameId = questDependentLootAdjustment.LootTableId, Amount = 1 } }, randomPig.Level, player));
                                --dropAmount;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shuffles in place with Fisher-Yates. From the last index down to 1, each element is
        /// swapped with a random index at or below it, drawn from m_random. Lists with zero or one
        /// element stay as they are.
        /// </summary>
        private void ShuffleList<T>(IList<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = m_random.Next(0, n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        /// <summary>
        /// Creates the four QuestSpawnObjectType keys with empty lists, then adds every loot
        /// adjustment of tasks whose status is Progressing. Adjustments of other spawn types are
        /// ignored here; FillRandomSlots reads QuestCombatTable entries separately. Because the
        /// keys are added with Add, the dictionary must not already contain them.
        /// </summary>
        private static void AddQuestDependentLoot(IServerContext context, Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops)
        {
            questSpecificLootDrops.Add(QuestSpawnObjectType.HotspotUniqueQuestDrop, new List<QuestDependentLootAdjustments>());
            questSpecificLootDrops.Add(QuestSpawnObjectType.QuestKillPig, new List<QuestDependentLootAdjustments>());
            questSpecificLootDrops.Add(QuestSpawnObjectType.QuestKillPigWithTag, new List<QuestDependentLootAdjustments>());
            questSpecificLootDrops.Add(QuestSpawnObjectType.QuestItemPerBattle, new List<QuestDependentLootAdjustments>());
            for (int i = 0; i < context.Player.QuestLog.Quests.Count; ++i)
            {
                for (int j = 0; j < context.Player.QuestLog.Quests[i].Tasks.Count; ++j)
                {
                    TaskSharedGameData task = context.Player.QuestLog.Quests[i].Tasks[j];
                    if (task.BalancingData.QuestDependentLootAdjustments != null
                        && task.BalancingData.QuestDependentLootAdjustments.Count > 0
                        && task.Data.Status == TaskDoneState.Progressing)
                    {
                        foreach (QuestDependentLootAdjustments questDependentLootAdjustment in task.BalancingData.QuestDependentLootAdjustments)
                        {
                            if (!questSpecificLootDrops.ContainsKey(questDependentLootAdjustment.SpawnObjectType))
                                continue;
                            questSpecificLootDrops[questDependentLootAdjustment.SpawnObjectType].Add(questDependentLootAdjustment);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filters the hotspot quest drops against the player's RegionIndex as text. Each matching
        /// non-unique adjustment becomes its own one-table list with Amount 1. Among matching
        /// adjustments whose IsUnique is "true" in any case, one is picked at random and added as a
        /// single extra list. Two non-unique and three unique matches give three lists.
        /// </summary>
        private List<List<LootDropTable>> GetAdditionalQuestSpecificLootDrops(PlayerSharedGameData player, List<QuestDependentLootAdjustments> questSpecificLootDrops)
        {
            List<List<LootDropTable>> additionalLootDrops = new List<List<LootDropTable>>();
            List<QuestDependentLootAdjustments> lootTablesWithUniqueFilter = new List<QuestDependentLootAdjustments>();

            foreach (QuestDependentLootAdjustments questDependentLootAdjustment in questSpecificLootDrops)
            {
                if(m_questService.IsFilterSuccesful(player.RegionIndex.ToString(), questDependentLootAdjustment.FileRule, questDependentLootAdjustment.FilterId))
                {
                    if(!string.IsNullOrEmpty(questDependentLootAdjustment.IsUnique)
                        && questDependentLootAdjustment.IsUnique.ToLower() == "true")
                    {
                        lootTablesWithUniqueFilter.Add(questDependentLootAdjustment);
                    }
                    else
                    {
                        additionalLootDrops.Add(new List<LootDropTable>() { new LootDropTable() { NameId = questDependentLootAdjustment.LootTableId, Amount = 1 } });
                    }
                }
            }

            if (lootTablesWithUniqueFilter.Count > 0)
            {
                Random rand = new Random();
                additionalLootDrops.Add(new List<LootDropTable>() { new LootDropTable() { NameId = lootTablesWithUniqueFilter[rand.Next(0, lootTablesWithUniqueFilter.Count)].LootTableId, Amount = 1 } });
            }

            return additionalLootDrops;
        }

        /// <summary>
        /// Difficulty 2 uses the hard table and anything above 2 the insane table, each only if it
        /// is set; otherwise the normal table is used, or null if there is none. Difficulty 3 on a
        /// hotspot without an insane table falls back to normal, not hard. Difficulty 0 or 1 always
        /// reads normal.
        /// </summary>
        public List<LootDropTable> GetHotspotLootForDifficulty(int difficulty, ScoutTargetHotspotBalancingData hotspot)
        {
            if (difficulty == 2
                    && hotspot.LootTableHard != null)
            {
                return hotspot.LootTableHard;
            }
            else if (difficulty > 2
                    && hotspot.LootTableInsane != null)
            {
                return hotspot.LootTableInsane;
            }
            else if (hotspot.LootTableNormal != null)
            {
                return hotspot.LootTableNormal;
            }

            return null;
        }

        /// <summary>
        /// Rolls the table chosen for the difficulty at participantLevel. Without any table it
        /// returns an empty list, so callers can append to the result.
        /// </summary>
        public List<LootDropResult> GenerateHotspotLoot(IServerContext context, int participantLevel, int difficulty, ScoutTargetHotspotBalancingData hotspot, PlayerSharedGameData player)
        {
            List<LootDropResult> hotspotLoot = new List<LootDropResult>();

            List<LootDropTable> lootTable = GetHotspotLootForDifficulty(difficulty, hotspot);
            if (lootTable != null)
            {
                hotspotLoot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, lootTable, participantLevel, player);
            }

            return hotspotLoot;
        }

        /// <summary>
        /// Adds event score drops for a pig: one for its NameId if that is listed, and one more for
        /// each of its tags that is listed. A pig listed by id for 10 points that carries one
        /// listed tag worth 5 gets two drops, 10 and 5. The amounts are not summed into a single
        /// entry.
        /// </summary>
        private void AddEventPointsToPigDrops(PigBalancingData pigBalancing, CombatParticipantSharedDataObject participantData, Dictionary<string, int> eventSpecificEventPointDrops, Dictionary<string, int> eventSpecificEventPointDropsByTag)
        {
            int amount = 0;
            if (eventSpecificEventPointDrops.TryGetValue(pigBalancing.NameId, out amount))
            {
                participantData.Loot.Add(new LootDropResult() { NameId = "item_points_eventscore", Value = amount });
            }

            foreach (string tag in pigBalancing.Tags)
            {
                if (eventSpecificEventPointDropsByTag.TryGetValue(tag, out amount))
                {
                    participantData.Loot.Add(new LootDropResult() { NameId = "item_points_eventscore", Value = amount });
                }
            }
        }

        /// <summary>
        /// Pre-rolls the loot a skill can drop in combat, keyed by skill name. An empty skill, a
        /// skill already in the dictionary or a skill without balancing adds nothing. Only the
        /// first parameter whose key starts with "droploot:" in any case is used. Its key without
        /// that prefix, lower-cased, names the loot table, and its value is the amount (1 if not a
        /// number). "DropLoot:Chest_A" = "2" with 10 permutations adds ten containers, each one
        /// roll of "chest_a" with amount 2.
        /// </summary>
        private void CreatePreRolledLoot(IServerContext context, string skill, Dictionary<string, List<LootDropContainer>> preRolledLoot, int rollAmountForPrerolledRandomLoot, int level, PlayerSharedGameData player)
        {
            if (string.IsNullOrEmpty(skill))
                return;

            if (preRolledLoot.ContainsKey(skill))
                return;

            CombatSkillBalancingData combatSkillBalancing = m_combatSkillBalancingDataProvider.GetBalancingData(skill);
            if (combatSkillBalancing == null)
            {
                m_logger.Error(GetType(), "Unable to get balancing for combat skill " + skill);
                return;
            }

            List<LootDropContainer> preRolledLootContainer = new List<LootDropContainer>();
            foreach (KeyValuePair<string, string> pair in combatSkillBalancing.Parameters)
            {
                // Null values are logged and skipped before the prefix test, so they never count
                // as the first drop parameter.
                if(pair.Value == null)
                {
                    m_logger.Error("skill parameters are null");
                    continue;
                }

                if (!pair.Key.ToLower().StartsWith("droploot:"))
                    continue;

                string lootTable = pair.Key.ToLower().Replace("droploot:", "");
                int dropCount = 1;
                if (!int.TryParse(pair.Value, out dropCount))
                    dropCount = 1;

                for (int i = 0; i < rollAmountForPrerolledRandomLoot; ++i)
                {
                    preRolledLootContainer.Add(new LootDropContainer()
                    {
                        Content = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                            new List<LootDropTable>() { new LootDropTable { NameId = lootTable, Amount = dropCount } }, level, player)
                    });
                }
                break;
            }

            // A skill with no drop parameter adds no key, so the next participant with that skill
            // looks it up and checks it again.
            if (preRolledLootContainer.Count > 0)
            {
                preRolledLoot.Add(skill, preRolledLootContainer);
            }
        }

        /// <summary>
        /// Fills the wave's random pig slots from pig combat tables chosen by mission type, then
        /// its random prop slots. Each GenerateRandomPigsByCombatTables call uses up slots from
        /// randomSlotList and returns the power still left, which the next call receives. Earlier
        /// table groups therefore get first pick: event or quest-boss tables, then the hotspot's
        /// default type, then Random. Mission types not handled in the switch get no random pigs.
        /// </summary>
        private void FillRandomSlots(IServerContext context, List<CombatParticipantBalancingEntry> randomSlotList, List<CombatParticipantBalancingEntry> randomPropList, int wavePower, ref WaveSharedDataObject wave, int zoneIndex, int participantLevel, PlayerSharedGameData player, ScoutTargetSharedGameData parentScoutTarget, ScoutTargetHotspotBalancingData hotspot, Dictionary<string, int> eventSpecificEventPointDrops, Dictionary<string, int> eventSpecificEventPointDropsByTag, Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops)
        {
            // Pigs that spawn in events
            EventStateSetup eventStateSetup = player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupBalancing, m_eventBalancing, m_inventoryService, player.Inventory, m_timingService, m_logger);
            List<string> eventBonusPigList = new List<string>();
            // Event tags come from the EventCombatTable entries of a running event and pick
            // EventBased combat tables by tag.
            if (eventStateSetup.m_EventState == EventState.JoinedRunning || eventStateSetup.m_EventState == EventState.Running)
            {
                EventBalancingData preStoryDataForEvent = null;
                preStoryDataForEvent = eventStateSetup.m_EventBalanicng;

                foreach (EventSpawnLootDropTable table in preStoryDataForEvent.EventSpawnLootDropTables)
                {
                    switch (table.SpawnObjectType)
                    {
                        case EventSpawnObjectType.EventCombatTable:
                            eventBonusPigList.Add(table.NameId);
                            break;
                    }
                }
            }

            // Pigs for boss quests
            List<string> pigQuestBossList = new List<string>();
            // Quest-boss tags are the LootTableIds of QuestCombatTable adjustments on tasks whose
            // TriggersDone differs from TargetAmount; Launch quests are skipped. Unlike
            // AddQuestDependentLoot, this does not look at the task status.
            for (int i = 0; i < context.Player.QuestLog.Quests.Count; ++i)
            {
                if (context.Player.QuestLog.Quests[i].BalancingData.QuestType == QuestType.Launch)
                {
                    continue;
                }

                for (int j = 0; j < context.Player.QuestLog.Quests[i].Tasks.Count; ++j)
                {
                    TaskSharedGameData task = context.Player.QuestLog.Quests[i].Tasks[j];
                    if (task.BalancingData.QuestDependentLootAdjustments != null
                        && task.BalancingData.QuestDependentLootAdjustments.Count > 0
                        && task.Data.TriggersDone != task.BalancingData.TargetAmount)
                    {
                        foreach (QuestDependentLootAdjustments questNode in task.BalancingData.QuestDependentLootAdjustments)
                        {
                            switch (questNode.SpawnObjectType)
                            {
                                case QuestSpawnObjectType.QuestCombatTable:
                                    pigQuestBossList.Add(questNode.LootTableId);
                                    break;
                            }
                        }
                    }
                }
            }
            
            List<PigCombatTableBalancingData> randomSlotCombatTables = new List<PigCombatTableBalancingData>();
            switch (hotspot.MissionType)
            {
                case MissionTemplateType.Story:
                case MissionTemplateType.SideStory:

                    // Event tables are used only when the hotspot belongs to an Event scout target
                    // and the event supplies tags; otherwise quest-boss tables are tried. Either
                    // draw shares the remaining power and slots with the rolls that follow.
                    if (parentScoutTarget != null
                        && parentScoutTarget.BalancingData.MissionType == MissionTemplateType.Event
                        && eventBonusPigList.Count > 0)
                    {
                        randomSlotCombatTables.AddRange(FilterByContainedTags(eventBonusPigList, m_pigCombatTablesByType[CombatTableType.EventBased]));
                        wavePower = GenerateRandomPigsByCombatTables(context, randomSlotList, wavePower, wave, participantLevel, player, randomSlotCombatTables);
                    }
                    else if(pigQuestBossList.Count > 0)
                    {
                        wavePower = GenerateRandomPigsByCombatTables(context, randomSlotList, wavePower, wave, participantLevel, player, FilterByContainedTags(pigQuestBossList, m_pigCombatTablesByType[CombatTableType.QuestBased]));
                    }

                    // A non-Random default type is filtered by the quest-boss tags, so it adds
                    // pigs only when a quest-boss tag matches one of its tables. With no quest
                    // bosses the filtered list is empty and nothing is rolled.
                    if (hotspot.DefaultCombatTableType != CombatTableType.Random)
                    {
                        wavePower = GenerateRandomPigsByCombatTables(context, randomSlotList, wavePower, wave, participantLevel, player, FilterByContainedTags(pigQuestBossList, m_pigCombatTablesByType[hotspot.DefaultCombatTableType]));
                    }
                    randomSlotCombatTables = m_pigCombatTablesByType[CombatTableType.Random];
                    wavePower = GenerateRandomPigsByCombatTables(context, randomSlotList, wavePower, wave, participantLevel, player, randomSlotCombatTables);
                    break;
                // Dungeons roll Dungeon tables first and fill whatever is left from Random tables.
                case MissionTemplateType.Dungeon:
                    wavePower = GenerateRandomPigsByCombatTables(context, randomSlotList, wavePower, wave, participantLevel, player, m_pigCombatTablesByType[CombatTableType.Dungeon]);

                    randomSlotCombatTables = m_pigCombatTablesByType[CombatTableType.Random];
                    wavePower = GenerateRandomPigsByCombatTables(context, randomSlotList, wavePower, wave, participantLevel, player, randomSlotCombatTables);

                    break;
                // PvP missions use only PvP tables, so any slots those tables cannot fill stay
                // empty.
                case MissionTemplateType.Arena:
                case MissionTemplateType.CoOpLeague:
                    wavePower = GenerateRandomPigsByCombatTables(context, randomSlotList, wavePower, wave, participantLevel, player, m_pigCombatTablesByType[CombatTableType.PvP]);
                    break;
                // Event missions try EventBased tables for the event tags first, then Random
                // tables.
                case MissionTemplateType.Event:
                    randomSlotCombatTables = new List<PigCombatTableBalancingData>();
                    if (eventBonusPigList.Count > 0)
                    {
                        randomSlotCombatTables.AddRange(FilterByContainedTags(eventBonusPigList, m_pigCombatTablesByType[CombatTableType.EventBased]));
                        wavePower = GenerateRandomPigsByCombatTables(context, randomSlotList, wavePower, wave, participantLevel, player, randomSlotCombatTables);
                    }

                    wavePower = GenerateRandomPigsByCombatTables(context, randomSlotList, wavePower, wave, participantLevel, player, m_pigCombatTablesByType[CombatTableType.Random]);
                    break;
            }

            //Prop Stuffs
            if (randomPropList.Count > 0)
            {
                // Each random prop slot picks one prop NameId by weight from the ArenaProp
                // balancing named by the slot. Its parameters map prop ids to integer weights, and
                // a weight that does not parse counts as 0. rand is drawn from 0 to the total
                // inclusive, and weights are subtracted until it reaches zero or less. With a:1
                // and b:3, a rand of 0 or 1 picks a, and 2 to 4 pick b.
                foreach (CombatParticipantBalancingEntry participantBalancing in randomPropList)
                {
                    ArenaPropBalancingData arenaProp = m_arenaPropBalancing.GetBalancingData(participantBalancing.NameId);

                    List<string> keys = new List<string>();
                    List<int> values = new List<int>();
                    int totalWeight = 0;
                    foreach (var pair in arenaProp.Parameters)
                    {
                        keys.Add(pair.Key);
                        int value;
                        int.TryParse(pair.Value, out value);
                        totalWeight += value;
                        values.Add(value);
                    }
                    int rand = m_random.Next(totalWeight + 1);
                    string currentPropTobeSpawned = "";
                    for (int i = 0; i < keys.Count; i++)
                    {
                        rand = rand - values[i];
                        if (rand <= 0)
                        {
                            currentPropTobeSpawned = keys[i];
                            break;
                        }
                    }

                    CombatParticipantSharedDataObject propParticipant = new CombatParticipantSharedDataObject()
                    {
                        NameId = currentPropTobeSpawned,
                        PartType = participantBalancing.ParticipantType,
                        Position = participantBalancing.Position,
                        Rotation = participantBalancing.Rotation,
                        OptionalParameter = participantBalancing.OptionalParameter
                    };
                    propParticipant.Level = participantLevel;
                    wave.Participants.Add(propParticipant);
                }
            }
        }

        private int GenerateRandomPigsBySlots(List<CombatParticipantBalancingEntry> randomSlotList, int wavePower, WaveSharedDataObject wave, int zoneIndex, int participantLevel, PlayerSharedGameData player, ScoutTargetHotspotBalancingData hotspot, List<string> eventPigList)
        {
            while (wavePower > 0 && randomSlotList.Count > 0)
            {
                CombatParticipantBalancingEntry randomSlot = randomSlotList[m_random.Next(randomSlotList.Count)];
                PigBalancingData randomPig = m_pigBalancing.GetBalancingData(randomSlot.NameId);
                randomSlotList.Remove(randomSlot);

                List<PigBalancingData> possiblePigList = new List<PigBalancingData>();

                bool pvp = hotspot.MissionType == MissionTemplateType.Arena || hotspot.MissionType == MissionTemplateType.CoOpLeague;
                GeneratePossiblePigListForRandomSlots(wavePower, zoneIndex, player, pvp, randomPig, possiblePigList, eventPigList);
                if (possiblePigList.Count <= 0)
                {
                    m_logger.Error(GetType(), "No matching pigs have been found for random slot " + randomPig.NameId);
                    continue;
                }

                PigBalancingData randomAdditionalPig = possiblePigList[m_random.Next(possiblePigList.Count)];
                CombatParticipantSharedDataObject shuffledParticipant = new CombatParticipantSharedDataObject()
                {
                    NameId = randomAdditionalPig.NameId,
                    PartType = randomSlot.ParticipantType,
                    Position = randomSlot.Position,
                    Rotation = randomSlot.Rotation,
                    OptionalParameter = randomSlot.OptionalParameter
                };
                wave.Participants.Add(shuffledParticipant);
                shuffledParticipant.Level = participantLevel;
                wavePower -= randomAdditionalPig.Power;
            }

            return wavePower;
        }

        /// <summary>
        /// Rolls pigs from the given combat tables into the wave's free random slots until the
        /// power is spent, the slots run out or no table fits. Slots are sorted by the SizeType of
        /// the pig named in each slot entry. Each round keeps the tables that fit the remaining
        /// power and slots, takes the first table's RollPriority and draws by Weight among tables
        /// of that priority. It then rolls that table's pigs and places each in a slot of its size
        /// or larger. Returns the power left over.
        /// </summary>
        private int GenerateRandomPigsByCombatTables(IServerContext context, List<CombatParticipantBalancingEntry> randomSlotList, int wavePower, 
            WaveSharedDataObject wave, int participantLevel, PlayerSharedGameData player, List<PigCombatTableBalancingData> pigCombatTableBalancing)
        {
            Dictionary<CharacterSizeType, List<CombatParticipantBalancingEntry>> leftSlotsBySize = new Dictionary<CharacterSizeType, List<CombatParticipantBalancingEntry>>();
            leftSlotsBySize.Add(CharacterSizeType.SmallPig, new List<CombatParticipantBalancingEntry>());
            leftSlotsBySize.Add(CharacterSizeType.MediumPig, new List<CombatParticipantBalancingEntry>());
            leftSlotsBySize.Add(CharacterSizeType.LargePig, new List<CombatParticipantBalancingEntry>());
            leftSlotsBySize.Add(CharacterSizeType.HugePig, new List<CombatParticipantBalancingEntry>());


            foreach (CombatParticipantBalancingEntry participantBalancingEntry in randomSlotList)
            {
                PigBalancingData pig = m_pigBalancing.GetBalancingData(participantBalancingEntry.NameId);
                // A slot entry whose pig has no balancing, or whose size is not one of the four
                // pig sizes, stays in randomSlotList but is never filled here.
                if (pig == null || !leftSlotsBySize.ContainsKey(pig.SizeType))
                    continue;

                leftSlotsBySize[pig.SizeType].Add(participantBalancingEntry);
            }

            List<PigCombatTableBalancingData> validCombatTables = pigCombatTableBalancing;

            //First fileter by Region and Requirements
            validCombatTables = FilterPigCombatTablesByRegionAndRequirements(player, validCombatTables);

            //Evaluate pigs from combat table pigs
            while (wavePower > 0 && randomSlotList.Count > 0)
            {
                // Filtered again every round, because each placed pig lowers both the power and
                // the free slot counts.
                validCombatTables = FilterPigCombatTablesByLeftPowerAndSlots(wavePower, leftSlotsBySize[CharacterSizeType.SmallPig].Count, leftSlotsBySize[CharacterSizeType.MediumPig].Count, leftSlotsBySize[CharacterSizeType.LargePig].Count, leftSlotsBySize[CharacterSizeType.HugePig].Count, validCombatTables);

                //Choose combattable with highest priority
                int priorityValue = 0;

                // For lists kept sorted by RollPriority, the first valid table has the lowest
                // RollPriority value; only tables with that same value take part in this round's
                // draw.
                PigCombatTableBalancingData firstPigCombattable = validCombatTables.FirstOrDefault();
                if (firstPigCombattable != null)
                {
                        priorityValue = firstPigCombattable.RollPriority;
                }

                //Filter out combat tables with a different priority
                List<PigCombatTableBalancingData> priorityTables = FilterPigCombatTablesByPriority(priorityValue, validCombatTables);

                double combatTableTotalWeight = 0.0;
                foreach (PigCombatTableBalancingData pigCombatTableBalancingData in priorityTables)
                {
                    combatTableTotalWeight += pigCombatTableBalancingData.Weight;
                }
                
                // Weighted draw: with weights 1 and 3 and NextDouble 0.5 the roll is 2.
                // Subtracting 1 leaves 1, still positive; subtracting 3 gives -2, which selects
                // the second table.
                double randoWeight = m_random.NextDouble() * combatTableTotalWeight;
                PigCombatTableBalancingData selectedCombatTable = null;
                foreach (PigCombatTableBalancingData pigCombatTableBalancingData in priorityTables)
                {
                    randoWeight -= pigCombatTableBalancingData.Weight;
                    if (randoWeight > 0f)
                        continue;

                    selectedCombatTable = pigCombatTableBalancingData;
                    break;
                }

                //Chosen Combattable can still be Null because of the lack of free slots, thus we need to break here
                if (selectedCombatTable == null)
                {
                    m_logger.Log(GetType(), "No valid PigCombatTableBalancing found, break evaluation: Power Left: " + wavePower + " Slots left: " + leftSlotsBySize[CharacterSizeType.SmallPig].Count + ", " + leftSlotsBySize[CharacterSizeType.MediumPig].Count + ", " + leftSlotsBySize[CharacterSizeType.LargePig].Count + ", " + leftSlotsBySize[CharacterSizeType.HugePig].Count);
                    break;
                }

                List<LootDropResult> wavePigs = EvaluatePigDrops(context, selectedCombatTable, participantLevel);
                foreach (LootDropResult pigDrop in wavePigs)
                {
                    PigBalancingData currentPigDrop = null;
                    for (int i = 0; i < pigDrop.Value; ++i)
                    {
                        // Each rolled result carries a count in Value, and every copy needs its
                        // own slot. A copy with no free slot of its size or larger is dropped
                        // without using power.
                        if(m_pigBalancing.TryGetBalancingData(pigDrop.NameId, out currentPigDrop))
                        {
                            CharacterSizeType pigSizeType = currentPigDrop.SizeType;

                            KeyValuePair<CharacterSizeType, int> sizeIndex = GetValidRandomSlot(pigSizeType, leftSlotsBySize);
                            if(sizeIndex.Key == CharacterSizeType.Undefined)
                                continue;

                            CombatParticipantBalancingEntry pigBalancingEntry = leftSlotsBySize[sizeIndex.Key][sizeIndex.Value];

                            leftSlotsBySize[sizeIndex.Key].RemoveAt(sizeIndex.Value);
                            randomSlotList.Remove(pigBalancingEntry);

                            // Pigs from combat tables take the level of the rolled drop, not
                            // participantLevel.
                            CombatParticipantSharedDataObject shuffledParticipant = new CombatParticipantSharedDataObject()
                            {
                                NameId = currentPigDrop.NameId,
                                PartType = pigBalancingEntry.ParticipantType,
                                Position = pigBalancingEntry.Position,
                                Rotation = pigBalancingEntry.Rotation,
                                OptionalParameter = pigBalancingEntry.OptionalParameter,
                                Level = pigDrop.Level
                            };
                            wave.Participants.Add(shuffledParticipant);
                            wavePower -= currentPigDrop.Power;
                        }
                    }

                    // Tables carrying any tag from the selected table's RemoveAfterRolledTags are
                    // left out of later rounds; this can include the selected table itself.
                    validCombatTables = FilterOutTagsToRemove(validCombatTables, selectedCombatTable);
                }
            }

            return wavePower;
        }

        /// <summary>
        /// Finds the free slots for a pig, moving up one size whenever its own size has none:
        /// small, then medium, large and huge. A medium pig with no medium slots but two large
        /// slots gets one of the two large slots at random. When even huge has none, or the size is
        /// not one of the four, the result is Undefined with index 0, which the caller treats as no
        /// slot.
        /// </summary>
        private KeyValuePair<CharacterSizeType, int> GetValidRandomSlot(CharacterSizeType pigSizeType, Dictionary<CharacterSizeType, List<CombatParticipantBalancingEntry>> leftSlotsBySize)
        {
            List<KeyValuePair<CharacterSizeType, int>> sizeIndices = new List<KeyValuePair<CharacterSizeType, int>>();

            if (sizeIndices.Count == 0
                && pigSizeType == CharacterSizeType.SmallPig)
            {
                pigSizeType = GetValidSlotsForPigSizeType(pigSizeType, 
                    CharacterSizeType.MediumPig, leftSlotsBySize, sizeIndices);
            }

            if (sizeIndices.Count == 0
                && pigSizeType == CharacterSizeType.MediumPig)
            {
                pigSizeType = GetValidSlotsForPigSizeType(pigSizeType, 
                    CharacterSizeType.LargePig, leftSlotsBySize, sizeIndices);
            }

            if (sizeIndices.Count == 0
                && pigSizeType == CharacterSizeType.LargePig)
            {
                pigSizeType = GetValidSlotsForPigSizeType(pigSizeType, 
                    CharacterSizeType.HugePig, leftSlotsBySize, sizeIndices);
            }

            if (sizeIndices.Count == 0
                && pigSizeType == CharacterSizeType.HugePig)
            {
                pigSizeType = GetValidSlotsForPigSizeType(pigSizeType,
                    CharacterSizeType.Undefined, leftSlotsBySize, sizeIndices);
            }

            return sizeIndices.Count > 0 ? sizeIndices[m_random.Next(0, sizeIndices.Count)] 
                : new KeyValuePair<CharacterSizeType, int>(CharacterSizeType.Undefined,0);
        }

        /// <summary>
        /// If pigSizeType has free slots, adds each of their indices and returns the size
        /// unchanged. Otherwise adds nothing and returns the next bigger size, so the caller's next
        /// step searches there.
        /// </summary>
        private static CharacterSizeType GetValidSlotsForPigSizeType(CharacterSizeType pigSizeType, 
            CharacterSizeType nextBiggerPigSizeType, Dictionary<CharacterSizeType, 
            List<CombatParticipantBalancingEntry>> leftSlotsBySize, List<KeyValuePair<CharacterSizeType,int>> sizeIndices)
        {
            if (leftSlotsBySize[pigSizeType].Count > 0)
            {
                for (int i = 0; i < leftSlotsBySize[pigSizeType].Count; ++i)
                {
                    sizeIndices.Add(new KeyValuePair<CharacterSizeType, int>(pigSizeType, i));
                }
            }
            else
            {
                pigSizeType = nextBiggerPigSizeType;
            }
            return pigSizeType;
        }

        /// <summary>
        /// Returns a copy of the tables without any table tagged with one of the selected table's
        /// RemoveAfterRolledTags; the input list is not changed.
        /// </summary>
        private List<PigCombatTableBalancingData> FilterOutTagsToRemove(List<PigCombatTableBalancingData> validCombatTables, PigCombatTableBalancingData selectedCombatTable)
        {
            List<PigCombatTableBalancingData> result = new List<PigCombatTableBalancingData>(validCombatTables);

            foreach (string removeAfterRolled in selectedCombatTable.RemoveAfterRolledTags)
            {
                foreach (PigCombatTableBalancingData validCombatCombatTable in validCombatTables)
                {
                    if (!validCombatCombatTable.Tags.Contains(removeAfterRolled))
                        continue;

                    result.Remove(validCombatCombatTable);
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the tables carrying each requested tag in turn. A table with two requested tags
        /// therefore appears twice, and each occurrence adds its weight in a later draw. The result
        /// is ordered by tag first, not by RollPriority.
        /// </summary>
        private List<PigCombatTableBalancingData> FilterByContainedTags(List<string> eventSpecificCombatTableTags, List<PigCombatTableBalancingData> pigCombatTableBalancingDatas)
        {
            List<PigCombatTableBalancingData> result = new List<PigCombatTableBalancingData>();
            foreach (string specialCombatTableTag in eventSpecificCombatTableTags)
            {
                foreach (PigCombatTableBalancingData pigCombatTableBalancing in pigCombatTableBalancingDatas)
                {
                    if (!pigCombatTableBalancing.Tags.Contains(specialCombatTableTag))
                        continue;

                    result.Add(pigCombatTableBalancing);
                }
            }
            return result;
        }

        /// <summary>
        /// A Weighted table rolls exactly one of its PossiblePigs entries, picked by Amount; a
        /// Percent table runs all entries through loot execution. Each result names a pig in
        /// NameId, with a count in Value. Any other LootTableType logs an error and yields no pigs.
        /// </summary>
        private List<LootDropResult> EvaluatePigDrops(IServerContext context, PigCombatTableBalancingData selectedCombatTable, int partLevel)
        {
            List<LootDropResult> wavePigs = new List<LootDropResult>();

            switch (selectedCombatTable.LootTableType)
            {
                case LootTableType.Weighted:
                    LootDropTable pigTypeContainer = GetPigsByWeight(selectedCombatTable);

                    if(pigTypeContainer != null)
                    {
                        wavePigs = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, new List<LootDropTable>() { pigTypeContainer }, partLevel, context.Player);
                    }

                    break;
                case LootTableType.Percent:
                    wavePigs = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, selectedCombatTable.PossiblePigs, partLevel, context.Player);
                    break;
                default:
                    m_logger.Error(GetType(), "Not implemented pig drop rule!");
                    break;
            }

            return wavePigs;
        }

        /// <summary>
        /// Uses each entry's Amount as its weight. With amounts 2 and 2 and NextDouble 0.75 the
        /// roll is 3; that leaves 1 after the first entry and -1 after the second, so the second is
        /// returned. An empty list returns null.
        /// </summary>
        private LootDropTable GetPigsByWeight(PigCombatTableBalancingData selectedCombatTable)
        {
            float totalWeight = 0;
            foreach (LootDropTable lootTable in selectedCombatTable.PossiblePigs)
            {
                totalWeight += lootTable.Amount;
            }
            double randoWeight = m_random.NextDouble() * totalWeight;
            LootDropTable result = null;
            foreach (LootDropTable combatTable in selectedCombatTable.PossiblePigs)
            {
                randoWeight -= combatTable.Amount;
                if (randoWeight > 0f)
                    continue;

                result = combatTable;
                break;
            }
            return result;
        }

        private List<PigCombatTableBalancingData> FilterPigCombatTablesByPriority(int priorityToCheck, List<PigCombatTableBalancingData> validCombatTables)
        {
            List<PigCombatTableBalancingData> combatTablesFilteredByPriority = new List<PigCombatTableBalancingData>();

            foreach (PigCombatTableBalancingData combatTable in validCombatTables)
            {
                if (combatTable.RollPriority != priorityToCheck)
                    continue;

                combatTablesFilteredByPriority.Add(combatTable);
            }
            return combatTablesFilteredByPriority;
        }

        /// <summary>
        /// Keeps tables whose MaxPowerRequirement does not exceed the remaining power and whose
        /// slot needs fit, where a larger free slot also counts for a smaller pig. Each size is
        /// checked on its own against the free slots of that size or larger. With 1 huge, 0 large
        /// and 2 medium slots free, a need of 3 medium passes, since 2 + 0 + 1 = 3.
        /// </summary>
        private List<PigCombatTableBalancingData> FilterPigCombatTablesByLeftPowerAndSlots(int wavePower, int smallSlots, int mediumSlots, int largeSlots, int hugeSlots, List<PigCombatTableBalancingData> validCombatTables)
        {
            List<PigCombatTableBalancingData> result = new List<PigCombatTableBalancingData>();

            foreach (PigCombatTableBalancingData pigCombatTableBalancing in validCombatTables)
            {
                if (pigCombatTableBalancing.MaxPowerRequirement > wavePower)
                    continue;

                int slotsNeeded = 0;

                if (pigCombatTableBalancing.SlotRequirements.TryGetValue(CharacterSizeType.HugePig, out slotsNeeded)
                    && hugeSlots < slotsNeeded)
                    continue;

                if (pigCombatTableBalancing.SlotRequirements.TryGetValue(CharacterSizeType.LargePig, out slotsNeeded)
                    && largeSlots + hugeSlots < slotsNeeded)
                    continue;

                if (pigCombatTableBalancing.SlotRequirements.TryGetValue(CharacterSizeType.MediumPig, out slotsNeeded)
                    && mediumSlots + largeSlots + hugeSlots < slotsNeeded)
                    continue;

                if (pigCombatTableBalancing.SlotRequirements.TryGetValue(CharacterSizeType.SmallPig, out slotsNeeded)
                    && smallSlots + mediumSlots + largeSlots + hugeSlots < slotsNeeded)
                    continue;

                result.Add(pigCombatTableBalancing);
            }

            return result;
        }

        /// <summary>
        /// Keeps tables whose generic drop requirements the player meets and whose ValidRegions
        /// contain either 0, which admits every region, or the player's RegionIndex.
        /// </summary>
        private List<PigCombatTableBalancingData> FilterPigCombatTablesByRegionAndRequirements(PlayerSharedGameData player, List<PigCombatTableBalancingData> validCombatTables)
        {
            List<PigCombatTableBalancingData> result = new List<PigCombatTableBalancingData>();

            foreach (PigCombatTableBalancingData pigCombatTableBalancing in validCombatTables)
            {
                if (!m_requirementService.CheckGenericRequirements(player, pigCombatTableBalancing.GenericDropRequirements))
                    continue;


                if (!(pigCombatTableBalancing.ValidRegions.Contains(0) || pigCombatTableBalancing.ValidRegions.Contains(player.RegionIndex)))
                    continue;

                result.Add(pigCombatTableBalancing);
            }

            return result;
        }

        /// <summary>
        /// Appends quest loot to one pig. QuestKillPig adjustments are filtered against the pig's
        /// NameId. QuestKillPigWithTag adjustments are filtered against its tags, with at most one
        /// roll per adjustment, at the first matching tag. Unique adjustments other than the chosen
        /// one are skipped. Then every extra hotspot quest drop list is rolled for this pig too.
        /// All rolls use the pig's level.
        /// </summary>
        private void AddQuestItemsToPigDrops(IServerContext context, PlayerSharedGameData player, List<QuestDependentLootAdjustments> questSpecificLootDrops, List<QuestDependentLootAdjustments> questSpecificLootDropsByTag, QuestDependentLootAdjustments uniqueQuestSpecificLootDrop, List<List<LootDropTable>> additionalQuestSpecificLootDrops, CombatParticipantSharedDataObject participantData, PigBalancingData pig)
        {
            foreach (QuestDependentLootAdjustments questDependentLootAdjustment in questSpecificLootDrops)
            {
                if(m_questService.IsFilterSuccesful(participantData.NameId, questDependentLootAdjustment.FileRule, questDependentLootAdjustment.FilterId))
                {
                    if(!string.IsNullOrEmpty(questDependentLootAdjustment.IsUnique)
                        && questDependentLootAdjustment.IsUnique.ToLower() == "true"
                        && questDependentLootAdjustment != uniqueQuestSpecificLootDrop)
                    {
                        continue;
                    }

                    participantData.Loot.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                        new List<LootDropTable>() { new LootDropTable() { NameId = questDependentLootAdjustment.LootTableId, Amount = 1 } }, participantData.Level, player));
                }
            }

            foreach (QuestDependentLootAdjustments questDependentLootAdjustment in questSpecificLootDropsByTag)
            {
                foreach (string tag in pig.Tags)
                {
                    // The arguments are in a different order than for NameId filters: the
                    // adjustment's FilterId comes first and the tag last.
                    if (m_questService.IsFilterSuccesful(questDependentLootAdjustment.FilterId, questDependentLootAdjustment.FileRule, tag))
                    {
                        if (!string.IsNullOrEmpty(questDependentLootAdjustment.IsUnique)
                            && questDependentLootAdjustment.IsUnique.ToLower() == "true"
                            && questDependentLootAdjustment != uniqueQuestSpecificLootDrop)
                        {
                            continue;
                        }

                        participantData.Loot.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context,
                            new List<LootDropTable>() { new LootDropTable() { NameId = questDependentLootAdjustment.LootTableId, Amount = 1 } }, participantData.Level, player));
                        break;
                    }
                }
            }

            foreach (List<LootDropTable> lootDropTables in additionalQuestSpecificLootDrops)
            {
                participantData.Loot.AddRange(m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, lootDropTables, participantData.Level, player));
            }
        }

        /// <summary>
        /// Collects, without duplicates, every unique adjustment whose filter matches at least one
        /// participant's NameId or tags. It uses the same filter calls as AddQuestItemsToPigDrops,
        /// so the adjustment picked at random from this list can actually drop.
        /// </summary>
        private List<QuestDependentLootAdjustments> GetUniqueQuestDependentLootAdjustements(List<CombatParticipantSharedDataObject> participants, List<QuestDependentLootAdjustments> questSpecificLootDrops, List<QuestDependentLootAdjustments> questSpecificLootDropsByTag)
        {
            List<QuestDependentLootAdjustments> uniqueQuestDependentLootAdjustments = new List<QuestDependentLootAdjustments>();
            foreach (CombatParticipantSharedDataObject participant in participants)
            {
                PigBalancingData pig = m_pigBalancing.GetBalancingData(participant.NameId);

                foreach (QuestDependentLootAdjustments questDependentLootAdjustment in questSpecificLootDrops)
                {
                    if (m_questService.IsFilterSuccesful(participant.NameId, questDependentLootAdjustment.FileRule, questDependentLootAdjustment.FilterId))
                    {
                        if (!string.IsNullOrEmpty(questDependentLootAdjustment.IsUnique)
                            && questDependentLootAdjustment.IsUnique.ToLower() == "true"
                            && !uniqueQuestDependentLootAdjustments.Contains(questDependentLootAdjustment))
                        {
                            uniqueQuestDependentLootAdjustments.Add(questDependentLootAdjustment);
                        }
                    }
                }

                foreach (QuestDependentLootAdjustments questDependentLootAdjustment in questSpecificLootDropsByTag)
                {
                    foreach (string tag in pig.Tags)
                    {
                        if (m_questService.IsFilterSuccesful(questDependentLootAdjustment.FilterId, questDependentLootAdjustment.FileRule, tag))
                        {
                            if (!string.IsNullOrEmpty(questDependentLootAdjustment.IsUnique)
                            && questDependentLootAdjustment.IsUnique.ToLower() == "true"
                            && !uniqueQuestDependentLootAdjustments.Contains(questDependentLootAdjustment))
                            {
                                uniqueQuestDependentLootAdjustments.Add(questDependentLootAdjustment);
                            }
                        }
                    }
                }
            }

            return uniqueQuestDependentLootAdjustments;
        }

        private List<string> GeneratePossiblePigListForEventRandomSlots(Dictionary<string, int> eventSpecificEventPointDrops, Dictionary<string, int> eventSpecificEventPointDropsByTag)
        {
            List<string> eventPigList = new List<string>();
            foreach (string eventPigListItem in eventSpecificEventPointDrops.Keys)
            {
                string pigNameId = eventPigListItem;
                if (!eventPigList.Contains(pigNameId))
                {
                    eventPigList.Add(pigNameId);
                }
            }

            foreach (string eventPigTagListItem in eventSpecificEventPointDropsByTag.Keys)
            {
                string pigTag = eventPigTagListItem;
                List<PigBalancingData> pigBalancingDataList = m_pigBalancing.GetBalancingDataList();
                foreach (PigBalancingData pig in pigBalancingDataList)
                {
                    foreach (string tag in pig.Tags)
                    {
                        if (tag == pigTag)
                        {
                            if (!eventPigList.Contains(pigTag))
                            {
                                eventPigList.Add(pigTag);
                            }
                        }
                    }
                }
            }

            return eventPigList;
        }

        private void GeneratePossiblePigListForRandomSlots(int wavePower, int zoneIndex, PlayerSharedGameData player, bool isPvP,
            PigBalancingData randomPig, List<PigBalancingData> possiblePigList, List<string> eventPigList)
        {
            List<PigBalancingData> allPigsInZone = new List<PigBalancingData>();
            if(m_cachedPigLists.ContainsKey(zoneIndex))
            {
                allPigsInZone.AddRange(m_cachedPigLists[zoneIndex]);
            }
            if (zoneIndex == -1)
            {
                foreach (List<PigBalancingData> pigList in m_cachedPigLists.Values)
                {
                    foreach (PigBalancingData pig in pigList)
                    {
                        if(!allPigsInZone.Contains(pig))
                        {
                            allPigsInZone.Add(pig);
                        }
                    }
                }
            }
            
            if (allPigsInZone.Count > 0)
            {
                foreach (PigBalancingData pigBalancing in allPigsInZone)
                {
                    if (pigBalancing.Tags.Count == 0
                        || (isPvP && pigBalancing.SpawnType == PigTypeEnum.BossPig)
                        || !isPvP && pigBalancing.SpawnType == PigTypeEnum.PvP)
                        continue;

                    bool matchingTags = false;
                    if (randomPig.Tags.Count <= 0)
                    {
                        matchingTags = true;
                    }
                    else
                    {
                        foreach (string randomPigTag in pigBalancing.Tags)
                        {
                            if (!randomPig.Tags.Contains(randomPigTag))
                                continue;

                            matchingTags = true;
                            break;
                        }
                    }

                    if (!matchingTags)
                        continue;

                    if (!m_requirementService.CheckGenericRequirements(player, pigBalancing.SpawnRequirements)
                        || pigBalancing.Power > wavePower)
                        continue;

                    if (eventPigList == null
                        || eventPigList.Count == 0
                        || eventPigList.Contains(pigBalancing.NameId))
                        possiblePigList.Add(pigBalancing);
                }
            }
        }

        /// <summary>
        /// Inside ObservePlayerChanges, executes the revive requirements from GetReviveRequirements
        /// with RemoveReason FlockerFusion, adds one revive token and refreshes the quest log. The
        /// delegate returns false if executing the requirements fails. The callback then receives
        /// the result object with its change objects.
        /// </summary>
        public void ReviveFlockers(IServerContext context, Action<ReviveFlockersResultSharedDataObject> callback)
        {
            ReviveFlockersResultSharedDataObject reviveFlockersResult = new ReviveFlockersResultSharedDataObject
            {
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject()
            };

            PlayerSharedGameData inputPlayer = context.Player;
            List<Requirement> payRequirements = inputPlayer.GetReviveRequirements(m_inventoryService, m_globalGamePlayValues);
            if (reviveFlockersResult.Error != ReviveFlockersError.None)
            {
                m_logger.Log(GetType(), "Revive invalid!");
                callback.Invoke(reviveFlockersResult);
                return;
            }

            inputPlayer.ObservePlayerChanges(reviveFlockersResult.InventoryChanges, reviveFlockersResult.QuestChanges, reviveFlockersResult.SocialChanges, () =>
            {
                bool result = true;
                //Execute requirements
                result &= m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, payRequirements, 
                                                                                    new Dictionary<string,string> {{"RemoveReason", "FlockerFusion"}});

                m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_revive_token", 1, new Dictionary<string, string> { { "RemoveReason", "FlockerFusionSource" } });
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                return result;
            }, m_logger);

            callback.Invoke(reviveFlockersResult);
            return;
        }

        /// <summary>
        /// Entry point for instant battles. Difficulty 2 maps to "hard", 3 to "insane" and anything
        /// else to "normal", and every requirement in instabattle_unlock_ plus that name must pass;
        /// otherwise the callback gets InvalidVIPLevel. A known hotspot that forbids quick battles
        /// yields InvalidTemplate. With a co-op partner id, the partner's public data is requested
        /// first and CalculateAutoBattle runs in that request's callback; without one it runs at
        /// once.
        /// </summary>
        public void ExecuteAutoBattle(IServerContext context, string missionBalancingId, int hotspotID,
            int difficultyLevel, List<int> uniqueFlockerIdList, string coopPartnerId, string combatMapName, Action<CombatEndSharedDataObject> callback)
        {
            CombatEndSharedDataObject result = null;

            PlayerSharedGameData inputPlayer = context.Player;

            // check QuickBattle VIP-Rank requirements
            string difficulty = "normal";
            switch(difficultyLevel)
            {
                case 2:
                    difficulty = "hard";
                    break;
                case 3:
                    difficulty = "insane";
                    break;
                default:
                    difficulty = "normal";
                    break;
            }
            List<Requirement> instabattleVipLevelRequirements = null;
            m_globalGamePlayValues.TryGetRequirements("instabattle_unlock_"+difficulty, out instabattleVipLevelRequirements);
            // A missing requirement list means there is no VIP check for that difficulty.
            if (instabattleVipLevelRequirements != null)
            {
                foreach (var req in instabattleVipLevelRequirements)
                {
                    if(!m_requirementService.CheckRequirement(inputPlayer, req))
                    {
                        m_logger.Log("QuickBattle: Player does not meet VIP rank requirement!");
                        result = new CombatEndSharedDataObject()
                        {
                            InventoryChanges = new InventoryChangesSharedDataObject(),
                            QuestChanges = new QuestChangesSharedDataObject(),
                            SocialChanges = new SocialChangesSharedDataObject(),
                            Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidVIPLevel,
                            ErrorText = req.RequirementType.ToString() + "    " + req.NameId + " " + req.Value,
                            Victory = false
                        };
                        callback.Invoke(result);
                        return;
                    }
                }
            }

            ScoutTargetHotspotBalancingData scoutMissionBalancing = m_scoutTargetHotspotBalancingData.GetBalancingData(missionBalancingId);
            if(scoutMissionBalancing != null && !scoutMissionBalancing.AllowQuickBattle)
            {
                m_logger.Log("QuickBattle: Hotspot " + scoutMissionBalancing.NameId + " does not allow quick battles!");
                result = new CombatEndSharedDataObject()
                {
                    InventoryChanges = new InventoryChangesSharedDataObject(),
                    QuestChanges = new QuestChangesSharedDataObject(),
                    SocialChanges = new SocialChangesSharedDataObject(),
                    Error = PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidTemplate,
                    ErrorText = "Hotspot " + scoutMissionBalancing.NameId + " is not allowing quick battles.",
                    Victory = false
                };
                callback.Invoke(result);
                return;
            }

            if (!string.IsNullOrEmpty(coopPartnerId))
            {
                context.GetFriendPublicDatasCallbackRequest(new List<string>() { coopPartnerId }, 
                    (error, errortext, partners) => CalculateAutoBattle(context, missionBalancingId, hotspotID, 
                        difficultyLevel, uniqueFlockerIdList, partners, combatMapName, callback));
            }
            else
            {
                CalculateAutoBattle(context, missionBalancingId, hotspotID,
                        difficultyLevel, uniqueFlockerIdList, null, combatMapName, callback);
            }
        }

        /// <summary>
        /// Resolves an instant battle without the player fighting. It finds the hotspot's zone,
        /// removes the hotspot unless its scout target is PathFindingOnly or Dungeon, generates one
        /// template wave with loot and decides victory. On a win, it feeds the wave's participants
        /// into EndCombat as defeated participants, which grants their loot and fires the triggers.
        /// A missing template or a defeat ends with Victory false and no rewards; both results
        /// still carry HotspotIdToRemove.
        /// </summary>
        private void CalculateAutoBattle(IServerContext context, string missionBalancingId, int hotspotID,
            int difficultyLevel, List<int> uniqueFlockerIdList, List<PublicPlayerSharedDataObject> coopPartners, string combatMapName, Action<CombatEndSharedDataObject> callback)
        {            
            PlayerSharedGameData inputPlayer = context.Player;
            ScoutTargetHotspotBalancingData scoutMissionBalancing = m_scoutTargetHotspotBalancingData.GetBalancingData(missionBalancingId);
            List<CombatTemplateBalancing> allCombatTemplates = m_combatTemplateBalancing.GetBalancingDataList();
            // isPvP stays false here, so RelativeToTeamPower hotspots always use ForcedTeamPower
            // or the player's progression.
            int playerLevel = CalculateLevelForDifficulty(difficultyLevel, missionBalancingId, inputPlayer);

            // Defaults to zone 0 when the hotspot is not found, where StartCombat uses -1.
            int combatZoneIndex = 0;
            ScoutTargetSharedGameData parentScoutTarget = null;
            foreach (ScoutTargetSharedGameData scoutTarget in inputPlayer.ScoutTargets)
            {
                for (int i = scoutTarget.ScoutTargetHotspots.Count - 1; i >= 0; i--)
                {
                    ScoutTargetHotspotSharedGameData hotspot = scoutTarget.ScoutTargetHotspots[i];
                    if (hotspot.Data.UniqueId != hotspotID)
                        continue;

                    combatZoneIndex = hotspot.Data.ZoneIndex;
                    parentScoutTarget = scoutTarget;
                    break;
                }
            }

            if (scoutMissionBalancing.OverrideZone > 0)
            {
                combatZoneIndex = scoutMissionBalancing.OverrideZone;
            }

            inputPlayer.SetCurrentZoneAndRegion(combatZoneIndex, m_regionBalancing);

            // The hotspot is removed before the template check, so it is gone even when no
            // template is found. Scout targets of type PathFindingOnly or Dungeon keep theirs.
            if (parentScoutTarget != null
            && parentScoutTarget.BalancingData.MissionType != MissionTemplateType.PathFindingOnly
            && parentScoutTarget.BalancingData.MissionType != MissionTemplateType.Dungeon)
            {
                for (int i = parentScoutTarget.ScoutTargetHotspots.Count - 1; i >= 0; i--)
                {
                    ScoutTargetHotspotSharedGameData hotspot = parentScoutTarget.ScoutTargetHotspots[i];
                    if (hotspot.Data.UniqueId != hotspotID)
                        continue;

                    parentScoutTarget.RemoveScoutTargetHotspot(hotspot, m_inventoryService, inputPlayer.Inventory);
                    break;
                }
            }

            Dictionary<string, int> eventSpecificEventPointDrops = new Dictionary<string, int>();
            Dictionary<string, int> eventSpecificEventPointDropsByTag = new Dictionary<string, int>();
            Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>> questSpecificLootDrops = new Dictionary<QuestSpawnObjectType, List<QuestDependentLootAdjustments>>();
            // Loot is never disallowed for instant battles, so quest and event drops are always
            // collected.
            CollectQuestAndEventDependentLoot(context, inputPlayer, false, eventSpecificEventPointDrops, eventSpecificEventPointDropsByTag, questSpecificLootDrops);

            CombatTemplateBalancing template = GetTemplate(allCombatTemplates, inputPlayer, scoutMissionBalancing.TemplateFilterList);
            CombatEndSharedDataObject endData;
            if (template == null)
            {
                endData = new CombatEndSharedDataObject()
                {
                    InventoryChanges = new InventoryChangesSharedDataObject(),
                    QuestChanges = new QuestChangesSharedDataObject(),
                    SocialChanges = new SocialChangesSharedDataObject(),
                    Error = CombatEndError.InvalidTemplate,
                    Victory = false,
                    HotspotIdToRemove = hotspotID
                };

                callback.Invoke(endData);
                return;
            }

            // Pre-rolled skill loot goes into a dictionary that is not kept. Participant loot is
            // generated right away, neither disallowed nor deferred.
            WaveSharedDataObject wave = CreateWaveFromTemplate(context, template, playerLevel, new Dictionary<string, List<LootDropContainer>>(), 
                combatZoneIndex, inputPlayer, parentScoutTarget, scoutMissionBalancing, difficultyLevel, eventSpecificEventPointDrops, 
                eventSpecificEventPointDropsByTag, questSpecificLootDrops, false, false);

            bool spawnAlwaysWinForInstaBattle = false;
            List<Requirement> instabattleVipSkipAlwaysWinRequirements = null;
            m_globalGamePlayValues.TryGetRequirements("instabattle_necessary_vip_always_win", out instabattleVipSkipAlwaysWinRequirements);
            // spawnAlwaysWinForInstaBattle becomes true as soon as the player fails any of these
            // requirements, which sends the battle through the power comparison below. When all
            // pass, or no list is configured, the battle is won outright.
            if (instabattleVipSkipAlwaysWinRequirements != null)
            {
                foreach (var req in instabattleVipSkipAlwaysWinRequirements)
                {
                    if (!m_requirementService.CheckRequirement(inputPlayer, req))
                    {
                        spawnAlwaysWinForInstaBattle = true;
                    }
                }
            }

            bool winBattle = false;

            if(spawnAlwaysWinForInstaBattle)
            {
                // Sums the power of the selected flockers; every id must resolve to a flocker in
                // the player's inventory.
                int flockerPowerSum = 0;
                for (int i = 0; i < uniqueFlockerIdList.Count; ++i)
                {
                    FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(inputPlayer.Inventory, uniqueFlockerIdList[i]);
                    flockerPowerSum += (int)flocker.GetFlockerPowerValue(m_combatValueProgressionBalancingDataProvider, m_globalGamePlayValues);
                }
                        
                // Only the first partner counts, and only through its strongest flocker, taken
                // from an inventory built from the partner's public inventory data.
                if (coopPartners != null
                    && coopPartners.Count > 0)
                {
                    InventorySharedGameData inventory = new InventorySharedGameData(coopPartners[0].PublicInventory, m_inventoryBalancingDataProvider).SetInventoryService(m_inventoryService);
                    inventory.FillDictionary(coopPartners[0].PublicInventory);
                    FriendSharedGameData coopPartner = new FriendSharedGameData(coopPartners[0]);
                    coopPartner.SetInventory(inventory);
                    FlockerSharedGameData coopStrongestFlocker = FlockerSharedGameData.GetStrongestFlocker(coopPartner.Inventory, m_combatValueProgressionBalancingDataProvider, m_globalGamePlayValues);
                    if (coopStrongestFlocker != null)
                        flockerPowerSum += (int)coopStrongestFlocker.GetFlockerPowerValue(m_combatValueProgressionBalancingDataProvider, m_globalGamePlayValues);
                }

                // Pig team power for the player level and difficulty, as in TeamPowerByDifficulty.
                // A missing row leaves it at 0, which any non-negative flocker sum beats.
                int pigTeamPower = 0;
                PigProgressionBalancingData pigProgressionBalancingData = BalancingHelper.GetBalancingDataOfTypeAndLevel(m_pigProgressionBalancing, "playerprogression", playerLevel, m_logger);
                if (pigProgressionBalancingData == null)
                {
                    m_logger.Error("QuickBattle: Unable to get PigProgressionBalancingData for level_" + playerLevel.ToString("00") + "! Pig team power will be 0.");
                }
                else if (difficultyLevel == 3)
                {
                    pigTeamPower = pigProgressionBalancingData.PigTeamPowerInsane;
                }
                else if(difficultyLevel == 2)
                {
                    pigTeamPower = pigProgressionBalancingData.PigTeamPowerHard;
                }
                else
                {
                    pigTeamPower = pigProgressionBalancingData.PigTeamPowerNormal;
                }

                if(flockerPowerSum >= pigTeamPower)
                {
                    winBattle = true;
                }
                else
                {
                    // chanceOfDefeat is the percentage still missing to match the pigs, rounded
                    // down; flockers at 950 against pigs at 1000 give 5. Multiplied by the global
                    // factor, it is compared with the instant defeat chance, which defaults to
                    // eleven times the factor, capped at 100. With that default, and while eleven
                    // times the factor stays at or below 100, any chanceOfDefeat of 11 or more
                    // loses outright. Below that, a roll from 0 to 99 loses when it is under the
                    // product, so factor 1 and chance 5 lose 5 times in 100.
                    float chanceOfDefeat = (float)Math.Floor(100 - ((float)flockerPowerSum / (float)pigTeamPower * 100));

                    float globalChanceOfDefeat = 100f;
                    if (m_globalGamePlayValues.TryGetFloat("instabattle_chance_of_defeat", out globalChanceOfDefeat))
                    {
                        float instantDefeatChance = 0f;
                        if (!m_globalGamePlayValues.TryGetFloat("instabattle_instant_defeat_chance", out instantDefeatChance))
                            instantDefeatChance = Math.Min(globalChanceOfDefeat * 11f, 100f);

                        if (chanceOfDefeat * globalChanceOfDefeat >= instantDefeatChance)
                        {
                            winBattle = false;
                        }
                        else
                        {
                            int chance = m_random.Next(100);
                            if (chance < chanceOfDefeat * globalChanceOfDefeat)
                                winBattle = false;
                            else winBattle = true;
                        }
                    }
                    else
                    {
                        m_logger.Error("QuickBattle: No chance of defeat specified in global balancing; assuming defeat!");
                        winBattle = false;
                    }
                }
            }
            else
            {
                winBattle = true;
            }
            
            if (winBattle)
            {
                // The start object for EndCombat uses the wave's participants as the defeated
                // participants. The loot rolled onto them and their defeat counts are what
                // EndCombat grants and triggers.
                CombatStartSharedDataObject participants = new CombatStartSharedDataObject()
                {
                    DifficultyLevel = difficultyLevel,
                    FlockerUniqueIds = uniqueFlockerIdList,
                    Error = CombatStartError.None,
                    MissionBalancingId = missionBalancingId,
                    InventoryChanges = new InventoryChangesSharedDataObject(),
                    QuestChanges = new QuestChangesSharedDataObject(),
                    CollectedChestLoot = new List<LootDropResult>(),
                    SocialChanges = new SocialChangesSharedDataObject(),
                    DefeatedParticipants = wave.Participants,
                    CombatMapName = combatMapName,
                    HotspotIdToRemove = hotspotID
                };

                // The co-op bonus here does not depend on the mission type, only on the first
                // partner being one of the player's accepted friends.
                if (coopPartners != null
                    && coopPartners.Count > 0
                    && inputPlayer.Data.SocialEnvironment.AcceptedFriendIds.Contains(coopPartners[0].SocialId))
                {
                    List<LootDropTable> additionalCoopLoot = null;
                    if (m_globalGamePlayValues.TryGetLootTable("coop_battle_friend_bonus", out additionalCoopLoot))
                    {
                        List<LootDropResult> additionalLoot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, additionalCoopLoot, playerLevel, inputPlayer);
                        participants.AdditionalDroppedLoot.AddRange(additionalLoot);
                    }
                }

                // Here the clan egg depends only on the clan perk requirement, without the
                // hotspot's ClanEgg flag or the clan membership check that StartCombat uses.
                Requirement clanBoostRequirment = new Requirement();
                clanBoostRequirment.RequirementType = RequirementType.IsClanPerkActive;
                clanBoostRequirment.NameId = "clan_perk_egg_bonus";
                clanBoostRequirment.Value = 1;
                if (m_requirementService.CheckRequirement(inputPlayer, clanBoostRequirment))
                {
                    List<LootDropTable> additionalClanPerkLootTable = null;
                    if (m_globalGamePlayValues.TryGetLootTable("clan_perk_egg_bonus_loottable", out additionalClanPerkLootTable))
                    {
                        List<LootDropResult> additionalLoot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, additionalClanPerkLootTable, playerLevel, inputPlayer);
                        participants.BonusClanEgg = additionalLoot;
                    }
                }

                // Finishes through the same EndCombat path as a played battle, and the callback
                // receives EndCombat's result.
                EndCombat(context, participants, true, callback);
            }
            else
            {
                // A lost instant battle grants nothing.
                endData = new CombatEndSharedDataObject()
                {
                    InventoryChanges = new InventoryChangesSharedDataObject(),
                    QuestChanges = new QuestChangesSharedDataObject(),
                    SocialChanges = new SocialChangesSharedDataObject(),
                    Error = CombatEndError.None,
                    Victory = false,
                    HotspotIdToRemove = hotspotID
                };

                callback.Invoke(endData);
            }
        }
    }
}
