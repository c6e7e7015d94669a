// The world map's job in the scenes: what the island scene holds for the map's scripts (the random scout
// spawn position, the goldmine, the scouting sequence's references) and the Scouts screen. Art stays blank
// placeholders; the campaign, marker and hotspot prefabs are in Art.Map.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		// The goldmine of the island (its timer is "timer_goldmine_" + this name in the balancing).
		public const string GoldmineName = "island";

		// The island's parts for the map job, under the island's root.
		private static void BuildIslandMap(GameObject root, CoreMapState map)
		{
			// The spawn position of the random scout targets (SpawnLocationBalancingData of the same name).
			SpawnPosition("zone_01_area_01_pos_01", root.transform, new Vector3(20f, 0f, 10f));

			// The goldmine: its script on the object CoreMapState and GoldmineMarker look for by name.
			Goldmine goldmine = Host.Obj("GoldmineRoot", root.transform).AddComponent<Goldmine>();
			goldmine.m_goldmineName = GoldmineName;

			// The scouting sequence: its flight animator, the point it flies to, the tween the camera
			// follows, the map camera and the effect shown when a target opens; short timings.
			ScoutingSequenceController scouting = (ScoutingSequenceController)Host.Get(map, "m_scoutingSequenceController");
			Host.Animated(scouting.gameObject, Host.Controller("Base", new[] { "Idle" }, "Start", "End"));
			Host.Set(scouting, "m_animator", scouting.GetComponent<Animator>());
			Host.Set(scouting, "m_targetTransform", Host.Obj("Target", scouting.transform).transform);
			Host.Set(scouting, "m_cameraFollowMotionTween", Host.Child<CHMotionTween>("CameraFollow", scouting.transform));
			Host.Set(scouting, "m_cameraController", root.GetComponentInChildren<MapCameraController>());
			Host.Set(scouting, "m_zoomInAnimationCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
			Host.Set(scouting, "m_scoutTargetOpenedEffectPrefab", EngineHost.CreateAsset("ScoutTargetOpenedEffect"));
			Host.Set(scouting, "m_timeForScoutMarkerProgressing", 0.2f);
			Host.Set(scouting, "m_timeFromStartProgressToEnd", 0.2f);
		}

		// A scout target's spawn position: its id, and the slots its hotspots and loot take.
		internal static ScoutTargetSpawnPositionController SpawnPosition(string nameId, Transform parent, Vector3 position)
		{
			GameObject go = Host.Obj(nameId, parent);
			go.transform.localPosition = position;
			ScoutTargetSpawnPositionController controller = go.AddComponent<ScoutTargetSpawnPositionController>();
			controller.m_ScoutingPositionNameId = nameId;
			for (int i = 1; i <= 4; i++)
			{
				controller.m_HotspotPositions.Add(Host.Obj("Hotspot" + i, go.transform).transform);
				controller.m_LootPostions.Add(Host.Obj("Loot" + i, go.transform).transform);
			}
			return controller;
		}

		// The Scouts screen: the list of scout perks (a row prefab with its labels, image and animator)
		// in a scroll view. The scout-level upgrade is sent only by the debug panel's DebugShop (no
		// screen calls UpgradeScoutLevel), so that panel sits on this screen.
		private static void ScoutsScene(ScoutsUI scouts)
		{
			GameObject row = EngineHost.CreateAsset("ScoutPerk");
			row.AddComponent<RectTransform>();
			ScoutPerkBlind perk = row.AddComponent<ScoutPerkBlind>();
			Host.Set(perk, "m_rankLabel", Host.Label("Rank", row.transform));
			Host.Set(perk, "m_descLabel", Host.Label("Description", row.transform));
			Host.Set(perk, "m_perkImage", Host.Child<Image>("Image", row.transform));
			Host.Animated(row, Host.Controller("Base", new[] { "Locked" }, "Unlocked"));
			Host.Set(scouts, "m_perkPrefab", row);

			ScrollRect scroll = Host.Child<ScrollRect>("ScrollView", scouts.transform);
			RectTransform content = Host.Child<RectTransform>("Content", scroll.transform);
			scroll.content = content;
			Host.Set(scouts, "m_scrollRect", scroll);
			Host.Set(scouts, "m_perkRoot", content.transform);

			Host.Obj("DebugShop", scouts.transform).AddComponent<DebugShop>();
		}
	}
}
