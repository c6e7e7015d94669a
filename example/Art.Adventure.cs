// The adventure's art as blank placeholders, in the world map's provider "AssetProviderMap": the hotspot marker
// named by the adventure hotspot's AssetId (hotspot_adventure_shop: "hotspot_adventure").
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		private static Dictionary<string, Object> WithAdventureHotspot(Dictionary<string, Object> map)
		{
			map["hotspot_adventure"] = HotspotPrefab("hotspot_adventure");
			return map;
		}
	}
}
