/*
 * Carries the server's answer to a clan-creation request in protobuf form and replays it onto the
 * client's player state. The constructor creates the three change objects. ApplyChangesOnPlayer
 * applies them in a fixed order: inventory, then quests, then social messages. Only after that,
 * and only if ClanData came back, is the player linked to the new clan.
 * ServerLogicErrorToRestResult turns the Error code into a RESTResultEnum and throws on any code
 * it does not list.
 */
using System;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
	[ProtoContract]
	public class CreateClanSharedDataObject : SharedDataBaseObject
	{
		#region Fields

		private InventoryChangesSharedDataObject _inventoryChanges;
		private QuestChangesSharedDataObject _questChanges;
		private SocialChangesSharedDataObject _socialChanges;
		private CreateClanRequestError _error;
		private string _errorText;
		private ClanSharedDataObject _clanData;
		#endregion

		#region Properties

		/// <summary>
		/// The ProtoMember numbers 1 to 6 are the wire tags. Renumbering or reusing one makes
		/// payloads written with the old numbers read into the wrong fields.
		/// </summary>
		[ProtoMember (1)]
		public InventoryChangesSharedDataObject InventoryChanges
		{
			get { return _inventoryChanges; }
			set { _inventoryChanges = value; }
		}

		[ProtoMember (2)]
		public QuestChangesSharedDataObject QuestChanges
		{
			get { return _questChanges; }
			set { _questChanges = value; }
		}

		[ProtoMember (3)]
		public SocialChangesSharedDataObject SocialChanges
		{
			get { return _socialChanges; }
			set { _socialChanges = value; }
		}

		[ProtoMember (4)]
		public CreateClanRequestError Error
		{
			get { return _error; }
			set { _error = value; }
		}

		[ProtoMember (5)]
		public string ErrorText
		{
			get { return _errorText; }
			set { _errorText = value; }
		}

		[ProtoMember (6)]
		public ClanSharedDataObject ClanData
		{
			get { return _clanData; }
			set { _clanData = value; }
		}

		#endregion

		/// <summary>
		/// None of the three change objects is null-checked here, so setting one to null through
		/// its setter leads to a NullReferenceException. In the clan block, the id and banner are
		/// first copied into SocialEnvironment.Data. Then a fresh ClanSharedGameData built from
		/// ClanData replaces CurrentClan, and InitPerks runs with the same timing and inventory
		/// services used above.
		/// </summary>
		public void ApplyChangesOnPlayer (PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, 
			IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, ILogger logger)
		{
			InventoryChanges.ApplyChangesOnInventory (player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests (player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			SocialChanges.ApplyChangesOnMessages (player.SocialEnvironment);

			// When ClanData is null, the player's clan id, banner and current clan stay as they
			// were.
			if (ClanData != null)
			{
				player.SocialEnvironment.Data.CurrentClanId = ClanData.UniqueId;
				player.SocialEnvironment.Data.Banner = ClanData.Banner;
				player.SocialEnvironment.CurrentClan = new ClanSharedGameData (ClanData);
				player.SocialEnvironment.CurrentClan.InitPerks (timingService, inventoryService);
			}
		}

		/// <summary>
		/// Fills the three change objects so a freshly built response can be applied at once, even
		/// when nothing changed.
		/// </summary>
		public CreateClanSharedDataObject ()
		{
			InventoryChanges = new InventoryChangesSharedDataObject ();
			QuestChanges = new QuestChangesSharedDataObject ();
			SocialChanges = new SocialChangesSharedDataObject ();
		}
		#region implemented abstract members of BaseResultObject

		public override RESTResultEnum ServerLogicErrorToRestResult ()
		{
			// Example: InvalidClanName returns SemanticError and None returns Success. Any value
			// not listed, such as one cast from an unlisted integer, throws with the enum type and
			// value in the message.
			switch (Error)
			{
			case CreateClanRequestError.SameNameExists:
			case CreateClanRequestError.NotUnlockedClanCreation:
					case CreateClanRequestError.AlreadyInClan:
			case CreateClanRequestError.InvalidClanName:
						return RESTResultEnum.SemanticError;
			case CreateClanRequestError.None:
				return RESTResultEnum.Success;
			default:
				throw new InvalidOperationException (string.Format ("{0} unknown value: {1}", Error.GetType (), Error));
			}
		}

		#endregion
	}
}
