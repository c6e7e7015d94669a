/*
 * Protobuf-serialized data object describing a campaign spawn: scout targets to remove and add,
 * hotspot lists keyed by scout-target unique id, campaign completion data, the current episode,
 * and inventory, quest and social deltas. ApplyChangesOnPlayer changes the player's shared game
 * data in a fixed order: removals, additions, hotspot attachment to the resulting target set,
 * recording the old campaign, setting the episode, then the three deltas.
 * ServerLogicErrorToRestResult maps the error enum to a REST result.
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
	public class SpawnCampaignSharedDataObject : SharedDataBaseObject
	{
		#region ProtoMembers

        [ProtoMember(1)]
		public string CampaignBalancingID { get; set; }

		[ProtoMember(2)]
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }

		[ProtoMember(3)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }

		[ProtoMember(4)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(5)]
		public SpawnCampaignError Error { get; set; }

		[ProtoMember(6)]
		public string ErrorText { get; set; }

		/// <summary>
		/// Backed by a field initialised to an empty list, so when nothing is sent the loop in
		/// ApplyChangesOnPlayer runs zero times.
		/// </summary>
		[ProtoMember(7)]
		public List<ScoutTargetSharedDataObject> NewScoutTargets { get { return m_newScoutTargets; } set { m_newScoutTargets = value; } }

		[ProtoMember(8)]
		public List<ScoutTargetSharedDataObject> RemoveScoutTargets { get { return m_removeScoutTargets; } set { m_removeScoutTargets = value; } }

		[ProtoMember(9)]
		public bool NewCampaign { get; set; }

		[ProtoMember(10)]
		public string OldCampaignId { get; set; }

		[ProtoMember(11)]
		public bool HoldCampaign { get; set; }

        /// <summary>
        /// Keys are compared with target.Data.UniqueId of the player's scout targets; the
        /// dictionary itself and any list in it may be null, and both cases are skipped.
        /// </summary>
        [ProtoMember(12)]
        public Dictionary<int, List<ScoutTargetHotspotSharedDataObject>> NewScoutTargetHotspots { get; set; }

        [ProtoMember(13)]
        public string CurrentEpisode { get; set; }

        List<ScoutTargetSharedDataObject> m_newScoutTargets = new List<ScoutTargetSharedDataObject>();
		List<ScoutTargetSharedDataObject> m_removeScoutTargets = new List<ScoutTargetSharedDataObject>();

        #endregion
        
		public SpawnCampaignSharedDataObject()
		{
		}

        public void ApplyChangesOnPlayer(PlayerSharedGameData player, IBalancingDataProvider<ScoutTargetBalancingData> scoutTargetBalancing, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, IBalancingDataProvider<ScoutTargetHotspotBalancingData> hotspotBalancingDataProvider)
		{
			// Each entry is wrapped in a new ScoutTargetSharedGameData built with the scout-target
			// balancing provider before being removed or added; removals run before additions.
			foreach(var reScoutTarget in RemoveScoutTargets)
				player.RemoveScoutTarget(new ScoutTargetSharedGameData(reScoutTarget, scoutTargetBalancing));

			foreach(var addScoutTarget in NewScoutTargets)
				player.AddScoutTarget(new ScoutTargetSharedGameData(addScoutTarget, scoutTargetBalancing));
		
            // Hotspots are attached only after the add loop, so targets added by this same object
            // can receive hotspots. Example: with {7: [h1, h2]}, the target with UniqueId 7
            // receives h1 and h2 unless they are filtered out below, and a target with UniqueId 8
            // gets nothing.
            if (NewScoutTargetHotspots != null)
            {
                foreach (var target in player.ScoutTargets)
                {
                    if (!NewScoutTargetHotspots.ContainsKey(target.Data.UniqueId) || NewScoutTargetHotspots[target.Data.UniqueId] == null)
                        continue;

                    foreach (var hotspot in NewScoutTargetHotspots[target.Data.UniqueId])
                    {
                        var balancingData = hotspotBalancingDataProvider.GetBalancingData(hotspot.NameId);
                        var sharedGameHotspot = new ScoutTargetHotspotSharedGameData(hotspot, hotspotBalancingDataProvider);
                        // A hotspot whose balancing data is missing or whose MissionType is
                        // AutoCollect is dropped; the others are appended straight to the target's
                        // ScoutTargetHotspots list.
                        if (balancingData == null || balancingData.MissionType == MissionTemplateType.AutoCollect)
                            continue;

                        target.ScoutTargetHotspots.Add(sharedGameHotspot);
                    }
                }
            }

			// The completed list is created lazily, and OldCampaignId is appended without a
			// duplicate check, so the same id can be recorded more than once.
			if(HoldCampaign)
			{
				if(player.Data.CompletedCampaigns == null)
					player.Data.CompletedCampaigns = new List<string>();

				player.Data.CompletedCampaigns.Add(OldCampaignId);
			}

			// Assigned unconditionally, so a null CurrentEpisode in the message clears the
			// player's episode.
			player.Data.CurrentEpisode = CurrentEpisode;
            InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
            SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
		}

		public override RESTResultEnum ServerLogicErrorToRestResult()
		{
			// Only NoScouts maps to SemanticError and None to Success; any other value falls
			// through to the exception below.
			switch(Error)
			{
				case SpawnCampaignError.NoScouts:
					return RESTResultEnum.SemanticError;
				case SpawnCampaignError.None:
					return RESTResultEnum.Success;
			}
			throw new InvalidOperationException($"{Error.GetType()} unknown value: {Error}");
		}
	}
}
