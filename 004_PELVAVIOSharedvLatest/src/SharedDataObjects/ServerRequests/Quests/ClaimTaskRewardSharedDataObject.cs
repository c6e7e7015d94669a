/*
 * Carries the server's result of claiming a task reward: an error code with text, plus inventory,
 * quest and social change sets. The client calls ApplyChangesOnPlayer to merge those changes into
 * its player data. ServerLogicErrorToRestResult maps the error code to a REST result.
 */
using System;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests
{
	[ProtoContract]
	public class ClaimTaskRewardSharedDataObject : SharedDataBaseObject
	{
		#region Properties
		[ProtoMember(1)]
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }
		[ProtoMember(2)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }
		[ProtoMember(3)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }
		[ProtoMember(4)]
		public ClaimTaskRewardError Error { get; set; }
		[ProtoMember(5)]
		public string ErrorText { get; set; }
		#endregion

		/// <summary>
		/// No constructor here creates the three change sets, so each must be assigned before this
		/// runs. They are applied in order: inventory first, then quests, then social messages.
		/// </summary>
		public void ApplyChangesOnPlayer
		(
			PlayerSharedGameData player,
			IInventoryService inventoryService,
			ITimingService timingService,
			IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
			IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider
		)
		{
			InventoryChanges.ApplyChangesOnInventory( player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests( player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			SocialChanges.ApplyChangesOnMessages( player.SocialEnvironment);
		}

		public override RESTResultEnum ServerLogicErrorToRestResult()
		{
			switch (Error) 
			{	
				// Both reasons map to SemanticError; any value other than these two and None falls
				// to the default case and throws InvalidOperationException.
				case ClaimTaskRewardError.NoReward:
				case ClaimTaskRewardError.TaskNotFinished:
					return RESTResultEnum.SemanticError;

				case ClaimTaskRewardError.None:
					return RESTResultEnum.Success;

				default:
					throw new System.InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
			}
		}
	}
}
