/*
 * Holds the server's reply to a friend-list fetch: public data for each friend, the inventory,
 * quest and social change sets the request produced, and an error code. Its contents are either
 * merged into a frequent-update container through MergeIntoFrequentUpdateContainer or applied
 * straight to the player through ApplyChangesOnPlayer. ServerLogicErrorToRestResult maps the error
 * code to a REST result.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedGameData;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
	[ProtoContract]
	public class FetchFriendsSharedDataObject : SharedDataBaseObject
	{
		#region ProtoMember atributes

		[ProtoMember(1)]
		public FetchFriendsError Error { get; set; }

		[ProtoMember(2)]
		public string ErrorText { get; set; }

		[ProtoMember(3)]
		public InventoryChangesSharedDataObject InventoryChanges { get; set; }

		[ProtoMember(4)]
		public QuestChangesSharedDataObject QuestChanges { get; set; }

		[ProtoMember(5)]
		public SocialChangesSharedDataObject SocialChanges { get; set; }

		[ProtoMember(6)]
		public List<PublicPlayerSharedDataObject> FriendPublicPlayerDatas 
		{ 
			get
			{
				return m_friendPublicPlayerDatas;
			}
			set
			{
				m_friendPublicPlayerDatas = value;
			}
		}

		/// <summary>
		/// Starts as an empty list, so a freshly built reply holds no friends rather than null; the
		/// setter still stores whatever is assigned, null included.
		/// </summary>
		private List<PublicPlayerSharedDataObject> m_friendPublicPlayerDatas = new List<PublicPlayerSharedDataObject>();

		#endregion

		/// <summary>
		/// Creating all three change sets up front lets the merge and apply methods call them
		/// without null checks when a reply carries no changes.
		/// </summary>
		public FetchFriendsSharedDataObject()
		{
			InventoryChanges = new InventoryChangesSharedDataObject();
			QuestChanges = new QuestChangesSharedDataObject();
			SocialChanges = new SocialChangesSharedDataObject();
		}

		public override void MergeIntoFrequentUpdateContainer(ManagedFrequentUpdateSharedDataObject frequentUpdateSharedDataObject)
		{
			// Friends are appended to the container's list rather than replacing it; each change
			// set is then passed its counterpart in the container through MergeWithOtherChanges.
			frequentUpdateSharedDataObject.FriendPublicPlayerDatas.AddRange(FriendPublicPlayerDatas);

			InventoryChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.InventoryChanges);
			SocialChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.SocialChanges);
			QuestChanges.MergeWithOtherChanges(frequentUpdateSharedDataObject.QuestChanges);
		}

		public void ApplyChangesOnPlayer (	PlayerSharedGameData player, 
												IInventoryService inventoryService, 
												ITimingService timingService, 
												IBalancingDataProvider<QuestBalancingData> questBalancingDataProvider, 
												IBalancingDataProvider<TaskBalancingData> taskBalancingDataProvider)
		{
			InventoryChanges.ApplyChangesOnInventory(player.Inventory, inventoryService, timingService);
			QuestChanges.ApplyChangesOnQuests(player.QuestLog, questBalancingDataProvider, taskBalancingDataProvider);
			SocialChanges.ApplyChangesOnMessages(player.SocialEnvironment);
		}

		public override RESTResultEnum ServerLogicErrorToRestResult()
		{
			switch (Error)
			{
				case FetchFriendsError.None:						return RESTResultEnum.Success;
				// NotEnoughCurrency is the only failure mapped and becomes SemanticError; any
				// other value apart from None throws.
				case FetchFriendsError.NotEnoughCurrency:			return RESTResultEnum.SemanticError;
				default: throw new InvalidOperationException(string.Format("{0} unknown value: {1}", Error.GetType(), Error));
			}
		}
	}
}
