/*
 * Handles server-side map actions for goldmine claims and adventure missions by updating a
 * player's inventory timers, paying loot and firing quest triggers through injected services.
 * Claiming a goldmine moves its timer back to keep partial-tick progress and pays a fixed gold
 * amount. Selecting an adventure starts a duration timer picked by power index and extends the
 * hotspot's lifetime timer. Finishing an adventure pays its rewards, removes its timer and any
 * scouted hotspot whose id matches, then fires a quest trigger.
 */
using System.Collections.Generic;
using System.Linq;


using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

namespace TNTServerLogic.vLatest
{
    public partial class ServerLogicMap
    {

        public bool ClaimGoldmine(IServerContext context, PlayerSharedGameData inputPlayer, string goldmineName, int totalGold, int timePerTick, List<LootDropTable> drops, long secondsElapsed = -1)
        {
            // The default of -1 means no elapsed time was given, so nothing is paid and false is
            // returned; zero elapsed seconds still pays.
            if (secondsElapsed > -1)
            {
                TimerSharedGameData existingTimer = null;
                // Only an existing timer is restarted; a missing timer skips the restart, but the
                // gold is still paid.
                if (m_inventoryService.TryGetTimerGameData(inputPlayer.Inventory, "timer_" + goldmineName, "", out existingTimer))
                {
                    // The seconds left over after the last full tick are kept by backdating the
                    // new start time. For example, 250 elapsed seconds at 60 per tick leaves 10,
                    // so the timer restarts 10 seconds before now.
                    int leftOverSeconds = (int)(secondsElapsed) % timePerTick;
                    m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, "timer_" + goldmineName, m_timingService.GetCurrentTimestamp() - leftOverSeconds);
                }


                List<LootDropResult> moneyLoots = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, drops, inputPlayer.GetProgressionLevel(m_inventoryService), inputPlayer);
                // The generated loot only supplies the entry; its value is replaced by the gold
                // amount the caller computed.
                moneyLoots[0].Value = totalGold; //is a cashbag (overwrite sum from actual loot table)

                m_serverLogic.ServerLogicInventory.RewardLoot(context, moneyLoots, new Dictionary<string, string>());
                return true;
            }
            return false;
        }

        public bool SelectAdventureMission(IServerContext context, PlayerSharedGameData inputPlayer, AdventureMissionSharedDataObject newAdventure, AdventureMissionBalancingData adventureBalancingData, int powerIndexToUse, ScoutTargetHotspotSharedDataObject hotspot)
        {
            // powerIndexToUse is 1-based, so 1 selects Durations[0] and the largest valid value is
            // Durations.Count. Out-of-range values skip both timers, yet the quest trigger still
            // fires and true is returned.
            if (adventureBalancingData.Durations.Count > powerIndexToUse - 1 && powerIndexToUse > 0)
            {
                TimerBalancingData timerBalancingData = m_timerBalancingDataProvider.GetBalancingData(adventureBalancingData.Durations[powerIndexToUse - 1]);
                // The hotspot lifetime timer, keyed by the hotspot id, gets a duration of
                // int.MaxValue.
                m_inventoryService.UpdateTimerDuration(inputPlayer.Inventory, "timer_hotspot_lifetime_common", int.MaxValue, hotspot.UniqueId.ToString(""));
                // The mission timer is keyed by the adventure's id, and the finish step uses that
                // id to remove it.
                m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, timerBalancingData.NameId, m_timingService.GetCurrentTimestamp(), newAdventure.UniqueId.ToString());
            }

            //trigger quests
            m_serverLogic.ServerLogicQuests.RegisterServerTrigger(context.Player.QuestLog, new QuestTriggerSetup(TargetType.StartAdventure, adventureBalancingData.NameId));

            return true;
        }

        public bool RestartAdventureTimer(PlayerSharedGameData inputPlayer, AdventureMissionSharedGameData activeMission)
        {
            // Restarts from the current time under the first duration name; if there are no
            // durations, the name passed is null.
            m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, activeMission.BalancingData.Durations.FirstOrDefault(), m_timingService.GetCurrentTimestamp(), activeMission.Data.UniqueId.ToString());
            return true;
        }

        public bool FinishAdventureMission(IServerContext context, PlayerSharedGameData inputPlayer, AdventureMissionSharedGameData activeMission, TimerSharedGameData adventureTimer)
        {
            {
                {
                    // Rewards are paid before the timer is removed.
                    m_serverLogic.ServerLogicInventory.RewardLoot(context, activeMission.Data.Rewards, new Dictionary<string, string>() { { "AddReason", "AdventureReward" } });

                    //remove our current timer
                    m_inventoryService.RemoveTimer(inputPlayer.Inventory, adventureTimer.Balancing.NameId, activeMission.Data.UniqueId.ToString());

                    //clean up scouted hotspots (if the mission was for a hotspot)
                    for (int i = 0; i < inputPlayer.ScoutTargets.Count; i++)
                    {
                        for (int j = 0; j < inputPlayer.ScoutTargets[i].ScoutTargetHotspots.Count; j++)
                        {
                            // A hotspot is removed when its id equals the mission's id.
                            if (inputPlayer.ScoutTargets[i].ScoutTargetHotspots[j].Data.UniqueId == activeMission.Data.UniqueId)
                            {
                                ScoutTargetHotspotSharedGameData shotspotα = inputPlayer.ScoutTargets[i].ScoutTargetHotspots[j];
                                ScoutTargetSharedGameData scoutTargetα = inputPlayer.ScoutTargets[i];
                                scoutTargetα.RemoveScoutTargetHotspot(shotspotα, m_inventoryService, inputPlayer.Inventory);
                            }
                        }
                    }

                    m_serverLogic.ServerLogicQuests.RegisterServerTrigger(context.Player.QuestLog, new QuestTriggerSetup(TargetType.FinishAdventure, activeMission.BalancingData.NameId));
                }
            }
            return true;
        }


        public bool ExecuteRequirements(IServerContext context, List<Requirement> requirements)
        {
            // Passes an empty parameter dictionary and always reports success.
            m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, requirements, new Dictionary<string, string>());
            return true;
        }
    }
}
