// The world map's art as blank placeholders, in the asset provider "AssetProviderMap" that CoreMapState,
// ScoutTargetFactory, ScoutTargetHotspotFactory and ScoutTargetHotspotMarker load from:
// - "Campaign_01": the campaign of the balancing's campaign_chapter_01 (Campaign, new layout) with one step
//   per content entry (CampaignSteps, its animator, and the spawn position of the step's scout target);
// - "<MarkerPrefab>_Marker": the scout target markers on the map's canvas (ScoutTargetMarker and its animator);
// - the hotspot markers named by the hotspots' AssetId (ScoutTargetHotspotMarker and its animator) and the
//   content they show (ContentAssetId).
// And in "AssetProviderItemsMap", where ItemAssetFactory finds an item's map pickup ("Loot_" + its asset name),
// the pickups of the currencies that scouting and chests drop: "Loot_item_currency_soft", "Loot_item_currency_hard".
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		public const string MapProvider = "AssetProviderMap";
		public const string ItemsMapProvider = "AssetProviderItemsMap";

		private static Dictionary<string, Object> MapAssets()
		{
			return new Dictionary<string, Object>
			{
				{ "Campaign_01", CampaignPrefab("Campaign_01", "campaign_01_step_01", "campaign_01_step_02") },
				{ "ScoutTarget_Campaign_Marker", MarkerPrefab("ScoutTarget_Campaign_Marker") },
				{ "ScoutTarget_Random_Marker", MarkerPrefab("ScoutTarget_Random_Marker") },
				{ "Hotspot_Chest", HotspotPrefab("Hotspot_Chest") },
				{ "Hotspot_Combat", HotspotPrefab("Hotspot_Combat") },
				{ "Hotspot_AutoCollect", HotspotPrefab("Hotspot_AutoCollect") },
				{ "HotspotContent", ContentPrefab() },
				{ "GiftBox", GiftBoxPrefab() },
				{ "Arena_Attention_Marker", ArenaAttentionMarkerPrefab() }
			};
		}

		private static Dictionary<string, Object> MapItemAssets()
		{
			return new Dictionary<string, Object>
			{
				{ "Loot_item_currency_soft", CurrencyPickupPrefab("Loot_item_currency_soft") },
				{ "Loot_item_currency_hard", CurrencyPickupPrefab("Loot_item_currency_hard") }
			};
		}

		// A currency pickup (CurrencyMapItemDisplay) with the root of its art and its animator; the body and
		// collider IslandLootGravity moves and lands it with, launched by whoever drops it (not on its own start).
		private static GameObject CurrencyPickupPrefab(string name)
		{
			GameObject prefab = EngineHost.CreateAsset(name);
			CurrencyMapItemDisplay display = prefab.AddComponent<CurrencyMapItemDisplay>();
			Host.Set(display, "m_assetRoot", Host.Obj("AssetRoot", prefab.transform));
			prefab.AddComponent<Rigidbody>();
			prefab.AddComponent<SphereCollider>();
			prefab.AddComponent<IslandLootGravity>().m_executeOnStartUp = false;
			Host.Animated(prefab, Host.Controller("Base", new[] { "Idle" }));
			return prefab;
		}

		// A campaign: its steps, each showing, activating and resolving on its animator's triggers.
		private static GameObject CampaignPrefab(string name, params string[] steps)
		{
			GameObject prefab = EngineHost.CreateAsset(name);
			Campaign campaign = prefab.AddComponent<Campaign>();
			Host.Set(campaign, "m_IsNewCampaign", true);
			List<CampaignSteps> list = new List<CampaignSteps>();
			for (int i = 0; i < steps.Length; i++)
			{
				ScoutTargetSpawnPositionController position = Scenes.SpawnPosition(steps[i], prefab.transform, new Vector3(5f * i, 0f, 0f));
				CampaignSteps step = position.gameObject.AddComponent<CampaignSteps>();
				Host.Set(step, "m_IsNewCampaign", true);
				Host.Set(step, "m_hotspotRoot", position.transform);
				RuntimeAnimatorController controller = Host.Controller("Visibility", new[] { "Hidden", "Visible", "Active", "Resolved" },
					"Show", "Activate", "Resolve", "SetHidden", "SetVisible", "SetActive", "SetResolved");
				controller.AddTransition("Visibility", "Hidden", "Visible", false, "Show");
				controller.AddTransition("Visibility", "Visible", "Active", false, "Activate");
				controller.AddTransition("Visibility", "Active", "Resolved", false, "Resolve");
				foreach (string state in new[] { "Hidden", "Visible", "Active", "Resolved" })
				{
					controller.AddTransition("Visibility", null, state, false, "Set" + state);
				}
				Host.Animated(position.gameObject, controller);
				list.Add(step);
			}
			Host.Set(campaign, "m_steps", list);
			return prefab;
		}

		// A scout target's marker on the map's canvas: its icon and its show/hide and scouting triggers.
		private static GameObject MarkerPrefab(string name)
		{
			GameObject prefab = EngineHost.CreateAsset(name);
			prefab.AddComponent<RectTransform>();
			ScoutTargetMarker marker = prefab.AddComponent<ScoutTargetMarker>();
			Host.Set(marker, "m_iconImage", Host.Child<Image>("Icon", prefab.transform));
			RuntimeAnimatorController controller = Host.VisibilityController("SetVisible", "Scouting", "ScoutingResult");
			controller.AddTransition("Visibility", "Hidden", "Visible", false, "SetVisible");
			Host.Animated(prefab, controller);
			return prefab;
		}

		// A hotspot's marker at its slot of the spawn position: the root its content goes under, and its
		// show/hide triggers.
		private static GameObject HotspotPrefab(string name)
		{
			GameObject prefab = EngineHost.CreateAsset(name);
			ScoutTargetHotspotMarker marker = prefab.AddComponent<ScoutTargetHotspotMarker>();
			Host.Set(marker, "m_assetRoot", Host.Obj("AssetRoot", prefab.transform).transform);
			RuntimeAnimatorController controller = Host.VisibilityController("SetVisible");
			controller.AddTransition("Visibility", "Hidden", "Visible", false, "SetVisible");
			Host.Animated(prefab, controller);
			return prefab;
		}

		// What a hotspot shows; its animator hears whether the collect request finished or failed.
		private static GameObject ContentPrefab()
		{
			GameObject prefab = EngineHost.CreateAsset("HotspotContent");
			Host.Animated(prefab, Host.Controller("Base", new[] { "Idle" }, "RequestFinished", "RequestFailed"));
			return prefab;
		}
	}
}
