/*
 * Runs the server side of the daily login calendar. It picks a calendar from balancing data whose
 * requirements the player meets, rolls one loot result per day in advance, and starts a
 * day-counter timer. UpdateCalendar replaces a missing calendar, or a finished one after granting
 * its completion loot. ClaimReward grants the day at Progression, either normally or through a
 * video-ad path for missed days, and restarts the matching claim timer. Inventory work runs inside
 * ObservePlayerChanges so changes land in the result object's change lists, and each public update
 * method always ends by invoking its callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace TNTServerLogic.vLatest
{
    public class ServerLogicDailyLogin
    {
        private readonly ServerLogic m_serverLogic;
        private readonly ILogger m_logger;
        private readonly ITimingService m_timingService;
        private readonly ILootService m_lootService;
        private readonly IInventoryService m_inventoryService;
        private readonly IRequirementService m_requirementService;
        private readonly GlobalGamePlayValues m_globalGamePlayValues;
        private readonly Random m_random;
        private readonly IBalancingDataProvider<DailyLoginBalancingData> m_dailyCalendarProvider;
        private readonly IBalancingDataProvider<TimerBalancingData> m_timerProvider;

        public ServerLogicDailyLogin(ServerLogic serverLogic, ILogger logger, ITimingService timingService, ILootService lootService, IInventoryService inventoryService, IRequirementService requirementService, GlobalGamePlayValues globalGamePlayValues, Random random, IBalancingDataService balancing)
        {
            m_serverLogic = serverLogic;
            m_logger = logger;
            m_timingService = timingService;
            m_lootService = lootService;
            m_inventoryService = inventoryService;
            m_requirementService = requirementService;
            m_globalGamePlayValues = globalGamePlayValues;
            m_random = random;

            // Both providers are resolved once here; every later calendar and timer lookup goes
            // through these cached providers.
            m_dailyCalendarProvider = balancing.GetBalancingDataProvider<DailyLoginBalancingData>();
            m_timerProvider = balancing.GetBalancingDataProvider<TimerBalancingData>();
        }

        /// <summary>
        /// Returns null when no calendar passes its requirements; in that case no day-counter timer
        /// is started. Otherwise the new calendar starts with Progression and both claim dates at
        /// 0.
        /// </summary>
        public DailyLoginSharedDataObject GenerateDailyLoginCalendar(IServerContext context)
        {
            DailyLoginSharedDataObject result = new DailyLoginSharedDataObject();
            var player = context.Player;

            List<DailyLoginBalancingData> sortedList = m_dailyCalendarProvider.GetBalancingDataList();
            var filteredList = new List<DailyLoginBalancingData>();
            foreach (DailyLoginBalancingData entry in sortedList)
            {
                if (m_requirementService.CheckGenericRequirements(player, entry.Requirements))
                {
                    filteredList.Add(entry);
                }
            }

            DailyLoginBalancingData selectedCalendar;
            List<LootDropResult> loot;
            if (filteredList.Count > 0)
            {
                // Random.Next excludes the upper bound, so with 3 eligible calendars the index is
                // 0, 1 or 2, each equally likely.
                selectedCalendar = filteredList[m_random.Next(0, filteredList.Count)];
                loot = CreateLoot(context, selectedCalendar);
                result.NameId = selectedCalendar.NameId;
                result.DailyLoot = loot;
                result.SpecialLootDays = selectedCalendar.SpecialLootSlots;
            }
            else
            {
                return null;
            }
            result.LastClaimDate = 0;
            result.LastClaimDateVideoAd = 0;
            result.Progression = 0;
            // The day counter's start time anchors the rest of the flow: UpdateCalendar compares
            // its finished count against the number of days, and ClaimReward derives aligned claim
            // timestamps from it.
            m_inventoryService.AddOrUpdateTimer(player.Inventory, "timer_dailylogin_day_counter", m_timingService.GetCurrentTimestamp(),"");
            return result;
        }

        /// <summary>
        /// Builds one single-item loot table per day and keeps only the first result of each. Days
        /// with an empty loot name, or whose roll yields nothing, are skipped. The returned list
        /// can therefore be shorter than LootPerDay: 7 configured days with day 3 empty give 6
        /// entries, and later days shift down one index.
        /// </summary>
        private List<LootDropResult> CreateLoot(IServerContext context, DailyLoginBalancingData selectedCalendar)
        {
            List<LootDropResult> loot = new List<LootDropResult>();
            for (int i = 0; i < selectedCalendar.LootPerDay.Count; i++)
            {
                string lootName = selectedCalendar.LootPerDay[i].NameId;
                if (string.IsNullOrEmpty(lootName)) continue;
                List<LootDropTable> lootParameter = new List<LootDropTable>
                    {
                        new LootDropTable
                        {
                            NameId = lootName,
                            Amount = 1
                        }
                    };

                List<LootDropResult> lootDropResult = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, lootParameter, 1, context);
                if (lootDropResult.Count == 0)
                {
                    m_logger.Error("Generate Loot produced 0 loot");
                }
                else
                {
                    if (lootDropResult.Count > 1)
                    {
                        m_logger.Error("Generate Loot produced " + lootDropResult.Count + " loot elements - it should only be 1");
                    }

                    // Any results beyond the first are dropped after the error above is logged.
                    loot.Add(lootDropResult[0]);
                }
            }
            

            return loot;
        }


        /// <summary>
        /// Has three outcomes. A null calendar is replaced by a freshly generated one. A calendar
        /// whose day counter has finished at least as many times as it has loot days gets its
        /// completion loot and is replaced. Otherwise, including when no day-counter timer exists,
        /// the calendar is returned unchanged.
        /// </summary>
        public void UpdateCalendar(IServerContext context, DailyLoginSharedDataObject selectedCalendar, Action<UpdateDailyLoginCalenderSharedDataObject> callback)
        {
            UpdateDailyLoginCalenderSharedDataObject resultDataObject = new UpdateDailyLoginCalenderSharedDataObject();
            PlayerSharedGameData player = context.Player;
            if (selectedCalendar == null)
            {
                player.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges, resultDataObject.SocialChanges,
                    () =>
                    {
                        // This may set null if no calendar's requirements are met.
                        resultDataObject.DailyLoginCalender = GenerateDailyLoginCalendar(context);
                        return true;
                    }, m_logger);
                callback(resultDataObject);
            }
            else
            {
                TimerSharedGameData dayCounter = null;
                if (m_inventoryService.TryGetTimerGameData(player.Inventory, "timer_dailylogin_day_counter","", out dayCounter))
                {
                    // Example: 7 loot days and a day counter finished 7 times means the calendar
                    // is complete; at 6 it is returned as is.
                    if (dayCounter.GetTimesFinished(player.Inventory) >= selectedCalendar.DailyLoot.Count)
                    {
                        player.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges, resultDataObject.SocialChanges,
                            () =>
                            {
                                // Completion loot is looked up by the calendar's NameId in
                                // balancing data, not taken from the rolled daily loot.
                                DailyLoginBalancingData streakBonus = m_dailyCalendarProvider.GetBalancingData(selectedCalendar.NameId);
                                List<LootDropResult> lootDropResult = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, streakBonus.CalenderFinishedLoot, 1, player);
                                m_serverLogic.ServerLogicInventory.RewardLoot(context, lootDropResult, new Dictionary<string, string>(), EquipmentSource.Reward, "");

                                // This reassigns the captured parameter, which is why the line
                                // below returns the new calendar once the action has run.
                                selectedCalendar = GenerateDailyLoginCalendar(context);
                                return true;
                            }, m_logger);
                        resultDataObject.DailyLoginCalender = selectedCalendar;
                        callback(resultDataObject);
                    }
                    else
                    {
                        resultDataObject.DailyLoginCalender = selectedCalendar;
                        callback(resultDataObject);
                    }
                }
                else
                {
                    resultDataObject.DailyLoginCalender = selectedCalendar;
                    callback(resultDataObject);
                }
            }
        }

        /// <summary>
        /// The normal claim is tried first; the video-ad claim is only considered when the normal
        /// one is not allowed. In both paths Progression and the matching claim date are advanced
        /// outside the observed action. When neither path applies, the calendar is returned
        /// unchanged.
        /// </summary>
        public void ClaimReward(IServerContext context, DailyLoginSharedDataObject selectedCalendar, Action<UpdateDailyLoginCalenderSharedDataObject> callback)
        {
            UpdateDailyLoginCalenderSharedDataObject resultDataObject = new UpdateDailyLoginCalenderSharedDataObject();
            PlayerSharedGameData player = context.Player;
            if (player.IsDailyLoginBonusClaimable(m_inventoryService))
            {
                player.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges, resultDataObject.SocialChanges,
                    () =>
                    {
                        // If Progression is already past the last day, no item is granted, but the
                        // claim timer is still restarted and Progression still incremented below.
                        if (selectedCalendar.DailyLoot.Count > selectedCalendar.Progression)
                        {
                            // The item name is resolved through the loot service from the stored
                            // loot result, and its first item is used; the amount comes from the
                            // loot result's Value.
                            List<IInventoryItemSharedGameData> itemFromLoot = m_lootService.GetItemsFromLoot(new List<LootDropResult> {selectedCalendar.DailyLoot[selectedCalendar.Progression]},true, EquipmentSource.NoValue);
                            m_serverLogic.ServerLogicInventory.AddItem(context, 1, itemFromLoot.FirstOrDefault().ItemBalancing.NameId, selectedCalendar.DailyLoot[selectedCalendar.Progression].Value,new Dictionary<string, string>(),selectedCalendar.DailyLoot[selectedCalendar.Progression].OverrideEquipmentSource,"");
                        }
                        long currentTimestamp = m_timingService.GetCurrentTimestamp();
                        TimerBalancingData timerBalancingData = m_timerProvider.GetBalancingData("timer_dailylogin_claim_counter");
                        // For a calendar-type claim timer, the timestamp is aligned to the start
                        // of the current day period rather than the claim moment. Example: start
                        // T, duration 86400 s, finished 2 times gives T + 172800.
                        if (timerBalancingData.TimerType == TimerType.Calendar)
                        {
                            TimerSharedGameData dayCounter = null;
                            if (m_inventoryService.TryGetTimerGameData(player.Inventory, "timer_dailylogin_day_counter", "", out dayCounter))
                            {
                                currentTimestamp = m_timingService.GetTimestamp(dayCounter.StartTime.AddSeconds(dayCounter.GetTimesFinished(player.Inventory)* dayCounter.DurationInSeconds));
                            }
                        }
                        m_inventoryService.AddOrUpdateTimer(player.Inventory, "timer_dailylogin_claim_counter", currentTimestamp,"");

                        return true;
                    }, m_logger);
                selectedCalendar.Progression += 1;
                selectedCalendar.LastClaimDate = m_timingService.GetCurrentTimestamp();
            }
            else if (player.IsDailyLoginBonusClaimableWithAd(m_inventoryService,selectedCalendar))
            {
                // The first value is days left by claims made; the second is days left by elapsed
                // day periods. Example: 7 days, Progression 2, counter finished 4 gives 5 and 3;
                // since 3 < 5 the player is behind and may reclaim by ad.
                int videoReclaimDayCountCopy = selectedCalendar.DailyLoot.Count - selectedCalendar.Progression;
                int videoReclaimDayCount = selectedCalendar.DailyLoot.Count;
                TimerSharedGameData dayCounter = null;
                if (m_inventoryService.TryGetTimerGameData(player.Inventory, "timer_dailylogin_day_counter", "", out dayCounter))
                {
                    // Without a day counter the value stays at the full day count, which is never
                    // below the claim-based value for a non-negative Progression, so the ad claim
                    // is then refused.
                    videoReclaimDayCount = selectedCalendar.DailyLoot.Count - dayCounter.GetTimesFinished(player.Inventory);
                }

                // Passing this check implies the day counter was found, so dayCounter is set when
                // used below.
                if (videoReclaimDayCount < videoReclaimDayCountCopy)
                {
                    player.ObservePlayerChanges(resultDataObject.InventoryChanges, resultDataObject.QuestChanges, resultDataObject.SocialChanges,
                    () =>
                    {

                        // Unlike the normal path, this uses the stored loot result's NameId
                        // directly instead of resolving it through the loot service.
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1, selectedCalendar.DailyLoot[selectedCalendar.Progression].NameId, selectedCalendar.DailyLoot[selectedCalendar.Progression].Value, new Dictionary<string, string>(), selectedCalendar.DailyLoot[selectedCalendar.Progression].OverrideEquipmentSource, "");
                        long currentTimestamp = m_timingService.GetCurrentTimestamp();
                        TimerBalancingData timerBalancingData = m_timerProvider.GetBalancingData("timer_dailylogin_claim_videoad_counter");
                        if (timerBalancingData.TimerType == TimerType.Calendar)
                        {
                            currentTimestamp = m_timingService.GetTimestamp(dayCounter.StartTime.AddSeconds(dayCounter.GetTimesFinished(player.Inventory) * dayCounter.DurationInSeconds));
                        }
                        m_inventoryService.AddOrUpdateTimer(player.Inventory, "timer_dailylogin_claim_videoad_counter", currentTimestamp, "");

                        return true;
                    }, m_logger);
                    selectedCalendar.Progression += 1;
                    selectedCalendar.LastClaimDateVideoAd = m_timingService.GetCurrentTimestamp();
                }
            }
            // The same calendar object is returned, mutated in place when a claim was made.
            resultDataObject.DailyLoginCalender = selectedCalendar;
            callback(resultDataObject);
        }
        
    }
}
