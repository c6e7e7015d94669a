// The social encounter's and the coop battle's art as blank placeholders, in the world map's provider
// "AssetProviderMap": the hotspot markers named by their AssetId (hotspot_social_encounter_01: "Hotspot_Social",
// hotspot_coop_01: "Hotspot_Coop").
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		private static Dictionary<string, Object> WithSocialHotspot(Dictionary<string, Object> map)
		{
			map["Hotspot_Social"] = HotspotPrefab("Hotspot_Social");
			map["Hotspot_Coop"] = HotspotPrefab("Hotspot_Coop");
			return map;
		}
	}
}
