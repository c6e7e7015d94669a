/*
 * Client friend invitation message whose description depends on the sender. A null sender gives
 * the unknown-sender text. Otherwise the player's inventory is searched for a friendship item
 * keyed by the sender's social id; finding one switches from the "_desc" key to "_old_desc" and
 * adds the item's level. The URL, URL flag and icon come from the base class.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    public class InviteFriendRequestMessageGameData : InviteFriendRequestMessageSharedGameData
	{
		public InviteFriendRequestMessageGameData() : base()
		{
		}

		public override string ContentDescription
		{
			get {
                // Both other branches dereference Sender, so this null check has to run first.
                if(this.Sender == null)
                {
                    return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_unknown_desc", "Invitation from unknown sender");
                }
                else
                {
                    NonStackableItemSharedGameData item;
                    if (DIContainerLogic.InventoryService.TryGetNonStackableItem(DIContainer.Player.Inventory, "item_levelable_friendship", this.Sender.Data.SocialId, out item))
                    {
                        // {level} uses the "0" format, so a level of 5 appears as "5". {friend} is
                        // filled in both branches.
                        return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_old_desc", new Dictionary<string, string>() { { "{friend}", this.Sender.Data.SocialPlayerName } , { "{level}", item.Data.Level.ToString("0") } });                        
                    }
                    return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_desc", new Dictionary<string, string>() { { "{friend}", this.Sender.Data.SocialPlayerName } });
                }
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

	    public  override string URL
	    {
            get
            {
                return base.URL;
            }
	    }
	}
}
