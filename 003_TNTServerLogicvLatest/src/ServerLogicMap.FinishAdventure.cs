/*
 * Completes a player's running adventure mission and reports the outcome through a
 * FinishAdventureSharedDataObject passed to the callback. FinishAdventure finds the mission by
 * unique ID and looks up its running timer. It then decides whether the mission may end for free,
 * by paying hard currency, or not at all, setting an error code on the failure paths. After
 * finishing, a single random roll may grant gamble tokens or duet camp tokens, and then a bonus
 * loot drop. Each mutation runs inside ObservePlayerChanges with the response's inventory, quest
 * and social change containers, and on success the mission is removed from both
 * player.Data.Adventures and player.Adventures.
 */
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
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using TNTServerLogic.vLatest.PlayerSelectionStrategy;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;

namespace TNTServerLogic.vLatest
{
    public partial class ServerLogicMap
    {
        //FINISH ADVENTURE
        public void FinishAdventure(IServerContext context, int uniqueID, bool useHardCurrency, Action<FinishAdventureSharedDataObject> callback)
        {
            PlayerSharedGameData inputPlayer = context.Player;
            // This only logs; execution carries on with a null inventory.
            if (inputPlayer.Inventory == null)
                m_logger.Error("player inventory is null");

            // Error stays None unless a failure path overwrites it; the three change containers
            // start empty and are handed to every later ObservePlayerChanges call.
            FinishAdventureSharedDataObject sharedData = new FinishAdventureSharedDataObject()
            {
                Error = FinishAdventureError.None,
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject()
            };

            AdventureMissionSharedGameData activeMission = null;
            // This is a linear search, and the first entry with a matching Data.UniqueId wins, so
            // duplicate IDs resolve to the earliest one.
            foreach (var adventure in inputPlayer.Adventures)
            {
                if (adventure.Data.UniqueId == uniqueID)
                {
                    activeMission = adventure;
                    break;
                }
            }

            if (activeMission == null) //no active Mission with passed uniqueID
            {
                sharedData.Error = FinishAdventureError.AdventureNotFound;
                callback(sharedData);
                return;
            }

            var adventureTimer = inputPlayer.GetRunningAdventureTimer(activeMission, m_inventoryService);
            if (adventureTimer == null)
            {
                // this happens, if quest log says that we have a running adventure, however no timer can be found (but it should be)
                m_logger.Error(GetType(), "Timer for adventure completion not found!");
                // Even with no timer, ObservePlayerChanges is run with a no-op action before
                // responding with TimerNotFound.
                inputPlayer.ObservePlayerChanges(sharedData.InventoryChanges, sharedData.QuestChanges, sharedData.SocialChanges, () =>
                {
                    return true;
                }, m_logger);
                sharedData.Error = FinishAdventureError.TimerNotFound;
                callback(sharedData);
                return;
            }

            // The threshold is in seconds and is used twice: as the grace window for finishing
            // free, and as the part of the remaining time that paid skips do not charge for.
            int skipMinTime = 0;
            if (!m_globalGamePlayValues.TryGetInt("adventures_skip_free_threshold", out skipMinTime))
            {
                return;
            }

            //check if the adventure may be finished without hard currency
            if (useHardCurrency == false && adventureTimer.IsFinished(inputPlayer.Inventory) == false && adventureTimer.TimeLeftTillFinished(inputPlayer.Inventory).TotalSeconds > skipMinTime)
            {
                // This is reached only for a free finish whose timer is still running with more
                // than skipMinTime seconds left; with a threshold of 300, a timer at 250 seconds
                // passes and finishes free.
                sharedData.Error = FinishAdventureError.AdventureNotFinished;
                callback(sharedData);
                return;
            }

            if (useHardCurrency)
            {
                int DIAMONDS_PER_SKIP_HOUR = 0;
                if (!m_globalGamePlayValues.TryGetInt("adventures_skip_diamond_per_hour", out DIAMONDS_PER_SKIP_HOUR))
                {
                    return;
                }

                float secondsLeft = (float)adventureTimer.TimeLeftTillFinished(inputPlayer.Inventory).TotalSeconds;
                // Only time beyond the free threshold is charged, rounded up to whole diamonds:
                // 7200 s left, a threshold of 300 and 10 per hour give 6900 / 3600 * 10 = 19.17,
                // so 20.
                Requirement skipWithHardRequirement = new Requirement()
                {
                    RequirementType = RequirementType.PayItem,
                    NameId = "item_currency_hard",
                    Value = (int)Math.Ceiling((double)((secondsLeft - skipMinTime) / 3600f * DIAMONDS_PER_SKIP_HOUR))
                };
                var requirements = new List<Requirement>();
                requirements.Add(skipWithHardRequirement);

                List<Requirement> failedRequirements = new List<Requirement>();
                // The requirement is checked before anything is deducted, so a player who cannot
                // pay gets NotEnoughHardCurrency with no changes applied.
                bool requirementChecked = m_requirementService.CheckGenericRequirements(inputPlayer, requirements, out failedRequirements);
                if (requirementChecked == false)
                {
                    sharedData.Error = FinishAdventureError.NotEnoughHardCurrency;
                    callback(sharedData);
                    return;
                }

                // Diamonds are deducted in their own observed block, before the mission is
                // finished in the next one.
                inputPlayer.ObservePlayerChanges(sharedData.InventoryChanges, sharedData.QuestChanges, sharedData.SocialChanges, () =>
                {
                    //remove diamonds
                    ExecuteRequirements(context, requirements);
                    return true;
                }, m_logger);
            }

            inputPlayer.ObservePlayerChanges(sharedData.InventoryChanges, sharedData.QuestChanges, sharedData.SocialChanges, () =>
            {
                //Handle timers, quest-log registration and loot
                FinishAdventureMission(context, inputPlayer, activeMission, adventureTimer);

                //Reward additional loot for completing the adventure
                int randomBonusAdventureRoll = m_random.Next(0, 101);
                // None means no bonus has been granted yet; the duet check and the loot drop both
                // key off this value. One roll is compared against both the gamble and the duet
                // thresholds.
                LootType bonusLootType = LootType.None;

                //Gamble reward
                int handerCounter = m_inventoryService.GetItemValue(context.Player.Inventory, "item_gamble_token");
                // Both counters are read before any item changes, so the conversion below uses the
                // amounts held at this point.
                int handerCounterReward = m_inventoryService.GetItemValue(context.Player.Inventory, "item_UINumberOverlayAdventure");
                if (handerCounterReward > 0)
                {
                    // The chance grows with the counter: a handerCounterReward of 5 gives a
                    // threshold of 60, so rolls 0 to 59 pay 25 gamble tokens and clear the whole
                    // counter.
                    if (randomBonusAdventureRoll < handerCounterReward * 2 + 50)
                    {
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_gamble_token", 25, "adventureBonus");
                        bonusLootType = LootType.HandCounter;
                        m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_UINumberOverlayAdventure", handerCounterReward, "adventureBonus");
                    }
                    else
                    {
                        // On a miss, all gamble tokens convert into counter items at one per 50,
                        // rounded up: 120 tokens become ceil(2.4) = 3.
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_UINumberOverlayAdventure", (int)Math.Ceiling(handerCounter / 50f), "adventureBonus");
                        m_serverLogic.ServerLogicInventory.RemoveItem(context, "item_gamble_token", handerCounter, "adventureBonus");
                    }
                }

                //Duet Camp token reward
                if (bonusLootType == LootType.None)
                {
                    // CampA reads DuetCampAdventureChance, and every other PVE type reads the B
                    // key; the duet check runs only when the gamble branch granted nothing.
                    int duetChance;
                    m_globalGamePlayValues.TryGetInt(activeMission.BalancingData.MissionPVEType == MissionPVEType.CampA ?
                        "DuetCampAdventureChance" : "DuetCampBAdventureChance", out duetChance);
                    float growthBonus;
                    m_globalGamePlayValues.TryGetFloat("DuetTokensGrowthBonus", out growthBonus);
                    // The growth bonus is a percentage turned into a multiplier: a chance of 20
                    // with a bonus of 50 gives 20 * 1.5 = 30, so rolls below 30 hit.
                    float campGrowthBonus = 1 + growthBonus / 100f;
                    if (randomBonusAdventureRoll < duetChance * campGrowthBonus)
                    {
                        bool isDuetA = activeMission.BalancingData.MissionPVEType == MissionPVEType.CampA;
                        bonusLootType = isDuetA ? LootType.DuetTokenA : LootType.DuetTokenB;
                        string itemID = isDuetA ? "item_currency_duet_token_1" : "item_currency_duet_token_2";
                        int amount;
                        m_globalGamePlayValues.TryGetInt(isDuetA ? "DuetAAdventureBonus" : "DuetBAdventureBonus", out amount);
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1, itemID, amount, "adventureBonus");
                    }
                }

                if (bonusLootType != LootType.None)
                {
                    List<LootDropTable> table = new List<LootDropTable>();

                    // The prize table follows the bonus type: HandCounter uses GrandPrize, either
                    // duet token uses DemonRelicPrize, and any other type uses
                    // MonsterEquipmentPrize.
                    LootDropTable adventureLootBonusRoll = new LootDropTable
                    {
                        NameId = bonusLootType == LootType.HandCounter ? activeMission.BalancingData.GrandPrize : (bonusLootType == LootType.DuetTokenA || bonusLootType == LootType.DuetTokenB ? activeMission.BalancingData.DemonRelicPrize : activeMission.BalancingData.MonsterEquipmentPrize),
                        Amount = 1
                    };
                    table.Add(adventureLootBonusRoll);
                    // The generated loot is rewarded with the "adventureBonus" attribute.
                    List<LootDropResult> bonusLoot = m_lootService.GenerateLoot(table, inputPlayer.GetLevel(m_inventoryService), inputPlayer);
                    // The attributes tag the rewarded loot with type adventureBonus.
                    Dictionary<string, string> levelupAttributes = new Dictionary<string, string>();
                    levelupAttributes.Add("type", "adventureBonus");

                    m_serverLogic.ServerLogicInventory.RewardLoot(context, bonusLoot, levelupAttributes);
                }

                return true;
            }
            , m_logger);

            //Remove active mission from player if successfull
            sharedData.RemovedAdventureID = uniqueID;
            // The matching data entry is removed by UniqueId, and the loop breaks right after
            // Remove so enumeration does not continue over the changed collection.
            foreach (var aData in inputPlayer.Data.Adventures)
            {
                if (aData.UniqueId != activeMission.Data.UniqueId)
                    continue;

                inputPlayer.Data.Adventures.Remove(aData);
                break;
            }

            //NOTE: remove from context is a temp measure... as this Adventures are not part of the Data Object. But is Gamedata...
            inputPlayer.Adventures.Remove(activeMission);

            // On success the callback runs once, after both removals, with RemovedAdventureID set
            // to the finished mission's ID.
            callback(sharedData);
        }

        /// <summary>
        /// Returns true when the hotspot's balancing MissionType is Adventure or Collect; every
        /// other template type gives false.
        /// </summary>
        private static bool IsAdventureOrCollectMission(ScoutTargetHotspotSharedGameData h)
        {
            return (h.BalancingData.MissionType == MissionTemplateType.Adventure || h.BalancingData.MissionType == MissionTemplateType.Adventure || 
                    h.BalancingData.MissionType == MissionTemplateType.Collect || h.BalancingData.MissionType == MissionTemplateType.Adventure) || h.BalancingData.MissionType == MissionTemplateType.Collect;
        }
    }
}
