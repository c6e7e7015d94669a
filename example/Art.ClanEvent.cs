// The clan-ranked event's art (SerializedEventClanBalancingData): in "AssetProviderMap" the panel its details
// screen puts up for a clan-ranked event ("EventProgress_PlayerAndClan"), a blank prefab item carrying
// EventProgressPlayerAndClan, its clan banner with the banner's colour list.
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		private static Dictionary<string, Object> WithClanEventPanels(Dictionary<string, Object> map)
		{
			GameObject panel = Scenes.UiPrefab("EventProgress_PlayerAndClan", typeof(EventProgressPlayerAndClan));
			foreach (ClanBannerElement banner in panel.GetComponentsInChildren<ClanBannerElement>(true))
			{
				banner.gameObject.AddComponent<ClanBannerColors>();
			}
			map["EventProgress_PlayerAndClan"] = panel;
			return map;
		}
	}
}
