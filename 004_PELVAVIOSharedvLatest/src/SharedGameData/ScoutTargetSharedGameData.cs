using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    /// <summary>
    /// A scout target on the map with its hotspots. ScoutTargetHotspots wraps the hotspots of
    /// Data.ScoutTargetHotspots; adding and removing through this class keeps both lists in step.
    /// Two scout targets are equal when their data carries the same UniqueId.
    /// </summary>
    public class ScoutTargetSharedGameData
    {
        public ScoutTargetBalancingData BalancingData { get; set; }
        public ScoutTargetSharedDataObject Data { get; set; }
        public List<ScoutTargetHotspotSharedGameData> ScoutTargetHotspots { get; set; }

        public ScoutTargetSharedGameData(ScoutTargetSharedDataObject instance, IBalancingDataProvider<ScoutTargetBalancingData> balancingDataProvider)
            : this(balancingDataProvider.GetBalancingData(instance.NameId), instance)
        {
        }

        public ScoutTargetSharedGameData(ScoutTargetBalancingData balancing, ScoutTargetSharedDataObject instance)
        {
            BalancingData = balancing;
            Data = instance;
            ScoutTargetHotspots = new List<ScoutTargetHotspotSharedGameData>();
            if (Data.ScoutTargetHotspots == null)
            {
                Data.ScoutTargetHotspots = new List<ScoutTargetHotspotSharedDataObject>();
            }
        }

        /// <summary>
        /// Wraps every hotspot of Data with its balancing, replacing the wrapped list.
        /// </summary>
        public ScoutTargetSharedGameData SetHotspotsFromInstancedData(IBalancingDataProvider<ScoutTargetHotspotBalancingData> hotspotBalancingDataProvider)
        {
            ScoutTargetHotspots = new List<ScoutTargetHotspotSharedGameData>();
            foreach (ScoutTargetHotspotSharedDataObject hotspot in Data.ScoutTargetHotspots)
            {
                ScoutTargetHotspots.Add(new ScoutTargetHotspotSharedGameData(hotspot, hotspotBalancingDataProvider));
            }
            return this;
        }

        public void AddScoutTargetHotspot(ScoutTargetHotspotSharedGameData hotspot)
        {
            ScoutTargetHotspots.Add(hotspot);
            if (!Data.ScoutTargetHotspots.Contains(hotspot.Data))
            {
                Data.ScoutTargetHotspots.Add(hotspot.Data);
            }
        }

        /// <summary>
        /// Removes the hotspot with the same UniqueId from both lists, and with it the lifetime
        /// timer the hotspot had in the inventory. False when the target has no such hotspot.
        /// </summary>
        public bool RemoveScoutTargetHotspot(ScoutTargetHotspotSharedGameData hotspot, IInventoryService inventoryService, InventorySharedGameData inventory)
        {
            int uniqueId = hotspot.Data.UniqueId;
            int removedGameData = ScoutTargetHotspots.RemoveAll(h => h.Data.UniqueId == uniqueId);
            int removedData = Data.ScoutTargetHotspots.RemoveAll(h => h.UniqueId == uniqueId);
            if (removedGameData == 0 && removedData == 0)
            {
                return false;
            }

            inventoryService.RemoveTimer(inventory, "timer_hotspot_lifetime_common", uniqueId.ToString(""));
            return true;
        }

        /// <summary>
        /// When the target despawns: when the last lifetime timer of its hotspots finishes. False
        /// when none of its hotspots has a lifetime timer.
        /// </summary>
        public bool TryGetScoutTargetDespawnTime(InventorySharedGameData inventory, ITimingService timingService, IInventoryService inventoryService, out DateTime despawnTime)
        {
            despawnTime = DateTime.MinValue;
            bool hasLifetimeTimer = false;
            foreach (ScoutTargetHotspotSharedGameData hotspot in ScoutTargetHotspots)
            {
                TimerSharedGameData lifetimeTimer;
                if (!inventoryService.TryGetTimerGameData(inventory, "timer_hotspot_lifetime_common", hotspot.Data.UniqueId.ToString(""), out lifetimeTimer))
                {
                    continue;
                }

                DateTime finishTime = lifetimeTimer.GetFinishDateTime(inventory);
                if (!hasLifetimeTimer || finishTime > despawnTime)
                {
                    despawnTime = finishTime;
                }
                hasLifetimeTimer = true;
            }

            return hasLifetimeTimer;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ScoutTargetSharedGameData;
            if (other == null || other.Data == null || Data == null)
            {
                return false;
            }
            return other.Data.UniqueId == Data.UniqueId;
        }

        public override int GetHashCode()
        {
            return Data.UniqueId.GetHashCode();
        }
    }
}
