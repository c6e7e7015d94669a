/*
 * Carries the server's reply to finishing an adventure and replays it on the client's player
 * state. ApplyChangesOnPlayer first applies whichever inventory, quest and social change sets are
 * present. It then uses RemovedAdventureID to drop the finished adventure from both the player's
 * adventure data and its game-data wrappers, and finally removes a scout target hotspot with the
 * same id. ServerLogicErrorToRestResult maps the error code to a REST result.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;

using System.Xml;
using System.Xml.Linq;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
	[ProtoContract]
	public class FinishAdventureSharedDataObject : SharedDataBaseObject
	{
		#region ProtoMember atributes

		[ProtoMember(1)]
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }

		[ProtoMember(2)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }

		[ProtoMember(3)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }

		[ProtoMember(4)]
		public FinishAdventureError Error { get; set; }

		[ProtoMember(5)]
		public string ErrorText { get; set; }

		[ProtoMember(6)]
		public int RemovedAdventureID { get; set; }
		#endregion

		public void ApplyChangesOnPlayer (	PlayerSharedGameData player, 
											IInventoryService inventoryService, 
											ITimingService timingService, 
											IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,		
											IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider,
											IBalancingDataProvider<AdventureMissionBalancingData> adventureBalancingDataProvider)
		{
			// Each change set is checked for null, so the reply may leave any of them out.
			if (InventoryChanges != null) InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
			if (QuestChanges != null) QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			if (SocialChanges != null) SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);

			// Only the first entry with a matching UniqueId is removed, and breaking right after
			// Remove keeps the foreach from moving on over the list it just changed. If nothing
			// matches, nothing is removed.
			foreach(AdventureMissionSharedDataObject activeAdventure in player.Data.Adventures)
			{
				if(activeAdventure.UniqueId != RemovedAdventureID) continue;

				player.Data.Adventures.Remove(activeAdventure);
				break;
			}

			// The same removal on the wrapper list, matched through each wrapper's Data.UniqueId.
			foreach(AdventureMissionSharedGameData activeAdventure in player.Adventures)
			{
				if(activeAdventure.Data.UniqueId != RemovedAdventureID) continue;

				player.Adventures.Remove(activeAdventure);
				break;
			}
			
			ScoutTargetSharedGameData relevantScoutTarget = null;
			ScoutTargetHotspotSharedGameData relevantScoutTargetHotspot = null;
			// A hotspot matches when its UniqueId equals RemovedAdventureID. The loop has no
			// break, so if several match, the last one found wins, and removal waits until both
			// loops end.
			foreach (ScoutTargetSharedGameData scoutTarget in player.ScoutTargets)
			{
				foreach (ScoutTargetHotspotSharedGameData scoutTargetHotspot in scoutTarget.ScoutTargetHotspots)
				{
					if(scoutTargetHotspot.Data.UniqueId != RemovedAdventureID) continue;
					
					relevantScoutTarget = scoutTarget;
					relevantScoutTargetHotspot = scoutTargetHotspot;
				}
			}

			if(relevantScoutTarget != null && relevantScoutTargetHotspot != null) relevantScoutTarget.RemoveScoutTargetHotspot(relevantScoutTargetHotspot, inventoryService, player.Inventory);
		}

		public override RESTResultEnum ServerLogicErrorToRestResult()
		{
			switch (Error)
			{
				case FinishAdventureError.None:						return RESTResultEnum.Success;
				// A missing adventure or timer gives DataNotFound; an unfinished adventure or too
				// little hard currency gives SemanticError.
				case FinishAdventureError.AdventureNotFound:
				case FinishAdventureError.TimerNotFound:			return RESTResultEnum.DataNotFound;

				case FinishAdventureError.AdventureNotFinished:
				case FinishAdventureError.NotEnoughHardCurrency:	return RESTResultEnum.SemanticError;
				default: throw new InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
			}
		}
	}
}
