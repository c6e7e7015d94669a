/*
 * Carries the server's answer to a clan fetch and syncs the player's clan membership with it.
 * ApplyChangesOnPlayer first applies the inventory, quest and social change objects created by the
 * constructor. It then uses ClanData.UniqueId to decide whether the player is in a clan. A
 * non-empty id builds the clan and copies its banner, while an empty or null one clears both.
 * ServerLogicErrorToRestResult maps only NoClan and None and throws on anything else.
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
	public class FetchClanSharedDataObject : SharedDataBaseObject
	{
		#region Fields

		private InventoryChangesSharedDataObject _inventoryChanges;
		private QuestChangesSharedDataObject _questChanges;
		private SocialChangesSharedDataObject _socialChanges;
		private ClanRequestError _error;
		private string _errorText;
		private ClanSharedDataObject _clanData;
		#endregion

		#region Properties

		/// <summary>
		/// Tags 1 to 6 are the protobuf field numbers and define the wire format.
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
		public ClanRequestError Error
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
		/// Unlike the create and edit responses, this one can also take the player out of a clan,
		/// because the id is written before it is tested.
		/// </summary>
		public void ApplyChangesOnPlayer (PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, 
			IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider, ILogger logger)
		{
			InventoryChanges.ApplyChangesOnInventory (player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests (player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			SocialChanges.ApplyChangesOnMessages (player.SocialEnvironment);

			// When ClanData is null, none of the clan fields change, so the player keeps whatever
			// clan state was loaded before.
			if (ClanData != null)
			{
				// The id is stored even when empty, so an empty UniqueId leaves CurrentClanId
				// empty rather than holding the old id.
				player.SocialEnvironment.Data.CurrentClanId = ClanData.UniqueId;

				// Example: a UniqueId of "" or null takes the else branch and sets CurrentClan and
				// Banner to null. Any non-empty id builds the clan, runs InitPerks and then copies
				// the banner.
				if (!string.IsNullOrEmpty (player.SocialEnvironment.Data.CurrentClanId))
				{
					player.SocialEnvironment.CurrentClan = new ClanSharedGameData (ClanData);
					player.SocialEnvironment.CurrentClan.InitPerks (timingService, inventoryService);
					player.SocialEnvironment.Data.Banner = ClanData.Banner;
				}
				else
				{
					player.SocialEnvironment.CurrentClan = null;
					player.SocialEnvironment.Data.Banner = null;
				}
			}
		}

		/// <summary>
		/// Creates the change objects so that ApplyChangesOnPlayer can call them without null
		/// checks on a fresh instance.
		/// </summary>
		public FetchClanSharedDataObject ()
		{
			InventoryChanges = new InventoryChangesSharedDataObject ();
			QuestChanges = new QuestChangesSharedDataObject ();
			SocialChanges = new SocialChangesSharedDataObject ();
		}

		#region implemented abstract members of BaseResultObject

		public override RESTResultEnum ServerLogicErrorToRestResult ()
		{
			// NoClan yields DataNotFound and None yields Success. Any other ClanRequestError value
			// throws InvalidOperationException naming the type and value.
			switch (Error)
			{
			case ClanRequestError.NoClan:
				return RESTResultEnum.DataNotFound;
			case ClanRequestError.None:
				return RESTResultEnum.Success;
			default:
				throw new InvalidOperationException (string.Format ("{0} unknown value: {1}", Error.GetType (), Error));
			}
		}

		#endregion
	}
}
