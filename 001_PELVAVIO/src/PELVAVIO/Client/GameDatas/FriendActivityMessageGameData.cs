/*
 * Client friend activity message that builds its description by replacing placeholders. The
 * localized "_desc" text gets the sender's social name for {playername} and the localized
 * Parameter1 for {dungeonname}. Only when {flockername} is present does it also get a flocker
 * name, localized from balancing data looked up by the same Parameter1.
 */
using System;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Client.GameDatas
{
    public class FriendActivityMessageGameData : FriendActivityMessageSharedGameData
    {
		public FriendActivityMessageGameData() : base()
		{

		}

		public override string ContentDescription
		{
			get {
                string contDesc = DIContainer.GetLocaService().Tr(this.BalancingData.LocaId + "_desc");
                contDesc = contDesc.Replace("{playername}", this.Sender.Data.SocialPlayerName);
                contDesc = contDesc.Replace("{dungeonname}", DIContainer.GetLocaService().Tr(this.Data.Parameter1));

                // The balancing lookup runs only when the placeholder is present, so texts without
                // {flockername} never query the flocker provider.
                if(contDesc.Contains("{flockername}"))
                {
                    var balancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(this.Data.Parameter1);
                    // If no balancing entry matches, Parameter1 itself is used as the base, so a
                    // Parameter1 of "p" with no entry gives the key "p_name".
                    contDesc = contDesc.Replace("{flockername}", DIContainer.GetLocaService().Tr(balancing != null ? balancing.LocaBaseId + "_name" : this.Data.Parameter1 + "_name"));
                }
                return contDesc;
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
