/*
 * Client clan join response message that overrides the description, URL flag, icon and URL only to
 * return the shared base values. Constructing it just runs the base constructor, so it adds no
 * client behaviour.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Client.GameDatas
{
    public class ClanJoinResponseMessageGameData : ClanJoinResponseMessageSharedGameData
	{
		public ClanJoinResponseMessageGameData() : base()
		{
		}

		public override string ContentDescription
		{
            get { return base.ContentDescription; }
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

	    public override string URL
	    {
            get
            {
                return base.URL;
            }
	    }
	}
}
