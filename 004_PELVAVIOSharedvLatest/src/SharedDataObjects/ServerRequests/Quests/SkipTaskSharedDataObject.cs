/*
 * Carries the server's result of skipping a task: an error code with text, plus inventory, quest
 * and social change sets. The client calls ApplyChangesOnPlayer to merge these into its player
 * data, in the order inventory, quests, social. ServerLogicErrorToRestResult maps the error code
 * to a REST result.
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
	public class SkipTaskSharedDataObject : SharedDataBaseObject
	{
		#region Properties
		[ProtoMember(1)]
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }
		[ProtoMember(2)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }
		[ProtoMember(3)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }
		[ProtoMember(4)]
		public SkipTaskError Error { get; set; }
		[ProtoMember(5)]
		public string ErrorText { get; set; }
		#endregion

		/// <summary>
		/// Applies the inventory changes before the quest and social changes. All three objects
		/// must be assigned first, because this class creates none of them.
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
				// All four rejection reasons map to SemanticError; for example, Error = TimeOver
				// returns SemanticError. A value outside the five listed cases throws.
				case SkipTaskError.NotEnoughCurrency:
				case SkipTaskError.DailyBonusExceeded:
				case SkipTaskError.TimeOver:
				case SkipTaskError.TaskAlreadySkipped:
					return RESTResultEnum.SemanticError;

				case SkipTaskError.None:
					return RESTResultEnum.Success;

				default:
					throw new System.InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
			}
		}
	}
}
