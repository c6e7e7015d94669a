// The world map's job in the scenes: what the island scene holds for the map's scripts (the random scout
// spawn position, the goldmine, the scouting sequence's references, the ground the dropped loot lands on) and
// the Scouts screen. Art stays blank placeholders; the campaign, marker and hotspot prefabs are in Art.Map.cs.
using UnityEngine;
using UnityEngine.UI;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		// The goldmine of the island (its timer is "timer_goldmine_" + this name in the balancing).
		public const string GoldmineName = "island";

		private static readonly bool s_mapScenes =
			Builder("Island", scene => BuildIslandMap())
			&& After("Scouts", script => ScoutsScene((ScoutsUI)script));

		// The island as built for the start, with the parts of the map job under its root.
		private static void BuildIslandMap()
		{
			BuildIsland();
			GameObject root = GameObject.Find("Island");
			CoreMapState map = root.GetComponent<CoreMapState>();

			// The spawn position of the random scout targets (SpawnLocationBalancingData of the same name).
			SpawnPosition("zone_01_area_01_pos_01", root.transform, new Vector3(20f, 0f, 10f));
			// The spawn position of the running event's items on the map (the event job's balancing).
			SpawnPosition("zone_01_event_pos_01", root.transform, new Vector3(30f, 0f, 10f));
			EventCollectibles(root.transform);   // the event's island collectibles (Scenes.EventCollectibles.cs)

			// The island's ground (its top at height 0, where the map's places are) and the center of the
			// map's tube below it, toward which the dropped loot falls back (IslandLootGravity) and lands.
			BoxCollider ground = Host.Child<BoxCollider>("Ground", root.transform);
			ground.center = new Vector3(0f, -0.5f, 0f);
			ground.size = new Vector3(1000f, 1f, 1000f);
			map.m_tubeCenter.localPosition = new Vector3(0f, -100f, 0f);
			map.m_GravityStrength = 20f;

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

		// The Scouts screen (its perk rows are the table's prefab): the scroll view's content the rows
		// go under. The scout-level upgrade is sent only by the debug panel's DebugShop (no screen calls
		// UpgradeScoutLevel), so that panel sits on this screen.
		private static void ScoutsScene(ScoutsUI scouts)
		{
			ScrollRect scroll = (ScrollRect)Host.Get(scouts, "m_scrollRect");
			scroll.content = Host.Child<RectTransform>("Content", scroll.transform);
			Host.Set(scouts, "m_perkRoot", scroll.content.transform);
			Host.Obj("DebugShop", scouts.transform).AddComponent<DebugShop>();
		}
	}
}
