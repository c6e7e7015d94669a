// The running event's art as blank placeholders, in the asset provider "AssetProviderEvent01" ("AssetProvider" +
// the AssetBaseId of the balancing's event_01) that the quest log loads on demand before it opens the event's
// screens: the event's icons and picture "Event_Event01_<part>" those screens look up; and in "AssetProviderMap"
// the panels its details and result screens put up for a player-ranked event ("EventProgress_Player",
// "EventResult_Player"), the event item's hotspot content ("EventCollectible") and the booster event banner's
// content ("BoosterEvent_Loot").
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		public const string EventProvider = "AssetProviderEvent01";

		private static Dictionary<string, Object> EventAssets()
		{
			Dictionary<string, Object> assets = new Dictionary<string, Object>();
			foreach (string part in new[] { "Icon", "Icon_Upper", "Icon_Lower", "Icon_Circle", "Image" })
			{
				string name = "Event_Event01_" + part;
				Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
				sprite.name = name;
				assets[name] = sprite;
			}
			return assets;
		}

		// The map's assets with the event's panels added.
		private static Dictionary<string, Object> WithEventPanels(Dictionary<string, Object> map)
		{
			map["EventProgress_Player"] = Scenes.UiPrefab("EventProgress_Player", typeof(EventProgressPlayer));
			map["EventResult_Player"] = Scenes.UiPrefab("EventResult_Player", typeof(EventProgressPlayer));
			map["EventCollectible"] = EngineHost.CreateAsset("EventCollectible");
			map["BoosterEvent_Loot"] = EngineHost.CreateAsset("BoosterEvent_Loot");
			return map;
		}
	}
}
