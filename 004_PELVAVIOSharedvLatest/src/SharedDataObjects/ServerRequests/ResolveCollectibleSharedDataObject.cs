using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
    ///<summary>
    /// This is the response got back from the server.
    ///</summary>
    [ProtoContract]
    public class ResolveCollectibleSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// The list of newly assigned Scout target hotspots.
        /// </summary>
        [ProtoMember(1)]
        public List<ScoutTargetHotspotSharedDataObject> NewScoutTargetHotspots
        {
            // The getter returns whatever was last assigned, including null, which
            // ApplyChangesOnPlayer checks for.
            get { return m_newScoutTargetHotspots; }
            set { m_newScoutTargetHotspots = value; }
        }

        /// <summary>
        /// The scout target Hotspot that got removed.
        /// </summary>
        [ProtoMember(2)]
        public ScoutTargetHotspotSharedDataObject RemovedScoutTargetHotspot { get; set; }


        /// <summary>
        /// The associated scout target.
        /// </summary>
        [ProtoMember(3)]
        public int AssociatedScoutTargetId { get; set; }

        /// <summary>
        /// Indicates if an error occurred during the resolving attempt.
        /// </summary>
        [ProtoMember(4)]
        public ResolveCollectibleError Error { get; set; }

        /// <summary>
        /// Holds a error description string.
        /// </summary>
        [ProtoMember(5)]
        public string ErrorText { get; set; }


        /// <summary>
        /// List of Scout targets to be removed due to fail of preconditions
        /// </summary>
        [ProtoMember(6)]
        public List<ScoutTargetSharedDataObject> RemoveScoutTargets
        {
            get { return m_removeScoutTargets; }
            set { m_removeScoutTargets = value; }
        }

        /// <summary>
        /// The changes in the inventory of the player.
        /// </summary>
        [ProtoMember(7)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        /// <summary>
        /// The changes in the quest log of the player.
        /// </summary>
        [ProtoMember(8)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        /// <summary>
        /// The changes in the social environment of the player.
        /// </summary>
        [ProtoMember(9)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }


        /// <summary>
        /// A list of campaign completed notes to remove
        /// </summary>
        [ProtoMember(10)]
        public List<string> CompletedCampaignsToRemove { get; set; }


        /// <summary>
        /// Starts as an empty list so that a response without removals can be iterated.
        /// ApplyChangesOnPlayer loops over it without a null check.
        /// </summary>
        List<ScoutTargetSharedDataObject> m_removeScoutTargets = new List<ScoutTargetSharedDataObject>();

        List<ScoutTargetHotspotSharedDataObject> m_newScoutTargetHotspots = new List<ScoutTargetHotspotSharedDataObject>();

        /// <summary>
        /// Applies the changes to the player.
        /// </summary>
        /// <param name="player">The player.</param>
        /// <param name="inventoryService">The inventory service.</param>
        /// <param name="timingService">The timing service.</param>
        /// <param name="questBalancingDataProvider">The quest balancing data provider.</param>
        /// <param name="taskBalancingDataProvider">The task balancing data provider.</param>
        /// <param name="scoutTargetHotspotBalancing">The scout target hotspot balancing data provider.</param>
        /// <param name="scoutTargetBalancing">The scout target balancing data provider.</param>
        /// <param name="logger">The logger.</param>
        /// <returns>
        /// The list of the newly created hotspots
        /// </returns>
        public List<ScoutTargetHotspotSharedGameData> ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, IBalancingDataProvider<ScoutTargetHotspotBalancingData> scoutTargetHotspotBalancing, IBalancingDataProvider<ScoutTargetBalancingData> scoutTargetBalancing, ILogger logger)
        {
            // Completed campaigns are removed before the scout target lookup, so this also happens
            // on the early return below.
            if (this.CompletedCampaignsToRemove != null && player.Data.CompletedCampaigns != null)
            {
                foreach (string campaignName in this.CompletedCampaignsToRemove)
                {
                    player.Data.CompletedCampaigns.Remove(campaignName);
                }
            }

            //1: Find the associated hotspot and remove it

            ScoutTargetSharedGameData scoutTarget = player.GetScoutTargetByUniqueId(this.AssociatedScoutTargetId);
            // The returned list of created hotspots. It stays empty when no scout target matches.
            List<ScoutTargetHotspotSharedGameData> hotspots = new List<ScoutTargetHotspotSharedGameData>();

            // With no matching target, only inventory and quest changes are applied. Social
            // changes, scout target removals and hotspot changes are skipped, and the caller gets
            // an empty list.
            if (scoutTarget == null)
            {
                logger.Error("No associated Scout target!");

                //with QuestLine with mission type DropCollect, the Inventory and QuestChanges are already present
                this.InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
                this.QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);

                return hotspots;
            }

            //1a Cleanup scout targets *before* cleaning up hotspot
            // this is good because the hotspots can be cleaned up by scout target removal.
            foreach (var removeScoutTarget in this.RemoveScoutTargets)
            {
                // Each DTO is wrapped in a new game data object only to pass it to
                // RemoveScoutTarget. The scoutTarget found above stays referenced even if it is in
                // this list, so the hotspot steps below still act on it.
                player.RemoveScoutTarget(new ScoutTargetSharedGameData(removeScoutTarget, scoutTargetBalancing));
            }


            // A resolve without a removed hotspot skips straight to adding new hotspots.
            if (this.RemovedScoutTargetHotspot != null)
            {
                ScoutTargetHotspotSharedGameData resolvedHotspot = null;
                // The loop does not stop at the first match, so if ids repeat, the last matching
                // hotspot is the one removed.
                foreach (ScoutTargetHotspotSharedGameData hotspot in scoutTarget.ScoutTargetHotspots)
                {
                    if (this.RemovedScoutTargetHotspot.UniqueId == hotspot.Data.UniqueId)
                    {
                        resolvedHotspot = hotspot;
                    }
                }
                // The removal happens after the loop, so the hotspot collection is not changed
                // while it is being enumerated. If no id matched, nothing is removed and no error
                // is raised.
                if (resolvedHotspot != null)
                {
                    scoutTarget.RemoveScoutTargetHotspot(resolvedHotspot, inventoryService, player.Inventory);
                }
            }


            //2: Find the new hotspot and add it
            if (this.NewScoutTargetHotspots != null)
            {
                foreach (var newScoutTargetHotspotDataObject in this.NewScoutTargetHotspots)
                {

                    // A hotspot whose NameId has no balancing data is dropped entirely. It is
                    // neither returned nor attached to the target.
                    var hotspotBalancingData = scoutTargetHotspotBalancing.GetBalancingData(newScoutTargetHotspotDataObject.NameId);
                    if (hotspotBalancingData == null)
                        continue;

                    ScoutTargetHotspotSharedGameData newScoutTargetHotspotGameData = new ScoutTargetHotspotSharedGameData(
                        newScoutTargetHotspotDataObject, scoutTargetHotspotBalancing);
                    // The hotspot is added to the returned list before the AutoCollect check, so
                    // AutoCollect hotspots still reach the caller, though they are never attached
                    // to the scout target.
                    hotspots.Add(newScoutTargetHotspotGameData);
                    //TaskMissions of type AutoCollect are not allowed to be added to a ScoutTarget, they must not overwrite a existing TaskMission of another
                    //ScoutTarget.
                    if (newScoutTargetHotspotGameData.BalancingData.MissionType == MissionTemplateType.AutoCollect)
                    {
                        continue;
                    }

                    scoutTarget.AddScoutTargetHotspot(newScoutTargetHotspotGameData);

                }
            }

            // The full set of changes is applied only on this path, after all scout target and
            // hotspot updates.
            this.InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
            this.QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            this.SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

            return hotspots;

        }


        /// <summary>
        /// Maps Error enums from this object to the common REST responses.
        /// </summary>
        public override RESTResultEnum ServerLogicErrorToRestResult()
        {
            // Only None is mapped. Any other error value throws instead of producing a result
            // code, so new enum members need a case here.
            switch (this.Error)
            {
                case ResolveCollectibleError.None:
                    return RESTResultEnum.Success;

                default:
                    throw new InvalidOperationException(string.Format("{0} unknown value: {1}", this.Error.GetType(), this.Error));
            }
        }

    }
}
