/*
 * Client message for a player removed from a clan. Its description localizes a text and inserts
 * the clan name, or a generic phrase when the clan is not loaded. The clan id is read from the
 * message's first parameter. NeedsSpecificClanDownload stays true as long as ConnectedClan is
 * null, and the icon name is "Icon_" plus the balancing asset id.
 */
using System;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Client.GameDatas
{
    public class ClanPlayerKickedResponseMessageGameData : ClanPlayerKickedResponseMessageSharedGameData
	{
		public ClanPlayerKickedResponseMessageGameData() : base()
		{
		}

		public override string ContentDescription
		{
			get {
                // Logs at error level on every read of the description, recording whether
                // ConnectedClan is set and the message's unique id.
                DebugLog.Error("ConnectedClan set " + (this.ConnectedClan != null) + " of " + this.Data.UniqueId);
                string desc = DIContainer.GetLocaService().Tr(BalancingData.LocaId + "_desc", "##Claim to add this flocker to your inventory##");
                // With no clan loaded, {clan_name} becomes " your old clan", leading space
                // included.
                return desc.Replace("{clan_name}", this.ConnectedClan != null ? this.ConnectedClan.Name : " your old clan");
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
                return "Icon_" + this.BalancingData.AssetId;
	        }
	    }

	    public  override string URL
	    {
            get
            {
                return base.URL;
            }
	    }

        public override string ConnectedClanId
        {
            get
            {
                return this.Data.Parameter1;
            }
        }

        public override bool NeedsSpecificClanDownload
        {
            get
            {
                return this.ConnectedClan == null;
            }
        }
	}
}
