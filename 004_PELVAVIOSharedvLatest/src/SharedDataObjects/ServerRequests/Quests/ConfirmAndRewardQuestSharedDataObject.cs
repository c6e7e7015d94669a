/*
 * Carries the server's result of confirming a finished quest and granting its reward: an error
 * code with text, inventory, quest and social change sets, and a list of scout targets to remove.
 * ApplyChangesOnPlayer merges the change sets into the player and then removes each listed scout
 * target. ServerLogicErrorToRestResult maps the error code to a REST result.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests
{
	[ProtoContract]
	public class ConfirmAndRewardQuestSharedDataObject : SharedDataBaseObject
	{
		#region Variables
		/// <summary>
		/// Starts empty, so the removal loop in ApplyChangesOnPlayer does nothing when no targets
		/// were sent.
		/// </summary>
		List<ScoutTargetSharedDataObject> m_removeScoutTargets = new List<ScoutTargetSharedDataObject>();
		#endregion


		#region Properties
		[ProtoMember(1)]
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }
		[ProtoMember(2)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }
		[ProtoMember(3)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }
		[ProtoMember(4)]
		public ConfirmAndRewardQuestError Error { get; set; }
		[ProtoMember(5)]
		public string ErrorText { get; set; }
		[ProtoMember(6)]
		public List<ScoutTargetSharedDataObject> RemoveScoutTargets
		{
			get { return m_removeScoutTargets;}
			set { m_removeScoutTargets = value;}
		}
		#endregion

		/// <summary>
		/// No constructor here creates the change sets, so all three must be assigned before this
		/// call.
		/// </summary>
		public void ApplyChangesOnPlayer
		(
			PlayerSharedGameData player,
			IInventoryService inventoryService,
			ITimingService timingService,
			IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
			IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider,
			IBalancingDataProvider<ScoutTargetBalancingData> scoutTargetBalancing
		)
		{
			InventoryChanges.ApplyChangesOnInventory( player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests( player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			SocialChanges.ApplyChangesOnMessages( player.SocialEnvironment);
			// Runs after the three change sets are applied. Each transferred target is wrapped in
			// a ScoutTargetSharedGameData, built with the balancing provider, before being passed
			// to PlayerSharedGameData.RemoveScoutTarget.
			foreach(var removeScoutTarget in RemoveScoutTargets)
			{
				player.RemoveScoutTarget(new ScoutTargetSharedGameData(removeScoutTarget, scoutTargetBalancing ));
			}
		}

		public override RESTResultEnum ServerLogicErrorToRestResult()
		{
			switch (Error) 
			{	
				// QuestNotFinished is the only listed failure; any other value besides None
				// throws.
				case ConfirmAndRewardQuestError.QuestNotFinished:
					return RESTResultEnum.SemanticError;

				case ConfirmAndRewardQuestError.None:
					return RESTResultEnum.Success;

				default:
					throw new System.InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
			}
		}
	}
}
