/*
 * Client inventory buffer message. Its description localizes LocaId plus "_desc" and passes a
 * literal English sentence as the second argument to Tr. It shows a constant icon name, while the
 * URL flag and URL come from the base class.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Client.GameDatas
{
    public class FlockerInventoryBufferMessageGameData : FlockerInventoryBufferMessageSharedGameData
    {
		public FlockerInventoryBufferMessageGameData() : base()
		{

		}

		public override string ContentDescription
		{
			get {
                return DIContainer.GetLocaService().Tr(this.BalancingData.LocaId + "_desc", "##Claim to add this flocker to your inventory##");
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
