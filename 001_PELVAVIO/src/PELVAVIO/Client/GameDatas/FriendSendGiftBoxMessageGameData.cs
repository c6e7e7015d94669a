/*
 * Client gift box message from a friend. The description is the localized LocaId plus "_desc" text
 * with no placeholders filled in, the icon is a constant asset name, and the URL flag and URL are
 * the shared base values.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    public class FriendSendGiftBoxMessageGameData : FriendSendGiftBoxMessageSharedGameData
    {
		public FriendSendGiftBoxMessageGameData() : base()
		{

		}

		public override string ContentDescription
		{
			get {
                return DIContainer.GetLocaService().Tr(this.BalancingData.LocaId + "_desc");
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
	            return "Icon_Messages_Cytavik";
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
