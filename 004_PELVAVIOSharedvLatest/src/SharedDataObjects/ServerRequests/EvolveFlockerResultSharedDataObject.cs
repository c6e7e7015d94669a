/*
 * Carries the server's reply to a flocker evolution request as a protobuf message: the player's
 * new evolution progress, the inventory, quest and social change sets, and an error code with
 * text. ApplyChangesOnPlayer copies the progress values onto the player data and then replays each
 * change set on the matching part of the player. ServerLogicErrorToRestResult turns the error code
 * into a REST result.
 */
using System;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
	[ProtoContract]
	public class EvolveFlockerResultSharedDataObject : SharedDataBaseObject
	{
		#region ProtoMember atributes

		/// <summary>
		/// Protobuf tag numbers 1 to 8 fix the wire layout, so renumbering them breaks reading of
		/// messages written with the old numbers.
		/// </summary>
		[ProtoMember(1)]
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }

		[ProtoMember(2)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }

		[ProtoMember(3)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }

		[ProtoMember(4)]
		public int CurrentEvolutionProgressFlockerId { get; set; }

		[ProtoMember(5)]
		public string CurrentEvolutionProgressQuestId { get; set; }

		[ProtoMember(6)]
		public int CurrentEvolutionBranch { get; set; }

		[ProtoMember(7)]
		public EvolveFlockerResult Error { get; set; }

		[ProtoMember(8)]
		public string ErrorText { get; set; }

		#endregion

		public void ApplyChangesOnPlayer (	PlayerSharedGameData player, 
												IInventoryService inventoryService, 
												ITimingService timingService, 
												IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, 
												IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
		{
			// The three progress values are copied as given, so a null quest id in the reply also
			// replaces the player's current one. All three change sets must be non-null here,
			// since each is called without a check.
			player.Data.CurrentEvolutionBranch = this.CurrentEvolutionBranch;
			player.Data.CurrentEvolutionProgressFlockerId = this.CurrentEvolutionProgressFlockerId;
			player.Data.CurrentEvolutionProgressQuestId = this.CurrentEvolutionProgressQuestId;

			InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
		}

		public override RESTResultEnum ServerLogicErrorToRestResult()
		{
			// Example: NotEnoughPremium falls through to SemanticError, while any value not listed
			// here throws InvalidOperationException naming the enum type and value.
			switch (Error)
			{
				case EvolveFlockerResult.None:						return RESTResultEnum.Success;
				case EvolveFlockerResult.NoValidEvolution:			return RESTResultEnum.DataNotFound;
				case EvolveFlockerResult.NoEvolutionInProgress:
				case EvolveFlockerResult.NotMaxLevel:
				case EvolveFlockerResult.NotEnoughPremium:
				case EvolveFlockerResult.NotFinishedEvolutionQuest:
				case EvolveFlockerResult.NotEnoughEvolutionMaterial:return RESTResultEnum.SemanticError;

				default: throw new InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
			}
		}
	}
}
