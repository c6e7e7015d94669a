/*
 * Client notification message. Its description is the localization of the balancing LocaId with
 * "_desc" appended, its icon is a constant asset name shared with several other message types, and
 * the URL flag and URL come from the shared base class.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Client.GameDatas
{
	public class NotificationMessageGameData : NotificationMessageSharedGameData
	{
		public NotificationMessageGameData() : base()
		{
		}

		public override string ContentDescription
		{
			get {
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
