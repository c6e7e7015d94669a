/*
 * Client daily friendship essence message. Its description is the localized text for the balancing
 * LocaId with "_desc" appended, its icon is a constant asset name, and the URL flag and URL are
 * the shared base values.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    public class DailyFriendshipEssenceMessageGameData : DailyFriendshipEssenceMessageSharedGameData
    {
		public DailyFriendshipEssenceMessageGameData() : base()
		{

		}

		public override string ContentDescription
		{
			get {
				// The localization service is fetched on each read, and no placeholders are
				// replaced in the returned text.
				return DIContainer.GetLocaService().Tr (this.BalancingData.LocaId + "_desc");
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
