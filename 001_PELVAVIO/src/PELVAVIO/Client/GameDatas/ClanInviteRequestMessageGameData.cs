/*
 * Client clan invitation message that picks one of three localization keys depending on what is
 * known about the sender. With no clan or no sender it uses the unknown-sender key. Otherwise a
 * friendship item tied to the sender in the player's inventory adds its level to the text. The UI
 * prefab name is a constant, while the URL and icon come from the base class.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    public class ClanInviteRequestMessageGameData : ClanInviteRequestMessageSharedGameData
	{
		public ClanInviteRequestMessageGameData() : base()
		{
		}

		public override string ContentDescription
		{
			get {
                // The clan and the sender are both dereferenced below, so if either is null the
                // message falls back to the generic unknown-sender text.
                if(this.ConnectedClan == null || this.Sender == null)
                {
                    return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_unknown_desc", "Invitation from unknown sender");
                }
                else
                {
                    NonStackableItemSharedGameData item;
                    // A friendship item keyed by the sender's social id selects the "_friend_desc"
                    // key with an extra {level} value. The "0" format prints the level without
                    // decimals, so level 4 shows as "4".
                    if (DIContainerLogic.InventoryService.TryGetNonStackableItem(DIContainer.Player.Inventory, "item_levelable_friendship", this.Sender.Data.SocialId, out item))
                    {
                        return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_friend_desc", new Dictionary<string, string>() { { "{friend}", this.Sender.Data.SocialPlayerName } , { "{clan}", this.ConnectedClan.Name }, { "{level}", item.Data.Level.ToString("0") } });                        
                    }
                    return DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_desc", new Dictionary<string, string>() { { "{friend}", this.Sender.Data.SocialPlayerName } , { "{clan}", this.ConnectedClan.Name }});
                }
			}
		}

        public override string MessagePrefab
        {
            get
            {
                return "Message_ClanRequest";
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
