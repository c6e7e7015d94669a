/*
 * Carries the server's answer to a clan-edit request in protobuf form and replays it onto the
 * player. Its fields, wire tags and constructor match the clan-creation response, with
 * EditClanRequestError as the error type. ApplyChangesOnPlayer applies inventory, quest and social
 * changes in that order. Then, if ClanData is present, it swaps in a new ClanSharedGameData.
 * Unlike creation, it leaves SocialEnvironment.Data.CurrentClanId and Banner untouched.
 * ServerLogicErrorToRestResult sorts the error codes into four REST results and throws on any
 * other.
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
	public class EditClanSharedDataObject : SharedDataBaseObject
	{
		#region Fields

		private InventoryChangesSharedDataObject _inventoryChanges;
		private QuestChangesSharedDataObject _questChanges;
		private SocialChangesSharedDataObject _socialChanges;
		private EditClanRequestError _error;
		private string _errorText;
		private ClanSharedDataObject _clanData;
		#endregion

		#region Properties

		/// <summary>
		/// Tags 1 to 6 fix the wire layout, so they must not be renumbered or reused.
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
		public EditClanRequestError Error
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
		/// The clan is rebuilt whole from ClanData rather than patched, so no state from the
		/// previous CurrentClan object is carried over. InitPerks then runs with the same services
		/// the inventory changes used.
		/// </summary>
		public void ApplyChangesOnPlayer (PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, 
			IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, ILogger logger)
		{
			InventoryChanges.ApplyChangesOnInventory (player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests (player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			SocialChanges.ApplyChangesOnMessages (player.SocialEnvironment);

			// When ClanData is null, the existing CurrentClan object is kept as it is.
			if (ClanData != null)
			{
				player.SocialEnvironment.CurrentClan = new ClanSharedGameData (ClanData);
				player.SocialEnvironment.CurrentClan.InitPerks (timingService, inventoryService);
			}
		}

		/// <summary>
		/// Ensures the three change objects exist before ApplyChangesOnPlayer dereferences them
		/// without checks.
		/// </summary>
		public EditClanSharedDataObject ()
		{
			InventoryChanges = new InventoryChangesSharedDataObject ();
			QuestChanges = new QuestChangesSharedDataObject ();
			SocialChanges = new SocialChangesSharedDataObject ();
		}

		#region implemented abstract members of BaseResultObject

		public override RESTResultEnum ServerLogicErrorToRestResult ()
		{
			// InvalidLevelRange maps to MissingArgument. NoClan, NotMemberInClan and
			// MemberToEditNotInClan map to DataNotFound. The unlock and role checks map to
			// SemanticError. Example: NotRoleToEdit gives SemanticError. Any value not listed
			// throws InvalidOperationException naming the type and value.
			switch (Error)
			{
			case EditClanRequestError.InvalidLevelRange:
				return RESTResultEnum.MissingArgument;
			case EditClanRequestError.NoClan:
			case EditClanRequestError.NotMemberInClan:
				case EditClanRequestError.MemberToEditNotInClan:
					return RESTResultEnum.DataNotFound;
			case EditClanRequestError.NotUnlockedClanCreation:
			case EditClanRequestError.NotRoleToEdit:
			case EditClanRequestError.NotRoleToChangeOtherRole:
					return RESTResultEnum.SemanticError;
			case EditClanRequestError.None:
				return RESTResultEnum.Success;
			default:
				throw new InvalidOperationException (string.Format ("{0} unknown value: {1}", Error.GetType (), Error));
			}
		}

		#endregion
	}
}
