/*
 * Carries the server's answer to a request for league PvP opponents: an error code with text,
 * opponent lists keyed by string, and inventory, quest and social change sets. The client reads it
 * through protobuf-net and calls ApplyChangesOnPlayer to merge the three change sets into its
 * local player data. The request pipeline calls ServerLogicErrorToRestResult to turn Error into a
 * REST result.
 */
#region Using
using System.Collections.Generic;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
#endregion


namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
	[ProtoContract]
	public class GetLeaguePvPOpponentsSharedDataObject : SharedDataBaseObject
	{
		#region Variables
		/// <summary>
		/// Starts as an empty dictionary, so Opponents is non-null on a newly built object; the
		/// setter replaces the whole dictionary rather than merging into it.
		/// </summary>
		Dictionary<string, List<string>> m_opponents = new Dictionary<string, List<string>>();
		#endregion 


		#region Properties
		/// <summary>
		/// The ProtoMember numbers are the wire tags, so renumbering or reusing one breaks reading
		/// data that was written with the old numbers.
		/// </summary>
		[ProtoMember(1)]
		public GetPvPOpponentError Error { get; set; }
		[ProtoMember(2)]
		public string ErrorText { get; set; }
		[ProtoMember(3)]
		public Dictionary<string, List<string>> Opponents
		{
			get { return m_opponents;}
			set{ m_opponents = value;}
		}
		[ProtoMember(4)]	
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }
		[ProtoMember(5)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }
		[ProtoMember(6)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }
		#endregion

		/// <summary>
		/// All three change sets are created here, so ApplyChangesOnPlayer can use them on a new
		/// instance without null checks.
		/// </summary>
		public GetLeaguePvPOpponentsSharedDataObject()
		{
			InventoryChanges = new InventoryChangesSharedDataObject();
			QuestChanges = new QuestChangesSharedDataObject();
			SocialChanges = new SocialChangesSharedDataObject();
		}

		/// <summary>
		/// Applies the inventory changes first, then the quest changes, then the social changes,
		/// each to the matching part of player.
		/// </summary>
		public void ApplyChangesOnPlayer( PlayerSharedGameData player,
			IInventoryService inventoryService,
			ITimingService timingService,
			IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider,
			IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider,
			IBalancingDataProvider<LeagueSetupBalancingData> leagueSetupBalancing,
			IBalancingDataProvider<LeagueBalancingData> leagueBalancingDataProvider,
			ILogger logger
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
				case GetPvPOpponentError.InvalidLeagueSetup:
					return RESTResultEnum.DataNotFound;
			
				case GetPvPOpponentError.NotEnoughCurrency:
					return RESTResultEnum.SemanticError;
			
				case GetPvPOpponentError.UnableToFindMatch:
					return RESTResultEnum.Unknown;
			
				case GetPvPOpponentError.Exception:
					return RESTResultEnum.Unknown;

				case GetPvPOpponentError.None:
					return RESTResultEnum.Success;

				// Any value not named above, such as a number cast to the enum, throws; for
				// example, Error = 99 gives a message ending in "unknown value: 99".
				default:
					throw new System.InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
			}
		}

	}
}
