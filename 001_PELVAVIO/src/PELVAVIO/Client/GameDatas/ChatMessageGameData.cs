/*
 * Client chat message that builds its description from localization and shows a constant icon
 * name. The URL flag and the URL pass straight through to the shared base class.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Client.GameDatas
{
	public class ChatMessageGameData : ChatMessageSharedGameData
	{
		public ChatMessageGameData() : base()
		{
		}

		public override string ContentDescription
		{
			get {
				// The localization key is the balancing LocaId with "_desc" appended, and it is
				// looked up again on every read.
				return DIContainer.GetLocaService ().Tr (this.BalancingData.LocaId + "_desc");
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
