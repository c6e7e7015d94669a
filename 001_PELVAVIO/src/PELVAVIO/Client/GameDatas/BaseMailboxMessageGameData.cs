/*
 * Client-side mailbox message type that adds no behaviour of its own. Each of its four overridden
 * properties returns the shared base implementation, so the description, icon, URL flag and URL
 * all come from the shared game data layer.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;

namespace PELVAVIO.Client.GameDatas
{
	public class BaseMailboxMessageGameData : BaseMailboxMessageSharedGameData
	{
		public BaseMailboxMessageGameData() : base()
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

	    public  override string URL
	    {
            get
            {
                return base.URL;
            }
	    }
	}
}
