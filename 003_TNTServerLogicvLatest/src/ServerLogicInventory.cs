/*
 * Applies server-side changes to a player's inventory: adding and removing item amounts, granting
 * loot lists, applying requirement-gated conditional inventory, and handing out collection, cheat
 * and video rewards. Non-negative adds end in the AddItem overload that takes an item object, and
 * removes end in the RemoveItem overload that does the same; a negative add is turned into a
 * remove. Each of these two methods first runs a handler chosen by the item's type to compute the
 * new value, then a shared "each" handler with the real delta, then raises change events. Adding
 * event or league points and some currencies also submits scores, and adding a flocker assigns
 * ids, rolls shiny flags and may divert the flocker into a message. The reward methods run their
 * work inside ObservePlayerChanges so the recorded inventory, quest and social changes reach the
 * caller's callback.
 */
namespace TNTServerLogic.vLatest
{
    using Chimera.Library.Components.DotNet.Interfaces;
    using Chimera.Library.Components.Interfaces;
    using PELVAVIO.Shared.vLatest;
    using PELVAVIO.Shared.vLatest.BalancingData;
    using PELVAVIO.Shared.vLatest.Generic;
    using PELVAVIO.Shared.vLatest.Interfaces;
    using PELVAVIO.Shared.vLatest.Logic;
    using PELVAVIO.Shared.vLatest.Logic.Interfaces;
    using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
    using PELVAVIO.Shared.vLatest.SharedDataObjects;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedGameData;
    using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds no per-player state of its own; the player always comes from the IServerContext passed
    /// into each call, so one instance can serve many requests.
    /// </summary>
    public class ServerLogicInventory
    {
        private readonly ServerLogic m_serverLogic;
        private readonly Random m_random;
        private readonly ILogger m_logger;
        private readonly ILootService m_lootService;
        private readonly IInventoryService m_inventoryService;
        private readonly IBalancingDataProvider<IInventoryItemBalancingData> m_inventoryItemProvider;
        private readonly IBalancingDataProvider<FlockerBalancingData> m_flockerBalancingProvider;
        private readonly IBalancingDataProvider<PigBalancingData> m_pigBalancingProvider;
        private readonly IBalancingDataProvider<EventSetupBalancingData> m_eventSetupBalancingProvider;
        private readonly IBalancingDataProvider<EventBalancingData> m_eventBalancingProvider;
        private readonly IBalancingDataProvider<LeagueScheduleBalancingData> m_leagueScheduleBalancingDataProvider;
        private readonly GlobalGamePlayValues m_globalGamePlayValues;
        private readonly ITimingService m_timingService;
        /// <summary>
        /// Remove handlers keyed by the lowercased InventoryItemType name, plus the mixed-case key
        /// "OnEachRemove". Each handler returns the item's new value and is given the amount to
        /// remove.
        /// </summary>
        private readonly Dictionary<string, Func<IServerContext, IInventoryItemSharedGameData, int, Dictionary<string, string>, int>> m_onRemoveAction = new Dictionary<string, Func<IServerContext, IInventoryItemSharedGameData, int, Dictionary<string, string>, int>>();
        /// <summary>
        /// Add handlers keyed like the remove map, plus "OnEachAdd". Each handler returns the
        /// item's new value; the returned value is assigned to ItemValue by the caller, so a
        /// handler that returns 0 resets the item.
        /// </summary>
        private readonly Dictionary<string, Func<IServerContext, IInventoryItemSharedGameData, ItemAddInfo, Dictionary<string, string>, int>> m_onAddAction = new Dictionary<string, Func<IServerContext, IInventoryItemSharedGameData, ItemAddInfo, Dictionary<string, string>, int>>();
        public SubmitScoreRequest SubmitScoreRequest { get; set; }

        /// <summary>
        /// Balancing providers are resolved once here and reused. Both handler maps must be filled
        /// before any add or remove runs, because those paths index the "OnEach" keys directly and
        /// would throw if the keys were missing.
        /// </summary>
        public ServerLogicInventory(ServerLogic serverLogic, Random random, ILogger logger, ILootService lootService, IInventoryService inventoryService, IBalancingDataService balancing, GlobalGamePlayValues globalGamePlayValues, ITimingService timingService)
        {
            m_serverLogic = serverLogic;
            m_random = random;
            m_logger = logger;
            m_lootService = lootService;
            m_inventoryService = inventoryService;
            m_inventoryItemProvider = balancing.GetBalancingDataProvider<IInventoryItemBalancingData>();
            m_flockerBalancingProvider = balancing.GetBalancingDataProvider<FlockerBalancingData>();
            m_pigBalancingProvider = balancing.GetBalancingDataProvider<PigBalancingData>();
            m_eventSetupBalancingProvider = balancing.GetBalancingDataProvider<EventSetupBalancingData>();
            m_eventBalancingProvider = balancing.GetBalancingDataProvider<EventBalancingData>();
            m_leagueScheduleBalancingDataProvider = balancing.GetBalancingDataProvider<LeagueScheduleBalancingData>();
            m_globalGamePlayValues = globalGamePlayValues;
            m_timingService = timingService;

            InitOnAddMethods();
            InitOnRemoveMethods();
        }

        #region Add / Remove

        /// <summary>
        /// Wraps the reason in a one-entry tracking dictionary under "TypeOfGain" and delegates to
        /// the dictionary overload.
        /// </summary>
        public List<IInventoryItemSharedGameData> RewardLoot(IServerContext context, List<LootDropResult> loot, string reason, EquipmentSource source = EquipmentSource.NoValue, string keyId = "")
        {
            return RewardLoot(context, loot,
                new Dictionary<string, string>
                {
                    {"TypeOfGain", reason}
                },
                source,
                keyId);
        }

        /// <summary>
        /// Converts loot results into item data and adds each item to the inventory. The returned
        /// list holds the stackable entries as produced by the loot service, followed by the
        /// inventory instances of non-stackable items as returned by AddItem. For example, loot of
        /// coins plus a quest item returns the generated coin data first and then the quest item
        /// object that now sits in the inventory.
        /// </summary>
        public List<IInventoryItemSharedGameData> RewardLoot(IServerContext context, List<LootDropResult> loot, Dictionary<string, string> trackDictionary, EquipmentSource source = EquipmentSource.NoValue, string keyId = "")
        {
            var items = m_lootService.GetItemsFromLoot(loot, true, source);

            var resultItems = new List<IInventoryItemSharedGameData>();
            // Stackable items are collected before any add happens, so these entries are the loot
            // service objects rather than the inventory items they are merged into.
            foreach (var itemSharedGameData in items)
            {
                if (!m_inventoryService.IsNonStackableItem(itemSharedGameData.ItemBalancing.ItemType))
                {
                    resultItems.Add(itemSharedGameData);
                }
            }

            // Every item is added, whether stackable or not; only non-stackable results are
            // appended here, because for those the returned object is the distinct keyed instance
            // the caller needs.
            foreach (var keyValuePair in items)
            {
                var item = AddItem(context, keyValuePair.ItemData.Level, keyValuePair.ItemBalancing.NameId, keyValuePair.ItemData.Value, trackDictionary, keyValuePair.EquipmentSource, keyId);
                if (m_inventoryService.IsNonStackableItem(item.ItemBalancing.ItemType))
                {
                    resultItems.Add(item);
                }
            }

            return resultItems;
        }

        /// <summary>
        /// Later registrations for the same key replace earlier ones, so the repeated Currency,
        /// Unlock and Container lines leave a single OnRemoveBase entry each. Item types not listed
        /// here get no type-specific step on removal.
        /// </summary>
        private void InitOnRemoveMethods()
        {
            AddOnRemoveAction(InventoryItemType.Currency.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.Container.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.UnlockNpc.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.Levelable.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.PowerUp.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.Currency.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.Unlock.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.Unlock.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.Quest.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.Container.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.Flocker.ToString().ToLower(), OnRemoveBase);
            AddOnRemoveAction(InventoryItemType.PointsNonStacking.ToString().ToLower(), OnRemoveBase);
            // Registered last under its own key. RemoveItem calls it unconditionally after any
            // type handler.
            AddOnRemoveAction("OnEachRemove", OnEachRemove);
        }

        /// <summary>
        /// Subtracts and clamps at zero, e.g. value 5 minus 3 gives 2, and minus 7 gives 0. The
        /// caller has already rejected removals larger than the value.
        /// </summary>
        private int OnRemoveBase(IServerContext context, IInventoryItemSharedGameData data, int removed, Dictionary<string, string> reason)
        {
            return Math.Max(0, data.ItemValue - removed);
        }

        /// <summary>
        /// Receives the amount actually removed by the type step, but returns the value unchanged.
        /// </summary>
        private int OnEachRemove(IServerContext context, IInventoryItemSharedGameData item, int removed, Dictionary<string, string> removereason)
        {
            return item.ItemValue;
        }

        /// <summary>
        /// Removes any existing entry first so that re-registering a key replaces its handler
        /// instead of throwing on a duplicate Add.
        /// </summary>
        private void AddOnRemoveAction(string itemName, Func<IServerContext, IInventoryItemSharedGameData, int, Dictionary<string, string>, int> func)
        {
            if (m_onRemoveAction.ContainsKey(itemName)) m_onRemoveAction.Remove(itemName);
            m_onRemoveAction.Add(itemName, func);
        }

        /// <summary>
        /// Puts the reason under "TypeOfUse" and delegates to the name-based dictionary overload.
        /// </summary>
        public bool RemoveItem(IServerContext context, string itemName, int removed, string removeReason, string keyId = "")
        {
            return RemoveItem(context, itemName, removed, new Dictionary<string, string> { { "TypeOfUse", removeReason } }, keyId);
        }

        /// <summary>
        /// Resolves an item by name and delegates to the object overload. A non-empty keyId first
        /// looks for the matching keyed non-stackable item; when that is not found it falls back to
        /// the plain name lookup. Returns false only when neither lookup finds an item, or when the
        /// object overload refuses the removal.
        /// </summary>
        public bool RemoveItem(IServerContext context, string itemName, int removed, Dictionary<string, string> removeTrackingInfo, string keyId = "")
        {
            // A zero removal succeeds at once, without any lookup, handler or event, even for an
            // item the player does not own.
            if (removed == 0) return true;
            var player = context.Player;
            if (!string.IsNullOrEmpty(keyId))
            {
                NonStackableItemSharedGameData item = null;
                if (m_inventoryService.TryGetNonStackableItem(player.Inventory, itemName, keyId, out item))
                {
                    return RemoveItem(context, item, removed, removeTrackingInfo);
                }
            }

            IInventoryItemSharedGameData normalItem;
            if (m_inventoryService.TryGetItemGameData(player.Inventory, itemName, out normalItem))
            {
                return RemoveItem(context, normalItem, removed, removeTrackingInfo);
            }

            return false;
        }

        public bool RemoveItem(IServerContext context, IInventoryItemSharedGameData item, int removed, string removeReason, bool ignoreInventoryChange = false)
        {
            return RemoveItem(context, item, removed, new Dictionary<string, string>() { { "TypeOfUse", removeReason } }, ignoreInventoryChange);
        }

        /// <summary>
        /// Applies a removal to a known item object. Returns false and changes nothing when the
        /// item is null or holds less than the amount. Otherwise the type handler, then
        /// OnEachRemove, set the new value, events fire with the negative delta, and a
        /// non-stackable item that reaches zero leaves the inventory.
        /// </summary>
        public bool RemoveItem(IServerContext context, IInventoryItemSharedGameData item, int removed, Dictionary<string, string> removeTrackingInfo, bool ignoreInventoryChange = false)
        {
            if (item == null)
            {
                return false;
            }

            // Negative amounts are treated as their magnitude, which lets AddItem forward negative
            // adds here unchanged: -3 removes 3.
            if (removed < 0) removed *= -1;
            // With value 2 and removed 3 the check fails and the method returns false before
            // anything is modified.
            if (item.ItemValue - removed < 0) return false;
            var changed = item.ItemValue;
            // Types without a registered remove handler keep their value here, yet the method
            // still returns true.
            if (m_onRemoveAction.ContainsKey(item.ItemBalancing.ItemType.ToString().ToLower()))
            {
                item.ItemValue = m_onRemoveAction[item.ItemBalancing.ItemType.ToString().ToLower()].Invoke(context, item, removed, removeTrackingInfo);
            }
            // The amount passed is the change actually made by the type step: old 10, new 7 gives
            // 3.
            item.ItemValue = m_onRemoveAction["OnEachRemove"].Invoke(context, item, changed - item.ItemValue, removeTrackingInfo);

            var player = context.Player;
            // ignoreInventoryChange suppresses only the two change events; the value change and
            // the zero-value removal below still happen.
            if (!ignoreInventoryChange)
            {
                var valueChangeAmount = item.ItemValue - changed;
                item.RaiseItemDataChanged(valueChangeAmount);

                player.Inventory.RaiseInventoryChanged(item.ItemBalancing.ItemType, item, valueChangeAmount);
            }

            // Only non-stackable items are taken out of the inventory at zero; a stackable item
            // stays with value 0.
            if ((m_inventoryService.IsNonStackableItem(item.ItemBalancing.ItemType)
                 || m_inventoryService.IsNonStackableItem(item.ItemBalancing.ItemType))
                && item.ItemValue == 0)
            {
                player.Inventory.RemoveItemFromInventory(item);
            }

            return true;
        }

        /// <summary>
        /// The Currency key is first bound to OnAddAnything and then replaced by OnAddCurrency,
        /// since AddOnAddAction overwrites. Item types not listed get no type-specific step, so
        /// their value is unchanged before OnEachAdd.
        /// </summary>
        private void InitOnAddMethods()
        {
            AddOnAddAction(InventoryItemType.Currency.ToString().ToLower(), OnAddAnything);
            AddOnAddAction(InventoryItemType.Unlock.ToString().ToLower(), OnAddAnything);
            AddOnAddAction(InventoryItemType.Unlock.ToString().ToLower(), OnAddAnything);

            AddOnAddAction(InventoryItemType.Currency.ToString().ToLower(), OnAddCurrency);

            AddOnAddAction(InventoryItemType.Levelable.ToString().ToLower(), OnAddExperience);
            AddOnAddAction(InventoryItemType.Quest.ToString().ToLower(), OnAddNonStackableExperience);
            AddOnAddAction(InventoryItemType.Flocker.ToString().ToLower(), OnAddFlocker);
            AddOnAddAction(InventoryItemType.UnlockNpc.ToString().ToLower(), OnAddAnything);
            AddOnAddAction(InventoryItemType.PowerUp.ToString().ToLower(), OnAddAnything);
            AddOnAddAction(InventoryItemType.Container.ToString().ToLower(), OnAddAnything);
            AddOnAddAction(InventoryItemType.Container.ToString().ToLower(), OnAddAnything);

            AddOnAddAction(InventoryItemType.PointsNonStacking.ToString().ToLower(), OnAddNonStackablePoints);
            AddOnAddAction("OnEachAdd", OnEachAdd);
        }

        /// <summary>
        /// Add handler for PointsNonStacking items. It stamps the item with the caller's key and,
        /// for the event and PvP score items, checks the player's event or league state and submits
        /// the score. The returned value becomes the item's value, so the early returns of 0 wipe
        /// the points and those returning ItemValue ignore the add.
        /// </summary>
        private int OnAddNonStackablePoints(IServerContext context, IInventoryItemSharedGameData item, ItemAddInfo added, Dictionary<string, string> addreason)
        {
            // For other item classes the cast yields null, both blocks are skipped, and the method
            // simply returns the sum.
            var index = item as NonStackableItemSharedGameData;

            if (index != null)
            {
                index.Data.KeyId = added.KeyId;
            }

            if (index != null)
            {
                var player = context.Player;
                // Event score path. The joined-event checks short-circuit, so the setup is fetched
                // only when the event balancing was found.
                if (index.BalancingData.NameId == "item_points_eventscore")
                {
                    //1. Get current event environment
                    EventBalancingData eventBalancingData = null;
                    EventSetupBalancingData eventSetupBalancingData = null;
                    //2. Check if joined event exist
                    if (!player.SocialEnvironment.EventEnvironment.HasJoinedEvent() ||
                        !player.SocialEnvironment.EventEnvironment.TryGetCurrentEventBalancing(out eventBalancingData, m_eventSetupBalancingProvider, m_eventBalancingProvider) ||
                        !player.SocialEnvironment.EventEnvironment.TryGetCurrentEventSetup(out eventSetupBalancingData, m_eventSetupBalancingProvider))
                    {
                        // Reached when the player has no usable joined event. If some event is
                        // running, the item is keyed to the current or next event setup and the
                        // points are kept, but no score is submitted.
                        if (player.SocialEnvironment.EventEnvironment.IsEventRunning(m_eventSetupBalancingProvider, m_timingService, m_inventoryService, player.Inventory))
                        {
                            eventSetupBalancingData = player.SocialEnvironment.EventEnvironment.GetCurrentOrNextEvent(m_eventSetupBalancingProvider, m_timingService);
                            index.Data.KeyId = eventSetupBalancingData.NameId;
                            return item.ItemValue + added.Added;
                        }

                        // With no running event the handler returns 0, so the item's stored points
                        // are reset.
                        m_logger.Error("[SubmitEventLeaderboardScoreCallback] Try to add first score even if no event is running currently, therefore reset points amount!");
                        return 0;
                    }

                    // A joined event that has already ended keeps the old value; the added points
                    // are dropped.
                    if (player.SocialEnvironment.EventEnvironment.IsJoinedEventOver(m_eventSetupBalancingProvider, m_timingService))
                    {
                        m_logger.Error("[SubmitEventLeaderboardScoreCallback] Try to add score even if your joined event is already over!");
                        return item.ItemValue;
                    }

                    // The key is set before submitting so that the stored item and the submitted
                    // score refer to the same event setup.
                    index.Data.KeyId = eventSetupBalancingData.NameId;
                    // Passes the previous value and the added amount separately, unlike the league
                    // path below, which submits the new total.
                    m_serverLogic.ServerLogicEvent.SubmitEventScore(context, item.ItemValue, added.Added,
                        eventBalancingData,
                        eventSetupBalancingData,
                        player);
                }
                else if (index.BalancingData.NameId == "item_points_pvpscore")
                {
                    // Outside a running league the PvP points are reset to 0.
                    if (!player.SocialEnvironment.LeagueEnvironment.IsLeagueRunning(m_leagueScheduleBalancingDataProvider, m_timingService, m_inventoryService, player.Inventory))
                    {
                        m_logger.Log("[SubmitLeaderboardScoreCallback] Not in League therefore no submit!");
                        return 0;
                    }

                    // After the joined league ends the value stays as it was and nothing is
                    // submitted.
                    if (player.SocialEnvironment.LeagueEnvironment.IsJoinedLeagueOver(m_leagueScheduleBalancingDataProvider, m_timingService))
                    {
                        m_logger.Log("[SubmitLeaderboardScoreCallback] League is finished no point adding possible anymore!");
                        return item.ItemValue;
                    }

                    // The schedule NameId becomes the item's key and the leaderboard name. When no
                    // schedule is found the points are still added, but with no submission.
                    var schedule = player.SocialEnvironment.LeagueEnvironment.GetCurrentOrNextLeagueSchedule(m_leagueScheduleBalancingDataProvider, m_timingService);
                    if (schedule != null)
                    {
                        index.Data.KeyId = schedule.NameId;
                        context.SubmitLeaderboardScoreCallbackRequest(
                            schedule.NameId,
                            player.SocialEnvironment.Data.SocialId, item.ItemValue + added.Added, SubmitScoreCallback);
                    }
                }
            }

            // Reached by every path that accepts the points, including other PointsNonStacking
            // items.
            return item.ItemValue + added.Added;
        }

        /// <summary>
        /// Quest items are keyed by the caller's key and then handled exactly like levelable
        /// experience.
        /// </summary>
        private int OnAddNonStackableExperience(IServerContext context, IInventoryItemSharedGameData item, ItemAddInfo added, Dictionary<string, string> addreason)
        {
            var index = item as NonStackableItemSharedGameData;
            if (index != null)
            {
                index.Data.KeyId = added.KeyId;
            }

            return OnAddExperience(context, item, added, addreason);
        }

        /// <summary>
        /// Treats the item value as experience toward the next level. Returns the experience left
        /// over after any level-ups, which becomes the new ItemValue, and raises Level by the
        /// number of level-ups. The level-up loot is granted through RewardLoot at the new level.
        /// </summary>
        public int OnAddExperience(IServerContext context, IInventoryItemSharedGameData item, ItemAddInfo added, Dictionary<string, string> addreason)
        {
            var existingExperience = item.ItemValue;
            // At or above the maximum level the handler returns 0, so the stored experience is
            // cleared and no loot is given.
            if (m_inventoryService.GetMaxLevelForItem(item.ItemBalancing.NameId) <= item.ItemData.Level)
            {
                return 0;
            }

            // The inventory service computes the level-ups, loot and remainder from the current
            // level, the stored experience and the added amount.
            LevelUpInformation levelups = m_inventoryService.GetLevelUps(item.ItemBalancing.NameId, item.ItemData.Level, existingExperience, added.Added);

            //send progress to quest
            var player = context.Player;
            // Quest triggers fire only for the player rank item, and only when at least one level
            // was gained.
            if (levelups.m_LevelUpAmount > 0 && item.ItemBalancing.NameId == "item_levelable_player_rank")
            {
                int level = m_inventoryService.GetItemValue(context.Player.Inventory, "item_levelable_player_rank");
                m_serverLogic.ServerLogicQuests.RegisterServerTrigger(player.QuestLog, new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelUp, item.ItemBalancing.NameId));
                // The key is built from the level before the increment below, e.g. a rank moving
                // from 4 to 5 registers "level_4", with the stored rank value passed as the Set
                // operand.
                m_serverLogic.ServerLogicQuests.RegisterServerTrigger(player.QuestLog, new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.LevelReached, "level_" + item.ItemData.Level, TriggerRequirementOperationType.Set, level));
            }

            // The level is raised before loot generation so that the loot is produced at the new
            // level.
            item.ItemData.Level += levelups.m_LevelUpAmount;

            // Runs even when no level was gained, with whatever loot list GetLevelUps returned.
            // The nested RewardLoot can itself add items and re-enter AddItem.
            RewardLoot(context, m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, levelups.m_LevelUpLoot, item.ItemData.Level, context), new Dictionary<string, string>
            {
                { "LevelUpAmount", levelups.m_LevelUpAmount.ToString("0")}
            });

            // Example: if GetLevelUps reports one level-up with remainder 30 after 80 stored plus
            // 50 added, the item ends at 30, so the delta seen by OnEachAdd and the change events
            // is -50.
            return levelups.m_RemainderExperience;
        }

        /// <summary>
        /// Add handler for flockers. It gives the flocker a unique id if it has none, may mark it
        /// shiny, and registers an ObtainedFlocker trigger. If the flocker count is within the
        /// inventory limit, the flocker joins the collection and the value is added. Otherwise the
        /// flocker is sent as a buffer message, taken out of the inventory, and the handler returns
        /// 0.
        /// </summary>
        private int OnAddFlocker(IServerContext context, IInventoryItemSharedGameData item, ItemAddInfo added, Dictionary<string, string> addreason)
        {
            var index = item as FlockerSharedGameData;
            var player = context.Player;
            // Ids come from a per-inventory counter: with LastMaxUniqueId 41 the flocker gets 42
            // and the counter is left at 42. A flocker that already has an id keeps it.
            if (index != null && index.Data.UniqueId == 0)
            {
                player.Inventory.Data.LastMaxUniqueId += 1;
                index.Data.UniqueId = player.Inventory.Data.LastMaxUniqueId;
            }

            if (index != null)
            {
                //==SHINYNESS==
                float chance = 0f;
                List<float> chances = new List<float>(5);

                // Shiny rolls happen only once the player owns the shiny unlock item; without it,
                // chances stays empty and the chance stays 0.
                if (m_inventoryService.GetItemValue(player.Inventory, "item_unlock_shiny") > 0)
                {
                    // Hatchable sources get no chance list, and the forced sources set their flag
                    // directly. Only other sources read a list named "shiny_chance_" plus the
                    // lowercased source.
                    switch (added.Source)
                    {
                        case EquipmentSource.newHatchable:
                            break;
                        case EquipmentSource.ForcedShinyGold:
                            index.Data.IsShinyGold = true;
                            break;
                        case EquipmentSource.ForcedShinyXp:
                            index.Data.IsShinyExp = true;
                            break;
                        default:
                            // A failed lookup may leave chances null, which is why the null check
                            // follows.
                            m_globalGamePlayValues.TryGetFloatList("shiny_chance_" + added.Source.ToString().ToLower(), out chances);
                            break;
                    }
                }

                // The list is indexed by rarity stars minus one: with 3 stars and the list [1, 2,
                // 5, 10, 20], the chance is 5. A list shorter than the star count leaves the
                // chance at 0.
                if (chances != null && chances.Count >= index.BalancingData.RarityStars)
                {
                    chance = chances[Math.Max(0, index.BalancingData.RarityStars - 1)];
                }

                // The chance is a percentage: 5 becomes 0.05 and is compared with a uniform roll
                // in [0, 1).
                bool isShiny = m_random.NextDouble() <= chance / 100d;
                if (isShiny)
                {
                    //Random exp or gold shiny
                    int goldShinyChance = 50;
                    // The split between experience and gold shiny comes from "shiny_chance_xp" and
                    // falls back to 50 when absent, giving even odds.
                    if (!m_globalGamePlayValues.TryGetInt("shiny_chance_xp", out goldShinyChance)) goldShinyChance = 50;

                    bool isShinyExp = m_random.NextDouble() <= goldShinyChance / 100d;
                    if (isShinyExp)
                    {
                        index.Data.IsShinyExp = true;
                    }
                    else
                    {
                        index.Data.IsShinyGold = true;
                    }
                }

                // The trigger key combines the name id and the stars, e.g. a 3-star flocker gives
                // NameId + "|stars:3".
                m_serverLogic.ServerLogicQuests.RegisterServerTrigger(player.QuestLog, new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.ObtainedFlocker, index.BalancingData.NameId + $"|stars:{index.BalancingData.RarityStars.ToString()}"));
            }
            //check cap overflow => send flocker as message
            if (context.Player.Inventory.GetCurrentInventoryLimit() >= context.Player.Inventory.Items[InventoryItemType.Flocker].Count)
            {
                // Taken when the inventory limit is at least the current number of flockers; the
                // flocker is registered in the collection by its CollectionId.
                player.Inventory.AddFlockerToCollection(index.BalancingData.CollectionId);

                return item.ItemValue + added.Added;
            }

            // Over the limit, the flocker's data and unique id go into a message instead of
            // staying in the inventory.
            var message = m_serverLogic.ServerLogicMessages.GenerateFlockerInventoryBufferMessage(context, added.Level, index.Data, index.Data.UniqueId.ToString());
            var messageErrors = new List<Requirement>();
            if (!m_serverLogic.ServerLogicMessages.TryAddMessage(context, player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, message), out messageErrors))
            {
                m_logger.Error(GetType(), "Adding flocker inventory buffer message failed with reason: ");
                foreach (var error in messageErrors)
                {
                    m_logger.Error(GetType(), error.ToString());
                }
            }

            // Removed even if adding the message failed; failures are only logged above.
            player.Inventory.RemoveItemFromInventory(item);

            // The highest-flocker-level item tracks the largest level seen: highest 12 and a
            // flocker at 15 add 3, bringing it to 15.
            var maxLevel = m_inventoryService.GetItemValue(context.Player.Inventory, "item_levelable_highest_flocker_level");
            if (index.Data.Level > maxLevel)
            {
                m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_levelable_highest_flocker_level", index.Data.Level - maxLevel, "flockerLevelUp", EquipmentSource.newHatchable);
            }

            // Returning 0 sets the value of the removed item object to 0 before OnEachAdd and the
            // change events run.
            return 0;
        }

        /// <summary>
        /// Overwrites an existing handler for the key rather than throwing on a duplicate Add.
        /// </summary>
        private void AddOnAddAction(string itemName, Func<IServerContext, IInventoryItemSharedGameData, ItemAddInfo, Dictionary<string, string>, int> func)
        {
            if (m_onAddAction.ContainsKey(itemName)) m_onAddAction.Remove(itemName);
            m_onAddAction.Add(itemName, func);
        }

        /// <summary>
        /// Plain accumulation: value 100 plus 50 gives 150.
        /// </summary>
        private int OnAddAnything(IServerContext context, IInventoryItemSharedGameData item, ItemAddInfo added, Dictionary<string, string> addreason)
        {
            return item.ItemValue + added.Added;
        }

        /// <summary>
        /// Add handler for currencies. Event score currency is validated against the joined event
        /// and submitted, and clan contribution is forwarded to the clan score. Every other
        /// currency simply adds.
        /// </summary>
        private int OnAddCurrency(IServerContext context, IInventoryItemSharedGameData item, ItemAddInfo added, Dictionary<string, string> addreason)
        {
            switch (item.ItemBalancing.NameId)
            {
                case "item_currency_eventscore":
                    var player = context.Player;
                    //1. Get current event environment
                    EventBalancingData eventBalancingData = null;
                    EventSetupBalancingData eventSetupBalancingData = null;
                    //2. Check if joined event exist
                    if (!player.SocialEnvironment.EventEnvironment.HasJoinedEvent() || !player.SocialEnvironment.EventEnvironment.TryGetCurrentEventBalancing(out eventBalancingData, m_eventSetupBalancingProvider, m_eventBalancingProvider) || !player.SocialEnvironment.EventEnvironment.TryGetCurrentEventSetup(out eventSetupBalancingData, m_eventSetupBalancingProvider))
                    {
                        // Without a usable joined event, the points are kept if some event is
                        // running, but nothing is submitted.
                        if (player.SocialEnvironment.EventEnvironment.IsEventRunning(m_eventSetupBalancingProvider, m_timingService, m_inventoryService, player.Inventory))
                        {
                            return item.ItemValue + added.Added;
                        }

                        m_logger.Error("[SubmitEventLeaderboardScoreCallback] Try to add first score even if no event is running currently, therefore reset points amount!");
                        // With no running event, the player's whole current amount of this
                        // currency is removed by name and the handler returns 0.
                        m_serverLogic.ServerLogicInventory.RemoveItem(context, item.ItemBalancing.NameId, m_inventoryService.GetItemValue(context.Player.Inventory, item.ItemBalancing.NameId), new Dictionary<string, string>());
                        return 0;
                    }

                    //3. Check if event already over
                    if (player.SocialEnvironment.EventEnvironment.IsJoinedEventOver(m_eventSetupBalancingProvider, m_timingService))
                    {
                        // After the joined event ends, the old value is kept and the added amount
                        // is discarded.
                        m_logger.Error("[SubmitEventLeaderboardScoreCallback] Try to add score even if your joined event is already over!");
                        return item.ItemValue;
                    }

                    // Submits the previous value and the added amount; the break then falls
                    // through to the normal sum.
                    m_serverLogic.ServerLogicEvent.SubmitEventScore(context, item.ItemValue, added.Added,
                        eventBalancingData,
                        eventSetupBalancingData,
                        player);
                    break;
                case "item_currency_clan_contribution":
                    var clanplayer = context.Player;
                    // A player outside a clan gets 0, which resets the stored contribution
                    // currency.
                    if (!clanplayer.SocialEnvironment.IsInClan())
                    {
                        return 0;
                    }

                    // Mirrors the amount into the relative clan contribution levelable, which
                    // re-enters AddItem and its handlers.
                    AddItem(context, 1, "item_levelable_clan_contribution_relativ", added.Added, "", EquipmentSource.NoValue);
                    // The clan score update reports back asynchronously; failures only reach the
                    // log.
                    context.UpdateClanScore(clanplayer.SocialEnvironment.Data.CurrentClanId, added.Added, clanplayer.SocialEnvironment.Data.SocialId, UpdateClanContributionCallback);
                    break;
            }

            // Currencies that match neither case above also end here.
            return item.ItemValue + added.Added;
        }

        /// <summary>
        /// Only logs; a failed clan update does not roll back the currency already added.
        /// </summary>
        private void UpdateClanContributionCallback(FetchClanRequestError error, string errorText)
        {
            if (error != FetchClanRequestError.None)
            {
                m_logger.Error(GetType(), "Failed to submit clan score: " + errorText);
            }
        }

        /// <summary>
        /// Only logs; the league points stay on the item even when the submission fails.
        /// </summary>
        private void SubmitScoreCallback(LeagueRequestError error, string errorText, long score)
        {
            if (error != LeagueRequestError.None)
            {
                m_logger.Error(GetType(), "Failed to submit score: " + errorText);
            }
        }

        /// <summary>
        /// Runs after every type handler. It reports ownership, collection of this item, and
        /// collection of its type to the quest log, then leaves the value unchanged.
        /// </summary>
        private int OnEachAdd(IServerContext context, IInventoryItemSharedGameData item, ItemAddInfo added, Dictionary<string, string> addreason)
        {
            var player = context.Player;
            // OwnItem uses Set with the value after the type step, while the two Collect triggers
            // below add the delta; a negative delta from experience remainders is passed as is.
            m_serverLogic.ServerLogicQuests.RegisterServerTrigger(player.QuestLog, new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.OwnItem, item.ItemBalancing.NameId, TriggerRequirementOperationType.Set, item.ItemValue));
            m_serverLogic.ServerLogicQuests.RegisterServerTrigger(player.QuestLog, new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.Collect, item.ItemBalancing.NameId, TriggerRequirementOperationType.AddValue, added.Added));
            m_serverLogic.ServerLogicQuests.RegisterServerTrigger(player.QuestLog, new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.CollectType, item.ItemBalancing.ItemType.ToString(), TriggerRequirementOperationType.AddValue, added.Added));

            // Returning ItemValue keeps the type handler's result as the final value.
            return item.ItemValue;
        }

        /// <summary>
        /// Puts the reason under "TypeOfUse" and delegates to the name-based dictionary overload.
        /// </summary>
        public IInventoryItemSharedGameData AddItem(IServerContext context, int level, string itemName, int added, string addReason, EquipmentSource source = EquipmentSource.NoValue, string keyId = "")
        {
            return AddItem(context, level, itemName, added, new Dictionary<string, string> { { "TypeOfUse", addReason } }, source, keyId);
        }

        /// <summary>
        /// Finds or creates the inventory item for a name and delegates to the object overload. A
        /// negative amount becomes a removal and returns null. An existing item found by name is
        /// reused; for Quest and PointsNonStacking types, a keyed item with the same name and key
        /// is reused. Otherwise a new item is created with value 0 and initialized in the inventory
        /// before the add.
        /// </summary>
        public IInventoryItemSharedGameData AddItem(IServerContext context, int level, string itemName, int added, Dictionary<string, string> addTrackingInfo, EquipmentSource source = EquipmentSource.NoValue, string keyId = "")
        {
            var player = context.Player;

            // RemoveItem takes the magnitude, so -5 removes 5. The keyId is not passed on, so the
            // plain name lookup is used.
            if (added < 0)
            {
                //Interpret as remove
                RemoveItem(context, itemName, added, addTrackingInfo);
                return null;
            }

            // The info captures the caller's keyId before any override below, so a newly created
            // keyed item gets its final key from its type handler.
            IInventoryItemBalancingData balancing = m_inventoryItemProvider.GetBalancingData(itemName);
            IInventoryItemSharedGameData existingGameItem;
            ItemAddInfo info = new ItemAddInfo { Added = added, Level = level, KeyId = keyId, Source = source };

            // A missing balancing is only logged; the lookups and item creation still run with the
            // name.
            if (balancing == null)
            {
                m_logger.Error("Item Balancing is missing: " + itemName);
            }

            if (m_inventoryService.TryGetItemGameData(player.Inventory, itemName, out existingGameItem))
            {
                return AddItem(context, existingGameItem, info, addTrackingInfo, source);
            }

            //GENERATING ITEM
            if (balancing != null && IsNonStackableItemType(balancing))
            {
                // For event and PvP points the key comes from the current event or league. When
                // that yields nothing, the caller's keyId is used.
                string nonStackableKeyId = GetNonStackableKeyIdForType(context, balancing.ItemType, balancing.NameId);
                if (!string.IsNullOrEmpty(nonStackableKeyId))
                {
                    keyId = nonStackableKeyId;
                }

                // With no key, no keyed match is searched and a new item is generated.
                if (!string.IsNullOrEmpty(keyId))
                {
                    foreach (var existingItem in player.Inventory.Items[balancing.ItemType])
                    {
                        var nonStackableItem = existingItem as NonStackableItemSharedGameData;
                        if (nonStackableItem != null && nonStackableItem.Data.NameId == balancing.NameId && nonStackableItem.Data.KeyId == keyId)
                        {
                            return AddItem(context, nonStackableItem, info, addTrackingInfo, source);
                        }
                    }
                }
            }

            // The new item starts at value 0, so the whole amount is applied through the add
            // handlers.
            return AddItem(context, m_inventoryService.InitItem(player.Inventory, m_inventoryService.GenerateNewInventoryItemGameData(level, itemName, 0, source)), info, addTrackingInfo, source);
        }

        /// <summary>
        /// Returns the current event setup id or league schedule id for PointsNonStacking score
        /// items, and an empty string for every other case, which tells the caller to keep its own
        /// key.
        /// </summary>
        private string GetNonStackableKeyIdForType(IServerContext context, InventoryItemType inventoryItemType, string itemNameId)
        {
            if (inventoryItemType != InventoryItemType.PointsNonStacking)
            {
                return string.Empty;
            }

            switch (itemNameId)
            {
                case "item_points_eventscore":
                    {
                        //1. Get current event environment
                        var player = context.Player;
                        // Refreshes the cached event state; the final false argument is passed
                        // through as given.
                        var cachedEventState = player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(m_eventSetupBalancingProvider, m_eventBalancingProvider, m_inventoryService, player.Inventory, m_timingService, m_logger, false);

                        //2. Check if event is running or future event leaderboard is active
                        if (cachedEventState.m_EventState == PELVAVIO.Shared.vLatest.SharedGameData.EventState.Running || cachedEventState.m_EventState == PELVAVIO.Shared.vLatest.SharedGameData.EventState.JoinedRunning)
                        {
                            // Both the cached state and a live running check must agree before the
                            // event setup id is used.
                            if (player.SocialEnvironment.EventEnvironment.IsEventRunning(m_eventSetupBalancingProvider, m_timingService, m_inventoryService, player.Inventory))
                            {
                                return cachedEventState.m_EventSetup.NameId;
                            }
                        }

                        break;
                    }
                case "item_points_pvpscore":
                    {
                        var player = context.Player;
                        // Unlike the event path, any current or upcoming schedule is accepted
                        // without a running check.
                        var schedule = player.SocialEnvironment.LeagueEnvironment.GetCurrentOrNextLeagueSchedule(m_leagueScheduleBalancingDataProvider, m_timingService);
                        if (schedule != null)
                        {
                            return schedule.NameId;
                        }

                        break;
                    }
            }

            return string.Empty;
        }

        /// <summary>
        /// These two types are the ones matched by name plus key instead of by name alone.
        /// </summary>
        private static bool IsNonStackableItemType(IInventoryItemBalancingData balancing)
        {
            return balancing.ItemType == InventoryItemType.Quest || balancing.ItemType == InventoryItemType.PointsNonStacking;
        }

        /// <summary>
        /// Puts the reason under "TypeOfUse" and delegates to the dictionary overload.
        /// </summary>
        public IInventoryItemSharedGameData AddItem(IServerContext context, IInventoryItemSharedGameData item, ItemAddInfo addInfo, string addReason, EquipmentSource source = EquipmentSource.NoValue)
        {
            return AddItem(context, item, addInfo, new Dictionary<string, string>() { { "TypeOfUse", addReason } }, source);
        }

        /// <summary>
        /// Applies an add to a known item. It caps the amount at the item maximum, logs analytics
        /// for the player inventory, runs the type handler and then OnEachAdd with the real delta,
        /// raises change events, and returns the item. A negative amount is forwarded to RemoveItem
        /// and null is returned.
        /// </summary>
        public IInventoryItemSharedGameData AddItem(IServerContext context, IInventoryItemSharedGameData item, ItemAddInfo addInfo, Dictionary<string, string> addTrackingInfo, EquipmentSource source = EquipmentSource.NoValue)
        {
            var player = context.Player;

            if (addInfo.Added < 0)
            {
                //Interpret as remove
                RemoveItem(context, item, addInfo.Added, addTrackingInfo);
                return null;
            }

            // Caps the add at the maximum: maximum 100, current 95 and adding 10 gives 5.
            if (m_inventoryService.HasReachedItemMaximumAmount(player.Inventory, addInfo.Added, item.ItemBalancing.NameId))
            {
                addInfo.Added = m_inventoryService.GetItemMaximumAmount(player.Inventory, item.ItemBalancing.NameId) - item.ItemValue;
            }

            // The source argument overrides whatever source the info carried.
            addInfo.Source = source;
            // Analytics are sent only for the inventory named "player_inventory" and only for
            // positive amounts, so capped-to-zero adds are not logged.
            if (player.Inventory.BalancingData.NameId == "player_inventory" && addInfo.Added > 0)
            {
                var entries = new Dictionary<string, string>();
                entries.Add("ItemName", item.ItemBalancing.NameId);
                entries.Add("TypeOfItem", item.ItemBalancing.ItemType.ToString());
                entries.Add("Amount", addInfo.Added.ToString("0"));
                // Tracking keys are merged with Dictionary.Add, so a tracking key named
                // "ItemName", "TypeOfItem", "Amount" or "ItemLevel" raises an ArgumentException.
                foreach (var info in addTrackingInfo.Keys)
                {
                    entries.Add(info, addTrackingInfo[info]);
                }
                entries.Add("ItemLevel", item.ItemData.Level.ToString("0"));
                context.AnalyticsSystem.LogEventWithParameters("ItemGained", entries);
            }

            // The old value is kept so that later steps can see how much actually changed.
            var changed = item.ItemValue;
            if (m_onAddAction.ContainsKey(item.ItemBalancing.ItemType.ToString().ToLower()))
            {
                item.ItemValue = m_onAddAction[item.ItemBalancing.ItemType.ToString().ToLower()].Invoke(context, item, addInfo, addTrackingInfo);
            }

            // OnEachAdd receives the type handler's real change rather than the requested amount,
            // and no KeyId. Coins at 100 plus 50 pass 50, while a flocker sent to messages passes
            // the negated old value.
            ItemAddInfo eachInfo = new ItemAddInfo { Added = item.ItemValue - changed, Level = addInfo.Level, Source = source };
            item.ItemValue = m_onAddAction["OnEachAdd"].Invoke(context, item, eachInfo, addTrackingInfo);


            // The events carry the net change of both steps.
            var itemValueChangeAmount = item.ItemValue - changed;
            item.RaiseItemDataChanged(itemValueChangeAmount);
            player.Inventory.RaiseInventoryChanged(item.ItemBalancing.ItemType, item, itemValueChangeAmount);

            return item;
        }

        #endregion

        #region Conditional Inventory

        /// <summary>
        /// For each conditional inventory entry whose requirements pass, executes those
        /// requirements and then applies its loot content. Content rows are grouped by KeyId, and
        /// each KeyId indexes ContentTypes to choose between item and timer handling. Entries that
        /// fail their requirements are skipped silently.
        /// </summary>
        public void ApplyConditionalInventoryChanges(IServerContext context, List<ConditionalInventoryBalancingData> conditionalInventoryBalancingDatas, IRequirementService requirementService, ILootService lootService, IInventoryService inventoryService)
        {
            var player = context.Player;
            //apply conditional inventory
            foreach (var inventory in conditionalInventoryBalancingDatas)
            {
                // The check runs first and the requirements are executed only afterwards, so a
                // failing entry leaves the player untouched.
                if (!requirementService.CheckGenericRequirements(player, inventory.DropRequirements))
                {
                    continue;
                }

                m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, inventory.DropRequirements, new Dictionary<string, string>());

                //Restructure keyed loot table
                var resturcturedContent = new Dictionary<int, List<LootDropTable>>();
                // Rows sharing a KeyId form one loot table list: rows with keys 0, 1 and 0 give
                // two lists.
                foreach (var keyedLootDropTable in inventory.Content)
                {
                    if (!resturcturedContent.ContainsKey(keyedLootDropTable.KeyId))
                    {
                        resturcturedContent.Add(keyedLootDropTable.KeyId, new List<LootDropTable>());
                    }

                    resturcturedContent[keyedLootDropTable.KeyId].Add(new LootDropTable { Amount = keyedLootDropTable.Amount, NameId = keyedLootDropTable.NameId });
                }

                foreach (var kvp in resturcturedContent)
                {
                    var lootDropTableList = kvp.Value;
                    // A key with no matching content type is skipped, e.g. key 2 when ContentTypes
                    // has two entries.
                    if (inventory.ContentTypes.Count <= kvp.Key) continue;

                    // An enum value outside Item and Timer throws, which stops the remaining
                    // entries.
                    switch (inventory.ContentTypes[kvp.Key])
                    {
                        case ConditionalLootTableContentType.Item:
                            EvaluateConditionalInventoryLootTableItems(context, inventory, lootDropTableList, lootService, inventoryService);
                            break;
                        case ConditionalLootTableContentType.Timer:
                            EvaluateConditionalInventoryLootTableTimers(context, inventory, lootDropTableList, lootService, inventoryService);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        /// <summary>
        /// Add and Set both start or refresh timers; Remove deletes them. Other modification types
        /// throw.
        /// </summary>
        private void EvaluateConditionalInventoryLootTableTimers(IServerContext context, ConditionalInventoryBalancingData conditionalInventoryBalancingData, List<LootDropTable> lootDropTableList, ILootService lootService, IInventoryService inventoryService)
        {
            switch (conditionalInventoryBalancingData.ModificationType)
            {
                case ConditionalLootTableModificationType.Add:
                // Set is handled the same way as Add for timers.
                case ConditionalLootTableModificationType.Set:
                    EvaluateConditionalInventoryAddLootTableTimers(context, lootService, conditionalInventoryBalancingData, lootDropTableList, inventoryService);
                    break;
                case ConditionalLootTableModificationType.Remove:
                    EvaluateConditionalInventoryRemoveLootTableTimers(context, lootService, conditionalInventoryBalancingData, lootDropTableList, inventoryService);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Loot is generated at level 1, and each resulting NameId names a timer to remove.
        /// </summary>
        private void EvaluateConditionalInventoryRemoveLootTableTimers(IServerContext context, ILootService lootService, ConditionalInventoryBalancingData conditionalInventoryBalancingData, List<LootDropTable> lootDropTableList, IInventoryService inventoryService)
        {
            var player = context.Player;
            var lootDropResults = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, lootDropTableList, 1, context);
            foreach (var dropRes in lootDropResults)
            {
                inventoryService.RemoveTimer(player.Inventory, dropRes.NameId);
            }
        }

        /// <summary>
        /// Each generated NameId gets a timer started or refreshed at the current timestamp; the
        /// returned timer is not used.
        /// </summary>
        private void EvaluateConditionalInventoryAddLootTableTimers(IServerContext context, ILootService lootService, ConditionalInventoryBalancingData conditionalInventoryBalancingData, List<LootDropTable> lootDropTableList, IInventoryService inventoryService)
        {
            var player = context.Player;
            var lootDropResults = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, lootDropTableList, 1, context);
            
            foreach (var dropRes in lootDropResults)
            {
                var timer = inventoryService.AddOrUpdateTimer(player.Inventory, dropRes.NameId,
                    m_timingService.GetCurrentTimestamp());
            }
        }

        /// <summary>
        /// Dispatches by modification type, using the entry's InitializingLevel for loot
        /// generation; other types throw.
        /// </summary>
        private void EvaluateConditionalInventoryLootTableItems(IServerContext context, ConditionalInventoryBalancingData conditionalInventoryBalancingData, List<LootDropTable> lootDropTableList, ILootService lootService, IInventoryService inventoryService)
        {
            //Evaluate content change
            switch (conditionalInventoryBalancingData.ModificationType)
            {
                case ConditionalLootTableModificationType.Add:
                    EvaluateConditionalInventoryAddLootTableItems(context, lootDropTableList, conditionalInventoryBalancingData.InitializingLevel, lootService);
                    break;
                case ConditionalLootTableModificationType.Remove:
                    EvaluateConditionalInventoryRemoveLootTableItems(context, lootService, lootDropTableList, conditionalInventoryBalancingData.InitializingLevel);
                    break;
                case ConditionalLootTableModificationType.Set:
                    EvaluateConditionalInventorySetLootTableItems(context, conditionalInventoryBalancingData, lootDropTableList, inventoryService, lootService);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Turns target amounts into differences against what the player holds, then adds the
        /// positive ones and removes the negative ones. A target of 10 with 4 held adds 6; a target
        /// of 2 with 5 held gives -3 and goes to removal, and an equal amount is left alone.
        /// </summary>
        private void EvaluateConditionalInventorySetLootTableItems(IServerContext context, ConditionalInventoryBalancingData conditionalInventoryBalancingData, List<LootDropTable> lootDropTableList, IInventoryService inventoryService, ILootService lootService)
        {
            var player = context.Player;
            List<LootDropTable> removeList = new List<LootDropTable>();
            List<LootDropTable> addList = new List<LootDropTable>();
            foreach (var lootDropTable in lootDropTableList)
            {
                // The table NameId is used directly as the item name for the held amount.
                var newLootDropTable = new LootDropTable
                {
                    NameId = lootDropTable.NameId,
                    Amount = (lootDropTable.Amount - inventoryService.GetItemValue(player.Inventory, lootDropTable.NameId))
                };

                // Negative differences stay negative in the table; RemoveItem takes the magnitude
                // of each resulting value.
                if (newLootDropTable.Amount < 0)
                {
                    removeList.Add(newLootDropTable);
                }
                else if (newLootDropTable.Amount > 0)
                {
                    addList.Add(newLootDropTable);
                }
            }

            // Adds run before removes.
            if (addList.Count > 0)
            {
                EvaluateConditionalInventoryAddLootTableItems(context, addList, conditionalInventoryBalancingData.InitializingLevel, lootService);
            }
            if (removeList.Count > 0)
            {
                EvaluateConditionalInventoryRemoveLootTableItems(context, lootService, removeList, conditionalInventoryBalancingData.InitializingLevel);
            }
        }

        /// <summary>
        /// Generates loot from the tables and removes each result by name and value, ignoring
        /// whether each removal succeeded.
        /// </summary>
        private void EvaluateConditionalInventoryRemoveLootTableItems(IServerContext context, ILootService lootService, List<LootDropTable> dropTables, int level)
        {
            var lootDropResults = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, dropTables, level, context);
            foreach (var dropRes in lootDropResults)
            {
                // A missing item, or one holding too little, makes RemoveItem return false and is
                // otherwise ignored.
                RemoveItem(context, dropRes.NameId, dropRes.Value, new Dictionary<string, string>());
            }
        }

        /// <summary>
        /// Generates loot at the given level and grants it through RewardLoot with empty tracking
        /// info; the returned list is passed through.
        /// </summary>
        private List<IInventoryItemSharedGameData> EvaluateConditionalInventoryAddLootTableItems(IServerContext context, List<LootDropTable> dropTables, int level, ILootService lootService)
        {
            return RewardLoot(context,
            m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, dropTables, level, context), new Dictionary<string, string>());
        }
        #endregion
        #region Cheat

        /// <summary>
        /// Raises the item's Level by one inside ObservePlayerChanges so that the change objects
        /// record it, then hands the collected changes to the callback. The item value and level-up
        /// loot are not touched.
        /// </summary>
        public void LevelUpFlockerCheat(IServerContext context, IInventoryItemSharedGameData item, Action<GenericSharedDataObject> callback)
        {
            var player =
            context.Player;
            // The lambda runs inside ObservePlayerChanges; it always returns true.
            Func<bool> validationAction = () =>
            {
                item.ItemData.Level += 1;
                return true;
            };

            var data = new GenericSharedDataObject
            {
                InventoryChanges =
                    new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.
                        InventoryChangesSharedDataObject(),
                QuestChanges =
                    new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject(),
                SocialChanges =
                    new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject()
            };
            // Fills the three change objects with whatever the action changes on the player.
            player.ObservePlayerChanges(data.InventoryChanges, data.QuestChanges, data.SocialChanges, validationAction,
                m_logger
                );

            // The callback is invoked once, after observation.
            callback(data);
        }

        #endregion

        #region Pig Collection

        /// <summary>
        /// Adds each named pig's CollectionId to the player's collection. Names without balancing
        /// are logged as errors, and collection ids of zero or below are logged and skipped. Uses
        /// the provider passed in rather than the stored pig provider.
        /// </summary>
        public void UpdatePigCollection(IServerContext context, List<string> pigsToAdd, IBalancingDataProvider<PigBalancingData> pigBalancingDataProvider)
        {
            var player = context.Player;

            foreach (var pigNameId in pigsToAdd)
            {
                // A missing pig does not stop the loop; the remaining names are still processed.
                PigBalancingData pigBalancing = pigBalancingDataProvider.GetBalancingData(pigNameId);
                if(pigBalancing == null) {
                    m_logger.Error("ServerLogicInventory: Trying to add pig '" + pigNameId + "' to collection but unable to locate balancing!");
                    continue;
                }

                // Ids of zero or below mark pigs outside the collection.
                if(pigBalancing.CollectionId <= 0) {
                    m_logger.Log("ServerLogicInventory: Trying to add non-collectible pig '" + pigNameId + "' with id " + pigBalancing.CollectionId + " to collection.");
                    continue;
                }

                player.Inventory.AddPigToCollection(pigBalancing.CollectionId);
            }

            return;
        }

        /// <summary>
        /// Claims a collection reward for a flocker or a pig. It looks up the balancing, builds a
        /// loot table key from rarity and evolution or from boss tag and size, grants that table's
        /// loot inside ObservePlayerChanges, marks the reward as claimed, and fires a quest
        /// trigger. Each failure sets RequestError, calls the callback once and returns.
        /// </summary>
        public void ClaimCollectionReward(IServerContext context, string nameId, bool isFlocker, Action<GenericSharedDataObject> callback)
        {
            var player = context.Player;

            var data = new GenericSharedDataObject
            {
                InventoryChanges = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(),
                QuestChanges = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject(),
                SocialChanges = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject(),
            };

            // isFlocker chooses which balancing provider is queried for the same nameId.
            IBalancingData balancingData = null;
			if(isFlocker) {
				balancingData = m_flockerBalancingProvider.GetBalancingData(nameId);
			} else {
				balancingData = m_pigBalancingProvider.GetBalancingData(nameId);
			}
			// A missing balancing ends the request before any inventory change.
			if(balancingData == null)
			{
				m_logger.Error("Unable to locate " + (isFlocker ? "flocker" : "pig") + " balancing: " + nameId);

				data.Error = GenericSharedError.RequestError;
				callback(data);
				return;
			}

			string lootTableKey = string.Empty;
			int collectionId = 0;
			if(isFlocker) {
				var flockerBalancing = (balancingData as FlockerBalancingData);

				collectionId = flockerBalancing.CollectionId;
				// E.g. 3 rarity stars and evolution state 2 give "flocker_unlock_r3_e2".
				lootTableKey = "flocker_unlock_r" + flockerBalancing.RarityStars + "_e" + flockerBalancing.EvolutionState;
			}
			else { 
				var pigBalancing = (balancingData as PigBalancingData);

				collectionId = pigBalancing.CollectionId;
				// Bosses are recognised by either capitalisation of the tag and always use
				// "pig_unlock_boss".
				lootTableKey = "pig_unlock_";
				if(pigBalancing.Tags.Contains("Boss") || pigBalancing.Tags.Contains("boss")) {
					lootTableKey += "boss";
				}
				else {
					// The size name is lowercased and "pig" is stripped, so a size whose name
					// lowercases to "largepig" gives "pig_unlock_large".
					lootTableKey += pigBalancing.SizeType.ToString().ToLower().Replace("pig", "");
				}
			}

			if(string.IsNullOrEmpty(lootTableKey)) {
				m_logger.Error("Unable to locate reward loot table for " + (isFlocker ? "flocker" : "pig") + " balancing: " + nameId);

				data.Error = GenericSharedError.RequestError;
				callback(data);
				return;
			}

			List<LootDropTable> lootTable = null; 
			// The key must exist among the global gameplay loot tables; otherwise the request
			// fails with RequestError.
			if(!m_globalGamePlayValues.TryGetLootTable(lootTableKey, out lootTable))
			{
				m_logger.Error("Unable to locate loot table: " + lootTableKey);

				data.Error = GenericSharedError.RequestError;
				callback(data);
				return;
			}

            // Everything that changes the player happens inside this action, so
            // ObservePlayerChanges records the loot, the claim and the quest trigger together.
            Func<bool> rewardAction = () =>
            {
                // Generated at level 1 with the player as the final argument, where the other call
                // sites pass the context.
                var dropTables = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, lootTable, 1, player);
                if (dropTables != null && dropTables.Count > 0)
                {
                    m_serverLogic.ServerLogicInventory.RewardLoot(context, dropTables, new Dictionary<string, string>());
                }

                // The claim and the trigger happen even when the loot table produced nothing.
                if (isFlocker)
                {
                    player.Inventory.ClaimFlockerCollectionReward(collectionId);
                    m_serverLogic.ServerLogicQuests.RegisterServerTrigger(context.Player.QuestLog, new QuestTriggerSetup(TargetType.CollectFlocker, nameId));
                }
                else
                {
                    player.Inventory.ClaimPigCollectionReward(collectionId);
                    m_serverLogic.ServerLogicQuests.RegisterServerTrigger(context.Player.QuestLog, new QuestTriggerSetup(TargetType.CollectPig, nameId));
                }

                return true;
            };
            // The change objects are filled by this call and then sent back through the callback.
            player.ObservePlayerChanges(data.InventoryChanges, data.QuestChanges, data.SocialChanges, rewardAction, m_logger);

            callback(data);
        }

        #endregion

        #region CoinDoublerReward

        /// <summary>
        /// Grants coinAmount of "item_currency_soft" at the player's level, tagged with reason
        /// "video_coin_doubler", and returns the observed changes through the callback. A negative
        /// amount would become a removal through AddItem.
        /// </summary>
        public void CollectCoinDoublerVideoReward(IServerContext context, int coinAmount, Action<GenericSharedDataObject> callback)
        {
            var player = context.Player;

            var data = new GenericSharedDataObject
            {
                InventoryChanges = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.InventoryChangesSharedDataObject(),
                QuestChanges = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.QuestChangesSharedDataObject(),
                SocialChanges = new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects.SocialChangesSharedDataObject(),
            };
            Func<bool> rewardAction = () =>
            {
                Dictionary<string, string> trackingInfos = new Dictionary<string, string>();
                trackingInfos.Add("reason", "video_coin_doubler");
                // Goes through the full add path, so the maximum-amount cap, analytics, the
                // currency handler and quest triggers all apply.
                AddItem(context, context.Player.GetLevel(m_inventoryService), "item_currency_soft", coinAmount, trackingInfos);
                return true;
            };
            player.ObservePlayerChanges(data.InventoryChanges, data.QuestChanges, data.SocialChanges, rewardAction, m_logger);

            callback(data);
        }

        #endregion
    }
}
