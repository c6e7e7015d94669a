/*
 * Carries a list of ranked clans from the server together with inventory, quest and social change
 * sets. ApplyChangesOnPlayer replays only those change sets. The entries in ClanRankEntries are
 * left for callers to read and do not touch the player. ServerLogicErrorToRestResult maps
 * FetchClanRequestError to a REST result. Unlike the clan-namespace responses, Error and ErrorText
 * use tags 1 and 2 and the change sets use 3 to 5.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
	[ProtoContract]
	public class FetchRankedPublicClansSharedDataObject : SharedDataBaseObject
	{
		#region Fields

		private FetchClanRequestError _error;
		private string _errorText;
		private InventoryChangesSharedDataObject _inventoryChanges;
		private QuestChangesSharedDataObject _questChanges;
		private SocialChangesSharedDataObject _socialChanges;
		/// <summary>
		/// Starts as an empty list, so a response with no entries reads as empty rather than null
		/// unless the setter is given null.
		/// </summary>
		private List<ClanRankEntry> m_clanRankEntries = new List<ClanRankEntry>();
		#endregion

		#region Properties

		/// <summary>
		/// The numbers, not the order of properties, decide the wire format, so tags 1 to 6 must
		/// stay as they are.
		/// </summary>
		[ProtoMember (1)]
		public FetchClanRequestError Error
		{
			get { return _error; }
			set { _error = value; }
		}

		[ProtoMember (2)]
		public string ErrorText
		{
			get { return _errorText; }
			set { _errorText = value; }
		}

		[ProtoMember (3)]
		public InventoryChangesSharedDataObject InventoryChanges
		{
			get { return _inventoryChanges; }
			set { _inventoryChanges = value; }
		}

		[ProtoMember (4)]
		public QuestChangesSharedDataObject QuestChanges
		{
			get { return _questChanges; }
			set { _questChanges = value; }
		}

		[ProtoMember (5)]
		public SocialChangesSharedDataObject SocialChanges
		{
			get { return _socialChanges; }
			set { _socialChanges = value; }
		}

		[ProtoMember (6)]
		public List<ClanRankEntry> ClanRankEntries
		{
			get { return m_clanRankEntries; }
			set { m_clanRankEntries = value; }
		}

		#endregion

		/// <summary>
		/// Creates the change objects so a fresh response can be applied without null checks.
		/// </summary>
		public FetchRankedPublicClansSharedDataObject ()
		{
			InventoryChanges = new InventoryChangesSharedDataObject ();
			QuestChanges = new QuestChangesSharedDataObject ();
			SocialChanges = new SocialChangesSharedDataObject ();
		}

		/// <summary>
		/// Applies inventory, quest and social changes in that order. Unlike the clan responses, it
		/// takes no logger and makes no clan state update.
		/// </summary>
		public void ApplyChangesOnPlayer (PlayerSharedGameData player, IInventoryService inventoryService, ITimingService timingService, IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
		{
			InventoryChanges.ApplyChangesOnInventory (player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests (player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			SocialChanges.ApplyChangesOnMessages (player.SocialEnvironment);
		}

		#region implemented abstract members of BaseResultObject

		public override RESTResultEnum ServerLogicErrorToRestResult ()
		{
			// Example: ClanNotFound gives DataNotFound, Exception gives Unknown and None gives
			// Success. Any other value throws InvalidOperationException with the type and value.
			switch (Error)
			{
			case FetchClanRequestError.ClanNotFound:
				return RESTResultEnum.DataNotFound;
			case FetchClanRequestError.None:
				return RESTResultEnum.Success;
			case FetchClanRequestError.Exception:
				return RESTResultEnum.Unknown;
			default:
				throw new System.InvalidOperationException (string.Format ("{0} unknown value: {1}", Error.GetType (), Error));
			}
		}

		#endregion
	}
}
