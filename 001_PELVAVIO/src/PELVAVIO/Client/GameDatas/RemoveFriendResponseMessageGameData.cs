/*
 * Client friend removal response message whose description depends on the sender. A null sender
 * yields the unknown-sender key with a literal English second argument. Otherwise the "_desc" key
 * is used with {friend} always filled, and {level} is added only when the player's inventory holds
 * a friendship item keyed by the sender's social id.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    public class RemoveFriendResponseMessageGameData : RemoveFriendResponseMessageSharedGameData
	{
		public RemoveFriendResponseMessageGameData() : base()
		{

		}

		public override string ContentDescription
		{
            get 
            { 
                // The other branch dereferences Sender.Data, so this null check has to come before
                // any use of it.
                if(this.Sender == null)
                {
                    return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_unknown_desc", "Invitation from unknown sender");
                }
                else
                {
                    NonStackableItemSharedGameData item;
                    if (DIContainerLogic.InventoryService.TryGetNonStackableItem(DIContainer.Player.Inventory, "item_levelable_friendship", this.Sender.Data.SocialId, out item))
                    {
                        // Both branches share the "_desc" key and differ only in whether the
                        // replacement map carries {level}.
                        return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_desc", new Dictionary<string, string>() { { "{friend}", this.Sender.Data.SocialPlayerName } , { "{level}", item.Data.Level.ToString("0") } });                        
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
