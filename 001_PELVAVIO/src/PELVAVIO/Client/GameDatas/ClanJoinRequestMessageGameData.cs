/*
 * Client clan join request message whose description and prefab depend on whether the sender is
 * already in a clan. An unknown clan or sender yields the unknown-sender text, and a sender who
 * already has a clan yields the already-joined text. A sender with no clan gets the request text,
 * with a friendship level added when the player owns a friendship item for that sender.
 * MessagePrefab applies the same clan test to choose between the request prefab and another
 * prefab.
 */
using System;
using PELVAVIO.Shared.vLatest.BalancingData;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    public class ClanJoinRequestMessageGameData : ClanJoinRequestMessageSharedGameData
	{
		public ClanJoinRequestMessageGameData() : base()
		{
		}

		public override string ContentDescription
		{
			get {
                if (this.ConnectedClan == null || this.Sender == null)
                {
                    return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_unknown_desc", "Join from unknown sender");
                }
                else
                {
                    // A null or empty ClanID on the sender counts as "not in a clan". Only in this
                    // case does the description use the request keys.
                    if (String.IsNullOrEmpty(this.Sender.Data.ClanID))
                    {
                        NonStackableItemSharedGameData item;
                        // This is the same friendship lookup as for invitations. The player's
                        // friendship item for this sender's social id decides between
                        // "_friend_desc" with {level} and plain "_desc".
                        if (DIContainerLogic.InventoryService.TryGetNonStackableItem(DIContainer.Player.Inventory, "item_levelable_friendship", this.Sender.Data.SocialId, out item))
                        {
                            return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_friend_desc", new Dictionary<string, string>() { { "{friend}", this.Sender.Data.SocialPlayerName } , { "{clan}", this.ConnectedClan.Name }, { "{level}", item.Data.Level.ToString("0") } });
                        }
                        return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_desc", new Dictionary<string, string>() { { "{friend}", this.Sender.Data.SocialPlayerName } , { "{clan}", this.ConnectedClan.Name } });
                    }
                    else
                    {
                        // The sender already has a ClanID, so the "_already_joined_desc" key is
                        // used with the same {friend} and {clan} values and no level.
                        return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_already_joined_desc", new Dictionary<string, string>() { { "{friend}", this.Sender.Data.SocialPlayerName } , { "{clan}", this.ConnectedClan.Name } });
                    }
                }
			}
		}

        public override string MessagePrefab
        {
            get
            {
                // Like ContentDescription, an unknown Sender is handled; it falls through to the
                // non-request prefab.
                if (this.Sender != null && String.IsNullOrEmpty(this.Sender.Data.ClanID))
                {
                    return "ClanJoinRequest";
                }
                return "Message_FriendRemoved";
            }
        }

        public override bool HasURL
	    {
            get
            {
                return base.HasURL;
            }
	    }

	    public override string IconAssetId
	    {
	        get
	        {
                return base.IconAssetId;
	        }
	    }

	    public override string URL
	    {
	        get
	        {
                return base.URL;
	        }
	    }
	}
}
