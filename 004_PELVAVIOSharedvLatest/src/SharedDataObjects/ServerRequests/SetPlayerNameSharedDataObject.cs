/*
 * Protobuf-serialized data object for a player-name change that carries inventory, quest and
 * social deltas, an error code with text, and the resulting name. ApplyChangesOnPlayer replays the
 * three deltas onto the player's shared game data and then stores the name, while
 * ServerLogicErrorToRestResult turns the error code into a REST result.
 */
#region Includes

using System;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

#endregion

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
	[ProtoContract]
	public class SetPlayerNameSharedDataObject : SharedDataBaseObject
	{
		#region ProtoMembers

		[ProtoMember(1)]
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }

		[ProtoMember(2)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }

		[ProtoMember(3)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }

		[ProtoMember(4)]
		public SetPlayerNameError Error { get; set; }

		[ProtoMember(5)]
		public string ErrorText { get; set; }

		[ProtoMember(6)]
		public string PlayerName { get; set; }
		#endregion

		public SetPlayerNameSharedDataObject()
		{
			// Each change set starts out empty, so ApplyChangesOnPlayer can call into all three
			// without null checks on a freshly constructed object.
			InventoryChanges = new InventoryChangesSharedDataObject();
			QuestChanges = new QuestChangesSharedDataObject();
			SocialChanges = new SocialChangesSharedDataObject();
		}

		public void ApplyChangesOnPlayer(PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
		{
			InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
			// The name is written after the social delta has been applied to the same
			// SocialEnvironment, so any value the delta left in SocialPlayerName is overwritten by
			// PlayerName.
			player.SocialEnvironment.Data.SocialPlayerName = PlayerName;
		}

		public override RESTResultEnum ServerLogicErrorToRestResult()
		{
			// All four failure codes collapse to SemanticError, so a caller sees the same REST
			// result for, e.g., ChangeTooOften and InvalidName and must read Error or ErrorText to
			// tell them apart.
			switch(Error)
			{
				case SetPlayerNameError.NotEnoughCurrency:
                case SetPlayerNameError.ChangeTooOften:
                case SetPlayerNameError.MissingBalancing:
                case SetPlayerNameError.InvalidName:
					return RESTResultEnum.SemanticError;
				case SetPlayerNameError.None:
					return RESTResultEnum.Success;
			}
			// Any Error value outside the five listed cases, such as an integer cast to the enum,
			// throws here rather than mapping to a result.
			throw new InvalidOperationException($"{Error.GetType()} unknown value: {Error}");
		}
	}
}
