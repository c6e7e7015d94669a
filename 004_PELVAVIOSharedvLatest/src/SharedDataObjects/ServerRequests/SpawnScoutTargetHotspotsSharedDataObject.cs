/*
 * Protobuf-serialized data object for spawning hotspots on a single scout target, named by
 * AssociatedScoutTargetId, together with inventory, quest and social deltas and an error code.
 * Applying it is split in two: ApplyChangesOnPlayer applies the inventory and social deltas,
 * attaches the new hotspots to the matching target and returns game-data wrappers for them, while
 * ApplyDelayedChanges applies only the quest delta. ServerLogicErrorToRestResult maps the error
 * enum to a REST result.
 */
#region Includes

using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

#endregion
namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    [ProtoContract]
    public class SpawnScoutTargetHotspotsSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// Starts empty, so the hotspot loop does nothing when no hotspots were sent.
        /// </summary>
        List<ScoutTargetHotspotSharedDataObject> m_newScoutTargetHotspot = new List<ScoutTargetHotspotSharedDataObject>();

        #region ProtoMembers

        [ProtoMember(1)]
        public List<ScoutTargetHotspotSharedDataObject> NewScoutTargetHotspot { get { return m_newScoutTargetHotspot; } set { m_newScoutTargetHotspot = value; } }

        /// <summary>
        /// Matched against target.Data.UniqueId of every scout target the player holds.
        /// </summary>
        [ProtoMember(2)]
        public int AssociatedScoutTargetId { get; set; }

        [ProtoMember(3)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(4)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(5)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(6)]
        public SpawnScoutTargetHotspotsError Error { get; set; }

        [ProtoMember(7)]
        public string ErrorText { get; set; }
        #endregion

        public SpawnScoutTargetHotspotsSharedDataObject()
        {
            // Each change set starts out empty, so a freshly constructed object can be applied
            // without null checks.
            InventoryChanges = new InventoryChangesSharedDataObject();
            QuestChanges = new QuestChangesSharedDataObject();
            SocialChanges = new SocialChangesSharedDataObject();
        }        

        public List<ScoutTargetHotspotSharedGameData> ApplyChangesOnPlayer(PlayerSharedGameData player, IBalancingDataProvider<ScoutTargetBalancingData> scoutTargetBalancing, IBalancingDataProvider<ScoutTargetHotspotBalancingData> scoutTargetHotspotBalancing, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            // The returned list gets one wrapper per hotspot for each matching target, including
            // hotspots that are not attached. Example: with h1 (normal) and h2 (AutoCollect) and
            // one matching target, the result is [h1, h2] but only h1 is attached; with no
            // matching target it is empty.
            var hotspots = new List<ScoutTargetHotspotSharedGameData>();
            foreach (var target in player.ScoutTargets)
            {
                if (target.Data.UniqueId != AssociatedScoutTargetId)
                    continue;

                foreach (var hotspot in NewScoutTargetHotspot)
                {
                    var balancingData = scoutTargetHotspotBalancing.GetBalancingData(hotspot.NameId);
                    var sharedGameHotspot = new ScoutTargetHotspotSharedGameData(hotspot, scoutTargetHotspotBalancing);
                    // Added to the result before the filter below, which is why filtered hotspots
                    // still appear in the returned list.
                    hotspots.Add(sharedGameHotspot);
                    // Missing balancing data or an AutoCollect mission type keeps the hotspot off
                    // the target; the others go through AddScoutTargetHotspot.
                    if (balancingData == null || balancingData.MissionType == MissionTemplateType.AutoCollect)
                        continue;

                    target.AddScoutTargetHotspot(sharedGameHotspot);
                }
            }

            return hotspots;
        }

        public void ApplyDelayedChanges(PlayerSharedGameData player, IBalancingDataProvider<ScoutTargetBalancingData> scoutTargetBalancing, IBalancingDataProvider<ScoutTargetHotspotBalancingData> scoutTargetHotspotBalancing, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
        {
            // Quest changes are not part of ApplyChangesOnPlayer and are applied only here, so the
            // quest log stays unchanged until this method is called.
            QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
        }

        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // InvalidScoutTarget is the one code reported as DataNotFound; NoScouts and
            // MissingRequirements share SemanticError, and any unlisted value throws below.
            switch (Error)
            {
                case SpawnScoutTargetHotspotsError.InvalidScoutTarget:
                    return RESTResultEnum.DataNotFound;
                case SpawnScoutTargetHotspotsError.NoScouts:
                case SpawnScoutTargetHotspotsError.MissingRequirements:
                    return RESTResultEnum.SemanticError;
                case SpawnScoutTargetHotspotsError.None:
                    return RESTResultEnum.Success;
            }
            throw new InvalidOperationException($"{Error.GetType()} unknown value: {Error}");
        }
    }
}
