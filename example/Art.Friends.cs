// The social encounter's art as a blank placeholder, in the world map's provider "AssetProviderMap": the hotspot
// marker named by the social hotspot's AssetId (hotspot_social_encounter_01: "Hotspot_Social").
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		private static Dictionary<string, Object> WithSocialHotspot(Dictionary<string, Object> map)
		{
			map["Hotspot_Social"] = HotspotPrefab("Hotspot_Social");
			return map;
		}
	}
}
