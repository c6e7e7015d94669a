/*
 * Builds string-keyed parameter dictionaries for gameplay, shop, social and technical moments and
 * hands each one to the analytics tracker under a fixed event name. Each public Track method first
 * writes its event-specific keys. Most then merge shared snapshots from the helper methods at the
 * bottom: player status (levels, payments, hard currency, clan, friends, flocker maxima), numbered
 * per-flocker rows and currency balances. The helpers write into the dictionary they receive and
 * return that same dictionary, so a later write replaces an earlier key of the same name. Most
 * Track methods catch every exception, so a failure drops that event instead of reaching the
 * caller.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.Misc
{
	/// <summary>
	/// Holds only readonly services set at construction and builds a fresh dictionary on every
	/// call, so Track calls do not depend on each other or on their order.
	/// </summary>
	public class AnalyticsHelper : IAnalyticsHelper
    {
        /// <summary>
        /// Every event built here ends in one call to LogEventWithParameters on this tracker,
        /// always with false as the last argument.
        /// </summary>
        private readonly IAnalyticsSystem m_tracker;
        /// <summary>
        /// Source of every inventory-backed value sent: currency balances, the tutorial and league
        /// unlock items, revive tokens and the scout item. It is also passed into the player's
        /// level and progression lookups.
        /// </summary>
        private readonly IInventoryService m_inventoryService;
        /// <summary>
        /// Looked up by the combat's mission balancing id to get the mission type, which decides
        /// how enemy power is computed and whether the co-op friend check runs.
        /// </summary>
        private readonly IBalancingDataProvider<ScoutTargetHotspotBalancingData> m_scoutTargetHotspotBalancingProvider;
        /// <summary>
        /// Passed to both the player's and the partner's team power calculations.
        /// </summary>
        private readonly IBalancingDataProvider<CombatValueProgressionBalancingData> m_combatValueProgressionBalancingProvider;
        /// <summary>
        /// Maps a flocker NameId to balancing data whose BirdType is sent as the color and whose
        /// RarityStars is sent as rarity. Each flocker row and each owned flocker in the status
        /// snapshot costs one lookup.
        /// </summary>
        private readonly IBalancingDataProvider<FlockerBalancingData> m_flockerBalancingProvider; 
        /// <summary>
        /// Supplies the story-progression pig team power, split by difficulty, for enemy power in
        /// non-PvP battles.
        /// </summary>
        private readonly IBalancingDataProvider<PigProgressionBalancingData> m_pigProgressionBalancingProvider;
        private readonly GlobalGamePlayValues m_globalGamePlayValuesProvider;
        /// <summary>
        /// Turns the daily login loot entry into item game data so the reward's item name can be
        /// reported.
        /// </summary>
        private readonly ILootService m_lootService;


        /// <summary>
        /// Resolves the four balancing providers from the balancing service once, here, so later
        /// tracking calls never go back to the service.
        /// </summary>
        public AnalyticsHelper(IAnalyticsSystem tracker, IInventoryService inventoryService, ILootService lootService, GlobalGamePlayValues globalGamePlayValuesProvider, IBalancingDataService balancing)
        {
            m_tracker = tracker;
            m_inventoryService = inventoryService;
            m_globalGamePlayValuesProvider = globalGamePlayValuesProvider;
            m_flockerBalancingProvider = balancing.GetBalancingDataProvider<FlockerBalancingData>();
            m_pigProgressionBalancingProvider = balancing.GetBalancingDataProvider<PigProgressionBalancingData>();
            m_scoutTargetHotspotBalancingProvider = balancing.GetBalancingDataProvider<ScoutTargetHotspotBalancingData>();
            m_combatValueProgressionBalancingProvider = balancing.GetBalancingDataProvider<CombatValueProgressionBalancingData>();
            m_lootService = lootService;
        }

        /// <summary>
        /// Sets the same fields as the other constructor but receives the four balancing providers
        /// ready-made instead of resolving them from a service.
        /// </summary>
        public AnalyticsHelper(IAnalyticsSystem tracker, IInventoryService inventoryService, ILootService lootService, GlobalGamePlayValues globalGamePlayValuesProvider,
            IBalancingDataProvider<ScoutTargetHotspotBalancingData> scoutTargetHotspotBalancingProvider,
            IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingProvider,
            IBalancingDataProvider<FlockerBalancingData> flockerBalancingProvider,
            IBalancingDataProvider<PigProgressionBalancingData> pigProgressionBalancingProvider)
        {
            m_tracker = tracker;
            m_inventoryService = inventoryService;
            m_globalGamePlayValuesProvider = globalGamePlayValuesProvider;
            m_flockerBalancingProvider = flockerBalancingProvider;
            m_pigProgressionBalancingProvider = pigProgressionBalancingProvider;
            m_scoutTargetHotspotBalancingProvider = scoutTargetHotspotBalancingProvider;
            m_combatValueProgressionBalancingProvider = combatValueProgressionBalancingProvider;
            m_lootService = lootService;

        }

        #region event_flocker_gain
        /// <summary>
        /// Order of writes matters: inventory limit, then the caller's reason pairs, then player
        /// status, then the flocker's row under the 01 index. A reason key that matches a later key
        /// is replaced, so a reason entry named player_level would be overwritten by the real
        /// level.
        /// </summary>
        public void TrackFlockerGainedAnalytics(PlayerSharedGameData player, FlockerSharedGameData flocker, Dictionary<string, string> addreason)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["inventory_size"] = player.Inventory.GetCurrentInventoryLimit().ToString();
                // A null reason dictionary is accepted and simply adds no keys.
                if (addreason != null)
                {
                    foreach (var pair in addreason)
                    {
                        analyticsParameters[pair.Key] = pair.Value;
                    }
                }

                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                // The single flocker is wrapped in a one-item list so its stats land under
                // flocker_01_name, flocker_01_level and so on.
                analyticsParameters = GetFlockerStatsForTracking(player, analyticsParameters, new List<FlockerSharedDataObject>() { flocker.Data });
                m_tracker.LogEventWithParameters("flocker_gain", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_player_quest_complete
        public void TrackQuestCompletedAnalytics(QuestSharedGameData quest, PlayerSharedGameData player)
        {
            try
            {
                // A null quest sends nothing. A null player instead fails inside the status
                // helper, and the catch drops the event.
                if (quest == null)
                {
                    return;
                }

                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["quest_id"] = quest.BalancingData.NameId;
                analyticsParameters["quest_type"] = quest.BalancingData.QuestType.ToString();
                analyticsParameters["quest_state"] = quest.Data.Status.ToString();

                // Task keys are numbered from 01 in task order, so the third task writes
                // quest_task_03_name and quest_task_03_status. The "00" format only pads to two
                // digits, so a hundredth task would give 100.
                int index = 1;
                foreach (var task in quest.Data.Tasks)
                {
                    analyticsParameters["quest_task_XX_name".Replace("XX", index.ToString("00"))] = task.NameId;
                    analyticsParameters["quest_task_XX_status".Replace("XX", index.ToString("00"))] = task.Status.ToString();
                    index++;
                }

                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("quest_completed", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_adventure_result
        /// <summary>
        /// Unlike most trackers here there is no try/catch, so a null adventure or player, or any
        /// failure in the status helper, propagates to the caller.
        /// </summary>
        public void TrackAdventureFinishedAnalytics(AdventureMissionSharedDataObject adventure, PlayerSharedGameData player)
        {
            var analyticsParameters = new Dictionary<string, string>();
            analyticsParameters["adventure_id"] = adventure.NameId;
            analyticsParameters["adventure_power"] = adventure.TeamPower.ToString();
            analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
            m_tracker.LogEventWithParameters("adventure_result", analyticsParameters, false);
        }
        #endregion

        #region event_daily_login
        public void TrackDailyLoginAnalytics(DailyLoginSharedDataObject login, PlayerSharedGameData player)
        {
            try
            {
                if (login == null)
                    return;

                // Progression is used as a zero-based index into DailyLoot, so nothing is sent
                // once it reaches the loot count. With 7 entries, progression 7 returns early and
                // progression 3 reads DailyLoot[3]. A negative value throws on indexing and the
                // catch drops the event.
                if (login.DailyLoot.Count <= login.Progression)
                    return;

                var analyticsParameters = new Dictionary<string, string>();
                // num_days carries the same zero-based progression value that was used as the
                // index.
                analyticsParameters["num_days"] = login.Progression.ToString();

                IInventoryItemSharedGameData gameItem = null;
                // Only the first item produced from that single loot drop is kept. If the drop
                // yields no items, login_reward is sent as an empty string.
                foreach (var gameItemData in m_lootService.GetItemsFromLoot(new List<LootDropResult>() { login.DailyLoot[login.Progression] }, false, EquipmentSource.Loot))
                {
                    gameItem = gameItemData;
                    break;
                }

                analyticsParameters["login_reward"] = gameItem != null ? gameItem.ItemBalancing.NameId : "";
                // The inventory helper already adds player status, a numbered row for every owned
                // flocker and all tracked currency balances.
                analyticsParameters = GetInventoryStatsForTracking(player, analyticsParameters);
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("daily_login", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_special_offer_result
        /// <summary>
        /// Reports a special offer outcome using the caller's result string as-is, together with
        /// the offer id and the show-window length computed below.
        /// </summary>
        public void TrackSpecialOfferAnalytics(OfferBalancingData offer, string result, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["special_offer_result"] = result;
                analyticsParameters["specia_offer_id"] = offer.NameId;

                // A timestamp requirement that is absent counts as 0, so the duration is only
                // meaningful when both "after" and "before" exist. For example, after = 400 and
                // before = 1000 gives "600".
                long before = 0, after = 0;
                if (offer.ShowRequirements != null)
                foreach (var pair in offer.ShowRequirements)
                {
                    // Only CheckTimestamp requirements named exactly "after" or "before" are read.
                    // If several share a name, the last one in the list wins.
                    if (pair.RequirementType == RequirementType.CheckTimestamp)
                    {
                        if (pair.NameId == "after") after = (long)pair.Value;
                        else if (pair.NameId == "before") before = (long)pair.Value;
                    }
                }

                analyticsParameters["special_offer_duration"] = (before - after).ToString();
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("special_offer_result", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_gacha_used
        /// <summary>
        /// The pulled flockers' numbered rows are written before player status; the two sets of
        /// keys do not overlap, so neither replaces the other.
        /// </summary>
        public void TrackGachaUsedAnalytics(List<FlockerSharedDataObject> flockerList, OfferBalancingData offer, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["gacha_type"] = offer.NameId;
                analyticsParameters = GetFlockerStatsForTracking(player, analyticsParameters, flockerList);

                var currencyType = "0";
                var currencyAmount = "";

                if (offer.BuyRequirements != null)
                {
                    // Only the first PayItem or PayAll requirement is read. Without one,
                    // gacha_currency_type stays "0", and gacha_currency_amount is sent empty.
                    foreach (var requirement in offer.BuyRequirements)
                    {
                        if (requirement.RequirementType == RequirementType.PayItem || requirement.RequirementType == RequirementType.PayAll)
                        {
                            currencyAmount = requirement.Value.ToString();
                            currencyType = requirement.NameId;
                            break;
                        }
                    }
                }

                analyticsParameters["gacha_currency_type"] = currencyType;
                analyticsParameters["gacha_currency_amount"] = currencyAmount;

                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("gacha_used", analyticsParameters, false);
            }
            catch(Exception e) {}
        }
        #endregion

        #region event_fusion_used
        /// <summary>
        /// Instead of numbered rows, the two flockers get rows labelled source and target, such as
        /// flocker_source_level and flocker_target_level, built by putting those words in place of
        /// XX in the same templates the numbered rows use.
        /// </summary>
        public void TrackFusionAnalytics(FlockerSharedDataObject source, FlockerSharedDataObject target, float xp, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                // Balancing is looked up by each flocker's NameId, and the same variable is reused
                // for the target below. The source's color and rarity must be written before it is
                // reassigned.
                var balancingData = m_flockerBalancingProvider.GetBalancingData(source.NameId);
                analyticsParameters["flocker_XX_name".Replace("XX", "source")] = source.NameId;
                analyticsParameters["flocker_XX_level".Replace("XX", "source")] = source.Level.ToString();
                analyticsParameters["flocker_XX_prestige_level".Replace("XX", "source")] = source.PrestigeLevel.ToString();
                analyticsParameters["flocker_XX_color".Replace("XX", "source")] = balancingData.BirdType;
                analyticsParameters["flocker_XX_rarity".Replace("XX", "source")] = balancingData.RarityStars.ToString();
                // inteam is "True" or "False", from bool.ToString on membership in the player's
                // selected flocker list.
                analyticsParameters["flocker_XX_inteam".Replace("XX", "source")] = player.SelectedFlockerList.Contains(source.UniqueId).ToString();

                balancingData = m_flockerBalancingProvider.GetBalancingData(target.NameId);
                analyticsParameters["flocker_XX_name".Replace("XX", "target")] = target.NameId;
                analyticsParameters["flocker_XX_level".Replace("XX", "target")] = target.Level.ToString();
                analyticsParameters["flocker_XX_prestige_level".Replace("XX", "target")] = target.PrestigeLevel.ToString();
                analyticsParameters["flocker_XX_color".Replace("XX", "target")] = balancingData.BirdType;
                analyticsParameters["flocker_XX_rarity".Replace("XX", "target")] = balancingData.RarityStars.ToString();
                analyticsParameters["flocker_XX_inteam".Replace("XX", "target")] = player.SelectedFlockerList.Contains(target.UniqueId).ToString();
                // The transferred experience is sent exactly as given by the caller; nothing here
                // computes it.
                analyticsParameters["xp_transfered"] = xp.ToString();
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);

                m_tracker.LogEventWithParameters("fusion_used", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_evolution_result
        public void TrackEvolutionAnalytics(string flockerName, string evolvedFlockerName, string result, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["flocker_name"] = flockerName;
                // The level is not read from any data. A name containing "e0" reports "20" and any
                // other name reports "50". A null name throws on Contains, and the catch drops the
                // event.
                analyticsParameters["flocker_level"] = flockerName.Contains("e0") ? "20": "50";
                analyticsParameters["evolution_flocker_name"] = evolvedFlockerName;
                analyticsParameters["result"] = result;
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("evolution_result", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_social_interaction
        /// <summary>
        /// The action string is sent unchanged as the interaction type, alongside the player
        /// snapshot.
        /// </summary>
        public void TrackSocialInteraction(string action, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["type"] = action;
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("social_interaction", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_pvp_league_result
        /// <summary>
        /// Position, bracket and league are passed through as the caller formatted them; nothing
        /// here parses or validates them.
        /// </summary>
        public void TrackArenaResultAnalytics(string position, string bracket, string league, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["player_position"] = position;
                analyticsParameters["bracket"] = bracket;
                analyticsParameters["league"] = league;
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("pvp_league_result", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_startup_error
        /// <summary>
        /// The only key is the raw reason string: no player snapshot is attached, and there is no
        /// try/catch.
        /// </summary>
        public void TrackStartupError(string str)
        {
            var analyticsParameters = new Dictionary<string, string>();
            analyticsParameters["error_reason"] = str;
            m_tracker.LogEventWithParameters("startup_error", analyticsParameters, false);
        }
        #endregion

        #region event_server_error
        /// <summary>
        /// There is no try/catch, so an exception from the player status helper, for example on a
        /// null player, reaches the caller.
        /// </summary>
        public void TrackServerError(string error, PlayerSharedGameData player)
        {
            var analyticsParameters = new Dictionary<string, string>();
            analyticsParameters["error_reason"] = error;
            analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
            m_tracker.LogEventWithParameters("server_error", analyticsParameters, false);
        }
        #endregion

        #region event_event_result
        /// <summary>
        /// Same parameter shape as the arena result, with the event name in place of the league.
        /// </summary>
        public void TrackEventResultAnalytics(string eventName, string position, string bracket, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["event_name"] = eventName;
                analyticsParameters["player_position"] = position;
                analyticsParameters["bracket"] = bracket;
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("event_result", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_shop_left
        /// <summary>
        /// offersBought is sent as a plain integer string together with where the shop was entered
        /// from.
        /// </summary>
        public void TrackShopLeftAnalytics(string shopType, string previous, int offersBought, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["shop_type"] = shopType;
                analyticsParameters["shop_entered_from"] = previous;
                analyticsParameters["shop_offers_bought"] = offersBought.ToString();
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("shop_left", analyticsParameters, false);
            }
            catch(Exception e) {}
        }
        #endregion

        #region event_shop_offer_bought
        /// <summary>
        /// The offer type enum is sent by name via ToString, and the category string is sent as
        /// stored on the offer.
        /// </summary>
        public void TrackOfferBoughtAnalytics(OfferBalancingData offer, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["shop_offer_id"] = offer.NameId;
                analyticsParameters["shop_offer_type"] = offer.OfferType.ToString();
                analyticsParameters["shop_offer_category"] = offer.Category;
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("shop_offer_bought", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_flocker_spend
        /// <summary>
        /// The caller's pairs are copied first. This dictionary has no null check, so null makes
        /// the loop throw and the catch drops the event. Copied keys that match flocker_01_ or
        /// player status keys are overwritten by the later helpers.
        /// </summary>
        public void TrackFlockerSpendAnalytics(FlockerSharedDataObject flocker, PlayerSharedGameData player, Dictionary<string, string> removeTrackingInfo)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                foreach (var pair in removeTrackingInfo)
                {
                    analyticsParameters[pair.Key] = pair.Value;
                }

                analyticsParameters = GetFlockerStatsForTracking(player, analyticsParameters, new List<FlockerSharedDataObject>() { flocker });
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("flocker_spend", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_achievement_complete
        public void TrackAchievementCompletedAnalytics(QuestSharedGameData quest, PlayerSharedGameData player)
        {
            try
            {
                // A null quest sends nothing; only the quest's balancing NameId is reported.
                if (quest == null)
                {
                    return;
                }

                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["achievement_name"] = quest.BalancingData.NameId;
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("achievement_complete", analyticsParameters, false);
            }
            catch (Exception e){}
        }
        #endregion

        #region event_scout_level_up
        public void TrackScoutLevelUpAnalytics(bool bought, PlayerSharedGameData player)
        {
            try
            {
                // The scout level defaults to 1 when the player holds no item_levelable_scouts
                // item; otherwise the item's current Level is sent.
                var scoutLevel = 1;
                IInventoryItemSharedGameData inventoryItem;
                if (m_inventoryService.TryGetItemGameData(player.Inventory, "item_levelable_scouts", out inventoryItem))
                {
                    scoutLevel = inventoryItem.ItemData.Level;
                }
                else
                {
                    scoutLevel = 1;
                }

                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["scout_level"] = scoutLevel.ToString();
                // scout_level_purchased is "True" or "False" from the caller's flag.
                analyticsParameters["scout_level_purchased"] = bought.ToString();
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("scout_level_up", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_scout_used
        /// <summary>
        /// Marker type, marker id and region are passed through unchanged.
        /// </summary>
        public void TrackScoutUsedAnalytics(PlayerSharedGameData player, string markerType, string markerID, string region)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["scout_marker_type"] = markerType;
                analyticsParameters["marker_id"] = markerID;
                analyticsParameters["region_id"] = region;
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("scout_used", analyticsParameters, false);
            }
            catch (Exception e) { }
        }
        #endregion

        #region event_player_levelup
        /// <summary>
        /// Only the shared player status is sent, so the level that was reached appears as
        /// player_level in the snapshot.
        /// </summary>
        public void TrackPlayerLevelUpAnalytics(PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("player_levelup", analyticsParameters, false);
            }
            catch (Exception e) { }
        }
        #endregion

        #region event_battle_finished
        public void TrackBattleEndAnalytics(PlayerSharedGameData player, CombatStartSharedDataObject combatStart, string battleOutcome, bool autoBattle, FriendSharedGameData partner)
        {
            try
            {
                // The mission balancing for this combat drives battle_type and picks how enemy
                // power is computed.
                var hotspotBalancing = m_scoutTargetHotspotBalancingProvider.GetBalancingData(combatStart.MissionBalancingId);
               
               // The leader is the first selected flocker. An empty selection throws on index 0,
               // and the catch drops the whole event.
               var bird = FlockerSharedGameData.GetFlockerByUniqueId(player.Inventory, player.SelectedFlockerList[0]);

                var flockerList = new List<FlockerSharedDataObject>();

                // Rows follow the selection order, so the leader is also flocker_01 in the rows
                // added below.
                foreach (var flockerUniqueId in player.SelectedFlockerList)
                {
                    flockerList.Add(FlockerSharedGameData.GetFlockerByUniqueId(player.Inventory, flockerUniqueId).Data);
                }

                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["battle_name"] = combatStart.MissionBalancingId;
                analyticsParameters["battle_result"] = battleOutcome;
                analyticsParameters["battle_type"] = hotspotBalancing.MissionType.ToString();
                // quick_battle comes from the caller's autoBattle argument, while auto_battle
                // comes from the combat start data.
                analyticsParameters["quick_battle"] = autoBattle.ToString();
                analyticsParameters["auto_battle"] = combatStart.AutoBattleUsed.ToString();
                analyticsParameters["difficulty_selected"] = combatStart.DifficultyLevel.ToString();
                analyticsParameters["power_player"] = player.GetTeamPower(m_combatValueProgressionBalancingProvider, m_globalGamePlayValuesProvider).ToString();
                // The partner is passed in as the opponent for power purposes, and no flocker
                // balancing provider is handed on.
                analyticsParameters["power_enemy"] = GetEnemyTeampower(player, combatStart.DifficultyLevel, hotspotBalancing, partner, null).ToString();
                // Formatted with one decimal place, so 0.456 is sent as "0.5".
                analyticsParameters["player_health_left"] = combatStart.HealthLeftAfterBattle.ToString("0.0");
                // The cast to int truncates, so a duration of 12.9 is sent as "12".
                analyticsParameters["battle_duration"] = ((int)combatStart.BattleDuration).ToString();
                analyticsParameters["turns_used"] = combatStart.TurnCount.ToString(); 
                // Reads the revive token item value from the inventory at the moment of tracking.
                analyticsParameters["revive_used"] = m_inventoryService.GetItemValue(player.Inventory, "item_revive_token", "").ToString(); 
                analyticsParameters["bird_leader"] = bird.BalancingData.NameId;
                // A null or empty wave map id is sent as "none".
                analyticsParameters["wave_number"] = string.IsNullOrEmpty(combatStart.WaveCombatMapNameID) ? "none" : combatStart.WaveCombatMapNameID;

                string bonusType = "none";
                // Only the first key in the perk dictionary's enumeration order is sent. With no
                // perks, or a null perk dictionary, the value stays "none".
                if (combatStart.AppliedPassivePerks != null && combatStart.AppliedPassivePerks.Count > 0)
                    foreach (var pair in combatStart.AppliedPassivePerks) { bonusType = pair.Key.ToString(); break; }
                analyticsParameters["region_color_bonus"] = bonusType;

                // Flocker rows and player status go in before the co-op keys, which are written
                // last.
                analyticsParameters = GetFlockerStatsForTracking(player, analyticsParameters, flockerList);
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);

                // Co-Op
                var missionBalancingData = m_scoutTargetHotspotBalancingProvider.GetBalancingData(combatStart.MissionBalancingId);

                var partnerFlockerNameId = "";
                var partnerFlockerLevel = 0;
                var partnerIsFriend = false;

                // partnerIsFriend becomes true only for co-op missions with a partner whose social
                // id is a key in the player's friend dictionary.
                if (missionBalancingData.MissionType == MissionTemplateType.CoOp)
                {
                    if (partner != null)
                        partnerIsFriend = player.SocialEnvironment.Friends.ContainsKey(partner.Data.SocialId);
                }

                analyticsParameters["social_flocker_name"] = partnerFlockerNameId;
                analyticsParameters["social_flocker_level"] = partnerFlockerLevel.ToString();
                analyticsParameters["social_is_friend"] = partnerIsFriend.ToString();

                m_tracker.LogEventWithParameters("battle_finished", analyticsParameters, false);
            }
            catch (Exception e) { }
        }

        #endregion

        #region event_tutorial_part_completed

        public void TrackTutorialStepForAnalytics(string ftueItem, PlayerSharedGameData player)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["tutorial_step"] = ftueItem;

                // The tutorial meta unlock item's value is read as the number of completed
                // tutorial steps.
                int tutorialStep = m_inventoryService.GetItemValue(player.Inventory, "item_unlock_tutorial_meta", "");

                // Zero-padded to two digits, so 7 is sent as "07" and 12 as "12".
                analyticsParameters["tutorial_steps_completed"] = tutorialStep.ToString("00");
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("tutorial_part_completed", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_currency_change
        public void TrackCurrencyChange(string currencyID, int delta, int current, Dictionary<string, string> addTrackingInfo, PlayerSharedGameData player)
        {
            try
            {
                // The three currency keys are written first, so a tracking-info entry with the
                // same name replaces them.
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["currency_id"] = currencyID;
                analyticsParameters["currency_delta"] = delta.ToString();
                analyticsParameters["currency_total"] = current.ToString();

                // A null addTrackingInfo makes this loop throw, and the catch drops the event.
                foreach (var pair in addTrackingInfo)
                {
                    analyticsParameters[pair.Key] = pair.Value;
                }

                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("currency_change", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_team_flockers
        /// <summary>
        /// There is no try/catch and no player status; only the team's numbered flocker rows are
        /// sent. The team is read from player.Data.SelectedFlockers rather than
        /// SelectedFlockerList.
        /// </summary>
        public void TrackFlockerTeam(PlayerSharedGameData player)
        {
            var analyticsParameters = new Dictionary<string, string>();
            var flockers = new List<FlockerSharedDataObject>();

            foreach (var uniqueId in player.Data.SelectedFlockers)
            {
                flockers.Add(FlockerSharedGameData.GetFlockerByUniqueId(player.Inventory, uniqueId).Data);
            }

            analyticsParameters = GetFlockerStatsForTracking(player, analyticsParameters, flockers);
            m_tracker.LogEventWithParameters("team_flockers", analyticsParameters, false);
        }
        #endregion 

        #region event_loading_times
        /// <summary>
        /// Sends three app_load_progress events, one per stage, each with its time formatted to two
        /// decimals, so 3.456 becomes "3.46".
        /// </summary>
        public void TrackLoadingTimes(PlayerSharedGameData player, float externalLoadTime, float internalLoadTime, float totalLoadTime)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                analyticsParameters["cumulative_load_time"] = externalLoadTime.ToString("0.00");
                analyticsParameters["loading_stage"] = "externalLoadingTime";
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("app_load_progress", analyticsParameters, false);

                // The dictionary is emptied between events, so each event starts from only its own
                // two keys before player status is added again.
                analyticsParameters.Clear();
                analyticsParameters["cumulative_load_time"] = internalLoadTime.ToString("0.00");
                analyticsParameters["loading_stage"] = "internalLoadingTime";
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("app_load_progress", analyticsParameters, false);

                analyticsParameters.Clear();
                analyticsParameters["cumulative_load_time"] = totalLoadTime.ToString("0.00");
                analyticsParameters["loading_stage"] = "totalLoadingTime";
                analyticsParameters = GetPlayerStatusForTracking(player, analyticsParameters);
                m_tracker.LogEventWithParameters("app_load_progress", analyticsParameters, false);
            }
            catch (Exception e) {}
        }
        #endregion

        #region event_report_rtt
        /// <summary>
        /// Sends the round-trip figures as plain integer strings with the connection type; no
        /// player data is attached.
        /// </summary>
        public void TrackClientRtt(int min, int avg, int max, int median, string reachability)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>() {
                    {"min", min.ToString()},
                    {"avg", avg.ToString()},
                    {"max", max.ToString()},
                    {"median", median.ToString()},
                    {"connection_type", reachability}
                };
                m_tracker.LogEventWithParameters("rtt_report", analyticsParameters, false);
            }
            catch(Exception e) {}
        }
        #endregion

        #region ratingResult

        public void TrackAppRatingResult(string result, string triggers)
        {
            try
            {
                var analyticsParameters = new Dictionary<string, string>();
                // Add is used on a new dictionary with two distinct keys, so no duplicate-key
                // exception can occur.
                analyticsParameters.Add("rate_app_result", result);
                analyticsParameters.Add("rate_app_trigger_id", triggers);
                
                m_tracker.LogEventWithParameters("rate_app_result", analyticsParameters, false);
            }
            catch (Exception e) { }
        }

        #endregion

        /// <summary>
        /// Returns the enemy team power for the given mission and difficulty
        /// </summary>
        private int GetEnemyTeampower(PlayerSharedGameData player, int difficulty, ScoutTargetHotspotBalancingData hotspotBalancing, FriendSharedGameData partner, IBalancingDataProvider<FlockerBalancingData> flockerBalancingDataProvider)
        {
            // PvP and Arena missions use the partner's team power and report 0 when no partner is
            // given. Every other mission type reads pig power from the "storyprogression"
            // balancing at the player's progression level.
            var teampower = 0;
            if (hotspotBalancing.MissionType == MissionTemplateType.PvP || hotspotBalancing.MissionType == MissionTemplateType.Arena)
            {
                if (partner != null)
                {
                    teampower = partner.GetTeamPower(m_combatValueProgressionBalancingProvider, m_globalGamePlayValuesProvider, flockerBalancingDataProvider);
                }
            }
            else
            {
                // Difficulty 3 selects PigTeamPowerInsane and 2 selects PigTeamPowerHard. Any
                // other value, including 0 or 1, falls through to PigTeamPowerNormal.
                if (difficulty == 3)
                {
                    teampower = BalancingHelper.GetBalancingDataOfTypeAndLevel(m_pigProgressionBalancingProvider, "storyprogression", player.GetProgressionLevel(m_inventoryService), (ILogger)null).PigTeamPowerInsane;
                }
                else if (difficulty == 2)
                {
                    teampower = BalancingHelper.GetBalancingDataOfTypeAndLevel(m_pigProgressionBalancingProvider, "storyprogression", player.GetProgressionLevel(m_inventoryService), (ILogger)null).PigTeamPowerHard;
                }
                else
                {
                    teampower = BalancingHelper.GetBalancingDataOfTypeAndLevel(m_pigProgressionBalancingProvider, "storyprogression", player.GetProgressionLevel(m_inventoryService), (ILogger)null).PigTeamPowerNormal;
                }
            }

            return teampower;
        }
            



        #region helper methods
        /// <summary>
        /// Adds one name key and one amount key per offer content, numbered from 01 in content
        /// order; the second reward gives offer_content_item_02 and offer_content_item_amount_02.
        /// The dictionary passed in is modified and returned.
        /// </summary>
        public Dictionary<string, string> GetOfferRewardForTracking(OfferBalancingData offer, Dictionary<string, string> analyticsParameters)
        {
            int index = 1;
            foreach (var reward in offer.OfferContents)
            {
                analyticsParameters["offer_content_item_XX".Replace("XX", index.ToString("00"))] = reward.NameId;
                analyticsParameters["offer_content_item_amount_XX".Replace("XX", index.ToString("00"))] = reward.Amount.ToString();
                index++;
            }

            return analyticsParameters;
        }

        /// <summary>
        /// Adds the standard parameters to a event dictionary
        /// </summary>
        public Dictionary<string, string> GetPlayerStatusForTracking(PlayerSharedGameData player, Dictionary<string, string> dic)
        {
            // Writes into the caller's dictionary and returns it, so any keys already present with
            // these names are overwritten. Every Track method here that uses this helper calls it
            // after writing its own keys.
            dic["session_id"] = player.Data.HatchAnalyticsSessionId.ToString();
            dic["player_id"] = player.SocialEnvironment.Data.SocialId;
            dic["player_level"] = player.GetLevel(m_inventoryService).ToString();
            dic["player_progression_level"] = player.GetProgressionLevel(m_inventoryService).ToString();
            dic["player_story_step"] = player.GetProgressionLevel(m_inventoryService).ToString();

            dic["total_payment"] = player.PaymentHistory.Data.TotalMoneySpent.ToString();
            dic["avg_payment"] = player.PaymentHistory.GetPurchaseAmount().ToString();
            dic["\tlast_payment_date"] = player.PaymentHistory.GetLastPurchaseDate().ToString();

            // Hard currency is read directly from the inventory item value, the same read the
            // currency helper makes.
            dic["item_currency_hard"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_hard", "").ToString();

            // social_network is a fixed marker when the player has an external social id and an
            // empty string otherwise.
            dic["social_network"] = string.IsNullOrEmpty(player.SocialEnvironment.Data.ExternalSocialId) ? "": "fb";
            // Reports "0" unless the player is in a clan and the current clan object is present.
            dic["clan_level"] = player.SocialEnvironment.IsInClan() && player.SocialEnvironment.CurrentClan != null ? player.SocialEnvironment.CurrentClan.Data.Level.ToString() : "0";
            dic["num_friends"] = player.SocialEnvironment.Friends.Count.ToString();

            dic["pvp_league_index"] = m_inventoryService.GetItemValue(player.Inventory, "item_unlock_league", "").ToString();

            // The maxima start at 0, so a player with no flockers reports 0 for level, prestige
            // and rarity.
            var maxLevel = 0; var maxPrestige = 0; var maxRarity = 0;
            int flocker4RarityCount = 0; int flocker5RarityCount = 0;

            FlockerBalancingData flockerBalancing;
            // Walks every owned flocker with one balancing lookup each. For example, rarities 3,
            // 4, 5, 5 give max rarity 5, num_4star 1 and num_5star 2; rarities below 4 count only
            // toward the total.
            foreach (var flocker in player.Inventory.Data.Flockers)
            {
                if (flocker.Level > maxLevel) maxLevel = flocker.Level;
                if (flocker.PrestigeLevel > maxPrestige) maxPrestige = flocker.PrestigeLevel;
                flockerBalancing = m_flockerBalancingProvider.GetBalancingData(flocker.NameId);
                if (flockerBalancing.RarityStars > maxRarity) maxRarity = flockerBalancing.RarityStars;

                if (flockerBalancing.RarityStars == 4) flocker4RarityCount++;
                else if (flockerBalancing.RarityStars == 5) flocker5RarityCount++;
            }

            dic["flocker_num_total"] = player.Inventory.Data.Flockers.Count.ToString();
            dic["flocker_max_level"] = maxLevel.ToString();
            dic["flocker_max_prestige_level"] = maxPrestige.ToString();
            dic["flocker_max_rarity_level"] = maxRarity.ToString();
            dic["flocker_num_4star"] = flocker4RarityCount.ToString();
            dic["flocker_num_5star"] = flocker5RarityCount.ToString();
            return dic;
        }

        /// <summary>
        /// Get a tracking dictionary with all inventory related parameters
        /// </summary>
        public Dictionary<string, string> GetInventoryStatsForTracking(PlayerSharedGameData player, Dictionary<string, string> dic)
        {
            // Chains three helpers on the same dictionary: player status, then a numbered row for
            // every flocker in the inventory, then currency balances. item_currency_hard is
            // written by both the first and the last helper from the same inventory item.
            dic = GetPlayerStatusForTracking(player, dic);
            dic = GetFlockerStatsForTracking(player, dic, player.Inventory.Data.Flockers);
            dic = GetCurrencyStatsForTracking(player, dic);
            return dic;
        }

        /// <summary>
        /// Get a tracking dictionary with all currency related parameters
        /// </summary>
        public Dictionary<string, string> GetCurrencyStatsForTracking(PlayerSharedGameData player, Dictionary<string, string> dic)
        {
            // Each balance is read through the inventory service with an empty second argument and
            // sent as an integer string; the keys match the item ids.
            dic["item_currency_soft"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_soft", "").ToString();
            dic["item_currency_hard"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_hard", "").ToString();
            dic["item_currency_social"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_social", "").ToString();

            dic["item_currency_gacha_voucher"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_gacha_voucher", "").ToString();

            dic["item_currency_evolution_red"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_evolution_red", "").ToString();
            dic["item_currency_evolution_yellow"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_evolution_yellow", "").ToString();
            dic["item_currency_evolution_white"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_evolution_white", "").ToString();
            dic["item_currency_evolution_black"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_evolution_black", "").ToString();
            dic["item_currency_evolution_blue"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_evolution_blue", "").ToString();

            dic["item_currency_clan_contribution"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_clan_contribution", "").ToString();
            dic["item_currency_scout"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_scout", "").ToString();
            dic["item_currency_pvpscore"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_pvpscore", "").ToString();

            dic["item_currency_arena_ticket_basic"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_arena_ticket_basic", "").ToString();
            dic["item_currency_arena_ticket_free"] = m_inventoryService.GetItemValue(player.Inventory, "item_currency_arena_ticket_free", "").ToString(); 
            return dic;
        }
        /// <summary>
        /// Get a tracking dictionary with all flocker related parameters
        /// </summary>
        public Dictionary<string, string> GetFlockerStatsForTracking(PlayerSharedGameData player, Dictionary<string, string> dic, List<FlockerSharedDataObject> flockers)
        {
            // Rows are numbered from 01 in list order, so the second flocker fills flocker_02_name
            // through flocker_02_inteam. Rows already present under the same numbers are
            // overwritten, while higher-numbered rows from a longer earlier list would remain.
            var index = 1;
            FlockerBalancingData flockerBalancing;
            foreach (var flocker in flockers)
            {
                flockerBalancing = m_flockerBalancingProvider.GetBalancingData(flocker.NameId);

                dic["flocker_XX_name".Replace("XX", index.ToString("00"))] = flocker.NameId;
                dic["flocker_XX_level".Replace("XX", index.ToString("00"))] = flocker.Level.ToString();
                dic["flocker_XX_prestige_level".Replace("XX", index.ToString("00"))] = flocker.PrestigeLevel.ToString();
                dic["flocker_XX_color".Replace("XX", index.ToString("00"))] = flockerBalancing.BirdType;
                dic["flocker_XX_rarity".Replace("XX", index.ToString("00"))] = flockerBalancing.RarityStars.ToString();
                // inteam is "True" or "False", or an empty string when the player has no selected
                // flocker list.
                dic["flocker_XX_inteam".Replace("XX", index.ToString("00"))] = player.SelectedFlockerList != null ? player.SelectedFlockerList.Contains(flocker.UniqueId).ToString() : string.Empty;
                index++;
            }
            return dic;
        }
        #endregion
    }
}
