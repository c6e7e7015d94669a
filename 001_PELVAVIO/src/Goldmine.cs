/*
 * Works out how much gold a map goldmine has built up since a server timer started, and collects
 * it. Start looks up the timer "timer_goldmine_<name>" in the player's inventory. If it is
 * missing, Start asks the logic layer to spawn the mine, and SetupTimer applies the reply to the
 * player before reading the timer. FinishInit then loads the tick length and the drops per tick
 * from balancing. CalculateGoldAmount turns elapsed time into gold and sets m_isFull. CollectMine
 * sets m_isResolving until ResolveCollectGoldmine has applied the reply and reset m_spawnTime;
 * GoldmineMarker reads both flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;


public class Goldmine : MonoBehaviour {
    /// <summary>
    /// Must be set before Start; if it is empty, Start logs and returns, so m_tickSeconds stays 0
    /// and the mine always reports 0 gold.
    /// </summary>
    public string m_goldmineName = string.Empty;
    /// <summary>
    /// Stays 0 until FinishInit loads it; CalculateGoldAmount treats 0 as not ready and returns 0,
    /// which also avoids dividing by zero.
    /// </summary>
    private int m_tickSeconds;
    private int m_dropsPerTick;
    
    /// <summary>
    /// Start time of the server timer; all elapsed time is measured from here.
    /// </summary>
    private DateTime m_spawnTime;
    public bool m_isFull;

    [HideInInspector]
    public bool m_isResolving;

    public void Start() {

        if (m_goldmineName == string.Empty) {
            DebugLog.Error("Goldmine: No goldmine name set!");
            return;
        }

        // SetupTimer receives this id and adds the "timer_" prefix itself, so both lookups use the
        // same inventory key.
        var timerInstanceId = "goldmine_" + m_goldmineName;


        TimerSharedGameData timerData;
        // If the timer already exists, no server call is made and setup finishes at once.
        if (DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_" + timerInstanceId, string.Empty, out timerData)) {
            m_spawnTime = DIContainer.TimingService.GetDateTimeFromTimestamp(timerData.Data.StartTimeStamp);
            FinishInit();
        }
        else {
            Action<GenericSharedDataObject> callback = delegate (GenericSharedDataObject o) {
                this.SetupTimer(timerInstanceId, o);
            };

            DIContainerWeb.LogicLayer.SpawnGoldmine(timerInstanceId, callback);
        }

    }

    public void SetupTimer(string goldmineName, GenericSharedDataObject data) {
        // On a server error this returns before FinishInit, so the mine shows 0 gold.
        if (!DIContainerWeb.GetAndHandleServerErrors(data.ServerError)) {
            DIContainer.Logger.Error(GetType(), "ServerError while setting up goldmine timer: " + data.ServerError);
            return;
        }

        // The changes must be applied first, because the new timer only reaches the inventory
        // through this reply.
        data.ApplyChangesOnPlayer(
            DIContainer.Player,
            DIContainerLogic.InventoryService,
            DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider
        );

        TimerSharedGameData timerData;

        if (DIContainerLogic.InventoryService.TryGetTimerGameData(
            DIContainer.Player.Inventory,
            "timer_" + goldmineName,
            string.Empty,
            out timerData)) {


            m_spawnTime = DIContainer.TimingService.GetDateTimeFromTimestamp(timerData.Data.StartTimeStamp);
        }
        else {
            DebugLog.Error("Goldmine: Time creation failed!");
            return;
        }

        FinishInit();
    }

    public void FinishInit() {
        List<LootDropTable> tables = new List<LootDropTable>();
        // Both lookups run before the check, so a failure of either leaves m_tickSeconds as
        // whatever the first lookup wrote.
        bool result1 = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("goldmine_seconds_per_tick", out m_tickSeconds);
        bool result2 = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetLootTable("goldmine_loot", out tables);

        if (!result1 || !result2) {
            DebugLog.Error("Goldmine: Unable to load goldmine global balancing");
            return;
        }

        // Only the first loot table's Amount is used, as gold per tick.
        m_dropsPerTick = tables[0].Amount;
        CalculateGoldAmount();
    }

    /// <summary>
    /// Partial ticks are dropped by integer division: with 3600-second ticks, 5 drops per tick and
    /// 10000 seconds elapsed, the result is 2 ticks, so 10 gold.
    /// </summary>
    public int CalculateGoldAmount() {

        if (m_tickSeconds == 0)
            return 0;

        DateTime presentTime = DIContainer.TimingService.GetPresentTime();

        long totalDifferenceInSeconds = DIContainer.TimingService.GetTimestamp(presentTime)
                                       - DIContainer.TimingService.GetTimestamp(m_spawnTime);

        int goldmine_cycle_max = 0;

        // If the key is missing, the fallback is one week in seconds, 604800.
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("goldmine_cycle_max", out goldmine_cycle_max)) {
            DebugLog.Error("Goldmine: Unable to load goldmine_cycle_max from the balancing! Using fallback.");
            goldmine_cycle_max = (7 * 24 * 60 * 60);
        }

        // Elapsed time is capped at the cycle maximum; with the fallback and the example above,
        // the cap gives 168 ticks, so 840 gold, and marks the mine full.
        if (totalDifferenceInSeconds >= goldmine_cycle_max) {
            totalDifferenceInSeconds = goldmine_cycle_max;
            m_isFull = true;
        }

        else {
            m_isFull = false;
        }

        long goldAmount = (totalDifferenceInSeconds / m_tickSeconds) * m_dropsPerTick;
        // A spawn time later than the present time gives a negative difference, which is clamped
        // to 0.
        if (goldAmount < 0)
            goldAmount = 0;

        return (int)goldAmount;
    }

    public void CollectMine() {

        var timerInstanceId = "goldmine_" + m_goldmineName;

        // Cleared when the collect response arrives, whether it succeeded or returned a server
        // error.
        m_isResolving = true; // wait with updates of the map display while the goldmine is resolving

        Action<GenericSharedDataObject> callback = delegate (GenericSharedDataObject o) {
            this.ResolveCollectGoldmine(timerInstanceId, o);
        };

        DIContainerWeb.LogicLayer.CollectGoldmine(timerInstanceId, callback);
    }

    private void ResolveCollectGoldmine(string goldmineName, GenericSharedDataObject data) {
        // The flag is cleared here too, so the marker resumes updating after a failed collect.
        if (!DIContainerWeb.GetAndHandleServerErrors(data.ServerError)) {
            DIContainer.Logger.Error(GetType(), "ServerError while collecting goldmine: " + data.ServerError);
            m_isResolving = false;
            return;
        }

        data.ApplyChangesOnPlayer(
            DIContainer.Player,
            DIContainerLogic.InventoryService,
            DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider
        );

        TimerSharedGameData timerData;

        // If the timer is not found, m_spawnTime keeps its old value and gold keeps counting from
        // the earlier start.
        if (DIContainerLogic.InventoryService.TryGetTimerGameData(
            DIContainer.Player.Inventory,
            "timer_" + goldmineName,
            string.Empty,
            out timerData)) {

            m_spawnTime = DIContainer.TimingService.GetDateTimeFromTimestamp(timerData.Data.StartTimeStamp);
        }

        // The currency displays are refreshed because the reply just changed the player's
        // balances.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

        // Cleared only after m_spawnTime is updated, so the next marker query already sees the
        // reset amount.
        m_isResolving = false;
    }
}
