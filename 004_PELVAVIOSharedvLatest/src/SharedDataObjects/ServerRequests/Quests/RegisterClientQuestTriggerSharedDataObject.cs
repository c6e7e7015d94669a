/*
 * Carries the server's answer to a quest trigger the client registered: an error code with text,
 * plus inventory, quest and social change sets. ApplyChangesOnPlayer merges these into the
 * player's inventory, quest log and social environment, in that order.
 * ServerLogicErrorToRestResult converts Error into a REST result.
 */
using System;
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
	public class RegisterClientQuestTriggerSharedDataObject : SharedDataBaseObject
	{
		#region Properties
		[ProtoMember(1)]
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }
		[ProtoMember(2)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }
		[ProtoMember(3)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }
		[ProtoMember(4)]
		public RegisterClientQuestTriggerError Error { get; set; }
		[ProtoMember(5)]
		public string ErrorText { get; set; }
		#endregion

        /// <summary>
        /// Each change set is used without a null check, and this class creates none of them, so
        /// all three must be present before the call.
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
				// NotAllowedTrigger becomes SemanticError and None becomes Success. Any other
				// value, such as one cast from an unknown number, throws InvalidOperationException
				// naming the enum type and the value.
				case RegisterClientQuestTriggerError.NotAllowedTrigger:
					return RESTResultEnum.SemanticError;

				case RegisterClientQuestTriggerError.None:
					return RESTResultEnum.Success;

				default:
					throw new System.InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
			}
		}
	}
}
